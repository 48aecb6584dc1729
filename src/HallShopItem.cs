/*
 * Drives one entry in the hall shop, which can be a chip purchase, a gem (stones) purchase or a
 * stones-for-chips exchange depending on _shopType. Assigning fpPayItem fills the labels, toggles
 * icons and loads icon prefabs for that mode. Start wires the buy button to buyShopClick, which
 * routes to one payment flow. Purchases go out through ExternalInterface.callExtern and come back
 * as JSON to onPayFinish, while the exchange uses an HTTP request answered by
 * ExchangeChipCallBack. Both success paths update the shared balances in HallInfo.instance.player
 * and animate the counters on HallShopManger.intance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Cyrador.Game;

public class HallShopItem : MonoBehaviour {
	/// <summary>
	/// The setter and every click path branch on these three modes.
	/// </summary>
	public enum ShopType
	{
		buyChipType = 0,
		buyStoneType = 1,
		exchangeChipType = 2
	}
    /// <summary>
    /// Read by the fpPayItem setter when a value is assigned, so it has to hold the right mode
    /// before fpPayItem is set; changing it later does not redo the layout.
    /// </summary>
    public ShopType _shopType;
	public Text numTxt;
	public Text purpose;
    public Text ExTxt;
    public Text chipPriceTxt;
    public Text stonePriceTxt;
    public Transform chipIconUI;
    public Transform stoneIconUI;
	public Image stoneImage;

    private FPPayItem _fpPayItem;
    /// <summary>
    /// Assigning a non-null item is the entry's whole layout step. Assigning null only stores null
    /// and leaves the UI as it was.
    /// </summary>
    public FPPayItem fpPayItem
	{
        get { return _fpPayItem; }
		set {
            _fpPayItem = value;
			if (value != null)
            {
				if(numTxt != null)
                {
                    // Chip and exchange modes show the chip amount; only gem mode shows stones,
                    // tinted dark red.
                    if (_shopType == ShopType.buyChipType) numTxt.text = NumberUtil.formatAddDou(_fpPayItem.golds);
			    	else if(_shopType == ShopType.buyStoneType) {
                        numTxt.text = NumberUtil.formatAddDou(_fpPayItem.stones);
                        numTxt.color = new Color(70f / 255f,0,0);
					} else if(_shopType == ShopType.exchangeChipType) numTxt.text = NumberUtil.formatAddDou(_fpPayItem.golds);
			    }

                if (purpose != null) purpose.text = value.purpose;

                if (chipPriceTxt != null)
                {
                    // Both price labels get the same symbol-plus-money text, for example symbol
                    // "$" and money "4.99" give "$4.99"; only their visibility depends on the
                    // mode.
                    chipPriceTxt.text = _fpPayItem.symbol + _fpPayItem.money;
                    // The chip price is visible in the two buy modes and hidden when exchanging;
                    // the stone price's parent gets the opposite, so each mode shows one price.
                    chipPriceTxt.transform.gameObject.SetActive(_shopType != ShopType.exchangeChipType);
                }

                if (ExTxt != null)
                {
                    ExTxt.enabled = _shopType == ShopType.exchangeChipType;
                }

                if (stonePriceTxt != null)
                {
                    stonePriceTxt.text = _fpPayItem.symbol + _fpPayItem.money;
                    stonePriceTxt.transform.parent.gameObject.SetActive(_shopType == ShopType.exchangeChipType);
                }

				if(stoneImage != null) {
					// The stone image appears only in gem mode, while stoneIconUI below is active
					// in gem and exchange modes.
					stoneImage.enabled = _shopType == ShopType.buyStoneType;
				}

                if (stoneIconUI != null)
                {
                    stoneIconUI.gameObject.SetActive(_shopType != ShopType.buyChipType);
				}

                if (hot != null)
                {
                    // The hot badge shows only when hot is exactly "1"; null, empty or any other
                    // value hides it.
                    hot.SetActive((!string.IsNullOrEmpty(value.hot) && value.hot == "1"));
                }

                // The chip icon prefab loads for chip and exchange modes and the stone prefab for
                // gem and exchange modes, so an exchange entry gets both. An ID of 0 or below
                // loads neither. Each assignment instantiates another child under the icon parent.
                if (value.ID > 0 && _shopType != ShopType.buyStoneType)
                {
                    string propName = "shopChipIconPrefab/FP_shop_item_" + value.ID;
                    currentPropUI(chipIconUI, propName);
                }

                if (value.ID > 0 && _shopType != ShopType.buyChipType)
                {
                    string propName = "shopChipIconPrefab/FP_shop_stone_" + value.ID;
                    currentPropUI(stoneIconUI, propName);
                }

                // The exchange layout hides the purpose text, moves the chip icon to x -29 and
                // shows the arrow. The other modes put the chip icon at x -355 and hide the arrow.
                if (_shopType == ShopType.exchangeChipType)
                {
                    purpose.gameObject.SetActive(false);
                    if(chipIconUI != null) chipIconUI.transform.localPosition = new Vector3(-29,0,0);
                    if (arrowImage != null)
                    {
                        arrowImage.SetActive(true);
                    }
                }
                else
                {
                    if (chipIconUI != null) chipIconUI.transform.localPosition = new Vector3(-355, 0, 0);
                    if (arrowImage != null)
                    {
                        arrowImage.SetActive(false);
                    }
                }
			}
		}
	}

	public GameObject hot;

	/// <summary>
	/// Destroyed and nulled by the googlePayButt, payPalPayButt and otherPayButt handlers after
	/// their payment call, when it is non-null.
	/// </summary>
	private GameObject PaymentDialog;
	public GameObject buyButt;
    public GameObject arrowImage;

    /// <summary>
    /// Set by AlipayChoice to the Alipay catalog entry it found. IPayOnClick and PayPalOnClick
    /// declare locals with the same name instead.
    /// </summary>
    FPPayItem payItem;

    /// <summary>
    /// Holds the loading indicator created by getExchangeChipData until deletLoading removes it.
    /// </summary>
    private GameObject load;
    private int handlerid;

	void Start() 
    {
		// buyButt must be assigned before Start runs, or the listener is attached to a null
		// object.
		UUIEventListener.Get(buyButt).onClick += buyShopClick;
	}

	/// <summary>
	/// Exchange mode sends a request to the server. The buy modes branch on payway.
	/// </summary>
	public void buyShopClick(GameObject obj) {

        Debug.LogError("id =" + _fpPayItem.ID + " money=" + _fpPayItem.money + " purpose=" + _fpPayItem.purpose + "  ---" + _shopType.ToString() + "/" + _fpPayItem.golds);
        if (_shopType == ShopType.exchangeChipType)
        {
            if (Cyrador.Game.HallInfo.instance.player.stones >= System.Convert.ToInt64(fpPayItem.stones))
            {
                FPAlertDialog.showDialog(gameObject, new EventTriggerListener.VoidDelegate(getExchangeChipData), FPAlertDialog.AlertStyle.Message, LangPack.getLang("buy_chips", string.Empty),false);
            }
            else
            {
                getExchangeChipData(null);
            }
        }
        else
        {
            // The CheckConfirm result matters only for payway "1". A guest for whom it is true
            // sees a warning dialog whose confirmation calls GuestBuyConfirm, and everyone else
            // goes straight to Google Play. Payway "0" only shows the item's name and purpose, and
            // other payway values do nothing.
            bool uname = BankButton.CheckConfirm();
			if(_fpPayItem.payway == "0") {
					FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, _fpPayItem.name + "\n" + _fpPayItem.purpose,true);
			} else if(_fpPayItem.payway == "1") {
				if(UserData.loginType == UserData.LoginType.GUEST && uname) {                 
                    FPAlertDialog.showDialog(gameObject, new EventTriggerListener.VoidDelegate(GuestBuyConfirm), FPAlertDialog.AlertStyle.Message, LangPack.getLang("noticetitle", string.Empty) + "\n" + LangPack.getLang("paylocalwarn", string.Empty),false);
				} else {
					googlePayButt(null);
                }
            }
		}
	}

	/// <summary>
	/// When show_agent is 0, goes straight to GuestBuyConfirm. Otherwise the Alipay choice opens
	/// only after rounds exceeds limit_rounds: show_agent 1, rounds 12 and limit 10 lead to
	/// AlipayChoice, while rounds 10 leads to GuestBuyConfirm.
	/// </summary>
	private void toGuestBuyConfirm(GameObject e)
    {
        if (Cyrador.Game.HallInfo.instance.player.show_agent == 0)
        {
            Debug.LogError("支付进行中－show_agent--" + Cyrador.Game.HallInfo.instance.player.show_agent);
            GuestBuyConfirm(null);
        }
        else if (Cyrador.Game.HallInfo.instance.player.rounds > Cyrador.Game.HallInfo.instance.player.limit_rounds)
        {
            AlipayChoice();
        }
        else
        {
            GuestBuyConfirm(null);
        }
		
	}

	/// <summary>
	/// Each *PayButt handler starts its payment first and then closes any open PaymentDialog.
	/// </summary>
	private void googlePayButt(GameObject obj) {
		GooglePayOnClick();
		if (PaymentDialog != null)
        {
			Destroy(PaymentDialog);
			PaymentDialog = null;
		}
	}
	
	private void payPalPayButt(GameObject obj) {
		PayPalOnClick();
		if (PaymentDialog != null) {
			Destroy(PaymentDialog);
			PaymentDialog = null;
		}
	}
	
	private void otherPayButt(GameObject obj) {
		IPayOnClick();
		if (PaymentDialog != null) {
			Destroy(PaymentDialog);
			PaymentDialog = null;
		}
	}

	public void IPayOnClick() 
    {
        Debug.LogError("IPayOnClick--" + FPanelData.iPayChipsItems.Count + "  ---" + _shopType.ToString() + "____" + _fpPayItem.ID);
        // Requires both iPay lists to be non-empty even though each mode reads only one. Exchange
        // mode leaves payItem null and returns.
        if (FPanelData.iPayChipsItems.Count > 0 && FPanelData.iPayStonesItems.Count > 0)
        {
            FPPayItem payItem = null;
			if (_shopType == ShopType.buyChipType) 
            {
				if(FPanelData.iPayChipsItems.Count >= _fpPayItem.ID && _fpPayItem.ID > 0) {
					int arraySize = FPanelData.iPayChipsItems.Count;
					// The catalog entry is taken from the end of the list: index = Count - ID.
					// With 5 entries, ID 1 selects index 4 and ID 5 selects index 0, and an ID
					// outside 1..Count finds nothing.
					payItem = (FPPayItem) FPanelData.iPayChipsItems[arraySize - _fpPayItem.ID];
				}
			} else if (_shopType == ShopType.buyStoneType) {
				if(FPanelData.iPayStonesItems.Count >= _fpPayItem.ID && _fpPayItem.ID > 0) {
					int arraySize = FPanelData.iPayStonesItems.Count;
					payItem = (FPPayItem) FPanelData.iPayStonesItems[arraySize - _fpPayItem.ID];
				}
			}

			if (payItem == null) {
				return;
			}
            Debug.LogError("==IPayOnClick===" + payItem.money + "/" + payItem.channel + "/" + payItem.name + "/" + payItem.plan + "/" + payItem.cancel_url);
			//生成订单接口
			string urlString = GetOldGenOrderUrl(Cyrador.Game.HallInfo.instance.player.uid, payItem.productId, payItem.return_url);
			Debug.Log("urlString =====GetOldGenOrderUrl =====" + urlString);
			string orderId = string.Empty;
			// The reply must be JSON. Only status "0" reads result.orderId and makes native call 7
			// with the iPay payload; any other status ends without a message. orderId is written
			// only inside this callback.
			BGHttpRequest.simpleRequest( (data) => {
                Debug.Log("urlString =====simpleRequest=====" + data.ToString());
                string jsStr = System.Convert.ToString(data).Trim();
				Debug.Log("urlString =====orderId=====" + jsStr+"11");

                Hashtable ht = MiniJSON.jsonDecode(jsStr) as Hashtable;
				Debug.Log("_____$" + ht.Count);
				Debug.Log("urlString =====status=====" + ht.toJson());
				if("0".Equals(ht["status"].ToString())) {
					Hashtable rHt = ht["result"] as Hashtable;
					orderId = rHt["orderId"].ToString();
					Debug.Log("urlString2 =====orderId=====" + orderId);
					
					ExternalInterface.callExtern(7, 
					                             onPayFinish, 
					                             MiniJSON.jsonEncode(
						DataUtil.Hash("PayWay", "ipay",
						              "ProductName", payItem.name, 
						              "Price", payItem.money,
						              "uid", Cyrador.Game.HallInfo.instance.player.uid,
						              "request_url", payItem.return_url,
						              "callback_url", payItem.cancel_url,
						              "orderId", orderId,
						              "confirm_url", payItem.confirm_url)));
				}
			}, BGHttpRequest.RequestType.TEXT, urlString, false, false);
			
		}
	}

	//PayPal支付
	public void PayPalOnClick() {

        Debug.LogError("PayPalOnClick--" + FPanelData.PayPalChipsItems.Count + "  ---" + _shopType.ToString() + "___" + _fpPayItem.ID);
        // Same gate and reverse indexing as IPayOnClick, applied to the PayPal lists.
        if (FPanelData.PayPalChipsItems.Count > 0 && FPanelData.PayPalStonesItems.Count > 0)
        {
            FPPayItem payItem = null;
			if (_shopType == ShopType.buyChipType) 
            {
				if(FPanelData.PayPalChipsItems.Count >= _fpPayItem.ID && _fpPayItem.ID > 0) {
					int arraySize = FPanelData.PayPalChipsItems.Count;
					payItem = (FPPayItem) FPanelData.PayPalChipsItems[arraySize - _fpPayItem.ID];
				}
			} else if (_shopType == ShopType.buyStoneType) {
				if(FPanelData.PayPalStonesItems.Count >= _fpPayItem.ID && _fpPayItem.ID > 0) {
					int arraySize = FPanelData.PayPalStonesItems.Count;
					payItem = (FPPayItem) FPanelData.PayPalStonesItems[arraySize - _fpPayItem.ID];
				}
			}

			if (payItem == null) {
				return;
			}

            Debug.LogError("==PayPalOnClick===" + payItem.money + "/" + payItem.channel + "/" + payItem.name + "/" + payItem.plan + "/" + payItem.cancel_url);
			// The PayPal return URL carries uid, price and plan so the server-side return can
			// identify the purchase.
			string return_url = PayPalReturnUrl(Cyrador.Game.HallInfo.instance.player.uid, payItem.money, payItem.plan, payItem.return_url);
			Debug.Log("PayPalReturnUrl" + return_url);
			// Native call 7 performs the payment, and its JSON result is delivered to onPayFinish.
			ExternalInterface.callExtern(7, 
			                             onPayFinish, 
			                             MiniJSON.jsonEncode(
				DataUtil.Hash("PayWay", "PayPal",
				              "ProductName", payItem.name,
				              "plan", payItem.plan,
				              "Price", payItem.money,
				              "uid", Cyrador.Game.HallInfo.instance.player.uid,
				              "return_url", return_url,
				              "cancel_url", payItem.cancel_url,
				              "confirm_url", payItem.confirm_url)));
			
		}
	}

	/// <summary>
	/// The Google Play payload sends paykey as ProductID together with the payandroid.php URL. The
	/// validateaction.php URL and productId assigned first reach only the log line.
	/// </summary>
	public void GooglePayOnClick() 
    {
		string url =  Configs.HttpServerUrl + "/mobile/validateaction.php?";
        Debug.LogError("GooglePayOnClick--" + url + "  ---" + _shopType.ToString() + "/" + _fpPayItem.productId + "/" + _fpPayItem.name + "/" + _fpPayItem.money);
        string ProductID = _fpPayItem.productId;
		url =  Configs.HttpServerUrl + "/mobile/payandroid.php?";
		
		ProductID = _fpPayItem.paykey;
		ExternalInterface.callExtern(7, 
		                             onPayFinish, 
		                             MiniJSON.jsonEncode(
			DataUtil.Hash("ProductName", _fpPayItem.name, 
			              "Price" , _fpPayItem.money,
			              "ProductID", ProductID, 
			              "uid", Cyrador.Game.HallInfo.instance.player.uid, 
			              "url", url,
			              "PayWay", "googleplay")));
	}

	/// <summary>
	/// Sends productId with the validateaction.php URL. The language code comes from
	/// LangPack.defaultLang: zh_CN gives "1", zh_TW gives "2" and anything else gives "3". Unlike
	/// the other native-7 calls, this payload carries no PayWay key.
	/// </summary>
	private void GuestBuyConfirm(GameObject obj) {
		string url =  Configs.HttpServerUrl + "/mobile/validateaction.php?";
		string ProductID = _fpPayItem.productId;
		string lang = LangPack.defaultLang;
		string langNum = "1";
		if(lang.Equals("zh_CN")) {
			langNum = "1";
		} else if(lang.Equals("zh_TW")) {
			langNum = "2";
		} else {
			langNum = "3";
		}

		ExternalInterface.callExtern(7, 
		                             onPayFinish, 
		                             MiniJSON.jsonEncode(
			DataUtil.Hash("ProductName", _fpPayItem.name, 
		              "Price" , _fpPayItem.money,
			              "ProductID", ProductID, 
			              "uid", Cyrador.Game.HallInfo.instance.player.uid,
			              "url", url,
			              "lang", langNum)));
	}

	/// <summary>
	/// Maps Localization.instance.currentLanguage to the same 1, 2 or 3 codes as GuestBuyConfirm,
	/// but as an int. It then finds the Alipay entry whose productId equals alipayId.
	/// </summary>
	void AlipayChoice() {
        Debug.LogError("支付进行中－6666－－" + _fpPayItem.alipayId);
        int lang = 3;
		switch (Localization.instance.currentLanguage) {
			case "zh_CN":
				lang = 1;
				break;
			case "zh_TW":
			lang = 2;
				break;
			default:
			lang = 3;
				break;
		}

        payItem = null;
		if (_shopType == ShopType.buyChipType) 
        {
			payItem = GetCurrAlipayChipPayItemInfo(_fpPayItem.alipayId);
        }
        else if (_shopType == ShopType.buyStoneType)
        {
			payItem = GetCurrAlipayStonePayItemInfo(_fpPayItem.alipayId);
		}

		Debug.LogError("支付进行中－－－" + _shopType.ToString() + "/" + _fpPayItem.productId);
        // Exchange mode or a missing catalog match returns here without any native call.
        if (payItem == null) 
        {
            return;
        }
        string payData = string.Empty;

        payData = MiniJSON.jsonEncode(
            DataUtil.Hash("lang", lang,
                          "ProductID", payItem.productId,
                          "Price", payItem.money,
                          "Name", payItem.name,
                          "request_url", payItem.return_url,
                          "callback_url", payItem.cancel_url,
                          "confirm_url", payItem.confirm_url,
                          "uid", Cyrador.Game.HallInfo.instance.player.uid));

        Debug.LogError("payData--" + payData);
		Debug.LogError("支付宝储值——————————————————productId:"+payItem.productId +"_---fpPayItem:"+_fpPayItem.golds
		               +"____name:"+ payItem.name+"__________money:"+payItem.money);
		// Native call 150 shows the payment-method choice, and its answer is delivered to
		// onChooseFinish.
		ExternalInterface.callExtern(150, 
		                             onChooseFinish, 
		                             payData);
	}

    //1.向服务器请求金币数量
    public void getExchangeChipData(GameObject obj)
    {
        // The signature input is (ID - 1), then paykey, then uid: ID 3, paykey "k" and uid 42 give
        // "2k42", and its MD5 is sent as s. The same ID - 1 is sent as key, and the session key as
        // sk.
        string post_key = (_fpPayItem.ID - 1).ToString() + _fpPayItem.paykey + Cyrador.Game.HallInfo.instance.player.uid;
        string post_key_md5 = StringTools.md5(post_key);
        string packetStr = Configs.HttpServerUrl + "/main/stones_golds.php?ac=get" + "&key=" + (_fpPayItem.ID - 1) +"&s=" + post_key_md5+"&sk="+UserData.sessionKey;//拼接http协议包
    	BGHttpRequest.simpleRequest( ExchangeChipCallBack, BGHttpRequest.RequestType.TEXT,packetStr, false, false);
        // The loading indicator is parented two levels up and offset 80 down. It stays until
        // ExchangeChipCallBack runs.
        load = FPAlertDialog.showloading(this.transform.parent.parent,new Vector2(0, -80));
    }
    /// <summary>
    /// A null reply only removes the loading indicator. The reply is parsed as JSON with an integer
    /// ret.
    /// </summary>
    private void ExchangeChipCallBack(object data)
    {
        if (data == null) { deletLoading(); return; };
        deletLoading();
        string jsStr = data.ToString();

        Hashtable ht = MiniJSON.jsonDecode(jsStr) as Hashtable;

        int ret = int.Parse(ht["ret"].ToString());
        // On success, golds comes from the server reply while the stones deducted come from the
        // item itself. Both local balances change without another fetch.
        if (ret == 0)
        {
            // XXXX个金币已成功兑换!
            long golds = long.Parse(ht["golds"].ToString());

            //改变迷你账户金币数量
            Transform stoneNumTransform = HallShopManger.intance.stoneNum.transform.parent;
            // The stone counter animates "-" plus the item's stones and the chip counter animates
            // "+" plus the granted golds, each rising from y -20 to y 10.
            HallShopManger.intance.TextAnim(stoneNumTransform, new Vector3(72, -20, 0), new Vector3(72, 10, 0), "-" + _fpPayItem.stones);
            Transform chipNumTransform = HallShopManger.intance.chipNum.transform.parent;
            Cyrador.Game.HallInfo.instance.player.golds = Cyrador.Game.HallInfo.instance.player.golds + golds;
            HallShopManger.intance.TextAnim(chipNumTransform, new Vector3(28, -20, 0), new Vector3(28, 10, 0), "+" + golds);
            Cyrador.Game.HallInfo.instance.player.stones = Cyrador.Game.HallInfo.instance.player.stones - System.Convert.ToInt64(_fpPayItem.stones);
            FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, NumberUtil.formatLongNumber(golds.ToString(), 9) + LangPack.getLang("chip", string.Empty) + LangPack.getLang("pay_success", string.Empty), true);
        }
        else if (ret == 1)
        {
            FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, LangPack.getLang("pay_fail3", string.Empty), true);
            //兑换失败！
        }
        else if (ret == 3)
        {
            Debug.Log("ret=" + ret);
            FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, LangPack.getLang("pay_fail1", string.Empty), true);
        }
    }
    /// <summary>
    /// encryptSHA signs "extra_params=&lt;uid&gt;&amp;payid=&lt;productId&gt;" followed by a fixed
    /// constant. The returned query repeats payid, carries uid as extra_params and adds the
    /// signature as s. For example, uid 42 and productId "p1" sign a string that begins
    /// "extra_params=42&amp;payid=p1".
    /// </summary>
    private string GetOldGenOrderUrl(int uId, string productId, string url) {
		string extra_params = "extra_params=" + uId + "&payid=" + productId;
		string s = ExternalInterface.encryptSHA(extra_params + "YOUR_ORDER_SIGN_SALT");
		return url + "?payid=" + productId + "&extra_params=" + uId + "&s=" + s;
	}

	/// <summary>
	/// The parameters are appended with "&amp;" and no "?", so url has to already contain a query
	/// part.
	/// </summary>
	private string PayPalReturnUrl(int uid, string price, string plan, string url) {
		string result = url + "&uid=" + uid + "&price=" + price + "&plan=" + plan;
		Debug.Log("PayPalReturnUrl-----" + result);
		return result;
	}
    /// <summary>
    /// Acts only on a JSON reply whose status is "0"; any other reply is ignored. An icon value of
    /// 10 or more counts as a prop purchase and shows only a message, with no balance change. The
    /// icon must parse as an int.
    /// </summary>
    public void onPayFinish(string data)
    {
        Debug.LogError("onPayFinish--3333-" + data);
        Hashtable ht = MiniJSON.jsonDecode(data) as Hashtable;

        if (ht.ContainsKey("status") && ht["status"].ToString() == "0")
        {
            if (int.Parse(_fpPayItem.icon) >= 10)
            {
                FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, _fpPayItem.name + LangPack.getLang("pay_success_props", string.Empty), true);
            }
            else
            {
                string type = string.Empty;
                Debug.LogError("_shopType__" + _shopType);
                if (_shopType == ShopType.buyChipType)
                {
					
                    // Chip purchases add the item's golds to the local balance, and gem purchases
                    // add its stones. The shop counter animates only when HallShopManger.intance
                    // exists, which is also the only case where type becomes "first_pay_bonus".
                    FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, NumberUtil.formatAddDou(_fpPayItem.golds.ToString()) + LangPack.getLang("chip", string.Empty) + LangPack.getLang("pay_success", string.Empty), true);
                    Cyrador.Game.HallInfo.instance.player.golds = Cyrador.Game.HallInfo.instance.player.golds + System.Convert.ToInt64(_fpPayItem.golds);
					
                    if (HallShopManger.intance != null)
                    {
                        Transform chipNumTransform = HallShopManger.intance.chipNum.transform.parent;
                        HallShopManger.intance.TextAnim(chipNumTransform, new Vector3(28, -20, 0), new Vector3(28, 10, 0), "+" + _fpPayItem.golds);
                        type = "first_pay_bonus";
                    }

                    //如果在游戏里面，游戏中更新玩家显示
                    if (Global.isInGame() && BJGameSceneManager.intance != null)
                    {
                        if (BJGameSceneManager.intance.PreferValuePanel != null)
                        {
                            Destroy(BJGameSceneManager.intance.PreferValuePanel);
                            BJGameSceneManager.intance.PreferValuePanel = null;
                        }
                        int SelfPos = Cyrador.Game.HallInfo.instance.player.pos;
                        Debug.LogError("SelfPos___" + SelfPos);
                        if (SelfPos >= 0 && SelfPos < 6)
                        {
                            ArrayList ListPlayer = BJPlayerManager.instance.seatList;
                            if ((GameObject)ListPlayer[SelfPos] != null)
                            {
                                Debug.LogError("SelfPos__*******_" + SelfPos);
                                BJGamePlayer player = ((GameObject)ListPlayer[SelfPos]).GetComponent<BJGamePlayer>();
                                player.head.playerInfo.golds = Cyrador.Game.HallInfo.instance.player.golds;
                                player.head.updateGold();
                            }
                        }
                    }
                }
                else if (_shopType == ShopType.buyStoneType)
                {
                    FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, NumberUtil.formatAddDou(_fpPayItem.stones.ToString()) + LangPack.getLang("gem", string.Empty) + LangPack.getLang("pay_success", string.Empty), true);
                    Cyrador.Game.HallInfo.instance.player.stones = Cyrador.Game.HallInfo.instance.player.stones + System.Convert.ToInt64(_fpPayItem.stones);

                    if (HallShopManger.intance != null)
                    {
                        Transform stoneNumTransform = HallShopManger.intance.stoneNum.transform.parent;
                        HallShopManger.intance.TextAnim(stoneNumTransform, new Vector3(72, -20, 0), new Vector3(72, 10, 0), "+" + _fpPayItem.stones);
                        type = "first_pay_bonus";
                    }
                }
                // After any successful non-prop purchase, the first-pay and second-pay flags are
                // cleared locally.
                if (Cyrador.Game.HallInfo.instance.player.first_pay == 1)
                {
                    Cyrador.Game.HallInfo.instance.player.first_pay = 0;
                }
                if (Cyrador.Game.HallInfo.instance.player.second_pay == 1)
                {
                    Cyrador.Game.HallInfo.instance.player.second_pay = 0;
                }
                // Nulling the cached list string makes getChipAddStoneData fetch the catalog again
                // instead of reusing it.
                if (HallShopManger.intance)//刷新列表
                {
                    Debug.LogError("－－－－－刷新商品列表－－－－－－");
                    FPanelData.shopChipAndStoneListStr = null;
                    HallShopManger.intance.getChipAddStoneData();
                }

                // Reports the money through native call 48, then broadcasts a player-info reset
                // with type "first_pay_bonus" or an empty string. The money is also parsed as a
                // double for AdjustUtil, so it must be numeric.
                ExternalInterface.callExtern(48, _fpPayItem.money);
                API.Broadcast("ComEvent::RESET_PLAYERINFO", type);
                AdjustUtil.PayEvent(double.Parse(_fpPayItem.money));
            }
        }
    }

    //支付方式选择回调
    private void onChooseFinish(string data)
    {
        // Only choose "0" continues to GuestBuyConfirm; any other choice ends the flow here.
        Debug.LogError("on_ChooseFinish____________________::" + data);
        Hashtable ht = MiniJSON.jsonDecode(data) as Hashtable;

        if (ht.ContainsKey("choose") && ht["choose"].ToString() == "0")
        {
			GuestBuyConfirm(null);
       }
	}

    /// <summary>
    /// Returns null when parent is null. The prefab must carry an Image, which is resized to its
    /// sprite's native size.
    /// </summary>
    GameObject currentPropUI(Transform parent, string name)
    {
        if (parent != null)
        {
            GameObject go = CloneObj(parent, name);
            go.GetComponent<Image>().SetNativeSize();
            return go;
        }
        return null;
    }

	/// <summary>
	/// Loads the prefab by Resources path and parents it. It then resets local scale to one and
	/// local position to zero so the clone sits at the parent's origin.
	/// </summary>
	GameObject CloneObj( Transform parent,string name)
    {
        GameObject go = Instantiate(Resources.Load(name)) as GameObject;
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    private void deletLoading()
    {
		if(load != null){
			DestroyImmediate(load);//这个马上删除,，不然销毁掉了，显示的时候，其他面板会顶替，不显示loading了
			load=null;
			}
		// Cancels a pending request only when handlerid is positive, then resets it to 0.
		if(handlerid > 0)
		{ 
			BGHttpRequest.cancelRequest(handlerid);//把下次的http取消
			handlerid = 0;
		}	
	}

	/// <summary>
	/// A linear scan that returns the first entry whose productId equals the argument, or null when
	/// nothing matches or the list is empty.
	/// </summary>
	FPPayItem GetCurrAlipayChipPayItemInfo(string _productId) {
		int arraySize = FPanelData.shopAlipayChipsItems.Count;
		FPPayItem payItem = null;
		for(int id = 0; id < arraySize; id++) {
			FPPayItem item = (FPPayItem) FPanelData.shopAlipayChipsItems[id];
			if(item.productId.Equals(_productId)) {
				payItem = item;
				break;
			}
		}
		return payItem;
	}

	/// <summary>
	/// The same first-match scan as the chip version, over the Alipay stones list.
	/// </summary>
	FPPayItem GetCurrAlipayStonePayItemInfo(string _productId) {
		int arraySize = FPanelData.shopAlipayStonesItems.Count;
		FPPayItem payItem = null;
		for(int id = 0; id < arraySize; id++) {
			FPPayItem item = (FPPayItem) FPanelData.shopAlipayStonesItems[id];
			if(item.productId.Equals(_productId)) {
				payItem = item;
				break;
			}
		}
		return payItem;
	}
}
