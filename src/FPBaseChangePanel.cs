/*
 * Switches a base screen between three tabs: player, banker and game record. currentPanel
 * activates the one whose button name matches and hides the other two, and any other name changes
 * nothing. Start opens the player tab. Choosing the game record tab also fires FpBase_playInfo's
 * listener with its bjbutt, when that instance exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPBaseChangePanel : MonoBehaviour {
    public GameObject playerPanel; //玩家面板
    public GameObject bankerPanel; //银行家面板
    public GameObject playeInfoPanel; //玩家记录面板

	static Dictionary<string,int> yq;

    /// <summary>
    /// Points at the most recently awoken instance.
    /// </summary>
    static public FPBaseChangePanel intance = null;
    void Awake() {
        intance = this;
    }
    void Start() {
        currentPanel("palyerButt");
    }
    public void currentPanel(string name) {
        switch (name) {
            case "palyerButt":
                playerPanel.SetActive(true);
                bankerPanel.SetActive(false);
                playeInfoPanel.SetActive(false);
                break;
            case "bankerButt":
                playerPanel.SetActive(false);
                bankerPanel.SetActive(true);
                playeInfoPanel.SetActive(false);
                break;
            case "gameRecodeButt":
                playerPanel.SetActive(false);
                bankerPanel.SetActive(false);
                playeInfoPanel.SetActive(true);
                // Refreshes the record view as if its bjbutt had been pressed, skipped if no
                // FpBase_playInfo instance has been set.
                if (FpBase_playInfo.intance != null)
                    FpBase_playInfo.intance.listener(FpBase_playInfo.intance.bjbutt);
                break;
        }

    }

}
