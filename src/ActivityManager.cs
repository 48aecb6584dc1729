/*
 * Gates a hall activity on a server config flag. CheckForActivity stores the flag statically, so
 * it must run before this component's Start to take effect. Start then either positions the
 * activity object and caches its WorldCupAct component, or hides the object. The static
 * IsShowingWorldCupPanel lets other code ask whether the detail panel is open without holding a
 * reference.
 */
using UnityEngine;
using System.Collections;
using System;

public class ActivityManager : MonoBehaviour {

    public static ActivityManager sInstance = null;

    static bool _sWorldCupEnable;
    static WorldCupAct _sWorldCupInstance;

    public GameObject hallPanel;
    public GameObject worldcupPrefab;

    void Awake() {
        sInstance = this;    
    }

    // Use this for initialization
	void Start () {
        Debug.Log("Start :" + _sWorldCupEnable);
        if (_sWorldCupEnable) {
            HandleWorldCupAct();
        } else
            worldcupPrefab.SetActive(false);
	}

    public static void CheckForActivity(Hashtable configs) {
        Debug.Log("CheckFor Activity:" + configs.toJson());
        if (configs == null)
            return;
        if (configs.Contains("worldCup")) {
           // Only the exact string "1" enables it; "0" or "true" disable it, and a missing key
           // keeps the previous value.
           _sWorldCupEnable = "1".Equals(configs["worldCup"].ToString());
        }
    }

    void HandleWorldCupAct() {
        if (!_sWorldCupEnable) {
            Debug.Log("World Cup is Closed.");
            return;
        }
        Debug.Log("World Cup is opend, handle this activity.");
        GameObject worldcupObj = worldcupPrefab;
        _sWorldCupInstance = worldcupObj.GetComponent <WorldCupAct>();
        if (Base.IOS_IPAD) {
            worldcupObj.transform.localPosition = new Vector3(42, -652, -5);
        } else {
            worldcupObj.transform.localPosition = new Vector3(7, -29, -5);
        }
    }

    public static bool IsShowingWorldCupPanel() {
        if (_sWorldCupInstance == null)
            return false;
        return _sWorldCupInstance.IsShowingWorldCupPanel();
    }

}
