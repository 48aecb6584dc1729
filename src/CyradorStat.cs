// The game's analytics points (from their callers): this build sends them nowhere, it only logs them.
using UnityEngine;

public static class CyradorStat
{
    public static void setPoint(string name, string step = null, string label = null)
    {
        Debug.Log("Stat: " + name + (step == null ? "" : "/" + step) + (label == null ? "" : "/" + label));
    }
}
