/*
 * Loads the shop's data when it starts. One request fetches the sale lists under tag 1 and another
 * fetches the player's owned items under tag 2, and requestSuccessed routes each reply by its tag.
 * The sale reply fills FPanelData.PayItems and WorkAndPreItems. The owned reply rebuilds
 * FPanelData.MyWorkCardList, which an item card also adds to after a purchase. requestMyTools is
 * public so that a card can fetch the owned items again after a payment.
 */
using UnityEngine;
using System.Collections;
using VoBaSwf;

public class FPBuyManager : MonoBehaviour,BGIRequestResult
{	
	private const int FPBuyREQTag = 1;
	private const int FPMyToolsREQTag = 2;

	public GameObject checkTabs;

	public void requestSuccessed (string responeStr, int requestTag)
	{
		Debug.Log (responeStr);
		if(requestTag == FPBuyREQTag)
		{
			analyzeBuyList(responeStr);
		}
		else if(requestTag == FPMyToolsREQTag)
		{
			analyzeMyToolsList(responeStr);
		}
	}
	
	/// <summary>
	/// Only a failed tag-1 request is logged; a failed owned-items request passes silently.
	/// </summary>
	public void requestFail (int requestTag)
	{
		if(requestTag == FPBuyREQTag)
		{
			Debuger.log("FPEmail REQ  fail!");
		}
	}
	
	public void requestSuccessedTexture(Texture texure,int requestTag)
	{
		
	}
	
	void OnDestroy()
	{
		CyradorStat.setPoint("BuyPanel","close","游戏操作");
	}
	
	public void Start () 
	{
		CyradorStat.setPoint("BuyPanel","open","游戏操作");

		string Url = Configs.HttpServerUrl+"/mobile/shop.php?ac=list&bundleid="+Configs.bundleid+"&device="+
				BGTools.GetDeviceLoginModel()+"&sk="+UserData.sessionKey;
		
		// The logged URL stops before "&sk=", so the session key stays out of the log.
		print("Guest Http Login URL:" + Url.Substring(0, Url.IndexOf("&sk=")));
		
		BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,Url,FPBuyREQTag,20,false,false);
		requestMyTools();
	}
	
	public void requestMyTools()
	{
		string Url = Configs.HttpServerUrl+"/mobile/shop.php?ac=myprops&bundleid="+Configs.bundleid+"&device="+
				BGTools.GetDeviceLoginModel()+"&sk="+UserData.sessionKey;
		
		BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,Url,FPMyToolsREQTag,20,false,false);
	}
	
	/// <summary>
	/// The "pay" array must be present, or Count throws. The field map is built from the first item
	/// and reused for the rest, and every symbol is set to "$" after copying. The BuyGolds tab is
	/// refreshed before "props" is read, so if "props" is missing the coin list still updates while
	/// WorkAndPreItems keeps its old contents.
	/// </summary>
	private void analyzeBuyList(string str)
	{
		Hashtable rootNode  = MiniJSON.jsonDecode(str) as System.Collections.Hashtable;
		
		ArrayList pay = rootNode["pay"] as ArrayList;
		int count = pay.Count;
		Hashtable fields = null;
		FPanelData.PayItems.Clear();
		for(int i = 0; i < count; i ++)
		{
			FPPayItem dto = new FPPayItem();
			if(null == fields)
			{
				fields = hs.framework.utils.ObjectUtils.getMapList(dto);
			}
			hs.framework.utils.ObjectUtils.copyValues(pay[i],dto,fields);
			Debug.Log(string.Format("{0},{1},{2}",dto.payway,dto.paykey,dto.symbol));
			dto.symbol = "$";
			FPanelData.PayItems.Add(dto);
		}
		
		checkTabs.transform.FindChild("BuyGolds").GetComponent<FPBuyGodsRefresh>().refreshList();
		
		ArrayList work = rootNode["props"] as ArrayList;
		if(null == work)
		{
			Debug.LogWarning("work is null!");
			return;
		}
		
		count = work.Count;
		
		if(null != FPanelData.WorkAndPreItems)
		{
			FPanelData.WorkAndPreItems.Clear();
		}
		else
		{
			FPanelData.WorkAndPreItems = new ArrayList();
		}
		
		fields = null;
		for(int i = 0; i < count; i++)
		{
			FPWorkCardItem fpPayItem = new FPWorkCardItem();
			if(null == fields)
			{
				fields = hs.framework.utils.ObjectUtils.getMapList(fpPayItem);
			}
			
			hs.framework.utils.ObjectUtils.copyValues(work[i],fpPayItem,fields);
			fpPayItem.symbol = "$";
			FPanelData.WorkAndPreItems.Add(fpPayItem);
		}
	}
	
	/// <summary>
	/// Replaces MyWorkCardList with a new list holding the "mycards" entries, then the "smile"
	/// entries; genItem drops null or empty entries. If "smile" is missing, the list keeps only the
	/// cards.
	/// </summary>
	public static void analyzeMyToolsList(string str)
	{		
		 
		Hashtable rootNode  = (Hashtable)MiniJSON.jsonDecode(str);
		if (rootNode == null)
		{
			return;
		}
		
		ArrayList mycards=(ArrayList)rootNode["mycards"];
		if (mycards == null || mycards.ToString()==string.Empty)
		{
			Debug.LogWarning("mycards is null!");
			return;
		}
		
		int count = mycards.Count;
		if(FPanelData.MyWorkCardList != null)
		{
			FPanelData.MyWorkCardList.Clear();
		}
		FPanelData.MyWorkCardList = new ArrayList() ;
		
		for (int i=0;i<count;i++)
		{
			Debug.Log(i+string.Empty);
			FPWorkCardItem fpPayItem=genItem(mycards,i);
			if (fpPayItem!=null)
			{
				FPanelData.MyWorkCardList.Add(fpPayItem);
			} 
		}
		
		
		ArrayList smile=(ArrayList)rootNode["smile"];
		if (smile == null || smile.ToString()==string.Empty)
		{
			Debug.LogWarning("smile is null!");
			return;
		}
		
		count=smile.Count;
		
		for (int i=0;i<count;i++)
		{
			Debug.Log(i+string.Empty);
			FPWorkCardItem fpPayItem=genItem(smile,i);
			if (fpPayItem!=null)
			{
				FPanelData.MyWorkCardList.Add(fpPayItem);
			}
		}
	}
	
	public static FPWorkCardItem genItem(ArrayList mycards,int i)
	{
		if (mycards[i] == null || mycards[i].ToString()==string.Empty)
		{
			return null;
		}
		FPWorkCardItem fpPayItem=new FPWorkCardItem();
		fpPayItem.fromObject(mycards[i]);
		return fpPayItem;
	}
	
	/// <summary>
	/// Scales realMoney by oldMoney/money and rounds the result to a whole number, for example
	/// money "2", oldMoney "3" and realMoney "10" give "15".
	/// </summary>
	public static string genOldMoney(string money,string oldMoney,string realMoney)
	{
		float money_ = float.Parse(money);
		float oldMoney_ = float.Parse(oldMoney);
		float realMoney_ = float.Parse(realMoney);
		
		return (oldMoney_/money_*realMoney_).ToString("0");
	}
}
