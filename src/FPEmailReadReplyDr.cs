/*
 * On click, checks the checkbox on the write-email tab, then deactivates the look-email object.
 */
using UnityEngine;

public class FPEmailReadReplyDr : MonoBehaviour
{
    public GameObject LookEmailObj;
    public GameObject WriteEmailTab;

    public void OnClick()
    {
        // GetComponent returns null when the tab has no UICheckbox, so the next line would then
        // throw.
        UICheckbox checkbox = WriteEmailTab.GetComponent<UICheckbox>();
        checkbox.isChecked = true;
        LookEmailObj.SetActive(false);
    }

}
