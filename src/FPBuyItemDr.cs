/*
 * Fills one shop item card and starts its purchase. Assigning fpPayItem or workCardItem writes the
 * labels, price text, currency sprites and icon. buyType must be set first, because the setters
 * and getTypeName read only the item that matches it. A click on the buy button sends an item with
 * payway "1" to the payment bridge, and the bridge answers through onPayFinish. buyGoods sends a
 * server purchase that returns under tag 1 to analyzeData, which records the bought card and
 * deducts its cost from the player.
 */
using UnityEngine;
using System.Collections;
using VoBaSwf;

public class FPBuyItemDr : MonoBehaviour,BGIRequestResult
{
	public enum BuyType
	{
		chip,
		workCard,
		none
	}
	
	/// <summary>
	/// Tag sent with the buyGoods request; the two request callbacks act only on this value.
	/// </summary>
	private const int FPBuyWorkCardTag = 1;
	
	public BuyType buyType = BuyType.none;
	
	public GameObject Card_Icon;
	public GameObject Card_info;
	public GameObject Card_name;
	public GameObject Card_pricenew;
	public GameObject Card_priceold;

	public GameObject NewCurrency;
	public GameObject OldCurrency;

	private string[] FPanels = new string[]{"FPanel_Paycard_white","FPanel_Paycard_blue","FPanel_Paycard_green",
										"FPanel_Paycard_yellow","FPanel_Paycard_red","FPanel_Paycard_orange",
										"FPanel_Paycard_violet","FPanel_expressions_pkg","FPanel_expressions_pkgmac"};

	
	FPPayItem _fpPayItem;
	FPWorkCardItem _workCardItem;
	
	public void requestSuccessed (string responeStr, int requestTag)
	{
		Debug.Log (responeStr);
		if(requestTag == FPBuyWorkCardTag)
		{
			analyzeData(responeStr);
		}
	}
	
	public void requestFail (int requestTag)
	{
		if(requestTag == FPBuyWorkCardTag)
		{
			Debuger.log("FPBuyWorkCardTag REQ  fail!");
		}
	}
	
	public void requestSuccessedTexture(Texture texure,int requestTag)
	{
		
	}
	
	public FPPayItem fpPayItem
	{
		get {return _fpPayItem;}
		
		set
		{
			_fpPayItem = value;
					
			Card_info.GetComponent<UILabel>().Text = _fpPayItem.purpose;
			Card_name.GetComponent<UILabel>().Text = _fpPayItem.name;
				
			// Price text is written only when buyType is chip; otherwise the price labels keep
			// whatever they held.
			if(buyType == BuyType.chip)
			{
				string currencySymbol = string.Empty;
				UILabel pOldPrice=Card_priceold.GetComponent<UILabel>();
				// With payway "1", both currency icons are destroyed and each price is shown as
				// symbol plus amount, for example symbol "$" and money "4.99" give "$4.99".
				if (_fpPayItem.payway == "1")
				{
					currencySymbol=_fpPayItem.symbol;
					Destroy(NewCurrency);
					Destroy(OldCurrency);
					Card_pricenew.GetComponent<UILabel>().Text=currencySymbol+_fpPayItem.money+string.Empty;	
					pOldPrice.Text=currencySymbol+_fpPayItem.omoney+string.Empty;	
				}
				else
				{
					currencySymbol = "$";
					Destroy(NewCurrency);
					Destroy(OldCurrency);
				}
			}
			
			UIFilledSprite atlas = Card_Icon.GetComponent<UIFilledSprite>();
			atlas.atlas = atlas.atlas;
			getTypeName(atlas);
			atlas.MakePixelPerfect();
		}
	}
	
	public FPWorkCardItem workCardItem
	{
		
		get {return _workCardItem;}
		
		set
		{
			_workCardItem = value;

			Card_info.GetComponent<UILabel>().Text = _workCardItem.purpose;
			Card_name.GetComponent<UILabel>().Text = _workCardItem.name;
			
			if(buyType == BuyType.workCard)
			{
				string currencySymbol = string.Empty;
				
				
				UILabel pOldPrice=Card_priceold.GetComponent<UILabel>();
				if (_workCardItem.payway == "1")
				{
					
					currencySymbol = _workCardItem.symbol;

					Destroy(NewCurrency);
					Destroy(OldCurrency);
					
					Card_pricenew.GetComponent<UILabel>().Text=currencySymbol+_workCardItem.money+string.Empty;	
					pOldPrice.Text=currencySymbol+_workCardItem.omoney+string.Empty;
				}
				else if (_workCardItem.pchips != "0")
				{
					Card_pricenew.GetComponent<UILabel>().Text = _workCardItem.pchips + string.Empty;	
					pOldPrice.Text = _workCardItem.porichips + string.Empty;
					
					
					UIFilledSprite chipSprite = NewCurrency.GetComponent<UIFilledSprite>();
					UIFilledSprite orichipSprite = OldCurrency.GetComponent<UIFilledSprite>();

					changeSprite(chipSprite,chipSprite.atlas,"FPanel_chip0");
					changeSprite(orichipSprite,orichipSprite.atlas,"FPanel_chip0");
				}
				else if (_workCardItem.pstones != "0")
				{
					Card_pricenew.GetComponent<UILabel>().Text = _workCardItem.pstones + string.Empty;	
					pOldPrice.Text = _workCardItem.poristones + string.Empty;

					
					
					UIFilledSprite chipSprite = NewCurrency.GetComponent<UIFilledSprite>();
					UIFilledSprite orichipSprite = OldCurrency.GetComponent<UIFilledSprite>();
					
					changeSprite(chipSprite,chipSprite.atlas,"FPanel_stone");
					changeSprite(orichipSprite,orichipSprite.atlas,"FPanel_stone");
				}
			}
			
			UIFilledSprite atlas = Card_Icon.GetComponent<UIFilledSprite>();
			atlas.atlas = atlas.atlas;
			getTypeName(atlas);
			atlas.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Picks the icon sprite from the numeric icon code of the item that matches buyType; int.Parse
	/// throws on a code that is not a number. Codes 0–5 become "FPanel_chip" plus the code. Codes
	/// 7–9, 17–19 and 22 clear the sprite. Codes 10–16 and 20–21 index FPanels, so code 12 gives
	/// FPanels[2] and code 21 gives FPanels[8]. Code 6 and any other value leave the sprite as it
	/// was.
	/// </summary>
	private void getTypeName(UIFilledSprite icon)
	{
		int index = 0;
		
		if(buyType == BuyType.chip)
		{
			index = int.Parse(_fpPayItem.icon);
		}
		else if(buyType == BuyType.workCard)
		{
			index = int.Parse(_workCardItem.icon);
		}
		else
		{
			return;	
		}
		
		if(index >= 0 && index <= 5)
		{
			icon.spriteName = "FPanel_chip"+index;
		}
		else if((index >= 7 && index <= 9) || (index >= 17 && index <= 19) || index == 22)
		{
			icon.spriteName = string.Empty;
		}
		else if(index >= 10 && index <= 16)
		{
			icon.spriteName = FPanels[index - 10];

		}
		else if(index >= 20 && index <= 21)
		{
			icon.spriteName = FPanels[index - 13];

		}
	}	
	
	public void buyButtonOnClick()
	{			
		// The confirmation check runs on every click. An item with payway "1" goes to
		// GuestBuyConfirm unless the player is a guest and the check returned true; other payways
		// do nothing here.
		bool confirmed = BankButton.CheckConfirm();
		if(buyType == BuyType.chip)
		{
			if (_fpPayItem.payway == "1")
			{
				if(!(UserData.loginType == UserData.LoginType.GUEST
					&& confirmed))
				{
					GuestBuyConfirm();
				}
			}
			
		}
		else if(buyType == BuyType.workCard)
		{
			if (_workCardItem.payway == "1")
			{
				if(!(UserData.loginType == UserData.LoginType.GUEST
					&& confirmed))
				{
					GuestBuyConfirm();
				}
			}			
		}
	}	
	
	/// <summary>
	/// The data must decode to a JSON object, and only status "0" counts as success. Icon codes
	/// below 10 then trigger a reload of the user info.
	/// </summary>
	public void onPayFinish(string data)
	{					
		Hashtable root = MiniJSON.jsonDecode(data) as Hashtable;
		if(root.ContainsKey("status") && root["status"].ToString() == "0")
		{
			if(buyType == BuyType.chip)
			{
				if(int.Parse(_fpPayItem.icon) < 10)
				{
					Global.reloadUserInfo();
				}
			}
			else if(buyType == BuyType.workCard)
			{						
				if(int.Parse(_workCardItem.icon) < 10)
				{
					Global.reloadUserInfo();
				}
				// Walks five parents up from this card and looks for the FPBuyManager below that
				// ancestor, so the card must sit at that depth in the shop's hierarchy.
				transform.parent.parent.parent.parent.parent.GetComponentInChildren<FPBuyManager>().requestMyTools();
			}
		}
	}
	
	public void changeSprite(UIFilledSprite spr,UIAtlas atlas,string spriteName )
	{	
		spr.atlas = atlas;
		spr.spriteName = spriteName;
	}
	
	/// <summary>
	/// Packs the product name, price, product id, player uid and order URL into one JSON object and
	/// hands it to the payment bridge, with onPayFinish as the callback. The else branch covers any
	/// buyType other than chip.
	/// </summary>
	private void GuestBuyConfirm()
	{
		string orderUrl = Configs.HttpServerUrl + "/mobile/payandroid.php?";
		
		if(buyType == BuyType.chip)
		{
			ExternalInterface.callExtern(ExternalInterfaceCallType.PAY_INNER_EXCDRO, 
			                             new ExternalInterfaceCallback(this.onPayFinish), 
			                             MiniJSON.jsonEncode(DataUtil.Hash(
			"ProductName",_fpPayItem.name,"Price",_fpPayItem.money,"ProductID",_fpPayItem.productId,
			"uid",Cyrador.Game.HallInfo.instance.player.uid,"url",orderUrl)));
			
		}
		else
		{
			ExternalInterface.callExtern(ExternalInterfaceCallType.PAY_INNER_EXCDRO, 
			                             new ExternalInterfaceCallback(this.onPayFinish), 
			                             MiniJSON.jsonEncode(DataUtil.Hash(
			"ProductName",_workCardItem.name,"Price",_workCardItem.money,"ProductID",_workCardItem.productid,
			"uid",Cyrador.Game.HallInfo.instance.player.uid,"url",orderUrl)));
			
		}

	}
		
	/// <summary>
	/// The logged URL stops before "&amp;sk=", so the session key is not printed; only the workCard
	/// type sends a request.
	/// </summary>
	private void buyGoods()
	{
		string Url = string.Empty;
		
		if(buyType == BuyType.workCard)
		{
			Url = Configs.HttpServerUrl+"/mobile/shop.php?ac=buysalary&pid="+_workCardItem.pid+"&device="+
				BGTools.GetDeviceLoginModel()+"&sk="+UserData.sessionKey;
		
			Debug.Log(Url.Substring(0, Url.IndexOf("&sk=")));
			BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,Url,FPBuyWorkCardTag);					
		}
	}	
	
	/// <summary>
	/// A reply with no state field is ignored. On state "0", the current work card gets the
	/// returned upid and deadline and is appended to MyWorkCardList, which is created if it does
	/// not exist. Its today is reset to "0" unless the icon code is 20 or 21. needstones and
	/// needchips are then subtracted from the player, so needchips "500" takes 2000 chips down to
	/// 1500.
	/// </summary>
	private void analyzeData(string responeStr)
	{
		Hashtable rootNode  = MiniJSON.jsonDecode(responeStr) as System.Collections.Hashtable;
		
		string state = rootNode.ContainsKey("state") ? rootNode["state"].ToString() : string.Empty;
		if(state==string.Empty)
			return;
		string stones=rootNode.ContainsKey("needstones")? rootNode["needstones"].ToString() : string.Empty;
		string upid=rootNode.ContainsKey("upid")? rootNode["upid"].ToString() : string.Empty;
		string chips=rootNode.ContainsKey("needchips")? rootNode["needchips"].ToString() : string.Empty;
		string today=rootNode.ContainsKey("deadline")? rootNode["deadline"].ToString() : string.Empty;
		
		if ( state=="0")
		{
			if(FPanelData.MyWorkCardList == null)
			{
				FPanelData.MyWorkCardList = new ArrayList();
			}
			
			FPWorkCardItem fpWorkCardItem = _workCardItem;
			fpWorkCardItem.upid=upid;
			fpWorkCardItem.deaddate=today;
			if( fpWorkCardItem.icon == "20" || fpWorkCardItem.icon == "21"){}
			else 
			{
				fpWorkCardItem.today="0";
			}
			FPanelData.MyWorkCardList.Add(fpWorkCardItem);

			if (stones!=string.Empty)
			{
				Cyrador.Game.HallInfo.instance.player.stones -= int.Parse(stones);
			}
			if (chips!=string.Empty)
			{
				Cyrador.Game.HallInfo.instance.player.chip -= int.Parse(chips);
			}

		}
	}
}
