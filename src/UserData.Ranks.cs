// The rank lists of the server settings, filled into FPanelData (nothing else fills them).
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using Cyrador.Game;
using hs.framework.utils;

public static partial class UserData
{
    static partial void readRanks(XElement server)
    {
        // Each rank's name attribute must match a public static field of FPanelData, which gets an
        // ArrayList of FriendInfo objects filled from its user elements' attributes.
        foreach (XElement r in server.Elements("rank"))
            typeof(FPanelData).GetField((string)r.Attribute("name")).SetValue(null, ObjectUtils.replaceArrayItems(
                new ArrayList(r.Elements("user").Select(attributes).ToArray()), typeof(FriendInfo), ObjectUtils.getMapList(new FriendInfo())));
        // Both winnings attributes must be present, since casting a missing attribute to long
        // throws.
        FPanelData.SelfWorldWinGold = (long)server.Attribute("SelfWorldWinGold");
        FPanelData.SelfFriWinGold = (long)server.Attribute("SelfFriWinGold");
    }
}
