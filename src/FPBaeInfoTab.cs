/*
 * When this tab's checkbox turns checked, has the base info panel's driver fetch user info.
 */
using UnityEngine;

public class FPBaeInfoTab : MonoBehaviour {

    public GameObject baseInfoPanel;

    void OnActivate()
    {
        bool isActive = GetComponent<UICheckbox>().isChecked;
        if (isActive)
        {
            baseInfoPanel.GetComponent<FPBaseInfoDriver>().getUserInfo();
        }
    }

}
