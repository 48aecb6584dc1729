/*
 * Chat input that shows an optional private-chat target label and hides that label when the object
 * is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatChatInput : MonoBehaviour
{

    public InputField ChatFont;
    public Text NameFont;

    string name = string.Empty;

    void Start()
    {
        UUIEventListener.Get(gameObject).onClick += OnClick;
    }

    /// <summary>
    /// A null or empty nickname clears the label; any other value fills the localized format with
    /// the nickname.
    /// </summary>
    public void PrivateChat(string _nickname)//私聊
    {
        if (_nickname != null && _nickname != string.Empty)
        {
            name = string.Format(LangPack.getLang("chat_tosome", "你對{0}說:"), _nickname);
        }
        else
        {
            name = string.Empty;
        }
        NameFont.text = name;
    }

    void OnClick(GameObject obj)
    {
        hadePlayName();
    }

    /// <summary>
    /// Both hide and show act only when the label has text.
    /// </summary>
    public void hadePlayName()
    {
        if (!string.IsNullOrEmpty(NameFont.text))
        {
            NameFont.gameObject.SetActive(false);
        }
    }

    public void showPlayName()
    {
        if (!string.IsNullOrEmpty(NameFont.text))
        {
            NameFont.gameObject.SetActive(true);
        }
    }


}
