using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Buffers.Binary;
using System.Text;
using Cyrador.Game;
using GameServer;
using SLua;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Games.Tests
{
    /// <summary>Friends, mail and chat screens on host-built scenes and their views, against the GameServer stand-in.</summary>
    public class SocialTests : IDisposable
    {
        Server server;
        readonly HttpClient http = new HttpClient();

        public void Dispose() { if (server != null) server.Stop(); FrameLoop.Reset(); LuaState.main = null; HallInfo.instance.onlineListSort.Clear(); }

        /// <summary>A fresh engine, data folder and stand-in; the player's account (befriend made before the login reads the lists).</summary>
        Account Player(string name)
        {
            FrameLoop.Reset();
            Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "social-tests-" + Guid.NewGuid().ToString("N")));
            if (server == null) server = Server.Start();
            Configs.UsePort(server.Port);
            HallInfo.instance.onlineListSort.Clear();
            return server.NewAccount("guest", "guest:social-" + name, name);
        }

        Account Friend(Account of, string name, long golds, int level, bool online = false)
        {
            Account f = server.NewAccount("guest", "guest:social-" + name, name);
            f.golds = golds; f.level = level;
            server.Befriend(of, f);
            if (online) HallInfo.instance.onlineListSort[f.uid] = new NChatInfo { uid = f.uid, username = f.username, nickname = name, level = level };
            return f;
        }

        /// <summary>Logs the account in as the client does (the login reply, then the server settings).</summary>
        void Login(Account a)
        {
            UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=" + a.loginKey.Substring(6) + "&name=" + a.nickname).Result);
            UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result);
        }

        static GameObject UguiRoot()
        {
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<UGUI_RootHelper>();
            return canvas;
        }

        /// <summary>Runs frames until done; replies come in real time, so this waits up to some seconds.</summary>
        static void Until(Func<bool> done) { Assert.True(FrameLoop.RunUntil(done, 10000)); }

        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }


        /// <summary>A Lua state with the game data's script at path, as the game has it after its first start.</summary>
        static void LuaScript(string path)
        {
            new LuaState();
            using (ZipArchive apk = ZipFile.OpenRead(Path.Combine(AppContext.BaseDirectory, "game.apk")))
            {
                MemoryStream zip = new MemoryStream();
                apk.GetEntry("assets/data.zip").Open().CopyTo(zip);
                string file = Util.GetDataPath() + path;
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                new ZipArchive(zip).GetEntry(path).ExtractToFile(file, true);
            }
        }

        /// <summary>An object of the host-built scene with the given components.</summary>
        static GameObject Go(string name, Transform parent, params Type[] components)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>The player's chat connection as the game keeps it ("Socket" and its "hall_socket"), once the online list is in.</summary>
        static ChatDataHandler Chat()
        {
            Object.DontDestroyOnLoad(Go("hall_socket(Clone)", null, typeof(ByteSocketHanler)));
            GameObject socket = Go("Socket", null, typeof(ChatDataHandler), typeof(BlackJackSocketHandler));
            Object.DontDestroyOnLoad(socket);
            Until(() => socket.GetComponent<ChatDataHandler>().connected == 2);
            return socket.GetComponent<ChatDataHandler>();
        }

        /// <summary>Another player's chat client: logs in, then says where it is (as the client's CHAT_CHANGE_INFO does).</summary>
        TcpClient ChatPeer(Account a)
        {
            a.pkey = "peerkey0" + a.uid;
            TcpClient t = new TcpClient("127.0.0.1", server.ChatPort);
            ChatLogin login = new ChatLogin();
            login.uid = a.uid; login.username = a.username; login.nickname = a.nickname; login.pkey = a.pkey.Substring(0, 8);
            Send(t, 1, login);
            NChatInfo info = new NChatInfo();
            info.uid = a.uid; info.other.Add("username", a.username); info.other.Add("nickname", a.nickname); info.other.Add("level", a.level); info.other.Add("id", 0);
            Send(t, 7, info);
            return t;
        }

        static void Send(TcpClient t, int type, NDataObject body) { byte[] f = new NDataPack((short)type, 0, body).generate(); t.GetStream().Write(f, 0, f.Length); }

        /// <summary>Another player's game client, entered at a table of the room.</summary>
        TcpClient GamePeer(Account a, string roomid)
        {
            TcpClient t = new TcpClient("127.0.0.1", server.GamePort) { ReceiveTimeout = 5000 };
            string key = Server.ToJson(Server.ShortPkey(a));
            byte[] b = Encoding.UTF8.GetBytes(Server.ToJson(new Dictionary<string, object> { { "pkey", key }, { "roomid", roomid }, { "tableid", 1 }, { "rt", 10 } }));
            byte[] f = new byte[8 + b.Length];
            BinaryPrimitives.WriteInt32LittleEndian(f, Server.EnterRoom);
            BinaryPrimitives.WriteInt32LittleEndian(f.AsSpan(4), b.Length);
            b.CopyTo(f, 8);
            t.GetStream().Write(f, 0, f.Length);
            return t;
        }

        /// <summary>The body of the next message with that head the game client gets (others passed over).</summary>
        static string GameNext(TcpClient t, int head)
        {
            byte[] h = new byte[8];
            while (true)
            {
                Read(t, h);
                byte[] body = new byte[BinaryPrimitives.ReadInt32LittleEndian(h.AsSpan(4))];
                Read(t, body);
                if (BinaryPrimitives.ReadInt32LittleEndian(h) == head) return Encoding.UTF8.GetString(body);
            }
        }

        static void Read(TcpClient t, byte[] b) { for (int at = 0, n; at < b.Length; at += n) Assert.True((n = t.GetStream().Read(b, at, b.Length - at)) > 0); }

        // ---- Friend lists ----

        [Fact]
        public void FriendListsComeWithTheLoginAndShowSortedWithOnlineFirstTenRowsAPage()
        {
            Account me = Player("Me");
            for (int i = 0; i < 12; i++) Friend(me, "F" + i, 1000 * (i + 1), 12 - i, i % 4 == 0);
            Login(me);
            Assert.Equal(12, FPanelData.MyCardFriends.Count);
            Assert.True(FPanelData.isMyFriend(me.uid + 1));

            // The NGUI panel: by golds, online friends (F8, F4, F0) first, ten rows, the next page after two drags past the end.
            Base.PC = true;
            new GameObject("Panel");
            new GameObject("hall").AddComponent<HallsFriendDr>().SendMessage("OnPress", true);
            FrameLoop.Step(31);
            Transform grid = GameObject.Find("Panel/FPanel-Friends(Clone)/list/grid").transform;
            Func<string[]> rows = () => grid.Cast<Transform>().Select(t => t.GetComponent<FPanelFriendItemValue>().Label.Text).ToArray();
            Assert.Equal(10, grid.childCount);
            Assert.Equal(new[] { "F8", "F4", "F0" }, rows().Take(3));
            Assert.DoesNotContain(rows().Skip(3), n => new[] { "F8", "F4", "F0" }.Contains(n));
            GameObject row = grid.GetChild(9).gameObject;
            for (int i = 0; i < 2; i++)
            {
                row.SendMessage("OnPress", true);
                row.SendMessage("OnDrag", new Vector2(0, 2000));
                row.SendMessage("OnPress", false);
                FrameLoop.Step(1);
            }
            Assert.Equal(12, grid.childCount);

            // By level: still online first.
            GameObject.Find("Panel/FPanel-Friends(Clone)/tabs/CheckboxLevel").SendMessage("OnClick");
            FrameLoop.Step(2);
            Assert.Equal(new[] { "F0", "F4", "F8" }, rows().Take(3));
            Assert.Equal(10, rows().Length);

            // The UGUI panel: card friends by golds, a row each with chips, name, level and sign; delete after the confirmation.
            LuaScript("hall/Hallfriendlistitem.lua");
            GameObject panel = FPanelHelper.CloneObj(UguiRoot().transform, "HallfriendPanel");
            FrameLoop.RunUntil(() => HallFriendManger.intance.friendItemlist.Count == 12, 200);
            FriendItemPrefab top = HallFriendManger.intance.friendItemlist[0];
            Assert.Equal(new[] { "F11", "12,000", "LV:1" }, new[] { top.nickname.text, top.chipText.text, top.level.text });
            Assert.Equal("1", top.cardFriends.rank);
            top.deletButt.onClick.Invoke();
            Click(GameObject.Find("sureButton"));
            Until(() => HallFriendManger.intance.friendItemlist.Count == 11);
            Until(() => !me.friends.Contains(me.uid + 12));
            Assert.False(FPanelData.isMyFriend(me.uid + 12));
        }

        [Fact]
        public void FriendProfileShowsStatsDeletesWritesAMailAndFollowsToTheTable()
        {
            Account me = Player("Me");
            Account bob = Friend(me, "Bob", 5000, 3, true), ann = Friend(me, "Ann", 4000, 7), cat = Friend(me, "Cat", 3000, 2);
            bob.rounds = 8; bob.wins = 2; ann.vip = 2; ann.sign = "hi";
            HallInfo.instance.onlineListSort[bob.uid].id = 3;     // at a table of the room "Silver"
            Login(me);
            Base.PC = true;
            GameObject hall = new GameObject("Panel");
            GameObject friends = (GameObject)Object.Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Friends/FPanel-Friends"));
            friends.transform.parent = hall.transform;
            Transform grid = friends.transform.Find("list/grid");
            FrameLoop.Step(35);                                     // the first row opens its profile
            FPMyFriendInfoDr info = friends.GetComponentInChildren<FPMyFriendInfoDr>(true);
            Func<string, string> label = n => info.transform.Find(n).GetComponent<UILabel>().text;
            Assert.True(info.gameObject.activeSelf);
            Assert.Equal(new[] { "5000", "8", "2", "25%", "3" }, new[] { label("golds"), label("rounds"), label("wins"), label("rate"), label("level") });
            grid.GetChild(1).gameObject.SendMessage("OnClick");
            Assert.Equal(new[] { "4000", "0%", "[2F4749]hi" }, new[] { label("golds"), label("rate"), label("sign") });
            Assert.True(info.vipSprite.GetComponent<UISprite>().enabled);

            // Delete: the row goes, and the server and the lists forget the friend.
            info.transform.Find("delete").gameObject.SendMessage("OnClick");
            Until(() => !me.friends.Contains(ann.uid) && grid.childCount == 2);
            Assert.False(FPanelData.isMyFriend(ann.uid));

            // Not on a task server: the profile writes a mail to the friend in the mail panel.
            GameObject email = (GameObject)Object.Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Email/FPanel-Email"));
            email.name = "Email";
            email.SetActive(false);
            GameObject button = new GameObject("EmailButton");
            button.AddComponent<FPStart>();
            button.AddComponent<UIButtonMessage>().target = email;
            new GameObject("FriendPrefab");
            grid.GetChild(0).gameObject.SendMessage("OnClick");
            info.transform.Find("follow").gameObject.SendMessage("OnClick");
            FrameLoop.Step(40);
            Assert.False(friends.activeSelf);
            FPWriteEmailDriver form = email.GetComponentInChildren<FPWriteEmailDriver>();
            Assert.Equal(new[] { "Bob", "Bob" }, new[] { form.EmailReciever.GetComponent<UISysFontLabel>().Text, form.InputEmailTitle.GetComponent<UIInputSysfont>().text });
            Assert.Equal(new Vector3(-150, 200, 0), email.transform.Find("FPEmaiPanel/select").localPosition);
            form.InputEmailContent.GetComponent<UIInputSysfont>().text = "see you";
            form.transform.Find("submit").gameObject.SendMessage("OnClick");
            Until(() => server.Mails.Any(m => m.toid == bob.uid && m.fromid == me.uid && m.title == "Bob" && m.ps == "see you"));

            // On a task server: the profile follows the friend to the table.
            LoginSceneManager.IsTaskSever = true;
            Object.DontDestroyOnLoad(new GameObject("Socket").AddComponent<BlackJackSocketHandler>().gameObject);
            friends.SetActive(true);
            try { info.followFriendDo(); }
            finally { LoginSceneManager.IsTaskSever = false; }
            Assert.True(Global.isInGame());
            Until(() => { lock (server.Sync) return server.GameClients.Any(c => c.account == me && c.roomid == "room3"); });
        }

        // ---- Online list and the befriend prompt ----

        [Fact]
        public void OnlineListFollowsTheChatAndShowsFriendsOnlyAndTheBefriendPromptAsksAtTheTable()
        {
            Account me = Player("Me"), bob = Friend(me, "Bob", 1000, 4), cat = server.NewAccount("guest", "guest:social-Cat", "Cat");
            Login(me);
            ChatDataHandler chat = Chat();

            // The hall's online list, built when the hall opens with the chat already in.
            GameObject players = Go("OnlinePlayerButton", null, typeof(OnLinePlayerScript));
            Go("sprite", players.transform, typeof(UISlicedSprite));
            GameObject friendsButton = Go("OnlineFriendsButton", null, typeof(OnLineFriendsScript));
            Go("sprite", friendsButton.transform, typeof(UISlicedSprite));
            Go("FriendSelectPlane", null, typeof(UWhereToStopOnChild));
            GameObject list = Go("list", null, typeof(UIPanel)), grid = Go("grid", list.transform, typeof(UIGrid));
            GameObject row = Go("row", Go("box", Go("store", null, typeof(UIPanel)).transform).transform, typeof(FriendInfoitem), typeof(BoxCollider));
            row.GetComponent<FriendInfoitem>().name = Go("name", row.transform, typeof(UILabel)).GetComponent<UILabel>();
            row.GetComponent<FriendInfoitem>().level = Go("level", row.transform, typeof(UILabel)).GetComponent<UILabel>();
            OnLinePlayerScript online = players.GetComponent<OnLinePlayerScript>();
            online.grid = grid.GetComponent<UIGrid>(); online.tmpObject = row; online.listpanel = list;
            chat.findHallObject();
            FrameLoop.Step(1);
            Func<string[]> shown = () => grid.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<FriendInfoitem>().name.text).ToArray();
            Assert.Equal(new[] { "Me" }, shown());
            TcpClient bobChat = ChatPeer(bob), catChat = ChatPeer(cat);
            Until(() => shown().Length == 3);
            Assert.Equal("Lv.4", grid.transform.Cast<Transform>().Single(t => t.GetComponent<FriendInfoitem>().name.text == "Bob").GetComponent<FriendInfoitem>().level.text);
            friendsButton.SendMessage("OnClick");
            Assert.Equal(new[] { "Bob" }, shown());
            players.SendMessage("OnPress", false);
            Assert.Equal(3, shown().Length);
            catChat.Close();
            Until(() => shown().Length == 2 && !shown().Contains("Cat"));

            // At a table, the prompt for a player who asked: his name and picture, and OK befriends him over the table's connection.
            RoomData.selectRoom(0);
            TcpClient bobGame = GamePeer(bob, "room1");
            BlackJackSocketHandler.onlyone.autoSendPkey();
            Until(() => { lock (server.Sync) return server.GameClients.Count(c => c.roomid == "room1") == 2; });
            Go("Panel", null);
            GameBeFriendMessageBox.newGameBeFriendMessageBox(bob.username, 0);
            GameBeFriendMessageBox box = GameBeFriendMessageBox.insance;
            Until(() => box.nameLabel.GetComponent<UISysFontLabel>().Text == "Bob" && box.GetComponentInChildren<UITexture>() != null);
            box.okButtonHelper.SendMessage("OnClick");
            Hashtable asked = (Hashtable)MiniJSON.jsonDecode(GameNext(bobGame, Server.Ack | BlackJackMessageHead.GLID_BACCARAT_FRIEND));
            Assert.Equal(me.username, asked["username"]);
            FrameLoop.Step(1);
            Assert.True(box == null);
            bobChat.Close(); bobGame.Close();
        }

        // ---- Mailboxes ----

        /// <summary>The other player's session: he logs in over HTTP and mails as the client would.</summary>
        string SessionOf(Account a) { return ((Hashtable)MiniJSON.jsonDecode(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=" + a.loginKey.Substring(6)).Result))["sessionKey"].ToString(); }

        [Fact]
        public void HallMailboxReadsClaimsOnceDeletesRepliesAndWritesToAFriend()
        {
            Account me = Player("Me"), bob = Friend(me, "Bob", 3000000, 5);
            http.GetStringAsync(Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + SessionOf(bob) + "&ac=sendout&toid=" + me.uid + "&title=&golds=1000000&ps=hi+there").Wait();
            Login(me);
            Player p = HallInfo.instance.player;
            GameObject panel = FPanelHelper.CloneObj(UguiRoot().transform, "HallEmailPanel");
            FPEmailManager box = panel.GetComponent<FPEmailManager>();
            Until(() => box.friprefabsList.Count == 1 && box.sysprefabsList.Count == 1);
            Assert.Equal(new[] { 1, 1, 2 }, new[] { HallInfo.instance.pointInfo.emailFriPointNum, HallInfo.instance.pointInfo.emailSysPointNum, HallInfo.instance.pointInfo.emailAllPointNum });
            Assert.EndsWith("2/30", box.emailNum.text);

            // The friend tab opens on Bob's mail, unread until the read reply: its body and sender show, the count drops.
            FPEmailItemDriver mail = box.friprefabsList[0];
            Assert.Equal("Bob", mail.nickname.text);
            Until(() => !mail.unreadImage.enabled);
            Assert.Equal(new[] { "hi there", "Bob" }, new[] { box.emailMsg.text, box.collectPlayerName.text });
            Assert.Equal("", mail.fpEmail.title);
            Assert.Equal(0, HallInfo.instance.pointInfo.emailFriPointNum);

            // Its chips are claimed once: a second claim asks nothing of the server.
            long before = p.golds;
            Click(box.collectButt.gameObject);
            Until(() => p.golds == before + 1000000);
            Assert.NotNull(panel.transform.Find("RebateDialogPrefab(Clone)"));
            Assert.Equal(0, server.Mails.Single(m => m.toid == me.uid && m.fromid == bob.uid).golds);
            box.collectgolds(null);
            FrameLoop.Step(10);
            Assert.Equal(before + 1000000, p.golds);
            Assert.Contains("\"status\":\"2\"", http.GetStringAsync(Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=getgolds&pid=" + mail.fpEmail.pid).Result);

            // Reply: the message goes back to Bob.
            Click(box.replyButt.gameObject);
            Assert.Equal("Bob", box.sendPlayerName.text);
            box.inputMsg.text = "thanks";
            Click(box.sendButt.gameObject);
            Until(() => server.Mails.Any(m => m.toid == bob.uid && m.fromid == me.uid && m.ps == "thanks"));

            // Claim all takes what is left: the system mail's welcome chips.
            before = p.golds;
            Click(box.quickCollectButt.gameObject);
            Until(() => p.golds == before + 10000);
            Assert.All(server.Mails.Where(m => m.toid == me.uid), m => Assert.Equal(0, m.golds));

            // Delete: the row goes and the server forgets the mail.
            Click(box.deletButt.gameObject);
            Until(() => box.friprefabsList.Count == 0 && !server.Mails.Any(m => m.toid == me.uid && m.fromid == bob.uid));
            Assert.EndsWith("1/30", box.emailNum.text);

            // Write to a friend: the friend list of the write tab, a selected friend, a message.
            Click(box.writeEmailbutt.gameObject);
            Until(() => HallWriteEmailToFriend.intance != null && HallWriteEmailToFriend.intance.grid.childCount == 1);
            Assert.Equal("Bob", box.sendPlayerName.text);
            box.inputMsg.text = "see you";
            Click(box.sendButt.gameObject);
            Until(() => server.Mails.Any(m => m.toid == bob.uid && m.ps == "see you"));
        }
    }
}
