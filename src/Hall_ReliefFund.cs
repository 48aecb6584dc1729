/*
 * Drives the relief-fund button in the hall. Start requests the bankrupt config only when golds
 * plus bank are below 1000. That reply (tag 1) shows the button, stores the remaining seconds and
 * the bonus in static fields, and starts a once-per-second countdown. Clicking the button requests
 * the bonus (tag 2); when ret is 0 the button is hidden and the stored bonus is added to the
 * player's golds. Both replies arrive through requestSuccessed, routed by tag, and failures are
 * ignored.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using Cyrador.Game;
using System;
using UnityEngine.UI;

public class Hall_ReliefFund : MonoBehaviour,BGIRequestResult
{
	public static long maxTime = 0;
	public const int MIN_TIME=10 ;
	
	public static long totalTime;
	/// <summary>
	/// Remaining seconds of the countdown, lowered by one on each tick in updateTimeShow.
	/// </summary>
	public static long lastTime;
	/// <summary>
	/// Bonus from the last config reply; it is the amount shown and credited when the claim
	/// succeeds.
	/// </summary>
	public static long nextGold;
	
	public GameObject AlmsButton;//救济金按钮
	
	public static int seq;//discard
	
	public static Hall_ReliefFund intance;
	
	public Image timebg1;
	public Image timebg2;
	
	public Text timeLabel;//时间显示

	/// <summary>
	/// Tag 1 is the config request made in getGift and tag 2 is the claim made in GetChipsUrl.
	/// </summary>
	void BGIRequestResult.requestSuccessed (string responeStr, int requestTag)
	{
		if (requestTag == 1) {
			analyse(responeStr);
		}
		else if (requestTag == 2)
		{
			AmlesAnalyseList(responeStr);
		}
	}
	
	void BGIRequestResult.requestFail (int requestTag)
	{
	}
	
	void BGIRequestResult.requestSuccessedTexture (Texture tex, int requestTag)
	{
	}
	
	public void analyse(String responeStr)
	{
		Hashtable ht = MiniJSON.jsonDecode(responeStr) as Hashtable;
		if(ht == null)
		{
			return;
		}
		
		Hashtable bankrupt = ht["bankrupt"] as Hashtable;
		
		if(bankrupt == null)
		{
			return;
		}
		
		int state = Convert.ToInt32(bankrupt["state"].ToString());

		//状态 （0 =>　欠款  ，1 =>　救济金）
		if(state == 1)
		{
			AlmsButton.SetActive(true);
			long time = Convert.ToInt64 (bankrupt["time"]);
			lastTime = time;
			
			timeLabel.color = new Color(1, 1, 0.3019608f, 1);
			timebg1.enabled = true;
			timebg2.enabled = false;

			long exp = long.Parse(bankrupt["bonus"].ToString());
			nextGold = exp;
			// The first tick runs at once, so the full time is shown without a one-second gap.
			InvokeRepeating("countdown", 0, 1f);
		}
		else
		{
			AlmsButton.SetActive(false);
		}
	}

	public void AmlesAnalyseList(String responeStr)
	{
		Hashtable ht = MiniJSON.jsonDecode(responeStr) as Hashtable;
		if(ht == null)
		{
			return;
		}
		
		int ret = Convert.ToInt32(ht["ret"].ToString());
		//((0成功过关，获得奖励，并关闭UI ；-1参数错误；1 没有领取资格 2;其他错误; 3,配置错误))
		if(ret == 0)
		{
			GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("getGiftText", string.Empty) + nextGold);
			AlmsButton.SetActive(false);
			// The gold is credited locally from the stored nextGold; the claim reply itself
			// carries no amount here.
			HallInfo.instance.player.golds += nextGold;
		}
		else
		{
			GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("getGiftText1", string.Empty));
		}
	}
	

	
	void Awake()
	{
		intance = this;
		AlmsButton.SetActive(false);
	}
	
	void Start ()
	{
		FPanelHelper.ButtEnlargeAnim(AlmsButton, new Vector3(0.95f, 0.95f, 0.95f), 0.07f);

		UUIEventListener.Get(AlmsButton).onClick += (GameObject go) => {
			GetChipsUrl();
		};

		long totalGolds = HallInfo.instance.player.golds + HallInfo.instance.player.bank;
		
		if(totalGolds < 1000)
		{
			getGift();
		}
	}
	
	//计时器显示
	void countdown()
	{
		// In the last ten seconds the label switches to the warning colour.
		if(lastTime <= 10)
		{
			timeLabel.color = new Color(0.6156863f, 0.10980392f, 0.28235295f, 1);
		}
		
		// At zero the repeat stops and updateTimeShow falls through to the Free display.
		if(lastTime <= 0 )
		{
			CancelInvoke();
			lastTime = 0;
		}
		updateTimeShow();
	}
	
	//时间显示
	void updateTimeShow()
	{
		if (lastTime > 0)
		{
			// Example: 3725 seconds shows "1:02:05", and 125 shows "02:05". Exactly 3600 takes the
			// minutes branch and shows "60:00".
			if (lastTime > 3600)
			{
				timeLabel.text = string.Empty + lastTime / 60 / 60 + ":" + (lastTime / 60 % 60).ToString("00") + ":" + (lastTime % 60).ToString("00");
			}
			else
			{
				timeLabel.text = string.Empty + (lastTime / 60).ToString("00") + ":" + (lastTime % 60).ToString("00");//呈现为 00:00形式
			}
			// The value is decreased after it is shown, so the first tick displays the full
			// remaining time.
			lastTime--;
		}
		else
		{
			timeLabel.color = new Color(1, 1, 0.3019608f, 1);
			timeLabel.text = "Free";
			timebg1.enabled = false;
			timebg2.enabled = true;
		}
	}

	public void getGift()
	{
		string url = Configs.HttpServerUrl + "/main/daily.php?ac=bankruptConfig&sk=" + UserData.sessionKey;
		
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, 1);
		
		Debug.LogError("救济金getGift_______" + Configs.HttpServerUrl + "/main/daily.php?ac=bankruptConfig");
	}
	
	public void GetChipsUrl()
	{
		// The random number is appended as an extra query part, so successive claim URLs differ.
		int i = UnityEngine.Random.Range(100, 9999);
		string url = Configs.HttpServerUrl + "/main/daily.php?ac=bankruptBonus&sk=" + UserData.sessionKey + "&" + i;
		BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,url,2);
		Debug.LogError("Get救济金ChipsUrl=" + Configs.HttpServerUrl + "/main/daily.php?ac=bankruptBonus&" + i);
		
		
	}
}
