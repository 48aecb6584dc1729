using Cyrador.Game;
using UnityEngine;

public class QuickStartButtonScript : MonoBehaviour {
    int roomindex;

    void Start() {
    }

    void Update() {

    }

    void OnClick() {
        // Does nothing until the hall data and player are loaded.
        if ((HallInfo.instance.roomlist == null) || (HallInfo.instance.player == null)) {
            return;
        }
        int notingroup = 0;
        for (int i = 0; i < HallInfo.instance.roomlist.Count; i++) {
            if (HallInfo.instance.player.chip < HallInfo.instance.roomlist[i].minBringChip) {
                notingroup++;
            }
        }
        // Rooms the player cannot afford are counted; when none is affordable the hall's cameras are
        // switched off and the recharge panel opens. An empty room list also lands here.
        if (notingroup == HallInfo.instance.roomlist.Count) {
            disableHallsCamera();
            startShopping();
        } else {
            Global.goToGame();
        }
    }

    void startShopping() {
        HallsRechargeDr.startRecharge();
    }

    private void disableHallsCamera() {
        GameObject hallscamera = GameObject.Find("TableCamera");
        if (hallscamera != null) {
            if (Global.isInHall()) {
                hallscamera.GetComponent<Camera>().enabled = false;
            }
            hallscamera.GetComponent<UICamera>().enabled = false;
        }
    }
}
