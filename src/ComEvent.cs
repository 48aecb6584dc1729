/*
 * Defines the string keys that C# and Lua code use to name events. Each key is a constant whose
 * text starts with "ComEvent::" and then adds a name. The CustomLuaClass attribute lets SLua
 * export the class, so Lua scripts can read the same constants. The class holds no state and has
 * no methods. An event only links up when the code that raises it and the code that handles it use
 * the identical string.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class ComEvent
{
	/// <summary>
	/// This is the prefix the keys below share. They write it out as literal text instead of
	/// building on BASE, so changing this value leaves every other constant unchanged.
	/// </summary>
	public const string BASE                                = "ComEvent::";

	/// <summary>
	/// Keys are plain strings, so two constants with equal text would name the same event; each
	/// value needs to differ from all the others to stay distinct.
	/// </summary>
	public const string GAME_SOCKET_ENRERHALL = "ComEvent::GAME_SOCKET_ENRERHALL";    
	public const string GAME_SOCKET_ENRERGAME = "ComEvent::GAME_SOCKET_ENRERGAME";
    /// <summary>
    /// The TASK_ and GAME_ socket message keys have different text, so they name separate events
    /// even though their suffixes match.
    /// </summary>
    public const string TASK_SOCKET_RECIVE_MESSAGE              = "ComEvent::TASK_SOCKET_RECIVE_MESSAGE";
    public const string TASK_SOCKET_SEND_MESSAGE                = "ComEvent::TASK_SOCKET_SEND_MESSAGE";
    /// <summary>
    /// Socket连接服务器登陆(只收用)
    /// </summary>
    public const string GAME_SOCKET_CONNET                      = "ComEvent::GAME_SOCKET_CONNET";
    public const string GAME_SOCKET_RECONNET                    = "ComEvent::GAME_SOCKET_RECONNET";
    public const string GAME_SOCKET_QUITGAME                    = "ComEvent::GAME_SOCKET_QUITGAME";
    public const string GAME_SOCKET_SEND_MESSAGE                = "ComEvent::GAME_SOCKET_SEND_MESSAGE";
    public const string GAME_SOCKET_RECIVE_MESSAGE              = "ComEvent::GAME_SOCKET_RECIVE_MESSAGE";
    public const string GAME_SOCKET_DISCONNET                   = "ComEvent::GAME_SOCKET_DISCONNET";
    public const string GAME_ENTER_TEXAS                        = "ComEvent::GAME_ENTER_TEXAS";

	/// <summary>
	/// A constant's name and its text need not match, so look up a key by its value when tracing
	/// who raises or handles it.
	/// </summary>
	public const string GAME_SOCKET_SEND_PKEY					= "ComEvent::GAME_SOCKET_SEND_PKEY";    //玩家兑换筹码
    public const string GAME_CHAT_SEND_PRIVATE                  = "ComEvent::GAME_CHAT_RECEIVE_PRIVATE";
    public const string GAME_CHAT_SEND_PUBLIC                   = "ComEvent::GAME_CHAT_SEND_PUBLIC";
    public const string GAME_CHAT_RECEIVE_DATA                  = "ComEvent::GAME_CHAT_RECEIVE_DATA";
    public const string GAME_CHAT_CHANGE_INFO_DATA              = "ComEvent::GAME_CHAT_CHANGE_INFO_DATA";
    public const string SEND_CURR_GAME_UPDATE_NUM               = "ComEvent::SEND_CURR_GAME_UPDATE_NUM";    //发送版本号
    public const string START_UPDATE_HALL_GAME                  = "ComEvent::START_UPDATE_HALL_GAME";      //开始准备资源
    /// <summary>
    /// The BACC keys here and the ROU keys just below each form a set of five with matching
    /// suffixes, and the two sets differ only in that middle word.
    /// </summary>
    public const string GET_BACC_GAME_UPDATE_NUM                = "ComEvent::GET_BACC_GAME_UPDATE_NUM";
    public const string RECIVE_BACC_GAME_UPDATE_NUM             = "ComEvent::RECIVE_BACC_GAME_UPDATE_NUM";
    public const string START_UPDATE_BACC_GAME                  = "ComEvent::START_UPDATE_BACC_GAME";
    public const string UPDATE_BACC_GAME_UPDATE_PROGRESS             = "ComEvent::UPDATE_BACC_GAME_UPDATE_PROGRESS";     //下载文件进度 
    public const string UPDATE_BACC_GAME_UPDATE_TOTAL_PROGRESS       = "ComEvent::UPDATE_BACC_GAME_UPDATE_TOTAL_PROGRESS";     //下载文件总进度 
    public const string GET_ROU_GAME_UPDATE_NUM                = "ComEvent::GET_ROU_GAME_UPDATE_NUM";
    public const string RECIVE_ROU_GAME_UPDATE_NUM             = "ComEvent::RECIVE_ROU_GAME_UPDATE_NUM";
    public const string START_UPDATE_ROU_GAME                 = "ComEvent::START_UPDATE_ROU_GAME";
    public const string UPDATE_ROU_GAME_UPDATE_PROGRESS            = "ComEvent::UPDATE_ROU_GAME_UPDATE_PROGRESS";     //下载文件进度 
    public const string UPDATE_ROU_GAME_UPDATE_TOTAL_PROGRESS        = "ComEvent::UPDATE_ROU_GAME_UPDATE_TOTAL_PROGRESS";     //下载文件总进度 
    public const string UNINSTALL_BACC                         = "ComEvent::UNINSTALL_BACC";     //卸载BACC游戏
    /// <summary>
    /// The hall progress pair uses the same suffixes as the BACC and ROU progress keys, with HALL
    /// in the middle.
    /// </summary>
    public const string UPDATE_HALL_GAME_UPDATE_PROGRESS             = "ComEvent::UPDATE_HALL_GAME_UPDATE_PROGRESS";     //下载文件进度 
    public const string UPDATE_HALL_GAME_UPDATE_TOTAL_PROGRESS       = "ComEvent::UPDATE_HALL_GAME_UPDATE_TOTAL_PROGRESS";     //下载文件总进度 
    public const string UPDATE_HALL_LOGINACOUNT                 = "ComEvent::UPDATE_HALL_LOGINACOUNT";     //更新账号
    public const string STARTCHECKLUAUPDATE                 = "ComEvent::STARTCHECKLUAUPDATE";     //开始检查大厅更新
    public const string INITGAMEHELP                            = "ComEvent::INITGAMEHELP";     //初始化游戏帮助面板
    public const string RESET_PLAYERINFO                        = "ComEvent::RESET_PLAYERINFO";     //更新自己的信息内容
    public const string SHOW_SHOPPANEL                          = "ComEvent::SHOW_SHOPPANEL";     //打开商店界面
}
