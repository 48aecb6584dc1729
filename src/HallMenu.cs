/*
 * Keeps the three hall red dots in step with HallInfo.instance.pointInfo. Start hides them,
 * replaces pointInfo with a fresh HallHotPointInfo and binds its three counts to the setters. Each
 * setter stores its count and calls showHot to redraw all three dots. The item count is also
 * forwarded through the static _callBack, which HallMallManger sets to drive its own tab badge.
 */
using UnityEngine;
using System.Collections;
using Cyrador.Game;
using hs.framework.data.binding;

public class HallMenu : MonoBehaviour
{

	public static HallMenu intance;

	public UnityEngine.UI.Image propPoint; 		//道具小红点
	public UnityEngine.UI.Image emailPoint; 	//邮箱小红点
	public UnityEngine.UI.Image activePoint; 	//活动小红点
	
	public delegate void callbackMallPoint (int num);
    public static callbackMallPoint _callBack = null;   // 道具小红点回调
	
	private int _SetPropPoint = 0;
	private int _SetEmailPoint = 0;
	private int _SetActivePoint = 0;


    #region 绑定服务器发送的小红点全局变量

    public int SetPropPoint   // 道具小红点
	{
		get {
			return _SetPropPoint;}
		set                 
		{
			// When propPoint is missing, the value is not stored and the callback does not fire.
			if( null == propPoint)
				return;
			
			_SetPropPoint = value;

            if (_callBack != null) {
                _callBack(value);
            }

			showHot();
		}
	}

	public int SetEmailPoint  // 邮件小红点
	{
		get {
			return _SetEmailPoint;}
		set                
		{
			if( null == emailPoint)
				return;
			
			_SetEmailPoint = value;
			
			// The unread count is written as text into the child named txtText.
			emailPoint.transform.FindChild("txtText").GetComponent<UnityEngine.UI.Text>().text=value.ToString();
			
			showHot();
			
		}
	}

	public int SetActivePoint   // 活动小红点
	{
		get {return _SetActivePoint;}
		set                
		{
			// Unlike the other two setters, this one stores the value before checking for a
			// missing image.
			_SetActivePoint = value;

			if( null == activePoint)
			{
				return;
			}
			
			showHot();
		}
	}
	#endregion
	
	void Awake () {
		
		intance = this;
		
		
	}
	
	// Use this for initialization
	void Start ()
	{		
		
		hideHot();
		
		// A fresh instance replaces any earlier counters, and the binding attaches to this new
		// object.
		HallInfo.instance.pointInfo = new HallHotPointInfo ();
		
		Binding.bind (HallInfo.instance.pointInfo, this, new Hashtable () {
			
			{ "propPointNum", 		"SetPropPoint" },  // 道具
			{ "emailAllPointNum", 	"SetEmailPoint" }, // 未读邮件数
			{ "activePointNum", 	"SetActivePoint" } // 活动是否有更新 判断
		});	
		
	}
	
	// 隐藏所有小红点
	void hideHot()
	{
		activePoint.enabled = false;
		emailPoint.gameObject.SetActive(false);
		propPoint.enabled = false;
	
	}
	
	// 显示所有小红点
	void showHot()
	{
		activePoint.enabled = _SetActivePoint>0;
		emailPoint.gameObject.SetActive((_SetEmailPoint>0));
		propPoint.enabled = _SetPropPoint>0;
	}
}
