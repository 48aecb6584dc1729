/*
 * Drives the NGUI bast-event panel. It counts down to the event's opening or closing time from the
 * shared HallBastRoom times and opens the help or top panel on button clicks. Update reruns
 * startValue every steptime seconds, which restarts a one-second countdown. countdown recomputes
 * the seconds left from HallInfo.instance.systime, and updateTimeShow formats them. Click
 * listeners are added in OnEnable and removed in OnDisable, so a disabled panel ignores clicks.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Map = System.Collections.Hashtable;
using UnityEngine.UI;
using Cyrador.Game;

public class HallBastButtFuction : MonoBehaviour {

// Use this for initialization
    public ButttonEventListener helpButt;
    public ButttonEventListener topButt;
    public ButttonEventListener closeButt;

    public UILabel tip1;
    public UISprite Bastlogo;
    public UILabel timeLabel;

    int Min_time = 10;

    float steptime = 3f;

    
    private int totaltime;
    private int lasttime;
    private GameObject UIRoot_3D;
    private float lastime;

    /// <summary>
    /// _state starts at open, the enum's zero value, and switches to close once, after the event
    /// times first arrive.
    /// </summary>
    public enum StartState
    {
        open,
        close,
    }

    private StartState _state;
    public GameObject roomButt;
	
	void OnEnable ()
	{
		helpButt.click+=handleMessage;
		topButt.click+=handleMessage;
		closeButt.click+=handleMessage;
	}

	void OnDisable ()
	{
		helpButt.click-=handleMessage;
		topButt.click-=handleMessage;
		closeButt.click-=handleMessage;
	}

	void Start ()
	{
        tip1.gameObject.SetActive(false);
        timeLabel.gameObject.SetActive(false);
        UIRoot_3D = GameObject.Find("UI Root (3D)").gameObject;

        // Only the exact en_US language gets the English logo; every other language gets the
        // Chinese sprite.
        if (LangPack.defaultLang == "en_US")
        {

            Bastlogo.spriteName = "bast_en";
        }
        else
        {
            Bastlogo.spriteName = "bast_ch";
        }
        Bastlogo.MakePixelPerfect();

        lastime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.time >= lastime + steptime)
        {
            lastime = Time.time;
            startValue();
        }

        if (_state == StartState.open)
        {
            // This runs the first refresh as soon as either static time is set, without waiting
            // for the three-second step.
            if (HallBastRoom.open_time>0||HallBastRoom.close_time>0)
            {
                startValue();
                _state = StartState.close;
                
            }
        }
    }

	void handleMessage (GameObject obj)
	{
		// The help and top panels load from Resources under the 3D root's Camera/Panel at local z
		// -20 and unit scale.
		Transform panelTransform = UIRoot_3D.transform.FindChild("Camera/Panel").transform;
		if(obj ==helpButt.gameObject ){
			GameObject temp = Instantiate (Resources.Load ("bast_info")) as GameObject;
			temp.transform.parent = panelTransform;
			temp.transform.localPosition =new Vector3 (0,0,-20f);
			temp.transform.localScale = new Vector3 (1,1,1);
		}else if(obj ==topButt.gameObject ){
            GameObject temp = Instantiate(Resources.Load("topPanel")) as GameObject;
            temp.transform.parent = panelTransform;
            temp.transform.localPosition =new Vector3 (0,0,-20f);
			temp.transform.localScale = new Vector3 (1,1,1);

		}else if(obj == closeButt.gameObject){
            // Both PositionTweens are returned only when roomButt is set, so the panel and its
            // room button always move back together.
            if (roomButt != null)
            {
                GetComponent<PositionTween>().ReturnPosition();
                roomButt.GetComponent<PositionTween>().ReturnPosition();
            }
		}
	}
  
    void startValue()
    {
        int systime = (HallInfo.instance.systime);
        // Each refresh starts a new InvokeRepeating, so cancelling first keeps only one countdown
        // running.
        CancelInvoke();
        // The opening time wins while it is still ahead. The closing time is counted down only
        // after opening has passed, and with both times past the labels are hidden.
        if ((HallBastRoom.open_time) > systime)
        {

            
            totaltime = HallBastRoom.open_time;
            InvokeRepeating("countdown", 0, 1);
            tip1.text = Localization.instance.Get("bastActiveStart");
            
        }
        else if ((HallBastRoom.close_time) > systime)
        {
            totaltime = HallBastRoom.close_time;
            InvokeRepeating("countdown", 0, 1);
            tip1.text = Localization.instance.Get("bastActiveEnd");
        }
        else
        {
            tip1.gameObject.SetActive(false);
            timeLabel.gameObject.SetActive(false);
        }
    }

    void countdown()
    {
        lasttime = totaltime - (HallInfo.instance.systime);
        // At zero or below, the repeat stops and the labels keep their last text until the next
        // startValue.
        if (lasttime <= 0)
        {
            CancelInvoke();
        }
        else
        {
            tip1.gameObject.SetActive (true);
            timeLabel.gameObject.SetActive (true);
            // The last 10 seconds (Min_time) turn the timer red; before that it stays gold.
            if (lasttime <= Min_time)
            {
                timeLabel.color = new Color(1, 48 / 255f, 48 / 255f);
            }
            else
            {
                timeLabel.color = new Color(239 / 255f, 207/255f, 67/255f);
            }
            updateTimeShow();
        }
    }

    private void updateTimeShow()
    {
        if (lasttime == 0)
        {
            timeLabel.text = string.Empty;
            tip1.gameObject.SetActive(false);
            timeLabel.gameObject.SetActive(false);
            if ((HallBastRoom.close_time) > (HallInfo.instance.systime))
            {
                startValue();
            }

        }
        else if (lasttime > 3600)
        {
            timeLabel.text = string.Empty + lasttime / 60 / 60 + ":" + (lasttime / 60 % 60).ToString("00") + ":" + (lasttime % 60).ToString("00");
        }
        else
        {
            timeLabel.text = string.Empty + (0).ToString("00") + ":" + (lasttime / 60).ToString("00") + ":" + (lasttime % 60).ToString("00");
        }
    }

}
