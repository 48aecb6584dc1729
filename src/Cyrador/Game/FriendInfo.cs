using UnityEngine;

namespace Cyrador.Game
{
	/// <summary>A row of a rank list (from its callers): another player as the rank panels and the player card show them.</summary>
	public class FriendInfo
	{
		public int uid { get; set; }
		public string username { get; set; }
		public string name { get; set; }
		public string nickname { get; set; }
		public string sex { get; set; }
		public string rank { get; set; }
		public string vip { get; set; }
		public string seniorVip { get; set; }
		public string level { get; set; }
		public string rounds { get; set; }
		public string wins { get; set; }
		public string saler { get; set; }
		public string sign { get; set; }
		public long golds { get; set; }
		/// <summary>The winnings the win ranks order by.</summary>
		public long changes { get; set; }
		/// <summary>1 once the player has liked this row today.</summary>
		public int liked { get; set; }
		public Texture texture { get; set; }
	}
}
