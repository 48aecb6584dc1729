// Stand-in for the game's table server (the game socket): a TCP server on 127.0.0.1 (GamePort). Frames both
// ways, little-endian: i32 head | i32 length | UTF-8 body (JSON). A reply's head is its request's code with
// ACK (1 << 27) set. The first request must be the room key (OGID_ROOMSVR_ENTERROOM, 12801), which seats the player
// at a table (Blackjack.cs); a duel request (PVP) before it asks for the duel instead. The table's own requests are
// answered by the handlers in GameRoutes.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace GameServer
{
    public partial class Server
    {
        public const int Ack = 1 << 27, EnterRoom = 12801;

        /// <summary>A game connection: its player and room once the room key is read.</summary>
        public class GameClient
        {
            public TcpClient tcp; public Account account; public string roomid; public int tableid, rt; public bool pvp;
            public void Send(int head, object body)
            {
                byte[] b = Encoding.UTF8.GetBytes(body as string ?? ToJson(body)), frame = new byte[8 + b.Length];
                BinaryPrimitives.WriteInt32LittleEndian(frame, head);
                BinaryPrimitives.WriteInt32LittleEndian(frame.AsSpan(4), b.Length);
                b.CopyTo(frame, 8);
                try { tcp.GetStream().Write(frame); } catch (Exception) { }
            }
        }

        public readonly List<GameClient> GameClients = new List<GameClient>();
        /// <summary>The table's requests by code, run under Sync for a player who has entered a room.</summary>
        public readonly Dictionary<int, Action<GameClient, JsonElement>> GameRoutes = new Dictionary<int, Action<GameClient, JsonElement>>();
        TcpListener gameListener;

        partial void StartGame()
        {
            gameListener = Listen(ServeGame, out GamePort);
            RouteTable();
        }

        partial void StopGame()
        {
            gameListener.Stop();
            tableClock.Dispose();
            lock (Sync) foreach (GameClient c in GameClients.ToArray()) c.tcp.Close();
        }

        void ServeGame(TcpClient tcp)
        {
            GameClient me = new GameClient { tcp = tcp };
            try
            {
                Stream ns = tcp.GetStream();
                byte[] head = new byte[8];
                while (ReadFull(ns, head))
                {
                    byte[] body = new byte[BinaryPrimitives.ReadInt32LittleEndian(head.AsSpan(4))];
                    if (!ReadFull(ns, body)) break;
                    JsonElement json = JsonDocument.Parse(body.Length == 0 ? "{}"u8.ToArray() : body).RootElement;
                    lock (Sync) OnGame(me, BinaryPrimitives.ReadInt32LittleEndian(head), json);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("TableServer: " + e); }
            lock (Sync) { GameClients.Remove(me); Leave(me); }
            tcp.Close();
        }

        void OnGame(GameClient me, int head, JsonElement body)
        {
            Action<GameClient, JsonElement> route;
            if (head == EnterRoom)
            {
                // The room key: the login's short key (a JSON text) and the room chosen.
                JsonElement key = JsonDocument.Parse(body.GetProperty("pkey").GetString()).RootElement;
                me.account = SocketLogin(key.GetProperty("uid").ToString(), key.GetProperty("key").GetString());
                if (me.account == null) { me.Send(Ack | EnterRoom, new { result = 1, msg = "The room key is not valid." }); me.tcp.Close(); return; }
                me.rt = body.GetProperty("rt").GetInt32();
                if (!GameClients.Contains(me)) GameClients.Add(me);
                JsonElement bast;
                Leave(me);
                if (me.pvp) { me.pvp = false; me.roomid = body.GetProperty("roomid").GetString(); Duel(me); }
                else Join(me, body.GetProperty("roomid").GetString(), body.GetProperty("tableid").GetInt32(), body.TryGetProperty("bast", out bast) ? bast.GetInt32() : -1);
            }
            else if (me.account == null && head == Head.Pvp) me.pvp = true;
            else if (me.account != null && GameRoutes.TryGetValue(head, out route)) route(me, body);
        }
    }
}
