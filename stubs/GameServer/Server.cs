// Stand-in for the game's web server: a minimal HTTP/1.1 server on 127.0.0.1 that answers the
// client's endpoints from in-memory state (State.cs) and a clock the host can move (Now/Offset).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port; } }
        /// <summary>The server clock: local time moved by Offset; setting Now sets Offset.</summary>
        public TimeSpan Offset;
        public DateTime Now { get { return DateTime.Now + Offset; } set { Offset = value - DateTime.Now; } }
        public long Systime { get { return Unix(Now); } }
        public Random Random = new Random();
        /// <summary>Held while a request runs; the socket servers take it too when they touch the state.</summary>
        public readonly object Sync = new object();

        TcpListener listener;
        readonly Dictionary<string, Func<Req, object>> routes = new Dictionary<string, Func<Req, object>>();
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static Server Start(int port = 0)
        {
            Server s = new Server();
            s.RouteLogin(); s.RouteHall(); s.RouteShop(); s.RouteSocial(); s.RouteActivities();
            s.listener = new TcpListener(IPAddress.Loopback, port);
            s.listener.Start();
            s.Port = ((IPEndPoint)s.listener.LocalEndpoint).Port;
            new Thread(s.Accept) { IsBackground = true, Name = "GameServer" }.Start();
            s.StartChat(); s.StartGame();
            return s;
        }

        public void Stop() { listener.Stop(); StopChat(); StopGame(); }

        // The socket servers (chat in Chat/, the game table in Game/) start and stop with this one:
        // each sets its port (ChatPort, GamePort) for the server settings reply.
        partial void StartChat();
        partial void StartGame();
        partial void StopChat();
        partial void StopGame();

        /// <summary>path alone, or path plus the action (the ac, r or cmd parameter) it answers.</summary>
        void Route(string path, Func<Req, object> handler) { routes[path] = handler; }

        void Accept()
        {
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); } catch (Exception) { return; }
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient c)
        {
            using (c)
            try
            {
                NetworkStream ns = c.GetStream();
                MemoryStream ms = new MemoryStream();
                byte[] buf = new byte[8192];
                int end;
                while ((end = ms.GetBuffer().AsSpan(0, (int)ms.Length).IndexOf("\r\n\r\n"u8)) < 0)
                {
                    int n = ns.Read(buf, 0, buf.Length);
                    if (n <= 0) return;
                    ms.Write(buf, 0, n);
                }
                string[] head = Encoding.ASCII.GetString(ms.GetBuffer(), 0, end).Split("\r\n");
                int len = 0;
                foreach (string h in head)
                    if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) len = int.Parse(h.Substring(15).Trim());
                while (ms.Length < end + 4 + len)
                {
                    int n = ns.Read(buf, 0, buf.Length);
                    if (n <= 0) return;
                    ms.Write(buf, 0, n);
                }
                byte[] body = ms.ToArray().AsSpan(end + 4, len).ToArray();
                Req r = new Req(head[0].Split(' ')[1], body);
                int code = 200;
                object reply;
                try { lock (Sync) reply = Handle(r); }
                catch (Refused e) { code = e.Code; reply = e.Message; }
                catch (Exception e) { code = 500; reply = e.ToString(); Console.Error.WriteLine("GameServer: " + r.Path + ": " + e); }
                string type = "application/json; charset=utf-8";
                byte[] data;
                if (reply is byte[]) { data = (byte[])reply; type = "image/png"; }
                else if (reply is XElement) { data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + reply); type = "text/xml; charset=utf-8"; }
                else if (reply is string) { data = Encoding.UTF8.GetBytes((string)reply); type = ((string)reply).StartsWith("<") ? "text/html; charset=utf-8" : "text/plain; charset=utf-8"; }
                else data = JsonSerializer.SerializeToUtf8Bytes(reply, reply.GetType(), json);
                byte[] top = Encoding.ASCII.GetBytes("HTTP/1.1 " + code + (code == 200 ? " OK" : code == 404 ? " Not Found" : code == 403 ? " Forbidden" : " Error")
                    + "\r\nContent-Type: " + type + "\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
                ns.Write(top, 0, top.Length);
                ns.Write(data, 0, data.Length);
            }
            catch (IOException) { }
        }

        object Handle(Req r)
        {
            Func<Req, object> h;
            string act = r["ac"] ?? r["r"] ?? r["cmd"];
            Caller = BySession(r["sk"] ?? r["sessionKey"]) ?? Caller;
            if ((act != null && routes.TryGetValue(r.Path + "?" + act, out h)) || routes.TryGetValue(r.Path, out h)) return h(r);
            throw new Refused("no such endpoint: " + r.Path + "?" + act) { Code = 404 };
        }

        /// <summary>The account of the last request that carried a session key: the client's session, as a cookie would
        /// carry it, for the requests that send none (rank_like.php's like, caijing.php).</summary>
        public Account Caller;

        /// <summary>A request the server turns down as a transport error (the client sees a failed request).</summary>
        public class Refused : Exception { public int Code = 403; public Refused(string m) : base(m) { } }

        /// <summary>A GET query (and a form body, if any): "k=v" pairs and bare "k" items, '+' and %XX decoded.</summary>
        public class Req
        {
            public string Path;
            public readonly Dictionary<string, string> Query = new Dictionary<string, string>();
            public byte[] Body;
            public Req(string target, byte[] body)
            {
                int q = target.IndexOf('?');
                Path = q < 0 ? target : target.Substring(0, q);
                Body = body;
                string form = Encoding.UTF8.GetString(body);
                foreach (string part in ((q < 0 ? "" : target.Substring(q + 1)) + (form.Contains('=') ? "&" + form : "")).Split('&'))
                {
                    if (part == "") continue;
                    int e = part.IndexOf('=');
                    Query[Decode(e < 0 ? part : part.Substring(0, e))] = e < 0 ? "" : Decode(part.Substring(e + 1));
                }
            }
            public string this[string k] { get { string v; return Query.TryGetValue(k, out v) ? v : null; } }
            public long Long(string k) { long v; return long.TryParse(this[k], out v) ? v : 0; }
        }

        public static string Decode(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
        public static string Escape(string s) { return Uri.EscapeDataString(s ?? ""); }
        public static string Md5(string s) { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant(); }
        public static long Unix(DateTime t) { return t == DateTime.MinValue ? 0 : new DateTimeOffset(t).ToUnixTimeSeconds(); }
        public static string Key(int bytes) { return Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant(); }
        public static string ToJson(object o) { return JsonSerializer.Serialize(o, o.GetType(), json); }

        /// <summary>A JSON object from key, value pairs (keys that are no C# names, or kept in order).</summary>
        public static Dictionary<string, object> D(params object[] kv)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
            return d;
        }

    }
}
