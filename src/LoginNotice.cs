// The login screen's notice (from LoginSceneManager): the update or announcement text and its two buttons.
using UnityEngine;
using UnityEngine.UI;

public class LoginNotice : MonoBehaviour
{
    public EventTriggerListener sure, skipButt;
    public Text text;
}
