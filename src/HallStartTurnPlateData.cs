using System;
using UnityEngine;
using System.Collections;
/// <summary>
/// 轮盘时间倒计时
/// </summary>
public class HallStartTurnPlateData : MonoBehaviour
{
	public static HallStartTurnPlateData intance = null;

	//开始时间
	int open_time;
	//结束时间
	int close_time;
	//总时间
	int totaltime;
	//时间
	float lasttime;
	bool isStart=false;
	void Awake()
	{
		intance=this;
	}
	void Start ()
	{
		AnalyTurnPlateTimeData ();
	}



	void Test()
	{
		Cyrador.Game.HallInfo.instance.systime = 1436863200;
		open_time =1436863220;
		close_time = 1436863240;
		startValue ();
	}

	//初始化起始时间
	void startValue()
	{
		CancelInvoke();

		// The pre-open countdown starts only within 30 minutes (1800 seconds) of open_time.
		// Earlier than that, the else branch polls instead.
		if (open_time-Cyrador.Game.HallInfo.instance.systime <= 30*60 && open_time>Cyrador.Game.HallInfo.instance.systime)
		{
			totaltime =open_time;
			InvokeRepeating("countdown",0,1);
		}
		else if(Cyrador.Game.HallInfo.instance.systime>=open_time&& close_time-Cyrador.Game.HallInfo.instance.systime>0)
		{
			isStart=true;
			totaltime = close_time;
			InvokeRepeating("countdown",0,1);
		}
		else 
		{
			if(isStart)
			{
				isStart=false;
			}
			// Outside both windows, AnalyTurnPlateTimeData looks again (and, finding none, retries every 5 seconds).
			AnalyTurnPlateTimeData();
		}


	}

	void countdown()
	{
		if(intance==null)
		{
			return;
		}
		lasttime =totaltime-Cyrador.Game.HallInfo.instance.systime;

		if(lasttime<=0)
		{
			CancelInvoke();
			startValue();
		}
	}

	/// <summary>
	/// 解析轮盘開始時間
	/// </summary>
	public void AnalyTurnPlateTimeData()
	{
		if(intance==null)
		{
			return;
		}
		bool isHaveData=false;
		// activity_time may not be loaded yet, so the scan is retried through FrameDelayCall.Add.
		if(Cyrador.Game.HallInfo.instance.player.activity_time==null)
		{
			FrameDelayCall.Add(delegate {
				AnalyTurnPlateTimeData(); 
			},200);
			return;
		}
		int localtime=Cyrador.Game.HallInfo.instance.systime;
		ArrayList arselies=Cyrador.Game.HallInfo.instance.player.activity_time;
		for(int i=0;i<arselies.Count;i++)
		{
			Hashtable slies=arselies[i] as Hashtable;
			open_time=Convert.ToInt32(slies["start_time"]);
			 close_time=Convert.ToInt32(slies["end_time"]);
			// The window includes its start, not its end (as startValue), and the first matching entry wins. With no match,
			// open_time and close_time keep the last entry scanned.
			if(localtime>=open_time&&localtime<close_time)
			{
				isHaveData=true;
				startValue();
				break;
			}


		}
		// No active window: retry after 5. The callback checks intance first.
		if(!isHaveData)
		{
			FrameDelayCall.AddTime(delegate {
				if(intance==null)
				{
					return;
				}
				AnalyTurnPlateTimeData(); 
			},5);
		}

	}



	
}
