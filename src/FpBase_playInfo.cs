// The profile's game-record tab (from FPBaseInfoDriver and FPBaseChangePanel): one button per game; listener shows
// the chosen game's record from personal_new.php (achieve_10 blackjack, achieve_9 baccarat, achieve_21 roulette).
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FpBase_playInfo : MonoBehaviour
{
	public static FpBase_playInfo intance = null;
	public GameObject bjbutt, baccbutt, roubutt;
	public Text roundsText, winsText, winRateText, maxGoldsText;
	public Hashtable BjPlayer, BaccPlayer, RouPlayer;

	void Awake ()
	{
		intance = this;
		UUIEventListener.Get (bjbutt).onClick += listener;
		UUIEventListener.Get (baccbutt).onClick += listener;
		UUIEventListener.Get (roubutt).onClick += listener;
	}
	/// <summary>
	/// Clears the shared reference only while it still points here, so a newer tab that has already
	/// run Awake keeps its own.
	/// </summary>
	void OnDestroy () { if (intance == this) intance = null; }

	public void listener (GameObject obj)
	{
		// Any button other than baccarat or roulette shows blackjack. A game with no record gets
		// an empty table, so each Convert.ToInt64 of a missing key gives 0.
		Hashtable h = (obj == baccbutt ? BaccPlayer : obj == roubutt ? RouPlayer : BjPlayer) ?? new Hashtable ();
		long rounds = Convert.ToInt64 (h ["rounds"]), wins = Convert.ToInt64 (h ["wins"]);
		roundsText.text = NumberUtil.formatAddDou (rounds.ToString ());
		winsText.text = NumberUtil.formatAddDou (wins.ToString ());
		// Zero rounds shows 0.00% instead of dividing by zero; 3 wins in 8 rounds gives 37.50%.
		winRateText.text = (rounds > 0 ? wins * 100f / rounds : 0f).ToString ("0.00") + "%";
		maxGoldsText.text = NumberUtil.formatAddDou (Convert.ToInt64 (h ["maxgolds"]).ToString ());
		// Marks the chosen button white and the other two grey.
		foreach (GameObject b in new[] { bjbutt, baccbutt, roubutt })
			BGTools.changeButtUI (b.transform, b != obj, b == obj ? Color.white : Color.grey);
	}
}
