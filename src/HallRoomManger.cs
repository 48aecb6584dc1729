// The hall's blackjack room choice (from DownloadGameResources): CurrRoomType is the room last chosen (0-based);
// OnRoomClick makes that room current, sends its room key on the table socket and goes to the table, as a row's
// second tap does (TableInfoItem.activeItem).
using UnityEngine;

public class HallRoomManger : MonoBehaviour
{
	public static HallRoomManger intance = null;
	public int CurrRoomType;

	void Awake () { intance = this; }
	void OnDestroy () { if (intance == this) intance = null; }

	public void OnRoomClick (int room)
	{
		CurrRoomType = room;
		RoomData.selectRoom (room);
		GameObject.Find ("Socket").GetComponent<BlackJackSocketHandler> ().autoSendPkey ();
		Global.goToGame ();
	}
}
