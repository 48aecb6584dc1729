// The friend lists of the login reply's configs, filled into FPanelData (nothing else starts it): the platform's
// friends first, since setFriendsList makes MySortedFriends anew, then the game's (card) friends joining it.
public static partial class UserData
{
    static partial void readFriends()
    {
        FPanelFriendRefresh.setFriendsList();
        FPCardFriendRefresh.setCardFriendsList();
    }
}
