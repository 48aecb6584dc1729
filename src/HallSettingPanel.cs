/*
 * Drives the hall settings panel: it wires its buttons to one name-based dispatcher, slides sub
 * pages in and out of maskPanel, and toggles sound and music while saving their state in
 * PlayerPrefs. Start attaches the handlers and then calls StartData, which restores the saved
 * toggles and fills the localized texts. currentPanelId and backButtState are shared between
 * listener, showPanel and hidePanel so the back button can return from a sub page to page 0. close
 * always sends a back click first, so reopening the panel starts from the main page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HallSettingPanel : MonoBehaviour {

    /// <summary>
    /// Only subSetUI lets the back button act; showPanel also reads it to decide whether the back
    /// button is shown.
    /// </summary>
    public enum BackButtState
    {
        mainSetUI = 0,
        subSetUI,
    }

    public Text emailText;
    public Text loginTip;
    //记录当前的点击的面板的ID
    private int currentPanelId = -1;

    public EventTriggerListener closePanel;
    public EventTriggerListener backButt, logout,soundButt,volumeButt;
    public GameObject taqButt, editButt, rateButt;
    public EventTriggerListener loginButt;
    public Transform maskPanel;
    public Text taqText;
    public Text virText,virText1;
    public GameObject       closeButt;  //关闭按钮

    public BackButtState backButtState;   //返回按钮状态

    /// <summary>
    /// Click counters whose parity is the toggle state: odd means on, even means off; the saved
    /// default of 1 therefore starts both as on.
    /// </summary>
    private int flagSound, flagVolume;

    public static HallSettingPanel intance = null;
    /// <summary>
    /// Zero scale keeps the panel invisible until something scales it up; the static instance is
    /// what ShowRatingPanel uses as the dialog parent.
    /// </summary>
    void Awake()
    {
        intance = this;
        gameObject.transform.localScale = Vector3.zero;
    }

    void Start()
    {
        backButtState = BackButtState.mainSetUI;

        FPanelHelper.ButtEnlargeAnim(logout.gameObject,new Vector3(0.95f,0.95f,0.95f), 0.07f);
        FPanelHelper.ButtEnlargeAnim(loginButt.gameObject, new Vector3(0.95f, 0.95f, 0.95f), 0.07f);
        FPanelHelper.ButtEnlargeAnim(backButt.gameObject, new Vector3(0.95f, 0.95f, 0.95f), 0.07f);
            
        // Both the overlay trigger and the close button go through close, which resets to the main
        // page before deactivating.
        closePanel.onClick += close;
        UUIEventListener.Get(closeButt).onClick+= close;
        backButt.onClick += listener;
        logout.onClick += listener;
        soundButt.onClick += listener;
        volumeButt.onClick += listener;
        // These three are Unity Buttons, so each lambda passes its own object to listener, letting
        // the same name switch handle them.
        taqButt.GetComponent<Button>().onClick.AddListener(delegate()
            {
                listener(taqButt);
            } );
        editButt.GetComponent<Button>().onClick.AddListener(delegate()
            {
                listener(editButt);
            });
        rateButt.GetComponent<Button>().onClick.AddListener(delegate()
            {
                listener(rateButt);
            });
        loginButt.onClick += listener;

        // Runs after every handler is attached, so the initial toggle calls only update visuals
        // and volumes.
        StartData();
    }

    void OnDestroy()
    {
        // Unity reports unassigned or destroyed objects as null, so each unsubscribe is guarded.
        if (closePanel != null)
        {
            closePanel.onClick -= close;
        }
        if (backButt != null)
        {
            backButt.onClick -= listener;
        }
        if (logout != null)
        {
            logout.onClick -= listener;
        }
        if (soundButt != null)
        {
            soundButt.onClick -= listener;
        }
        if (volumeButt != null)
        {
            volumeButt.onClick -= listener;
        }
        if (loginButt != null)
        {
            loginButt.onClick -= listener;
        }
    }

    /// <summary>
    /// Dispatch depends on the scene object names, so renaming a button drops it out of its case;
    /// unknown names only play the tap sound.
    /// </summary>
    void listener(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        SoundsManager.Tap();
        switch (obj.name)
        {
            case "backButton":
                // Slides the current sub page out and page 0 in; state is set to main first so
                // showPanel hides the back button.
                if (backButtState == BackButtState.subSetUI)
                {
                    backButtState = BackButtState.mainSetUI;
                    hidePanel(currentPanelId);
                    showPanel(0);
                }
                break;
            case "logOutButt":
                QuitButtonScript.OnClick();
                break;
            case "volumeButt":
                // Incrementing flips parity, e.g. 1 becomes 2 (music off) and 2 becomes 3 (music
                // on).
                flagVolume += 1;
                ControlVolume(obj.transform);
                break;
            case "soundButt":
                flagSound += 1;
                ControlSound(obj.transform);
                break;
            case "editTitleBg":
                editButt.GetComponent<FP_BgSizeControl>().CommentUrl();
                close(null);
                break;
            case "TaqTitleBg":
                // Must be set before showPanel(2), which keeps the back button visible only
                // outside the main state.
                backButtState = BackButtState.subSetUI;
                backButt.gameObject.SetActive(true);
                taqText.enabled = true;
                hidePanel(0);
                showPanel(2);
                break;
            case "QQOrfacebookButt":
                QuitButtonScript.OnClick();
                break;
            case "rateTitleBg":
                ShowRatingPanel();
                close(null);
                break;
        }
    }

    /// <summary>
    /// The synthetic back click returns an open sub page to page 0 before the panel is hidden.
    /// </summary>
    void close(GameObject obj)
    {
        SoundsManager.Tap();
        listener(backButt.gameObject);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// An index of -1 or beyond the child count does nothing; otherwise the child is placed at x
    /// 822 and tweened to 0 in 0.3 s, and becomes currentPanelId.
    /// </summary>
    void showPanel(int index = -1)
    {
        int subObjCount = maskPanel.childCount;
        if (index >= 0 && index < subObjCount)
        {
            SoundsManager.LEVEL_UP();
            backButt.gameObject.SetActive(!(backButtState == BackButtState.mainSetUI));
            currentPanelId = index;
            Vector3 pos = maskPanel.GetChild(index).localPosition;
            maskPanel.GetChild(index).localPosition = new Vector3(822, pos.y, 0);
            SC_Tween.DOLocalMoveX(maskPanel.GetChild(index), 0, 0.3f, false);
        }
    }

    /// <summary>
    /// Snaps the child to x 0, then tweens it to -2000 in 0.5 s; currentPanelId is left unchanged.
    /// </summary>
    void hidePanel(int index = -1)
    {
        int subObjCount = maskPanel.childCount;
        if (index >= 0 && index < subObjCount)
        {
            Vector3 pos = maskPanel.GetChild(index).localPosition;
            maskPanel.GetChild(index).localPosition = new Vector3(0, pos.y, 0);
            SC_Tween.DOLocalMoveX(maskPanel.GetChild(index), -2000, 0.5f, false);
        }
    }

    /// <summary>
    /// 控制声音
    /// </summary>
    /// <param name="trans"></param>
    void ControlSound(Transform trans)
    {
        float pos = 0;
        // An odd negative count gives -1 here, so neither branch runs and the knob moves to x 0
        // without changing the volume.
        if (flagSound % 2 == 1)
        {
            pos = trans.FindChild("onText").localPosition.x;
            SoundsManager.setSoundVolume(1);
            changeTxtColor(trans, true);
        }
        else if (flagSound % 2 == 0)
        {
            pos = trans.FindChild("offText").localPosition.x;
            SoundsManager.setSoundVolume(0);
            changeTxtColor(trans, false);
        }

        // Saving after every change lets StartData restore the same parity on the next launch.
        PlayerPrefs.SetInt("flagSound", flagSound);
        // The knob child "Image" moves to the x of the chosen label in 0.2 s.
        SC_Tween.DOLocalMoveX(trans.FindChild("Image"), pos, 0.2f, false);
    }

    /// <summary>
    /// 控制音量
    /// </summary>
    /// <param name="trans"></param>
    void ControlVolume(Transform trans)
    {
        // Same parity scheme as ControlSound, applied to music volume.
        float pos = 0;
        if (flagVolume % 2 == 1)
        {
            pos = trans.FindChild("onText").localPosition.x;
            SoundsManager.setMusicVolume(1);
            changeTxtColor(trans, true);
        }
        else if (flagVolume % 2 == 0)
        {
            pos = trans.FindChild("offText").localPosition.x;
            SoundsManager.setMusicVolume(0);
            changeTxtColor(trans, false);
        }

        PlayerPrefs.SetInt("flagVolume", flagVolume);
        SC_Tween.DOLocalMoveX(trans.FindChild("Image"), pos, 0.2f, false);
    }

    /// <summary>
    /// The two labels always take opposite colors, so whichever side is active stands out from the
    /// other.
    /// </summary>
    void changeTxtColor(Transform trans, bool isOpen = false)
    {
        if (isOpen)
        {
            trans.FindChild("onText").GetComponent<Text>().color = new Color(245.0f / 255.0f, 1, 243.0f / 255.0f, 1);
            trans.FindChild("offText").GetComponent<Text>().color = new Color(106.0f / 255.0f, 121.0f / 255.0f, 128.0f / 255.0f);
        }
        else
        {
            trans.FindChild("onText").GetComponent<Text>().color = new Color(106.0f / 255.0f, 121.0f / 255.0f, 128.0f / 255.0f);
            trans.FindChild("offText").GetComponent<Text>().color = new Color(245.0f / 255.0f, 1, 243.0f / 255.0f, 1);
        }
        
    }


    void StartData()
    {
        backButt.gameObject.SetActive(false);

        RefashTaqTxt();

        virText.text = " BlackJack Reveloation " + Configs.version;
        virText1.text = "Ver:" + Configs.version;

        // Applied without incrementing, so the shown toggles match the stored parity exactly.
        flagSound = PlayerPrefs.GetInt("flagSound", 1);
        flagVolume = PlayerPrefs.GetInt("flagVolume", 1);
        ControlSound(soundButt.transform);
        ControlVolume(volumeButt.transform);
        // The parameter is unused, so null is enough to fill the localized texts.
        UGUI_OnLocalize(null);
    }

    void RefashTaqTxt()
    {
        Debug.LogError("RefashTaqTxt_____________");
        // Filled and resized through TextWidth, then hidden; the TaqTitleBg case enables it when
        // its page opens.
        taqText.text = Localization.instance.Get("BlackjackIntroduce");
        taqText.GetComponent<TextWidth>().refashGridHight();
        taqText.enabled = false;
    }

    void ShowRatingPanel()
    {
        // A missing key or an empty value shows nothing.
        if (!UserData.configs.ContainsKey("mobile_notice"))
        {
            return;
        }
        string rating = (string)UserData.configs["mobile_notice"];
        if (string.IsNullOrEmpty(rating))
        {
            return;
        }
        // "RateStar" builds the rating prefab; any other value is shown as its own message text in
        // a dialog.
        if (rating == "RateStar")     //显示星星评分
        {
            // Creation is deferred through FrameDelayCall; if no HallPanel exists by then, nothing
            // is created.
            FrameDelayCall.Add(delegate
            {
                GameObject HallPanel = GameObject.Find("HallPanel");

                if (HallPanel != null)
                {
                    if (HallPanel == null)
                    {
                        return;
                    }
                    GameObject obj = Instantiate(Resources.Load("FP_RateUsPrefab")) as GameObject;
                    obj.transform.parent = GameObject.Find("Canvas/HallPanel").transform;
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;

                    float width = UGUI_RootHelper.intance.mRootWidth;
                    float hight = UGUI_RootHelper.intance.mRootHight;
                    // Sized to the full root size from UGUI_RootHelper so it covers the screen.
                    obj.GetComponent<RectTransform>().sizeDelta = new Vector2(width, hight);

                    FPanelHelper.OpenPanelAnim(obj);
                }
            },10);
        }
        else if(intance != null)
        {
            GameObject btn =
                FPAlertDialog.showDialog(
                intance.gameObject, null,
                FPAlertDialog.AlertStyle.Message,
                rating, true);
        }
    }

    void UGUI_OnLocalize(Localization loc)
    {
        RefashTaqTxt();

        // Guest shows the guest tip with no email, GardeVio shows the email saved under
        // "loginEmail", Facebook hides the login button and leaves the tip unchanged; other types
        // change nothing.
        if (UserData.loginType == UserData.LoginType.GUEST)
        {
            loginTip.text = Localization.instance.Get("guestL");
            emailText.text = string.Empty;
        }
        else if (UserData.loginType == UserData.LoginType.GardeVio)
        {
            loginTip.text = Localization.instance.Get("gardevio");
            emailText.text = PlayerPrefs.GetString("loginEmail", string.Empty);
        }
        else if (UserData.loginType == UserData.LoginType.FACEBOOK)
        {
            loginButt.gameObject.SetActive(false);
            emailText.text = string.Empty;
        }
    }
}
