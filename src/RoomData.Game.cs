// The table side of the room choice: the event ("bast") rooms and the gamblers' duel.
using Cyrador.Game;

public static partial class RoomData
{
    /// <summary>Makes the event room of that type current, by its room index, so chat reports the player there.</summary>
    public static void BastChatInfo(int type)
    {
        HallInfo.instance.currentRoomInfo = new RoomInfo { roomidx = HallBastRoomEvent.Bast_RoomInfo[type].roomidx };
    }

    /// <summary>Asks the game server, once connected, for a duel match.</summary>
    public static void EnterGamblersDuelRoom()
    {
        BlackJackSocketHandler.onlyone.SendMatch();
    }
}
