/*
 * Holds one mail as string properties stored in a DependencyObject. Each getter calls GET with its
 * own key and a fallback value, and each setter writes through SET under the same key. Ids,
 * amounts and times fall back to "0" and are kept as strings. FPEmailReadDriver puts pid into its
 * read, delete and claim URLs and passes readtime to FPDateUtils. Title and ps share one fallback
 * text, and username and nickname each have their own.
 */
using hs.framework.data;
public class FPEmail :DependencyObject{
	
	public string toid {
		get{
			return (string)GET("toid","0");
		}
		
		set{
			 SET("toid", value);
		}
	}

    public string pid {
        get {
			return (string)GET("pid","0");
        }

        set {
            SET("pid", value);
        }
    }

    public string username {
        get {
			return (string)GET("username","Cyrador9");
        }

        set {
            SET("username", value);
        }
    }

    public string nickname {
        get {
			return (string)GET("nickname","CyradorNine");
        }

        set {
            SET("nickname", value);
        }
    }

    public string fromid {
        get {
			return (string)GET("fromid","0");
        }

        set {
            SET("fromid", value);
        }
    }

    public string gender {
        get {
			return (string)GET("gender","f");
        }

        set {
            SET("gender", value);
        }
    }

    /// <summary>
    /// FPEmailReadDriver treats "0" as nothing to claim and sets it to "0" after a claim.
    /// </summary>
    public string golds {
        get {
			return (string)GET("golds","0");
        }

        set {
            SET("golds", value);
        }
    }

    public string stones {
        get {
			return (string)GET("stones","0");
        }

        set {
            SET("stones", value);
        }
    }

    public string sendtime {
        get {
			return (string)GET("sendtime","0");
        }

        set {
            SET("sendtime", value);
        }
    }

    public string readtime {
        get {
			return (string)GET("readtime","0");
        }

        set {
            SET("readtime", value);
        }
    }

    public string dateline {
        get {
			return (string)GET("dateline","0");
        }

        set {
            SET("dateline", value);
        }
    }

    public string state {
        get {
			return (string)GET("state","0");
        }

        set {
            SET("state", value);
        }
    }

    public string title {
        get {
			return (string)GET("title","no title email!");
        }

        set {
            SET("title", value);
        }
    }

    public string ps {
        get {
			return (string)GET("ps","no title email!");
        }

        set {
            SET("ps", value);
        }
    }

    /// <summary>
    /// The only property whose fallback is null rather than a string, so readers have to handle a
    /// missing value.
    /// </summary>
    public string props {
        get {
			return (string)GET("props",null);
        }

        set {
            SET("props", value);
        }
    }
}
