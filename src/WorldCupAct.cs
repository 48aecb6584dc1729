/*
 * Runs a hall-screen activity entry that anchors itself to the hall background, pulses a tip,
 * keeps spawning twinkling stars around an icon, and toggles a detail panel holding a web view.
 * Showing the panel loads the activity page and registers OnJsCallBack. That callback's JSON
 * messages can reload user info, close the panel or open the gem shop. ClosWCPanel is the shared
 * close path, also bound to Escape, and _isWCShowing is the state ActivityManager reports.
 */
using UnityEngine;
using System.Collections;
using System;
using Cyrador.Game;

public class WorldCupAct :MonoBehaviour
{
    public WebViewObject webView;
    public GameObject detailPanel;

    public UISprite jumpingStar;

    public float STAR_CREATE_INTERVAL = 0.03f;
    public int starInitCount = 2;
    public GameObject tip;
    public GameObject tipbg;
    public GameObject tiplb;
    public UIWidget Texture_hall_bg;

    private float _lastShine = 1;
    private bool _isWCShowing = false;

    /// <summary>
    /// Built once per instance; LoadWebContent appends the locale, session key and a random number.
    /// </summary>
    private string WORLD_CUP_DETAIL_URL = string.Concat(Configs.HttpServerUrl, "/activity/union/index.php?locale=");
    public UISprite ActiveNew;

    /// <summary>
    /// Counts tip tween completions; TweenLoop branches on its parity.
    /// </summary>
    private int k;

    TweenAlpha tipBgFade;
    TweenPosition tipMove;
    TweenAlpha tipLabelFade;

    void Awake() {
        // Requires a UIAnchor on the same object, which pins this entry to the top-right of the
        // hall background, with a larger vertical offset on iPad.
        UIAnchor anchor = this.gameObject.GetComponent<UIAnchor>();
        anchor.side = UIAnchor.Side.TopRight;
        anchor.widgetContainer = this.Texture_hall_bg;
        this.ActiveNew.enabled = (HallInfo.instance.player.ActiveNew == 2);
        if (Base.IOS_IPAD) {
            anchor.relativeOffsetPixel = new Vector2(-480f, -1034f);
        } else {
            anchor.relativeOffsetPixel = new Vector2(-480f, -350f);
        }
    }


    void Start() {
        FrameDelayCall.Add(new FrameDelayCall.DelayCall(startAni), 15, this, true, true);

    }


    void startAni()
    {
        tipBgFade = TweenAlpha.Begin(tipbg, 0.5f, 0.2f);
        tipLabelFade = TweenAlpha.Begin(tiplb, 0.5f, 0.2f);
        tipBgFade.onFinished = this.TweenLoop;
        tipBgFade.method = UITweener.Method.EaseInOut;
        tipLabelFade.method = UITweener.Method.EaseInOut;
        // The tip slides 10 units right of where it sits now, e.g. x 100 to 110, and Toggle later
        // plays it back.
        Vector3 tmpPos = tip.transform.localPosition;
        tmpPos.x = tmpPos.x + 10;
        tipMove = TweenPosition.Begin(tip, 0.5f, tmpPos);
        tipMove.method = UITweener.Method.EaseInOut;
    }

    void TweenLoop(UITweener tw)
    {
        k++;
        // Odd calls play the tip tweens back at once; even calls wait before replaying. The tip
        // pulses out and back, then pauses. Only tipBgFade reports finishing, so all three must
        // keep the same 0.5 duration.
        if (k % 2 == 1)
        {
            tipBgFade.Toggle();
            tipMove.Toggle();
            tipLabelFade.Toggle();
        }
        else
        {
            FrameDelayCall.AddTime(new FrameDelayCall.DelayCall(() =>
            {
                tipBgFade.Toggle();
                tipMove.Toggle();
                tipLabelFade.Toggle();
            }), 2, this, true, true);
        }

    }

    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            ClosWCPanel();
        }
        // _lastShine starts at 1, so the first frame spawns. A spawning frame resets without
        // adding deltaTime, so at 60 fps the timer reads 0, 0.017, 0.033 and a burst of
        // starInitCount stars appears every third frame.
        if (_lastShine >= STAR_CREATE_INTERVAL) {
            _lastShine = 0;
            for(int i = 0;i < starInitCount; i++) 
                GenStar();

        } else {
            _lastShine += Time.deltaTime;
        }
    }

    void GenStar() {
        new Star(this).Shine();

    }


    /// <summary>
    /// Runs on every show and hide, so the view is re-initialised and the page reloaded each time.
    /// It loads hidden with zero margins, and ShowOrHideWCDetails sets visibility afterwards.
    /// </summary>
    public void LoadWebContent() {
        if (webView == null) {
            return;
        }
        // Random.Range with ints excludes the top, giving 1000 to 9998; the bare number varies the
        // URL between loads.
        int seed = UnityEngine.Random.Range(1000, 9999);
        string worldcupUrl = WORLD_CUP_DETAIL_URL + LangPack.defaultLang + "&sk=" + UserData.sessionKey + "&" + seed;
        Debug.Log("Load WorldCup:" + WORLD_CUP_DETAIL_URL + LangPack.defaultLang);

        webView.Init((msg) => {
            OnJsCallBack(msg);
        }, 1);

        webView.LoadURL(worldcupUrl);
        webView.SetVisibility(false);
        webView.SetMargins(0, 0, 0, 0);
    }

    void InjectCbJs() {
        // Defines callProxy in the page, which turns its argument into a string and passes it to
        // window.Unity.call.
        string js = "function callProxy(n){var msg=n+'';window.Unity.call(msg);}";
        webView.EvaluateJS(js);
    }


    public void ShowOrHideWCDetails() {
        LoadWebContent();
        // Showing registers the object with DepthManager through SET_FLOAT and hiding removes it;
        // detailPanel and the web view then follow the flag.
        if (!_isWCShowing) {
            _isWCShowing = true;
            DepthManager.SET_FLOAT(this.gameObject, false);
        } else {
            _isWCShowing = false;
            DepthManager.DEL_FLOAT(this.gameObject);
        }
        detailPanel.SetActive(_isWCShowing);
        webView.SetVisibility(_isWCShowing);
    }

    public void OnJsCallBack(string msg) {
        // Messages arrive as URL-encoded JSON. Each key is checked on its own, so one message can
        // trigger several actions in this order.
        if (string.IsNullOrEmpty(msg))
            return;
        Debuger.log("turnplate=>OnJsCallBack:" + msg);
        msg = StringTools.urlDecode(msg);
        Hashtable hash = msg.hashtableFromJson();

        if (hash.Contains("reload")) {
            // bool.Parse accepts only true or false in any letter case and throws FormatException
            // on anything else, such as 1.
            bool reload = bool.Parse(hash["reload"].ToString());
            if (reload) {
                Global.reloadUserInfo();
            }
        }

        if (hash.Contains("close")) {
            bool close = bool.Parse(hash["close"].ToString());
            if (close) {
                ClosWCPanel();
            }
        }

        if (hash.Contains("turn_plate")) {
            bool turnPlate = bool.Parse(hash["turn_plate"].ToString());
            if (turnPlate) {
                ClosWCPanel();
            }
        }

        // Helloween is compared as an integer, so 1 or "1" both match.
        if (hash.Contains("Helloween") && Convert.ToInt32(hash["Helloween"]) == 1) {
            Turn_plate();
            UnityEngine.Debug.Log("----dev----Helloween=" + Convert.ToInt32(hash["Helloween"]));
        }

        // 进入商城
        if (hash.Contains("monthPromotion")) {
            bool monthPromotion = bool.Parse(hash["monthPromotion"].ToString());
            if (monthPromotion == true) {
                MoveShop();
            }
        }
    }

    void Turn_plate() {
        ClosWCPanel();
        Debug.Log ("----dev2222----");
    }

    void MoveShop() {
        ClosWCPanel();
        // Needs an object named Panel with a ShopPrefab child; the shop is shown after the web
        // panel closes.
        GameObject shop = GameObject.Find("Panel").transform.FindChild("ShopPrefab").gameObject;
        shop.SetActive(true);

		shop.GetComponent<PositionTween>().SetPositon();
        shop.transform.FindChild("GetGems").GetComponent<FP_ShopItemTitle>().ChipGetGemTite(1);//跳到充钻石的界面
    }

    void ClosWCPanel() {
        // Resets all showing state unconditionally, so Escape, page messages and MoveShop can call
        // it whether or not the panel is open.
        _isWCShowing = false;
        webView.SetVisibility(false);
        detailPanel.SetActive(false);
        DepthManager.DEL_FLOAT(this.gameObject);
    }

    public bool IsShowingWorldCupPanel() {
        return _isWCShowing;
    }


    //--------------------------------------------------------------------
    //sky star Animation
    class Star {

        private const float SHINE_LAST = 0.5f;
        private WorldCupAct parent;

        public Star(WorldCupAct parent) {
            this.parent = parent;
        }

        /// <summary>
        /// Each call builds one throwaway star clone that fades and scales in, then out, and then
        /// destroys itself.
        /// </summary>
        public void Shine() {
            UISprite skyStarIcon = BGTools.FindChild(parent.gameObject, "show_worldCup").GetComponent<UISprite>();
            Vector3 pos = skyStarIcon.transform.localPosition;
            float height = skyStarIcon.transform.localScale.y;
            // Stars land in a ring around the show_worldCup icon: with a height of 40, minR is 25
            // and maxR is 37.5.
            float minR = height / 2 * 1.25f;
            float maxR = minR * 1.5f;
            float theta = UnityEngine.Random.Range(0, (float)(Math.PI * 2));
            float radius = UnityEngine.Random.Range(minR, maxR);
            // Sine for x and cosine for y put theta 0 directly above the icon.
            float offsetX = radius * Mathf.Sin(theta);
            float offsetY = radius * Mathf.Cos(theta);

            // Zeroing the template's alpha before cloning makes each clone start invisible; the
            // template stays at 0.
            parent.jumpingStar.alpha = 0;
            GameObject star = GameObject.Instantiate<GameObject>(parent.jumpingStar.gameObject);
            star.transform.SetParent(this.parent.gameObject.transform);
            star.transform.localPosition = new Vector3(pos.x + offsetX, pos.y + offsetY, 0);
            star.transform.localScale = new Vector3(0, 0, 0);
            star.SetActive(true);
            UITweener alphaTween = TweenAlpha.Begin(star, SHINE_LAST, 1);
            alphaTween.method = UITweener.Method.EaseInOut;
            alphaTween.onFinished = (UITweener tween) => {
                var com = star.GetComponent<UISprite>();
                com.alpha = 1;
                // After fading in, the star fades out over SHINE_LAST, and the second tween's
                // finish destroys it.
                alphaTween = TweenAlpha.Begin(tween.gameObject, SHINE_LAST, 0);
                alphaTween.method = UITweener.Method.EaseInOut;
                alphaTween.onFinished = (UITweener uit) => {
                    UnityEngine.Object.Destroy(uit.gameObject);
                };
            };
            UITweener scaleTween = TweenScale.Begin(star, SHINE_LAST, parent.jumpingStar.transform.localScale);
            scaleTween.method = UITweener.Method.EaseInOut;
            scaleTween.onFinished = (UITweener tw) => {
                star.transform.localScale = parent.jumpingStar.transform.localScale;
                // Shrinking takes 0.45 s, ending before the 0.5 s fade-out destroys the star.
                scaleTween = TweenScale.Begin(star, SHINE_LAST - 0.05f, Vector3.zero);
                scaleTween.method = UITweener.Method.EaseInOut;
            };//the end of scale up tween
        }
    }
}
