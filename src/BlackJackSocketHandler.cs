/*
 * Turns table requests into frames and incoming bytes into (head, body) messages. autoSendPkey and
 * the other room-key methods build a JSON enter body, then either send it at once or connect first
 * and let socketConnected send it. receiveData runs on the socket's thread: it cuts the byte
 * stream into messages and queues them under a lock, and LateUpdate hands that queue to OnReceive
 * on the main thread. lastEnterBody keeps the last room entered so an unplanned drop can reconnect
 * and resend it. disconnect clears it and sets disconnectManal to stop that.
 */
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Cyrador.Game;
using UnityEngine;

/// <summary>
/// The game-table connection, on the "Socket" object: connects to a game server of RoomData.roomServices,
/// sends the room key of the chosen room (once connected) and the table's requests, and raises
/// OnReceive(head, body) on the frame thread for each message (frame: see BJServerMsgHead), kept until a listener exists.
/// An unplanned drop at a table reconnects and enters the same table again; disconnect() does not.
/// </summary>
public class BlackJackSocketHandler : MonoBehaviour, BGISocket
{
	public static BlackJackSocketHandler onlyone;
	public event Action<int, string> OnReceive;
	public bool isConnected;
	BGSocketNew bgSocket;
	List<byte> buffer = new List<byte>();
	/// <summary>
	/// The reader thread adds to this list and LateUpdate empties it, so every access holds its
	/// lock.
	/// </summary>
	readonly List<KeyValuePair<int, string>> received = new List<KeyValuePair<int, string>>();
	string enterBody, lastEnterBody;
	bool disconnectManal;

	void Awake() { onlyone = this; }
	public void reAwake() { onlyone = this; }
	void OnDestroy() { disconnect(); }

	void LateUpdate()
	{
		if (bgSocket != null) bgSocket.onUpdate(Time.deltaTime);
		if (OnReceive == null) return;
		KeyValuePair<int, string>[] msgs;
		// The lock only covers the copy and clear, so listeners run outside it and the reader
		// thread is not held up by their work.
		lock (received) { msgs = received.ToArray(); received.Clear(); }
		foreach (KeyValuePair<int, string> m in msgs)
			try { if (OnReceive != null) OnReceive(m.Key, m.Value); } catch (Exception e) { Debug.LogException(e); }
	}

	// The room key: the player's key and the room, for blackjack (rt 10), baccarat (9) or roulette (21).
	public void autoSendPkey() { enter(HallInfo.instance.currentRoomInfo, 10); }
	public void autoSendBastPkey(int roomidx) { enter(HallInfo.instance.currentRoomInfo, 10, "bast", roomidx); }
	public void baccSendPkey() { enter(HallInfo.instance.currentBaccRoomInfo, 9); }
	public void rouSendPkey() { enter(HallInfo.instance.currentRouRoomInfo, 21); }
	public void EnterFriendRoom(string roomid, int type, int tableid, int rt, bool isContinue)
	{
		enterRoom(roomid, tableid, rt, "type", type, "continue", isContinue);
	}

	void enter(RoomInfo room, int rt, params object[] more)
	{
		// With no current room the body still goes out, with a null roomid and table 0.
		enterRoom(room == null ? null : room.roomid, room == null ? 0 : room.tableid, rt, more);
	}

	void enterRoom(string roomid, int tableid, int rt, params object[] more)
	{
		Hashtable h = DataUtil.Hash("pkey", UserData.shortpkey, "roomid", roomid, "tableid", tableid, "rt", rt);
		// more is read as key/value pairs, and a key equal to a base key replaces it; an odd count
		// throws on the missing value. Example: ("type", 2, "continue", true) adds type=2 and
		// continue=true.
		for (int i = 0; i < more.Length; i += 2) h[more[i]] = more[i + 1];
		enterBody = MiniJSON.jsonEncode(h);
		// When not connected, connect opens a new socket and socketConnected sends the stored body
		// once it is up.
		if (isConnected) sendEnter(); else connect();
	}

	void sendEnter()
	{
		// Null means nothing is pending, so a second socketConnected sends nothing.
		if (enterBody == null) return;
		send(BlackJackMessageHead.OGID_ROOMSVR_ENTERROOM, enterBody);
		lastEnterBody = enterBody;
		// Clearing it stops the same body going out twice; lastEnterBody keeps the copy used for
		// reconnecting.
		enterBody = null;
	}

	// The table's requests.
	public void sendBeBanker() { send(BlackJackMessageHead.GLID_BACCARAT_BOSS_INFO, "{\"op\":1}"); }
	public void sendCancelBeBanker() { send(BlackJackMessageHead.GLID_BACCARAT_BOSS_INFO, "{\"op\":0}"); }
	public void sendStandUp() { send(BlackJackMessageHead.OGID_ROOM_CLIENTSTANDUP, "{}"); }
	public void sendBeFriend(string username) { send(BlackJackMessageHead.GLID_BACCARAT_FRIEND, MiniJSON.jsonEncode(DataUtil.Hash("username", username))); }
	public void sendChangeTable() { send(BlackJackMessageHead.OGID_ROOM_CHANGESEAT, "{}"); }
	public void sendSafe() { send(BlackJackMessageHead.GLID_BLACKJACK_BUYSAFE, "{}"); }
	public void SendExitRoom() { send(BlackJackMessageHead.OGID_EXITCHANNEL, "{}"); }
	public void SendMatch() { send(BlackJackMessageHead.OGID_ROOMSVR_PVP, "{}"); }

	/// <summary>One request; dropped (and logged) while not connected.</summary>
	public void send(int head, string body)
	{
		// The length counts UTF-8 bytes, not characters. Example: head 5 with body "{}" gives 10
		// bytes: 05 00 00 00, 02 00 00 00, then the two braces.
		byte[] b = Encoding.UTF8.GetBytes(body ?? string.Empty), frame = new byte[8 + b.Length];
		BinaryPrimitives.WriteInt32LittleEndian(frame, head);
		BinaryPrimitives.WriteInt32LittleEndian(frame.AsSpan(4), b.Length);
		b.CopyTo(frame, 8);
		// While bgSocket is null the call throws, and the catch turns that into a warning, so the
		// request is dropped.
		try { bgSocket.sendData(frame); } catch (Exception e) { Debuger.LogWarning("game socket send " + head + ": " + e.Message); }
	}

	void connect()
	{
		// Reset here so a later drop of the new socket counts as unplanned again.
		disconnectManal = false;
		if (bgSocket != null) bgSocket.disconnect();
		// A fresh buffer keeps a partial frame left by the old socket out of the new stream.
		buffer = new List<byte>();
		bgSocket = new BGSocketNew(this);
		bgSocket.socketName = "gameSocket";
		// With no servers listed the socket stays unconnected and the pending body waits.
		if (RoomData.roomServices.Count == 0) return;
		RoomServiceInfo s = (RoomServiceInfo)RoomData.roomServices[NumberUtil.randomInt(0, RoomData.roomServices.Count - 1)];
		bgSocket.connect(s.ipAddress, s.port);
	}

	public void disconnect()
	{
		disconnectManal = true;
		isConnected = false;
		// Clearing both leaves scoketDiconnected nothing to resend.
		enterBody = lastEnterBody = null;
		if (bgSocket != null)
		{
			bgSocket.disconnect();
			bgSocket = null;
		}
	}

	public void testBreak()
	{
		// This leaves disconnectManal false, so the drop counts as unplanned and triggers a
		// reconnect.
		if (bgSocket != null) bgSocket.disconnect();
	}

	void BGISocket.socketConnected()
	{
		isConnected = true;
		API.Broadcast(ComEvent.GAME_SOCKET_CONNET);
		sendEnter();
	}

	void BGISocket.socketConnectFail() { }

	void BGISocket.scoketDiconnected()
	{
		isConnected = false;
		// Reconnects only after an unplanned drop from a connection that had entered a room; the
		// resend waits for socketConnected.
		if (!disconnectManal && lastEnterBody != null)
		{
			enterBody = lastEnterBody;
			FrameDelayCall.Add(new FrameDelayCall.DelayCall(connect), 120, this);
		}
	}

	// Runs on the socket's reader thread.
	void BGISocket.receiveData(byte[] data)
	{
		buffer.AddRange(data);
		// Every complete frame in the buffer is taken, and a partial one waits for the next chunk.
		// Example: 20 bytes holding a 10-byte frame and 10 bytes of a 14-byte frame leave those
		// last 10 bytes.
		while (buffer.Count >= 8)
		{
			byte[] head = buffer.GetRange(0, 8).ToArray();
			int len = BinaryPrimitives.ReadInt32LittleEndian(head.AsSpan(4));
			if (buffer.Count < 8 + len) break;
			string body = Encoding.UTF8.GetString(buffer.GetRange(8, len).ToArray());
			lock (received) received.Add(new KeyValuePair<int, string>(BinaryPrimitives.ReadInt32LittleEndian(head), body));
			buffer.RemoveRange(0, 8 + len);
		}
	}
}
