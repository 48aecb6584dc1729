/// <summary>
/// Shorthands for a simple text or image request; each returns the id that BGHttpRequest.cancelRequest takes.
/// </summary>
public class BJRequestURL
{
	public static int RequestTextUrl(string url, HttpRequestCallBack callBack)
	{
		return BGHttpRequest.simpleRequest(callBack, BGHttpRequest.RequestType.TEXT, url);
	}

	public static int RequestImageUrl(string url, HttpRequestCallBack callBack)
	{
		return BGHttpRequest.simpleRequest(callBack, BGHttpRequest.RequestType.IMAGE, url);
	}
}
