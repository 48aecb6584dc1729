using System;
using System.Collections.Generic;
using SLua;

/// <summary>
/// The game's shared switches, set at start by GlobalGenerator. Partial: the event bus shared with Lua joins it.
/// </summary>
public static partial class API
{
    /// <summary>
    /// Mirrors GlobalGenerator.DebugMode.
    /// </summary>
    public static bool usingDebug;

    /// <summary>
    /// Decodes one of the game's hidden data files in place (Localization.txt). Not done here, by the owner's
    /// rule: it fails plainly, and so does I2's RefreshLocalLan that needs it.
    /// </summary>
    public static void EncryptAll(ref byte[] bytes)
    {
        throw new NotSupportedException("API.EncryptAll: the game's hidden data files are not decoded here");
    }

    /// <summary>
    /// The event bus shared by C# and Lua (Lua_API), by event name (ComEvent's names). Broadcast calls
    /// each listener with as many of its arguments as the listener takes (missing ones are null); a Lua
    /// listener gets them all.
    /// </summary>
    static readonly Dictionary<string, List<object>> listeners = new Dictionary<string, List<object>>();

    static void Add(string name, object listener)
    {
        List<object> list;
        if (!listeners.TryGetValue(name, out list))
            listeners[name] = list = new List<object>();
        list.Add(listener);
    }

    public static void AddListener(string name, Action listener) { Add(name, listener); }
    public static void AddListener(string name, LuaFunction listener) { Add(name, listener); }
    public static void AddListener2(string name, Action<object> listener) { Add(name, listener); }
    public static void AddListener3(string name, Action<object, object> listener) { Add(name, listener); }
    public static void AddListener4(string name, Action<object, object, object, object> listener) { Add(name, listener); }

    public static void RemoveListener(string name, object listener)
    {
        List<object> list;
        if (listeners.TryGetValue(name, out list))
            list.Remove(listener);
    }

    public static void Broadcast(string name, params object[] args)
    {
        List<object> list;
        if (!listeners.TryGetValue(name, out list))
            return;
        Func<int, object> arg = i => i < args.Length ? args[i] : null;
        foreach (object l in list.ToArray())
        {
            if (l is Action) ((Action)l)();
            else if (l is Action<object>) ((Action<object>)l)(arg(0));
            else if (l is Action<object, object>) ((Action<object, object>)l)(arg(0), arg(1));
            else if (l is Action<object, object, object, object>) ((Action<object, object, object, object>)l)(arg(0), arg(1), arg(2), arg(3));
            else
            {
                // A Lua listener whose state has closed (the Lua game started anew) leaves the bus.
                try { ((LuaFunction)l).call(args); }
                catch (ObjectDisposedException) { list.Remove(l); }
            }
        }
    }
}
