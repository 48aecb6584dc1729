// The game's string utility (from its callers): md5, URL decoding, cutting, and the signed query the
// login protocol sends (EncryptVars / EncryptLoginVars), which the game server checks the same way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public class StringTools
{
    /// <summary>The key login queries are signed with.</summary>
    public const string LoginKey = "cyrador-login";

    /// <summary>Lower-case hex MD5 of the UTF-8 bytes.</summary>
    public static string md5(string str)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(str))).ToLowerInvariant();
    }

    /// <summary>Undoes URL escaping: '+' is a space, %XX a byte of UTF-8.</summary>
    public static string urlDecode(string str)
    {
        return str == null ? null : Uri.UnescapeDataString(str.Replace('+', ' '));
    }

    /// <summary>At most len characters, a cut one ending in "...".</summary>
    public static string CutString(string str, int len)
    {
        return str == null || str.Length <= len ? str : str.Substring(0, len) + "...";
    }

    /// <summary>
    /// The pairs as a query, sorted by key, values as given, then "sig=" md5 of the same pairs with
    /// decoded values ("k=v&amp;" each) followed by key. For example {b:"2", a:"x+y"} gives
    /// "a=x+y&amp;b=2&amp;sig=" + md5("a=x y&amp;b=2&amp;" + key).
    /// </summary>
    public static string EncryptVars(Hashtable vars, string key)
    {
        List<string> keys = new List<string>();
        foreach (object k in vars.Keys) keys.Add(k.ToString());
        keys.Sort(string.CompareOrdinal);
        StringBuilder query = new StringBuilder(), signed = new StringBuilder();
        foreach (string k in keys)
        {
            string v = Convert.ToString(vars[k]);
            query.Append(k).Append('=').Append(v).Append('&');
            signed.Append(k).Append('=').Append(urlDecode(v)).Append('&');
        }
        return query.Append("sig=").Append(md5(signed.Append(key).ToString())).ToString();
    }

    public static string EncryptLoginVars(Hashtable vars)
    {
        return EncryptVars(vars, LoginKey);
    }
}

namespace Cyrador
{
    /// <summary>The same utility under the name LoginSceneManager writes (Cyrador.StringTools).</summary>
    public class StringTools : global::StringTools { }
}
