/*
 * Integer message ids for the chat connection, covering login, messages, presence, friends,
 * missions and notices; REQ is 0 and ACK is 65535, with all sixteen low bits set.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ChatProtocol
{
    const int UPID_MSGBASE_CHATBASE = 0;

    public const int REQ = 0;
    public const int ACK = 65535;

    public const int IDLE = 0;
    public const int UPID_CHAT_LOGIN = 1;
    public const int UPID_CHAT_MSG = 2;
    public const int UPID_CHAT_ROOMCHANGE = 3;
    public const int UPID_CHAT_ONLINE = 4;
    public const int UPID_CHAT_OFFLINE = 5;
    public const int UPID_ONLINE_LIST = 6;
    public const int UPID_CHANGE_INFO = 7;
    public const int UPID_NEW_MISSION = 8;
    public const int UPID_CHECK_MISSION = 9;
    /// <summary>
    /// Ids 10 through 15 are unused; numbering resumes at 16 after UPID_CHECK_MISSION.
    /// </summary>
    public const int UPID_COMPLETE_MISSION = 16;
    public const int UPID_ADD_FRIEND = 17;
    public const int UPID_ADD_FRIEND_RESPOND = 18;
    public const int UPID_CHANGE_ROOM_INFO = 19;

    public const int UPID_CHAT_NOTIFY = 20;                 // 比赛广播

    public const int UPID_CLEAN_CHAT = 153;

}
