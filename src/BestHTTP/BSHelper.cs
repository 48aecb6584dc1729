namespace BestHTTP
{
	/// <summary>
	/// URL helpers the Lua scripts call on a request: the URL it ends at (after redirects), and logging it.
	/// </summary>
	public static class BSHelper
	{
		public static string GetRequestFinalUrl(HTTPRequest request)
		{
			return request.CurrentUri.ToString();
		}

		public static void PrintUrl(HTTPRequest request)
		{
			UnityEngine.Debug.Log("HTTPRequest url: " + GetRequestFinalUrl(request));
		}
	}
}
