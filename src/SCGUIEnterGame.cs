/*
 * On Start, finds the SC_LuaBehaviour on the object named "LUAHELP". For baccarat or roulette it
 * calls the matching Lua open method with the static roomtype. Blackjack does nothing here.
 */
using UnityEngine;

public class SCGUIEnterGame : MonoBehaviour {
	/// <summary>
	/// 扑克遮罩
	/// </summary>
	public static GameObject scgui_load = null;

    /// <summary>
    /// Zero-based room index set by the quick-enter helpers in DownloadGameResources. It stays -1
    /// until one of them succeeds.
    /// </summary>
    public static int roomtype = -1;
    void Start()
	{
        GameType();
    }
    public void GameType() {
        GameObject manager = GameObject.Find("LUAHELP");
        if (manager != null)
        {
            SC_LuaBehaviour behaviour = manager.GetComponent<SC_LuaBehaviour>();
            if (behaviour != null)
            {
                if (GameTypeScript._gameType == GameTypeScript.GameType.baccarat)
                {
                    behaviour.CallMethod("OpenTexasGame",roomtype);
                    Debuger.LogError("进入百家了房间");
                }
                else if (GameTypeScript._gameType == GameTypeScript.GameType.Roulett)
                {
                    behaviour.CallMethod("OpenRouletGame", roomtype);
                    Debuger.LogError("进了轮盘的房间");
                }
                else if (GameTypeScript._gameType == GameTypeScript.GameType.blackjack)
                {
                }
            }
        }
        else
        {
            Debuger.LogError("manager is null");
        }
    }
}
