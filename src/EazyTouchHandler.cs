/*
 * Wraps an event so a single call forwards a GameObject to every subscribed handler.
 */
using DG.Tweening;
using UnityEngine;
using SLua;



[CustomLuaClass]
public class EazyTouchHandler
{
    public delegate void Handler(GameObject go);

    public event Handler handler;
    public void Handle(GameObject go)
    {
        if (handler == null)
            return;

        handler( go );
    }
}
