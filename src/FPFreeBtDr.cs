/*
 * Fetches the daily sign-in configuration and opens the sign-in prize panel from it. Start waits
 * 0.6 s and then requests the config with ReqCardFrTag. analyzeData caches the day, rewards,
 * record, login flag and stone reward, and for this start-up request opens the panel only when
 * islogin is "0". OnClick reuses the cached data, or requests it again with ReqManualFrTag when
 * nothing is cached yet. againSignPrizeUrl asks for the bonus, and dealFreeGolds credits it and
 * pushes the advanced day into the open panel.
 */
using UnityEngine;
using System.Collections;
using elvevex.mobile.uiframework;
using System;
using Cyrador.Game;

public class FPFreeBtDr : MonoBehaviour ,BGIRequestResult {
	const int ReqCardFrTag=1;
	const int ReqManualFrTag=2;
    const int ReqFreeGolds = 3;
	private GameObject freeObj;
	private ArrayList reward;
	private Hashtable allreward;
	private string _islogin = string.Empty;
	private string day = string.Empty;
	/// <summary>
	/// Starts at -1 and is set from DailyRewardStones in each parsed config reply.
	/// </summary>
	private int dailyRewardStones = -1;
	GameObject Load;
    
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {
        Debug.Log(responeStr);
        DeleteLoad();
        if (requestTag == ReqCardFrTag) {
            analyzeData(responeStr,ReqCardFrTag);
        }else if (requestTag == ReqManualFrTag) {//手工好友
			analyzeData(responeStr,ReqManualFrTag);
		}else if (requestTag == ReqFreeGolds) {//领取金币
            dealFreeGolds(responeStr);
        }
	}

	void BGIRequestResult.requestFail(int requestTag) {
        DeleteLoad();
        if (requestTag == ReqCardFrTag) {
			UnityEngine.Debug.Log("FPMyBankBtDriver get content  fail!");
		}
	}
	 void BGIRequestResult.requestSuccessedTexture(Texture texure,int requestTag){
		
	} 
	public string islogin{
		get{return _islogin;}
		set{_islogin=value;}
	}
    public string NowDay {
        get { return day; }
        set { day = value; }
    }

    public int DailyRewardStones {
        get { return dailyRewardStones; }
        set { dailyRewardStones = value; }
    }
    void Start() {
        FrameDelayCall.AddTime(new FrameDelayCall.DelayCall(() => {
            getData(ReqCardFrTag);
        }), 0.6f, null, false, false);
    }
    void getData(int type) {
        string url = Configs.HttpServerUrl +"/main/daily.php?ac=config&sk=" +UserData.sessionKey;
        Debuger.LogError("signPrizeUrl--" + url.Replace("sk=" + UserData.sessionKey, "sk=***"));
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, type, 20, false, false);
    }
    public void OnClick() {
        if (reward == null) {
            getData(ReqManualFrTag);
        } else {
            startPanel(day, reward, allreward, islogin, dailyRewardStones);
        }
	}

    void analyzeData(string responeStr,int requestTag) {
        Debuger.LogError(" FPFreeBtDrStr=" +responeStr);
       if (string.IsNullOrEmpty(responeStr)) {
            return;
        }
        Hashtable decodeDic = (Hashtable)MiniJSON.jsonDecode(responeStr);
        // Expects DailyLoginReward as a list, DailyLogin as a table with islogin and day,
        // AllRecord as a table and a DailyRewardStones value; the direct casts require these
        // shapes.
        ArrayList temd = (ArrayList)decodeDic["DailyLoginReward"];
        Hashtable daylist = (Hashtable)decodeDic["DailyLogin"];
        islogin = daylist["islogin"].ToString();
        day = daylist["day"].ToString();
        reward = temd;
        allreward = (Hashtable)decodeDic["AllRecord"];
        dailyRewardStones = Convert.ToInt32(decodeDic["DailyRewardStones"]);
        if (requestTag == ReqCardFrTag) {//HALL启动调取后台是否已签到
            if (islogin == "0") {
                startPanel(day, reward, allreward, islogin, dailyRewardStones);
            }
        } else if(requestTag == ReqManualFrTag) {
            startPanel(day, reward, allreward, islogin, dailyRewardStones);//玩家手动点击签到打开
            if (islogin== "0") {
                FPAlertDialog.showDialog(this.gameObject, null, FPAlertDialog.AlertStyle.Warnning, 
                    LangPack.getLang("no_receive_day"), true);
            } else {
                FPAlertDialog.showDialog(this.gameObject, null, FPAlertDialog.AlertStyle.Warnning, 
                    LangPack.getLang("receive_day"), true);
            }
        }
    }

    /// <summary>
    /// Loads the HallSignPrizePanel prefab under SCGUI/HallPanel, sizes it to the root width and
    /// height, and hands the given values to its FPFreeGoldsDr. Each call creates a new panel, and
    /// freeObj keeps only the latest one.
    /// </summary>
    void startPanel(string day, ArrayList reward, Hashtable allreward, string islogin, int RewardStones) {
        freeObj =Instantiate(Resources.Load("HallSignPrizePanel")) as GameObject;
        freeObj.SetActive(true);
        freeObj.transform.parent = GameObject.Find("SCGUI/HallPanel").transform;
        float _width = UGUI_RootHelper.intance.mRootWidth;
        float _height = UGUI_RootHelper.intance.mRootHight;
        freeObj.transform.localScale = Vector3.one;
        freeObj.transform.localPosition = Vector3.zero;
        freeObj.GetComponent<RectTransform>().sizeDelta = new Vector2(_width, _height);
        FPFreeGoldsDr mFPFreeGoldsDr = freeObj.GetComponent<FPFreeGoldsDr>();
        mFPFreeGoldsDr.freeBt = this;
        mFPFreeGoldsDr.day = day;
        mFPFreeGoldsDr.islogin = islogin;
        mFPFreeGoldsDr.DailyRewardStones = RewardStones;
        mFPFreeGoldsDr.AlllReward = allreward;
        mFPFreeGoldsDr.reward = reward;
    }
    public void againSignPrizeUrl() {//领取金币
        string url = Configs.HttpServerUrl + "/main/daily.php?ac=getbonus&sk=" + UserData.sessionKey;
        UnityEngine.Debug.Log("getgoldsUrl=" + url.Replace("sk=" + UserData.sessionKey, "sk=***"));
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqFreeGolds, 20.0f, false, false);
    }

    /// <summary>
    /// On ret "0" the reward at index NowDay is credited. With NowDay "2", reward[2] is added to
    /// golds and DailyRewardStones to stones, NowDay becomes "3" and islogin becomes "1". An open
    /// panel receives the new values, and the broadcast asks listeners to reset player info.
    /// </summary>
    void dealFreeGolds(string responeStr) {
        if (responeStr == null || responeStr == string.Empty) {
            return;
        }

        Hashtable decodeDic = (Hashtable)MiniJSON.jsonDecode(responeStr);
        string returnvalue = decodeDic["ret"].ToString();
        string endInfo = (decodeDic["msg"] == null)?null: decodeDic["msg"].ToString();
        if (returnvalue == "0") {
            // The message joins the localized prefix, the reward amount and the localized chip
            // suffix; reward values must parse as long.
            string msgInfo = LangPack.getLang("receiving") + reward[System.Convert.ToInt32(NowDay)] + LangPack.getLang("chip");
            islogin = "1";
            Cyrador.Game.HallInfo.instance.player.golds += long.Parse(reward[System.Convert.ToInt32(NowDay)].ToString());
            Cyrador.Game.HallInfo.instance.player.stones += DailyRewardStones;
            NowDay = (int.Parse(NowDay) + 1) + string.Empty;
            if (freeObj != null) {
                FPFreeGoldsDr mFPFreeGoldsDr = freeObj.GetComponent<FPFreeGoldsDr>();
                mFPFreeGoldsDr.day = NowDay;
                mFPFreeGoldsDr.islogin = "1";
                mFPFreeGoldsDr.DailyRewardStones = DailyRewardStones;
                mFPFreeGoldsDr.reward = reward;
            }
            API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);
        }
    }
    void endGolds() {
        if (freeObj != null) {
            Destroy(freeObj);
        }
    }
	/// <summary>
	/// Load is the loading object, and both request callbacks call this before handling the reply.
	/// </summary>
	void DeleteLoad() {
		if (Load!= null) {
			DestroyImmediate(Load);
		}
	}  
}
