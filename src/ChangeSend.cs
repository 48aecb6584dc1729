/*
 * On release of the press (NGUI's OnPress with false), shows the clear-input and send buttons and
 * hides the common-phrase popup list. Calling changeButton(false) gives the reverse.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ChangeSend : MonoBehaviour
{

    public GameObject CearInput;
    public GameObject CommonPopupList;
    public GameObject Sendbutton;

    private void Start()
    {

    }

    private void Update()
    {

    }

    private void OnPress(bool pressed)
    {
        if (pressed == false)
        {
            changeButton(true);
        }
    }

    public void changeButton(bool send)
    {
        CommonPopupList.SetActive(!send);
        CearInput.SetActive(send);
        Sendbutton.SetActive(send);
    }
}
