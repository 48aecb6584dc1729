/*
 * Hosts an in-game web view and bridges calls between its page script and native code. show, or
 * the showAD branch of CheckResult, creates the single static webViewObject, loads a URL and
 * injects callProxy. The page then sends "index|json" strings into JsCallBack, which dispatches on
 * the json act field and answers through callWebApi with the same index. breakWeb tears the view
 * down and restores the orientation saved in lastpo. CheckNewApp queries two server endpoints
 * whose responses go to CheckResult, which may open a centered ad view.
 */
using UnityEngine;
using System.Collections;
using System;

public class AppCenter : MonoBehaviour
{
    /// <summary>
    /// The one live web view shared by show, CheckResult, JsCallBack and callWebApi; it also serves
    /// as the guard against opening a second view.
    /// </summary>
    public static WebViewObject webViewObject;
    /// <summary>
    /// Orientation captured by show before it changes anything, restored by breakWeb.
    /// </summary>
    static ScreenOrientation lastpo;
    /// <summary>
    /// Pending delayed call cancelled by breakWeb and by the checkIOSApps command.
    /// </summary>
    static FrameDelayCall.CallObj delaymon;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Opens a full web view for Url unless one already exists. After Destroy, Unity's overloaded
    /// equality makes the destroyed component compare equal to null, so the guard lets a new view
    /// open once breakWeb has run.
    /// </summary>
    public static void show(string Url)
    {
        if (webViewObject != null)
        {
            // 防止重复点击
            return;
        }
        webViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
        var collider = webViewObject.gameObject.AddComponent<BoxCollider>();
        collider.size = new Vector3(4f, 2f, 1f);
        collider.center = new Vector3(0f, 0f, -1f);

        webViewObject.Init(JsCallBack, 2);
        // Saved before the change so breakWeb can restore it; on iOS the view is then limited to
        // the two landscape orientations.
        lastpo = Screen.orientation;
        if (Base.IOS_IPHONE)
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
        }
        else
        {
            webViewObject.SetMargins(0, 0, 0, 0);
        }

        webViewObject.LoadURL(Url);
        webViewObject.SetVisibility(true);
        // Injected after LoadURL so the page can reach JsCallBack through callProxy.
        setCallBackFunc();
    }
    static void setCallBackFunc()
    {
        // callProxy reads the proxy's current index and the argument at that index, joins them as
        // n|args and passes the result to window.Unity.call, which the web view delivers to
        // JsCallBack.
        string _js = "function callProxy(n){var proxy=App.Utils.getNativeProxy();var i=proxy.curIdx;var msg=n+'|'+proxy.args[i];window.Unity.call(msg);}";
        webViewObject.EvaluateJS(_js);
    }

    /// <summary>
    /// Cancels the pending delayed call, destroys the view object, re-applies the iOS landscape
    /// limits, restores the saved orientation and dismisses the HUD. It is reached from the close
    /// command and from the ad mask's click listener.
    /// </summary>
    public static void breakWeb()
    {
        FrameDelayCall.remove(delaymon);
        if (webViewObject != null)
        {
            DestroyImmediate(webViewObject.gameObject);
        }
        if (Base.IOS_IPHONE)
        {
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
        }
        Screen.orientation = lastpo;
        SVHUDManager.dismiss();
    }

    static void setauto()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    /// <summary>
    /// Handles a message from the page. After URL-decoding, the text before the bar is split on
    /// underscores, and its second part is the callback index. The text after the bar is a JSON
    /// object with act, type and params. For example, "cb_3|{"act":"quickJoin"}" gives _n = 3 and
    /// replies through callWebApi(3, ...) with ret 1 and empty data.
    /// </summary>
    static void JsCallBack(string msg)
    {
        Debug.LogError("msg" + msg);
        msg = StringTools.urlDecode(msg);
        Debug.Log(String.Format("CallFromJS[{0}]", msg));
        if (msg == null || msg.Length == 0) return;
        var _sp = msg.Split('|');
        var _spn = _sp[0].Split('_');
        int _n = int.Parse(_spn[1]);

        // A payload of "undefined" means the page passed no argument, and no reply is sent.
        if (_sp[1] != "undefined")
        {
            var _js = _sp[1];
            Hashtable data = MiniJSON.jsonDecode(_js) as Hashtable;
            string act = data["act"].ToString();
            Debug.LogError("cmd=" + act);
            string type = Convert.ToString(data["type"]);
            Hashtable returndata;
            switch (act)
            {
                case "getSig":
                    // Signs the params string by hashing it with a fixed suffix appended, and
                    // returns the hash as data.
                    var str1 = StringTools.md5(data["params"].ToString() + "abc");
                    returndata = DataUtil.Hash(
                            "ret", 1,
                            "data", str1);
                    callWebApi(_n, MiniJSON.jsonEncode(returndata));
                    break;
                case "reloadUserInfo":
                    Global.reloadUserInfo();
                    returndata = DataUtil.Hash(
                            "ret", 1,
                            "data", string.Empty);
                    callWebApi(_n, MiniJSON.jsonEncode(returndata));
                    break;
                case "quickJoin":
                    returndata = DataUtil.Hash(
                            "ret", 1,
                            "data", string.Empty);
                    callWebApi(_n, MiniJSON.jsonEncode(returndata));
                    break;
                case "installApp":
                    var str = data["params"].ToString();
                    // A value containing a colon goes through BGTools.OpenURL, anything else
                    // through Application.OpenURL; both branches acknowledge with ret 1.
                    if (str.Contains(":"))
                    {
                        BGTools.OpenURL(str);
                        returndata = DataUtil.Hash(
                            "ret", 1,
                            "data", string.Empty);
                        callWebApi(_n, MiniJSON.jsonEncode(returndata));
                    }
                    else
                    {
                        Application.OpenURL(str);
                        returndata = DataUtil.Hash(
                            "ret", 1,
                            "data", string.Empty);
                        callWebApi(_n, MiniJSON.jsonEncode(returndata));
                    }
                    break;
                case "runApp":
                    var strApp = data["params"].ToString();
                    // Values containing a colon are opened as URLs and acknowledged. Others go to
                    // the native side as command 18, whose handler here is empty, so no reply is
                    // sent on that path.
                    if (strApp.Contains(":"))
                    {
                        Application.OpenURL(strApp);
                        returndata = DataUtil.Hash(
                            "ret", 1,
                            "data", string.Empty);
                        callWebApi(_n, MiniJSON.jsonEncode(returndata));
                    }
                    else
                    {
                        ExternalInterface.callExtern(18, handlerRunApp, strApp);
                    }
                    break;
                case "close":
                    // No reply is sent, since the view is destroyed.
                    breakWeb();
                    break;
                case "clearCache":
                    returndata = DataUtil.Hash(
                            "ret", 1,
                            "data", string.Empty);
                    callWebApi(_n, MiniJSON.jsonEncode(returndata));
                    break;
                case "start":
                    // Seeds the page: stores the player uid in localStorage and calls _dataInit
                    // with the bundle id, uid, version, device name, model, OS, session key and
                    // device id. It then acknowledges and dismisses the HUD.
                    var params1 = "localStorage.uid=" + Cyrador.Game.HallInfo.instance.player.uid.ToString() + @";App.Utils.getNativeProxy()._dataInit({appid:'" + Configs.bundleid + "',uid:" + Cyrador.Game.HallInfo.instance.player.uid + ",ver:'" + Configs.version + "',device:{name:'" + BGTools.GetDeviceName() + "',platform:'" + BGTools.GetDeviceModel() + "',version:'" + SystemInfo.operatingSystem + "',sk:'" + UserData.sessionKey + "',uuid:'" + BGTools.GetDeviceID() + "'}});";
                    webViewObject.EvaluateJS(params1);
                    returndata = DataUtil.Hash(
                            "ret", 1,
                            "data", string.Empty);
                    callWebApi(_n, MiniJSON.jsonEncode(returndata));
                    SVHUDManager.dismiss();
                    break;
                case "checkIOSApps":
                    FrameDelayCall.remove(delaymon);//防止超时
                    // Sends the params, re-encoded as JSON, to the native side as command 17. The
                    // reply comes later from the callback, goes into the data field after
                    // decoding, and uses the index captured in _n.
                    ExternalInterface.callExtern(17, (mdata) =>
                    {
                        returndata = DataUtil.Hash(
                       "ret", 1,
                       "data", MiniJSON.jsonDecode(mdata));
                        callWebApi(_n, MiniJSON.jsonEncode(returndata));
                    }
                    , MiniJSON.jsonEncode(data["params"]));
                    break;
                default:
                    // Unknown acts are acknowledged the same way as the commands that do nothing.
                    returndata = DataUtil.Hash(
                            "ret", 1,
                            "data", string.Empty);
                    callWebApi(_n, MiniJSON.jsonEncode(returndata));
                    break;
            }
        }
    }
    static void handlerRunApp(string data)
    {
    }
    /// <summary>
    /// Inserts the index and the raw JSON text unquoted into a _dataCb call, so data must already
    /// be valid script text. It dereferences webViewObject, so it needs a live view.
    /// </summary>
    public static void callWebApi(int index, string data)
    {
        webViewObject.EvaluateJS(string.Format("App.Utils.getNativeProxy()._dataCb({0},{1})", index.ToString(), data));
    }
    /// <summary>
    /// Runs only in the hall. It sends two text requests carrying the session key to two server
    /// endpoints, and CheckResult handles each response separately.
    /// </summary>
    public static void CheckNewApp()
    {
        if (!Global.isInHall())
        {
            return;
        }
        BGHttpRequest.simpleRequest(CheckResult, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl + "/mobile/promote/index.php?sk=" + UserData.sessionKey);
        BGHttpRequest.simpleRequest(CheckResult, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl + "/mobile/api.php?sk=" + UserData.sessionKey);
    }

    /// <summary>
    /// Processes a response only when in the hall with the Anchor object at x 0. Otherwise it
    /// re-schedules itself with a delay of 1800 on the HallSceneManager, or drops the response if
    /// that object is missing. Responses that are not JSON objects with an act key are ignored.
    /// </summary>
    public static void CheckResult(System.Object data)
    {
        if (data == null)
        {
            return;
        }
        if (Global.isInHall() && GameObject.Find("Anchor").transform.localPosition.x == 0)
        {
        }
        else
        {
            GameObject scene = GameObject.Find("HallSceneManager");
            if (scene != null)
            {
                FrameDelayCall.Add(() =>
                {
                    CheckResult(data);
                }, 1800, scene.GetComponent<HallSceneManager>());
            }
            return;
        }
        var ret = MiniJSON.jsonDecode(data.ToString()) as Hashtable;
        if (ret == null || !ret.ContainsKey("act"))
        {
            return;
        }
        string act = ret["act"].ToString();
        string type = Convert.ToString(ret["type"]);
        switch (act)
        {
            case "numset":
                break;
            case "showAD":
                // Only one view can exist, so while another is open the ad is retried after a
                // delay of 300.
                if (webViewObject != null)
                {
                    FrameDelayCall.Add(() =>
                    {
                        CheckResult(data);
                    }, 300, GameObject.Find("HallSceneManager").GetComponent<HallSceneManager>());
                    //存在webview情况下等待300，超时300
                }
                else
                {
                    Hashtable param = ret["params"] as Hashtable;
                    Debug.Log(MiniJSON.jsonEncode(param));
                    string url = param["url"].ToString();

                    // A GrayBack instance under Panel, named WebViewObject and scaled to the
                    // screen size, carries the web view.
                    GameObject backMask = Instantiate(Resources.Load("GrayBack")) as GameObject;
                    backMask.transform.parent = GameObject.Find("Panel").transform;
                    backMask.transform.localPosition = new Vector3(0, 0, -500);
                    backMask.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
                    backMask.name = "WebViewObject";
                    webViewObject = backMask.AddComponent<WebViewObject>();
                    webViewObject.Init(JsCallBack, 0);
                    int w = int.Parse(param["w"].ToString());
                    int h = int.Parse(param["h"].ToString());
                    // Equal left/right and top/bottom margins center a w by h view. On 1920x1080
                    // with w 800 and h 600, the margins are 560, 240, 560, 240. Integer division
                    // drops odd halves. The gray mask gets the same margins.
                    webViewObject.SetMargins(Screen.width / 2 - w / 2, Screen.height / 2 - h / 2, Screen.width / 2 - w / 2, Screen.height / 2 - h / 2);
                    backMask.GetComponent<GrayHelper>().SetMargins(Screen.width / 2 - w / 2, Screen.height / 2 - h / 2, Screen.width / 2 - w / 2, Screen.height / 2 - h / 2);
                    // Clicking the mask closes the view unless params has noblock with a value
                    // other than 1.
                    backMask.GetComponent<GrayHelper>().clickListener += () =>
                    {
                        if (param.ContainsKey("noblock") && !param["noblock"].ToString().Equals("1"))
                        {
                        }
                        else
                        {
                            breakWeb();
                        }
                    };
                    webViewObject.LoadURL(url);
                    webViewObject.SetVisibility(true);
                    setCallBackFunc();
                }
                break;
            default:
                break;
        }


    }
}
