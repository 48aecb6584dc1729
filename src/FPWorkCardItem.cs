/*
 * Holds one work card's fields as strings in a DependencyObject. Each property reads and writes
 * the value stored under the key spelled like its own name, through GET and SET. Each getter casts
 * to string what GET returns for its key, with string.Empty given as the second argument.
 * FPMyToolItemDr reads several of these fields to lay out and act on a row.
 */
using hs.framework.data;

public class FPWorkCardItem : DependencyObject
{
    /// <summary>
    /// Sent as the pid parameter of the use request.
    /// </summary>
    public string pid
    {
        get
        {
            return (string)GET("pid", string.Empty);
        }
        set
        {
            SET("pid", value);
        }
    }

    public string pchips
    {
        get
        {
            return (string)GET("pchips", string.Empty);
        }
        set
        {
            SET("pchips", value);
        }
    }

    public string pstones
    {
        get
        {
            return (string)GET("pstones", string.Empty);
        }
        set
        {
            SET("pstones", value);
        }
    }

    public string poristones
    {
        get
        {
            return (string)GET("poristones", string.Empty);
        }
        set
        {
            SET("poristones", value);
        }
    }

    public string bonuscharms
    {
        get
        {
            return (string)GET("bonuscharms", string.Empty);
        }
        set
        {
            SET("bonuscharms", value);
        }
    }

    public string bonuschips
    {
        get
        {
            return (string)GET("bonuschips", string.Empty);
        }
        set
        {
            SET("bonuschips", value);
        }
    }

    /// <summary>
    /// Shown between the localized remain and day texts unless the icon is "10".
    /// </summary>
    public string timelen
    {
        get
        {
            return (string)GET("timelen", string.Empty);
        }
        set
        {
            SET("timelen", value);
        }
    }

    /// <summary>
    /// Shown, like purpose, in the row's name label.
    /// </summary>
    public string name
    {
        get
        {
            return (string)GET("name", string.Empty);
        }
        set
        {
            SET("name", value);
        }
    }

    public string purpose
    {
        get
        {
            return (string)GET("purpose", string.Empty);
        }
        set
        {
            SET("purpose", value);
        }
    }

    public string pclass
    {
        get
        {
            return (string)GET("pclass", string.Empty);
        }
        set
        {
            SET("pclass", value);
        }
    }

    public string ptype
    {
        get
        {
            return (string)GET("ptype", string.Empty);
        }
        set
        {
            SET("ptype", value);
        }
    }

    public string porichips
    {
        get
        {
            return (string)GET("porichips", string.Empty);
        }
        set
        {
            SET("porichips", value);
        }
    }

    public string priceinfo
    {
        get
        {
            return (string)GET("priceinfo", string.Empty);
        }
        set
        {
            SET("priceinfo", value);
        }
    }

    public string state
    {
        get
        {
            return (string)GET("state", string.Empty);
        }
        set
        {
            SET("state", value);
        }
    }

    public string paykey
    {
        get
        {
            return (string)GET("paykey", string.Empty);
        }
        set
        {
            SET("paykey", value);
        }
    }

    public string symbol
    {
        get
        {
            return (string)GET("symbol", string.Empty);
        }
        set
        {
            SET("symbol", value);
        }
    }

    public string money
    {
        get
        {
            return (string)GET("money", string.Empty);
        }
        set
        {
            SET("money", value);
        }
    }

    public string omoney
    {
        get
        {
            return (string)GET("omoney", string.Empty);
        }
        set
        {
            SET("omoney", value);
        }
    }

    /// <summary>
    /// Parsed with int.Parse to pick the row's sprite, so it must hold an integer. The value "10"
    /// also makes the row show unlimited instead of a day count.
    /// </summary>
    public string icon
    {
        get
        {
            return (string)GET("icon", string.Empty);
        }
        set
        {
            SET("icon", value);
        }
    }

    public string payway
    {
        get
        {
            return (string)GET("payway", string.Empty);
        }
        set
        {
            SET("payway", value);
        }
    }

    /// <summary>
    /// Sent as the upid parameter of the use request. When it is empty, the row hides its use
    /// button.
    /// </summary>
    public string upid
    {
        get
        {
            return (string)GET("upid", string.Empty);
        }
        set
        {
            SET("upid", value);
        }
    }

    public string type
    {
        get
        {
            return (string)GET("type", string.Empty);
        }
        set
        {
            SET("type", value);
        }
    }

    public string buydate
    {
        get
        {
            return (string)GET("buydate", string.Empty);
        }
        set
        {
            SET("buydate", value);
        }
    }

    public string deaddate
    {
        get
        {
            return (string)GET("deaddate", string.Empty);
        }
        set
        {
            SET("deaddate", value);
        }
    }

    /// <summary>
    /// "0" keeps the use button visible and hides the state marker. A successful use sets it to
    /// "1", so a row built again from this item shows the used state.
    /// </summary>
    public string today
    {
        get
        {
            return (string)GET("today", string.Empty);
        }
        set
        {
            SET("today", value);
        }
    }

    public string productid
    {
        get
        {
            return (string)GET("productid", string.Empty);
        }
        set
        {
            SET("productid", value);
        }
    }
}
