// Stand-in for the game's chat server: a TCP server on 127.0.0.1 (ChatPort). Frames both ways, little-endian:
// u16 type | u16 result (0x0800: body zlib-compressed) | u32 length | body, the body one AMF3 object.
// Login (1) is answered by 1 then the online list (6); chat (2) and status (7) go to the other players;
// notices (20) come from ChatNotice; ping (0) is counted and left unanswered.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FluorineFx;
using FluorineFx.AMF3;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>A chat connection: its player once logged in, the status (NChatInfo) it last pushed, the pings it sent.</summary>
        public class ChatClient { public TcpClient tcp; public Account account; public ASObject info; public int pings; }

        public readonly List<ChatClient> ChatClients = new List<ChatClient>();
        TcpListener chatListener;

        /// <summary>The short key of the login reply: the player's names and id, and the key the sockets check.</summary>
        public static Dictionary<string, object> ShortPkey(Account a) { return D("nn", a.nickname, "uid", a.uid, "un", a.username, "key", a.pkey.Substring(0, 8)); }

        /// <summary>The account a socket login names, if its key is the account's short key.</summary>
        Account SocketLogin(object uid, object key)
        {
            Account a = ByUid(Convert.ToInt64(uid));
            return a != null && a.pkey != null && Equals(key, a.pkey.Substring(0, 8)) ? a : null;
        }

        partial void StartChat()
        {
            chatListener = Listen(ServeChat, out ChatPort);
        }

        partial void StopChat()
        {
            chatListener.Stop();
            lock (Sync) foreach (ChatClient c in ChatClients.ToArray()) c.tcp.Close();
        }

        /// <summary>A loopback listener on a free port whose connections are served on threads of their own.</summary>
        static TcpListener Listen(Action<TcpClient> serve, out int port)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            new Thread(() => {
                while (true)
                {
                    TcpClient c;
                    try { c = l.AcceptTcpClient(); } catch (Exception) { return; }
                    new Thread(() => serve(c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return l;
        }

        static bool ReadFull(Stream s, byte[] b)
        {
            for (int at = 0, n; at < b.Length; at += n)
                if ((n = s.Read(b, at, b.Length - at)) <= 0) return false;
            return true;
        }

        void ServeChat(TcpClient tcp)
        {
            ChatClient me = new ChatClient { tcp = tcp };
            try
            {
                Stream ns = tcp.GetStream();
                byte[] head = new byte[8];
                while (ReadFull(ns, head))
                {
                    int type = BinaryPrimitives.ReadUInt16LittleEndian(head), result = BinaryPrimitives.ReadUInt16LittleEndian(head.AsSpan(2));
                    byte[] body = new byte[BinaryPrimitives.ReadUInt32LittleEndian(head.AsSpan(4))];
                    if (!ReadFull(ns, body)) break;
                    ByteArray b = new ByteArray();
                    b.WriteBytes(body, 0, body.Length);
                    b.Position = 0;
                    if ((result & 0x800) != 0) b.Uncompress();
                    lock (Sync) OnChat(me, type, body.Length == 0 ? null : b.ReadObject() as ASObject);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("ChatServer: " + e); }
            lock (Sync) LeaveChat(me);
            tcp.Close();
        }

        void OnChat(ChatClient me, int type, ASObject body)
        {
            if (type == 1)
            {
                me.account = SocketLogin(body["uid"], body["pkey"]);
                if (me.account == null) { ChatSend(me, 1, 1, null); me.tcp.Close(); return; }
                foreach (ChatClient old in ChatClients.Where(c => c.account == me.account).ToArray()) { ChatClients.Remove(old); old.tcp.Close(); }
                Account a = me.account;
                me.info = new ASObject { { "uid", a.uid }, { "golds", a.golds }, { "online", true }, { "roomid", "" }, { "tableid", 0 },
                    { "other", new ASObject { { "username", a.username }, { "nickname", a.nickname }, { "vip", a.vip }, { "level", a.level }, { "gid", 10 }, { "id", 0 } } } };
                ChatClients.Add(me);
                ChatSend(me, 1, 0, null);
                ChatSend(me, 6, 0, new ASObject { { "list", new ArrayList(ChatClients.Take(60).Select(c => c.info).ToList()) } });
            }
            else if (me.account == null || !ChatClients.Contains(me)) return;
            else if (type == 0) me.pings++;
            else if (type == 7)
            {
                body["uid"] = me.account.uid;
                me.info = body;
                foreach (ChatClient c in ChatClients) if (c != me) ChatSend(c, 7, 0, body);
            }
            else if (type == 2)
            {
                // The sender hears its own message too; a private one reaches only the two of them,
                // and comes back with result 5 when its addressee is not online.
                body["fromid"] = me.account.uid;
                if (Convert.ToInt32(body["type"]) != 0) { foreach (ChatClient c in ChatClients) ChatSend(c, 2, 0, body); return; }
                List<ChatClient> to = ChatClients.Where(c => c.account.uid == Convert.ToInt32(body["toid"])).ToList();
                foreach (ChatClient c in to) ChatSend(c, 2, 0, body);
                ChatSend(me, 2, to.Count == 0 ? 5 : 0, body);
            }
        }

        void LeaveChat(ChatClient me)
        {
            if (!ChatClients.Remove(me)) return;
            me.info["online"] = false;
            foreach (ChatClient c in ChatClients) ChatSend(c, 7, 0, me.info);
        }

        /// <summary>A notice to every player in chat: "text|lang" parts, as the client picks its language's.</summary>
        public void ChatNotice(string msg)
        {
            lock (Sync) foreach (ChatClient c in ChatClients) ChatSend(c, 20, 0, new ASObject { { "msg", msg }, { "other", new ASObject() } });
        }

        /// <summary>One frame; bodies over 1 KB go compressed.</summary>
        static void ChatSend(ChatClient to, int type, int result, ASObject body)
        {
            ByteArray b = new ByteArray();
            if (body != null) b.WriteObject(body);
            if (b.Length > 1024) { b.Compress(); result |= 0x800; }
            byte[] frame = new byte[8 + b.Length];
            BinaryPrimitives.WriteUInt16LittleEndian(frame, (ushort)type);
            BinaryPrimitives.WriteUInt16LittleEndian(frame.AsSpan(2), (ushort)result);
            BinaryPrimitives.WriteUInt32LittleEndian(frame.AsSpan(4), b.Length);
            b.ToArray().CopyTo(frame, 8);
            try { to.tcp.GetStream().Write(frame); } catch (Exception) { }
        }
    }
}
