using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BestHTTP;
using FluorineFx;
using FluorineFx.AMF3;
using UnityEngine;
using Xunit;

public class NetTests : IDisposable, BGIRequestResult
{
	HttpListener http = new HttpListener();
	string url;
	List<string> replies = new List<string>();

	// A loopback web server: /slow answers after 2 s, /jpg with a 3x5 JPEG header, /none with 404, else "<method> <path> <body>".
	public NetTests()
	{
		FrameLoop.Reset();
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start(); int port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
		url = "http://127.0.0.1:" + port;
		http.Prefixes.Add(url + "/");
		http.Start();
		new Thread(() => {
			try { while (true) { HttpListenerContext c = http.GetContext(); ThreadPool.QueueUserWorkItem(_ => Answer(c)); } } catch (Exception) { }
		}) { IsBackground = true }.Start();
	}
	static void Answer(HttpListenerContext c)
	{
		string path = c.Request.Url.AbsolutePath;
		byte[] body = Encoding.UTF8.GetBytes(c.Request.HttpMethod + " " + path + " " + new System.IO.StreamReader(c.Request.InputStream).ReadToEnd());
		if (path == "/slow") Thread.Sleep(2000);
		if (path == "/none") c.Response.StatusCode = 404;
		if (path == "/jpg") { body = new byte[24]; new byte[] { 0xFF, 0xD8, 0xFF, 0xC0, 0, 17, 8, 0, 5, 0, 3, 3 }.CopyTo(body, 0); }
		try { c.Response.OutputStream.Write(body, 0, body.Length); c.Response.Close(); } catch (Exception) { }
	}
	public void Dispose() { http.Close(); FrameLoop.Reset(); }

	void BGIRequestResult.requestSuccessed(string text, int tag) { replies.Add(tag + ":" + text + "@" + Time.frameCount); }
	void BGIRequestResult.requestSuccessedTexture(Texture t, int tag) { replies.Add(tag + ":" + t.width + "x" + t.height + "@" + Time.frameCount); }
	void BGIRequestResult.requestFail(int tag) { replies.Add(tag + ":fail"); }

	// A screen's text and image requests answer on the main thread in a later frame, never inside the call.
	[Fact]
	public void HttpRequestRepliesInALaterFrame()
	{
		int frame = Time.frameCount;
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url + "/bank?x=1", 4, 20, false, false);
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, url + "/jpg", 5);
		object simple = null;
		BJRequestURL.RequestTextUrl(url + "/mail", data => simple = data);
		Assert.Empty(replies);
		Assert.True(FrameLoop.RunUntil(() => replies.Count == 2 && simple != null));
		replies.Sort();
		Assert.Equal("4:GET /bank ", replies[0].Split('@')[0]);
		Assert.True(int.Parse(replies[0].Split('@')[1]) > frame);
		Assert.Equal("5:3x5", replies[1].Split('@')[0]);
		Assert.Equal("GET /mail ", simple);
	}

	// A timeout or an error status ends in requestFail (null to a simple callback); a cancelled request answers nothing.
	[Fact]
	public void HttpRequestFailsOnTimeoutAndErrorAndCancelAnswersNothing()
	{
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url + "/slow", 1, 0.3f);
		bool failed = false;
		BGHttpRequest.simpleRequest(data => failed = data == null, BGHttpRequest.RequestType.TEXT, url + "/none");
		int id = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url + "/cancelled", 2, 20);
		BGHttpRequest.cancelRequest(id);
		Assert.True(FrameLoop.RunUntil(() => replies.Count > 0 && failed));
		FrameLoop.Step(20);
		Thread.Sleep(100);
		FrameLoop.Step(20);
		Assert.Equal(new[] { "1:fail" }, replies);
	}

	// Lua's BestHTTP request through the bindings: a POST with a form field reaches the server; the callback comes
	// back on the main thread in a later frame.
	[Fact]
	public void BestHttpRoundTripFromLua()
	{
		using (SLua.LuaState lua = new SLua.LuaState())
		{
			Lua_BestHTTP_HTTPRequest.reg(lua.L); Lua_BestHTTP_HTTPMethods.reg(lua.L); Lua_BestHTTP_HTTPRequestStates.reg(lua.L);
			lua["uri"] = new Uri(url + "/api");
			lua.doString("req = BestHTTP.HTTPRequest(uri, BestHTTP.HTTPMethods.Post, function(r, resp) got = resp; state = r.State end)"
				+ " req:AddField('uid', '7') req:Send()");
			Assert.Null(lua["got"]);
			Assert.True(FrameLoop.RunUntil(() => lua["got"] != null));
			Assert.Equal((double)(int)HTTPRequestStates.Finished, lua["state"]);
			Assert.Equal("POST /api uid=7", ((HTTPResponse)lua["got"]).DataAsText);
		}
	}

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
