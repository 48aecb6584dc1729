/*
 * Requests the red-packet schedule on Start and starts a once-a-second countdown toward
 * redpack.stime only when state is 0, my_redpack is absent and can_total is nonzero. countdown
 * compares stime with the shared HallInfo.systime. Once that time is reached, it calls startValue,
 * which finds the time passed, starts nothing and clears isStart.
 */
using System;
using UnityEngine;
using System.Collections;

public class HallStartRedPackData : MonoBehaviour
{
	public static HallStartRedPackData intance = null;
	int lasttime =0;
	int totaltime =0;
	int nextTime=0;
	Hashtable MyRedpack;
	bool isStart=false;
	void Awake()
	{
		intance=this;
	}

	void Test()
	{
		Cyrador.Game.HallInfo.instance.systime = 1436863200;
		totaltime =1436863234;
		
		startValue ();
	}


	void Start ()
	{
		RequireRedPackTime_Url ();
	}




	/// <summary>
	/// 请求红包时间
	/// </summary>
	public void RequireRedPackTime_Url()
	{
		string url = Configs.HttpServerUrl + "/activity/redpack/mobile.php?&sessionKey=" + UserData.sessionKey;
		BJRequestURL.RequestTextUrl (url, delegate(object data) {
			if (data == null) {
				return;
			}
			string okData = data.ToString ();
			if (string.IsNullOrEmpty (okData)) {
				return;
			}
			Hashtable respone_data = (Hashtable)MiniJSON.jsonDecode(okData);

		  	int state=Convert.ToInt32(respone_data ["state"]);
			MyRedpack= (Hashtable)respone_data ["my_redpack"];

			Hashtable redPack= (Hashtable)respone_data ["redpack"];
			Hashtable nextPack= (Hashtable)respone_data ["next_redpack"];
			nextTime=Convert.ToInt32(redPack ["countdown"]);
			totaltime=Convert.ToInt32(redPack ["stime"]);
			int  count=Convert.ToInt32(redPack["can_total"]);

			// If any of the three conditions fails, no countdown is started.
			if(state==0&&MyRedpack==null&&count!=0)
			{
				// An stime at or before systime is logged and dropped without a timer.
				if((totaltime -Cyrador.Game.HallInfo.instance.systime)<=0)
				{
					Debug.LogError("activePointNum---"+Cyrador.Game.HallInfo.instance.pointInfo.activePointNum);
					return;
				}
				startValue();
			}


		});
	}


		void startValue()
		{
					CancelInvoke ();
					
		
			
				// The comparison is strict: when stime equals systime, no timer starts.
				if (totaltime>Cyrador.Game.HallInfo.instance.systime)
				{
					InvokeRepeating("countdown",0,1);
					isStart = true;
				}
				else if(isStart)
				{
					isStart=false;
				}
		}

		//倒计时操作
		void countdown()
		{
			if(intance==null)
			{
				return;
			}
			lasttime=totaltime-Cyrador.Game.HallInfo.instance.systime;
			if(lasttime<=0)
			{
				CancelInvoke();
				startValue();
			}
		}



}
