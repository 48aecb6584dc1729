/*
 * Shared enums, message id constants and callback interfaces. BallType and BallSoundType feed the
 * track and wheel code, and the attribute marks BallType for SLua export.
 */
using SLua;
using UnityEngine;

[CustomLuaClass]
public enum BallType
{
	/// <summary>
	/// TrackList writes this into track asset file names as B18 or B21.
	/// </summary>
	B18,
	B21
}

public enum BallSoundType
{
	/// <summary>
	/// Stored as an int on each ball key in track files; NONE is what the sound query returns when
	/// it finds no key.
	/// </summary>
	NONE,
	METAL_STRIKE,
	WOOD_STRIKE,
	FINAL_STRIKE,
	STRIKE_OUT,
	DOT,
	LOOP_WOOD,
	LOOP_PLASTIC,
	LOOP_OUT,
	IDLE,
	LAUNCH
}

public enum BGSocketState
{
	idle,
	connected,
	received,
	disconnected,
	pleaseDisconnect,
	connectFail
}

public static class BJTaskServerMessageHead
{
	public const int OGID_MSGBASE_TASKBASE = 10240;

	public const int REQ = 0;

	public const int ACK = 134217728;

	/// <summary>
	/// Message ids run consecutively from the base value, and LOGIN shares the base.
	/// </summary>
	public const int OGID_TASKSERVER_LOGIN = 10240;

	public const int OGID_TASKSERVER_TASK = 10241;

	public const int OGID_TASKSERVER_CHAT = 10242;

	public const int OGID_TASKSERVER_TASK_DATA = 10243;

	public const int OGID_TASKSERVER_TASK_BONUS = 10244;

	public const int OGID_TASKSERVER_ONLINE = 10245;

	public const int OGID_TASKSERVER_MSG = 10246;

	public const int OGID_TASKSERVER_LABA = 10247;
}

public interface BGIRequestResult
{
	void requestSuccessed(string responeStr, int requestTag);

	void requestSuccessedTexture(Texture texture, int requestTag);

	void requestFail(int requestTag);
}

public interface BGISocket
{
	void receiveData(byte[] receiveData);

	void socketConnected();

	void scoketDiconnected();

	void socketConnectFail();
}
