// The hall's room and server lists (from their callers): filled by UserData.handleServerXML; the current room of each
// game is chosen here by its index in HallInfo's lists.
using System.Collections;
using Cyrador.Game;

public static partial class RoomData
{
    /// <summary>RoomServiceInfo of the chat servers and of the game servers; channelsInfo: ChannelInfo.</summary>
    public static ArrayList chatServices = new ArrayList(), roomServices = new ArrayList(), channelsInfo = new ArrayList();

    /// <summary>The room of that id in any game's list, or null.</summary>
    public static RoomInfo FindRoomByID(string id)
    {
        HallInfo h = HallInfo.instance;
        return h.roomlist.Find(r => r.id == id) ?? h.baccRoomlist.Find(r => r.id == id) ?? h.rouRoomlist.Find(r => r.id == id);
    }

    /// <summary>Makes the blackjack room at that index current (-1: none).</summary>
    public static void selectRoom(int index) { HallInfo.instance.currentRoomInfo = index < 0 ? null : HallInfo.instance.roomlist[index]; }
    public static void selectBaccRoom(int index) { HallInfo.instance.currentBaccRoomInfo = index < 0 ? null : HallInfo.instance.baccRoomlist[index]; }
    public static void selectRouRoom(int index) { HallInfo.instance.currentRouRoomInfo = index < 0 ? null : HallInfo.instance.rouRoomlist[index]; }

    /// <summary>A chip's picture: its place on the 1, 5, 10, 50, 100... ladder (1 is 0, 5 is 1, 500 is 5).</summary>
    public static int getCoinIndex(long coin)
    {
        int i = 0;
        for (long c = 1; c * (i % 2 == 0 ? 5 : 2) <= coin; c *= i++ % 2 == 0 ? 5 : 2) { }
        return i;
    }
}

/// <summary>A chat or game server of the server settings.</summary>
public class RoomServiceInfo
{
    public string ipAddress;
    public int port;
}
