/// <summary>
/// Heads of the game server's messages to the blackjack table: the code a message answers or announces,
/// with the ACK bit set. Frames of the game socket, both ways, little-endian: i32 head, i32 body length,
/// then the body as UTF-8 text (JSON); requests carry the bare code.
/// </summary>
public static class BJServerMsgHead
{
	/// <summary>
	/// Each head is its request code with ACK OR'd in, a compile-time constant, so a listener of
	/// BlackJackSocketHandler.OnReceive can use these as switch case labels; the bare codes are
	/// what send writes.
	/// </summary>
	public const int RECEIVE_PLAYER_LIST = BlackJackMessageHead.ACK | BlackJackMessageHead.OGID_GAME_USERLIST;
	public const int RECEIVE_GAME_STATUS = BlackJackMessageHead.ACK | BlackJackMessageHead.OGID_GAME_STATE;
	public const int RECEIVE_ROOM_INFO = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BACCARAT_ROOM_INFO;
	/// <summary>
	/// Answers the room key: sendEnter frames the enter body (pkey, roomid, tableid, rt and any
	/// extras) under OGID_ROOMSVR_ENTERROOM, and the server's answer arrives under this head.
	/// </summary>
	public const int RECEIVE_IN_GAME = BlackJackMessageHead.ACK | BlackJackMessageHead.OGID_ROOMSVR_ENTERROOM;
	public const int RECEIEV_SERVER_BET = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BACCARAT_BET;
	public const int RECEIVE_SWITCH_SEAT = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_CHANGESIT;
	public const int RECEIVE_SERVER_INPUT_STAUTS = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_GIVECARD;
	/// <summary>
	/// Answers sendSafe, which sends GLID_BLACKJACK_BUYSAFE with an empty JSON object as its body.
	/// </summary>
	public const int RECEIVE_HAVE_BUY_INSURANCE = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_BUYSAFE;
	public const int RECEIVE_GOT_DOUBLE = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_DOUBLE;
	public const int RECEIVE_SERVER_CHOICE = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_STOPROUND;
	public const int RECEIVE_HAVE_SPLIT = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_PARTCARD;
	public const int RECEIVE_SERVER_BACK_COUPLED = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_SCORE;
	public const int RECEIVE_SERVER_MORE = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_NEWCARD;
	public const int RECEIVE_CLIENT_OPERATION_SHOW = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_CLIENTFUN;
	/// <summary>
	/// One head serves both sendBeBanker and sendCancelBeBanker, which send the same code with op 1
	/// and op 0, so only the body can tell which request was answered.
	/// </summary>
	public const int RECEIVE_BE_BANKER = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BACCARAT_BOSS_INFO;
	public const int RECEIVE_GAME_INIT_STATUS = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_STARTGAME;
	public const int RECEIVE_EXP = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_PLAYEREXP;
	public const int RECEIVE_BANKER_CARD = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_BOSSCARDINFO;
	public const int RECEIVE_EMO = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BACCARAT_PLAYER_SMILIE;
	public const int RECEIVE_SERVER_ATTENTION = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_KICKTOHALL;
	public const int RECEIVE_SOMEONE_COMPARED_CARD = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_RESULT;
	public const int RECEIVE_Game_Msg = BlackJackMessageHead.ACK | BlackJackMessageHead.OGID_GAME_MSG;
	/// <summary>
	/// Answers the prop throw from BJGameUserInfoPanel.sendButtonClick, whose body carries "to"
	/// (the target seat's pos) and "item" (the picked prop index).
	/// </summary>
	public const int RECEIVE_GOT_ITEM = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BACCARAT_USE_PROP;
	public const int RECEIVE_SERVER_COUPLED = BlackJackMessageHead.ACK | BlackJackMessageHead.OGID_SEND_CARDER;
	/// <summary>
	/// Answers sendBeFriend's GLID_BACCARAT_FRIEND request, whose body carries the target's
	/// username.
	/// </summary>
	public const int RECEIVE_SERVER_ATTENTION_USER = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BACCARAT_FRIEND;
	public const int RECEIVE_SERVER_TAKE_LEAVE = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_LEAVE;
	public const int RECEIVE_SOMEONE_GIVE_BACK = BlackJackMessageHead.ACK | BlackJackMessageHead.OGID_GAMEREENTER;
	public const int RECEIVE_Check_Lottery = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_LOTTERYAWARD;
	public const int RECEIVE_Buy_Lottery = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_BUYLOTTERY;
	public const int RECEIVE_LOTTERY = BlackJackMessageHead.ACK | BlackJackMessageHead.OGID_ROOMSVR_GETTHPOOLCOINS;
	public const int RECEIVE_Dismiss_User = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_Dismissed;
	public const int RECEIVE_Dismiss_All = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_KICK_ALL;
	public const int RECEIVE_BANKER_OVER = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_BUSTTABLE_CLOSE;
	public const int RECEIVE_BANKER_ROUND = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_BUSTTABLE_NO_RECORD;
	public const int RECEIVE_CRAZY_TASK = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_CRAZY_TASK;
	public const int RECEIVE_CRAZY_TASK_WARD = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_CRAZY_TASK_AWARD;
	/// <summary>
	/// A new head takes its request code from BlackJackMessageHead with ACK OR'd in the same way;
	/// otherwise a listener comparing received heads with these constants never matches it.
	/// </summary>
	public const int RECEIVE_GAMBLERS_DUEL_GAME_OVER = BlackJackMessageHead.ACK | BlackJackMessageHead.GLID_BLACKJACK_MATCH_RESULT;
}
