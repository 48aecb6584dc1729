using UnityEngine;

/// <summary>
/// The table's emoticon panel, parent of its buttons: an emoticon button sends its emoticon to the table (the table
/// answers every seat, BJGameSceneManager.handleEmoData), a type button marks its type. The hide button moves the
/// panel away; showBuyButton (the show button) brings it back, with the buy button while the player has no pack.
/// </summary>
public class GameEmoManager : MonoBehaviour
{
	public GameIPHONEEMOTypeButton[] typeButtons;
	public GameObject buyButton;
	Vector3 shownPosition;

	void Awake()
	{
		shownPosition = transform.localPosition;
		foreach (GameIPHONEEMOTypeButton b in typeButtons) b.clicked = typeClicked;
	}

	void typeClicked(int index)
	{
		foreach (GameIPHONEEMOTypeButton b in typeButtons)
			if (b.index != index) b.hideSelectSprte();
	}

	public void emoClicked(int index)
	{
		GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().send(BlackJackMessageHead.GLID_BACCARAT_PLAYER_SMILIE, "{\"emo\":" + index + "}");
		transform.localPosition = new Vector3(100000, 100000, 1);
	}

	public void showBuyButton()
	{
		transform.localPosition = shownPosition;
		buyButton.SetActive(FPanelData.MySmilePkgList == null || FPanelData.MySmilePkgList.Count == 0);
	}
}
