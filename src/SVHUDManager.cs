// The native progress HUD (from AppCenter): shown and hidden by the native side.
public static class SVHUDManager
{
    public static void dismiss()
    {
        ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_SV_HUD_DISMISS);
    }
}
