using System.Collections;
using UnityEngine;
using hs.framework.data;

namespace Cyrador.Game
{
	/// <summary>
	/// The logged-in player (from its callers), filled from the server settings and the user-info reply. Each property
	/// is stored under its own name, so bindings see every change. chip is the same purse as golds: the server sends
	/// both alike, the shop takes "chips" and the header shows golds.
	/// </summary>
	public class Player : DependencyObject
	{
		public int uid { get { return (int)GET("uid", 0); } set { SET("uid", value); } }
		public string username { get { return (string)GET("username", null); } set { SET("username", value); } }
		public string nickname { get { return (string)GET("nickname", null); } set { SET("nickname", value); } }
		public string sign { get { return (string)GET("sign", null); } set { SET("sign", value); } }
		public long golds { get { return (long)GET("golds", 0L); } set { SET("golds", value); } }
		public long chip { get { return golds; } set { golds = value; } }
		public long stones { get { return (long)GET("stones", 0L); } set { SET("stones", value); } }
		public long bank { get { return (long)GET("bank", 0L); } set { SET("bank", value); } }
		public int charms { get { return (int)GET("charms", 0); } set { SET("charms", value); } }
		public int vip { get { return (int)GET("vip", 0); } set { SET("vip", value); } }
		public int seniorVip { get { return (int)GET("seniorVip", 0); } set { SET("seniorVip", value); } }
		public int level { get { return (int)GET("level", 0); } set { SET("level", value); } }
		public long exps { get { return (long)GET("exps", 0L); } set { SET("exps", value); } }
		public int rounds { get { return (int)GET("rounds", 0); } set { SET("rounds", value); } }
		public int limit_rounds { get { return (int)GET("limit_rounds", 0); } set { SET("limit_rounds", value); } }
		/// <summary>1 when the player has a bank account.</summary>
		public int isbanker { get { return (int)GET("isbanker", 0); } set { SET("isbanker", value); } }
		/// <summary>The player's seat at the table (0 is the banker's), -1 when not seated.</summary>
		public int pos { get { return (int)GET("pos", -1); } set { SET("pos", value); } }
		public int first_pay { get { return (int)GET("first_pay", 0); } set { SET("first_pay", value); } }
		public int second_pay { get { return (int)GET("second_pay", 0); } set { SET("second_pay", value); } }
		public int first_pay_bonus { get { return (int)GET("first_pay_bonus", 0); } set { SET("first_pay_bonus", value); } }
		public int show_agent { get { return (int)GET("show_agent", 0); } set { SET("show_agent", value); } }
		public int turn_plate { get { return (int)GET("turn_plate", 0); } set { SET("turn_plate", value); } }
		public int turn_stones { get { return (int)GET("turn_stones", 0); } set { SET("turn_stones", value); } }
		public int ActiveNew { get { return (int)GET("ActiveNew", 0); } set { SET("ActiveNew", value); } }
		public ArrayList product { get { return (ArrayList)GET("product", null); } set { SET("product", value); } }
		public ArrayList activity_time { get { return (ArrayList)GET("activity_time", null); } set { SET("activity_time", value); } }
		public Hashtable game_switch { get { return (Hashtable)GET("game_switch", null); } set { SET("game_switch", value); } }
		public Texture MainTexture { get { return (Texture)GET("MainTexture", null); } set { SET("MainTexture", value); } }
	}
}
