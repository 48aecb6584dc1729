/*
 * Drives one row of the free-chips list. The list panel hands it a server hashtable and a
 * FreeType, and the matching setup method fills the labels, stores the claim Url and picks one of
 * three buttons through SetButtType. _buttType gates both click handlers, so a click only acts
 * while its own button is the active one. A claim sends a request to Url and shows a loading
 * overlay. The callback routes the decoded reply to the Rece method for the same _freeType, which
 * credits HallInfo's gold total, plays the gold animation and sets the next button. Timed rows
 * tick once a second through InvokeRepeating("countdown"), measuring totalTime against
 * HallInfo.instance.systime.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Cyrador.Game;
using Cyrador.Simulation.Game;

public class HallFreeChipInfo : MonoBehaviour
{

	/// <summary>
	/// Values are set explicitly from 1; none is 0 and SetFreeInfo has no branch for it.
	/// </summary>
	public enum FreeType
	{
		none,
		daily_bonus = 1,
		time_bonus = 2,
		bankrupt = 3,
		like_count = 4,
		vip_bonus = 5
	}

	/// <summary>
	/// Selects which of the three button objects SetButtType shows; exactly one is active after
	/// each call.
	/// </summary>
	public enum ButtType
	{
		RECEBUTT,
		//领取
		NORECEBUTT,
		DOINGBUTT
	}

	private FreeType _freeType;
	private ButtType _buttType;
	public Text nameTxt;
	public Text numText;
	//领取
	public GameObject noReceButt;
	public GameObject ReceButt;
	public GameObject doingButt;

	/// <summary>
	/// Label inside doingButt that shows the remaining time; looked up in Start and again in
	/// Timebonus.
	/// </summary>
	private Text timeLabel;
	/// <summary>
	/// Claim endpoint copied from the server's bonus_url field; it stays empty until a time_bonus,
	/// bankrupt or vip_bonus setup runs.
	/// </summary>
	string Url = string.Empty;
	/// <summary>
	/// Seconds left, recomputed on each tick by checkMaxTime as totalTime minus server time.
	/// </summary>
	int lastTime = 0;
	/// <summary>
	/// An end moment on the same clock as HallInfo.instance.systime, not a duration.
	/// </summary>
	int totalTime = 0;
	/// <summary>
	/// Bankrupt amount saved at setup so that RecebankRupt can show and credit it; the claim reply
	/// is not read for an amount.
	/// </summary>
	long nextGold = 0;
	
	/// <summary>
	/// Five offsets passed unchanged to HallTimeGift.PlayGoldAnim with every claim animation.
	/// </summary>
	Vector3[] goldPoslist = new Vector3[]{
			new Vector3(44f, 125f, 0),
			new Vector3(-38f, 120f, 0),
			new Vector3(90f, 130f, 0),
			new Vector3(134f, 157f, 0),
			new Vector3(15f, 167f, 0)
		};

	/// <summary>
	/// Only noReceButt and doingButt get listeners here. The list panel calls SetFreeInfo right
	/// after cloning the row, before Start runs, which is why Timebonus looks timeLabel up itself.
	/// </summary>
	void Start ()
	{
		timeLabel = doingButt.transform.Find("Text").GetComponent<Text> ();
		UUIEventListener.Get (noReceButt).onClick += NorReceiveClick;
		UUIEventListener.Get (doingButt).onClick += lookClick;
	}

	private GameObject load;
	int handlerid;

	/// <summary>
	/// Acts only while DOINGBUTT is shown; for vip_bonus it opens a warning whose text depends on
	/// whether the player's vip level is above zero.
	/// </summary>
	void lookClick (GameObject obj)
	{
		SoundsManager.Tap ();
		if (_buttType != ButtType.DOINGBUTT)
			return;
		if (_freeType == FreeType.daily_bonus) {
		} else if (_freeType == FreeType.like_count) {
		} else if (_freeType == FreeType.vip_bonus) {
			if (HallInfo.instance.player.vip <= 0) {
				string str1 = Localization.instance.Get ("vipRebate");
				FPAlertDialog.showDialog (gameObject, null, FPAlertDialog.AlertStyle.Warnning, str1);
			} else {
				string str = Localization.instance.Get ("vipFanDianTip");
				FPAlertDialog.showDialog (gameObject, null, FPAlertDialog.AlertStyle.Warnning, str);
			}
		}
	}

	/// <summary>
	/// Claim path: it runs only while NORECEBUTT is active and the row is time_bonus, bankrupt or
	/// vip_bonus. The request id goes to handlerid and the overlay to load, so deletLoading can
	/// undo both.
	/// </summary>
	void NorReceiveClick (GameObject obj)
	{
		SoundsManager.Tap ();
		if (_buttType != ButtType.NORECEBUTT)
			return;
		if (_freeType == FreeType.time_bonus || _freeType == FreeType.bankrupt || _freeType == FreeType.vip_bonus) {
			//调用接口领取
			handlerid = BGHttpRequest.simpleRequest (new HttpRequestCallBack ((data) => {
				// The overlay and request id are cleared first; a null reply, or one that does not
				// decode to a Hashtable, stops here and leaves the buttons as they were.
				deletLoading ();
				if (data == null) return;
				string json = data.ToString ();
				Hashtable hashauthresult = MiniJSON.jsonDecode (json) as Hashtable;
				if (hashauthresult == null) {
					return;
				}
				// _freeType is read when the reply arrives; only SetFreeInfo changes it.
				if (_freeType == FreeType.time_bonus) {
					ReceTimebonus (hashauthresult);
				} else if (_freeType == FreeType.bankrupt) {
					RecebankRupt (hashauthresult);
				} else if (_freeType == FreeType.vip_bonus) {
					ReceVipbonus (hashauthresult);	
				}
			}), BGHttpRequest.RequestType.TEXT, Url, false, false);
			string str = Localization.instance.Get ("NetworkAnomaly1");
			load = FPAlertDialog.showloading (transform, Vector3.zero);
		}
	}

	//更新数据界面
	public void SetFreeInfo (Hashtable hashdata, FreeType _free_type)
	{
		// The type is stored first because SetButtType and the claim handlers branch on it.
		_freeType = _free_type;
		if (_freeType == FreeType.daily_bonus) {
			daily (hashdata);
		} else if (_freeType == FreeType.time_bonus) {
			Timebonus (hashdata);
		} else if (_freeType == FreeType.bankrupt) {
			bankRupt (hashdata);
		} else if (_freeType == FreeType.like_count) {
			likeCount (hashdata);
		} else if (_freeType == FreeType.vip_bonus) {
			Vipbonus (hashdata);
		}
	}

	//每日签到 daily_bonus
	void daily (Hashtable hashdata)
	{
		nameTxt.text = Localization.instance.Get ("qianDaofreeName");
		numText.text = string.Empty;
		SetButtType (ButtType.DOINGBUTT);
	}
	//三小时登录领金币 time_bonus
	void Timebonus (Hashtable hashdata)
	{
		// Stores the server time in HallInfo so the countdown measures against it. A missing key
		// yields null, which Convert reads as 0.
		int systime = System.Convert.ToInt32 (hashdata ["systime"]);
		HallInfo.instance.systime = systime;
		int state = System.Convert.ToInt32 (hashdata ["state"]);
		Url = System.Convert.ToString (hashdata ["bonus_url"]);
		long bonuschips = System.Convert.ToInt64 (hashdata ["bonuschips"]);
		Hashtable threehour = hashdata ["threehour"] as Hashtable;

		int total = System.Convert.ToInt32 (threehour ["total"]);
		int time = System.Convert.ToInt32 (threehour ["time"]);
		int seq = System.Convert.ToInt32 (threehour ["seq"]);
		Hashtable idx = threehour ["idx"] as Hashtable;

		// idx may be absent; timelen and bonus then fall back to 0, so totalTime equals
		// threehour's time.
		int timelen = idx != null ? System.Convert.ToInt32 (idx ["timelen"]) : 0;
		long bonus = idx != null ? System.Convert.ToInt64 (idx ["bonus"]) : 0;

		nameTxt.text = Localization.instance.Get ("timeFreeName");
		timeLabel = doingButt.transform.Find ("Text").GetComponent<Text> ();

		// Example: time 1000 and timelen 600 give totalTime 1600; with systime 1300 the first tick
		// shows 05:00.
		totalTime = time + timelen;
		numText.text = seq + "/" + total;
		// State 1 starts the countdown on DOINGBUTT and state 0 offers the claim; any other state
		// leaves the buttons untouched.
		if (state == 1) {
			SetButtType (ButtType.DOINGBUTT);
			// CancelInvoke before InvokeRepeating keeps a single ticking countdown when the row is
			// set up or claimed again.
			CancelInvoke ();
			InvokeRepeating ("countdown", 0, 1);
		} else if (state == 0) {
			SetButtType (ButtType.NORECEBUTT);
		}
	}
	//破产领金币 bankrupt
	void bankRupt (Hashtable hashdata)
	{
		if (hashdata != null) {
			int state = System.Convert.ToInt32 (hashdata ["state"]);
			long bonus = System.Convert.ToInt64 (hashdata ["bonus"]);
			int time = System.Convert.ToInt32 (hashdata ["time"]);
			int total = System.Convert.ToInt32 (hashdata ["total"]);
			Url = System.Convert.ToString (hashdata ["bonus_url"]);
			int count = System.Convert.ToInt32 (hashdata ["count"]);
			nextGold = bonus;
			// Here time is a remaining duration, so it is added to the stored server time; systime
			// 1000 and time 300 give totalTime 1300.
			totalTime = HallInfo.instance.systime + time;
			numText.text = Localization.instance.Get ("JiuJiJinTip");
			nameTxt.text = Localization.instance.Get ("almsFreeName");
			// State 1 with time left shows the countdown, and state 1 with none left offers the
			// claim. Other states show RECEBUTT, which SetButtType labels with the receive text
			// for this type.
			if (state == 1) {
				SetButtType (ButtType.NORECEBUTT);
				if (time > 0) {
					SetButtType (ButtType.DOINGBUTT);
					CancelInvoke ();
					InvokeRepeating ("countdown", 0, 1);
				} else {
					SetButtType (ButtType.NORECEBUTT);
				}
			} else {
				SetButtType (ButtType.RECEBUTT);
			}
		}
	}
	//牌局有赞奖励 like_count
	void likeCount (Hashtable hashdata)
	{
		if (hashdata != null) {
			int count = System.Convert.ToInt32 (hashdata ["count"]);
			int total = System.Convert.ToInt32 (hashdata ["total"]);
			// Progress reads count/total, e.g. 2/10; this row only offers the view button.
			numText.text = count + "/" + total;
			nameTxt.text = Localization.instance.Get ("dianZanName");
			SetButtType (ButtType.DOINGBUTT);
		}
	}
	//Vip反点奖励 vip_bonus
	void Vipbonus (Hashtable hashdata)
	{
		if (hashdata != null) {
			int state = System.Convert.ToInt32 (hashdata ["state"]);
			int vip = System.Convert.ToInt32 (hashdata ["vip"]);
			long bonus = System.Convert.ToInt64 (hashdata ["bonus"]);
			Url = System.Convert.ToString (hashdata ["bonus_url"]);
			// State 1 offers the claim; otherwise the view button, whose click shows the vip tip.
			numText.text = bonus + "";
			nameTxt.text = Localization.instance.Get ("vipFreeName");
			if (state == 1) {
				SetButtType (ButtType.NORECEBUTT);
			} else {
				SetButtType (ButtType.DOINGBUTT);
			}
		}
	}

	//领取  破产领金币
	void RecebankRupt (Hashtable hashdata)
	{
		if (hashdata != null) {
			int ret = System.Convert.ToInt32 (hashdata ["ret"].ToString ());
			// ret 0 is success: the amount shown and credited is nextGold from setup. The list is
			// then rebuilt through HallFreeChipManger, which destroys this row with the others.
			// Any other ret shows the failure text and RECEBUTT.
			if (ret == 0) {
				GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("getGiftText", string.Empty) + nextGold);
				HallInfo.instance.player.golds += nextGold;
				// The animation starts at the claim button's local position and goes to a fixed
				// end point.
				Vector3 sourcePos = noReceButt.transform.localPosition;
				Vector3 endpos = new Vector3 (174f, 286f, 0);
				playgoldAnim (sourcePos, endpos, nextGold, goldPoslist);
				HallFreeChipManger.intance.refashListObj ();
			} else {
				GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("getGiftText1", string.Empty));
				SetButtType (ButtType.RECEBUTT);
			}
		}
	}

	//领取三小时
	void ReceTimebonus (Hashtable hashdata)
	{
		if (hashdata != null) {
			// The server time is refreshed from the reply before any new countdown is measured
			// against it.
			int systime = System.Convert.ToInt32 (hashdata ["systime"]);
			HallInfo.instance.systime = systime;
			int state = System.Convert.ToInt32 (hashdata ["state"]);
			long bonuschips = System.Convert.ToInt64 (hashdata ["bonuschips"]);
			// Gold is credited only when state is 0 and bonuschips is above 0; the row is
			// refreshed either way.
			if (state == 0 && bonuschips > 0) {
				HallInfo.instance.player.golds += bonuschips;
				Vector3 sourcePos = noReceButt.transform.localPosition;
				Vector3 endpos = new Vector3 (174f, 286f, 0);
				playgoldAnim (sourcePos, endpos, bonuschips, goldPoslist);
 			}

			//刷新自己界面
			Hashtable threehour = hashdata ["threehour"] as Hashtable;

			int time = System.Convert.ToInt32 (threehour ["time"]);
			int seq = System.Convert.ToInt32 (threehour ["seq"]);
			Hashtable idx = threehour ["idx"] as Hashtable;
			//判断是否领完

			if (seq < 5) {
				SetButtType (ButtType.DOINGBUTT);
			} else {
				SetButtType (ButtType.RECEBUTT);
				//隐藏倒计时
			}
			numText.text = seq + "/" + 5;
			// A present idx means another stage follows: totalTime is rebuilt as in Timebonus, the
			// countdown restarts and HallTimeGift gets the same threehour data. Without idx,
			// HallTimeGift gets null with the seq.
			if (idx != null) {
				//可以再次领取
				int timelen = System.Convert.ToInt32 (idx ["timelen"]);
				long bonus = System.Convert.ToInt64 (idx ["bonus"]);
				//设置服务器now
				HallInfo.instance.systime = systime;
				totalTime = time + timelen;
				CancelInvoke ();
				InvokeRepeating ("countdown", 0, 1);
				//倒计时中
				//更新下界面的信息
				HallTimeGift.intance.SetCountDown (threehour, seq);
			} else {
				HallTimeGift.intance.SetCountDown (null, seq);
			}
		}
	}

	//fandian
	void ReceVipbonus (Hashtable hashdata)
	{
		if (hashdata != null) {
			int result = -1;
			result = System.Convert.ToInt32 (hashdata ["result"]);
			// result 0 is success: user info is reloaded, the returned bonus is added locally and
			// animated, and RECEBUTT is shown. Any other result shows the server's msg and returns
			// to the view button.
			if (result == 0) {
				Global.reloadUserInfo ();
				long bonus = System.Convert.ToInt64 (hashdata ["bonus"]);
				string str = string.Format (Localization.instance.Get ("rebate_success"), bonus);
				HallInfo.instance.player.golds += bonus;
				Vector3 sourcePos = noReceButt.transform.localPosition;
				Vector3 endpos = new Vector3 (174f, 286f, 0);
				playgoldAnim (sourcePos, endpos, bonus, goldPoslist);

				SetButtType (ButtType.RECEBUTT);
			} else {
				string msg = Convert.ToString (hashdata ["msg"]);
				FPAlertDialog.showDialog (gameObject, null, FPAlertDialog.AlertStyle.Warnning, msg);
				SetButtType (ButtType.DOINGBUTT);
			}
		}
	}

	//set buttType
	void SetButtType (ButtType buttType)
	{
		// Activates one button, then rewrites the labels. The bankrupt branch overrides the
		// RECEBUTT label with the receive text, and time_bonus leaves doingButt's text to the
		// countdown.
		_buttType = buttType;
		ReceButt.SetActive (_buttType == ButtType.RECEBUTT);
		doingButt.SetActive (_buttType == ButtType.DOINGBUTT);
		noReceButt.SetActive (_buttType == ButtType.NORECEBUTT);
		ReceButt.transform.Find ("Text").GetComponent<Text> ().text = LangPack.getLang ("already_take", string.Empty);
		noReceButt.transform.Find ("Text").GetComponent<Text> ().text = LangPack.getLang ("receive", string.Empty);
		if (_freeType == FreeType.daily_bonus) {
			doingButt.transform.Find ("Text").GetComponent<Text> ().text = Localization.instance.Get ("view");
		} else if (_freeType == FreeType.time_bonus) {
		} else if (_freeType == FreeType.bankrupt) {
			ReceButt.transform.Find ("Text").GetComponent<Text> ().text = LangPack.getLang ("receive", string.Empty);
		} else if (_freeType == FreeType.like_count) {
			doingButt.transform.Find ("Text").GetComponent<Text> ().text = Localization.instance.Get ("view");
		} else if (_freeType == FreeType.vip_bonus) {
			doingButt.transform.Find ("Text").GetComponent<Text> ().text = Localization.instance.Get ("view");
		}
	}

	/// <summary>
	/// Runs once a second while invoked. At or below zero it cancels every Invoke on this
	/// component, clamps lastTime to 0 and offers the claim button.
	/// </summary>
	void countdown ()
	{
		//设置还有多久
		checkMaxTime ();
		if (lastTime <= 0) {
			CancelInvoke ();
			lastTime = 0;
			//切换三小时按钮
			SetButtType (ButtType.NORECEBUTT);
		}
		updateTimeShow ();
	}

	void updateTimeShow ()
	{
		if (timeLabel == null)
			return;
		// Zero clears the label; time_bonus rows also switch to the claim button here.
		if (lastTime <= 0) {
			timeLabel.text = string.Empty;
			//设置领取按钮显示
			if (_freeType == FreeType.time_bonus) {
				SetButtType (ButtType.NORECEBUTT);
			}
		} else if (lastTime > 3600) {
			timeLabel.text = string.Empty + lastTime / 60 / 60 + ":" + (lastTime / 60 % 60).ToString ("00") + ":" + (lastTime % 60).ToString ("00");
		} else {
			timeLabel.text = string.Empty + (lastTime / 60).ToString ("00") + ":" + (lastTime % 60).ToString ("00");
		}
	}

	void checkMaxTime ()
	{
		// Reads the shared server time on every tick, so the result changes only as
		// HallInfo.instance.systime changes.
		lastTime = totalTime - HallInfo.instance.systime;
	}

	void playgoldAnim (Vector3 StartPos, Vector3 EndPos, long _currbonuschips, Vector3[] _goldPoslist)
	{
		HallTimeGift.intance.PlayGoldAnim (StartPos, EndPos, _currbonuschips, _goldPoslist);
	}

	/// <summary>
	/// Destroys the overlay at once and cancels the tracked request if one is set. Both fields are
	/// cleared, so a second call does nothing more.
	/// </summary>
	public void deletLoading ()
	{
		if (load != null) {
			DestroyImmediate (load);
			load = null;
		}
		if (handlerid > 0) {
			BGHttpRequest.cancelRequest (handlerid);
			handlerid = 0;
		}
	}

	/// <summary>
	/// Destroying the row also drops its overlay and any tracked request.
	/// </summary>
	void OnDestroy ()
	{
		deletLoading ();
	}
}
