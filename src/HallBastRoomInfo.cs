/*
 * Holds one event room's data on its button. BastRoomInfo is plain data filled by
 * HallBastRoomEvent.roomInfo. Assigning roomInfo builds a multi-line info text and copies roomtype
 * and roomidx into public fields, which EnterRoomClick reads.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class HallBastRoomInfo : MonoBehaviour {
    public string info = string.Empty;
    public class BastRoomInfo {
        public int roomtype;
        public int roomidx;
        public List<string> pidlist = new List<string>();
        public string roomidValue = string.Empty;
        public string minGoldValue = string.Empty;
        public string bossGoldValue = string.Empty;
        /// <summary>
        /// Three slots, one per prize line in info and per position in ShowPrizeUI.
        /// </summary>
        public string[] numValues = new string[3];
    }

    private BastRoomInfo _roomInfo;

    public int roomtype;
    public int roomidx;

    public BastRoomInfo roomInfo {
        get {
            return _roomInfo;
        }
        // A non-null value rebuilds info with the entry condition, minimum gold, boss gold
        // (formatLongNumber with 9) and the three prize lines. A null value leaves info, roomtype
        // and roomidx as they were.
        set {
            _roomInfo = value;
            if (_roomInfo != null) {
                info = Localization.instance.Get("bastEnterClaim") + " " + _roomInfo.roomidValue + "\n" +
                    Localization.instance.Get("bastEnterMinGold") + " " + NumberUtil.formatAddDou(_roomInfo.minGoldValue) + "\n" +
                    Localization.instance.Get("bastBossGold") + " " + NumberUtil.formatLongNumber(_roomInfo.bossGoldValue, 9) +
                    "\n" + Localization.instance.Get("bastTip1") + "\n" +
                    Localization.instance.Get("bastNum_1") + " " + _roomInfo.numValues[0] + "\n" +
                    Localization.instance.Get("bastNum_2") + " " + _roomInfo.numValues[1] + "\n" +
                    Localization.instance.Get("bastNum_3") + " " + _roomInfo.numValues[2] + "\n" +
                    Localization.instance.Get("bastTip2");
                roomtype = _roomInfo.roomtype;
                roomidx = _roomInfo.roomidx;
            }
            
        }
    }
    // Use this for initialization
    void Start() {

    }
}
