/*
 * Backs the personal-info panel. Awake records an "open" stat point and sends a text HTTP request
 * for the user's props, built from the server URL, the device login model and the session key. A
 * successful reply with that tag is passed to FPBuyManager.analyzeMyToolsList. Setting infoType
 * checks the matching tab under checkTabs, and OnDestroy records a "close" stat point.
 */
using UnityEngine;

public class FPStartPerInfo : MonoBehaviour, BGIRequestResult
{
	private const int FPMyToolsREQTag = 1;
	
	public GameObject checkTabs;
	
	public enum FPanelInfoType
	{
		BaseInfo,PersonBank,MyTools,none
	}
	
	/// <summary>
	/// Setting infoType is what selects a tab, and the default is none.
	/// </summary>
	private FPanelInfoType _infoType = FPanelInfoType.none;	

	
	#region BGIRequestResult	
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
	{
		print(responeStr);
		Debug.Log(responeStr);
		if (requestTag == FPMyToolsREQTag) {
			FPBuyManager.analyzeMyToolsList(responeStr);
		}
	}
	void BGIRequestResult.requestFail(int requestTag)
	{
		if(requestTag == FPMyToolsREQTag){
			Debuger.log("FPMyToolsREQTag REQ  fail!");
		}
	}
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{
	}
	#endregion

	public FPanelInfoType infoType {
		get{
			return _infoType;
		}
		set{
			_infoType = value;
			switch(_infoType){
			case FPanelInfoType.BaseInfo:
				// checkTabs must be assigned and hold a child with this name, or the lookup fails
				// with a null reference.
				checkTabs.transform.FindChild("BaseInfoBt").GetComponent<UICheckbox>().isChecked = true;
				break;
			case FPanelInfoType.PersonBank:
				checkTabs.transform.FindChild("MyBankBt").GetComponent<UICheckbox>().isChecked = true;
				break;
			case FPanelInfoType.MyTools:
				checkTabs.transform.FindChild("MyTools").GetComponent<UICheckbox>().isChecked = true;
				break;
			// none falls back to the base-info tab, the same as BaseInfo.
			case FPanelInfoType.none:
				checkTabs.transform.FindChild("BaseInfoBt").GetComponent<UICheckbox>().isChecked = true;
				break;
			}
		}
	}

	void OnDestroy () {
	
		CyradorStat.setPoint("PersonalInfo", "close", "游戏操作");
	}

	void Awake () {
	
		CyradorStat.setPoint("PersonalInfo", "open", "游戏操作");
	
		//INIT MyTools
		string FPMyToolsREQ = Configs.HttpServerUrl +"/mobile/shop.php?ac=myprops&device="+ BGTools.GetDeviceLoginModel () + "&sk="+UserData.sessionKey;
		print(FPMyToolsREQ);
		BGHttpRequest.newRequest (this,BGHttpRequest.RequestType.TEXT,FPMyToolsREQ , FPMyToolsREQTag, 20f, false, false);	
	}
}
