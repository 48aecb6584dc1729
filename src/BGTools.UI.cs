// The game's button and panel helpers (Lua_BGTools and the tab bars): button looks and states, panels sliding in.
using UnityEngine;
using UnityEngine.UI;

public static partial class BGTools
{
    /// <summary>Tints the button's picture.</summary>
    public static void changeButtUI(Transform butt, Color color)
    {
        Image image = butt.GetComponent<Image>();
        if (image != null) image.color = color;
    }

    /// <summary>A tab button: its labels take the colour; its picture shows on an unselected tab (true), not on the selected one.</summary>
    public static void changeButtUI(Transform butt, bool show, Color color)
    {
        foreach (Text label in butt.GetComponentsInChildren<Text>(true)) label.color = color;
        Image image = butt.GetComponent<Image>();
        if (image != null) image.enabled = show;
    }

    /// <summary>Turns the listener on or off now, and back after time seconds (a click guard).</summary>
    public static void changeButtState(EventTriggerListener listener, float time, bool state)
    {
        listener.enabled = state;
        FrameDelayCall.AddTime(() => listener.enabled = !state, time, listener);
    }

    /// <summary>Slides the panel from from to to's height in time seconds.</summary>
    public static void MoveYPanel(RectTransform panel, Vector2 from, Vector2 to, float time)
    {
        panel.anchoredPosition = from;
        SC_Tween.DOAnchorPos(panel, new Vector2(from.x, to.y), time, false);
    }

    /// <summary>Slides the panel from from to to's x in time seconds.</summary>
    public static void MoveXPanel(RectTransform panel, Vector2 from, Vector2 to, float time)
    {
        panel.anchoredPosition = from;
        SC_Tween.DOAnchorPos(panel, new Vector2(to.x, from.y), time, false);
    }
}
