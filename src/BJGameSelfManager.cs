using System.Collections;
using UnityEngine;

/// <summary>
/// The player's own play at the table: the bet (refused here when the chips are short), hit, stand, double and split,
/// sent as the table's requests. lastBetTotal is the last round's bet (for the repeat-bet button), selfBetTotal what is
/// on the table this round, Self_WaitBet whether a bet is out for this round, record the rounds played at this table,
/// isSalfty whether insurance was offered this round; leveling is the level-up show.
/// </summary>
public class BJGameSelfManager : MonoBehaviour
{
	public static BJGameSelfManager instance;
	public static long lastBetTotal;
	public static bool isSalfty;
	public int record;
	public long selfBetTotal;
	public bool Self_WaitBet;
	public GameObject leveling;

	void Awake() { instance = this; }

	public void betButtonClicked(long total)
	{
		if (total <= 0 || total > BJPlayerManager.selfPlayer.chip)
		{
			GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("moneyless"));
			return;
		}
		send(BlackJackMessageHead.GLID_BACCARAT_BET, DataUtil.Hash("bet", total));
		Self_WaitBet = true;
	}

	public void hit() { send(BlackJackMessageHead.GLID_BLACKJACK_NEWCARD, null); }
	public void stand() { send(BlackJackMessageHead.GLID_BLACKJACK_STOPROUND, null); }
	public void doubleBet() { send(BlackJackMessageHead.GLID_BLACKJACK_DOUBLE, null); }
	public void split() { send(BlackJackMessageHead.GLID_BLACKJACK_PARTCARD, null); }

	public static void send(int head, Hashtable body)
	{
		BlackJackSocketHandler.onlyone.send(head, MiniJSON.jsonEncode(body ?? new Hashtable()));
	}
}
