/*
 * Shows one full-screen insurance prompt at a time, tracked by the static Instance. The static
 * creator clones the prefab under Canvas, sets BJGameSelfManager.isSalfty, plays the insurance
 * sound and stretches the box to the UI root size. A second call while a box exists just returns
 * that box. OK calls sendSafe on the socket handler and then destroys the box. Cancel, a click on
 * boxImage, and hideBox only destroy it. Every closing path clears Instance, so the next create
 * builds a fresh box.
 */
using UnityEngine;
using Cyrador.Game;
using DG.Tweening;

public class BJBuyInsuranceMessageBox : MonoBehaviour {

    public UUIEventListener cancelButtonHelper;
    public UUIEventListener okButtonHelper;
    public GameObject boxImage;
    public static GameObject Instance = null;
    /// <summary>
    /// Handlers are attached each time the box is enabled, and OnDisable detaches the two button
    /// handlers again.
    /// </summary>
    void OnEnable() {
        FPanelHelper.ButtEnlargeAnim(okButtonHelper.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.07f);
        FPanelHelper.ButtEnlargeAnim(cancelButtonHelper.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.07f);
        okButtonHelper.onClick += OnOkButtonClick;
        cancelButtonHelper.onClick += OnCancelButtonClick;
        UUIEventListener.Get(boxImage).onClick += OnCancelButtonClick;
    }
    void OnDisable() {
        if (okButtonHelper != null) {
            okButtonHelper.onClick -= OnOkButtonClick;
        }

        if (cancelButtonHelper != null) {
            cancelButtonHelper.onClick -= OnCancelButtonClick;
        }
    }

    public void OnOkButtonClick(GameObject obj) {
        GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().sendSafe();
        // This destroys the object held in Instance, then clears Instance so
        // createBJBuyInsuranceMessageBox builds a new box next time.
        Destroy(Instance.gameObject);
        Instance = null;
    }

    public void OnCancelButtonClick(GameObject obj) {
        Destroy(Instance.gameObject);
        Instance = null;
    }

    public static void newBJBuyInsuranceMessageBox() {
        createBJBuyInsuranceMessageBox();
    }

    public static void hideBox() {
        if (Instance != null) {
            Instance.GetComponent<BJBuyInsuranceMessageBox>().OnCancelButtonClick(null);
        }
    }

    static GameObject createBJBuyInsuranceMessageBox() {
        // The early return keeps repeated requests from stacking prompts or replaying the sound.
        if (Instance != null) 
        {
            return Instance;
        }

        BJGameSelfManager.isSalfty = true;
        
        if (Instance == null) 
        {
            Transform parent = GameObject.Find("Canvas").transform;
            Instance = FPanelHelper.CloneObj(parent, "GamePrefab/BJGameBuyInsurPrefab");
        }

        SoundsManager.Insurance_();
        
        float fw = UGUI_RootHelper.intance.mRootWidth;
        float fh = UGUI_RootHelper.intance.mRootHight;
        Instance.GetComponent<RectTransform>().sizeDelta = new Vector2(fw, fh);
        return Instance;
    }

}
