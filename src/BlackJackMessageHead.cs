/// <summary>
/// Gives names to the integer message ids exchanged with the room server, in three disjoint numeric
/// blocks: room-server ids 12800–12820, general game ids 12288–12315, and table-game ids
/// 12368–12410 that mix baccarat names with blackjack ones. REQ and ACK hold 0 and 1 &lt;&lt; 27
/// and sit apart from every block. Names and numbers up to 12386 mostly line up with
/// GameSocketMSGHead and SocketMSGHead, so a value meant to agree across tables has to be changed
/// in each of them. Every member is a const int, so its value is substituted where it is used.
/// </summary>
public static class BlackJackMessageHead
        {
            /// <summary>
            /// Equals OGID_ROOMSVR_LOGIN, so the room block starts at its own base and each room id
            /// is that base plus an offset; for example OGID_ROOMSVR_BET is 12800 + 19.
            /// </summary>
            public const int OGID_MSGBASE_ROOMMSGBASE = 12800;
            public const int REQ = 0;
            /// <summary>
            /// 134217728 is 1 &lt;&lt; 27, a single bit far above the largest id here (12820 &lt; 1
            /// &lt;&lt; 14, well inside the 16 bits of the ushort msgType that IDataPack.parse
            /// takes), so adding or OR-ing it onto an id gives a distinct value from which the id
            /// comes back by masking that bit off.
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
            /// Offsets 9 and 10 (12809 and 12810) are not assigned in this block; numbering resumes
            /// at 12811.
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
            /// Base of the general block: each id below is this base plus its offset, from
            /// OGID_ENTERCHANNEL = 12288 + 1 up to OGID_GAME_MSG = 12288 + 27.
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
            /// Table-game base, 80 above OGID_MSG_BASE (12288 + 80 = 12368); the ids after it count
            /// up by one to 12386, with blackjack meanings at 12377 and 12380 among the baccarat
            /// names.
            /// </summary>
            public const int GLID_BASE_BACCARAT = 12368;
            public const int GLID_BACCARAT_BOSS_INFO = 12369;
            public const int GLID_BACCARAT_ROOM_INFO = 12370;
            public const int GLID_BACCARAT_CONTINUE = 12371;
            public const int GLID_BACCARAT_DESK_INFO = 12372;
            public const int GLID_BACCARAT_PLACE = 12373;
            public const int GLID_BACCARAT_BET = 12374;
            public const int GLID_BACCARAT_STANDUP = 12375;
            public const int GLID_BACCARAT_LASTBET = 12376;
            public const int GLID_BLACKJACK_RESULT = 12377;
            public const int GLID_BACCARAT_BETINFO = 12378;
            public const int GLID_BACCARAT_PLAYER_SMILIE = 12379;
            public const int GLID_BLACKJACK_PLAYEREXP = 12380;
            public const int GLID_BACCARAT_USE_PROP = 12381;
            public const int GLID_BACCARAT_PLAYER_COIN = 12382;
            public const int GLID_BACCARAT_PLAYER_CHIP = 12383;
            public const int GLID_BACCARAT_FRIEND = 12384;
            public const int GLID_BACCARAT_BONUS = 12385;
            public const int GLID_BACCARAT_BUY_SMILE = 12386;

            public const int GLID_BLACKJACK_KICKTOHALL = 12372;
            /// <summary>
            /// Blackjack ids continue the shared block from 12387; GameSocketMSGHead names 12387
            /// and 12388 GLID_BACCARAT_GRAB and GLID_BACCARAT_MPRO, so these numbers mean different
            /// things depending on which table a handler reads them with.
            /// </summary>
            public const int GLID_BLACKJACK_GIVECARD = 12387;
            public const int GLID_BLACKJACK_STARTGAME = 12388;
            public const int GLID_BLACKJACK_CHANGESIT = 12389;
            public const int GLID_BLACKJACK_BUYSAFE = 12390;

            public const int GLID_BLACKJACK_DOUBLE = 12391;
            public const int GLID_BLACKJACK_STOPROUND = 12392;

            public const int GLID_BLACKJACK_PARTCARD = 12393;

            public const int GLID_BLACKJACK_SCORE = 12394;
            public const int GLID_BLACKJACK_NEWCARD = 12395;

            public const int GLID_BLACKJACK_CLIENTFUN = 12396;
            public const int GLID_BLACKJACK_ALLPROP = 12397;
            public const int GLID_BLACKJACK_BOSSCARDINFO = 12398;
            public const int GLID_BLACKJACK_LOTTERYAWARD = 12399;
            public const int GLID_BLACKJACK_BUYLOTTERY = 12400;
            public const int GLID_BLACKJACK_LOTTERYRESULT = 12401;
            public const int GLID_BLACKJACK_LEAVE = 12402;
            public const int GLID_BLACKJACK_Dismissed = 12403;
            /// <summary>
            /// 12404 is skipped; the block resumes at 12405 and ends at 12410 with
            /// GLID_BLACKJACK_MATCH_RESULT.
            /// </summary>
            public const int GLID_BLACKJACK_KICK_ALL = 12405;

            public const int GLID_BLACKJACK_BUSTTABLE_CLOSE = 12406;

            public const int GLID_BLACKJACK_BUSTTABLE_NO_RECORD = 12407;

            public const int GLID_BLACKJACK_CRAZY_TASK = 12408;
            public const int GLID_BLACKJACK_CRAZY_TASK_AWARD = 12409;

            public const int GLID_BLACKJACK_MATCH_RESULT = 12410;
       
	
}
