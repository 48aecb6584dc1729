/*
 * Holds one friend's record as named slots: every property reads through the inherited GET with
 * its key and a second value ("0", string.Empty, null or 0), and writes through SET under the same
 * key. Numeric-looking data such as golds, level, rank, rounds, wins and vip are kept as strings;
 * only friendsbonus and saler are int. FPCardFriendRefresh fills instances from decoded JSON with
 * fromObject, and FPanelFriendItemValue reads them to label list rows and caches the downloaded
 * avatar in texture.
 */
using UnityEngine;
using hs.framework.data;

public class FPCardFrInfo : DependencyObject
{

    /// <summary>
    /// Parsed with int.Parse when the friend list is built and when a row's online state is
    /// checked, so it has to hold a decimal integer.
    /// </summary>
    public string uid
    {
        get { return (string)(GET("uid", null)); }
        set { SET("uid", value); }
    }

    public string golds
    {
        get { return (string)(GET("golds", "0")); }
        set { SET("golds", value); }
    }

    public string level
    {
        get { return (string)(GET("level", "0")); }
        set { SET("level", value); }
    }

    /// <summary>
    /// Put into the avatar download URL, and into the user-info query in place of uid when it is
    /// not null.
    /// </summary>
    public string username
    {
        get { return (string)(GET("username", string.Empty)); }
        set { SET("username", value); }
    }

    /// <summary>
    /// Card-friend rows treat "f" as female and any other value as male.
    /// </summary>
    public string sex
    {
        get { return (string)(GET("sex", null)); }
        set { SET("sex", value); }
    }

    public string name
    {
        get { return (string)(GET("name", string.Empty)); }
        set { SET("name", value); }
    }

    public string avatar
    {
        get { return (string)(GET("avatar", null)); }
        set { SET("avatar", value); }
    }

    public string logindate
    {
        get { return (string)(GET("logindate", null)); }
        set { SET("logindate", value); }
    }

    public string pid
    {
        get { return (string)(GET("pid", null)); }
        set { SET("pid", value); }
    }

    public int friendsbonus
    {
        get { return (int)(GET("friendsbonus", null)); }
        set { SET("friendsbonus", value); }
    }

    public string fbid
    {
        get { return (string)(GET("fbid", null)); }
        set { SET("fbid", value); }
    }

    public string dateline
    {
        get { return (string)(GET("dateline", null)); }
        set { SET("dateline", value); }
    }

    public string state
    {
        get { return (string)(GET("state", null)); }
        set { SET("state", value); }
    }

    public string rank
    {
        get { return (string)(GET("rank", "0")); }
        set { SET("rank", value); }
    }

    public string rounds
    {
        get { return (string)(GET("rounds", "0")); }
        set { SET("rounds", value); }
    }

    public string wins
    {
        get { return (string)(GET("wins", "0")); }
        set { SET("wins", value); }
    }

	public int saler
	{
		get { return (int)(GET("saler", 0)); }
		set { SET("saler", value); }
	}

	public string seniorVip
	{
		get { return (string)(GET("seniorVip", "0")); }
		set { SET("seniorVip", value); }
	}

    public string sign
    {
        get { return (string)(GET("sign", string.Empty)); }
        set { SET("sign", value); }
    }

    public string vip
    {
        get { return (string)(GET("vip", "0")); }
        set { SET("vip", value); }
    }
    public Texture texture
    {
        get { return (Texture)(GET("texture", null)); }
        set { SET("texture", value); }
    }

    public Sprite sprite
    {
        get { return (Sprite)(GET("sprite", null)); }
        set { SET("sprite", value); }
    }

}
