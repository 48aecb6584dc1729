using System.Collections;

public class DataUtil
{
    /// <summary>A Hashtable from alternating keys and values: Hash("a", 1, "b", 2).</summary>
    public static Hashtable Hash(params object[] kv)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < kv.Length; i += 2) h[kv[i]] = kv[i + 1];
        return h;
    }
}
