using System.Collections.Generic;

namespace Cyrador.Game
{
	public partial class HallInfo
	{
		/// <summary>The players online on the chat server, by uid.</summary>
		public Dictionary<int, NChatInfo> onlineListSort = new Dictionary<int, NChatInfo>();
	}
}
