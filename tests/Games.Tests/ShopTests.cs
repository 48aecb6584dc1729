/*
 * Drives the lobby's money screens (bank tab and panel, lobby shop, gem mall, old card shop, day
 * cell, bank record, table seat) end to end against a locally started Server that has its own temp
 * data folder. The constructor loads the first scene, logs in over HTTP as a Facebook user, seeds
 * that single account with 300 gems, 100000 banked chips and banker status, and builds the named
 * roots that the screens look up. Each test instantiates a prefab, clicks it or sends OnClick,
 * then steps FrameLoop until the BGHttpRequest replies land. It then checks the UI labels, the
 * client's Player and the server's Account against each other. Dispose waits out pending requests
 * and resets the static store flag so nothing carries into the next test.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Cyrador.Game;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>The money screens against the GameServer stand-in, the store answering unpaid unless a test says so.</summary>
    public class ShopTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per test instance keeps each test's scene data apart; Dispose deletes the
        /// folder recursively.
        /// </summary>
        readonly string data = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so the server is already listening
        /// when the constructor points Configs at its port.
        /// </summary>
        readonly Server s = Server.Start();
        /// <summary>
        /// Set once in the constructor to the only account on the server after the login; tests
        /// compare it with the client's Player to prove the server side moved too.
        /// </summary>
        readonly Account a;
        Transform hallPanel;

        /// <summary>
        /// The order matters: frames are reset before the scene loads, the hall is entered only
        /// once GameManager exists, and the port is set before the first HTTP call.
        /// </summary>
        public ShopTests()
        {
            FrameLoop.Reset();
            requests.Clear(); // replies that an earlier test's reset dropped
            // The device call log is static; clearing it means StoreCalls sees only this test's
            // pay calls.
            AndroidDevice.calls.Clear();
            UnityPlayer.LoadFirstScene(data);
            // GameManager appears only after some frames, and going to the hall needs it.
            Assert.True(FrameLoop.RunUntil(() => GameObject.Find("GameManager") != null));
            Global.goToHall();
            FrameLoop.Step();
            // Configs.HttpServerUrl is built from this port, so it has to be set before the login
            // request below.
            Configs.UsePort(s.Port);
            // Fixed so that the English alert and label texts the tests compare with match.
            LangPack.defaultLang = "en_US";
            HttpClient http = new HttpClient();
            // The duid and name make the server create the account that Single() picks up below.
            UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=shop-test&name=Buyer").Result);
            UserData.loginType = UserData.LoginType.FACEBOOK;
            // Single throws if the login left no account or more than one.
            a = s.Accounts.Single();
            // These are the starting values every balance assert counts from, e.g. the bank tab
            // first shows 100000 banked beside the 50000 game chips the new account holds.
            a.stones = 300; a.bank = 100000; a.isbanker = 1;
            // Reloads the user's data from the server, so the client's Player gets the seeded
            // values set just above.
            UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result);
            HallInfo.instance.pointInfo = new HallHotPointInfo();
            FPanelData.QuitHallClear(); // as a new session starts: no lists kept from an earlier test
            FPanelData.ProplistStr = null;
            Scene();
        }

        /// <summary>The scene's roots that the screens look up: SCGUI (alerts) with HallPanel, and Panel.</summary>
        void Scene()
        {
            // Alerts are spawned as direct children of SCGUI, which is where Dialog looks for
            // them.
            GameObject scgui = new GameObject("SCGUI");
            scgui.AddComponent<RectTransform>();
            scgui.AddComponent<UGUI_RootHelper>();
            // The gem mall opens under HallPanel, and its info panel is looked up there.
            hallPanel = new GameObject("HallPanel").transform;
            hallPanel.SetParent(scgui.transform);
            // Screens find this root by name; GameObject.Find only returns active objects.
            new GameObject("Panel");
        }

        public void Dispose()
        {
            // The wait is not asserted here, so a hung request cannot fail the test from Dispose.
            FrameLoop.RunUntil(() => requests.Count == 0); // no reply left to land in the next test
            // storePays is static; without this reset, a later test's store would answer paid.
            AndroidDevice.storePays = false;
            FrameLoop.Reset();
            s.Stop();
            Directory.Delete(data, true);
        }

        /// <summary>
        /// Reads BGHttpRequest's private static "running" map once. Its Count is how tests know
        /// every HTTP reply has arrived. If that field is renamed, the type initializer throws and
        /// every test here fails.
        /// </summary>
        static readonly IDictionary requests = (IDictionary)typeof(BGHttpRequest).GetField("running", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        /// <summary>Steps frames until every HTTP request has been answered.</summary>
        static void Settle() { FrameLoop.Step(); Assert.True(FrameLoop.RunUntil(() => requests.Count == 0)); FrameLoop.Step(); }
        /// <summary>
        /// Sends the click straight to go's pointer-click handlers, without needing an EventSystem
        /// or a raycast.
        /// </summary>
        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }
        /// <summary>
        /// Instantiate adds "(Clone)" to the name, so the object is renamed to the last path
        /// segment, e.g. "ShopPrefab", which is what the tests and screens Find.
        /// </summary>
        static GameObject View(string path, Transform parent)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
            go.name = path.Split('/').Last();
            go.transform.SetParent(parent);
            return go;
        }
        /// <summary>
        /// Only direct children of SCGUI are searched, matched by prefix because the spawned
        /// alert's name has a suffix; null means no alert is up.
        /// </summary>
        static Transform Dialog() { return GameObject.Find("SCGUI").transform.Cast<Transform>().FirstOrDefault(c => c.name.StartsWith("FP_AlertDialog")); }
        /// <summary>Waits for an alert, answers it with its sure button and gives its message.</summary>
        static string Alert()
        {
            // Dialog() is looked up again at each use rather than kept, since the click may
            // destroy it.
            Assert.True(FrameLoop.RunUntil(() => Dialog() != null));
            string text = Dialog().Find("title").GetComponent<Text>().text;
            Click(Dialog().Find("sureButton").gameObject);
            return text;
        }
        /// <summary>The JSON of each pay call (command 7) the device has taken so far.</summary>
        static string[] StoreCalls() { return AndroidDevice.calls.Select(c => (object[])c[2]).Where(c => (int)c[0] == 7).Select(c => (string)c[2]).ToArray(); }

        /// <summary>
        /// A deposit of 5000 goes 100000+5000=105000 banked and 50000-5000=45000 in game. The full
        /// withdrawal of 105000 then gives 0 banked and 45000+105000=150000 in game.
        /// </summary>
        [Fact]
        public void BankTabLoadsBalancesAndMovesChipsWithinTheServersLimits()
        {
            GameObject bank = View("FPanel-MyBank", GameObject.Find("Panel").transform);
            FrameLoop.Step();
            FPMyBankPanel panel = bank.GetComponentInChildren<FPMyBankPanel>();
            // Renders both labels as "bank/game" so one string comparison covers both balances.
            Func<string> shown = () => panel.LabelBankGolds.GetComponent<UILabel>().text + "/" + panel.LabelGameGolds.GetComponent<UILabel>().text;
            bank.transform.Find("MyBankBt").SendMessage("OnClick");
            // The balances arrive by HTTP after the click, so frames are stepped until the labels
            // change.
            Assert.True(FrameLoop.RunUntil(() => shown() == "100000/50000"));

            panel.InputStore.GetComponent<UIInput>().text = "5000";
            panel.transform.Find("ButtonStore").SendMessage("OnClick");
            Assert.True(FrameLoop.RunUntil(() => shown() == "105000/45000"));
            Assert.Equal(new long[] { 105000, 45000, 45000 }, new[] { a.bank, a.golds, HallInfo.instance.player.golds });
            // A successful deposit clears the input; the refused withdrawal below keeps it.
            Assert.Equal("", panel.InputStore.GetComponent<UIInput>().text);

            // More than the bank holds: the server refuses, nothing moves and the amount stays for another try.
            panel.InputGetOut.GetComponent<UIInput>().text = "200000";
            panel.transform.Find("ButtonGetOut").SendMessage("OnClick");
            // With a refusal nothing changes that could be waited on, so Settle waits for the
            // reply itself.
            Settle();
            Assert.Equal("105000/45000", shown());
            Assert.Equal("200000", panel.InputGetOut.GetComponent<UIInput>().text);
            panel.InputGetOut.GetComponent<UIInput>().text = "105000";
            panel.transform.Find("ButtonGetOut").SendMessage("OnClick");
            Assert.True(FrameLoop.RunUntil(() => shown() == "0/150000"));
            Assert.Equal(new long[] { 0, 150000, 150000 }, new[] { a.bank, a.golds, HallInfo.instance.player.golds });
        }

        /// <summary>
        /// A withdrawal of 30000 gives 70000 banked and 80000 in game. A deposit of 80001 is one
        /// more than the 80000 held in game, so the server refuses it and the input keeps the
        /// amount.
        /// </summary>
        [Fact]
        public void BankPanelMovesChipsWithinTheServersLimits()
        {
            GameObject bank = View("myBank", GameObject.Find("Panel").transform);
            bank.SetActive(true);
            Settle();
            BankInfo info = bank.GetComponent<BankInfo>();
            // The panel wraps each amount in an NGUI colour tag.
            Assert.Equal(new[] { "[E7C660]100000[-]", "[E7C660]50000[-]" }, new[] { info.Bankchip.text, info.Gamechip.text });

            info.GetInPut.text = "30000";
            bank.transform.Find("getButton").SendMessage("OnClick");
            Settle();
            Assert.Equal(new[] { "[E7C660]70000[-]", "[E7C660]80000[-]" }, new[] { info.Bankchip.text, info.Gamechip.text });
            Assert.Equal(new long[] { 70000, 80000, 80000 }, new[] { a.bank, a.golds, HallInfo.instance.player.golds });
            info.StoreInPut.text = "80001";
            bank.transform.Find("storeButton").SendMessage("OnClick");
            Settle();
            Assert.Equal("80001", info.StoreInPut.text);
            Assert.Equal(new long[] { 70000, 80000 }, new[] { a.bank, a.golds });
        }

        /// <summary>
        /// Setting dayType changes the cell at once: "now" lights the select image, while "again"
        /// hides it and shows the received stamp still disabled. The stamp only turns on after
        /// frames pass, ending at scale (1,1,0) at the origin. Bank record type 2 reads Withdrawal
        /// in green, and type 3 reads Transfer in red.
        /// </summary>
        [Fact]
        public void DayCellStampsAFreshClaimAndABankRecordTakesItsTypesColours()
        {
            GameObject cell = new GameObject("day");
            // Kept inactive while its parts are wired, since Unity runs a component's Awake only
            // on first activation, after the fields are set.
            cell.SetActive(false);
            FPDayDr day = cell.AddComponent<FPDayDr>();
            Func<string, GameObject> part = n => { GameObject g = new GameObject(n); g.transform.SetParent(cell.transform); return g; };
            day.Award = part("Award"); day.showPrizeInfo = part("info"); day.light = part("light");
            day.selectIamge = part("select").AddComponent<Image>(); day.goldtext = part("gold").AddComponent<Text>(); day.received = part("received").AddComponent<Image>();
            cell.SetActive(true);
            day.dayType = FPDayDr.DayType.now;
            Assert.Equal(new[] { true, false }, new[] { day.selectIamge.enabled, day.received.gameObject.activeSelf });
            day.dayType = FPDayDr.DayType.again;
            Assert.Equal(new[] { false, true, false }, new[] { day.selectIamge.enabled, day.received.gameObject.activeSelf, day.received.enabled });
            // Gives the stamp's animation time to finish before its end state is checked.
            FrameLoop.Step(30);
            Assert.True(day.received.enabled);
            Assert.Equal(new Vector3(1, 1, 0), day.received.transform.localScale);
            Assert.Equal(Vector3.zero, day.received.transform.localPosition);

            BankRecordInfo record = new GameObject("record").AddComponent<BankRecordInfo>();
            record.textTip = new GameObject("tip").AddComponent<Text>(); record.chipNum = new GameObject("chip").AddComponent<Text>(); record.timedate = new GameObject("time").AddComponent<Text>();
            record.bankRecord = new BankRecordInfo.bankInfo { bankType = 2, chip = "500", daytime = "05-03" };
            Assert.Equal(new[] { "Withdrawal", "<color=#58c534>500</color>", "<color=#5a94aa>05-03</color>" }, new[] { record.textTip.text, record.chipNum.text, record.timedate.text });
            record.bankRecord = new BankRecordInfo.bankInfo { bankType = 3, chip = "500", daytime = "05-03" };
            Assert.Equal(new[] { "<color=#ed4137>Transfer</color>", "<color=#ed4137>500</color>" }, new[] { record.textTip.text, record.chipNum.text });
        }

        /// <summary>
        /// The shop fills 6 chip, 6 gem and 4 exchange offers from the server; the extra 10 frames
        /// let the rest of the loading finish.
        /// </summary>
        HallShopManger OpenShop()
        {
            HallShopManger shop = View("ShopPrefab", GameObject.Find("Panel").transform).GetComponent<HallShopManger>();
            Assert.True(FrameLoop.RunUntil(() => shop.buyChipPanel.childCount == 6 && shop.buyStonePanel.childCount == 6 && shop.exchangeChipPanel.childCount == 4));
            FrameLoop.Step(10);
            return shop;
        }

        [Fact]
        public void LobbyShopListsItsOffersAndTheStoreCreditsChipsOrGemsOnlyWhenPaid()
        {
            HallShopManger shop = OpenShop();
            // Loading the offers leaves the shop hidden until an activity opens it.
            Assert.False(shop.gameObject.activeSelf);
            Assert.Equal("50,000", shop.chipNum.text);
            HallShopItem chips = shop.buyChipPanel.GetChild(0).GetComponent<HallShopItem>(), gems = shop.buyStonePanel.GetChild(1).GetComponent<HallShopItem>();
            Assert.Equal(new[] { "10,000", "$0.99" }, new[] { chips.numTxt.text, chips.chipPriceTxt.text });
            Assert.Equal(new[] { "55", "$4.99" }, new[] { gems.numTxt.text, gems.chipPriceTxt.text });
            Assert.Equal("50 gems for 550,000 chips", shop.exchangeChipPanel.GetChild(1).GetComponent<HallShopItem>().fpPayItem.purpose);

            // The activities open it on a tab: chips (0) or gems (1).
            GameObject.Find("Panel").transform.Find("ShopPrefab").gameObject.SetActive(true);
            FP_ShopItemTitle title = shop.transform.Find("GetGems").GetComponent<FP_ShopItemTitle>();
            title.ChipGetGemTite(0);
            Assert.Equal(new[] { true, false }, new[] { shop.buyChipPanel.parent.gameObject.activeSelf, shop.buyStonePanel.parent.gameObject.activeSelf });
            FrameLoop.Step();

            Player p = HallInfo.instance.player;
            // The store answers unpaid: one pay call for chips_1 is made, no chips arrive and no
            // alert is shown.
            Click(chips.buyButt);
            Assert.True(FrameLoop.RunUntil(() => StoreCalls().Length == 1));
            // A few more frames in which a wrong credit or alert would show up.
            FrameLoop.Step(5);
            Assert.Contains("\"ProductID\":\"chips_1\"", StoreCalls()[0]);
            Assert.Equal(50000, p.golds);
            Assert.Null(Dialog());

            // Paid: the offer is credited once, at once; the reload that the store's notice asks for then takes the
            // server's balance, which no store payment reaches here.
            AndroidDevice.storePays = true;
            Click(chips.buyButt);
            // Paid: 50000+10000=60000 at once, before the alert. After the reload, the server's
            // 50000 stands again.
            Assert.True(FrameLoop.RunUntil(() => p.golds != 50000));
            Assert.Equal(60000, p.golds);
            Assert.Equal("10,000chipsPurchase complete; your items are in your account. Contact support with any questions", Alert());
            Assert.True(FrameLoop.RunUntil(() => p.golds == 50000));
            title.ChipGetGemTite(1);
            FrameLoop.Step();
            Click(gems.buyButt);
            // The second gem offer adds 55 to the 300 seeded, giving 355, until the reload puts it
            // back to 300.
            Assert.True(FrameLoop.RunUntil(() => p.stones != 300));
            Assert.Equal(355, p.stones);
            Assert.True(FrameLoop.RunUntil(() => p.stones == 300));
        }

        /// <summary>
        /// The first exchange offer costs 10 gems for 100000 chips, giving 50000+100000=150000
        /// chips and 300-10=290 gems, on both the client and the server.
        /// </summary>
        [Fact]
        public void LobbyShopExchangesGemsForChipsOnTheServerWhenThePlayerHasEnough()
        {
            HallShopManger shop = OpenShop();
            shop.gameObject.SetActive(true);
            Click(shop.exchangeChipButt.gameObject);
            Assert.True(shop.exchangeChipPanel.parent.gameObject.activeSelf);
            FrameLoop.Step();
            Player p = HallInfo.instance.player;
            // Offer 0 and offer 3 of the exchange tab; offer 3 costs more than the 290 gems left.
            HallShopItem ten = shop.exchangeChipPanel.GetChild(0).GetComponent<HallShopItem>(), five100 = shop.exchangeChipPanel.GetChild(3).GetComponent<HallShopItem>();
            Assert.Equal("100,000", ten.numTxt.text);

            // Enough gems: asked first, then exchanged by the server.
            Click(ten.buyButt);
            Assert.Equal("Buy it?", Alert());
            Assert.Equal("100,000chipsPurchase complete; your items are in your account. Contact support with any questions", Alert());
            Assert.Equal(new long[] { 150000, 290 }, new[] { p.golds, p.stones });
            Assert.Equal(new long[] { 150000, 290 }, new[] { a.golds, a.stones });
            // Too few gems: sent at once, refused by the server; an offer the server no longer has.
            Click(five100.buyButt);
            Assert.Equal("Not enough gems to buy this!", Alert());
            // Keeping only the server's first three offers removes offer 3 on the server while the
            // client still lists it. With 1000 gems the client asks first, then the server answers
            // "wrong product" and nothing moves.
            s.Exchanges = s.Exchanges.Take(3).ToArray();
            p.stones = a.stones = 1000;
            Click(five100.buyButt);
            Assert.Equal("Buy it?", Alert());
            Assert.Equal("Purchase failed: wrong product or user id! Please retry or log in again!", Alert());
            Assert.Equal(new long[] { 150000, 1000 }, new[] { a.golds, a.stones });
            Assert.Equal(new long[] { 150000, 1000 }, new[] { p.golds, p.stones });
        }

        /// <summary>
        /// The mall lists 8 gem-priced rows; Settle then lets its other requests finish.
        /// </summary>
        HallMallManger OpenMall()
        {
            HallMallManger mall = View("PropPanel", hallPanel).GetComponent<HallMallManger>();
            Assert.True(FrameLoop.RunUntil(() => mall.diamondObj.Count == 8));
            Settle();
            return mall;
        }
        /// <summary>
        /// Single throws if no row has the pid or more than one has it, so a duplicated row fails
        /// the test.
        /// </summary>
        static HallProplistInfo Row(System.Collections.Generic.List<HallProplistInfo> rows, string pid) { return rows.Single(r => r.fpPropInfo.Pid == pid); }

        /// <summary>
        /// Pid 21 costs more than the 300 gems, and pid 18 (the diamond card) costs 50: 300-50=250.
        /// The first claim gives 50000+25000=75000. A second claim on another day gives 5000, so
        /// the first one's bonus was 20000.
        /// </summary>
        [Fact]
        public void GemMallSellsPropsForGemsAndPaysADiamondCardOnceADay()
        {
            HallMallManger mall = OpenMall();
            Player p = HallInfo.instance.player;
            Assert.Equal(new[] { "31", "39", "7", "8", "18", "19", "20", "21" }, mall.diamondObj.Select(r => r.fpPropInfo.Pid));
            Assert.Equal("300", mall.stones.text);

            // Not enough gems: the dialog sends the player to the shop.
            int shopAsked = 0;
            // Records the tab that the "not enough gems" dialog asks the shop to open; 2 is
            // expected.
            Action<object> ask = tab => shopAsked = (int)tab;
            API.AddListener2("ComEvent::SHOW_SHOPPANEL", ask);
            Click(Row(mall.diamondObj, "21").buybutt);
            Assert.Equal("Not enough gems; please buy some in the shop!", Alert());
            API.RemoveListener("ComEvent::SHOW_SHOPPANEL", ask);
            Assert.Equal(2, shopAsked);

            Click(Row(mall.diamondObj, "18").buybutt);
            // The bought card shows up in the owned list as a new row.
            Assert.True(FrameLoop.RunUntil(() => mall.myDiamondObj.Count == 1));
            Settle();
            Assert.Equal(new long[] { 250, 250 }, new[] { p.stones, a.stones });
            Assert.Equal("250", mall.stones.text);

            // The card's claim: its daily chips and the first bonus, then greyed out until tomorrow.
            Click(mall.myProp.gameObject);
            Assert.False(mall.noMypropTip.activeSelf);
            HallProplistInfo card = Row(mall.myDiamondObj, "18");
            // Usestate "0" means claimable today, and "1" means claimed.
            Assert.Equal("0", card.fpPropInfo.Usestate);
            Click(card.buybutt);
            Assert.True(FrameLoop.RunUntil(() => p.golds != 50000));
            Assert.Equal(new long[] { 75000, 75000 }, new[] { p.golds, a.golds });
            Assert.Equal("1", card.fpPropInfo.Usestate);
            // Claiming disables the button's listener, which is what greys the card out.
            Assert.False(card.buybutt.GetComponent<UUIEventListener>().enabled);
            // Reloading from the server keeps the claimed state for the same day.
            mall.RefashMyDiamondListReq();
            Settle();
            Assert.Equal("1", Row(mall.myDiamondObj, "18").fpPropInfo.Usestate);
            // Claimed on this day a year ago: claimable again.
            a.props.Single().usetime = s.Now.AddYears(-1);
            mall.RefashMyDiamondListReq();
            Settle();
            card = Row(mall.myDiamondObj, "18");
            Assert.Equal("0", card.fpPropInfo.Usestate);
            Click(card.buybutt);
            Assert.True(FrameLoop.RunUntil(() => p.golds != 75000));
            Assert.Equal(new long[] { 80000, 80000 }, new[] { p.golds, a.golds });
        }

        [Fact]
        public void GemMallActivatesAPolishingCardAndShowsAPropsInfo()
        {
            // Puts a polishing card (pid 31) with amount 2 on the account before the mall loads
            // it.
            s.AddProp(a, 31, 2);
            HallMallManger mall = OpenMall();
            Click(mall.myProp.gameObject);
            HallProplistInfo card = Row(mall.myDiamondObj, "31");
            Assert.Equal("Activate", card.buybutt.transform.Find("Text").GetComponent<Text>().text);
            // Activating uses up one card and opens ActiveCaiDiamondPrefab beside the mall.
            Click(card.buybutt);
            Settle();
            Assert.Equal(1, a.props.Single().amount);
            Assert.NotNull(mall.transform.parent.Find("ActiveCaiDiamondPrefab(Clone)"));

            // A row's info: its purpose, and its button buys as the row's does.
            HallProplistInfo pack = Row(mall.diamondObj, "7");
            // The row's own Button opens its info panel under HallPanel.
            pack.GetComponent<Button>().onClick.Invoke();
            HallMallInfoPanel info = hallPanel.GetComponentInChildren<HallMallInfoPanel>();
            Assert.Equal("An emoticon pack for 30 days", info.puspose.text);
            Assert.Equal("10", info.stone.text);
            // Buying from the info panel costs 10 gems (300-10=290), adds pid 7 to the account and
            // closes the panel.
            Click(info.butt);
            Settle();
            Assert.Null(hallPanel.GetComponentInChildren<HallMallInfoPanel>());
            Assert.Equal(290, a.stones);
            Assert.Contains(a.props, x => x.pid == 7);
            // The back button hides the mall rather than destroying it.
            Click(mall.backButt.gameObject);
            Assert.False(mall.gameObject.activeSelf);
        }

        /// <summary>
        /// A work card (pid 1) is seeded on the account. The store then refuses a manager card, and
        /// claiming the owned work card adds 2000 chips (50000+2000=52000) and 1 charm, after which
        /// its button stays hidden, even after a reload.
        /// </summary>
        [Fact]
        public void OldShopSellsWorkCardsThroughTheStoreAndPaysAnOwnedCardOnceADay()
        {
            s.AddProp(a, 1, 1);
            Base.init();
            // The shop opens as Panel's first child, placed one screen width to the right.
            HallsRechargeDr.startRecharge();
            Transform shop = GameObject.Find("Panel").transform.GetChild(0);
            Assert.Equal(FPanelHelper.scrW(), shop.localPosition.x);
            Settle();
            Transform tabs = shop.Find("Tabs");
            // Switching tabs one way and back fills both lists before they are read.
            tabs.Find("MyTools").SendMessage("OnClick");
            tabs.Find("BuyCards").SendMessage("OnClick");
            FrameLoop.Step(5);
            FPBuyItemDr[] cards = tabs.Find("BuyCards").GetComponentsInChildren<FPBuyItemDr>();
            Assert.Equal(new[] { "Work card", "Manager card", "Boss card" }, cards.Select(c => c.Card_name.GetComponent<UILabel>().text));
            Assert.Equal(new[] { "$1.00", "$1.25", "FPanel_Paycard_white" }, new[] { cards[0].Card_pricenew.GetComponent<UILabel>().text,
                cards[0].Card_priceold.GetComponent<UILabel>().text, cards[0].Card_Icon.GetComponent<UIFilledSprite>().spriteName });
            // The strike-through line under the old price.
            Assert.Equal(new Vector3(50, 3, -4), cards[0].transform.Find("redLine").localScale);
            // The gold tab lists the shop's offers.
            FPBuyItemDr gold = tabs.Find("BuyGolds").GetComponentsInChildren<FPBuyItemDr>()[0];
            Assert.Equal(new[] { "10,000 chips", "$0.99" }, new[] { gold.Card_name.GetComponent<UILabel>().text, gold.Card_pricenew.GetComponent<UILabel>().text });

            // The store answers unpaid: no card comes.
            cards[1].transform.Find("ButtonBuy").SendMessage("OnClick");
            Assert.True(FrameLoop.RunUntil(() => StoreCalls().Length == 1));
            Settle();
            Assert.Contains("\"ProductID\":\"com.cyrador.blackjack.card2\"", StoreCalls()[0]);
            Assert.Single(a.props);

            // The owned card pays its chips and charms once today.
            tabs.Find("MyTools").SendMessage("OnClick");
            FrameLoop.Step();
            FPMyToolItemDr mine = tabs.Find("MyTools").GetComponentInChildren<FPMyToolItemDr>();
            Assert.Equal("Work card", mine.Card_name.GetComponent<UILabel>().text);
            mine.transform.Find("ButtonBuy").SendMessage("OnClick");
            Settle();
            Assert.False(mine.transform.Find("ButtonBuy").gameObject.activeSelf);
            Assert.True(mine.Card_state.activeSelf);
            Assert.Equal(new long[] { 52000, 52000, 1 }, new[] { HallInfo.instance.player.golds, a.golds, a.charms });
            // Reloads the owned list, then switches tabs away and back so the item is rebuilt from
            // the new data.
            shop.GetComponent<FPBuyManager>().requestMyTools();
            Settle();
            tabs.Find("BuyCards").SendMessage("OnClick");
            tabs.Find("MyTools").SendMessage("OnClick");
            FrameLoop.Step();
            mine = tabs.Find("MyTools").GetComponentInChildren<FPMyToolItemDr>();
            Assert.False(mine.transform.Find("ButtonBuy").gameObject.activeSelf);
        }

        /// <summary>
        /// Builds a fresh button aimed at the given bank object, with an FPStart whose haveClick
        /// the test reads.
        /// </summary>
        static BankButton NewBankButton(GameObject bank)
        {
            GameObject butt = new GameObject("BankButton");
            butt.AddComponent<FPStart>();
            BankButton b = butt.AddComponent<BankButton>();
            b.myBank = bank;
            return b;
        }

        /// <summary>
        /// A click by a non-banker leaves the bank hidden, while a banker's click opens it. It then
        /// slides to the origin and shows the two balances. The OpenBank message buys chips_4, and
        /// the unpaid store leaves the golds at 50000.
        /// </summary>
        [Fact]
        public void BankButtonOpensTheBankForABankerOnlyAndBuysItsChipPackFromTheStore()
        {
            // Loads the shop's offers first, since the bank's chip pack is the shop's fourth
            // offer.
            OpenShop();
            GameObject bank = View("myBank", GameObject.Find("Panel").transform);
            // isbanker is read at click time, so flipping it between the two buttons tests both
            // cases.
            HallInfo.instance.player.isbanker = 0;
            BankButton other = NewBankButton(bank);
            Assert.False(other.GetComponent<FPStart>().haveClick);
            other.SendMessage("OnClick");
            Assert.False(bank.activeSelf);
            HallInfo.instance.player.isbanker = 1;
            BankButton mine = NewBankButton(bank);
            mine.SendMessage("OnClick");
            Assert.True(bank.activeSelf);
            Settle();
            FrameLoop.Step(20);
            Assert.Equal(Vector3.zero, bank.transform.localPosition);
            BankInfo info = bank.GetComponent<BankInfo>();
            Assert.Equal(new[] { "[E7C660]100000[-]", "[E7C660]50000[-]" }, new[] { info.Bankchip.text, info.Gamechip.text });

            // Its store button buys the bank's chip pack (the shop's fourth) from the store, which answers unpaid.
            mine.SendMessage("OpenBank");
            Settle();
            Assert.Contains("\"ProductID\":\"chips_4\"", StoreCalls().Single());
            Assert.Equal(50000, HallInfo.instance.player.golds);
        }

        /// <summary>
        /// In the game scene, six seats start at 50000 each and the player sits at pos 2. A paid
        /// chips_1 purchase raises the Player to 60000, and seat 2's head label shows "60,000".
        /// </summary>
        [Fact]
        public void AtTheTableAPaidChipPackShowsOnThePlayersSeat()
        {
            Global.goToGame();
            FrameLoop.Step();
            // Builds the named roots again in the game scene for the screens to find.
            Scene();
            RoomData.selectRoom(0);
            new GameObject("table").AddComponent<BJGameSceneManager>();
            BJPlayerManager seats = new GameObject("seats").AddComponent<BJPlayerManager>();
            for (int i = 0; i < 6; i++)
            {
                BJGamePlayer seat = new GameObject("seat" + i).AddComponent<BJGamePlayer>();
                seat.head = new GameObject("head").AddComponent<BJGameHead>();
                seat.head.goldLabel = seat.head.gameObject.AddComponent<Text>();
                seat.head.playerInfo = new Player { golds = 50000 };
                seats.seatList.Add(seat.gameObject);
            }
            // The seat whose label should change is seatList[2], matching this position.
            HallInfo.instance.player.pos = 2;
            HallShopManger shop = OpenShop();
            shop.gameObject.SetActive(true);
            FrameLoop.Step();
            AndroidDevice.storePays = true;
            Click(shop.buyChipPanel.GetChild(0).GetComponent<HallShopItem>().buyButt);
            Assert.True(FrameLoop.RunUntil(() => HallInfo.instance.player.golds == 60000));
            Assert.Equal("60,000", ((GameObject)seats.seatList[2]).GetComponent<BJGamePlayer>().head.goldLabel.text);
        }
    }
}
