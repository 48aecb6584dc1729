using System;
using System.Linq;
using FluorineFx.AMF3;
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
	}
}
