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
        string data;
        readonly HttpClient http = new HttpClient();

        public void Dispose()
        {
            if (server != null) server.Stop();
            FrameLoop.Reset();
            LuaState.main = null;
            HallInfo.instance.onlineListSort.Clear();
            if (data != null) Directory.Delete(data, true);
        }

        /// <summary>A fresh engine, data folder and stand-in; the player's account (befriend made before the login reads the lists).</summary>
        Account Player(string name)
        {
            FrameLoop.Reset();
            Application.SetDataFolder(data = Path.Combine(Path.GetTempPath(), "social-tests-" + Guid.NewGuid().ToString("N")));
            if (server == null) server = Server.Start();
            Configs.UsePort(server.Port);
            HallInfo.instance.onlineListSort.Clear();
            FPanelData.QuitHallClear();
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

        /// <summary>Runs short frames until done: replies come in real time, so the game's own time-outs (a few game
        /// seconds) must not run out before a busy machine answers.</summary>
        static void Until(Func<bool> done)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            while (!FrameLoop.RunUntil(done, 500, 0.002f)) Assert.True(clock.Elapsed.TotalSeconds < 30);
        }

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

        /// <summary>The player's chat connection as the game keeps it (the "hall_socket" view, named "Socket" once awake), once the online list is in.</summary>
        static ChatDataHandler Chat()
        {
            GameObject socket = (GameObject)Object.Instantiate(Resources.Load("hall_socket"));
            socket.name = "Socket";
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
            FrameLoop.Step(101);                                    // the panel lists its rows two seconds after it opens
            Until(() => HallFriendManger.intance.friendItemlist.Count == 12);
            FriendItemPrefab top = HallFriendManger.intance.friendItemlist[0];
            Assert.Equal(new[] { "F11", "12,000", "LV:1" }, new[] { top.nickname.text, top.chipText.text, top.level.text });
            Assert.Equal("1", top.cardFriends.rank);
            HallFriendManger.intance.friendItemlist[5].emailButt.onClick.Invoke();  // write to F6: the mailbox opens on its write tab, F6 chosen
            FPEmailManager box = GameObject.Find("Canvas/HallEmailPanel(Clone)").GetComponent<FPEmailManager>();
            Until(() => HallWriteEmailToFriend.intance != null && HallWriteEmailToFriend.intance.grid.childCount == 12);
            Assert.Equal(FPEmailManager.EmailType.WriteEmailType, box.emailType);
            Assert.Equal("F6", box.sendPlayerName.text);
            Click(box.closebutt.gameObject);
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
            GameBeFriendMessageBox.newGameBeFriendMessageBox(cat.username, 0);   // an earlier prompt still open: the new one replaces it
            FrameLoop.Step(1);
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
            Click(box.selectAllButt.gameObject);    // select all marks the tab's rows, a second click unmarks them
            Assert.Equal(new[] { "True", "Cancel" }, new[] { mail.showSelectItem.activeSelf.ToString(), box.selectAllButt.GetComponentInChildren<Text>().text });
            Click(box.selectAllButt.gameObject);
            Assert.False(mail.showSelectItem.activeSelf);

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
            Until(() => server.Mails.Any(m => m.toid == bob.uid && m.fromid == me.uid && m.ps == "thanks") && box.showMsgPanel.activeSelf);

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
            Click(box.closebutt.gameObject);
            Assert.True(panel == null);
        }

        [Fact]
        public void LegacyMailboxReadsClaimsOnceRepliesComposesWithTheRecipientPickerAndDeletes()
        {
            Account me = Player("Me"), bob = Friend(me, "Bob", 3000000, 5), cat = Friend(me, "Cat", 2000, 2);
            http.GetStringAsync(Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + SessionOf(bob) + "&ac=sendout&toid=" + me.uid + "&title=Hello&golds=1000000&ps=hi+there").Wait();
            Login(me);
            Base.PC = true;
            Go("Panel", null);
            HallsEmailDr.startEmail();
            FrameLoop.Step(2);
            GameObject email = GameObject.Find("Panel/FPanel-Email(Clone)");
            Assert.True(email.transform.Find("tabs/inbox").GetComponent<UICheckbox>().isChecked);

            // The inbox's mails are the hall's list; a row hands its mail to the read view, which fetches the body.
            HallStartAllPointUrl.StartEmailUrl();
            Until(() => FPanelData.EmailList != null);
            FPEmail mail = FPanelData.EmailList.Cast<FPEmail>().Single(m => m.fromid == bob.uid.ToString());
            FPEmailReadDriver read = email.GetComponentInChildren<FPEmailReadDriver>(true);
            read.gameObject.SetActive(true);
            read.fpEmail = mail;
            Func<string, string> text = n => read.transform.Find(n).GetComponent<UISysFontLabel>() != null ? read.transform.Find(n).GetComponent<UISysFontLabel>().Text : read.transform.Find(n).GetComponent<UILabel>().text;
            Until(() => text("content/text") == "hi there");
            Assert.Equal(new[] { "Hello", "1000000", "Bob" }, new[] { text("EmailTitle"), text("EmailExtraGolds"), text("EmailUser") });

            // Claim: the chips once; the mail then holds none, so a second claim asks nothing.
            Player p = HallInfo.instance.player;
            long before = p.golds;
            read.transform.Find("claim").gameObject.SendMessage("OnClick");
            Until(() => p.golds == before + 1000000 && text("EmailExtraGolds") == "0");
            Assert.Equal("0", mail.golds);

            // Reply: the write tab, addressed to the sender, the title marked as a reply.
            read.transform.Find("reply").gameObject.SendMessage("OnClick");
            FPWriteEmailDriver form = email.GetComponentInChildren<FPWriteEmailDriver>();
            Assert.True(email.transform.Find("tabs/write").GetComponent<UICheckbox>().isChecked);
            Assert.Equal(new[] { "Bob", "Re::Hello" }, new[] { form.EmailReciever.GetComponent<UISysFontLabel>().Text, form.InputEmailTitle.GetComponent<UIInputSysfont>().text });
            form.InputEmailContent.GetComponent<UIInputSysfont>().text = "thanks";
            form.transform.Find("submit").gameObject.SendMessage("OnClick");
            Until(() => server.Mails.Any(m => m.toid == bob.uid && m.title == "Re::Hello" && m.ps == "thanks"));
            Until(() => email.transform.Find("tabs/inbox").GetComponent<UICheckbox>().isChecked);

            // Writing to a player (as his profile card does) fills the form without the reply's mark.
            FPEmailStartDr start = email.GetComponent<FPEmailStartDr>();
            start.fpMail = new FPEmail { username = cat.username, fromid = cat.uid.ToString(), nickname = "Cat", title = "Cat" };
            start.fpanelType = FPEmailStartDr.FPanelType.WriteEmail;
            Assert.Equal("Cat", form.InputEmailTitle.GetComponent<UIInputSysfont>().text);

            // Compose: the picker lists the friends; picking one addresses the form and closes the picker.
            form.transform.Find("picker").gameObject.SendMessage("OnClick");
            FrameLoop.Step(2);
            Transform rows = form.transform.Find("picker/FP_EmailRecItemPrefab(Clone)/view/grid");
            Assert.Equal(new[] { "Bob", "Cat" }, rows.Cast<Transform>().Select(r => r.GetComponent<FPanelEmailRecieverDr>().label).OrderBy(n => n));
            rows.Cast<Transform>().Single(r => r.GetComponent<FPanelEmailRecieverDr>().label == "Cat").gameObject.SendMessage("OnClick");
            FrameLoop.Step(1);
            Assert.Null(form.transform.Find("picker/FP_EmailRecItemPrefab(Clone)"));
            Assert.Equal(new[] { "Cat", cat.uid.ToString() }, new[] { form.EmailReciever.GetComponent<UISysFontLabel>().Text, form.fromId });
            form.InputEmailTitle.GetComponent<UIInputSysfont>().text = "Chips";
            form.InputEmailContent.GetComponent<UIInputSysfont>().text = "for you";
            form.InputEmailGolds.GetComponent<UIInput>().text = "1000000";
            form.transform.Find("submit").gameObject.SendMessage("OnClick");
            Until(() => server.Mails.Any(m => m.toid == cat.uid && m.title == "Chips" && m.golds == 1000000));

            // A title with a reply word but no colon shows as it is.
            read.gameObject.SetActive(true);
            mail.title = "Reply soon";
            read.fpEmail = mail;
            Until(() => text("EmailTitle") == "Reply soon");

            // Delete: the server forgets the mail and the read view closes.
            read.gameObject.SetActive(true);
            read.fpEmail = mail;
            read.transform.Find("delete").gameObject.SendMessage("OnClick");
            Until(() => !read.gameObject.activeSelf);
            Assert.DoesNotContain(server.Mails, m => m.toid == me.uid && m.fromid == bob.uid);

            // Opening the deleted mail again: its body fails to load and the loading cover goes.
            read.gameObject.SetActive(true);
            read.fpEmail = mail;
            Until(() => GameObject.Find("Load(login)(Clone)") == null);
        }

        // ---- Chat ----

        static UILabel Label(string name, Transform parent) { return Go(name, parent, typeof(UILabel)).GetComponent<UILabel>(); }

        static HallChatChannelButton Channel(string name, int index)
        {
            HallChatChannelButton b = Go(name, null, typeof(HallChatChannelButton)).GetComponent<HallChatChannelButton>();
            b.channelIndex = index;
            b.background = Go("bg", b.transform, typeof(UISlicedSprite));
            return b;
        }

        /// <summary>A chat message from another player's client (the server names its sender).</summary>
        static void Say(TcpClient peer, byte type, string msg, int toid = 0)
        {
            NChatMsg m = new NChatMsg();
            m.type = type; m.toid = toid; m.msg = msg; m.fromnick = "Bob"; m.fromname = "guest-bob";
            Send(peer, 2, m);
        }

        [Fact]
        public void HallChatSendsAndShowsItsLinesWithTheirPrefixesChannelsAndLimits()
        {
            Account me = Player("Me"), bob = server.NewAccount("guest", "guest:social-Bob", "Bob");
            Login(me);
            Global.goToHall();
            FrameLoop.Step(1);
            ChatDataHandler chat = Chat();
            Go("msgs", null, typeof(HallFloatChatMsg));
            TcpClient bobChat = ChatPeer(bob);
            Until(() => HallInfo.instance.onlineListSort.ContainsKey(bob.uid));

            // The hall's chat: an input with its send and clear buttons, the line list with its channel tabs, the expand button.
            GameObject input = Go("Input", null, typeof(UIInput));
            UILabel typed = Label("UILabel", input.transform);
            Label("NameFontLabel", input.transform);
            SendButtonScript send = Go("ChatSendButton", null, typeof(SendButtonScript)).GetComponent<SendButtonScript>();
            send.chatText = typed.gameObject;
            GameObject clear = Go("clear", null, typeof(CearChatInput));
            clear.GetComponent<CearChatInput>().chatInputGameObject = input;
            GameObject lines = Go("lines", Go("ChatBPanel", null, typeof(UIPanel), typeof(UIDraggablePanel)).transform, typeof(UIPanel));
            GameObject line = Go("line", Go("store", null).transform, typeof(UIDragPanelContents), typeof(BoxCollider), typeof(HallGameChatTextLine));
            line.GetComponent<HallGameChatTextLine>().textLabel = Label("text", line.transform);
            line.GetComponent<HallGameChatTextLine>().nameLabel = Label("name", line.transform);
            HallChatChannelButton person = Channel("person", 0), pub = Channel("public", 1), world = Channel("world", 2);
            HallGameChatManager board = Go("ChatBGameObject", null, typeof(HallGameChatManager)).GetComponent<HallGameChatManager>();
            board.chatTextLinePerfab = line; board.chatTextPanelGridObject = lines;
            board.personChannelButton = person.gameObject; board.publicChannelButton = pub.gameObject; board.worldChannelButton = world.gameObject;
            Go("RoomSelectPanel", null, typeof(UIPanel));
            Go("TableBigListSprite", null, typeof(UISprite));
            Go("ChatAbackgroundSprite", null);
            Go("ChatBbackgroundSprite", null);
            GameObject expand = Go("ChatAButton", null, typeof(CharAButtonScript));
            Go("sprite", expand.transform, typeof(UISlicedSprite));
            FrameLoop.Step(1);

            // Sent and received: my line to everyone, Bob's whisper to me, both kept by the hall.
            typed.text = "hello all";
            send.gameObject.SendMessage("OnPress", false);
            Assert.Equal("", typed.text);
            Say(bobChat, NChatMsg.TYPE_PRIVATE, "psst", me.uid);
            Until(() => FPanelData.pubNChatMsgList.Count == 2);
            Assert.Equal(new[] { "psst" }, FPanelData.priNChatMsgList.Cast<NChatMsg>().Select(m => m.msg));

            // The lines show with their prefixes and colours; the newest on top.
            foreach (NChatMsg m in FPanelData.pubNChatMsgList) board.pushText(m);
            HallGameChatTextLine[] shown = lines.GetComponentsInChildren<HallGameChatTextLine>();
            Assert.Equal(new[] { "Bob" + LangPack.getLang("chat_toyou", "對你說:") + "psst", "Me:hello all" }, shown.Select(l => l.textLabel.text).OrderBy(t => t, StringComparer.Ordinal));
            Assert.Equal(NGUIMath.HexToColor(3220176895u), shown.Single(l => l.textLabel.text.StartsWith("Me")).textLabel.color);
            Assert.True(shown[1].transform.localPosition.y == 0 && shown[0].transform.localPosition.y < 0);

            // A preset line goes out too, and the store keeps the 50 newest, the board the 60 newest.
            GameObject preset = Go("preset", null, typeof(CommonLanguage));
            Label("label", preset.transform).text = "Good luck!";
            FrameLoop.Step(1);
            preset.SendMessage("OnSelectionChange");
            Until(() => FPanelData.pubNChatMsgList.Cast<NChatMsg>().Any(m => m.msg == "Good luck!" && m.type == NChatMsg.TYPE_ROOM));
            for (int i = 0; i < 60; i++) HallFloatChatMsg.intance.AddChatMsg(new NChatMsg { msg = "line " + i });
            Assert.Equal(50, FPanelData.pubNChatMsgList.Count);
            for (int i = 0; i < 60; i++) board.pushText(new NChatMsg { msg = "line " + i, fromnick = "Bob", fromid = bob.uid, type = NChatMsg.TYPE_WORLD });
            FrameLoop.Step(1);
            Assert.Equal(60, board.chatText.Count);
            Assert.Equal(60, lines.transform.childCount);

            // The channel tabs select on release; the expand button opens and closes the board; clear empties the input.
            Assert.False(pub.isEnabled);
            world.gameObject.SendMessage("OnPress", false);
            Assert.Equal(new[] { true, true, false }, new[] { person.isEnabled, pub.isEnabled, world.isEnabled });
            expand.SendMessage("OnPress", false);
            Assert.Equal(new Vector4(200, -59, 400, 120), lines.GetComponent<UIPanel>().clipRange);
            expand.SendMessage("OnPress", false);
            Assert.Equal(new Vector4(200, -15, 400, 34), lines.GetComponent<UIPanel>().clipRange);
            typed.text = "oops"; send.IsPrivateChat = true;
            clear.SendMessage("OnPress", false);
            Assert.Equal("", typed.text);
            Assert.False(send.IsPrivateChat);
            bobChat.Close();
        }

        [Fact]
        public void AtTheTableFloatChatPrivateChatEmoticonsAndTheToastBoard()
        {
            Account me = Player("Me"), bob = server.NewAccount("guest", "guest:social-Bob", "Bob");
            Login(me);
            ChatDataHandler chat = Chat();
            TcpClient bobChat = ChatPeer(bob);
            RoomData.selectRoom(0);
            BlackJackSocketHandler table = BlackJackSocketHandler.onlyone;
            List<string> emos = new List<string>();
            table.OnReceive += (head, body) => { if (head == BJServerMsgHead.RECEIVE_EMO) emos.Add(body); };
            table.autoSendPkey();
            Global.goToGame();
            Until(() => { lock (server.Sync) return server.GameClients.Any(c => c.account == me && c.roomid == "room1"); });

            // The float chat: lines said at the table; a player's card starts a private chat, which the input names.
            FloatChatManager floatChat = Go("NewChatPanel", null, typeof(FloatChatManager)).GetComponent<FloatChatManager>();
            FloatChatInput field = Go("field", null, typeof(FloatChatInput)).GetComponent<FloatChatInput>();
            field.NameFont = Go("name", null, typeof(Text)).GetComponent<Text>();
            floatChat.chatInput = field;
            Say(bobChat, NChatMsg.TYPE_ROOM, "nice hand");
            Until(() => floatChat.lines.Any(l => l.msg == "nice hand"));
            floatChat.setPrivateChat(bob.uid, bob.username, "Bob");
            Assert.Equal(string.Format(LangPack.getLang("chat_tosome", "你對{0}說:"), "Bob"), field.NameFont.text);

            // The send button whispers to the player; the clear button leaves private mode and swaps back to the presets.
            GameObject input = Go("Input", null, typeof(UIInput), typeof(ChangeSend));
            UILabel typed = Label("UILabel", input.transform);
            Label("NameFontLabel", input.transform);
            ChangeSend swap = input.GetComponent<ChangeSend>();
            swap.CommonPopupList = Go("presets", null); swap.CearInput = Go("clear", null, typeof(CearChatInput)); swap.Sendbutton = Go("ChatSendButton", null, typeof(SendButtonScript));
            swap.CearInput.GetComponent<CearChatInput>().chatInputGameObject = input;
            SendButtonScript send = swap.Sendbutton.GetComponent<SendButtonScript>();
            send.chatText = typed.gameObject; send.IsPrivateChat = true; send.toUid = bob.uid; send.toUsername = bob.username; send.toNickname = "Bob";
            FrameLoop.Step(1);
            input.SendMessage("OnPress", false);
            Assert.Equal(new[] { false, true, true }, new[] { swap.CommonPopupList.activeSelf, swap.CearInput.activeSelf, swap.Sendbutton.activeSelf });
            typed.text = "meet me";
            send.gameObject.SendMessage("OnPress", false);
            Until(() => floatChat.lines.Any(l => l.msg == "meet me" && l.type == NChatMsg.TYPE_PRIVATE && l.toid == bob.uid && l.result == 0));
            swap.CearInput.SendMessage("OnPress", false);
            Assert.False(send.IsPrivateChat);
            Assert.Equal(new[] { true, false, false }, new[] { swap.CommonPopupList.activeSelf, swap.CearInput.activeSelf, swap.Sendbutton.activeSelf });

            // Emoticons: the show button brings the panel back, a type button marks its type, an emoticon goes to the table.
            GameObject emoPanel = Go("emo", null);
            emoPanel.transform.localPosition = new Vector3(0, -200, 0);
            GameIPHONEEMOTypeButton[] types = Enumerable.Range(0, 2).Select(i => Go("type" + i, emoPanel.transform, typeof(GameIPHONEEMOTypeButton)).GetComponent<GameIPHONEEMOTypeButton>()).ToArray();
            for (int i = 0; i < 2; i++) { types[i].index = i; types[i].selectSprite = Go("select", types[i].transform); }
            GameEmoManager emo = emoPanel.AddComponent<GameEmoManager>();
            emo.typeButtons = types; emo.buyButton = Go("buy", emoPanel.transform);
            GameIPHONEEMOButton smile = Go("smile", emoPanel.transform, typeof(GameIPHONEEMOButton)).GetComponent<GameIPHONEEMOButton>();
            smile.index = 5;
            Go("hide", emoPanel.transform, typeof(GameIPHONEEMOHideButton));
            GameObject show = Go("show", null, typeof(GameIPHONEEMOShowButton));
            show.GetComponent<GameIPHONEEMOShowButton>().EMOPanel = emoPanel;
            FrameLoop.Step(1);
            emoPanel.transform.Find("hide").gameObject.SendMessage("OnClick");
            show.SendMessage("OnClick");
            Assert.Equal(new Vector3(0, -200, 0), emoPanel.transform.localPosition);
            types[1].gameObject.SendMessage("OnClick");
            Assert.Equal(new[] { false, true }, types.Select(t => t.selectSprite.activeSelf));
            smile.gameObject.SendMessage("OnPress", false);
            Until(() => emos.Count == 1);
            Assert.Equal(5.0, ((Hashtable)MiniJSON.jsonDecode(emos[0]))["emo"]);

            // The toast board: the message for two seconds, then it slides away and calls back.
            UguiRoot();
            bool done = false;
            GameIPHONEMessageShowBoard.showBoard("Bob wants to be friends", () => done = true);
            Assert.Equal("Bob wants to be friends", GameIPHONEMessageShowBoard.gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().textLabel.text);
            FrameLoop.Step(100);
            Assert.False(done);
            Until(() => done);
            Assert.Null(GameIPHONEMessageShowBoard.gameIPHONEMessageShowBoard);
            bobChat.Close();
        }
    }
}
