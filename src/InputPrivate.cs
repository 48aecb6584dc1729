/*
 * Prefixes the private chat input with a label addressed to the selected user, then moves the
 * typed text to the right of that label. PrivateChat sets the prefix, or clears it outside private
 * chat. It then hands SetChatTextPosition to FrameDelayCall with 3 rather than calling it at once.
 * That method places the text after the name label's width and narrows the text to what is left of
 * 400.
 */
using UnityEngine;

public class InputPrivate : MonoBehaviour
{
    public GameObject ChatFont;
    public GameObject NameFont;
    public GameObject SendButton;
    private string name;

    private void Start()
    {

    }

    public void PrivateChat()
    {
        if (SendButton.GetComponent<SendButtonScript>().IsPrivateChat)
            name = "你對" + UserInfoPanel.insance._nickname + "說:";
        else
            name = string.Empty;
        NameFont.GetComponent<UILabel>().Text = name;
        FrameDelayCall.Add(new FrameDelayCall.DelayCall(SetChatTextPosition), 3, this, false);
    }

    public void SetChatTextPosition()
    {
        if (NameFont.GetComponent<UILabel>() != null)
        {
            UILabel nameLabel = NameFont.GetComponent<UILabel>();
            // Example: a name label 80 wide puts the text at x 89 with lineWidth 320; an empty
            // prefix still leaves the 9 offset.
            ChatFont.GetComponent<UILabel>().cachedTransform.localPosition = new Vector3(nameLabel.transform.localScale.x + 9.0f, 0.0f, -1f);
            ChatFont.GetComponent<UILabel>().transform.localPosition = new Vector3(nameLabel.transform.localScale.x + 9.0f, 0.0f, -1);
            ChatFont.GetComponent<UILabel>().lineWidth = (int)(400 - nameLabel.transform.localScale.x);
            // The UIInput's mPosition is kept equal to the text's new x.
            this.GetComponent<UIInput>().mPosition = ChatFont.GetComponent<UILabel>().transform.localPosition.x;
        }
    }

    private void Update()
    {

    }
}
