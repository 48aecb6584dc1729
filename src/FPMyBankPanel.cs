/*
 * Drives the bank panel: withdraws or deposits the amount typed in its inputs by sending HTTP
 * requests tagged 1 or 2, and dealMsg handles both replies the same way. A successful reply
 * updates the bank and game balances, copies the game balance into the hall player, reloads user
 * info and clears both inputs. The two balance properties are also set from outside, and only
 * setting myGameGolds refreshes the labels, so myBankGolds must be set first.
 */
using UnityEngine;
using System.Collections;

public class FPMyBankPanel : MonoBehaviour , BGIRequestResult {

    private const int ReqGetGoldsTag = 1;
    private const int ReqStoreGoldsTag = 2;

    private string _myBankGolds = string.Empty;
    private string _myGameGolds = string.Empty;

    public GameObject InputGetOut;
    public GameObject InputStore;
    public GameObject LabelBankGolds;
    public GameObject LabelGameGolds;

    #region BGIRequestResult implementation
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        Debug.Log(responeStr + "ReqGetGoldsTag=" + requestTag);
        if (requestTag == ReqGetGoldsTag)
        {
            dealMsg(responeStr, requestTag);
        }
        if (requestTag == ReqStoreGoldsTag)
        {
            dealMsg(responeStr, requestTag);
           
        }       
    }

    /// <summary>
    /// Only a failed withdrawal is logged; a failed deposit is ignored.
    /// </summary>
    void BGIRequestResult.requestFail(int requestTag)
    {
        if (requestTag == ReqGetGoldsTag)
        {
            Debuger.log("FPMyBankBtDriver get content  fail!");
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
    }
    #endregion

    /// <summary>
    /// Stores the value without touching the labels; they show it on the next myGameGolds
    /// assignment.
    /// </summary>
    public string myBankGolds {
        get {
            return _myBankGolds;
        }
        set {
            _myBankGolds = value;
        }
    }

    public string myGameGolds {
        get {
            return _myGameGolds;
        }
        set {
            _myGameGolds = value;
            if (LabelBankGolds == null)
                Debug.LogWarning("LabelBankGolds is null!");
            LabelBankGolds.GetComponent<UILabel>().text = _myBankGolds;
            LabelGameGolds.GetComponent<UILabel>().text = _myGameGolds;
        }
    }

    public void getOutGolds () {
        string strGet = InputGetOut.GetComponent<UIInput>().text;
        // Empty input sends nothing; FPComTools.IsNumber gates the rest, and the raw text goes
        // into the amount parameter unchanged.
        if (strGet != string.Empty) {
            if(FPComTools.IsNumber(strGet))
            {
                string url = Configs.HttpServerUrl + "/main/bank.php?" + "ac=get" + "&sessionKey=" + UserData.sessionKey + "&amount=" + strGet;
                // The logged URL omits the sessionKey parameter.
                print("Guest Http Login URL:" + Configs.HttpServerUrl + "/main/bank.php?" + "ac=get" + "&amount=" + strGet);
                BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqGetGoldsTag, 20.0f, false, false);
            }            
        }
    }

    public void storeGolds()
    {
        string strStore = InputStore.GetComponent<UIInput>().text;
        // Unlike withdrawal, a deposit of exactly "0" is also rejected before the number check.
        if ((strStore != string.Empty) && (strStore != "0"))
        {
            if(FPComTools.IsNumber(strStore))
            {
                string url = Configs.HttpServerUrl + "/main/bank.php?" + "ac=save" + "&sessionKey=" + UserData.sessionKey + "&amount=" + strStore;
                print("Guest Http Login URL:" + Configs.HttpServerUrl + "/main/bank.php?" + "ac=save" + "&amount=" + strStore);
                BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqStoreGoldsTag, 20.0f, false, false);
            }         
        }
    }

    private void dealMsg (string responeStr, int requestTag) {
        // A null or empty reply is ignored, leaving balances and inputs as they were.
        if ((responeStr == null) || (responeStr == string.Empty))
            return;
        Debug.Log(responeStr);
        Hashtable obj = (Hashtable)MiniJSON.jsonDecode(responeStr);
        // ret starts at 1 so a reply without ret counts as failure.
        int ret = 1;
        if (obj.ContainsKey("ret"))
        {
            ret = int.Parse(obj["ret"].ToString());
        }

        string msg = string.Empty;
        if (obj.ContainsKey("msg"))
        {
            msg = obj["msg"].ToString();
        }

        Debug.Log("ret=" + ret + "msg=" + msg);
        if (ret == 0)//0 成功
        {
            if (obj.ContainsKey("bank"))
            {
                myBankGolds = obj["bank"].ToString();
            }

            if (obj.ContainsKey("golds"))
            {
                myGameGolds = obj["golds"].ToString();
            }          

            msg = "Success\n" + "Now Bank: " + myBankGolds + "\nNow Game: " + myGameGolds;
            // long.Parse needs myGameGolds to hold digits; without a golds key it still holds the
            // earlier value, so a reply with only bank=500 keeps the old game balance.
            Cyrador.Game.HallInfo.instance.player.golds = long.Parse(myGameGolds);
            Global.reloadUserInfo();
                        
            // Inputs are cleared only on success, so a failed request leaves the typed amount in
            // place for another try.
            InputStore.GetComponent<UIInput>().text = string.Empty;
            InputGetOut.GetComponent<UIInput>().text = string.Empty;
            
        }

    }

    private void getFriendList()
    {
        string url = Configs.HttpServerUrl + "/main/friendlist.php?" + "rand=" + FPDateUtils.getTimeStamp(System.DateTime.Now) + "&sessionKey=" + UserData.sessionKey;
        string base_url = string.Empty;
        // Looks up by username when one is set, otherwise by uid.
        if (Cyrador.Game.HallInfo.instance.player.username != null)
        {
            base_url = Configs.UserInfo + "?type=username" + "&username=" + Cyrador.Game.HallInfo.instance.player.username;
        }
        else
        {
            base_url = Configs.UserInfo + "?type=uid" + "&uid=" + Cyrador.Game.HallInfo.instance.player.uid;
        }


        print("Guest Http Login URL:" + base_url);
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, base_url, ReqStoreGoldsTag, 20.0f, false, false);
    }
}
