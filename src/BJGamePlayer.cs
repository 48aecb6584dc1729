using System.Collections;
using Cyrador.Game;
using UnityEngine;

/// <summary>
/// One of the table's six seats (0 the banker's): the player sitting there (nickname URL-escaped, as the server sends
/// it), the head showing them, the cards (pokersSetObj) and the chips they have on the table.
/// </summary>
public class BJGamePlayer : MonoBehaviour
{
	public int pos;
	public Player player;
	public BJGameHead head;
	public GameObject pokersSetObj;
	public GameObject awayMark;
	/// <summary>An effect playing on the seat (e.g. BlackKnight), removed when it reports done.</summary>
	public GameObject effect;
	public ArrayList chips = new ArrayList();

	public BJGamePokersSet pokers { get { return pokersSetObj.GetComponent<BJGamePokersSet>(); } }

	public void setPlayer(Player p)
	{
		if (player == null || p == null || player.username != p.username) clearTable();
		player = p;
		head.setInfo(p);
	}

	public void setGolds(long golds)
	{
		if (player == null) return;
		player.golds = golds;
		head.updateGold();
	}

	public void setAway(bool away) { if (awayMark != null) awayMark.SetActive(away); }

	/// <summary>A chip flies from the seat to its spot.</summary>
	public void addChip(long coin)
	{
		GameObject chip = FPanelHelper.CloneObj(BJGameSceneManager.intance.chipLayer, "BJGameChipIcon");
		chip.GetComponent<BJGameChip>().bet(RoomData.getCoinIndex(coin), pos);
		chips.Add(chip);
	}

	/// <summary>The chips go to the banker (lost), back to the seat (tie) or come back with the banker's pay (won).</summary>
	public void payChips(long win)
	{
		foreach (GameObject chip in chips)
		{
			BJGameChip c = chip.GetComponent<BJGameChip>();
			if (win < 0) c.toBanker(); else if (win == 0) c.back(); else c.bossBackSelf();
		}
		chips.Clear();
	}

	public void clearTable()
	{
		foreach (GameObject chip in chips) Destroy(chip);
		chips.Clear();
		pokers.clear();
	}

	public void animationDone(int seat)
	{
		if (effect != null) Destroy(effect);
	}
}
