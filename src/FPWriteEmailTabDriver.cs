/*
 * Passes a selected mail on to the FPWriteEmailDriver on targetReciever, and clears that composer
 * when this tab's checkbox becomes unchecked.
 */
using UnityEngine;
using elvevex.mobile.uiframework;
using ArabicSupport;

public class FPWriteEmailTabDriver : MonoBehaviour {


    public FPEmail _fpEmail;
    public GameObject targetReciever;
    public FPEmail fpEmail {
        get { return _fpEmail; }
        set {
            _fpEmail = value;
            targetReciever.GetComponent<FPWriteEmailDriver>().fpEmail = _fpEmail;
        }
    }

    public void OnActivate() {
        bool ischeck = GetComponent<UICheckbox>().isChecked;
        if (!ischeck) {
            targetReciever.GetComponent<FPWriteEmailDriver>().cleanData();
        }
    }
}
