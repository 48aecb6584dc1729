/*
 * A component exposed to Lua that reacts to the game-socket-connected event. For baccarat or
 * roulette it sends the room key through the "Socket" handler. For blackjack it enters the
 * gamblers' duel room when GamblersDuel is set. Static helpers read per-game switch values from
 * the hall player's game_switch Hashtable and return 0 or an empty string when a key is missing.
 * Other helpers quick-enter a room for a table code. They turn the 1-based slot from canQuickEnter
 * into a 0-based room index and set the game type before dispatching.
 */
using UnityEngine;
using System;
using System.Collections;
using Cyrador.Game;
using GardeVio.Social;
using SLua;


[CustomLuaClass]
public class DownloadGameResources : MonoBehaviour
{
    /// <summary>
    /// Read only when the connect event fires in blackjack. It is cleared only when the game type
    /// is none of the three handled ones.
    /// </summary>
    public static bool GamblersDuel = false;
    public static DownloadGameResources intance = null;
    void Awake()
    {
        // The latest instance takes the static, and OnDestroy removes this instance's own
        // listener.
        intance = this;
        Cyrador.Event.API.AddListener(Cyrador.Event.ComEvent.GAME_SOCKET_CONNET, intance.GAME_SOCKET_CONNET);
    }
    void Start()
    {
    }
    void OnDestroy()
    {
        Cyrador.Event.API.RemoveListener(Cyrador.Event.ComEvent.GAME_SOCKET_CONNET, this.GAME_SOCKET_CONNET);
    }
    public void OnBaccRoomClick() {
            GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().baccSendPkey();
    }
	public void OnRouRoomClick() {
		GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().rouSendPkey();
	}
    /// <summary>
    /// For blackjack with GamblersDuel false, nothing happens here, and the flag keeps its value.
    /// </summary>
    public void GAME_SOCKET_CONNET()
    {
        Debug.LogError("GAME_SOCKET_CONNET--DownloadGameResources----" + GameTypeScript._gameType);
        if (GameTypeScript._gameType == GameTypeScript.GameType.baccarat)
        {
			Debug.LogError("百家乐房间roomtype————");
            OnBaccRoomClick();
        }
		else if (GameTypeScript._gameType == GameTypeScript.GameType.Roulett)
		{
			OnRouRoomClick();
		}
        else if (GameTypeScript._gameType == GameTypeScript.GameType.blackjack)
        {
            if (GamblersDuel)
            {
                Debug.LogError("进入赌神对决房间————");
                RoomData.EnterGamblersDuelRoom();
            }
        }
        else
        {
            GamblersDuel = false;
        }
    }
    /// <summary>
    /// Returns 0 when game_switch is null or has no "baccarat" entry. Otherwise it converts the
    /// stored value to an int.
    /// </summary>
    public static int OpenBaccNum() {
		int value = 0;
		Hashtable hash = Cyrador.Game.HallInfo.instance.player.game_switch;
		if (hash != null && hash.ContainsKey("baccarat")) {
			value = Convert.ToInt32 (hash ["baccarat"]);
		}
		return value;
    }
    public static int OpenBjNum()
    {
		int value = 0;
		Hashtable hash = Cyrador.Game.HallInfo.instance.player.game_switch;
		if (hash != null && hash.ContainsKey("blackjack")) {
			value = Convert.ToInt32 (hash ["blackjack"]);
		}
		return value;
    }
    public static int OpenRouNum()
    {
		int value = 0;
		Hashtable hash = Cyrador.Game.HallInfo.instance.player.game_switch;
		if (hash != null && hash.ContainsKey("roulette")) {
			value = Convert.ToInt32 (hash ["roulette"]);
		}
		return value;
    }
    /// <summary>
    /// Returns string.Empty when game_switch is null or has no "active" entry.
    /// </summary>
    public static string middGame()
    {
		Hashtable hash = Cyrador.Game.HallInfo.instance.player.game_switch;
		string value = string.Empty;
		if (hash != null && hash.ContainsKey("active")) {
			value = Convert.ToString (hash ["active"]);
		}
		return value;
    }
    /// <summary>
    /// Only slots 1 to 4 from canQuickEnter are accepted. For example, 3 becomes room index 2.
    /// Anything else returns false and changes nothing.
    /// </summary>
    public static bool EnterBjRoom()
    {
        int roomClick = TabelInfoScript.canQuickEnter("10");
        if (roomClick > 0 && roomClick < 5)
        {
            roomClick--;
            GameTypeScript._gameType = GameTypeScript.GameType.blackjack;
            // Blackjack enters through HallRoomManger.OnRoomClick. The baccarat and roulette
            // helpers instead set the room directly.
            HallRoomManger.intance.OnRoomClick(roomClick);
            return true;
        }
        return false;
    }
    public static bool EnterBaccRoom()
    {
        int roomClick = TabelInfoScript.canQuickEnter("9");
        if (roomClick > 0 && roomClick < 5)
        {
            roomClick--;
            GameTypeScript._gameType = GameTypeScript.GameType.baccarat;
            // The index is also stored in SCGUIEnterGame.roomtype, which that class passes to Lua
            // when it starts.
            HallRoomManger.intance.CurrRoomType = roomClick;
            RoomData.selectBaccRoom(roomClick);
            SCGUIEnterGame.roomtype = roomClick;
            return true;
        }
        return false;
    }
	public static bool EnterRouRoom()
	{
		int roomClick = TabelInfoScript.canQuickEnter("21");
		if (roomClick > 0 && roomClick < 5)
		{
			roomClick--;
			GameTypeScript._gameType = GameTypeScript.GameType.Roulett;
			HallRoomManger.intance.CurrRoomType = roomClick;
			RoomData.selectRouRoom(roomClick);
			SCGUIEnterGame.roomtype = roomClick;
			return true;
		}
		return false;
	}
    
}
