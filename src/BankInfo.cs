/*
 * Bank panel that moves chips between the player's bank and in-game balance through bank.php.
 * Start requests the balances with tag 1. getOutGolds sends tag 2 and storeGolds sends tag 3, each
 * with the typed amount. Tag 1 replies are parsed inline; other tags go through dealMsg. dealMsg
 * also copies the new game balance into HallInfo, reloads user info and clears both inputs. Both
 * labels are redrawn only in the myGameGolds setter, so the bank value has to be assigned before
 * the game value.
 */
using UnityEngine;
using System.Collections;

public class BankInfo : MonoBehaviour, BGIRequestResult {
    private const int ReqMybankTag = 1;
    private const int GetChipsTag = 2;
    private const int StoreChiipsTag = 3;
    public UILabel Bankchip;
    public UILabel Gamechip;
    public UIInput GetInPut;
    public UIInput StoreInPut;
    private string _myBankGolds;
    private string _myGameGolds;
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {
        Debug.Log(responeStr);
        Debuger.log(responeStr);
        print(responeStr);
        // Here ret is read directly; dealMsg instead treats a missing ret as failure.
        if (requestTag == ReqMybankTag) {
            Debug.Log(responeStr);
            Hashtable ht = (Hashtable)MiniJSON.jsonDecode(responeStr);
            int ret = int.Parse(ht["ret"].ToString());
            string msg = string.Empty;
            if (ht.ContainsKey("msg")) {
                msg = ht["msg"].ToString();
            }
            Debug.Log("ret=" + ret + "msg=" + msg);
            if (ret == 0) {
                if (ht.ContainsKey("bank")) {
                    // Assigned before golds so that the golds setter redraws both labels with
                    // current values.
                    myBankGolds = ht["bank"].ToString();
                }
                if (ht.ContainsKey("golds")) {
                    myGameGolds = ht["golds"].ToString();
                }
            } else {

            }
        } else {
            dealMsg(responeStr, requestTag);
        }
    }

    void BGIRequestResult.requestFail(int requestTag) {
        if (requestTag == ReqMybankTag) {
            Debuger.log("FPMyBankBtDriver get content  fail!");
        } else if (requestTag == GetChipsTag) {
            Debuger.log("Get get content  fail!");
        } else if (requestTag == StoreChiipsTag) {
            Debuger.log("Store get content  fail!");
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag) {
    }

    /// <summary>
    /// Stores the value only; the labels change when myGameGolds is assigned.
    /// </summary>
    public string myBankGolds {
        get { return _myBankGolds; }
        set {
            _myBankGolds = value;
        }
    }

    public string myGameGolds {
        get { return _myGameGolds; }
        set {
            _myGameGolds = value;
            // Both labels are refreshed here, using the bank value already stored.
            Bankchip.text = "[E7C660]" + _myBankGolds + "[-]";
            Gamechip.text = "[E7C660]" + _myGameGolds + "[-]";
        }
    }
    void Start() {
        string url = Configs.HttpServerUrl + "/main/bank.php?ac=init&sessionKey=" + UserData.sessionKey;
        Debug.Log("Guest Http bank URL:" + Configs.HttpServerUrl + "/main/bank.php?ac=init");
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqMybankTag, 20, false, false);
    }
    public void getOutGolds() {
        string amount = GetInPut.text;
        // Empty input or input failing FPComTools.IsNumber sends nothing.
        if (amount != string.Empty) {
            if (FPComTools.IsNumber(amount)) {
                string url = Configs.HttpServerUrl + "/main/bank.php?ac=get&sessionKey=" + UserData.sessionKey +
                    "&amount=" + amount;
                print("Guest Http Login URL:" + Configs.HttpServerUrl + "/main/bank.php?ac=get&amount=" + amount);
                BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, GetChipsTag, 20, false, false);
            } else {

            }

        } else {

        }
    }

    public void storeGolds() {
        string amount = StoreInPut.text;
        // Unlike withdrawal, an amount of exactly "0" is also rejected here.
        if (amount != string.Empty && amount != "0") {
            if (FPComTools.IsNumber(amount)) {
                string url = Configs.HttpServerUrl + "/main/bank.php?ac=save&sessionKey=" + UserData.sessionKey +
                    "&amount=" + amount;
                print("Guest Http Login URL:" + Configs.HttpServerUrl + "/main/bank.php?ac=save&amount=" + amount);
                BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, StoreChiipsTag, 20, false, false);
            } else {

            }
        } else {

        }
    }

    private void dealMsg(string responeStr, int requestTag) {
        if (responeStr == null || responeStr == string.Empty) return;
        Debug.Log(responeStr);
        Hashtable ht = (Hashtable)MiniJSON.jsonDecode(responeStr);
        // Defaults to 1, so a reply without ret follows the failure branch.
        int ret = 1;
        if (ht.ContainsKey("ret")) {
            ret = int.Parse(ht["ret"].ToString());
        }
        string msg = string.Empty;
        if (ht.ContainsKey("msg")) {
            msg = ht["msg"].ToString();
        }
        Debug.Log("ret=" + ret + "msg=" + msg);
        if (ret == 0) {
            if (ht.ContainsKey("bank")) {
                myBankGolds = ht["bank"].ToString();
            }
            if (ht.ContainsKey("golds")) {
                myGameGolds = ht["golds"].ToString();
            }

            // If the reply has no golds, the game balance set earlier is what gets parsed here.
            Cyrador.Game.HallInfo.instance.player.golds = long.Parse(myGameGolds);
            Global.reloadUserInfo();
            GetInPut.text = string.Empty;
            StoreInPut.text = string.Empty;
            msg = LangPack.getLang("operate_success", string.Empty);
        } else {
            if (msg == string.Empty) msg = LangPack.getLang("operatefail", string.Empty);

        }


    }

    void Update() {

    }

}
