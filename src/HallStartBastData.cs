/*
 * Fetches a timed room's open and close times from the server on Start, then uses HallInfo.systime
 * as the shared clock to pick a state in startValue: before opening it counts down to open_time,
 * inside the window it counts down to close_time, and after closing it asks the server again one
 * second later. countdown runs once a second through InvokeRepeating, and when its target passes
 * it calls startValue again, so the states follow one another. Only the reply handler writes
 * systime here, so startValue always sees the server's time.
 */
using UnityEngine;
using System.Collections;

public class HallStartBastData : MonoBehaviour
{
	public static HallStartBastData intance = null;
	public enum TimeState
	{
		none,
		openTime,//未开启
		closeTime,//进行中
		endTime//结束
	}

	private TimeState _timeState;
	//爆庄开始时间
	int open_time;
	//结束时间
	int close_time;
	//总时间
	int totaltime;
	//时间
	float lasttime;

	void Awake()
	{
		intance = this;
	}

	void Start()
	{
		RequireBastTimeUrl ();
	}

	void Test()
	{
		Cyrador.Game.HallInfo.instance.systime = 1436863200;
		open_time =1436863220;
		close_time = 1436863240;
		startValue ();
	}

	//初始化爆庄起始时间
	void startValue()
	{
		if(intance==null)
		{
			return;
		}

		// CancelInvoke with no name stops both a running countdown and a pending
		// RequireBastTimeUrl, so at most one timer is active.
		CancelInvoke ();




		// Example: with systime 100, open 120 and close 140, it counts to 120. At 130 it counts to
		// 140, and at 140 it ends. A systime equal to open_time falls into the second branch.
		if (open_time-Cyrador.Game.HallInfo.instance.systime> 0)
		{
			InvokeRepeating("countdown",0,1);
			totaltime = open_time;
			_timeState = TimeState.openTime;
		}
		else if(Cyrador.Game.HallInfo.instance.systime>=open_time&& close_time-Cyrador.Game.HallInfo.instance.systime>0)
		{
			
			totaltime = close_time;
			_timeState = TimeState.closeTime;
			InvokeRepeating("countdown",0,1);
		}
		else 
		{
			_timeState = TimeState.endTime;
			// Each reply calls startValue again, so while the server keeps sending past times this
			// polls once a second.
			Invoke("RequireBastTimeUrl", 1);

		}

	}

	//倒计时操作
	void countdown()
	{
		lasttime =totaltime-Cyrador.Game.HallInfo.instance.systime;

		if(lasttime<=0)
		{
			CancelInvoke();
			startValue();
		}
	}


	/// <summary>
	/// 请求爆庄大厅时间.
	/// </summary>
	public void RequireBastTimeUrl()
	{
		string url = Configs.HttpServerUrl + "/main/special_rooms.php?ac=freshenTime&sessionKey=" + UserData.sessionKey;

		BJRequestURL.RequestTextUrl (url, delegate(object data) {
			if (data == null) {
				return;
			}
			string okData = data.ToString ();
			if (string.IsNullOrEmpty (okData)) {
				return;
			}
			Hashtable respone_data = (Hashtable)MiniJSON.jsonDecode(okData);
			AnalyBeginTimeData(respone_data);
		});
	}



	void AnalyBeginTimeData(Hashtable data)
	{
		if(data==null)
		{
			return;
		}
		// Only ret 0 is used. Any other value keeps the old times and starts no timer.
		int ret=System.Convert.ToInt32(data ["ret"]);
		if(ret==0)
		{
			open_time=System.Convert.ToInt32(data ["open_time"]);
			close_time=System.Convert.ToInt32(data ["close_time"]);
			Cyrador.Game.HallInfo.instance.systime=System.Convert.ToInt32(data ["systime"].ToString());
			startValue();
			Debug.Log("***解析爆庄开始时间数据*****:"+Cyrador.Game.HallInfo.instance.systime+"/"+MiniJsonExtensions.toJson(data));
		}
	}




}
