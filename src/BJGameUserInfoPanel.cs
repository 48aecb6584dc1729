using UnityEngine;

/// <summary>
/// A seat's profile button (on its head): a tap opens the seated player's profile (BJUserInfoPanel) and makes this seat
/// the one props are thrown at: itemButtonClick picks a prop, sendButtonClick throws it; every seat sees it fly.
/// </summary>
public class BJGameUserInfoPanel : MonoBehaviour
{
	public static BJGameUserInfoPanel Instance;
	public BJGamePlayer seat;
	public int item = -1;

	void Start()
	{
		UUIEventListener.Get(gameObject).onClick += go =>
		{
			if (seat.player == null) return;
			Instance = this;
			BJUserInfoPanel.newUserInfo(seat.player.username);
		};
	}

	public void itemButtonClick(int index) { item = index; }

	public void sendButtonClick(GameObject go)
	{
		if (item < 0 || seat.player == null) return;
		BJGameSelfManager.send(BlackJackMessageHead.GLID_BACCARAT_USE_PROP, DataUtil.Hash("to", seat.pos, "item", item));
		if (BJUserInfoPanel.insance != null) BJUserInfoPanel.insance.disappear();
	}
}
