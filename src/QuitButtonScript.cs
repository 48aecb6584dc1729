/*
 * Tears down game and hall sessions. OnClick is a full logout: it leaves the game, then the hall,
 * and clears notifications, the avatar, the game type and the interface state. It then sets a
 * logout flag for Lua. Quit acts only while in a game; it sends a room exit through the socket
 * handler before QuitGame. QuitGame disconnects the game handler and clears room data, and
 * QuitHall disconnects both handlers, destroys the "Socket" object and clears hall data.
 */
using UnityEngine;

public class QuitButtonScript : MonoBehaviour {

	//退出按钮点击
	public static void OnClick()
	{
        SetBotton.IsShow = false;
		//退出游戏 
		QuitGame();
		//退出大厅
		QuitHall();
		//清空服务器消息
		GameNotificationBoard.messageslevel.Clear();
		//清除头像
		Cyrador.Game.HallInfo.instance.player.MainTexture = null;
		//游戏类型
		GameTypeScript._gameType = GameTypeScript.GameType.none;		
		// QuitGame calls Global.goToHall and QuitHall then calls Global.goToLogin, so a logout
		// ends on the login screen.
		GameTypeScript._InterState = GameTypeScript.InterfaceState.first;
		LuaHelper.isLogoutLogin = true;
	}

	public static void Quit()
	{
		if (Global.isInGame())
		{
			if (GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>()!=null)
			{
				// The exit message is sent before QuitGame disconnects the same handler.
				BlackJackSocketHandler handler=GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>();
				handler.SendExitRoom();
			}
			QuitGame();
		}
	}
	/**
	 * 退出游戏
	 */
	public static void QuitGame()
	{
		// Needs a "Socket" object; its BlackJackSocketHandler may be absent.
		BlackJackSocketHandler handler = GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>();
		if (handler != null)
		{
			handler.disconnect();
		}
		// Cleared even when no handler was found.
		BlackJackSocketHandler.onlyone = null;
		RoomData.selectRoom(-1);
		RoomData.selectBaccRoom (-1);
		FPanelData.QuitGameClear ();
		TableInfoItem.currentIndex = -1;
		Global.goToHall();
	}	

	/**
	 * 退出大厅
	 */
	public static void QuitHall()
	{
		///////////////////////////退出大厅清棋牌类 纯数据//////////////////////////
		GameObject.Find("Socket").GetComponent<ByteSocketHanler>().disconnectServer();
		GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().disconnect();

		// Destroyed after both handlers have been told to disconnect. Their static onlyone
		// references are nulled next.
		GameObject.Destroy(GameObject.Find ("Socket"));
		ByteSocketHanler.onlyone = null;
		BlackJackSocketHandler.onlyone = null;

		//清空最新游戏集合
		Cyrador.Game.HallInfo.instance.onlineListSort.Clear();
		Cyrador.Game.HallInfo.instance.roomlist.Clear ();

		// Room, chat and channel lists are emptied so the next login starts without stale hall
		// data.
		RoomData.roomServices.Clear ();
		RoomData.chatServices.Clear ();
		RoomData.channelsInfo.Clear ();
		FPanelData.QuitHallClear ();

		RoomData.selectRoom(-1);
		TableInfoItem.currentIndex = -1;
		Global.goToLogin();
	}
}
