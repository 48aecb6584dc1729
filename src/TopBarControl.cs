using UnityEngine;
using System.Collections;
using hs.framework.data.binding;
using Cyrador.Game;
using LitJson;

/// <summary>
/// Top bar. The set* properties are one-way binding targets for player and hall data.
/// </summary>
public class TopBarControl : MonoBehaviour,BGIRequestResult
{
    public UILabel playerNameLabel;
    public UILabel goldsLabel, stonesLabel, playerLevelLabel, playerExpLabel,cardNum;
    public UISlider expLevelBar;
    public UIButtonHelper addGolds;
    public UISprite cardNumBack;
    public UILabel mailNum;
    public UISprite emailNumBack;
    public GameObject changeNum;
    private long nowGold = 0;
    private float nowEXP = 0f;
    private int playerLevel = 0;
    private float totalEXP;

    /// <summary>
    /// Expects {"mailnum":{"unread":n}}. Writing HallInfo.mailnum updates setmailnum through the
    /// binding.
    /// </summary>
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {

		Hashtable hstb = MiniJSON.jsonDecode(responeStr) as Hashtable;
		
		hstb = (Hashtable)hstb["mailnum"];
		
		if (hstb.ContainsKey("unread"))
		{
			
			HallInfo.instance.mailnum = int.Parse(hstb["unread"]+"");
		}

	}

	void BGIRequestResult.requestSuccessedTexture (Texture texture, int requestTag) {}

	void BGIRequestResult.requestFail(int requestTag) {}

	/// <summary>
	/// On iPhone the badge hides at 0. On iPad and PC the number is shown even when it is 0.
	/// </summary>
	public int setmailnum
	{
		set
		{
            if (Base.IOS_IPHONE)
            {
                if (value > 0)
                {
                    mailNum.text = value.ToString();
                    emailNumBack.alpha = 1f;
                }
                else
                {
                    mailNum.text = " ";
                    emailNumBack.alpha = 0f;
                }
            }else if (Base.IOS_IPAD || Base.PC)
            {
                mailNum.text = value.ToString();
            }
		}
	}

    public string setNickname
    {
        set{
            playerNameLabel.Text = value;
        }
    }


    public int setCardNum
    {
        set{

            if (Base.IOS_IPHONE)
            {
                if (value > 0)
                {
                    cardNum.text = value.ToString();
                }
                else
                {
                    // On iPhone a zero count blanks the text and hides its background.
                    cardNum.text = " ";
                    cardNumBack.alpha = 0f;
                }
            } else if (Base.IOS_IPAD || Base.PC)
            {
                cardNum.text = value.ToString();
            }

        }
    }

    public long setChip
    {
        set
        {
            string chip = NumberUtil.formatLongNumber(value.ToString(), 9);
            long newGolds = value;
            goldsLabel.text = chip;
            // nowGold 0 means no earlier value, so the first bind and any change from 0 get no
            // floating +/- label.
            if (newGolds != nowGold && nowGold != 0)
            {
                if (newGolds == 0)
                {
                    //玩家点数为0
                    CyradorStat.setPoint("GoldsToZero");
                }

                Vector3 posi = goldsLabel.transform.localPosition;
                
                posi.x += 20;
                GameObject go = Instantiate(changeNum, posi, Quaternion.identity) as GameObject;
                go.transform.parent = gameObject.transform;
                go.transform.localScale = new Vector3(18, 18, 1);
                go.transform.localPosition = posi;
                posi.x += 30;
                posi.y += 20;
                TweenPosition tweener = TweenPosition.Begin(go, 1f, posi);
                tweener.method = UITweener.Method.EaseOut;
                // flyFinish destroys the floating label when the fade ends.
                TweenAlpha ta = TweenAlpha.Begin(go, 1.2f, 0.3f);
                ta.method = UITweener.Method.EaseOut;
                ta.onFinished = flyFinish;
                if (newGolds > nowGold)
                {
                    go.GetComponent<UILabel>().text = "+" + (newGolds - nowGold).ToString();
                    nowGold = newGolds;
                }
                else
                {
                    go.GetComponent<UILabel>().text = "-" + (nowGold - newGolds).ToString();
                    nowGold = newGolds;
                }
            }
            nowGold = newGolds;
            float goldsLabelLength = 0;
            if (Base.IOS_IPHONE)
            {
                // Places the add-chips button after the label from an estimated character width. A
                // 9-character string on iPhone gives 9*12+15 = 123 units.
                goldsLabelLength = chip.Length * 12;
            }
            else if (Base.IOS_IPAD || Base.PC)
            {
                goldsLabelLength = chip.Length * 9;
            }
            Vector3 abPos = goldsLabel.transform.localPosition;
            abPos.x += goldsLabelLength + 15;
            abPos.y = addGolds.transform.localPosition.y;
            addGolds.transform.localPosition = abPos;
        }
    }

    public long setgem
    {
        set
        {
            stonesLabel.text = NumberUtil.formatLongNumber(value.ToString(), 6);
        }
    }

    public int setexps
    {
        set
        {
            print("setexps----------------------" + value);


            // Reaching the next level's threshold bumps the model level, and that goes back
            // through the binding (once setlevel has given the level: the binding's order is open).
            if (playerLevel > 0 && value >= getexp(playerLevel + 1))
            {
                HallInfo.instance.player.level = HallInfo.instance.player.level + 1;
            }
            // Progress within the current level. totalEXP comes from setlevel; while it is still 0
            // the bar stays at 0.
            nowEXP = value - getexp(playerLevel);
            if (nowEXP > 0 && totalEXP > 0)
            {
                playerExpLabel.Text = (int)(nowEXP / totalEXP * 100) + "%";
                expLevelBar.sliderValue = nowEXP / totalEXP;
            }
            else
            {
                expLevelBar.sliderValue = 0;
            }

        }
    }

    public int setlevel
    {
        set
        {

            if (playerLevel != value)
            {
                // The level-up sound is skipped when the change is from 0, which is the initial
                // bind.
                if (playerLevel != 0)
                {
                    SoundsManager.LEVEL_UP();
                }

            }

            // This is taken from the model, not from value.
            playerLevel = HallInfo.instance.player.level;
            if (Base.IOS_IPHONE)
            {
                playerLevelLabel.Text = "Lv." + value.ToString();
            }
            else if (Base.IOS_IPAD || Base.PC)
            {
                playerLevelLabel.Text = value.ToString();
            }


            totalEXP = (float)getexp(value + 1) - (float)getexp(value);
        }
    }
   
    void Awake()
    {
        // Polls unread mail every 120s, starting after 1s.
        InvokeRepeating("EmailChecker", 1f, 120f);
        
        Binding.bind(HallInfo.instance.player, this, DataUtil.Hash("nickname", "setNickname", "golds", "setChip",
                                                                   "stones", "setgem", "salayNum","setCardNum",
                                                                   "level", "setlevel", "exps", "setexps"), BindingMode.ONE_WAY);

        Binding.bind(HallInfo.instance, this, DataUtil.Hash("mailnum", "setmailnum"), BindingMode.ONE_WAY);

	    expLevelBar.numberOfSteps = 99;
		
	}
	void OnDestroy()
	{
		// Unbinds so the destroyed bar no longer receives updates.
		Binding.unbind (HallInfo.instance.player, this);
		
		Binding.unbind (HallInfo.instance, this);
	}

	void EmailChecker()
	{
		string url = Configs.HttpServerUrl + "/main/mail.php" + "?ac=mailnum&sk=" + UserData.sessionKey;
		
		print (Configs.HttpServerUrl + "/main/mail.php" + "?ac=mailnum");

        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT,url, 1, 20f);
	}

    // Update is called once per frame
    void Update()
    {

    }

    void GoToShop()
    {
        HallsRechargeDr.startRecharge();
    }

	
	void flyFinish(UITweener tween)
	{
		DestroyObject (tween.gameObject);
	}
	
    /// <summary>
    /// Total exp needed to reach a level. Levels 1 and below need 0. With n = level-1 up to 40, the
    /// factor rises every 4 levels at 100 per step; above that it is 1000 per step. Level 2 needs
    /// 100, level 6 needs 1000, level 41 needs 40000, and level 42 needs 82000.
    /// </summary>
    public int getexp(int nlevel)
    {
        int nexp = 0;
        nlevel = nlevel - 1;
        if (nlevel > 0)
        {
            if (nlevel < 41)
                nexp = ((nlevel - 1) / 4 + 1) * 100 * nlevel;
            else
                nexp = ((nlevel - 40 - 1) / 4 + 2) * 1000 * nlevel;
        }
        return nexp;
    }

    void onDestroy()
    {
        Binding.unbind(HallInfo.instance.player, this);
    }
}
