/*
 * Stores a target and an event-function name, but sureOnClick does not use them.
 */
using UnityEngine;

public class FPanelAlertDialogDriver : MonoBehaviour
{
    public string sureEventFunctionName { get; set; }

    public GameObject target { get; set; }

    public void sureOnClick()
    {
    }
}
