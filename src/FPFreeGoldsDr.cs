/*
 * Drives a five-day sign-in reward panel. Awake clones the five day cells into grid and keeps them
 * in fpdayItemlist at indexes 0 to 4, which every setter indexes. Callers set day and islogin
 * before reward, and DailyRewardStones before reward if the fifth cell should show stones;
 * AlllReward separately writes each day's gold and stones. When islogin is "0", the confirm button
 * disables itself and asks freeBt to send the claim. Closing destroys the panel and opens the
 * hall's register dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class FPFreeGoldsDr : MonoBehaviour
{
    public Transform grid;

    private string _day;
    private string _islogin;
    private ArrayList _reward;
    private Hashtable _AlllReward;
    public Text buttTxt;
    public UUIEventListener sureButt;
    public UUIEventListener closeButt;
    public GameObject closebutt;

	/// <summary>
	/// When this is null, a claim click only disables the button and sends nothing.
	/// </summary>
	public FPFreeBtDr freeBt{ get; set; }

	/// <summary>
	/// The reward setter and the buttons act only on "0" and "1"; any other value leaves the cells
	/// and the button unchanged.
	/// </summary>
	public string islogin{ set{_islogin = value;}}

    public string day 
    { 
        get { return _day; }
        set { _day = value; }
    }
	
    public int DailyRewardStones
    {
        get { return dailyRewardStones; }
        set { dailyRewardStones = value; }
    }

	private List<FPDayDr> fpdayItemlist = new List<FPDayDr>();
	/// <summary>
	/// Stays -1 unless it is set before reward, in which case the fifth cell shows -1 stones.
	/// </summary>
	private int dailyRewardStones = -1;
	/// <summary>
	/// Keys are day numbers converted to int, and each writes to cell key-1, so key "3" writes
	/// fpdayItemlist[2] and a key outside 1 to 5 throws. Each value must be a Hashtable with
	/// "golds"; key 5 also reveals and fills the stones label.
	/// </summary>
	public Hashtable  AlllReward
    {
        get { return _AlllReward; }
		set { _AlllReward = value;
			Debuger.LogError("_AlllReward____"+_AlllReward.toJson());
			if(_AlllReward != null){
				foreach (DictionaryEntry item in _AlllReward) {
					Hashtable h = item.Value as Hashtable;
					FPDayDr day = fpdayItemlist[Convert.ToInt32(item.Key)-1];
					if (day != null) {
						day.goldtext.text = NumberUtil.formatAddDou(Convert.ToString(h["golds"])) + Localization.instance.Get ("chip");
					}
					if (Convert.ToInt32(item.Key) == 5 && day!=null ) {
						day.stoneValue.gameObject.SetActive(true);
						day.goldtext.text = NumberUtil.formatAddDou(Convert.ToString(h["golds"])) + Localization.instance.Get ("chip");
						day.stoneValue.text = Convert.ToString(h["stones"]) + Localization.instance.Get ("gem");
					}
				}
			}
        }
    }
	/// <summary>
	/// Reads _day and _islogin, so set day and islogin first. _reward[day] (the day's gold, as the claim pays) is shown
	/// on the highlighted cell.
	/// </summary>
	public ArrayList reward
    {
        get { return _reward; }
        set
        { 
            _reward = value;
            int day = Convert.ToInt32(_day);
            if (_islogin == "0")
            {//未领取
                // The clamp keeps the index on the five cells: day 7 becomes 4, so cells 0 to 3
                // show had and cell 4 shows now.
                if(day>4)
                {
                    day = 4;
                }
                fpdayItemlist[day].goldtext.text =NumberUtil.formatAddDou(_reward[day].ToString())+Localization.instance.Get("chip");
                // Cells before day become had and the rest become none; the current cell is then
                // overridden to now.
                for (int i = 0; i < 5; i++)
                {
                    FPDayDr daydr = fpdayItemlist[i];
                    daydr.dayNum = i;
                    if (i < day)
                    {
                        daydr.dayType = FPDayDr.DayType.had;
                    }
                    else
                    {
                        daydr.dayType = FPDayDr.DayType.none;
                    }
                }
                FPDayDr daythis = fpdayItemlist[day];
                daythis.dayNum = day;
                daythis.dayType = FPDayDr.DayType.now;
                if (day == 4)
                {
                    fpdayItemlist[day].showPrizeInfo.SetActive(true);
                    fpdayItemlist[day].stoneValue.transform.gameObject.SetActive(true);
                    fpdayItemlist[day].stoneValue.text = dailyRewardStones.ToString() + Localization.instance.Get("gem");
                }
            }
            else if (_islogin == "1")
            {//已领取，补领
                // Here the cell just claimed is day-1. With day 3, cells 0 to 2 become had, cells
                // 3 and 4 become none, and cell 2 is then set to again. day must be at least 1
                // here.
                if(day>5)
                {
                    day = 5;
                }
                int day0 = day-1;
                fpdayItemlist[day0].goldtext.text = NumberUtil.formatAddDou(_reward[day0].ToString())+Localization.instance.Get("chip");
                for (int j = 0; j < 5; j++)
                {
                    FPDayDr daydr = fpdayItemlist[j];
                    daydr.dayNum = j;
                    if (j < day)
                    {
                        daydr.dayType = FPDayDr.DayType.had;
                    }
                    else
                    {
                        daydr.dayType = FPDayDr.DayType.none;
                    }
                }
                FPDayDr daythis = fpdayItemlist[day0];
                daythis.dayNum = day0;
                daythis.dayType = FPDayDr.DayType.again;
                if (day0 == 4)
                {
                    fpdayItemlist[day0].showPrizeInfo.SetActive(true);
                    fpdayItemlist[day0].stoneValue.transform.gameObject.SetActive(true);
                    fpdayItemlist[day0].stoneValue.text = dailyRewardStones.ToString()+Localization.instance.Get("gem");
                }

            }
            setButtState(_islogin);
        }
    }


	// Use this for initialization
	void Awake () {
		float valueX = -350f;
		float valueY = 0f;
		for (int i = 1; i < 6; i++) {
			GameObject Obj = CloneObj (grid, "Hall_SignPrizeItem");
			Obj.transform.localPosition =new Vector3 (valueX,valueY,0);
		    FPDayDr daydr = Obj.GetComponent<FPDayDr>();
			daydr.daytxt.text = Localization.instance.Get ("prizeday_" + i);
			daydr.light.transform.GetChild (i - 1).gameObject.SetActive (true);
			fpdayItemlist.Add (daydr);
			valueX += 170f;
		}
	}

    void Start()
    {
        sureButt.gameObject.SetActive(true);
        // Both close controls lead to destroy; the confirm button leads to ReceiveGiftClick.
        closeButt.onClick += new UUIEventListener.VoidDelegate(destroy);
        UUIEventListener.Get(closebutt).onClick += new UUIEventListener.VoidDelegate(destroy);
        UUIEventListener.Get(sureButt.gameObject).onClick += new UUIEventListener.VoidDelegate(ReceiveGiftClick);
        FPanelHelper.ButtEnlargeAnim(sureButt.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.07f);
    }

    private void setButtState(string _login)
    {
        if (_login == "0")
        {
            buttTxt.text = Localization.instance.Get("email_receive");
            sureButt.enabled = true;
            BGTools.changeButtUI(sureButt.transform, Color.white);
        }
        else if (_login == "1")
        {
            buttTxt.text = Localization.instance.Get("diamond_receive_success_button_name");
            sureButt.enabled = false;
            BGTools.changeButtUI(sureButt.transform, Color.grey);
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="obj"></param>
    private void ReceiveGiftClick(GameObject obj)
    {
        // Only the unclaimed state sends a claim, and it disables the button before sending; in
        // the claimed state a click only re-applies the claimed label.
        if (_islogin == "0")
        {//领取
            sureButt.enabled = false;
            buttTxt.text = Localization.instance.Get("email_receive");
            signPrizeUrl();
        }
        else if (_islogin == "1")
        {
            buttTxt.text = Localization.instance.Get("diamond_receive_success_button_name");
            sureButt.enabled = false;
        }
    }

    public void signPrizeUrl()
    {
        if (freeBt != null)
        {
            freeBt.GetComponent<FPFreeBtDr>().againSignPrizeUrl();
        }
    }

    private void destroy(GameObject obj)
    {
        // Destroy takes effect at the end of the frame, so the dialog switch below still runs.
        Destroy(this.gameObject);
		if (HallSceneManager.intance != null) {
			HallSceneManager.intance.OpenOtherDialog (HallSceneManager.HallDialog.register);
		}
    }

    /// <summary>
    /// 克隆预制体
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="name">预制体名字</param>
    /// <returns>预制体克隆</returns>
    private GameObject CloneObj(Transform parent, string name)
    {
        GameObject clone = Resources.Load(name) as GameObject;
        clone = Instantiate(clone) as GameObject;
        clone.transform.SetParent(parent);
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = Vector3.zero;
        return clone;
    }
}
