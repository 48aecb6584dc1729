/*
 * Fetches the player's bank balance when its tab checkbox is checked and the hall player is marked
 * as a banker, and the reply comes back through the BGIRequestResult callbacks. On ret 0 the
 * reply's bank and golds values are written into the FPMyBankPanel on targetReciever, bank first,
 * because only the golds setter refreshes the panel's labels.
 */
using UnityEngine;
using System;
using System.Collections;

public class FPMyBankBtDriver : MonoBehaviour, BGIRequestResult {

    /// <summary>
    /// Tag 1 marks the balance request so the callbacks can tell its reply apart.
    /// </summary>
    private const int ReqMybankTag = 1;

    public GameObject targetReciever;

	private bool isBanker;
	
	private readonly BetterList<GameObject> alertList = new BetterList<GameObject>();

	#region BGIRequestResult implementation
	void BGIRequestResult.requestSuccessed (string responeStr, int requestTag)
	{
        Debuger.log(responeStr);
		print(responeStr);
		
		if(requestTag == ReqMybankTag)
		{
            Debug.Log(responeStr);
			Hashtable obj = (Hashtable)MiniJSON.jsonDecode(responeStr);
			// int.Parse throws if ret is missing or not an integer.
			int ret = int.Parse(obj["ret"].ToString());
			
			string msg = string.Empty;
			if(obj.ContainsKey("msg"))
			{
				msg =  obj["msg"].ToString();
			}
			
			Debug.Log("ret="+ret+"msg="+msg);
            //ret = 0 调用成功
            if (ret == 0)
            {
                if (obj.ContainsKey("bank"))
                    targetReciever.GetComponent<FPMyBankPanel>().myBankGolds = obj["bank"].ToString();
                
                if (obj.ContainsKey("golds"))
                    targetReciever.GetComponent<FPMyBankPanel>().myGameGolds = obj["golds"].ToString();
            }
		}
	}
	
	void BGIRequestResult.requestFail (int requestTag)
	{
        if (requestTag == ReqMybankTag)
		{
			Debuger.log("FPMyBankBtDriver get content  fail!");
		}
	}
	
	void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag)
	{
	}
	#endregion
	

	
	public void OnActivate()
	{
        if (GetComponent<UICheckbox>().isChecked == true)
		{
            if(checkIsbank())
                requestGolds();
		}
	}

    bool checkIsbank()
    {
        Debug.Log("HallInfo.instance.player.isbank=" + Cyrador.Game.HallInfo.instance.player.isbanker);
        if (Convert.ToInt32(Cyrador.Game.HallInfo.instance.player.isbanker) == 0) //0非银行
        {
            return false;
        }
        return true;
    }
	
	private void backToBaseInfo()
	{
		// Returns to the base info tab by checking the sibling BaseInfoBt checkbox.
		transform.parent.FindChild("BaseInfoBt").GetComponent<UICheckbox>().isChecked = true;
	}

    public void requestGolds()
    {
        string url = Configs.HttpServerUrl + "/main/bank.php?" + "ac=init" + "&sessionKey=" + UserData.sessionKey;
        // The logged URL leaves out the sessionKey parameter.
        string logUrl = Configs.HttpServerUrl + "/main/bank.php?" + "ac=init";
        
        print ("Guest Http Login URL:" + logUrl);

		Debuger.log(logUrl);
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqMybankTag, 20.0f, false, false);        
    }
	
	void OnDestroy  ()
	{
		for(int i = 0, len=alertList.size; i < len; i++)
		{
			MonoBehaviour.DestroyImmediate(alertList[i]);
		}
	}



}
