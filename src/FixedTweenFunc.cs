/*
 * Runs a callback once per physics step for a set duration. BeginFixedAnim reuses or adds this
 * component on a GameObject, stores the callback and duration, and resets elapsed time.
 * FixedUpdate then passes elapsed/duration to the callback until the factor reaches 1, then clears
 * itself and disables.
 */
using UnityEngine;

public class FixedTweenFunc : MonoBehaviour {

    public delegate void UpdateFunc(float factor, bool isFinished);

    private bool mStartFixedAnim = false;

    private UpdateFunc onFixUpdata;
    private float mDuration;

    private float mAnimDelata
    {
        get
        {
            return Time.fixedDeltaTime;
        }
    }

    private float mDelta;

    void FixedUpdate()
    {
        if (mStartFixedAnim)
        {
            mDelta += mAnimDelata;

            if (onFixUpdata != null)
            {
                // The factor can pass 1 on the last step: duration 0.05 with a 0.02 fixed step
                // gives 0.4, 0.8, 1.2.
                float factor = mDelta / mDuration;
                bool finished = factor >= 1f;
                onFixUpdata(factor, finished);
                if(finished)
                {
                    mDelta = 0;
                    onFixUpdata = null;
                    enabled = false;
                    mStartFixedAnim = false;
                }
            }
        }
    }

    public static FixedTweenFunc BeginFixedAnim(GameObject gObj, float duration, UpdateFunc onFixedUpdate)
    {
        FixedTweenFunc fixedTwnFunc = gObj.GetComponent<FixedTweenFunc>();
        if(fixedTwnFunc == null)
        {
            fixedTwnFunc = gObj.AddComponent<FixedTweenFunc>();
        }

        if(fixedTwnFunc != null)
        {
            // Calling again on the same object replaces any running callback and restarts from
            // zero.
            fixedTwnFunc.enabled = true;
            fixedTwnFunc.onFixUpdata = onFixedUpdate;
            fixedTwnFunc.mDuration = duration;
            fixedTwnFunc.mDelta = 0;
            fixedTwnFunc.mStartFixedAnim = true;
        }
        return fixedTwnFunc;
    }
}
