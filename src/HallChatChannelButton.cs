/*
 * A chat channel tab. On release it reports its channelIndex through the clicked delegate.
 * toSelected widens the background to 59 and marks the tab not enabled, and toNormal restores a
 * width of 47 and enabled. In Start, the PUBLIC tab selects itself, but only when a
 * ChatBGameObject exists.
 */
using UnityEngine;

public class HallChatChannelButton : MonoBehaviour
{
    public delegate void Clicked(int index);

    public enum ChannelType
    {
        PERSON = 0,
        PUBLIC = 1,
        WORLD = 2
    }
    public GameObject background;
    /// <summary>
    /// Expected to hold a ChannelType value; it is the number passed to clicked and compared by
    /// HallGameChatManager.
    /// </summary>
    public int channelIndex = 0;
    public Clicked clicked = null;

    /// <summary>
    /// False while this tab is the selected one.
    /// </summary>
    public bool isEnabled = true;

    private void Start()
    {
        if (GameObject.Find("ChatBGameObject") == null)
        {
            return;
        }
        if (channelIndex == (int)ChannelType.PUBLIC)
        {
            toSelected();
        }
    }

    private void OnPress(bool pressed)
    {
        if (pressed == false)
        {
            // HallGameChatManager assigns clicked at its Start.
            clicked(channelIndex);
        }

    }

    public void toNormal()
    {
        background.GetComponent<UISlicedSprite>().spriteName = "gameScene_ChatChannel_N";
        background.transform.localScale = new Vector3(47, 24, 0);
        background.GetComponent<UISlicedSprite>().MakePixelPerfect();
        isEnabled = true;
    }

    public void toSelected()
    {
        background.GetComponent<UISlicedSprite>().spriteName = "gameScene_ChatChannel_S";
        background.transform.localScale = new Vector3(59, 24, 0);
        background.GetComponent<UISlicedSprite>().MakePixelPerfect();
        isEnabled = false;
    }
}
