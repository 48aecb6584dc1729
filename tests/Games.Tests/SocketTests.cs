using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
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
	
		/// <summary>A chat client over BGSocketNew as ByteSocketHanler is one: frames taken off its stream, packs kept in arrival order.</summary>
		class Peer : MonoBehaviour, BGISocket
		{
			public BGSocketNew socket;
			public bool up;
			public readonly ConcurrentQueue<NDataPack> got = new ConcurrentQueue<NDataPack>();
			ByteStream buffer;
			readonly NDataProtocol protocol = new NDataProtocol();

			public void Connect(int port) { buffer = new ByteStream(); socket = new BGSocketNew(this); socket.connect("127.0.0.1", port); }
			public void Send(int type, NDataObject body) { socket.sendData(new NDataPack((short)type, 0, body).generate()); }
			public void Login(Account a)
			{
				ChatLogin login = new ChatLogin();
				login.uid = a.uid; login.username = a.username; login.nickname = a.nickname; login.pkey = a.pkey.Substring(0, 8);
				Send(1, login);
			}
			/// <summary>The next pack of that type (others before it are passed over), its body read into body.</summary>
			public T Next<T>(int type, T body) where T : NDataObject
			{
				NDataPack pack = null;
				Assert.True(FrameLoop.RunUntil(() => { while (got.TryDequeue(out pack)) if (pack.type() == type) return true; return false; }, 500), "no type " + type);
				if (body != null) body.readExternal(pack.body());
				if (body is NChatMsg) (body as NChatMsg).result = pack.result();
				return body;
			}
			void LateUpdate() { if (socket != null) socket.onUpdate(Time.deltaTime); }
			void BGISocket.receiveData(byte[] data) { buffer.write(data); while (protocol.exists(buffer)) got.Enqueue((NDataPack)protocol.next(buffer)); }
			void BGISocket.socketConnected() { up = true; }
			void BGISocket.scoketDiconnected() { up = false; }
			void BGISocket.socketConnectFail() { }
		}

		// Two players log in, see each other online, chat both ways (world and private), and one drops and comes back.
		[Fact]
		public void TwoPlayersChatThroughTheChatServer()
		{
			FrameLoop.Reset();
			Server s = Server.Start();
			try
			{
				Account a = s.NewAccount("guest", "guest:a", "Ann"), b = s.NewAccount("guest", "guest:b", "Bob");
				a.pkey = "aaaaaaaa11111111"; b.pkey = "bbbbbbbb22222222";
				Peer pa = new GameObject("a").AddComponent<Peer>(), pb = new GameObject("b").AddComponent<Peer>();
				pa.Connect(s.ChatPort); pb.Connect(s.ChatPort);
				Assert.True(FrameLoop.RunUntil(() => pa.up && pb.up, 100));
				pa.Login(a);
				pa.Next<NDataObject>(1, null);
				Assert.Equal(new[] { a.uid }, pa.Next(6, new NChatOnlineList()).list.Cast<NChatInfo>().Select(i => i.uid));
				pb.Login(b);
				pb.Next<NDataObject>(1, null);
				Assert.Equal(new[] { a.uid, b.uid }, pb.Next(6, new NChatOnlineList()).list.Cast<NChatInfo>().Select(i => i.uid));

				NChatInfo status = new NChatInfo();
				status.uid = b.uid; status.golds = 900; status.other.Add("username", b.username); status.other.Add("id", 2);
				pb.Send(7, status);
				NChatInfo seen = pa.Next(7, new NChatInfo());
				Assert.Equal(b.uid, seen.uid);
				Assert.Equal(2, seen.id);

				NChatMsg world = new NChatMsg();
				world.msg = "hi all";
				pb.Send(2, world);
				foreach (Peer p in new[] { pa, pb })
				{
					NChatMsg m = p.Next(2, new NChatMsg());
					Assert.Equal("hi all", m.msg);
					Assert.Equal(b.uid, m.fromid);
				}
				NChatMsg whisper = new NChatMsg();
				whisper.type = NChatMsg.TYPE_PRIVATE; whisper.toid = b.uid; whisper.msg = "hi Bob";
				pa.Send(2, whisper);
				Assert.Equal("hi Bob", pb.Next(2, new NChatMsg()).msg);
				Assert.Equal(0, pa.Next(2, new NChatMsg()).result);

				lock (s.Sync) s.ChatClients.First(c => c.account == a).tcp.Close();
				Assert.True(FrameLoop.RunUntil(() => !pa.up, 100));
				Assert.False(pb.Next(7, new NChatInfo()).online);
				whisper.toid = a.uid;
				pb.Send(2, whisper);
				Assert.Equal(5, pb.Next(2, new NChatMsg()).result); // not delivered: Ann is offline
				pa.Connect(s.ChatPort);
				Assert.True(FrameLoop.RunUntil(() => pa.up, 100));
				pa.Login(a);
				pa.Next<NDataObject>(1, null);
				Assert.Equal(new[] { b.uid, a.uid }, pa.Next(6, new NChatOnlineList()).list.Cast<NChatInfo>().Select(i => i.uid));
				pb.Send(2, whisper);
				Assert.Equal("hi Bob", pa.Next(2, new NChatMsg()).msg);
			}
			finally { s.Stop(); FrameLoop.Reset(); }
		}
	
		// The table connection from the login and the server settings: the room key goes out once connected (after
		// GAME_SOCKET_CONNET), the answer reaches OnReceive on the frame loop with its head, and a broken link
		// enters the same table again. (BlackJackGameDataSocketHandler routes OnReceive once BJGameSceneManager exists.)
		[Fact]
		public void GameSocketSendsTheRoomKeyAndHandsOnEachMessage()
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
				List<Hashtable> entered = new List<Hashtable>();
				socket.OnReceive += (head, body) => { if (head == BJServerMsgHead.RECEIVE_IN_GAME) entered.Add((Hashtable)MiniJSON.jsonDecode(body)); };
				socket.autoSendPkey();
				Assert.True(FrameLoop.RunUntil(() => entered.Count == 1, 100));
				Assert.Equal(new object[] { 0.0, (double)s.Accounts[0].uid, "room3" }, new[] { entered[0]["result"], entered[0]["uid"], entered[0]["roomid"] });
				Assert.Equal(1, connects);

				socket.testBreak();
				Assert.True(FrameLoop.RunUntil(() => entered.Count == 2, 300));
				Assert.Equal("room3", entered[1]["roomid"]);
				Assert.Equal(2, connects);
				socket.disconnect();
			}
			finally { API.RemoveListener(ComEvent.GAME_SOCKET_CONNET, connected); s.Stop(); FrameLoop.Reset(); }
		}
	}
}
