/*
 * Clears the chat input when this button is released. It empties the input's "UILabel" and
 * "NameFontLabel" labels, resets the UIInput caret and label, and turns off private chat on the
 * send button. In game it also switches the send button back, and on Start it hides itself.
 */
using UnityEngine;

public class CearChatInput : MonoBehaviour
{
    public GameObject chatInputGameObject;
	
	
    void Start()
    {
	if(Global.isInGame()){
            this.gameObject.SetActive(false);
	}
    }

    void Update()
    {
    }

    void OnPress(bool pressed)
    {
        // Only the release acts, so a single tap clears the input once.
        if (pressed == true) return;

        BGTools.FindChild(chatInputGameObject, "UILabel").GetComponent<UILabel>().text = string.Empty;

        BGTools.FindChild(chatInputGameObject, "NameFontLabel").GetComponent<UILabel>().Text = string.Empty;
        chatInputGameObject.GetComponent<UIInput>().mPosition = 9;
        chatInputGameObject.GetComponent<UIInput>().RestoreLabel();
        GameObject.Find("ChatSendButton").GetComponent<SendButtonScript>().IsPrivateChat = false;
		if(Global.isInGame()){
		        GameObject.Find("Input").GetComponent<ChangeSend>().changeButton(false);

		}
    }

}
