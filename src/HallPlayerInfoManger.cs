/*
 * Drives the hall's player header. Awake binds properties of HallInfo.instance.player to the
 * write-only setters here, so a change to nickname, VIP flags, level, experience, avatar, gold or
 * stones rewrites the matching widget. Start wires the header buttons; each one clones a prefab
 * under Canvas, sizes it to the UGUI root and plays the open animation. Addchip, chipAnim and
 * TextAnim are gold-change effects: a pulse of the gold label, and a floating +/− number that
 * rises, waits, rises again and then destroys itself.
 */
using UnityEngine;
using hs.framework.data.binding;
using Cyrador.Game;
using UnityEngine.UI;
using DG.Tweening;

public class HallPlayerInfoManger : MonoBehaviour {

    public Image vipImage;
    public Image seniorVipImage;
    public Image levelImage;
    public Text levelValue;
    public Text goldsValue;

    public Text stoneValue;
    public Text nickname;
    public RuntimeImage headphoto;
    public UUIEventListener headButt;
    public UUIEventListener turnTableButt;
    public UUIEventListener moreGamesButt;
    public UUIEventListener testLuaBtn;

    /// <summary>
    /// Any avatar change reloads the photo from the server; the assigned texture itself is not used
    /// here.
    /// </summary>
    public UnityEngine.Texture SetTexture
    {
        set { RequirePhotoUrl(); }
    }

    public string setNickname
    {
        set { nickname.text = WWW.UnEscapeURL(value); }
    }
    public long setGolds
    {
        set { goldsValue.text = NumberUtil.formatLongNumber(value.ToString(), 9); }
    }

    public long setStones
    {
        set { stoneValue.text = NumberUtil.formatLongNumber(value.ToString(), 4); }
    }

    /// <summary>
    /// The assigned value is ignored, because level and exps are read from the player, so both
    /// bindings can share this setter. The bar shows progress between getexp thresholds. Example:
    /// at level 2 with 1000 exps, span = 1600 − 400 = 1200 and progress = 1000 − 400 = 600, so the
    /// fill is 0.5.
    /// </summary>
    public int setLevel
    {
        set { 
            Player player = Cyrador.Game.HallInfo.instance.player;
            var level = player.level.ToString();
            levelValue.text = "LV:"+level;
            var expsText = player.exps.ToString();
            var exps = long.Parse(expsText);
            long expInLevel = exps;
            long levelSpan = getexp(int.Parse(level) + 1) - getexp(int.Parse(level));
            expInLevel = expInLevel - getexp(int.Parse(level));
            levelImage.fillAmount = (float)expInLevel / levelSpan;
            
        }
    }
    /// <summary>
    /// The incoming value is ignored and both flags are read from the player. At most one badge
    /// shows: the senior badge when seniorVip &gt; 0, and the plain VIP badge only when vip &gt; 0
    /// and seniorVip is 0.
    /// </summary>
    public int setVip
    {
        set
        {
            string v = Cyrador.Game.HallInfo.instance.player.vip.ToString();
            string sv = Cyrador.Game.HallInfo.instance.player.seniorVip.ToString();
            if (string.IsNullOrEmpty(v) == false && string.IsNullOrEmpty(sv) == false)
            {
                vipImage.enabled = System.Convert.ToInt32(v) > 0 && System.Convert.ToInt32(sv) == 0;
                seniorVipImage.enabled = System.Convert.ToInt32(sv) > 0;
            }
        }
    }
    public static HallPlayerInfoManger intance = null;
    void Awake()
    {
        intance = this;
        // The bar starts empty until the binding first calls setLevel.
        levelImage.fillAmount = 0;
        // Both level and exps are bound to setLevel, since the bar depends on both values.
        Binding.bind(Cyrador.Game.HallInfo.instance.player, this, DataUtil.Hash(
                                                               "nickname", "setNickname",
                                                               "vip", "setVip",
                                                               "level", "setLevel",
                                                               "exps", "setLevel",
                                                               "MainTexture", "SetTexture",
                                                               "golds", "setGolds",
                                                               "stones", "setStones"
                                                           ), BindingMode.ONE_WAY);
    }
    // Use this for initialization
    void Start()
    {
        FPanelHelper.ButtEnlargeAnim(headButt.gameObject, new Vector3(0.99f, 0.99f, 0.99f), 0.07f);
        FPanelHelper.ButtEnlargeAnim(turnTableButt.gameObject, new Vector3(0.95f, 0.95f, 0.95f), 0.07f);
        headButt.onClick += showPlayerPanel;
        turnTableButt.onClick += turnTableClick;
        moreGamesButt.onClick += moreGamesButtClick;
        testLuaBtn.onClick += TestLuaUpdate;
    }

    public void turnTableClick(GameObject obj)
    {
        float _rootWidth = UGUI_RootHelper.intance.mRootWidth;
        float _rootHight = UGUI_RootHelper.intance.mRootHight;
        // The clone is parented to the object named Canvas and stretched to the root width and
        // height from UGUI_RootHelper. The other panel buttons follow the same pattern.
        GameObject scobj = FPanelHelper.CloneObj(GameObject.Find("Canvas").transform, "HappyBigTurntablePanel");
        scobj.GetComponent<RectTransform>().sizeDelta = new Vector2(_rootWidth, _rootHight);
        FPanelHelper.OpenPanelAnim(scobj);
    }

    /// <summary>
    /// Calls OpenTestLuaObj on the SC_LuaGameStarter of the GameManager object. If either the
    /// object or the component is missing, the click only logs.
    /// </summary>
    private void TestLuaUpdate(GameObject obj)
    {
        Debug.Log("=============TestLuaUpdate============11111");
        GameObject initobj = GameObject.Find("GameManager");
        if (initobj != null)
        {
            SC_LuaGameStarter luaclass = initobj.GetComponent<SC_LuaGameStarter>();
            if (luaclass != null)
            {
                Debug.Log("=============TestLuaUpdate============22222");
                luaclass.CallMethod("OpenTestLuaObj");
            }
        }
    }

    private void moreGamesButtClick(GameObject obj)
    {
        float _rootWidth = UGUI_RootHelper.intance.mRootWidth;
        float _rootHight = UGUI_RootHelper.intance.mRootHight;
        GameObject moreobj = FPanelHelper.CloneObj(GameObject.Find("Canvas").transform, "MoreGamesPrefab");
        FPanelHelper.OpenPanelAnim(moreobj);
        moreobj.GetComponent<RectTransform>().sizeDelta = new Vector2(_rootWidth, _rootHight);
    }

    private void showPlayerPanel(GameObject obj)
    {
        SoundsManager.Tap();
        GameObject perInfo = FPanelHelper.CloneObj(GameObject.Find("Canvas").transform, "PlayerInfoPanel");
        float _rootWidth =UGUI_RootHelper.intance.mRootWidth;
        float _rootHight =UGUI_RootHelper.intance.mRootHight;
        perInfo.GetComponent<RectTransform>().sizeDelta = new Vector2(_rootWidth, _rootHight);
        FPanelHelper.OpenPanelAnim(perInfo);
    }
    private void RequirePhotoUrl()
    {
        // Random.Range with int arguments excludes the upper bound, so a number from 100 to 9999
        // is appended and the URL varies from call to call.
        int random = UnityEngine.Random.Range(100, 10000);
        string url = Configs.HttpServerAvatarUrl + Cyrador.Game.HallInfo.instance.player.username
                     + "&type=large&" + random;

        headphoto.Download(url, "Hall");
    }

    /// <summary>
    /// A null result schedules another RequirePhotoUrl through FrameDelayCall with a delay of 200,
    /// skipped if headphoto is gone by then. On success the mask material is applied and the
    /// texture is stored on the player, whose MainTexture is bound to SetTexture in Awake.
    /// </summary>
    private void photoCallBack(object data)
    {
        if (data == null)
        {
            FrameDelayCall.Add(() =>
            {
                if (headphoto != null)
                {
                    RequirePhotoUrl();
                }
            }, 200);
            return;
        }
        var texture2D = data as Texture2D;
        if (headphoto == null)
            return;

        headphoto.material = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("maskheadMater")) as Material;
        Cyrador.Game.HallInfo.instance.player.MainTexture = texture2D;
    }

    /// <summary>
    /// Returns the experience threshold for reaching nlevel. With n = nlevel − 1 it computes
    /// 200·n·(n+1)·(2n+4)/6, and gives 0 for level 1 and below. Examples: getexp(2) = 200·1·2·6/6 =
    /// 400, and getexp(3) = 200·2·3·8/6 = 1600.
    /// </summary>
    private int getexp(int nlevel)
    {
        int EXP = 0;
        nlevel -= 1;
        if (nlevel > 0)
        {
            EXP = (200 * nlevel * (nlevel + 1) * (2 * nlevel + 4)) / 6;
        }
        return EXP;
    }

    /// <summary>
    /// Pulses the gold label to 1.2× with duration 0.3. After a FrameDelayCall delay of 5 it scales
    /// back to 1 with duration 0.2; the null check covers the label being destroyed during the
    /// wait.
    /// </summary>
    public void Addchip()
    {
        try
        {
            var TempScaleValue = goldsValue.transform.localScale;
            SC_Tween.DOScale(goldsValue.transform, new Vector3(1.2f, 1.2f, 1.2f), 0.3f)
                .OnComplete(() =>
            {
                FrameDelayCall.Add(() =>
                {
                    if (goldsValue != null)
                    {
                        SC_Tween.DOScale(goldsValue.transform, Vector3.one, 0.2f);
                    }
                }, 5);
            });
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning("The object of type 'UILabel' has been destroyed");
        }
    }
    /// <summary>
    /// Positions are local to the gold label's parent: the number starts at y = −90 and floats up
    /// to y = −46.
    /// </summary>
    public void chipAnim(string gold)
    {
        Vector3 startpos = new Vector3(49, -90, 0);
        Vector3 endpos = new Vector3(49, -46, 0);
        TextAnim(goldsValue.transform.parent, startpos, endpos, gold);
    }

    /// <summary>
    /// Text containing "+" uses the add prefab; otherwise text containing "-" uses the subtract
    /// prefab; text with neither sign spawns nothing. After the first move and a delay of 20, the
    /// label rises another 30 units and is destroyed when that move completes. The closures capture
    /// trans, and the null checks cover it being destroyed in the meantime.
    /// </summary>
    private void TextAnim(Transform parent, Vector3 startPos, Vector3 endPos, string text)
    {
        Transform trans = null;
        if (text.Contains("+"))
        {
            trans = FPanelHelper.CloneObj(parent, "AddNumTextAnim").transform;
        }
        else if (text.Contains("-"))
        {
            trans = FPanelHelper.CloneObj(parent, "JianNumTextAnim").transform;
        }
        if (trans == null)
        {
            return;
        }
        trans.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        trans.GetComponent<Text>().text = text;
        trans.localPosition = startPos;
        UGUI_TweenAlpha.Begin(trans.gameObject, 0.5f, 1, 0);
        SC_Tween.DOLocalMove(trans, endPos, 0.5f, false).OnComplete(() =>
        {
            FrameDelayCall.Add(() =>
            {
                if (trans == null)
                {
                    return;
                }
                SC_Tween.DOLocalMove(trans, new Vector3(endPos.x, endPos.y + 30, 0), 0.5f, false).OnComplete(() =>
                {
                    if (trans == null)
                        return;
                    GameObject.DestroyImmediate(trans.gameObject);
                    trans = null;
                });
                UGUI_TweenAlpha.Begin(trans.gameObject, 0.4f, 0, 1);
            }, 20);
        });
    }
}
