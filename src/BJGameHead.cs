using Cyrador.Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A seat's head: the player's nickname and golds (playerInfo's), drawn again by updateGold.</summary>
public class BJGameHead : MonoBehaviour
{
	public Text goldLabel;
	public Text nameLabel;
	public Player playerInfo;

	public void setInfo(Player info)
	{
		playerInfo = info;
		gameObject.SetActive(info != null);
		if (info == null) return;
		nameLabel.text = WWW.UnEscapeURL(info.nickname);
		updateGold();
	}

	public void updateGold()
	{
		goldLabel.text = NumberUtil.formatAddDou(playerInfo.golds.ToString());
	}
}
