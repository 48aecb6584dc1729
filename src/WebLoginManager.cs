// The login's web side (from LoginSceneManager): takes the server settings that follow a login and asks the store for
// its prices. The settings have one parser, UserData.handleServerXML.
public class WebLoginManager
{
    static WebLoginManager _instance;
    public static WebLoginManager instance { get { if (_instance == null) _instance = new WebLoginManager(); return _instance; } }

    /// <summary>Takes the server settings: the clock, the player, the rooms and servers (RoomData), the offers and ranks.</summary>
    public void handleServerXML(string data)
    {
        UserData.handleServerXML(data);
    }

    /// <summary>The login's part of the settings, the player's: handleServerXML has read it with the rest, so nothing is left.</summary>
    public void LoginSeverXml(string data)
    {
    }

    /// <summary>Asks the store for its prices (UserData.payinfos).</summary>
    public void loadAppPayInfoList()
    {
        UserData.getAppPayInfoList();
    }
}
