// Stand-in for NGUI 2.x's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenColor): each runs on the frame
// loop from `from` to `to` after `delay`, eased by `method`; a Once tween ends on its end value, then calls onFinished and
// eventReceiver's callWhenFinished once, and disables itself (Toggle plays it back).
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }
    public delegate void OnFinished(UITweener tween);

    public OnFinished onFinished;
    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay, duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mStartTime, mFactor, mDirection = 1f;

    // Called with the eased factor (0 = from, 1 = to) every frame the tween runs.
    protected abstract void OnUpdate(float factor, bool isFinished);

    void Update()
    {
        if (!mStarted) { mStarted = true; mStartTime = Time.time + delay; }
        if (Time.time < mStartTime) return;
        mFactor += mDirection * (duration > 0f ? Time.deltaTime / duration : 1f);
        if (style == Style.Loop && mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            if (onFinished != null) onFinished(this);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            // A callback may have toggled or restarted the tween.
            if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f) enabled = false;
        }
        else Sample(mFactor, false);
    }

    void Sample(float factor, bool isFinished)
    {
        float f = Mathf.Clamp01(factor);
        if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
        else if (method == Method.EaseOut) f = Mathf.Sin(0.5f * Mathf.PI * f);
        else if (method == Method.EaseInOut) f = f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI);
        OnUpdate(f, isFinished);
    }

    // Plays the tween the other way from where it stands.
    public void Toggle()
    {
        mDirection = mFactor > 0f ? -1f : 1f;
        enabled = true;
    }

    // Gets or adds T on go and restarts it from the beginning, forward, once, with no callbacks.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false; comp.mFactor = 0f; comp.mDirection = 1f;
        comp.duration = duration; comp.style = Style.Once;
        comp.eventReceiver = null; comp.callWhenFinished = null; comp.onFinished = null;
        comp.enabled = true;
        return comp;
    }
    // A zero duration jumps to the end at once.
    protected static T Finish<T>(T comp) where T : UITweener
    {
        if (comp.duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void OnUpdate(float f, bool isFinished) { position = from * (1f - f) + to * f; }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.position; comp.to = pos;
        return Finish(comp);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void OnUpdate(float f, bool isFinished) { scale = from * (1f - f) + to * f; }
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.scale; comp.to = scale;
        return Finish(comp);
    }
}

// Fades the panel on its object, else the first widget in it or under it; with neither it keeps the value itself.
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    float mAlpha = 1f;
    public float alpha
    {
        get { UIPanel p = GetComponent<UIPanel>(); UIWidget w = p != null ? null : GetComponentInChildren<UIWidget>(true); return p != null ? p.alpha : w != null ? w.alpha : mAlpha; }
        set { UIPanel p = GetComponent<UIPanel>(); UIWidget w = p != null ? null : GetComponentInChildren<UIWidget>(true); if (p != null) p.alpha = value; else if (w != null) w.alpha = value; else mAlpha = value; }
    }
    protected override void OnUpdate(float f, bool isFinished) { alpha = Mathf.Lerp(from, to, f); }
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha; comp.to = alpha;
        return Finish(comp);
    }
    // This game's NGUI: the fade starts from a given alpha.
    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float from)
    {
        TweenAlpha comp = Begin(go, duration, alpha);
        comp.from = from;
        return comp;
    }
}

// Colours the first widget on its object or under it; with none it keeps the value itself.
public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    Color mColor = Color.white;
    Color color
    {
        get { UIWidget w = GetComponentInChildren<UIWidget>(true); return w != null ? w.color : mColor; }
        set { UIWidget w = GetComponentInChildren<UIWidget>(true); if (w != null) w.color = value; else mColor = value; }
    }
    protected override void OnUpdate(float f, bool isFinished) { color = Color.Lerp(from, to, f); }
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.color; comp.to = color;
        return Finish(comp);
    }
}
