// Stand-in for NGUI 2.x's controls (UIButtonMessage, UIButtonColor, UICheckbox, UIInput, UISlider, UISpriteAnimation):
// they react to the messages a host sends as NGUI's do (OnClick, OnPress(bool)) and send theirs by SendMessage.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Sends functionName (with its own GameObject) to target, or to itself, on its trigger.
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress, OnRelease }
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
    void OnPress(bool isPressed) { if (enabled && trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }
    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        if (target == null) target = gameObject;
        if (includeChildren) target.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

// Tints tweenTarget (itself by default) to `pressed` while pressed.
public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
    public float duration = 0.2f;
    Color mColor;
    void Awake()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
        UIWidget w = tweenTarget.GetComponentInChildren<UIWidget>(true);
        mColor = w != null ? w.color : Color.white;
    }
    void OnPress(bool isPressed) { if (enabled) TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mColor); }
}

// On Start and on every change of state it sends functionName (OnActivate) with the new state to eventReceiver (itself by
// default). In a radio group (radioButtonRoot) checking one unchecks the others, and a checked one stays checked on click.
public class UICheckbox : MonoBehaviour
{
    public UISprite checkSprite;
    public bool startsChecked = true, optionCanBeNone;
    public Transform radioButtonRoot;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    bool mChecked = true, mStarted;

    public bool isChecked
    {
        get { return mChecked; }
        set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
    }
    void Start()
    {
        if (eventReceiver == null) eventReceiver = gameObject;
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }
    public void OnClick() { if (enabled) isChecked = !isChecked; }
    void Set(bool state)
    {
        if (!mStarted) { mChecked = startsChecked = state; if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f; return; }
        if (mChecked == state) return;
        if (radioButtonRoot != null && state)
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
                if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
        mChecked = state;
        if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
    }
}

// Holds its text and shows it (or defaultText) on its label. This game's NGUI adds mPosition, the x where the label
// starts, which RestoreLabel puts it back to.
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public string defaultText = "";
    public float mPosition;
    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; RestoreLabel(); } }
    void Awake() { if (label == null) label = GetComponentInChildren<UILabel>(true); }
    public void RestoreLabel()
    {
        if (label == null) return;
        label.text = mText == "" ? defaultText : mText;
        Vector3 p = label.transform.localPosition;
        label.transform.localPosition = new Vector3(mPosition, p.y, p.z);
    }
}

// sliderValue is 0..1, in numberOfSteps steps when there are more than one; a change is sent to eventReceiver.
public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public int numberOfSteps;
    float mValue = 1f;
    public float sliderValue
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (v == mValue) return;
            mValue = v;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
        }
    }
}

// Steps its sprite through the atlas sprites named namePrefix..., in name order, at framesPerSecond; without loop it
// stops after the last one. With fewer than two frames it is not playing.
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    List<string> mNames = new List<string>();
    string mPrefix;
    UIAtlas mAtlas;
    int mIndex;
    float mDelta;
    bool mActive = true;

    public bool isPlaying { get { Rebuild(); return mActive && mNames.Count > 1; } }
    void Rebuild()
    {
        UISprite s = GetComponent<UISprite>();
        if (mPrefix == namePrefix && mAtlas == s.atlas) return;
        mPrefix = namePrefix; mAtlas = s.atlas; mIndex = 0;
        mNames = mAtlas == null ? new List<string>() : mAtlas.spriteList.Select(x => x.name).Where(n => n.StartsWith(namePrefix)).OrderBy(n => n, System.StringComparer.Ordinal).ToList();
    }
    void Update()
    {
        if (!isPlaying || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        for (float rate = 1f / framesPerSecond; mActive && mDelta >= rate; mDelta -= rate)
        {
            if (++mIndex >= mNames.Count) { mIndex = 0; mActive = loop; }
            if (mActive) GetComponent<UISprite>().spriteName = mNames[mIndex];
        }
    }
}
