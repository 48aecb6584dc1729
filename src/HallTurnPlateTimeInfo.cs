/*
 * Lobby entry for the turnplate activity. startValue places the clock in one of three states from
 * open_time, close_time and HallInfo.systime: up to 30 minutes before opening (none, counting to
 * open), inside the window (startTime, counting to close), or otherwise endTime, which scans
 * player.activity_time for a current window. countdown recolors and reformats the clock each
 * second and calls startValue again at zero. Only startTime lets the enter button lead into room
 * 3. Start also fetches the spin log and fills grid with up to five lines.
 */
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 抽奖活动转盘 大厅入口
/// </summary>
public class HallTurnPlateTimeInfo : MonoBehaviour
{
	public enum TimeState
	{
		none,
		startTime,//开始
		endTime//结束
	}

	private TimeState _timeState;
	
	//总时间
	int totaltime;

	//时间
	int lasttime;


	//活动结束时间
	int close_time;

	/// <summary>
	/// At 10 seconds or fewer left, the clock text turns red.
	/// </summary>
	int Min_time = 10;//改变颜色的基准值

	public UnityEngine.UI.Text turnTime;

	public UnityEngine.UI.Text turnPlateTimeTip;

	public UUIEventListener enterButt;

	public UnityEngine.UI.Text msg;

	public UnityEngine.UI.Image hotImage;

	public GameObject spinTopPanel;

	public GameObject spinTitleImage;

	public GameObject spinPanel;

	public GameObject spinContral;

	public Transform grid;

	public GameObject noSpintip;

	public UnityEngine.UI.Text buttTimeVale;
	
	//活动开始时间
	int open_time;

	
	void Start()
	{
		enterButt.onClick += EnterButtClick;
		// open_time and close_time are still 0 here, so this first call falls through to endTime
		// and the activity_time scan.
		startValue ();
		startSpinRecordUrl ();
	}

	void Test()
	{
		Cyrador.Game.HallInfo.instance.systime = 1436863200;
		open_time =1436863280;
		close_time = 1436863340;
		startValue ();
	}

	public void Data( HallActiveButtPanel.ActiveButtInfo activeInfo)
	{
		msg.text = activeInfo.info;
		enterButt.transform.FindChild ("Text").GetComponent<UnityEngine.UI.Text> ().text = activeInfo.receiveName;
		msg.GetComponent<TextWidth>().refashGridHight();

	}


	//进入按钮
	void EnterButtClick(GameObject obj)
	{
		SoundsManager.Tap ();
		if(_timeState == TimeState.startTime)
		{
			if(TabelInfoScript.canEnter(3))
			{
				if(BJGameActiveManger.instance!=null)    // no table's activity panel in the hall
					BJGameActiveManger.instance.closeClick(null);

				// The existing table socket is disconnected and the player state reset before the
				// room is entered after the 3-second delay.
				if(GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>()!=null)
				{					
					BlackJackSocketHandler mhand = GameObject.Find("Socket").GetComponent<BlackJackSocketHandler> ();
					mhand.disconnect ();
				}
							
				if(BJPlayerManager.gameloadObj!=null)
				{
					Destroy(BJPlayerManager.gameloadObj);	
				}
				BJPlayerManager.cloneloading() ;
				if(BJPlayerManager.instance!=null)
				{
					BJPlayerManager.instance.reset();
				}

				//3秒后进入房间
				FrameDelayCall.AddTime(delegate {
					GameTypeScript._gameType = GameTypeScript.GameType.blackjack;
					RoomData.selectRoom (3);
					GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().autoSendPkey();	
				},3f);
				
				
				
			}
			else
			{
				string msg = LangPack.getLang("yourchiplow", string.Empty);
				FPAlertDialog.showDialog(gameObject,null,FPAlertDialog.AlertStyle.Message,msg,true);
			}
		}
		else
		{
			string msg = LangPack.getLang("BJRoomResult9", string.Empty);
			FPAlertDialog.showDialog(gameObject,null,FPAlertDialog.AlertStyle.Warnning,msg,true);
		}
	}
	
	//初始化活动起始时间
	void startValue()
	{
		CancelInvoke();
		
		// Example: with systime 100 and open 1000, the gap of 900 is within 1800, so it counts to
		// open. With open 3000 the gap is too large, and with close not ahead it ends as endTime.
		if (open_time-Cyrador.Game.HallInfo.instance.systime <= 30*60 && open_time>Cyrador.Game.HallInfo.instance.systime)
		{
			_timeState = TimeState.none;
			totaltime =open_time;
			turnTime.text = "00:00:00";
			InvokeRepeating("countdown",0,1);
			turnPlateTimeTip.text = Localization.instance.Get("bastActiveStart"); 
			buttTimeVale.text = turnTime.text;
		}
		else if(Cyrador.Game.HallInfo.instance.systime>=open_time&& close_time-Cyrador.Game.HallInfo.instance.systime>0)
		{
			_timeState = TimeState.startTime;
			if(hotImage!=null)
				hotImage.enabled = true;
			totaltime = close_time;
			turnTime.text = "00:00:00";
			turnPlateTimeTip.text =Localization.instance.Get ("bastActiveEnd");
			InvokeRepeating("countdown",0,1);
			buttTimeVale.text =Localization.instance.Get ("activeTimestate");
		}
		else 
		{
			_timeState = TimeState.endTime;
			if(hotImage!=null)
				hotImage.enabled = false;
			
			turnTime.text = string.Empty;
			buttTimeVale.text = string.Empty;	
			turnPlateTimeTip.text = LangPack.getLang("BJRoomResult9", string.Empty);
			// A matching entry calls startValue again, which then takes the in-window branch. If
			// nothing matches, nothing is rescheduled here.
			AnalyTurnPlateTimeData();
		}
		
		
	}
	
	//倒计时操作
	void countdown()
	{
		lasttime =totaltime-Cyrador.Game.HallInfo.instance.systime;
		
		if(lasttime<=0)
		{
			turnTime.text = string.Empty;
			turnPlateTimeTip.text = string.Empty;
			buttTimeVale.text = string.Empty;	
			CancelInvoke();
			startValue();
		}
		else
		{
			if(lasttime <= Min_time)
			{
				turnTime.color = new Color(1.0f, 0.1882353f, 0.1882353f);
			}
			else
			{
				turnTime.color = new Color (0.9372549f, 
				                            0.8117647f, 
				                            0.2627451f);
				                          
			}
			updateTimeShow();
		}
	}

	void updateTimeShow()
	{
		if(lasttime!=0)
		{
			if(lasttime>3600)
			{
				turnTime.text=string.Empty+lasttime/60/60+":"+(lasttime/60%60).ToString("00")+":"+(lasttime%60).ToString("00");
			}
			else
			{
				// Up to one hour the hour field is 00 (01 at exactly 3600), e.g. 125 seconds shows 00:02:05.
				turnTime.text= string.Empty+(lasttime/60/60).ToString("00")+":"+(lasttime/60%60).ToString("00")+":"+(lasttime%60).ToString("00");
			}

			// Only before opening does the button mirror the clock. During the window it keeps the
			// activeTimestate text.
			if (_timeState == TimeState.none) {
				buttTimeVale.text = turnTime.text;
			}
		}
		
	}

	/// <summary>
	/// 解析轮盘開始時間
	/// </summary>
	public void AnalyTurnPlateTimeData()
	{
		if(Cyrador.Game.HallInfo.instance.player.activity_time==null)
		{
			// Retries through FrameDelayCall until the player's activity_time list has been
			// filled.
			FrameDelayCall.Add(delegate {
				AnalyTurnPlateTimeData(); 
			},200);
			return;
		}
		int systime=Cyrador.Game.HallInfo.instance.systime;
		ArrayList arselies=Cyrador.Game.HallInfo.instance.player.activity_time;
		for(int i=0;i<arselies.Count;i++)
		{
			Hashtable slies=arselies[i] as Hashtable;
			
			open_time=Convert.ToInt32(slies["start_time"]);
			close_time=Convert.ToInt32(slies["end_time"]);
			// The window includes its start, not its end (as startValue), and the first matching entry wins.
			if(systime>=open_time&&systime<close_time)
			{
				startValue();
				break;
			}
			
		}
	}


	public void setSpinUI(bool isShow)
	{
		spinContral.SetActive (isShow);
		spinPanel.SetActive (isShow);
		spinTitleImage.SetActive (isShow);
		spinTopPanel.SetActive (isShow);

	}

	//请求轮盘记录
	private void startSpinRecordUrl()
	{
		string url = Configs.HttpServerUrl + "/main/ajax.php?ac=turnplateLog&sessionKey=" + UserData.sessionKey;

		Debuger.LogError ("SpinRecordUrl--" + url);
		
		BGHttpRequest.simpleRequest(delegate(object data) {
			if(data == null){
				return;
			}
			
			string rsp = data.ToString();
			Hashtable table = (Hashtable)MiniJSON.jsonDecode(rsp);
			if(table == null)
			{
				
				return;
			}
			Hashtable dataJson = (Hashtable)table["data"];
			ArrayList all_log = (ArrayList)dataJson["all_log"];//点券(gem) 与 金币(chip) 值 为：type 1 (chip) 2 (gem) 
			
			
			// The empty-log hint shows only when there are no entries.
			if(all_log.Count>0)
			{
				noSpintip.SetActive(false);
			}
			else
			{
				noSpintip.SetActive(true);

			}
			float creatY=40;
			for(int i=0;i<all_log.Count; i++){
				Hashtable log = (Hashtable)all_log[i];
				if(log!=null)
				{
					// Indices above 4 stop the loop, so at most five rows appear. A null entry
					// still uses up its index.
					if(i>4)//实在是太多列了 显示5条信息
					{
						break;
					}
					
					String nickName = WWW.UnEscapeURL(Convert.ToString(log["nickname"]));
					// Names longer than 7 characters are cut to 6. A name of exactly 7 characters
					// stays whole.
					if (nickName.Length > 7)
					{
						nickName = nickName.Substring(0, 6);
					}
					
					string  spinget= NumberUtil.formatLongNumber(Convert.ToString( log ["changes"]),0);
					int rigType = Convert.ToInt32(log ["type"]);

					string spin = FPDateUtils.getMyDate ("yyyy-MM-dd HH:mm",Convert.ToString(log ["created"]));

					// A type other than 1 or 2 leaves this empty, but a row is still created.
					String totalText=string.Empty;
					if(rigType==1)//chip
					{
						totalText=nickName+" "+Localization.instance.Get("email_receive")+" "+spinget+" "+Localization.instance.Get("chip")+"  "+spin;

					}
					else  if(rigType==2) ////gem
					{
						totalText=nickName+" "+Localization.instance.Get("email_receive")+" "+spinget+" "+Localization.instance.Get("gem")+"  "+spin;

					}
					

					GameObject prefabText=FPanelHelper.CloneObj(grid,"playerPrizeText");
					prefabText.transform.SetParent(grid);
					// Rows are placed 20 units apart from y 40 downward: 40, 20, 0, -20 and -40.
					prefabText.transform.localPosition=new Vector3(0,creatY,0);
					prefabText.GetComponent<UnityEngine.UI.Text>().text=totalText;
					creatY-=20;
				}
			}		
		},BGHttpRequest.RequestType.TEXT, url, false, false);



	}

}
