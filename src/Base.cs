// The game's platform flags (from their callers): which layout the device takes, a phone's (IOS_IPHONE), a tablet's
// (IOS_IPAD) or a desktop's (PC), set by init from the platform and the screen's shape.
using UnityEngine;

public class Base : MonoBehaviour
{
    public static bool IOS_IPHONE, IOS_IPAD, PC;

    public static void init()
    {
        PC = Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer;
        IOS_IPHONE = !PC && (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height) >= 1.5f;
        IOS_IPAD = !PC && !IOS_IPHONE;
    }

    /// <summary>The advertising channel the app was installed through (the login's "ad"): none for this build.</summary>
    public static string GetAd()
    {
        return string.Empty;
    }
}
