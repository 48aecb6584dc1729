// The Adjust analytics events (from HallShopItem): this build sends them nowhere, it only logs them.
using UnityEngine;

public static class AdjustUtil
{
    public static void PayEvent(double amount)
    {
        Debug.Log("Adjust pay event: " + amount);
    }
}
