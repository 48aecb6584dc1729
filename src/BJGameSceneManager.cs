/*
 * Drives the blackjack table's view from server messages: each public handler decodes one message
 * body through json and reads its fields with I, L and Text, which turn a missing key into zero or
 * an empty string. The handlers update the seats through BJPlayerManager, the player's record in
 * HallInfo, BJGameSelfManager's round values and the play-button panel. The private state field
 * follows the round as these handlers set it and, together with the player's seat and
 * Self_WaitBet, decides in refreshBetButton whether the bet button is live. A refused entry, a
 * kick, a dismissal or a closed bust-banker room ends in QuitGame, which sends the exit, clears
 * the room choice and the seats, then goes to the hall.
 */
using System;
using System.Collections;
using Cyrador.Game;
using UnityEngine;

/// <summary>
/// The blackjack table's scene: one handler per server message (BlackJackGameDataSocketHandler routes them), each body a
/// JSON object. A round: status 1 (betting: the bet button is live), the bets, the deal, insurance when the banker shows
/// an ace, each hand's turn (the play buttons as the server allows), the banker's cards, the result (chips to the banker,
/// back, or paid), exp. Seat 0 is the banker's. QuitGame leaves the table for the hall, keeping the connection.
/// </summary>
public class BJGameSceneManager : MonoBehaviour
{
	public static BJGameSceneManager intance;
	public Transform chipLayer;
	public BJGameBetButton betButton;
	public BJGameOptionsController options;
	public BJBastGameTime bastTime;
	/// <summary>True at a bust-banker ("bast") table.</summary>
	public bool is_EnterBastRoom;
	/// <summary>The pay offer panel shown at the table, if any.</summary>
	public GameObject PreferValuePanel { get; set; }
	public long lotteryValue;
	/// <summary>
	/// The round's stage: handleGameStatus takes it from the server, handleInitGameStatus sets 2
	/// and handleResult sets 4; only 1 lets the bet button turn on.
	/// </summary>
	int state;

	void Awake() { intance = this; }
	/// <summary>
	/// Clears the static only while it still points at this object, so destroying an old table does
	/// not wipe a newer table's instance.
	/// </summary>
	void OnDestroy() { if (intance == this) intance = null; }

	/// <summary>Arriving with no room chosen (the old hall's quick start): the quick-join room for the player's golds, and its key.</summary>
	void Start()
	{
		// With a room already chosen, room is 0 and Start stops; otherwise only a quick-join
		// result of 1 to 4 is used, shifted to a zero-based index (3 selects index 2) before the
		// key is sent.
		int room = HallInfo.instance.currentRoomInfo != null ? 0 : TabelInfoScript.canQuickEnter("10");
		if (room < 1 || room > 4) return;
		RoomData.selectRoom(room - 1);
		BlackJackSocketHandler.onlyone.autoSendPkey();
	}

	static Hashtable json(string body) { return (Hashtable)MiniJSON.jsonDecode(body) ?? new Hashtable(); }
	/// <summary>
	/// Convert accepts whatever numeric type the decoder produced, so a value such as 12.0 reads as
	/// 12.
	/// </summary>
	static int I(Hashtable h, string key) { return h[key] == null ? 0 : Convert.ToInt32(h[key]); }
	static long L(Hashtable h, string key) { return h[key] == null ? 0 : Convert.ToInt64(h[key]); }
	/// <summary>The server's text, or the language pack's text when it sends a key.</summary>
	static string Text(Hashtable h, string key) { string s = Convert.ToString(h[key]); return LangPack.getLang(s, s); }
	static BJGamePlayer seat(int pos) { return BJPlayerManager.instance.seat(pos); }
	/// <summary>
	/// A negative pos never counts as the player's own, even when the player's own pos is negative
	/// too.
	/// </summary>
	static bool isSelf(int pos) { return pos >= 0 && pos == HallInfo.instance.player.pos; }
	static GameObject canvas { get { return GameObject.Find("Canvas"); } }

	void toast(string msg) { GameMessageBoxBuilder.show(GameObject.Find("Panel"), msg); }

	void refreshBetButton()
	{
		// Live only while betting, only for a seat above 0 (seat 0 is the banker's), and only
		// while no bet is out this round.
		betButton.isActived = state == 1 && HallInfo.instance.player.pos > 0 && !BJGameSelfManager.instance.Self_WaitBet;
	}

	void setGolds(int pos, long golds)
	{
		seat(pos).setGolds(golds);
		// Keeps HallInfo's golds in step with the seat's display for the player's own seat.
		if (isSelf(pos)) HallInfo.instance.player.golds = golds;
	}

	/// <summary>Leaves the table (and its room, as QuitButtonScript.QuitGame does) for the hall; the game connection stays for the next table.</summary>
	public void QuitGame()
	{
		if (BlackJackSocketHandler.onlyone != null) BlackJackSocketHandler.onlyone.SendExitRoom();
		is_EnterBastRoom = false;
		// The exit goes out first, then the room choice and the seats are reset, so the next table
		// starts empty.
		RoomData.selectRoom(-1);
		BJPlayerManager.instance.reset();
		Global.goToHall();
	}

	// ---- entering, seats, status ----
	public void handleInGame(string body)
	{
		Hashtable h = json(body);
		// The loading overlay goes away whether the entry succeeded or not.
		if (BJPlayerManager.gameloadObj != null) Destroy(BJPlayerManager.gameloadObj);
		if (I(h, "result") != 0)
		{
			GameIPHONEMessageShowBoard.showBoard(Text(h, "msg"));
			QuitGame();
			return;
		}
		HallInfo.instance.player.golds = L(h, "golds");
		// Rounds played are counted afresh for each table entered.
		BJGameSelfManager.instance.record = 0;
	}

	public void handleRoomInfo(string body)
	{
		Hashtable h = json(body);
		// The room's least bet becomes the chosen chip until the player picks another.
		BJGameBetController.intance.selectChip(L(h, "betLeast"));
		is_EnterBastRoom = I(h, "bast") == 1;
		bastTime.gameObject.SetActive(is_EnterBastRoom);
		if (is_EnterBastRoom) bastTime.requireCloseTime(I(h, "systime"), I(h, "close_time"));
	}

	public void handlePlayersList(string body)
	{
		BJPlayerManager.instance.setPlayers((ArrayList)json(body)["players"]);
		refreshBetButton();
	}

	public void handleGameStatus(string body)
	{
		// A missing state reads as 0, which leaves the bet button off.
		state = I(json(body), "state");
		if (state == 1)
		{
			// Empties all six seats, then resets the player's round values, so a new betting round
			// starts with no chips, cards or points from the last.
			for (int i = 0; i < 6; i++) seat(i).clearTable();
			BJGameSelfManager.instance.Self_WaitBet = false;
			BJGameSelfManager.instance.selfBetTotal = 0;
			BJGameSelfManager.isSalfty = false;
			options.hide();
		}
		refreshBetButton();
	}

	public void handleSwitchSeat(string body)
	{
		Hashtable h = json(body);
		// A negative from means there is no earlier seat to empty.
		if (I(h, "from") >= 0) seat(I(h, "from")).setPlayer(null);
		if (I(h, "uid") == HallInfo.instance.player.uid) HallInfo.instance.player.pos = I(h, "to");
		refreshBetButton();
	}

	public void handleBeBanker(string body)
	{
		Hashtable h = json(body);
		if (I(h, "result") != 0) GameIPHONEMessageShowBoard.showBoard(string.Format(LangPack.getLang("chip_not_enough_banker"), NumberUtil.formatAddDou(L(h, "minbosscoin").ToString())));
		// The banker button's status is updated even when the request was refused.
		BJGameBeBankerButton.intance.status = I(h, "status");
	}

	public void handlePlayerLeave(string body)
	{
		int pos = I(json(body), "pos");
		seat(pos).setAway(true);
		if (isSelf(pos)) BJPlayerManager.instance.playerLeave = true;
	}

	public void handlePlayerBack(string body)
	{
		int pos = I(json(body), "pos");
		seat(pos).setAway(false);
		if (isSelf(pos)) BJPlayerManager.instance.playerLeave = false;
	}

	// ---- the round ----
	public void handleSomebodyBet(string body)
	{
		Hashtable h = json(body);
		int pos = I(h, "pos");
		// A refused bet gives a message only for result 1; any nonzero result frees Self_WaitBet
		// so the bet button can come back.
		if (I(h, "result") != 0)
		{
			if (I(h, "result") == 1) GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("moneyless"));
			BJGameSelfManager.instance.Self_WaitBet = false;
			refreshBetButton();
			return;
		}
		seat(pos).addChip(L(h, "bet"));
		setGolds(pos, L(h, "golds"));
		if (isSelf(pos))
		{
			// The repeat-bet button uses this bet, while selfBetTotal takes the server's running
			// total.
			BJGameSelfManager.lastBetTotal = L(h, "bet");
			BJGameSelfManager.instance.selfBetTotal = L(h, "total");
			BJGameSelfManager.instance.Self_WaitBet = true;
			refreshBetButton();
		}
	}

	public void handleInitGameStatus(string body)
	{
		Hashtable h = json(body);
		state = 2;
		refreshBetButton();
		// The banker's cards go on seat 0's first line; players' points come with their cards.
		seat(0).pokers.setPokers(0, (ArrayList)h["banker"]);
		foreach (Hashtable p in (ArrayList)h["players"])
		{
			seat(I(p, "pos")).pokers.setPokers(0, (ArrayList)p["cards"]);
			seat(I(p, "pos")).pokers.setPoint(0, I(p, "point"));
		}
	}

	public void handleOperateButtonsShow(string body)
	{
		Hashtable h = json(body);
		// An insurance offer takes the place of the play buttons for this message.
		if (I(h, "insurance") == 1) BJBuyInsuranceMessageBox.newBJBuyInsuranceMessageBox();
		else options.setButtons(I(h, "hit") == 1, I(h, "stand") == 1, I(h, "double") == 1, I(h, "split") == 1);
	}

	public void handleGiveCard(string body)
	{
		// Another seat's turn hides the play buttons; on the player's own turn they stay.
		if (!isSelf(I(json(body), "pos"))) options.hide();
	}

	public void handleBuyInsurance(string body)
	{
		Hashtable h = json(body);
		int pos = I(h, "pos");
		if (I(h, "result") != 0) { GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("moneyless")); return; }
		seat(pos).addChip(L(h, "safe"));
		setGolds(pos, L(h, "golds"));
		// Insurance adds to the round's total rather than replacing it, unlike double and split,
		// which take the server's total.
		if (isSelf(pos)) BJGameSelfManager.instance.selfBetTotal += L(h, "safe");
	}

	public void handleNewCard(string body)
	{
		Hashtable h = json(body);
		BJGamePokersSet pokers = seat(I(h, "pos")).pokers;
		pokers.addPoker(I(h, "line"), (string)h["card"]);
		pokers.setPoint(I(h, "line"), I(h, "point"));
	}

	public void handleStopCard(string body)
	{
		Hashtable h = json(body);
		seat(I(h, "pos")).pokers.setPoint(I(h, "line"), I(h, "point"));
		if (isSelf(I(h, "pos"))) options.hide();
	}

	public void handleSomebodyDouble(string body)
	{
		Hashtable h = json(body);
		int pos = I(h, "pos");
		// The chip shown is half of the bet field: a bet of 200 lands a 100 chip.
		seat(pos).addChip(L(h, "bet") / 2);
		setGolds(pos, L(h, "golds"));
		if (isSelf(pos)) BJGameSelfManager.instance.selfBetTotal = L(h, "total");
	}

	public void handleSplitCard(string body)
	{
		Hashtable h = json(body);
		int pos = I(h, "pos");
		BJGamePokersSet pokers = seat(pos).pokers;
		pokers.setPokers(0, (ArrayList)h["line1"]);
		pokers.setPokers(1, (ArrayList)h["line2"]);
		pokers.setPoint(0, I(h, "point1"));
		pokers.setPoint(1, I(h, "point2"));
		// After the two lines are redrawn, a chip for the added hand's bet goes to the spot.
		seat(pos).addChip(L(h, "bet"));
		setGolds(pos, L(h, "golds"));
		if (isSelf(pos)) BJGameSelfManager.instance.selfBetTotal = L(h, "total");
	}

	public void handleBankerCard(string body)
	{
		Hashtable h = json(body);
		seat(0).pokers.setPokers(0, (ArrayList)h["cards"]);
		seat(0).pokers.setPoint(0, I(h, "point"));
	}

	public void handleResult(string body)
	{
		Hashtable h = json(body);
		state = 4;
		options.hide();
		foreach (Hashtable p in (ArrayList)h["players"])
		{
			int pos = I(p, "pos");
			// The sign of win picks each chip's flight: below zero to the banker, zero back to the
			// seat, above zero paid back.
			seat(pos).payChips(L(p, "win"));
			setGolds(pos, L(p, "golds"));
			if (!isSelf(pos)) continue;
			// The first-win feed goes out only on a gain, while record counts every settled round.
			// In the message a non-negative win gets a plus (0 shows as +0) and a loss keeps its
			// own minus.
			if (L(p, "win") > 0) BJGameFeedData.sendFirstWinFeed();
			BJGameSelfManager.instance.record++;
			toast(LangPack.getLang("win_chip") + (L(p, "win") >= 0 ? "+" : "") + NumberUtil.formatAddDou(L(p, "win").ToString()));
		}
		Hashtable banker = (Hashtable)h["banker"];
		// The banker's golds are shown only when someone sits in seat 0.
		if (seat(0).player != null) setGolds(0, L(banker, "golds"));
	}

	public void handleExpData(string body)
	{
		Hashtable h = json(body);
		Player me = HallInfo.instance.player;
		me.exps = L(h, "exps");
		me.level = I(h, "level");
		// Experience and level are stored on every message; golds, sound and animation follow only
		// a level-up.
		if (I(h, "levelup") != 1) return;
		setGolds(me.pos, L(h, "golds"));
		SoundsManager.LEVEL_UP();
		GameObject leveling = BJGameSelfManager.instance.leveling;
		leveling.SetActive(true);
		FPanelHelper.CloneObj(leveling.transform, "GamePrefab/UpGradePanel").GetComponent<UpGradeAnim>().PlayAnim(L(h, "gold"), me.level);
	}

	// ---- the others at the table ----
	public void handleEmoData(string body)
	{
		Hashtable h = json(body);
		Debuger.Log("emo " + I(h, "emo") + " at seat " + I(h, "pos"));
	}

	public void handleSomeBodyUseItem(string body)
	{
		Hashtable h = json(body);
		GameObject anim = FPanelHelper.CloneObj(chipLayer, "GamePrefab/GameItemAnimation");
		// The item flies between the two seats' positions in the chip layer's space.
		anim.GetComponent<GameItemAnimation>().startAnimation(I(h, "item"), BJGameConfigs.getSeatPos(I(h, "from")), BJGameConfigs.getSeatPos(I(h, "to")));
	}

	/// <summary>A player asked to be friends (ret 0: OK asks back, which makes both friends) or answered (ret 1).</summary>
	public void handleFriend(string body)
	{
		Hashtable h = json(body);
		GameBeFriendMessageBox.newGameBeFriendMessageBox((string)h["username"], I(h, "ret"));
	}

	public void handleGameMsg(string body) { toast(Text(json(body), "msg")); }

	public void handleKick(string body)
	{
		GameIPHONEMessageShowBoard.showBoard(Text(json(body), "msg"));
		QuitGame();
	}

	public void handleDismissData(string body)
	{
		Hashtable h = json(body);
		// A dismissal aimed at another player is ignored.
		if (I(h, "uid") != HallInfo.instance.player.uid) return;
		GameIPHONEMessageShowBoard.showBoard(Text(h, "msg"));
		QuitGame();
	}

	public void LotteryAward(string body) { GameIPHONEMessageShowBoard.showBoard(Text(json(body), "msg")); }
	public void BuyLottery(string body) { GameIPHONEMessageShowBoard.showBoard(Text(json(body), "msg")); }
	public void flashlotteryValue(string body) { lotteryValue = L(json(body), "value"); }

	// ---- bust-banker rooms, crazy task, duel ----
	public void handleBastGameOver(string body) { toast(Text(json(body), "msg")); }
	public void handleBastLastRound(string body) { toast(Text(json(body), "msg")); }

	public void handleBast_dismissAll(string body)
	{
		GameIPHONEMessageShowBoard.showBoard(Text(json(body), "msg"));
		QuitGame();
	}

	public void handleCrazyTaskdata(string body)
	{
		Hashtable h = json(body);
		BJCrazyTaskPanel.intance.SetOpenTime(I(h, "open"), I(h, "open_time"), I(h, "close_time"));
	}

	public void handleCrazyTaskWarddata(string body)
	{
		Hashtable h = json(body);
		int pos = I(h, "pos");
		setGolds(pos, L(h, "golds"));
		GameObject card = FPanelHelper.CloneObj(canvas.transform, "GamePrefab/CrazyTaskPrizeItem");
		card.GetComponent<BJCrazyTaskPrizeItem>().SetPrizeData(seat(pos), L(h, "count"), Convert.ToString(h["pid"]));
		// The prize card removes itself after five seconds.
		Destroy(card, 5f);
	}

	public void handleGamblersDulGameOverdata(string body)
	{
		Hashtable h = json(body);
		HallInfo.instance.player.golds = L(h, "golds");
		// A duel win shows the prize panel; otherwise the losing panel is told whether the duel
		// can continue.
		if (I(h, "win") == 1)
		{
			BJGamerbuelWinOver win = FPanelHelper.CloneObj(canvas.transform, "GamePrefab/BJGamerbuelWinOver").GetComponent<BJGamerbuelWinOver>();
			win.ClonePrizeObj(I(h, "type"), L(h, "value").ToString(), I(h, "level"));
			win.setTxt(Text(h, "msg"));
		}
		else FPanelHelper.CloneObj(canvas.transform, "GamePrefab/BJGamerbuelloseOver").GetComponent<BJGamerbuelloseOver>().setTxt(Text(h, "msg"), I(h, "continue") == 1);
	}
}
