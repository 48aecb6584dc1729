/*
 * Routes incoming blackjack socket messages to the game scene. Start subscribes handle to the
 * receive event of the BlackJackSocketHandler on the object named "Socket", and OnDestroy
 * unsubscribes it. handle picks the scene manager up lazily from BJGameSceneManager.intance and
 * switches on the message head to call the matching handler. Some cases also play a sound or hide
 * the insurance box first. A static receiveMessage flag records that a message was handled, and
 * CheckConnect reads it. The static currentMsg fields are only cleared, by handleDone.
 */
using UnityEngine;

public class BlackJackGameDataSocketHandler : MonoBehaviour {
    
	/// <summary>
	/// Stays null until a message arrives while BJGameSceneManager.intance is set, then keeps that
	/// first instance.
	/// </summary>
	private BJGameSceneManager gameSceneManager;
	/// <summary>
	/// These static fields start at -1, null and false, and handleDone puts back the same values.
	/// No code in this class assigns anything else to them.
	/// </summary>
	public static int currentMsgHead = -1;
	public static string currentMsgBody = null;
	public static bool isHaveData = false;
	private BlackJackSocketHandler socketHandler;

	
	void Start () {
		// GameObject.Find returns null when no object is named "Socket", and GetComponent would
		// then throw, so this scene needs that object.
		socketHandler = GameObject.Find ("Socket").GetComponent<BlackJackSocketHandler> ();
		socketHandler.OnReceive += handle;
	}

    /// <summary>
    /// Removing the delegate stops the socket handler from calling handle on a destroyed component.
    /// </summary>
    void OnDestroy() {
		if (socketHandler != null) {
			socketHandler.OnReceive -= handle;
		}
	}
	/// <summary>
	/// Only handle sets this to true, and this class never sets it back to false.
	/// </summary>
	public static bool receiveMessage;
	/// <summary>
	/// When no handled message has set receiveMessage, this asks the socket handler's static
	/// onlyone instance to run testBreak.
	/// </summary>
	void CheckConnect()
	{
		if (!receiveMessage) {
			BlackJackSocketHandler.onlyone.testBreak ();
		}
	}
	public void handle(int msgHead,string msgBody)
    {
		// The lookup is repeated on each message until the singleton exists.
		if (gameSceneManager == null && BJGameSceneManager.intance != null)
			gameSceneManager = BJGameSceneManager.intance;
		// A message that arrives before any scene manager exists is dropped, and receiveMessage is
		// left unchanged.
		if (gameSceneManager != null) {
			// This value is only used for logging and stays 0 for heads at or below ACK.
			int newMsgHead = 0;
			receiveMessage = true;
			// Heads above the ACK bit also log with it removed, while the switch still uses
			// the raw head. For example, 134217730 logs as 2.
			if (msgHead > BlackJackMessageHead.ACK) {
				newMsgHead = msgHead - BlackJackMessageHead.ACK;
			}
            Debuger.LogWarning("MSG ID:(" + msgHead+"/"+ newMsgHead + ")==>" + msgBody);
			// The switch uses the raw head, so it matches only these exact constants. Any other
			// head goes to the default case.
			switch (msgHead) {
			case BJServerMsgHead.RECEIVE_PLAYER_LIST:
				Debuger.Log ("房间内的玩家列表");
				gameSceneManager.handlePlayersList (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_GAME_STATUS:
				Debuger.Log ("游戏内的状态信息");
				gameSceneManager.handleGameStatus (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_ROOM_INFO:
				Debuger.Log ("房间信息");

				gameSceneManager.handleRoomInfo (msgBody);

				break;
			case BJServerMsgHead.RECEIVE_IN_GAME:
				Debuger.Log ("登陆房间返回消息");
				gameSceneManager.handleInGame (msgBody);
				break;
			// The bet sound plays before the bet is applied to the scene.
			case BJServerMsgHead.RECEIEV_SERVER_BET:
				SoundsManager.Player_Bet();
				gameSceneManager.handleSomebodyBet (msgBody);
				Debuger.Log ("下注");
				break;
			case BJServerMsgHead.RECEIVE_SWITCH_SEAT:
				Debuger.Log ("换座位");
				gameSceneManager.handleSwitchSeat (msgBody);
				break;
			// The insurance box is hidden before the hit-or-stand state is shown, so both prompts
			// never stay open together.
			case BJServerMsgHead.RECEIVE_SERVER_INPUT_STAUTS:
				Debuger.Log ("要牌状态");
				BJBuyInsuranceMessageBox.hideBox ();
				gameSceneManager.handleGiveCard (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_HAVE_BUY_INSURANCE:
				Debuger.Log ("买保险");
				gameSceneManager.handleBuyInsurance (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_GOT_DOUBLE:
				Debuger.Log ("加倍");
				SoundsManager.SMALL_NOTICE();
				gameSceneManager.handleSomebodyDouble (msgBody);
				break;
			// A null or empty body is skipped, and then only the log is written.
			case BJServerMsgHead.RECEIVE_SERVER_CHOICE:
				Debuger.Log ("stop牌");
				if (msgBody != null && msgBody.Length != 0) {
					gameSceneManager.handleStopCard (msgBody);
				}

				break;
			case BJServerMsgHead.RECEIVE_HAVE_SPLIT:
				Debuger.Log ("分牌");
				SoundsManager.SMALL_NOTICE();
				gameSceneManager.handleSplitCard (msgBody);
				break;
			// This case and the banker-card case below only log and pass nothing to the scene
			// manager.
			case BJServerMsgHead.RECEIVE_SERVER_BACK_COUPLED:
			    Debuger.Log("算分");
				break;
			case BJServerMsgHead.RECEIVE_SERVER_MORE:
                Debuger.Log("要牌");
				SoundsManager.FLY_CARD();
				gameSceneManager.handleNewCard (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_CLIENT_OPERATION_SHOW:
                Debuger.Log("客户端可操作功能");
				gameSceneManager.handleOperateButtonsShow (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_BE_BANKER:
				Debuger.Log ("申请上装");
				gameSceneManager.handleBeBanker(msgBody);
				break;
			case BJServerMsgHead.RECEIVE_GAME_INIT_STATUS://游戏初始化状态的消息
				Debuger.Log ("游戏的初始状态");
				gameSceneManager.handleInitGameStatus(msgBody);
				break;
			case BJServerMsgHead.RECEIVE_EXP:
				Debuger.Log ("经验值");
				gameSceneManager.handleExpData (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_BANKER_CARD:
				Debuger.Log ("庄家牌");
				break;
			case BJServerMsgHead.RECEIVE_EMO:
				Debuger.Log ("发送表情");
				gameSceneManager.handleEmoData (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_SERVER_ATTENTION:
				Debuger.Log ("处理增加删除牌友");
				gameSceneManager.handleKick (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_SOMEONE_COMPARED_CARD:
				Debuger.Log ("比牌结果");
				SoundsManager.Fly_Pokers();
				gameSceneManager.handleResult (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_Game_Msg:
				Debuger.Log ("房间内的消息");
				gameSceneManager.handleGameMsg(msgBody);
				break;
			case BJServerMsgHead.RECEIVE_GOT_ITEM:
				Debuger.Log ("玩家使用道具");
				gameSceneManager.handleSomeBodyUseItem (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_SERVER_COUPLED:
				Debuger.Log ("庄家牌");	
				gameSceneManager.handleBankerCard (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_SERVER_ATTENTION_USER:
				Debuger.Log ("添加删除好友");
				gameSceneManager.handleFriend (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_SERVER_TAKE_LEAVE:
				Debuger.Log ("玩家暂离");
				gameSceneManager.handlePlayerLeave (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_SOMEONE_GIVE_BACK:
				Debuger.Log ("取消暂离");
				gameSceneManager.handlePlayerBack (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_Check_Lottery:
				Debuger.Log ("彩票奖励");
				gameSceneManager.LotteryAward (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_Buy_Lottery:
				Debuger.Log ("购买大乐透");
				gameSceneManager.BuyLottery (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_Dismiss_User:
				Debuger.Log ("踢人");
				gameSceneManager.handleDismissData (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_Dismiss_All:
				Debuger.Log ("踢所有人");
				gameSceneManager.handleBast_dismissAll (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_LOTTERY:
				Debuger.Log ("更新乐透池");
				gameSceneManager.flashlotteryValue (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_BANKER_OVER:
				Debuger.Log ("爆庄结束");
				gameSceneManager.handleBastGameOver (msgBody);
				break;
			case BJServerMsgHead.RECEIVE_BANKER_ROUND:
				Debuger.Log ("本局不计入比赛");
				gameSceneManager.handleBastLastRound (msgBody);
			break;
			case BJServerMsgHead.RECEIVE_CRAZY_TASK:
				Debuger.Log ("疯狂任务");
				gameSceneManager.handleCrazyTaskdata (msgBody);
			break;
			case BJServerMsgHead.RECEIVE_CRAZY_TASK_WARD:
				Debuger.Log ("疯狂任务奖励");
				gameSceneManager.handleCrazyTaskWarddata (msgBody);
			break;
			// This case writes to the error log, unlike the other cases.
			case BJServerMsgHead.RECEIVE_GAMBLERS_DUEL_GAME_OVER:
				Debuger.LogError ("赌神对决结算*****");
				gameSceneManager.handleGamblersDulGameOverdata (msgBody);
			break;
			// Heads with no case here are logged as errors and otherwise ignored.
			default:
				Debuger.LogError ("未写处理方法的消息");
				break;
			}
		}

	}


	/// <summary>
	/// Resets the shared static message state to its initial values.
	/// </summary>
	public static void handleDone()
	{
		currentMsgHead = -1;
		currentMsgBody = null;
		isHaveData = false;
	}
}
