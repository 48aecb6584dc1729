/*
 * Keeps the scrolling chat log and its channel tabs. Start points each tab's clicked delegate at
 * channelClicked, so that a release selects that tab and resets the others, then collapses the log
 * with hide. pushText creates a line from the prefab, fills and colors it by message type, and
 * calls checkListSize. That call caps the log at 60 lines and restacks them with the newest at the
 * top. show and hide change the clip window and position, depending on whether Global reports game
 * or hall, and then restack.
 */
using System;
using System.Collections;
using UnityEngine;
using Cyrador.Game;

public class HallGameChatManager : MonoBehaviour
{
    public ArrayList chatText = new ArrayList();
    public GameObject chatTextLinePerfab;
    public GameObject chatTextPanelGridObject;
    public GameObject personChannelButton;
    public GameObject publicChannelButton;
    /// <summary>
    /// The last channel index clicked, stored as a byte.
    /// </summary>
    private byte tmpIndex;
    public GameObject worldChannelButton;
    public int allMaxLine = 30;
    public int subMaxLine = 15;

    private void Awake()
    {

    }

    private void Start()
    {
        foreach (GameObject b in new[] { personChannelButton, publicChannelButton, worldChannelButton })
            b.GetComponent<HallChatChannelButton>().clicked = channelClicked;
        hide();
    }

    /// <summary>Selects the released channel tab (a HallChatChannelButton.ChannelType) and puts the others back.</summary>
    private void channelClicked(int index)
    {
        tmpIndex = (byte)index;
        foreach (GameObject b in new[] { personChannelButton, publicChannelButton, worldChannelButton })
        {
            HallChatChannelButton c = b.GetComponent<HallChatChannelButton>();
            if (c.channelIndex == index) c.toSelected(); else c.toNormal();
        }
    }

    public void show()
    {
        // Taller clip window, 120 high, against 34 in hide.
        chatTextPanelGridObject.GetComponent<UIPanel>().clipRange = new Vector4(200, -59, 400, 120);
        if (Global.isInGame())
        {
            chatTextPanelGridObject.transform.localPosition = new Vector3(-2, -204, -1);
        }
        if (Global.isInHall())
        {
            chatTextPanelGridObject.transform.localPosition = new Vector3(-190, -181, -1);
        }
        checkListSize();
    }

    public void hide()
    {
        chatTextPanelGridObject.GetComponent<UIPanel>().clipRange = new Vector4(200, -15, 400, 34);
        if (Global.isInGame())
        {
            chatTextPanelGridObject.transform.localPosition = new Vector3(-2, -304, -15);
        }
        if (Global.isInHall())
        {
            chatTextPanelGridObject.transform.localPosition = new Vector3(-196, -282, -1);
        }
        checkListSize();
    }

    public void pushText(NChatMsg body)
    {
        GameObject line = NGUITools.AddChild(chatTextPanelGridObject, this.chatTextLinePerfab);
        line.GetComponent<HallGameChatTextLine>().setText(body);
        // The prefab's own UIPanel is removed so that the line is drawn and clipped by the grid's
        // panel; Destroy takes effect at the end of the frame.
        UnityEngine.Object.Destroy(line.GetComponent<UIPanel>());
        this.chatText.Add(line);
        Color col;
        // setText has already run, so for result 1 or 2 fromid is 0 and such a line never takes
        // the own-message color below.
        if (body.type == NChatMsg.TYPE_ALL || body.type == NChatMsg.TYPE_GM || body.type == NChatMsg.TYPE_RESULT_SYSTEM)
        {
            col = NGUIMath.HexToColor(4294921727u);
        }
        else
        {
            if (body.type == NChatMsg.TYPE_PRIVATE)
            {
                col = NGUIMath.HexToColor(4285373951u);
            }
            else
            {
                col = NGUIMath.HexToColor(4294967295u);
                if (body.fromid == HallInfo.instance.player.uid)
                {
                    col = NGUIMath.HexToColor(3220176895u);
                }
            }
        }
        line.GetComponent<HallGameChatTextLine>().SetColor(col);
        this.checkListSize();
    }

    public void checkListSize()
    {
        // The cap is the literal 60; for example, 63 lines destroy indices 0 to 2 before
        // RemoveRange(0, 3) drops the same entries, so the destroy loop has to come first.
        if (this.chatText.Count > 60)
        {
            int i = 0;
            while (i < this.chatText.Count - 60)
            {
                UnityEngine.Object.Destroy(this.chatText[i] as UnityEngine.GameObject);
                i++;
            }
            this.chatText.RemoveRange(0, this.chatText.Count - 60);
        }
        int y = 0;
        // Stacks from the newest line down: with the newest 30 high and the next 20 high, they sit
        // at y 0 and -32, and a third line at -54, each step being lineHeight plus 2.
        for (int i = this.chatText.Count - 1; i >= 0; i--)
        {
            GameObject line = this.chatText[i] as UnityEngine.GameObject;
            Vector3 localPosition = new Vector3(0f, (float)y, -2f);
            y -= line.GetComponent<HallGameChatTextLine>().lineHeight;
            y -= 2;
            line.transform.localPosition = localPosition;
        }
    }
}
