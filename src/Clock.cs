/*
 * Counts down whole seconds against unscaled real time, writing the remaining seconds into an
 * optional Text and draining an optional Image's fill, then invokes a callback. startInfo stores
 * the targets and restarts the coroutine, which is started and stopped by its string name so
 * StopCoroutine can match it. GetInstance returns a Clock from the scene, or creates one during
 * play. The static isCountingDown is shared by every instance, while countingDown belongs to one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/*
 * 倒计时
 */
[SLua.CustomLuaClass]
public class Clock : MonoBehaviour {

    //倒计时总时间
    public int totalCountDownTime = 15;
    //当前时间
    private int currentCountDownTime;
    public Text label;
    public Image bg;
    public Action complete;
    //是否计时
    public static bool isCountingDown = false;
    //本实例是否计时
    private bool countingDown = false;
    //倒计时时间
    private float ctime;

    /// <summary>
    /// Holds the elapsed seconds used for the fill and advances by scaled Time.deltaTime, while the
    /// label follows real time, so the two drift apart when Time.timeScale is not 1.
    /// </summary>
    private float addTime;

    private float currentNum = -1;
    //初始化单例
    public static Clock mInst = null;
    public static Clock GetInstance()
    {
        if (mInst == null)
        {
            mInst = FindObjectOfType(typeof(Clock)) as Clock;
            if (mInst == null && Application.isPlaying)
            {
                GameObject g = new GameObject("_Clock");
                mInst = g.AddComponent<Clock>();
            }
        }
        return mInst;
    }
	// Use this for initialization
	void Awake () {
        isCountingDown = false;	
	}
    void Start()
    {

    }
    /*
     * 启动倒计时功能
     * 
     * @param currentTime 当前时间
     */
    public void startInfo(int totalTime, int currentTime, Text txt, Image image,Action complete)
    {
        label = txt;
        bg = image;
        this.complete = complete;
        totalCountDownTime = totalTime;
        currentCountDownTime = Mathf.Max(0, currentTime);
        if (label!=null)
    	{
            label.text =string.Empty + currentCountDownTime;
        }
        // Stopping first keeps a single countdown coroutine running on this instance.
        stopCountDown();
        startCountDown();
    }


    private void startCountDown()
    {
        isCountingDown = true;
        countingDown = true;
        ctime = Time.realtimeSinceStartup + currentCountDownTime;
        StartCoroutine("DoCountdown");
    }
    public void stopCountDown()
    {
        // Clears the shared flag no matter which instance was counting.
        isCountingDown = false;
        countingDown = false;
        ctime = 0;
        StopCoroutine("DoCountdown");
    }
    //清空
    public void reset()
    {
        stopCountDown();
        currentCountDownTime = totalCountDownTime;
    }
    //做倒计时
    IEnumerator DoCountdown()
    {
        // Seeds the elapsed time: a total of 15 with a current of 10 gives 5, so the fill starts
        // near 1 - 5/15, about 0.67.
        addTime = totalCountDownTime - currentCountDownTime;
        currentNum = -1;
        // With a current value of 0 the loop is skipped, and complete runs inside the
        // StartCoroutine call itself.
        while (currentCountDownTime>0)
        {
            // If this clock's flag is cleared without stopping this coroutine, the loop exits and
            // complete still runs.
            if (countingDown==false)
            {
                break;
            }
            addTime += Time.deltaTime;
            float surplusTime = ctime - Time.realtimeSinceStartup;
            if (bg!=null)
                bg.fillAmount = 1 - addTime/totalCountDownTime;
            // Rounding ends the loop once about half a second remains, so complete fires that much
            // early; a late frame can give a negative value, which also ends the loop.
            currentCountDownTime = Mathf.RoundToInt(surplusTime);
            if (label != null)
            {
                label.text = string.Empty + currentCountDownTime;
            }
           
            if (currentCountDownTime == 0)
            {
                break;
            }

            if (currentCountDownTime == 3)
            {
            }
            else if (currentCountDownTime == 2)
            {
            }
            else if (currentCountDownTime == 1)
            {
                if (currentNum != currentCountDownTime)
                {
                    currentNum = currentCountDownTime;
                }
            }
            yield return null;
        }
        if (complete != null)
        {
            complete();
        }
    }

    //倒计时完成
    public void countDownDone()
    {
        // Restores the full time and stops the coroutine before the broadcast.
        reset();
        Hashtable data = new Hashtable();
        data["test"] =1;
        data["ttt"] = "tt";
        API.Broadcast("BACC_CLOCK_DONE", data);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
