using System;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;

public delegate void HttpRequestCallBack(object data);

/// <summary>
/// The game's HTTP requests, over BestHTTP. Every reply comes on the main thread in a later frame: TEXT and
/// BYTEARRAY as the body text, IMAGE as a Texture2D made from the body. An error, a timeout or a non-2xx reply
/// gives requestFail (null to a simple callback); a cancelled request answers nothing.
/// </summary>
public class BGHttpRequest
{
	public enum RequestType { TEXT, IMAGE, BYTEARRAY }

	static int lastId;
	static Dictionary<int, HTTPRequest> running = new Dictionary<int, HTTPRequest>();

	/// <summary>reload/noCache: fetch afresh, bypassing caches.</summary>
	public static int newRequest(BGIRequestResult result, RequestType type, string url, int tag, float timeout = 20, bool reload = false, bool noCache = false)
	{
		return send(type, url, timeout, reload || noCache, data => {
			if (data == null) result.requestFail(tag);
			else if (data is Texture) result.requestSuccessedTexture((Texture)data, tag);
			else result.requestSuccessed((string)data, tag);
		});
	}

	public static int simpleRequest(HttpRequestCallBack callBack, RequestType type, string url, bool reload = false, bool noCache = false)
	{
		return send(type, url, 20, reload || noCache, callBack);
	}

	public static void cancelRequest(int id)
	{
		HTTPRequest request;
		if (running.TryGetValue(id, out request)) {
			running.Remove(id);
			if (request != null) request.Abort();
		}
	}

	static int send(RequestType type, string url, float timeout, bool noCache, HttpRequestCallBack done)
	{
		int id = ++lastId;
		Uri uri;
		if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) {
			running[id] = null;
			FrameLoop.Post(() => { if (running.Remove(id)) done(null); });
			return id;
		}
		HTTPRequest request = new HTTPRequest(uri, (req, resp) => {
			if (!running.Remove(id)) return;
			done(resp == null || !resp.IsSuccess ? null : type == RequestType.IMAGE ? toTexture(resp.Data) : resp.DataAsText);
		});
		request.Timeout = TimeSpan.FromSeconds(timeout);
		request.DisableCache = noCache;
		running[id] = request;
		request.Send();
		return id;
	}

	static object toTexture(byte[] data)
	{
		Texture2D texture = new Texture2D(2, 2);
		return texture.LoadImage(data) ? texture : null;
	}
}
