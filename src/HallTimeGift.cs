/*
 * Drives a staged timed-gift button. analyse reads HallInfo.threehour (time, seq, and idx with
 * timelen and bonus), sets totalTime to time plus timelen, lights seq lamps, shows the bonus and
 * picks either the waiting panel or the receive panel. countdown runs each second, recomputes
 * lastTime from systime and switches to receive mode when it reaches zero. Clicking in receive
 * mode calls requireUrl, which updates systime and gold, plays the coin animation and feeds the
 * new threehour into SetCountDown to start the next stage. Clicking in waiting mode opens
 * FreeChipPanel. requireUrl and deletLoading share the loading object and the handler id.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System;
/// <summary>
/// 奖励时间关于时间值等
/// </summary>
public class HallTimeGift : MonoBehaviour
{
	public static HallTimeGift intance = null;
	public GameObject caijinlightPanel;
	public GameObject doingPanel;
	public GameObject recivePanel;
	public GameObject ImageButt;
	public UnityEngine.UI.Text   ValueText;
	public UnityEngine.UI.Text  timeText;
	public enum TimeButtType
	{
		reciveType,
		doingType
	}

	int lastTime;
	/// <summary>
	/// Starts in waiting mode, so a click before analyse runs opens the free-chip panel.
	/// </summary>
	private TimeButtType _timeType=TimeButtType.doingType;
	int totalTime;
	int State;
	/// <summary>
	/// Stays at -1 until analyse or SetCountDown stores the server's stage number.
	/// </summary>
	private int Seq=-1;
	long nextGold;

	void Awake()
	{
		intance = this;
	}

	void Start()
	{
		gameObject.AddComponent<FPFreeBtDr>();
		UUIEventListener.Get (ImageButt).onClick += click;
		// analyse must run before checkMaxTime, because it sets totalTime.
		analyse ();
		checkMaxTime ();
		startCount ();
	}


	/// <summary>
	/// PlayGoldAnim creates one coin for each of these five spread positions.
	/// </summary>
	Vector3[] goldPoslist =new Vector3[]{new Vector3(28,-140,0),
										 new Vector3(75,-155,0),
										 new Vector3(-25,-160,0),
										 new Vector3(-64,-126,0),
										 new Vector3(-111,-145,0)};
	GameObject load;
	int handlerid;
	///<此处为点击领取时间奖励： sessionKey, ac=time_prize>
	void click(GameObject obj)
	{
		if(_timeType==TimeButtType.reciveType)
		{
			requireUrl();
		}
		else if(_timeType==TimeButtType.doingType)
		{

			Transform parent=GameObject.Find("Canvas").transform;
			GameObject showBoard=FPanelHelper.CloneObj(parent,"FreeChipPanel");
			FPanelHelper.OpenPanelAnim(showBoard);


		}
	}


	void requireUrl()
	{
		string url=Configs.HttpServerUrl+"/main/purpose.php?ac=time_prize&sk="+UserData.sessionKey;
		handlerid=BGHttpRequest.simpleRequest(delegate(object data) {
			// The loading dialog is removed and the handler cleared before the reply is read,
			// whether or not it succeeded.
			deletLoading();
			if(data == null){

				string msg = Localization.instance.Get("NetworkAnomaly1");
				FPAlertDialog.showDialog(gameObject,null,FPAlertDialog.AlertStyle.Warnning,msg,true);  
				
				
				return;

			}
			
			string response = data.ToString();
			Hashtable table = MiniJSON.jsonDecode(response) as Hashtable;
			if(table == null)
			{
				
				return;
			}
			
			Debuger.LogError("ReceTimebonus___"+MiniJsonExtensions.toJson(table));
			
			int systime=Convert.ToInt32(table["systime"]);
			// The server time replaces the shared clock, so the next countdown measures from it.
			Cyrador.Game.HallInfo.instance.systime = systime;
			
			int state=Convert.ToInt32(table["state"]);				
			long  bonuschips=Convert.ToInt64(table["bonuschips"]);			
			
			
			//奖励金币动画
			if(state==0&&bonuschips>0)
			{
				//播放音效
				SoundsManager.CrazyTaskOpenShowSound();

				// Gold is added locally at once. The animation below only shows it.
				Cyrador.Game.HallInfo.instance.player.golds+=bonuschips;
					
				PlayGoldAnim(new Vector3(0,-270,0),new Vector3(174,286,0),bonuschips,goldPoslist);		
			}
			
			Hashtable hourInfo=table["threehour"] as Hashtable;
			
			int starttime=Convert.ToInt32(hourInfo["time"]);
			int seq=Convert.ToInt32(hourInfo["seq"]);
					
			Hashtable idx=hourInfo["idx"] as Hashtable;
			// An idx entry means another stage follows. A missing idx means every stage has been
			// taken.
			if(idx!=null)
			{
	
				int timelen=Convert.ToInt32(idx["timelen"]);
				long  bonus=Convert.ToInt64(idx["bonus"]);
				
				Cyrador.Game.HallInfo.instance.systime = systime;
				totalTime = starttime+timelen;
				
				CancelInvoke ();
				
				InvokeRepeating("countdown",0,1);
				
				SetCountDown(hourInfo,seq);
			}
			else{
				
				SetCountDown(null,seq);
				
			}
			
		}, BGHttpRequest.RequestType.TEXT, url, false, false);
		
		// The loading dialog appears after the request is issued, and the callback removes it.
		Transform parent=GameObject.Find("SCGUI/HallPanel").transform;
		load=FPAlertDialog.showloading(parent,Vector3.zero); 


	}


	//指示灯
	void openLight(int index)
	{
		// Lamps with index up to and including index are turned on. With 5 lamps, index 2 lights
		// the first three, and index -1 (seq 0) turns all of them off.
		int  count=caijinlightPanel.transform.childCount;
		for(int i=0;i<count;i++)
		{
				if(i<=index)
				{
					caijinlightPanel.transform.GetChild(i).gameObject.SetActive(true);
				}else{
					caijinlightPanel.transform.GetChild(i).gameObject.SetActive(false);
				}
		}
	}

	//设置倒计时
	public void SetCountDown(Hashtable threehour, int  _seq)
	{

		if(threehour!=null)
		{
			Cyrador.Game.HallInfo.instance.threehour=threehour;
			
			analyse();
			checkMaxTime();
			startCount();
						
		}
		else{
			
			openLight(_seq-1);			
			Seq=_seq;//领取后记录的seq
				
			doingPanel.SetActive(false);			
			recivePanel.SetActive(true);	
			recivePanel.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text=Localization.instance.Get("timeReceived");
			// After the last stage the button falls back to waiting mode, so clicks open the
			// free-chip panel instead of requesting again.
			_timeType=TimeButtType.doingType;
			
		}
	}

	void startCount()
	{
		// A Seq of 5 (all stages taken) or more starts no countdown.
		if(Seq<5)
		{
			InvokeRepeating("countdown",0,1);
		}
	}

	void analyse()
	{
		if(Cyrador.Game.HallInfo.instance.threehour==null)
		{
			return;
		}
		
		

		int starttime=int.Parse(Cyrador.Game.HallInfo.instance.threehour ["time"].ToString());
		Hashtable idx=(Hashtable )Cyrador.Game.HallInfo.instance.threehour["idx"];
		// No idx: every stage is taken (as requireUrl reads it).
		if(idx==null){SetCountDown(null,int.Parse(Cyrador.Game.HallInfo.instance.threehour ["seq"].ToString()));return;}

		int timelen=int.Parse(idx["timelen"].ToString());
		nextGold=int.Parse(idx["bonus"].ToString());
		totalTime = starttime+timelen;
		
		
		Seq = int.Parse(Cyrador.Game.HallInfo.instance.threehour ["seq"].ToString());
		openLight(Seq-1);	
		ValueText.text="$"+NumberUtil.formatLongNumber(nextGold.ToString(),6);
		
		// A totalTime equal to systime counts as reached, so the panel opens in receive mode.
		if(totalTime>Cyrador.Game.HallInfo.instance.systime)
		{
			State=1;

		}
		else
		{
			State=0;
			
		}
		
		doingPanel.SetActive(State==1);
		
		recivePanel.SetActive(State==0);
		
		recivePanel.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text=Localization.instance.Get("bast_require");
		
		
		
		if(State==1)
		{
			_timeType=TimeButtType.doingType;
		}
		else if(State==0)
		{
			_timeType=TimeButtType.reciveType;
		}
	}




	//倒计时操作
	void countdown()
	{
		checkMaxTime();
		// Clamping to 0 lets updateTimeShow take its zero branch instead of formatting a negative
		// value.
		if(lastTime<=0)
		{

			CancelInvoke();
			//阶段倒计时完成改为设置领取奖励按钮
				lastTime=0;
				doingPanel.SetActive(false);
				recivePanel.SetActive(true);
				recivePanel.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text=Localization.instance.Get("bast_require");
				_timeType=TimeButtType.reciveType;
			
		}
		updateTimeShow();
		
	}

	//显示时间
	void updateTimeShow()
	{
		if(timeText==null)
		{
			return;
		}
		if(lastTime==0)
		{
			timeText.text= string.Empty;
			_timeType=TimeButtType.reciveType;
			//阶段倒计时完成改为设置领取奖励按钮
			doingPanel.SetActive(false);
			recivePanel.SetActive(true);
			recivePanel.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text=Localization.instance.Get("bast_require");

		}
		else if(lastTime>3600)
		{
			// Above one hour the format is h:mm:ss, so 3725 shows 1:02:05. Otherwise it is mm:ss,
			// so 125 shows 02:05 and exactly 3600 shows 60:00.
			timeText.text=string.Empty+lastTime/60/60+":"+(lastTime/60%60).ToString("00")+":"+(lastTime%60).ToString("00");
		}
		else
		{
			timeText.text= string.Empty+(lastTime/60).ToString("00")+":"+(lastTime%60).ToString("00");
		}

	}
	void checkMaxTime()
	{	
		lastTime = totalTime-Cyrador.Game.HallInfo.instance.systime;
	}
	
	#region 钻石动画
	public void PlayGoldAnim(Vector3 StartPos, Vector3 EndPos, long _currbonuschips,Vector3[] _goldPoslist){
		// EndPos.y is scaled by the screen height rate, so the coins land on the same spot at any
		// resolution.
		float curhightRate=UGUI_RootHelper.intance.HightRate();
		EndPos=new Vector3(EndPos.x,EndPos.y*curhightRate,0);
		List<GameObject> _goldObjlist = new List<GameObject>();
		
		float delayTime = 0.0f;
		Transform parent=GameObject.Find("Canvas").transform;
		// Coins pop out 0.3 s apart, at 0, 0.3, 0.6, 0.9 and 1.2 s. At 2 s they fly to EndPos 0.05
		// s apart and are destroyed on arrival, and at 2.5 s the chip gain is shown.
		for (int i=0; i<_goldPoslist.Length; i++) {
			GameObject chip = UnityEngine.Object.Instantiate (Resources.Load ("GamePrefab/levelUpGoldAnim")) as GameObject;
			chip.GetComponent<ImageAnimationUGUI>().m_sep=UnityEngine.Random.Range(0.02f,0.06f);
			chip.transform.SetParent(parent);
			chip.transform.localScale=Vector3.zero;
			chip.transform.localPosition=StartPos;
			chip.GetComponent<ImageAnimationUGUI>().totalTime =2;
			_goldObjlist.Add(chip);
			goldAnim(chip,_goldPoslist[i],delayTime);
			delayTime +=0.3f;
		}
		FrameDelayCall.AddTime(delegate {
			
			float  delay=0;
			for(int i=0;i<_goldObjlist.Count;i++)
			{
				moveGoldObj(_goldObjlist[i],EndPos,delay);
				delay+=0.05f;
			}
		}, 2);
		
		
		FrameDelayCall.AddTime(delegate {
			if(_currbonuschips>0)
			{
				HallPlayerInfoManger.intance.chipAnim("+"+_currbonuschips);
				GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("getGiftText", string.Empty)+_currbonuschips);
				
			}
		}, 2.5f);
	}
	
	
	//播放钻石动画
	void goldAnim(GameObject obj, Vector3 endPos,float duation)
	{
		FrameDelayCall.AddTime(delegate {
			SC_Tween.DOScale(obj.transform,new Vector3(1,1,1),0.2f);
			SC_Tween.DOLocalMove(obj.transform,endPos,0.2f);
		},duation);
	}
	
	void moveGoldObj( GameObject obj,Vector3 EndPos ,float _duation)
	{
		Vector3 endPos=EndPos;
		FrameDelayCall.AddTime(delegate {
			// A Unity object already destroyed compares equal to null, so coins removed elsewhere
			// are skipped.
			if(obj!=null)
			{
				
				SC_Tween.DOLocalMove(obj.transform,endPos,0.5f).OnComplete(delegate {
					if(obj!=null)
					{
						GameObject.Destroy(obj);
					}
				});
			}
		},_duation);
	}
	
	public void deletLoading()
	{

		if(load!=null)
		{
			GameObject.DestroyImmediate(load);
			load=null;
		}

		// handlerid is reset to 0 after cancelling, so a second call does not cancel the request
		// again.
		if(handlerid>0)
		{
			BGHttpRequest.cancelRequest(handlerid);
			handlerid=0;
		}
	}

	#endregion
}
