using System;
using System.Collections;
using FluorineFx;
using FluorineFx.AMF3;
using Xunit;

public class NetTests
{
	// The chat data objects' field types (int, ulong golds, bool, string, byte, nested object, list of objects)
	// survive AMF3 with compression, and the bytes are AMF3 as a server reads them.
	[Fact]
	public void Amf3RoundTripCompressed()
	{
		ASObject other = new ASObject();
		other.Add("username", "ann");
		other.gid = 10;
		ASObject info = new ASObject();
		info["uid"] = 7; info["golds"] = 123456789012UL; info["online"] = true; info["roomid"] = "r1";
		info["type"] = (byte)202; info["neg"] = -268435456; info["other"] = other;
		info["list"] = new ArrayList { other, "ann", null };
		ByteArray b = new ByteArray();
		b.WriteObject(info);
		b.Compress();
		b.Uncompress();
		ASObject r = (ASObject)b.ReadObject();
		Assert.Equal(0u, b.BytesAvailable);
		Assert.Equal(7, r["uid"]);
		Assert.Equal(123456789012d, r["golds"]);
		Assert.Equal(true, r["online"]);
		Assert.Equal(202, r["type"]);
		Assert.Equal(-268435456, r["neg"]);
		Assert.Equal(10, ((ASObject)r["other"])["gid"]);
		ArrayList list = (ArrayList)r["list"];
		Assert.Equal("ann", ((ASObject)list[0])["username"]);
		Assert.Equal("ann", list[1]); // sent as a string reference
		Assert.Null(list[2]);

		ByteArray w = new ByteArray();
		w.WriteObject(300); w.WriteObject(-1); w.WriteObject("ab"); w.WriteObject("ab");
		Assert.Equal("04-82-2C-04-FF-FF-FF-FF-06-05-61-62-06-05-61-62", BitConverter.ToString(w.ToArray()));
	}
}
