using UnityEngine;

/// <summary>
/// The props part of a player's profile at the table (on the BJUserInfoPanel view): itemButtonClick picks a prop,
/// sendButtonClick throws it at the profile's player; every seat sees it fly (handleSomeBodyUseItem).
/// </summary>
public class BJGameUserInfoPanel : MonoBehaviour
{
	public static BJGameUserInfoPanel Instance;
	public int item = -1;

	void Awake() { Instance = this; }

	public void itemButtonClick(int index) { item = index; }

	public void sendButtonClick(GameObject go)
	{
		BJUserInfoPanel panel = GetComponent<BJUserInfoPanel>();
		int to = BJPlayerManager.instance.getPos(panel._username);
		if (item < 0 || to < 0) return;
		BJGameSelfManager.send(BlackJackMessageHead.GLID_BACCARAT_USE_PROP, DataUtil.Hash("to", to, "item", item));
		panel.disappear();
	}
}
