/*
 * Shows the player's profile fields in UI texts and images. Awake registers the singleton and
 * binds the HallInfo player's nickname, sign, golds, stones and uid one-way to the write-only
 * setters, so those texts follow later changes. The player setter, assigned by FPBaseInfoDriver
 * after a profile load, fills the texts from HallInfo. It also sets the level bar and VIP icons
 * from the assigned profile.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using hs.framework.data.binding;
using Cyrador.Game;

public class FPBaseValueDriver : MonoBehaviour
{
	
	private FPPlayerInfo _player;

	// 暂时多做几个公共显示方式以适应不同的场合
	public Text levelNum;// 等级数值
	public Text nickname;// 昵称
	public Text goldsNum;// 金币数值
	public Text stonesNum;// 钞票数值
	public Text subStoneNum;// 钞票绑定数值
	public Text IDNum;// ID号数值
	public InputField signStr;//输入签名字符
	public Image levelline;// 等级的进度条
	public Image vip;
	public Image seniorVip;
	public Text playerTitle;//玩家称号
	public GameObject namePanel;//编辑信息的panel

	public static FPBaseValueDriver intance = null;

	public FPPlayerInfo player {
		get {
			return _player;
		}
		set {
			_player = value;

			// An empty signature is skipped, so the input field keeps whatever it already shows.
			if (!string.IsNullOrEmpty (HallInfo.instance.player.sign)) {
				setSign =HallInfo.instance.player.sign;
			}

			setNickname = HallInfo.instance.player.nickname;

			goldsNum.text = NumberUtil.formatAddDou (HallInfo.instance.player.golds.ToString ());
			stonesNum.text = NumberUtil.formatAddDou (HallInfo.instance.player.stones.ToString ());
			IDNum.text = "ID:" + HallInfo.instance.player.uid.ToString ();
			string nlevel = _player.level;
			levelNum.text = nlevel;
			string exps = _player.exps;
			// exps and level must be numeric strings; the parse calls throw otherwise.
			long curexp = long.Parse (exps);

			long leftexp = curexp;
			// Fill is experience above the current level's threshold divided by the step to the
			// next level. For level 2 with exps 500: getexp(2)=400 and getexp(3)=1600, so the step
			// is 1200, 100 is gained and the fill is about 0.083.
			long totalexp = getexp (int.Parse (nlevel) + 1) - getexp (int.Parse (nlevel));
			leftexp -= getexp (int.Parse (nlevel));
			levelline.fillAmount = (float)leftexp / (float)totalexp;
			// The plain VIP icon shows only for vip above 0 with seniorVip equal to 0, and the
			// senior icon shows for seniorVip above 0. Both icons are left untouched if either
			// string is empty.
			if (!string.IsNullOrEmpty (_player.vip) && !string.IsNullOrEmpty (_player.seniorVip)) {
				vip.enabled = Convert.ToInt32 (_player.vip) > 0 && Convert.ToInt32 (_player.seniorVip) == 0;
				seniorVip.enabled = Convert.ToInt32 (_player.seniorVip) > 0;
			}
			playerTitle.text = Localization.instance.Get ("playerTitleTip");
		}
	}

	public string setNickname {
		set {
			// The nickname arrives URL-escaped and is unescaped for display.
			nickname.text = WWW.UnEscapeURL (value);
		}
	}

	public string setSign {
		set {
			signStr.text = value;
		}
	}

	public long setGolds {
		set {
			goldsNum.text = NumberUtil.formatAddDou (value.ToString ());
		}
	}

	public long setStones {
		set {
			stonesNum.text = NumberUtil.formatAddDou (value.ToString ());
		}
	}

	public int setSubStone {
		set {
			subStoneNum.text = value.ToString ();
		}
	}

	public int setId {
		set {
			IDNum.text = "ID:" + value.ToString ();
		}
	}

	void Awake ()
	{
		intance = this;
		levelline.fillAmount = 0;
        hs.framework.data.binding.Binding.bind(HallInfo.instance.player, this, DataUtil.Hash(
            "nickname", "setNickname",
            "sign", "setSign",
            "golds", "setGolds",
            "stones", "setStones",
            "uid", "setId"
            ), BindingMode.ONE_WAY);
	}

	/// <summary>
	/// Uses integer arithmetic with m = level - 1, giving 200*m*(m+1)*(2m+4)/6. Level 1 or lower
	/// yields 0; level 3 gives m=2, so 200*2*3*8/6 = 1600.
	/// </summary>
	private int getexp (int nlevel)
	{
		int exp = 0;
		nlevel--;
		if (nlevel > 0) {
			exp = 0 + 200 * nlevel * (nlevel + 1) * (2 * nlevel + 4) / 6;
		}
		return exp;
	}

	/// <summary>
	/// Zero rounds returns "0%" and avoids dividing by zero; 1 win in 3 rounds gives 33.33, shown
	/// as "33%".
	/// </summary>
	private string dealWinRatio ()
	{
		if (System.Convert.ToDouble (_player.rounds) == 0) {
			return "0%";
		}
		return ((System.Convert.ToDouble (_player.wins) * 100 / System.Convert.ToDouble (_player.rounds))).ToString ("0") + "%";
	}

}
