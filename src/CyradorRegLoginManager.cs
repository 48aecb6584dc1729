// The player's own (GardeVio) account (from LoginSceneManager and Lua_Configs): its login token is the settings' one.
public static class CyradorRegLoginManager
{
    public static string cyradorAccess_token
    {
        get { return Configs.cyradorAccess_token; }
        set { Configs.cyradorAccess_token = value; }
    }
}
