// Stand-in for the unity-webview plug-in's WebViewObject: keeps the page, margins, visibility and scripts it was given;
// a host plays the page by calling Call(message), as the page's window.Unity.call(message) reaches the game.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    Action<string> callback;
    public string url;
    public bool visible;
    public int[] margins;
    /// <summary>The scripts run in the page, in order.</summary>
    public readonly List<string> scripts = new List<string>();

    public void Init(Action<string> cb, int mode) { callback = cb; }
    public void LoadURL(string url) { this.url = url; }
    public void EvaluateJS(string js) { scripts.Add(js); }
    public void SetMargins(int left, int top, int right, int bottom) { margins = new[] { left, top, right, bottom }; }
    public void SetVisibility(bool v) { visible = v; }
    public void Call(string message) { if (callback != null) callback(message); }
}
