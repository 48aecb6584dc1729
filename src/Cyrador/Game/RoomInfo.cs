using hs.framework.data;

namespace Cyrador.Game
{
	/// <summary>
	/// A room of the hall's lists (from its callers), filled from the server settings. Public properties, since the
	/// table list binds them and sorts by them by name.
	/// </summary>
	public class RoomInfo : DependencyObject
	{
		/// <summary>The room's number as text (chat reports it as an int).</summary>
		public string id { get { return (string)GET("id", null); } set { SET("id", value); } }
		public int rid { get { return (int)GET("rid", 0); } set { SET("rid", value); } }
		/// <summary>The room's name on the game server; its last character is a digit.</summary>
		public string roomid { get { return (string)GET("roomid", null); } set { SET("roomid", value); } }
		public int roomidx { get { return (int)GET("roomidx", 0); } set { SET("roomidx", value); } }
		public int tableid { get { return (int)GET("tableid", 0); } set { SET("tableid", value); } }
		public string tableName { get { return (string)GET("tableName", null); } set { SET("tableName", value); } }
		public int betLeast { get { return (int)GET("betLeast", 0); } set { SET("betLeast", value); } }
		public string baseChip { get { return (string)GET("baseChip", null); } set { SET("baseChip", value); } }
		public int minbosscoin { get { return (int)GET("minbosscoin", 0); } set { SET("minbosscoin", value); } }
		public int onlineNum { get { return (int)GET("onlineNum", 0); } set { SET("onlineNum", value); } }
		public int onlineMaxNum { get { return (int)GET("onlineMaxNum", 0); } set { SET("onlineMaxNum", value); } }
		public int minBringChip { get { return (int)GET("minBringChip", 0); } set { SET("minBringChip", value); } }
		public int maxBringChip { get { return (int)GET("maxBringChip", 0); } set { SET("maxBringChip", value); } }
	}
}
