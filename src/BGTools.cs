// The game's device and object helpers (from their callers and Lua_BGTools): device ids from SystemInfo, the network
// kind, child lookup by name.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;

public static partial class BGTools
{
    public static string m_bundleVersion;

    public static string BundleID { get { return Configs.bundleid; } }
    public static bool IsWiFI { get { return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork; } }
    public static bool Is3G { get { return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork; } }

    public static void OpenURL(string url) { Application.OpenURL(url); }

    /// <summary>The first object named name below go (at any depth), or null.</summary>
    public static GameObject FindChild(GameObject go, string name)
    {
        if (go == null) return null;
        Transform t = go.GetComponentsInChildren<Transform>(true).FirstOrDefault(c => c != go.transform && c.name == name);
        return t == null ? null : t.gameObject;
    }

    /// <summary>The object named childName below the object named objName, or null.</summary>
    public static GameObject FindChild(string objName, string childName)
    {
        return FindChild(GameObject.Find(objName), childName);
    }

    public static string GetDeviceID() { return SystemInfo.deviceUniqueIdentifier; }
    public static string GetNewId() { return SystemInfo.deviceUniqueIdentifier; }
    public static string GetNewID() { return GetNewId(); }
    /// <summary>The advertising id: the device's id here, as no ad service runs.</summary>
    public static string GetAdvertiseID() { return SystemInfo.deviceUniqueIdentifier; }
    public static string GetDeviceName() { return Environment.MachineName; }
    /// <summary>The device's model: a host has none, its system stands for it.</summary>
    public static string GetDeviceModel() { return SystemInfo.operatingSystem; }
    public static string GetPackageName() { return Configs.bundleid; }
    /// <summary>The push token: none, as no push service runs.</summary>
    public static string GetToken() { return string.Empty; }

    /// <summary>The device kind the server is told of ("f", "device"): IPHONE, IPAD, PC or ANDROID.</summary>
    public static string GetDeviceLoginModel()
    {
        return Application.platform == RuntimePlatform.Android ? "ANDROID" : Base.IOS_IPAD ? "IPAD" : Base.PC ? "PC" : "IPHONE";
    }

    /// <summary>The MAC address of the first working network card (hex, colon-separated), or empty.</summary>
    public static string GetMacAddress()
    {
        NetworkInterface n = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(i => i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback);
        return n == null ? string.Empty : string.Join(":", n.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
    }
}
