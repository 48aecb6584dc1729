/*
 * Opens the recharge panel on press, choosing the phone or the tablet/desktop prefab by platform
 * flag.
 */
using UnityEngine;

public class HallsRechargeDr : MonoBehaviour
{
    /// <summary>
    /// Reacts only to press down; release (false) is ignored.
    /// </summary>
    private void OnPress(bool bol)
    {
        if (bol)
        {
            startRecharge();
        }
    }

    /// <summary>
    /// Loads the platform's prefab, parents it under the scene object named Panel and resets its
    /// scale. The phone version starts at x = FPanelHelper.scrW() and the other at the origin, both
    /// at z -200.
    /// </summary>
    public static void startRecharge()
    {
        GameObject panel = null;
        if (Base.IOS_IPHONE)
        {
            panel = Object.Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Recharge/FPanel-Recharge")) as GameObject;
            panel.transform.parent = GameObject.Find("Panel").transform;
            panel.transform.localPosition = new Vector3(FPanelHelper.scrW(), 0f, -200f);
        }
        else if (Base.IOS_IPAD || Base.PC)
        {
            panel = Object.Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Recharge/FPanel-Recharge")) as GameObject;
            panel.transform.parent = GameObject.Find("Panel").transform;
            panel.transform.localPosition = new Vector3(0f, 0f, -200f);
        }
        panel.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
