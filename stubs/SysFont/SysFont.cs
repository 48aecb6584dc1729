// Stand-in for the SysFont plug-in's NGUI widgets: UISysFontLabel (text in a system font) and UIInputSysfont (an input
// showing its text on such a label); they hold their values; nothing is drawn.
using UnityEngine;

public class UISysFontLabel : UIWidget
{
    string mText = "";
    public int MaxWidthPixels, MaxHeightPixels;
    public string Text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIInputSysfont : MonoBehaviour
{
    public UISysFontLabel label;
    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; if (label != null) label.Text = mText; } }
    void Awake() { if (label == null) label = GetComponentInChildren<UISysFontLabel>(true); }
}
