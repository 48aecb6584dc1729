/// <summary>
/// Lists integer message ids for the room-server socket protocol in three non-overlapping blocks:
/// room ids from 12800 to 12820, general game ids from 12288 to 12315, and baccarat ids from 12368
/// to 12384. It is the shortest of the three tables sharing these blocks. Every value it defines
/// also appears in GameSocketMSGHead, and only 12376 carries a different name there
/// (GLID_BACCARAT_LASTBET instead of GLID_BACCARAT_DEAL).
/// </summary>
public static class SocketMSGHead
{
    public const int OGID_MSGBASE_ROOMMSGBASE = 12800;
    public const int REQ = 0;
    /// <summary>
    /// 1 &lt;&lt; 27; as a single bit above the 16-bit range that holds every id here, it stays
    /// separable from any id it is added or OR-ed to.
    /// </summary>
    public const int ACK = 134217728;
    public const int OGID_ROOMSVR_LOGIN = 12800;
    public const int OGID_ROOMSVR_ENTERROOM = 12801;
    public const int OGID_ROOMSVR_STARTGAME = 12802;
    public const int OGID_ROOMSVR_BC = 12803;
    public const int OGID_ROOMSVR_IDLE = 12804;
    public const int OGID_ROOMSVR_RETURN_HALL = 12805;
    public const int OGID_ROOMSVR_GETTHPOOLCOINS = 12806;
    public const int OGID_ROOMSVR_GETCANENTERCHANNELS = 12807;
    public const int OGID_ROOMSVR_REQUESTHELPBOX = 12808;
    /// <summary>
    /// 12809 and 12810 are unassigned; the room ids resume here.
    /// </summary>
    public const int OGID_ROOMSVR_REFRESH = 12811;
    public const int OGID_ROOMSVR_CHECKMISSIONRULE = 12812;
    public const int OGID_ROOMSVR_ONQUERYFREECHARGEINFO = 12813;
    public const int OGID_ROOMSVR_REQUPDATEMONEY = 12814;
    public const int OGID_ROOMSVR_SENDIMMERSEINFO = 12815;
    public const int OGID_ROOMSVR_SENDSERVERSTATUSREADY = 12816;
    public const int OGID_ROOMSVR_SENDMSG = 12817;
    public const int OGID_ROOMSVR_PVP = 12818;
    public const int OGID_ROOMSVR_BET = 12819;
    public const int OGID_ROOMSVR_TEST = 12820;
    /// <summary>
    /// General block base; ids count up from it by one, so OGID_GAME_MSG at 12315 is offset 27.
    /// </summary>
    public const int OGID_MSG_BASE = 12288;
    public const int OGID_ENTERCHANNEL = 12289;
    public const int OGID_EXITCHANNEL = 12290;
    public const int OGID_ESCAPE = 12291;
    public const int OGID_TRUSTEXIT = 12292;
    public const int OGID_ACKERR = 12293;
    public const int OGID_GAMEOVERALL = 12294;
    public const int OGID_GAMEBREAK = 12295;
    public const int OGID_TRUSTPLAY = 12296;
    public const int OGID_GAMEREENTER = 12297;
    public const int OGID_SVRPROPERTY = 12298;
    public const int OGID_CLIENTSETUP = 12299;
    public const int OGID_GAMECOINCHG = 12300;
    public const int OGID_NOTIFY_MSG = 12301;
    public const int OG_RGS_MULTIPLE = 12302;
    public const int OG_RGS_STARTGAME = 12303;
    public const int OG_RGS_NOTIFYTIP = 12304;
    public const int OG_RGS_ROOMPROPERTY = 12305;
    public const int OG_USERREGISTER = 12306;
    public const int OGID_PLAYERLEAVE = 12307;
    public const int OGID_GAME_CHANGESEAT = 12308;
    public const int OGID_ROOM_CHANGESEAT = 12309;
    public const int OGID_SEND_CARDER = 12310;
    public const int OGID_ROOM_CLIENTSTANDUP = 12311;
    public const int OGID_GAME_BUYGAMECOIN = 12312;
    public const int OGID_GAME_USERLIST = 12313;
    public const int OGID_GAME_STATE = 12314;
    public const int OGID_GAME_MSG = 12315;
    /// <summary>
    /// Baccarat block base, OGID_MSG_BASE + 80; the members after it are base + 1 through base +
    /// 16.
    /// </summary>
    public const int GLID_BASE_BACCARAT = 12368;
    public const int GLID_BACCARAT_BOSS_INFO = 12369;
    public const int GLID_BACCARAT_ROOM_INFO = 12370;
    public const int GLID_BACCARAT_CONTINUE = 12371;
    public const int GLID_BACCARAT_DESK_INFO = 12372;
    public const int GLID_BACCARAT_PLACE = 12373;
    public const int GLID_BACCARAT_BET = 12374;
    public const int GLID_BACCARAT_STANDUP = 12375;
    /// <summary>
    /// 12376 is named GLID_BACCARAT_LASTBET in GameSocketMSGHead and BlackJackMessageHead.
    /// </summary>
    public const int GLID_BACCARAT_DEAL = 12376;
    public const int GLID_BACCARAT_RESULT = 12377;
    public const int GLID_BACCARAT_BETINFO = 12378;
    public const int GLID_BACCARAT_PLAYER_SMILIE = 12379;
    public const int GLID_BACCARAT_FIGHT_INFO = 12380;
    public const int GLID_BACCARAT_USE_PROP = 12381;
    public const int GLID_BACCARAT_PLAYER_COIN = 12382;
    public const int GLID_BACCARAT_PLAYER_CHIP = 12383;
    public const int GLID_BACCARAT_FRIEND = 12384;
}
