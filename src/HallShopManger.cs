/*
 * Runs the hall shop window by fetching four product catalogues over HTTP: chips and stones,
 * stone-to-chip exchange, Alipay, and iPay plus PayPal. Each raw reply is cached in a static
 * FPanelData string, so later opens replay it without a request, and its entries are parsed into
 * FPPayItem lists on FPanelData. Start wires the tab and close buttons, fires all four fetches,
 * selects the chip tab and hides the window. The callbacks then rebuild the chip, stone and
 * exchange panels by instantiating hall_shopItem at fixed offsets. A null reply makes each
 * callback schedule its own fetch again, and the player's stones and golds stay on screen through
 * a one-way binding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Cyrador.Game;
using hs.framework.data.binding;
using hs.framework.utils;

public class HallShopManger : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance; the delayed grid relayout in shoplistCallBack only runs
    /// while it is non-null.
    /// </summary>
    public static HallShopManger intance = null;
    public Text stoneNum;
    public Text chipNum;
    public UUIEventListener backButt;
    public UUIEventListener buyChipButt;
    public UUIEventListener buyStoneButt;
    public UUIEventListener exchangeChipButt;
    public GameObject selectObj;
    public Transform buyChipPanel;
    public Transform buyStonePanel;
    public Transform exchangeChipPanel;
    public GameObject AlllistPanel;
    public GameObject boximage;
    public GameObject hall_shopItem;
    /// <summary>
    /// Assigned to this GameObject in Awake and used as the parent of the loading spinner;
    /// callbacks return early when it reads as null, which in Unity includes the window having been
    /// destroyed.
    /// </summary>
    public GameObject target;
    /// <summary>
    /// Spinner created by getChipAddStoneData but cleared by deletLoading from several callbacks,
    /// so the Alipay reply can remove it before the chip-and-stone list arrives.
    /// </summary>
    private GameObject load = null;
    private int handlerid = 0;
    /// <summary>
    /// Local positions for up to six items per panel: two slots on the top row and four on a row
    /// 240 units lower. Items are placed by list index, so each panel relies on holding at most six
    /// items.
    /// </summary>
    private Vector3[] pos = new Vector3[]
    {
        new Vector3(0,0,0),
        new Vector3(210,0,0),
        new Vector3(-420,-240,0),
        new Vector3(-210,-240,0),
        new Vector3(0,-240,0),
        new Vector3(210,-240,0)
    };

    /// <summary>
    /// Binding setters for the player's stones and golds; each turns the long into a string and
    /// passes it through NumberUtil.formatAddDou before display.
    /// </summary>
    public long SetStone { set { stoneNum.text = NumberUtil.formatAddDou(value.ToString()); } }
    public long SetChip { set { chipNum.text = NumberUtil.formatAddDou(value.ToString()); } }
    private static Dictionary<string, int> acl;

    void Awake()
    {
        intance = this;
        target = gameObject;
        // The one-way binding pairs player "stones" with SetStone and "golds" with SetChip, so
        // both texts follow the balance without polling.
        Binding.bind(HallInfo.instance.player, this, DataUtil.Hash("stones", "SetStone", "golds", "SetChip"), BindingMode.ONE_WAY);
    }
    // Use this for initialization
    void Start()
    {
        // The close button and a click on boximage both go through backClick; the three tab
        // buttons share listener, which tells them apart by GameObject name.
        backButt.onClick += backClick;
        UUIEventListener.Get(boximage).onClick += backClick;
        buyChipButt.onClick += this.listener;
        buyStoneButt.onClick += this.listener;
        exchangeChipButt.onClick += this.listener;
        // Fetches start before the window is hidden, so the catalogues load in the background and
        // the callbacks still build panels under the inactive target.
        StartAllPayUrl();
        // Selecting the chip tab through the click handler gives it the highlight and sets
        // selectObj for the next switch; it also plays the tap sound.
        listener(buyChipButt.gameObject);
        // target is this GameObject, so the shop starts hidden until something else activates it.
        target.SetActive(false);
    }

    /// <summary>
    /// Toggles AlllistPanel only; the tab panels keep whatever state listener last set.
    /// </summary>
    public void showPanel(bool isShow)
    {
        AlllistPanel.SetActive(isShow);
    }
    /// <summary>
    /// 所有充值Url
    /// </summary>
    public void StartAllPayUrl()
    {
        // Only the chip-and-stone fetch shows a spinner; the other three run without one. Each
        // reply is handled by its own callback, so their order does not matter for parsing.
        getChipAddStoneData();
        getExchangeChipData();
        getChipAndStoneAlipayData();
        getiPayAddPaypalShopData();
    }

    void backClick(GameObject obj)
    {
        SoundsManager.Tap();
        // Hides rather than destroys the window, so the built panels and cached catalogues remain
        // for the next open.
        gameObject.SetActive(false);
    }

    public void listener(GameObject obj)
    {
        SoundsManager.Tap();
        // On the first call, made from Start, selectObj is null, so there is no earlier button to
        // restore. Later, the previous button gets flag true with the warm tint and the clicked
        // one gets flag false with the cool tint.
        if (selectObj != null)
        {
            BGTools.changeButtUI(selectObj.transform, true, new Color(1, 253.0f / 255, 239.0f / 255));
        }
        BGTools.changeButtUI(obj.transform, false, new Color(235.0f / 255.0f, 246.0f / 255, 253.0f / 255));
        selectObj = obj;

        // Each case shows one panel by toggling the parents of the three content transforms; a
        // name matching no case only moves the highlight and selectObj.
        switch (obj.name)
        {
            case "buyChipButt":
                buyChipPanel.parent.gameObject.SetActive(true);
                buyStonePanel.parent.gameObject.SetActive(false);
                exchangeChipPanel.parent.gameObject.SetActive(false);
                break;
            case "buyStoneButt":
                buyChipPanel.parent.gameObject.SetActive(false);
                buyStonePanel.parent.gameObject.SetActive(true);
                exchangeChipPanel.parent.gameObject.SetActive(false);
                break;
            case "exchangeStoneButt":
                buyChipPanel.parent.gameObject.SetActive(false);
                buyStonePanel.parent.gameObject.SetActive(false);
                exchangeChipPanel.parent.gameObject.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// 获取购买筹码和钻石数据
    /// </summary>
    public void getChipAddStoneData()
    {
        // Clears any earlier spinner first, so retries do not stack spinners; when target is gone
        // it returns before creating one.
        deletLoading();
        if (target == null)
        {
            return;
        }
        load = FPAlertDialog.showloading(target.transform, new Vector2(0, -80));
        // A non-null cached reply is replayed straight into the callback, so reopening the shop
        // rebuilds the panels without a request.
        if (FPanelData.shopChipAndStoneListStr == null)
        {
            string url = Configs.HttpServerUrl + "/mobile/shop.php?ac=list&bundleid=" + Configs.bundleid + "&device=" + BGTools.GetDeviceLoginModel() + "&ver=" + Configs.version + "&sk=" + UserData.sessionKey;
            // The logged text is cut at "&sk=", keeping the session key out of the log; IndexOf
            // always finds it because the URL is built with that parameter.
            Debuger.LogError("Guest Http LoginShop URL:" + url.Substring(0, url.IndexOf("&sk=")));
            BGHttpRequest.simpleRequest(shoplistCallBack, BGHttpRequest.RequestType.TEXT, url);
        }
        else
        {
            shoplistCallBack(FPanelData.shopChipAndStoneListStr);
        }
    }

    /// <summary>
    /// 获取支付宝数据
    /// </summary>
    public void getChipAndStoneAlipayData()
    {
        // Same cache-or-fetch pattern as the chip list but with no spinner; the reply only fills
        // the Alipay lists and draws nothing.
        if (FPanelData.shopChipAndStoneAlipayListStr == null)
        {
            string url = Configs.HttpServerUrl + "/product.php?platform=pf_tencent&ver=" + Configs.version + "&sk=" + UserData.sessionKey;
            Debuger.LogError("Guest Http LoginAlipayShop URL:" + url.Substring(0, url.IndexOf("&sk=")));
            BGHttpRequest.simpleRequest(shoplistAlipayCallBack, BGHttpRequest.RequestType.TEXT, url);
        }
        else
        {
            shoplistAlipayCallBack(FPanelData.shopChipAndStoneAlipayListStr);
        }
    }

    /// <summary>
    /// 获取钻石兑换数据
    /// </summary>
    public void getExchangeChipData()
    {
        if (FPanelData.shopExchangeChipListStr == null)
        {
            string url = Configs.HttpServerUrl + "/main/stones_golds.php?ac=list&sk=" + UserData.sessionKey;
            BGHttpRequest.simpleRequest(shopExchangeChiplistCallBack, BGHttpRequest.RequestType.TEXT, url);
        }
        else
        {
            shopExchangeChiplistCallBack(FPanelData.shopExchangeChipListStr);
        }
    }
    /// <summary>
    /// 获取iPay和Paypal购买筹码和钻石数据
    /// </summary>
    public void getiPayAddPaypalShopData()
    {
        if (FPanelData.shopIpayAddPaypalListStr == null)
        {
            // This URL carries no session key or version, so the whole URL is logged.
            string url = Configs.HttpServerUrl + "/product.php?platform=pf_tencent";
            Debug.LogError("iPayUrl:" + url);
            BGHttpRequest.simpleRequest(shopIpayAddPaypallistCallBack, BGHttpRequest.RequestType.TEXT, url);
        }
        else
        {
            shopIpayAddPaypallistCallBack(FPanelData.shopIpayAddPaypalListStr);
        }
    }
    /// <summary>
    /// 商城列筹码和钻石数据回调
    /// </summary>
    /// <param name="data"></param>
    void shoplistCallBack(object data)
    {
        // target is null when the window was destroyed before the reply arrived; nothing is built
        // or retried then.
        if (target == null)
        {
            return;
        }
        // A null reply or a missing item prefab schedules another fetch through FrameDelayCall.
        // The cache has not been written yet, so the retry goes back to the server and shows a
        // fresh spinner.
        if (data == null || hall_shopItem == null)
        {
            FrameDelayCall.Add(delegate
            {
                getChipAddStoneData();
            }, 200);
            return;
        }
        string tempdata = data.ToString();
        Debuger.LogError("shoplistCallBack__________" + tempdata);
        // The raw text is cached before parsing, so later opens replay exactly this reply.
        FPanelData.shopChipAndStoneListStr = tempdata;
        Hashtable ht1 = MiniJSON.jsonDecode(tempdata) as Hashtable;
        if (ht1 == null)
        {
            deletLoading();
            return;
        }
        // Items come from the top-level "pay" array; a reply without it drops the spinner and
        // leaves the previous item lists untouched.
        ArrayList arr = ht1["pay"] as ArrayList;
        if (arr == null)
        {
            deletLoading();
            return;
        }
        deletLoading();
        int count = arr.Count;
        FPanelData.shopChipsItems.Clear();
        FPanelData.shopStonesItems.Clear();
        // The first six entries of "pay" become chip items and the rest become stone items. With
        // ten entries, indices 0 to 5 go to chips and 6 to 9 go to stones.
        for (int i = 0; i < count; i++)
        {
            Hashtable _temp = arr[i] as Hashtable;
            FPPayItem fpPayItem = new FPPayItem();
            Hashtable temp = new Hashtable();
            temp = ObjectUtils.getMapList(fpPayItem);
            // hot is taken from the raw entry before copyValues maps the entry onto the fields
            // listed by getMapList, and it is set to null when the key is absent.
            if (_temp.ContainsKey("hot"))
            {
                string _hot = Convert.ToString(_temp["hot"]);
                fpPayItem.hot = _hot;
            }
            else
            {
                fpPayItem.hot = null;
            }
            ObjectUtils.copyValues(arr[i], fpPayItem, temp, false);
            // Every item in these lists shows "$"; the exchange list sets an empty symbol instead.
            fpPayItem.symbol = "$";
            if (i>=0 && i<6)
            {
                FPanelData.shopChipsItems.Add(fpPayItem);    
            }
            else
            {
                FPanelData.shopStonesItems.Add(fpPayItem);    
            }
        }

        //***筹码和钻石放置处理
        if (target==null)
        {
            return;
        }
        // Panels not assigned in the inspector are looked up by child name under target. If either
        // is still missing, nothing is drawn, though the FPanelData lists are already filled.
        if (buyChipPanel == null)
        {
            buyChipPanel = target.transform.FindChild("buyChipPanel");
        }
        if (buyStonePanel == null)
        {
            buyStonePanel = target.transform.FindChild("buyStonePanel");
        }
        if (buyChipPanel == null || buyStonePanel == null)
        {
            return;
        }
        // Old items are destroyed before new ones are added, so a cache replay or retry does not
        // duplicate them. The panel size is reset to 850 by 350 before the grid relayout.
        HallShopItem[] shopItem = buyStonePanel.GetComponentsInChildren<HallShopItem>();
        foreach (HallShopItem cc in shopItem)
        {
            if (cc != null)
            {
                Destroy(cc.gameObject);
            }
        }
        buyStonePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(850, 350);
        HallShopItem[] shopFreeItem = buyChipPanel.GetComponentsInChildren<HallShopItem>();
        foreach (HallShopItem cc in shopFreeItem)
        {
            if (cc != null)
            {
                Destroy(cc.gameObject);
            }
        }
        buyChipPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(850, 350);
        // IDs are set 1-based in display order within each list, so six chip items run 1 to 6 and
        // the stone items start again at 1.
        for (int i = 0; i < FPanelData.shopChipsItems.Count; i++)
        {
            GameObject listPanel = GameObject.Instantiate(hall_shopItem);
            listPanel.transform.SetParent(buyChipPanel);
            listPanel.transform.localPosition = pos[i];
            listPanel.transform.localScale = Vector3.one;
            HallShopItem shopChipItem = listPanel.GetComponent<HallShopItem>();
            shopChipItem._shopType = HallShopItem.ShopType.buyChipType;
            ((FPPayItem)FPanelData.shopChipsItems[i]).ID = i+1;
            shopChipItem.fpPayItem = (FPPayItem)FPanelData.shopChipsItems[i];
        }
        for (int i = 0; i < FPanelData.shopStonesItems.Count; i++)
        {
            GameObject listPanel = GameObject.Instantiate(hall_shopItem);
            listPanel.transform.SetParent(buyStonePanel);
            listPanel.transform.localPosition = pos[i];
            listPanel.transform.localScale = Vector3.one;
            HallShopItem shopChipItem = listPanel.GetComponent<HallShopItem>();
            ((FPPayItem)FPanelData.shopStonesItems[i]).ID = i + 1;
            shopChipItem._shopType = HallShopItem.ShopType.buyStoneType;
            shopChipItem.fpPayItem = (FPPayItem)FPanelData.shopStonesItems[i];
        }
        //调整布局
        FrameDelayCall.AddTime(delegate
        {
            if (intance != null)
            {
                buyChipPanel.GetComponent<UpdateGrid_WidthOrHight>().gridlayoutGroup();
                buyStonePanel.GetComponent<UpdateGrid_WidthOrHight>().gridlayoutGroup();
            }
        }, 0.1f);
    }
    /// <summary>
    /// 支付宝商城列表回调
    /// </summary>
    /// <param name="data"></param>
    void shoplistAlipayCallBack(object data)
    {
        // Removes the shared spinner even though this fetch never creates one.
        deletLoading();
        if (data == null)
        {
            // A null reply retries through FrameDelayCall without writing the cache, so the retry
            // requests again.
            FrameDelayCall.Add(delegate
            {
                getChipAndStoneAlipayData();
            }, 200);
            return;
        }
        string tempdata = data.ToString();
        FPanelData.shopChipAndStoneAlipayListStr = tempdata ;
        Hashtable ht1 = MiniJSON.jsonDecode(tempdata) as Hashtable;
        if (ht1==null)
        {
            return;
        }
        // The reply must hold a "pt_alipay" table with channel, request_url, callback_url and
        // confirm_url. These are copied onto every item, with request_url stored as return_url and
        // callback_url as cancel_url.
        Hashtable Alipaymes = (Hashtable)ht1["pt_alipay"];
        string channel = Alipaymes["channel"].ToString();
        string request_url = Alipaymes["request_url"].ToString();
        string callback_url = Alipaymes["callback_url"].ToString();
        string confirm_url = Alipaymes["confirm_url"].ToString();
        ArrayList payArrayList = Alipaymes["pays"] as ArrayList;
        ArrayList starArrayList = Alipaymes["star"] as ArrayList;
        if (payArrayList == null || starArrayList == null)
        {
            return;
        }
        // Lists are cleared only once both "pays" and "star" are present, so a reply lacking
        // either keeps the previous Alipay items.
        FPanelData.shopAlipayChipsItems.Clear();
        FPanelData.shopAlipayStonesItems.Clear();

        if (target == null)
        {
            return;
        }

        if (payArrayList.Count > 0)
        {
            for (int i = 0; i < payArrayList.Count; i++)
            {
                Hashtable _temp = payArrayList[i] as Hashtable;
                FPPayItem fpPayItem = new FPPayItem();
                //添加
                Hashtable temp = new Hashtable();
                temp = ObjectUtils.getMapList(fpPayItem);
                ObjectUtils.copyValues(payArrayList[i], fpPayItem, temp, false);
                fpPayItem.channel = channel;
                fpPayItem.return_url = request_url;
                fpPayItem.cancel_url = callback_url;
                fpPayItem.confirm_url = confirm_url;
                // IDs restart at 1 in each of the two lists.
                fpPayItem.ID = i + 1;
                FPanelData.shopAlipayChipsItems.Add(fpPayItem);
            }
        }
        if (starArrayList.Count > 0)
        {
            for (int i = 0; i < starArrayList.Count; i++)
            {
                FPPayItem fpPayItem = new FPPayItem();
                Hashtable _temp = starArrayList[i] as Hashtable;
                Hashtable temp = new Hashtable();
                temp = ObjectUtils.getMapList(fpPayItem);
                ObjectUtils.copyValues(starArrayList[i], fpPayItem, temp, false);
                fpPayItem.channel = channel;
                fpPayItem.return_url = request_url;
                fpPayItem.cancel_url = callback_url;
                fpPayItem.confirm_url = confirm_url;
                fpPayItem.ID = i + 1;
                FPanelData.shopAlipayStonesItems.Add(fpPayItem);
            }
        }
    }
    /// <summary>
    /// 钻石兑换回调函数
    /// </summary>
    /// <param name="data"></param>
    void shopExchangeChiplistCallBack(object data)
    {
        // Same retry rule as the chip list: a null reply or a missing prefab fetches again, and
        // the cache is still unset at that point.
        if (data == null  || hall_shopItem == null)
        {
            FrameDelayCall.Add(delegate
            {
                getExchangeChipData();
            }, 200);
            return;
        }
        string tempdata = data.ToString();
        FPanelData.shopExchangeChipListStr = tempdata;
        // The exchange reply is a bare JSON array; an unparsable reply clears the cache, so the
        // next call fetches again instead of replaying it.
        ArrayList ary = MiniJSON.jsonDecode(tempdata) as ArrayList;
        if (ary == null)
        {
            FPanelData.shopExchangeChipListStr = null;
            return;
        }
        int count = ary.Count;
        if (FPanelData.ExchangeChipItems != null)
        {
            FPanelData.ExchangeChipItems.Clear();
        }
        else
        {
            FPanelData.ExchangeChipItems = new ArrayList();
        }
        for (int i = 0; i < count; i++)
        {
            Hashtable temp = new Hashtable();
            FPPayItem fpPayItem = new FPPayItem();
            Hashtable _temp = ary[i] as Hashtable;
            temp = ObjectUtils.getMapList(fpPayItem);
            ObjectUtils.copyValues(ary[i], fpPayItem, temp, false);
            // Purpose and name are replaced with purpose_new and name_new after copyValues;
            // Convert.ToString turns a missing key into an empty string.
            fpPayItem.purpose = Convert.ToString(_temp["purpose_new"]);
            fpPayItem.name = Convert.ToString(_temp["name_new"]);
            fpPayItem.symbol = "";
            fpPayItem.ID = i + 1;
            FPanelData.ExchangeChipItems.Add(fpPayItem);
        }
        if (target == null)
        {
            return;
        }
        // When not assigned, this panel is found under target by the child name "exchanChipPanel".
        if (exchangeChipPanel == null)
        {
            exchangeChipPanel = target.transform.FindChild("exchanChipPanel");
        }
        HallShopItem[] shopItem = exchangeChipPanel.GetComponentsInChildren<HallShopItem>();
        foreach (HallShopItem cc in shopItem)
        {
            if (cc != null)
            {
                Destroy(cc.gameObject);
            }
        }
        exchangeChipPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(850, 350);
        for (int i = 0; i < FPanelData.ExchangeChipItems.Count; i++)
        {
            GameObject listPanel = GameObject.Instantiate(hall_shopItem);
            listPanel.transform.SetParent(exchangeChipPanel);
            listPanel.transform.localPosition = pos[i];
            listPanel.transform.localScale = Vector3.one;
            HallShopItem shopChipItem = listPanel.GetComponent<HallShopItem>();
            shopChipItem._shopType = HallShopItem.ShopType.exchangeChipType;
            shopChipItem.fpPayItem = (FPPayItem)FPanelData.ExchangeChipItems[i];
        }
        // This delayed relayout is guarded by exchangeChipPanel rather than by intance.
        FrameDelayCall.AddTime(delegate
        {
            if (exchangeChipPanel!=null)
            {
                 exchangeChipPanel.GetComponent<UpdateGrid_WidthOrHight>().gridlayoutGroup();
            }
        }, 0.1f);
    }
    /// <summary>
    /// 商城或商城的列表数据回调
    /// </summary>
    /// <param name="data"></param>
    void shopIpayAddPaypallistCallBack(object data)
    {
        if (data == null)
        {
            FrameDelayCall.Add(delegate
            {
                getiPayAddPaypalShopData();
            }, 200);
            return;
        }
        // All four lists are cleared before parsing, so an unparsable reply leaves them empty and
        // also clears the cache for a fresh fetch next time.
        FPanelData.PayPalChipsItems.Clear();
        FPanelData.PayPalStonesItems.Clear();
        FPanelData.iPayChipsItems.Clear();
        FPanelData.iPayStonesItems.Clear();
        string tempdata = data.ToString();
        FPanelData.shopIpayAddPaypalListStr = tempdata;
        Hashtable ht1 = MiniJSON.jsonDecode(tempdata) as Hashtable;
        if (ht1 == null)
        {
            FPanelData.shopIpayAddPaypalListStr = null;
            return;
        }
        Hashtable Paypalmes = ht1["pt_paypal"] as Hashtable;
        // The "pt_iapppay" table goes to shopPaypallistData for the iPay lists, and PayPal is
        // parsed inline with return_url and cancel_url kept under the same names. Either table may
        // be absent, which leaves its lists empty.
        Hashtable Ipaymes = ht1["pt_iapppay"] as Hashtable;
        shopPaypallistData(Ipaymes);
        if (Paypalmes != null)
        {
            string channel = Paypalmes["channel"].ToString();
            string return_url = Paypalmes["return_url"].ToString();
            string cancel_url = Paypalmes["cancel_url"].ToString();
            string confirm_url = Paypalmes["confirm_url"].ToString();
            ArrayList payArrayList = Paypalmes["pays"] as ArrayList;
            ArrayList starArrayList = Paypalmes["star"] as ArrayList;
            for (int i = 0; i < payArrayList.Count; i++)
            {
                Hashtable temp = new Hashtable();
                FPPayItem fpPayItem = new FPPayItem();
                temp = ObjectUtils.getMapList(fpPayItem);
                ObjectUtils.copyValues(payArrayList[i], fpPayItem, temp, false);
                fpPayItem.channel = channel;
                fpPayItem.return_url = return_url;
                fpPayItem.cancel_url = cancel_url;
                fpPayItem.confirm_url = confirm_url;
                fpPayItem.ID = i + 1;
                FPanelData.PayPalChipsItems.Add(fpPayItem);
            }
            for (int i = 0; i < starArrayList.Count; i++)
            {
                FPPayItem fpPayItem = new FPPayItem();
                Hashtable temp = new Hashtable();
                temp = ObjectUtils.getMapList(fpPayItem);
                ObjectUtils.copyValues(starArrayList[i], fpPayItem, temp, false);
                fpPayItem.channel = channel;
                fpPayItem.return_url = return_url;
                fpPayItem.cancel_url = cancel_url;
                fpPayItem.confirm_url = confirm_url;
                fpPayItem.ID = i + 1;
                FPanelData.PayPalStonesItems.Add(fpPayItem);
            }
        }
    }
    /// <summary>
    /// Fills the iPay lists from the given table, mapping request_url to return_url and
    /// callback_url to cancel_url as the Alipay parser does. A null table adds nothing; when the
    /// table exists, both "pays" and "star" are expected.
    /// </summary>
    void shopPaypallistData(Hashtable ipaylist)
    {
        if (ipaylist != null)
        {
            string channel = ipaylist["channel"].ToString();
            string request_url = ipaylist["request_url"].ToString();
            string callback_url = ipaylist["callback_url"].ToString();
            string confirm_url = ipaylist["confirm_url"].ToString();
            ArrayList payArrayList = ipaylist["pays"] as ArrayList;
            ArrayList starArrayList = ipaylist["star"] as ArrayList;
            for (int i = 0; i < payArrayList.Count; i++)
            {
                Hashtable temp = new Hashtable();
                FPPayItem fpPayItem = new FPPayItem();
                temp = ObjectUtils.getMapList(fpPayItem);
                ObjectUtils.copyValues(payArrayList[i], fpPayItem, temp, false);
                fpPayItem.channel = channel;
                fpPayItem.return_url = request_url;
                fpPayItem.cancel_url = callback_url;
                fpPayItem.confirm_url = confirm_url;
                fpPayItem.ID = i + 1;
                FPanelData.iPayChipsItems.Add(fpPayItem);
            }
            for (int i = 0; i < starArrayList.Count; i++)
            {
                FPPayItem fpPayItem = new FPPayItem();
                Hashtable temp = new Hashtable();
                temp = ObjectUtils.getMapList(fpPayItem);
                ObjectUtils.copyValues(starArrayList[i], fpPayItem, temp, false);
                fpPayItem.channel = channel;
                fpPayItem.return_url = request_url;
                fpPayItem.cancel_url = callback_url;
                fpPayItem.confirm_url = confirm_url;
                fpPayItem.ID = i + 1;
                FPanelData.iPayStonesItems.Add(fpPayItem);
            }
        }  
    }

    /// <summary>
    /// Scales oldMoney by realMoney over money and rounds to a whole number. For example, money
    /// "10", oldMoney "12" and realMoney "5" give 12 / 10 * 5 = 6, returned as "6". Each argument
    /// must parse as a float.
    /// </summary>
    public static string genOldMoney(string money, string oldMoney, string realMoney)
    {
        float cmoney = float.Parse(money);
        float oldmoney = float.Parse(oldMoney);
        float realmoney = float.Parse(realMoney);
        return (oldmoney / cmoney * realmoney).ToString("0");
    }


    /// <summary>
    /// Instantiates a Resources prefab by path, parents it and resets local scale and position, so
    /// callers only set what differs.
    /// </summary>
    GameObject CloneObj(Transform parent, string name)
    {
        GameObject obj = Instantiate(Resources.Load(name)) as GameObject;
        obj.transform.SetParent(parent);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        return obj;
    }

    /// <summary>
    /// DestroyImmediate removes the spinner in the same frame, and nulling load makes repeated
    /// calls harmless.
    /// </summary>
    void deletLoading()
    {
        if (load != null)
        {
            DestroyImmediate(load);
            load = null;
        }
        if (handlerid > 0)
        {
            BGHttpRequest.cancelRequest(handlerid);
            handlerid = 0;
        }
    }

    /// <summary>
    /// Spawns a floating number. Text containing "+" uses AddNumTextAnim, otherwise text containing
    /// "-" uses JianNumTextAnim, and any other text shows nothing; "+" wins when both appear. The
    /// label moves to endPos with an alpha tween, waits via FrameDelayCall, rises 30 more units
    /// with a second alpha tween and then destroys itself.
    /// </summary>
    public void TextAnim(Transform parent, Vector3 startPos, Vector3 endPos, string text)
    {
        Transform trans = null;
        if (text.Contains("+"))
        {
            trans = CloneObj(parent, "AddNumTextAnim").transform;
        }
        else if (text.Contains("-"))
        {
            trans = CloneObj(parent, "JianNumTextAnim").transform;
        }
        if (trans == null)
        {
            return;
        }
        trans.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        trans.GetComponent<Text>().text = text;
        trans.localPosition = startPos;
        UGUI_TweenAlpha.Begin(trans.gameObject, 0.5f, 1, 0);
        SC_Tween.DOLocalMove(trans, endPos, 0.5f).OnComplete(delegate
        {
            FrameDelayCall.Add(delegate
            {
                // These null checks cover the label being destroyed with its parent between
                // stages, since a destroyed Transform compares equal to null in Unity.
                if (trans == null)
                {
                    return;
                }
                SC_Tween.DOLocalMove(trans, new Vector3(endPos.x, endPos.y + 30, 0), 0.5f).OnComplete(delegate
                {
                    if (trans == null)
                    {
                        return;
                    }
                    DestroyImmediate(trans.gameObject);
                    trans = null;
                });
                UGUI_TweenAlpha.Begin(trans.gameObject, 0.4f, 0, 1);
            }, 20);
        });
    }
}
