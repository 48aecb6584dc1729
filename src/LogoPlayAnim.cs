/*
 * Cycles three star objects on a repeating schedule. After delays of 2, 4 and 6, it shows only
 * starAnim2, then only starAnim1, then only starAnim. At 8 it hides all three and schedules the
 * cycle again. OnDestroy clears target, so pending callbacks return early and the loop ends.
 */
using UnityEngine;

public class LogoPlayAnim : MonoBehaviour {
    public GameObject starAnim;
    public GameObject starAnim1;
    public GameObject starAnim2;
    /// <summary>
    /// Each delayed callback reads the stars through this field, so clearing it in OnDestroy makes
    /// them skip their work.
    /// </summary>
    LogoPlayAnim target;

    void Awake()
    {
        target = this;
    }

    // Use this for initialization
    void Start () {
        playStarAnim();
        if (Base.IOS_IPAD)
        {
        }
    }

    void playStarAnim()
    {
        // Each delay is measured from the time playStarAnim is called, so the four steps are 2
        // apart.
        FrameDelayCall.AddTime(delegate ()
        {
            if (target == null)
            {
                return;
            }
            target.starAnim2.SetActive(true);
            target.starAnim1.SetActive(false);
            target.starAnim.SetActive(false);
        }, 2f);
        FrameDelayCall.AddTime(delegate ()
        {
            if (target == null)
            {
                return;
            }
            target.starAnim1.SetActive(true);
            target.starAnim2.SetActive(false);
            target.starAnim.SetActive(false);
        }, 4f);
        FrameDelayCall.AddTime(delegate ()
        {
            if (target == null)
            {
                return;
            }
            target.starAnim.SetActive(true);
            target.starAnim1.SetActive(false);
            target.starAnim2.SetActive(false);
        }, 6f);
        FrameDelayCall.AddTime(delegate ()
        {
            if (target == null)
            {
                return;
            }
            target.starAnim.SetActive(false);
            target.starAnim1.SetActive(false);
            target.starAnim2.SetActive(false);
            // Rescheduling from the last step starts the next cycle, which repeats as long as
            // target is set.
            playStarAnim();
        }, 8f);
    }
    void OnDestroy()
    {
        // Callbacks that are still queued see null and return without touching the star objects.
        target = null;
    }
}
