// Stand-in for BestHTTP's HTTPRequest/HTTPResponse: real HTTP over HttpClient; callbacks run on the main thread (FrameLoop.Post).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP.Forms;

namespace BestHTTP
{
	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
	public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);
	public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);
	public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }
	public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }
	public enum SupportedProtocols { Unknown, HTTP, WebSocket, ServerSentEvents }

	public class HTTPProxy
	{
		public Uri Address;
		public HTTPProxy(Uri address) { Address = address; }
	}

	public class HTTPResponse
	{
		public int StatusCode { get; private set; }
		public string Message { get; private set; }
		public byte[] Data { get; private set; }
		public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300 || StatusCode == 304; } }
		public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }
		internal HTTPResponse(HttpResponseMessage r, byte[] data) { StatusCode = (int)r.StatusCode; Message = r.ReasonPhrase; Data = data; }
	}

	public class HTTPRequest : IEnumerator, IDisposable
	{
		/// <summary>
		/// UploadChunkSize is never read. The body goes out in one send and OnUploadProgress fires
		/// once at the end, where BestHTTP reports upload progress chunk by chunk.
		/// </summary>
		public static int UploadChunkSize = 2048;
		public Uri Uri { get; private set; }
		public HTTPMethods MethodType { get; set; }
		public byte[] RawData { get; set; }
		public Stream UploadStream { get; set; }
		public bool DisposeUploadStream { get; set; }
		public bool UseUploadStreamLength { get; set; }
		public bool IsKeepAlive { get; set; }
		public bool DisableCache { get; set; }
		/// <summary>
		/// UseStreaming, StreamFragmentSize and EnableTimoutForStreaming are never read. The whole
		/// body is read into Data and Callback fires once, unlike BestHTTP's streaming, which hands
		/// over fragments as they arrive.
		/// </summary>
		public bool UseStreaming { get; set; }
		public int StreamFragmentSize { get; set; }
		public bool EnableTimoutForStreaming { get; set; }
		public bool DisableRetry { get; set; }
		public OnRequestFinishedDelegate Callback, OnUpgraded;
		public OnDownloadProgressDelegate OnProgress;
		public OnUploadProgressDelegate OnUploadProgress;
		public bool IsRedirected { get; private set; }
		public Uri RedirectUri { get; private set; }
		public Uri CurrentUri { get { return IsRedirected ? RedirectUri : Uri; } }
		public int RedirectCount { get; private set; }
		public int MaxRedirects { get; set; }
		public HTTPResponse Response { get; private set; }
		public HTTPResponse ProxyResponse { get; private set; } // no CONNECT tunnel here: stays null
		public Exception Exception { get; private set; }
		public object Tag { get; set; }
		public Authentication.Credentials Credentials { get; set; }
		public HTTPProxy Proxy { get; set; }
		public bool HasProxy { get { return Proxy != null; } }
		/// <summary>
		/// UseAlternateSSL and CustomCertificateVerifyer are never read, so TLS always runs through
		/// HttpClient's own stack; BestHTTP switches to its BouncyCastle TLS when UseAlternateSSL
		/// is set.
		/// </summary>
		public bool UseAlternateSSL { get; set; }
		public Org.BouncyCastle.Crypto.Tls.ICertificateVerifyer CustomCertificateVerifyer { get; set; }
		public bool IsCookiesEnabled { get; set; }
		public List<Cookies.Cookie> Cookies { get; set; }
		public HTTPFormUsage FormUsage { get; set; }
		public HTTPRequestStates State { get; private set; }
		public TimeSpan ConnectTimeout { get; set; }
		public TimeSpan Timeout { get; set; }
		public int Priority { get; set; }
		public SupportedProtocols ProtocolHandler { get; set; }
		HTTPFormBase form;
		Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
		CancellationTokenSource cts;
		bool aborted;

		public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, true, false, null) { }
		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, true, false, callback) { }
		public HTTPRequest(Uri uri, bool isKeepAlive, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, isKeepAlive, false, callback) { }
		public HTTPRequest(Uri uri, bool isKeepAlive, bool disableCache, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, isKeepAlive, disableCache, callback) { }
		public HTTPRequest(Uri uri, HTTPMethods methodType) : this(uri, methodType, true, false, null) { }
		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback) : this(uri, methodType, true, false, callback) { }
		public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, OnRequestFinishedDelegate callback) : this(uri, methodType, isKeepAlive, false, callback) { }
		public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, bool disableCache, OnRequestFinishedDelegate callback)
		{
			Uri = uri; MethodType = methodType; IsKeepAlive = isKeepAlive; DisableCache = disableCache; Callback = callback;
			MaxRedirects = 10; ConnectTimeout = TimeSpan.FromSeconds(20); Timeout = TimeSpan.FromSeconds(60);
			StreamFragmentSize = 4096; DisposeUploadStream = true; UseUploadStreamLength = true; IsCookiesEnabled = true;
			Cookies = new List<Cookies.Cookie>();
		}

		// Form
		HTTPFormBase Form { get { return form ?? (form = new HTTPFormBase()); } }
		public void AddField(string fieldName, string value) { Form.AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e) { Form.AddField(fieldName, value, e); }
		public void AddBinaryData(string fieldName, byte[] content) { Form.AddBinaryData(fieldName, content, null, null); }
		public void AddBinaryData(string fieldName, byte[] content, string fileName) { Form.AddBinaryData(fieldName, content, fileName, null); }
		public void AddBinaryData(string fieldName, byte[] content, string fileName, string mimeType) { Form.AddBinaryData(fieldName, content, fileName, mimeType); }
		public void SetFields(UnityEngine.WWWForm wwwForm) { form = null; RawData = wwwForm.data; foreach (KeyValuePair<string, string> h in wwwForm.headers) SetHeader(h.Key, h.Value); }
		public void SetForm(HTTPFormBase f) { form = f; }
		public void ClearForm() { form = null; }

		// Headers
		public void AddHeader(string name, string value) { List<string> l; if (!headers.TryGetValue(name, out l)) headers[name] = l = new List<string>(); l.Add(value); }
		public void SetHeader(string name, string value) { headers[name] = new List<string> { value }; }
		public bool RemoveHeader(string name) { return headers.Remove(name); }
		public bool HasHeader(string name) { return headers.ContainsKey(name); }
		public string GetFirstHeaderValue(string name) { List<string> l = GetHeaderValues(name); return l == null ? null : l[0]; }
		public List<string> GetHeaderValues(string name) { List<string> l; return headers.TryGetValue(name, out l) && l.Count > 0 ? l : null; }
		public void RemoveHeaders() { headers.Clear(); }
		public void SetRangeHeader(int firstBytePos) { SetHeader("Range", "bytes=" + firstBytePos + "-"); }
		public void SetRangeHeader(int firstBytePos, int lastBytePos) { SetHeader("Range", "bytes=" + firstBytePos + "-" + lastBytePos); }
		public string DumpHeaders()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, List<string>> h in headers) foreach (string v in h.Value) sb.Append(h.Key).Append(": ").Append(v).Append("\r\n");
			return sb.ToString();
		}

		public HTTPRequest Send()
		{
			// State goes straight to Processing and Queued is never set, since this stub has no
			// request queue and never reads Priority, unlike BestHTTP's HTTPManager.
			State = HTTPRequestStates.Processing;
			aborted = false;
			cts = new CancellationTokenSource();
			int generation = UnityEngine.FrameLoop.generation; // a reset of the loop (a new game) drops the answer
			Task.Run(() => Run(generation));
			return this;
		}
		public void Abort() { if (State == HTTPRequestStates.Processing) { aborted = true; cts.Cancel(); } }
		public void Clear() { ClearForm(); RemoveHeaders(); IsRedirected = false; RedirectCount = 0; }

		HttpRequestMessage Message(Uri uri)
		{
			HttpRequestMessage m = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), uri);
			if (UploadStream != null) { m.Content = new StreamContent(UploadStream); if (!UseUploadStreamLength) m.Headers.TransferEncodingChunked = true; }
			else if (RawData != null) m.Content = new ByteArrayContent(RawData);
			else if (form != null && form.Fields.Count > 0) m.Content = form.GetContent(FormUsage);
			if (DisableCache) m.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true };
			if (!IsKeepAlive) m.Headers.ConnectionClose = true;
			// Credentials are always sent up front as Basic, while BestHTTP can also answer a
			// Digest challenge.
			if (Credentials != null) m.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(Credentials.UserName + ":" + Credentials.Password)));
			if (IsCookiesEnabled && Cookies.Count > 0) m.Headers.Add("Cookie", string.Join("; ", Cookies.ConvertAll(c => c.Name + "=" + c.Value)));
			foreach (KeyValuePair<string, List<string>> h in headers)
				if (!m.Headers.TryAddWithoutValidation(h.Key, h.Value) && m.Content != null) { m.Content.Headers.Remove(h.Key); m.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
			return m;
		}

		async Task Run(int generation)
		{
			HTTPResponse resp = null;
			HTTPRequestStates st = HTTPRequestStates.Finished;
			Exception ex = null;
			long sent = 0;
			try
			{
				// With UseCookies off and nothing stored back into Cookies, only cookies added by
				// hand are ever sent, unlike BestHTTP's cookie jar, which keeps the cookies a
				// server sets.
				SocketsHttpHandler handler = new SocketsHttpHandler { AllowAutoRedirect = false, UseCookies = false, ConnectTimeout = ConnectTimeout, UseProxy = HasProxy };
				if (HasProxy) handler.Proxy = new WebProxy(Proxy.Address);
				using (HttpClient client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan })
				{
					cts.CancelAfter(Timeout);
					for (Uri uri = Uri; ; )
					{
						HttpRequestMessage m = Message(uri);
						if (m.Content != null) sent = m.Content.Headers.ContentLength ?? 0;
						using (HttpResponseMessage r = await client.SendAsync(m, cts.Token))
						{
							int code = (int)r.StatusCode;
							if (code >= 300 && code < 400 && r.Headers.Location != null && RedirectCount < MaxRedirects)
							{
								uri = new Uri(uri, r.Headers.Location);
								IsRedirected = true; RedirectUri = uri; RedirectCount++;
								continue;
							}
							resp = new HTTPResponse(r, await r.Content.ReadAsByteArrayAsync(cts.Token));
							break;
						}
					}
				}
			}
			catch (Exception e)
			{
				ex = e;
				st = aborted ? HTTPRequestStates.Aborted : cts.IsCancellationRequested ? HTTPRequestStates.TimedOut
					: e.InnerException is TimeoutException ? HTTPRequestStates.ConnectionTimedOut : HTTPRequestStates.Error;
			}
			UnityEngine.FrameLoop.Post(() =>
			{
				if (generation != UnityEngine.FrameLoop.generation) return;
				Response = resp; Exception = ex; State = st;
				if (resp != null && sent > 0 && OnUploadProgress != null) OnUploadProgress(this, sent, sent);
				// OnProgress fires only once, after the whole answer, with downloaded equal to the
				// length, where BestHTTP calls it as data arrives.
				if (resp != null && OnProgress != null) OnProgress(this, resp.Data.Length, resp.Data.Length);
				if (Callback != null) Callback(this, resp);
			});
		}

		// yield return request: waits until it finishes
		public object Current { get { return null; } }
		public bool MoveNext() { return State < HTTPRequestStates.Finished; }
		public void Reset() { throw new NotSupportedException(); }
		public void Dispose() { if (DisposeUploadStream && UploadStream != null) UploadStream.Dispose(); if (cts != null) cts.Dispose(); }
	}
}

namespace BestHTTP.Authentication
{
	public class Credentials
	{
		public string UserName, Password;
		public Credentials(string userName, string password) { UserName = userName; Password = password; }
	}
}

namespace BestHTTP.Cookies
{
	public class Cookie
	{
		public string Name, Value;
		public Cookie(string name, string value) { Name = name; Value = value; }
	}
}

namespace Org.BouncyCastle.Crypto.Tls
{
	public interface ICertificateVerifyer { }
}
