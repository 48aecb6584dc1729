using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The table's float chat (on "NewChatPanel"): keeps the chat lines that arrive while in game and the
/// player a private message goes to, whom its input (FloatChatInput) names.
/// </summary>
public class FloatChatManager : MonoBehaviour
{
	public static FloatChatManager intance;
	public readonly List<NChatMsg> lines = new List<NChatMsg>();
	public int toUid;
	public string toUsername, toNickname;
	public FloatChatInput chatInput;

	void Awake() { intance = this; }

	public void pushText(NChatMsg body) { lines.Add(body); }

	public void setPrivateChat(int uid, string username, string nickname)
	{
		toUid = uid;
		toUsername = username;
		toNickname = nickname;
		chatInput.PrivateChat(nickname);
	}
}
