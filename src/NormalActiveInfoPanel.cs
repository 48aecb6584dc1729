/*
 * Shows one hall activity's message, time and button caption, and its button closes the activity
 * view and opens the shop panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalActiveInfoPanel : MonoBehaviour
{
    public HallActiveButtPanel hallActivePanel;
    public Text Msg;
    public Text timeMsg;
    public UUIEventListener enterButt;

    // Use this for initialization
    void Start ()
    {
        enterButt.onClick += this.EnterButtClick;
    }

    private void EnterButtClick(GameObject obj)
    {
        SoundsManager.Tap();
        HallActiveManger.intance.CloseClick(null);
        // The recharge flag is saved as 1 before the shop opens; LoginSceneManager.Start sets it
        // back to 0 when Ishave is 1.
        PlayerPrefs.SetInt("recharge", 1);
        int isShow = PlayerPrefs.GetInt("recharge");
        if (hallActivePanel != null)
        {
            hallActivePanel.hotImage.enabled = false;
        }
        // The shop is placed through its PositionTween before showPanel(true) shows it.
        HallShopManger.intance.GetComponent<PositionTween>().SetPositon();
        HallShopManger.intance.showPanel(true);
    }

    /// <summary>
    /// Fills the three texts from activeInfo, then has TextWidth recompute the message height once
    /// the new text is in place.
    /// </summary>
    public void Data(HallActiveButtPanel.ActiveButtInfo activeInfo)
    {
        this.Msg.text = activeInfo.info;
        this.timeMsg.text = activeInfo.currTime;
        this.enterButt.transform.FindChild("Text").GetComponent<Text>().text = activeInfo.receiveName;
        this.Msg.GetComponent<TextWidth>().refashGridHight();

    }
}
