/*
 * On click, passes the text of the child UISysFontLabel to ChangeLanguage.OnSelectNew on the
 * LoginSceneManager object. The text must equal one of the display names that OnSelectNew matches.
 */
using UnityEngine;

public class ClickLanguage : MonoBehaviour
{

    private void Start()
    {

    }

    private void Update()
    {

    }

    private void OnClick()
    {
        string Language = this.gameObject.GetComponentInChildren<UISysFontLabel>().Text;
        GameObject.Find("LoginSceneManager").GetComponent<ChangeLanguage>().OnSelectNew(Language);
    }
}
