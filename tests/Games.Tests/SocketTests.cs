using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Cyrador.Game;
using FluorineFx;
using FluorineFx.AMF3;
using GameServer;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
	/// <summary>The chat and game sockets: frames, the data objects on the wire, and sessions against the stand-in servers.</summary>
	public class SocketTests
	{
		[Fact]
		public void FramesAreLittleEndianCompressedOnRequestAndTakenWholeFromPieces()
		{
			NChatMsg msg = new NChatMsg();
			msg.fromid = 7;
			msg.msg = new string('x', 300);
			byte[] plain = new NDataPack(2, 5, msg).generate();
			byte[] packed = new NDataPack(2, 5, msg).generate(true);
			Assert.Equal(new byte[] { 2, 0, 5, 0 }, plain.Take(4));
			Assert.Equal(plain.Length - 8, BitConverter.ToInt32(plain, 4));
			Assert.Equal(0x0805, BitConverter.ToUInt16(packed, 2));
			Assert.True(packed.Length < plain.Length);
			Assert.Equal(8, new NDataPack(0, 0, null).generate().Length);

			ByteStream stream = new ByteStream();
			NDataProtocol protocol = new NDataProtocol();
			stream.write(packed, 0, 10);
			Assert.False(protocol.exists(stream));
			stream.write(packed, 10);
			stream.write(plain);
			for (int i = 0; i < 2; i++)
			{
				NDataPack pack = (NDataPack)protocol.next(stream);
				NChatMsg back = new NChatMsg();
				back.readExternal(pack.body());
				Assert.Equal(2, pack.type());
				Assert.Equal(5, pack.result());
				Assert.Equal(msg.msg, back.msg);
				Assert.Equal(7, back.fromid);
			}
			Assert.Null(protocol.next(stream));
			Assert.Equal(0u, stream.available());
		}

		// Only the described keys travel; each comes back as its described type (AMF3 has only int and
		// double), a list as objects of its element class, "other" through NChatInfo's hook.
		[Fact]
		public void DataObjectsSendTheirDescribedKeysAndReadThemBackAsTheirTypes()
		{
			NChatInfo info = new NChatInfo();
			info.uid = 7;
			info.golds = 123456789012UL;
			info.online = false;
			info.roomid = "room3";
			info.tableid = 2;
			info.cmd = 9;
			info.other.Add("username", "ann");
			info.other.Add("id", 3);
			NChatOnlineList list = new NChatOnlineList();
			list.list.Add(info);
			ByteArray bytes = new ByteArray();
			list.writeExternal(bytes);

			NChatOnlineList back = new NChatOnlineList();
			back.readExternal(bytes);
			back.readExternal(bytes); // a body read a second time is read from its start
			NChatInfo r = Assert.IsType<NChatInfo>(Assert.Single(back.list));
			Assert.Equal(7, r.uid);
			Assert.Equal(123456789012UL, r.golds);
			Assert.False(r.online);
			Assert.Equal("room3", r.roomid);
			Assert.Equal(2, r.tableid);
			Assert.Equal(3, r.id);
			Assert.Equal("ann", r.username);
			Assert.Equal(0, r.cmd);

			NChatMsg msg = new NChatMsg();
			msg.type = NChatMsg.TYPE_GM;
			msg.msg = "hi";
			msg.result = 4;
			bytes = new ByteArray();
			msg.writeExternal(bytes);
			NChatMsg m = new NChatMsg();
			m.readExternal(bytes);
			Assert.Equal(NChatMsg.TYPE_GM, m.type);
			Assert.Equal("hi", m.msg);
			Assert.Equal(0, m.result);
		}
	
		/// <summary>Another player's chat client, speaking the wire itself: one process holds one ChatDataHandler (its static
		/// onlyone, and HallInfo's one player).</summary>
		class Peer
		{
			public readonly Account a;
			readonly TcpClient tcp;
			readonly ByteStream buffer = new ByteStream();
			readonly NDataProtocol protocol = new NDataProtocol();

			public Peer(Server s, string name)
			{
				lock (s.Sync) { a = s.NewAccount("guest", "guest:" + name, name); a.pkey = Server.Key(8); }
				tcp = new TcpClient("127.0.0.1", s.ChatPort) { ReceiveTimeout = 10000 };
				ChatLogin login = new ChatLogin();
				login.uid = a.uid; login.username = a.username; login.nickname = a.nickname; login.pkey = a.pkey.Substring(0, 8);
				Send(1, login);
				Next(6);
			}
			void Send(int type, NDataObject body) { byte[] f = new NDataPack((short)type, 0, body).generate(); tcp.GetStream().Write(f, 0, f.Length); }
			/// <summary>Where the player is, as the client's CHAT_CHANGE_INFO tells it (id 0: in no room).</summary>
			public void Status(string roomid, int id)
			{
				NChatInfo info = new NChatInfo();
				info.uid = a.uid; info.roomid = roomid; info.other.Add("username", a.username); info.other.Add("id", id);
				Send(7, info);
			}
			public void Say(byte type, string msg, int toid = 0)
			{
				NChatMsg m = new NChatMsg();
				m.type = type; m.fromname = a.username; m.fromnick = a.nickname; m.toid = toid; m.msg = msg;
				Send(2, m);
			}
			/// <summary>The next pack of that type (others before it are passed over), within the read timeout.</summary>
			NDataPack Next(int type)
			{
				byte[] b = new byte[4096];
				for (;;)
				{
					while (protocol.exists(buffer)) { NDataPack p = (NDataPack)protocol.next(buffer); if (p.type() == type) return p; }
					int n = tcp.GetStream().Read(b, 0, b.Length);
					Assert.True(n > 0, "chat connection closed");
					buffer.write(b, 0, n);
				}
			}
			/// <summary>The next chat message of that text (others before it are passed over).</summary>
			public NChatMsg Heard(string text)
			{
				for (;;) { NChatMsg m = new NChatMsg(); m.readExternal(Next(2).body()); if (m.msg == text) return m; }
			}
			public void Leave() { tcp.Close(); }
		}

		/// <summary>Frames of 0.1 s until done, for up to 10 s of wall time (the servers answer from their threads).</summary>
		static bool Frames(Func<bool> done)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(10);
			while (!FrameLoop.RunUntil(done, 10, 0.1f)) if (DateTime.UtcNow > end) return false;
			return true;
		}

		/// <summary>The player logged in and in the hall, whose socket object the hall makes from the "hall_socket" view (named
		/// "Socket" once awake); started from the frame loop, it connects 4 s later: here until the online list is in.</summary>
		static ChatDataHandler Hall(Server s)
		{
			Configs.UsePort(s.Port);
			HttpClient http = new HttpClient();
			UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=chat-test&name=Ann").Result);
			UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param).Result);
			HallInfo.instance.onlineListSort.Clear();
			FPanelData.pubNChatMsgList.Clear(); FPanelData.priNChatMsgList.Clear();
			Global.goToHall();
			FrameLoop.Step(1);
			new GameObject("HallFloatChat").AddComponent<HallFloatChatMsg>();
			GameObject socket = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("hall_socket"));
			socket.name = "Socket";
			ChatDataHandler chat = socket.GetComponent<ChatDataHandler>();
			FrameLoop.Step(39, 0.1f);
			Assert.Equal(0, chat.connected);
			Assert.True(Frames(() => chat.connected == 2));
			return chat;
		}

		static int Pings(Server s, Account a) { lock (s.Sync) return s.ChatClients.Single(c => c.account == a).pings; }

		// The login packet carries the player and the online list comes in (a player in a room this client does not list
		// counts in no room); a ping each 10 s of frame time; a dropped link comes back and sends what was said meanwhile.
		[Fact]
		public void ChatLogsInKeepsAliveAndReconnects()
		{
			FrameLoop.Reset();
			Server s = Server.Start();
			try
			{
				Peer bob = new Peer(s, "Bob");
				bob.Status("room9", 999);
				Assert.True(SpinWait.SpinUntil(() => { lock (s.Sync) return Equals(((ASObject)s.ChatClients[0].info["other"])["id"], 999); }, 5000));
				ChatDataHandler chat = Hall(s);
				Account ann = s.ByUid(HallInfo.instance.player.uid);
				Assert.Equal(new[] { bob.a.uid, ann.uid }, HallInfo.instance.onlineListSort.Keys.OrderBy(u => u));
				Assert.Equal(999, HallInfo.instance.onlineListSort[bob.a.uid].id);

				chat.CHAT_SEND_MESSAGE("hi");
				bob.Heard("hi"); // the server has read all Ann sent before it
				int pings = Pings(s, ann);
				FrameLoop.Step(42, 0.5f);
				chat.CHAT_SEND_MESSAGE("21 s later");
				bob.Heard("21 s later");
				Assert.Equal(pings + 2, Pings(s, ann));

				lock (s.Sync) s.ChatClients.Single(c => c.account == ann).tcp.Close();
				Assert.True(Frames(() => chat.connected == 0));
				chat.CHAT_SEND_MESSAGE("back soon");
				Assert.True(Frames(() => chat.connected == 2));
				FrameLoop.Step(5, 0.1f); // what was queued goes out a packet a frame
				Assert.Equal(ann.uid, bob.Heard("back soon").fromid);
			}
			finally { s.Stop(); FrameLoop.Reset(); }
		}

		// World and private chat both ways in the hall (its chat lists), room chat both ways at the blackjack table (its float
		// chat; a line that throws in its handler does not hold up the next), a notice on the table's board, and the online
		// list and room counts following the other player's moves and leaving.
		[Fact]
		public void TwoPlayersChatThroughTheChatServer()
		{
			FrameLoop.Reset();
			Server s = Server.Start();
			try
			{
				LangPack.defaultLang = "en_US";
				GameNotificationBoard.messageslevel.Clear();
				GameTypeScript._gameType = GameTypeScript.GameType.blackjack;
				Peer bob = new Peer(s, "Bob");
				ChatDataHandler chat = Hall(s);
				Account ann = s.ByUid(HallInfo.instance.player.uid);

				chat.CHAT_SEND_MESSAGE("hi all", NChatMsg.TYPE_WORLD);
				NChatMsg m = bob.Heard("hi all");
				Assert.Equal(new object[] { NChatMsg.TYPE_WORLD, ann.uid, 10 }, new object[] { m.type, m.fromid, m.other.gid });
				bob.Say(NChatMsg.TYPE_WORLD, "hi Ann");
				bob.Heard("hi Ann"); // and so did Ann's copy: chat is relayed in order
				chat.PRIVATE_SEND_MESSAGE(bob.a.uid, bob.a.username, bob.a.nickname, "psst");
				Assert.Equal(NChatMsg.TYPE_PRIVATE, bob.Heard("psst").type);
				bob.Say(NChatMsg.TYPE_PRIVATE, "psst back", ann.uid);
				Func<ArrayList, string[]> texts = list => list.Cast<NChatMsg>().Select(x => x.msg).ToArray();
				Assert.True(Frames(() => texts(FPanelData.priNChatMsgList).Contains("psst back")));
				Assert.Equal(new[] { "hi all", "hi Ann", "psst", "psst back" }, texts(FPanelData.pubNChatMsgList));
				Assert.Equal(new[] { "psst", "psst back" }, texts(FPanelData.priNChatMsgList));

				RoomInfo r1 = HallInfo.instance.roomlist[0], r2 = HallInfo.instance.roomlist[1];
				int n1 = r1.onlineNum, n2 = r2.onlineNum;
				bob.Status(r1.roomid, int.Parse(r1.id));
				Assert.True(Frames(() => r1.onlineNum == n1 + 1));
				bob.Status(r2.roomid, int.Parse(r2.id));
				Assert.True(Frames(() => r2.onlineNum == n2 + 1));
				Assert.Equal(n1, r1.onlineNum);

				Global.goToGame();
				FrameLoop.Step(1);
				FloatChatManager table = new GameObject("NewChatPanel").AddComponent<FloatChatManager>();
				chat.CHAT_SEND_MESSAGE("room hi", NChatMsg.TYPE_ROOM);
				Assert.Equal(NChatMsg.TYPE_ROOM, bob.Heard("room hi").type);
				bob.Say(NChatMsg.TYPE_GM, "DJ/Mix|Pro*500/1"); // a nickname with "/" before "|": the GM line's parser throws
				bob.Say(NChatMsg.TYPE_ROOM, "room hello");
				Assert.True(Frames(() => table.lines.Any(x => x.msg == "room hello")));
				s.ChatNotice("Big win|en_US Gros gain|fr_FR");
				Assert.True(Frames(() => GameNotificationBoard.messageslevel.Count == 1));
				Assert.Equal("Big win", GameNotificationBoard.messageslevel[0].Key);

				bob.Leave();
				Assert.True(Frames(() => !HallInfo.instance.onlineListSort.ContainsKey(bob.a.uid)));
				Assert.Equal(n2, r2.onlineNum);
				Assert.True(HallInfo.instance.onlineListSort.ContainsKey(ann.uid));
			}
			finally { s.Stop(); FrameLoop.Reset(); }
		}
	
		// The table connection from the login and the server settings: the room key goes out once connected (after
		// GAME_SOCKET_CONNET), the answer reaches the table's handler for its code through BlackJackGameDataSocketHandler
		// (BJGameSceneManager.handleInGame takes the golds), and a broken link enters the same table again.
		[Fact]
		public void GameSocketSendsTheRoomKeyAndRoutesTheAnswer()
		{
			FrameLoop.Reset();
			Server s = Server.Start();
			int connects = 0;
			Action connected = () => connects++;
			API.AddListener(ComEvent.GAME_SOCKET_CONNET, connected);
			try
			{
				Configs.UsePort(s.Port);
				HttpClient http = new HttpClient();
				UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=sock-test&name=Tester").Result);
				UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param).Result);
				RoomData.selectRoom(2);
				BlackJackSocketHandler socket = new GameObject("Socket").AddComponent<BlackJackSocketHandler>();
				UnityEngine.Object.Instantiate(Resources.Load("Tests/BJTable")); // the table as the host builds it (BlackjackTests), less its seats
				FrameLoop.Step(1);
				Account me = s.ByUid(HallInfo.instance.player.uid);
				me.golds = 123456;
				socket.autoSendPkey();
				Assert.True(Frames(() => HallInfo.instance.player.golds == 123456));
				Assert.Equal(1, connects);
				lock (s.Sync) Assert.Equal("room3", s.GameClients.Single().roomid);

				me.golds = 654321;
				socket.testBreak();
				Assert.True(Frames(() => HallInfo.instance.player.golds == 654321));
				Assert.Equal(2, connects);
				lock (s.Sync) Assert.Equal("room3", s.GameClients.Single().roomid);
				socket.disconnect();
			}
			finally { API.RemoveListener(ComEvent.GAME_SOCKET_CONNET, connected); s.Stop(); FrameLoop.Reset(); }
		}
	}
}
