/*
 * When the NGUI popup selection changes, sends the selected phrase from the child label as a chat
 * message through the ChatDataHandler on the Socket object, passing 3 as the second argument.
 */
using UnityEngine;
using UnityEngine.Networking;

public class CommonLanguage : MonoBehaviour
{
    private UILabel CommonText;

    private void Start()
    {
        CommonText = this.gameObject.GetComponentInChildren<UILabel>();
    }

    private void Update()
    {

    }

    private void OnSelectionChange()
    {
        // If Start found no child UILabel, selections send nothing.
        if (CommonText != null)
        {
            string Message = CommonText.text;
            print("9999999999999999999999999999999" + Message);

            GameObject.Find("Socket").GetComponent<ChatDataHandler>().CHAT_SEND_MESSAGE(Message, 3);
        }
    }
}
