using System;
using System.Collections;
using Cyrador.Game;
using UnityEngine;

/// <summary>
/// The table's seats (seatList: six seat objects carrying BJGamePlayer, 0 the banker's) and who sits where, from the
/// server's player list. selfPlayer is the player's own seat info (golds as chip), playerLeave whether the server has
/// marked the player away. gameloadObj is the loading cover shown while a table is being entered.
/// </summary>
public class BJPlayerManager : MonoBehaviour
{
	public static BJPlayerManager instance;
	public static Player selfPlayer = new Player();
	public static GameObject gameloadObj;
	public ArrayList seatList = new ArrayList();
	public bool playerLeave;

	void Awake() { instance = this; }

	public static void cloneloading()
	{
		gameloadObj = FPanelHelper.CloneObj(GameObject.Find("Canvas").transform, "loadPanel");
	}

	public BJGamePlayer seat(int pos) { return pos < 0 || pos >= seatList.Count ? null : ((GameObject)seatList[pos]).GetComponent<BJGamePlayer>(); }

	/// <summary>The seat of that player, or -1.</summary>
	public int getPos(string username)
	{
		for (int i = 0; i < seatList.Count; i++) if (seat(i).player != null && seat(i).player.username == username) return i;
		return -1;
	}

	/// <summary>Seats the server's list ({pos, uid, username, nickname, golds, level, vip, away}); seats not in it are emptied.</summary>
	public void setPlayers(ArrayList players)
	{
		Player me = HallInfo.instance.player;
		me.pos = -1;
		for (int i = 0; i < seatList.Count; i++)
		{
			Hashtable h = null;
			foreach (Hashtable p in players) if (Convert.ToInt32(p["pos"]) == i) h = p;
			if (h == null) { seat(i).setPlayer(null); seat(i).setAway(false); continue; }
			Player info = seat(i).player != null && seat(i).player.username == (string)h["username"] ? seat(i).player : new Player();
			info.uid = Convert.ToInt32(h["uid"]); info.username = (string)h["username"]; info.nickname = (string)h["nickname"];
			info.golds = Convert.ToInt64(h["golds"]); info.level = Convert.ToInt32(h["level"]); info.vip = Convert.ToInt32(h["vip"]); info.pos = i;
			seat(i).setPlayer(info);
			seat(i).setAway(Convert.ToInt32(h["away"]) == 1);
			if (info.uid == me.uid) { selfPlayer = info; me.pos = i; me.golds = info.golds; playerLeave = Convert.ToInt32(h["away"]) == 1; }
		}
	}

	/// <summary>Empties every seat (a new table is being entered).</summary>
	public void reset()
	{
		for (int i = 0; i < seatList.Count; i++) seat(i).setPlayer(null);
		HallInfo.instance.player.pos = -1;
		playerLeave = false;
	}
}
