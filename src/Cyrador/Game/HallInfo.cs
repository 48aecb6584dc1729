using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using hs.framework.data;

namespace Cyrador.Game
{
	/// <summary>
	/// The hall's shared state (from its callers): the player, the room lists and the current rooms, the server clock
	/// and what the server settings send for the hall's panels. Filled by UserData.handleServerXML.
	/// </summary>
	public partial class HallInfo : DependencyObject
	{
		static HallInfo _instance;
		public static HallInfo instance { get { if (_instance == null) _instance = new HallInfo(); return _instance; } }

		public Player player = new Player();
		public List<RoomInfo> roomlist = new List<RoomInfo>(), baccRoomlist = new List<RoomInfo>(), rouRoomlist = new List<RoomInfo>();
		public RoomInfo currentRoomInfo, currentBaccRoomInfo, currentRouRoomInfo;
		public HallHotPointInfo pointInfo = new HallHotPointInfo();
		/// <summary>When the first-pay offer ends (server seconds).</summary>
		public int CountDown;
		public Hashtable threehour, quickJoin, PreferHash1, PreferHash2;

		/// <summary>Unread mails; the header binds it.</summary>
		public int mailnum { get { return (int)GET("mailnum", 0); } set { SET("mailnum", value); } }

		int sysBase;
		float sysAt;
		/// <summary>
		/// The server clock in seconds. It advances by itself one second per second of the frame loop (Time.time) from
		/// the last value set, so every countdown that reads it runs down.
		/// </summary>
		public int systime
		{
			get { if (Time.time < sysAt) sysAt = Time.time; return sysBase + (int)Math.Floor(Time.time - sysAt + 1e-3); }
			set { sysBase = value; sysAt = Time.time; }
		}
	}
}
