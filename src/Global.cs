// The game's scene moves and where-am-I checks (from their callers). Scenes are not written: a move loads the scene by
// name (the engine clears what is not kept) and remembers it; the host builds the scene's objects.
using Cyrador.Game;
using UnityEngine;

public static class Global
{
    static string scene;

    static void load(string name)
    {
        scene = name;
        Application.LoadLevelAsync(name);
    }

    public static void goToLogin() { load("Login"); }
    public static void goToHall() { load("Hall"); }
    public static void goToGame() { load("Game"); }
    public static bool isInHall() { return scene == "Hall"; }
    public static bool isInGame() { return scene == "Game"; }

    /// <summary>True at the table while the player holds the banker's seat (seat 0).</summary>
    public static bool isBanker() { return isInGame() && HallInfo.instance.player.pos == 0; }

    /// <summary>Asks the server for the player's profile and takes it into the player (golds, gems, level...).</summary>
    public static void reloadUserInfo()
    {
        BGHttpRequest.simpleRequest(data => { if (data != null) UserData.analyzeUserInfo(data.ToString()); }, BGHttpRequest.RequestType.TEXT,
            Configs.UserInfo + "?type=uid&uid=" + HallInfo.instance.player.uid + "&sk=" + UserData.sessionKey);
    }
}
