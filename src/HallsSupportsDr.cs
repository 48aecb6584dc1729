/*
 * Opens the supports panel when pressed down, choosing the phone or the tablet/desktop prefab by
 * platform flag.
 */
using UnityEngine;

public class HallsSupportsDr : MonoBehaviour
{
    private void OnPress(bool bol)
    {
        if (!bol)
        {
            return;
        }
        // Each press creates a new panel under the object named Panel. The phone version starts at
        // x = FPanelHelper.scrW() and the other at the origin, both at z -200, and the scale is
        // then reset to 1.
        GameObject panel = null;
        if (Base.IOS_IPHONE)
        {
            panel = Object.Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Supports/FPanel-Supports")) as GameObject;
            panel.transform.parent = GameObject.Find("Panel").transform;
            panel.transform.localPosition = new Vector3(FPanelHelper.scrW(), 0f, -200f);
        }
        else if (Base.IOS_IPAD || Base.PC)
        {
            panel = Object.Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Supports/FPanel-Supports")) as GameObject;
            panel.transform.parent = GameObject.Find("Panel").transform;
            panel.transform.localPosition = new Vector3(0f, 0f, -200f);
        }
        panel.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
