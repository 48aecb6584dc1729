/*
 * A reward popup. ShowPrizePanel builds a list of keys: "1" for chips, "2" for stones, and each
 * card id in pidlist. It activates the matching object for each key, either chipParent,
 * stoneParent, or a prizeContral child whose name equals the key. A single reward is placed at the
 * origin. Several rewards are laid out three to a row, 150 apart. The confirm button destroys the
 * whole dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class RebateDialog : MonoBehaviour {

	public Text title;
	public Image chips_icon;
	public Image other_icon;
	public Image stoneImage;
	public Image blueImage;
	public Image yellowImage;
	public Image greenImage;
	public Image ziImage;
	public Transform prizeContral;
	public Transform stoneParent;
	public Transform chipParent;
	public UUIEventListener surebutt;
	/// <summary>
	/// Info holders passed by callers. Only golds, num and pidlist are read in this class.
	/// </summary>
	public class RebateChipsInfo
	{
		public long golds;
	}
	public class RebateStonesInfo{
		public int num;
	}
	public class RebateCardsInfo{
		public enum cardStyle
		{
			none,
			BlueCard,
			GreenCard,
			OrangeCard,
			PurpleCard
		}

		/// <summary>
		/// Each entry is turned into a string and must equal the name of a prizeContral child to be
		/// shown.
		/// </summary>
		public ArrayList pidlist = new ArrayList ();
		public  cardStyle _cardStyle;
		public int num;
	}

	// Use this for initialization
	void Start () {
		FPanelHelper.ButtEnlargeAnim (surebutt.gameObject);
		surebutt.onClick += delegate {
			GameObject.Destroy (this.gameObject);
		};
	}
	/// <summary>
	/// Any argument left null adds no key.
	/// </summary>
	public void ShowPrizePanel(string _title,RebateChipsInfo chipInfo = null,RebateStonesInfo stoneInfo = null,RebateCardsInfo cardInfo = null)
	{
		List<string> rewardKeys = new List<string>();
		title.text = _title;
		// Both parents must have a child named "Text". FindChild runs before any reward check, so
		// it is needed even when that reward is absent.
		Text chipInfoText = chipParent.transform.FindChild ("Text").GetComponent<Text> ();
		Text stoneInfoText = stoneParent.transform.FindChild ("Text").GetComponent<Text>();

		if (chipInfo != null) {
			rewardKeys.Add ("1");
		}
		if (stoneInfo != null) {
			rewardKeys.Add ("2");
		}
		if (cardInfo != null && cardInfo.pidlist != null) {
			for (int i = 0, _len = cardInfo.pidlist.Count; i < _len; i++) {
				string key = Convert.ToString(cardInfo.pidlist [i]);
				rewardKeys.Add (key);
			}
		}
		if (rewardKeys.Count == 1) {
			string key = rewardKeys [0];
			if (key == "1") {
				if (chipInfo != null) {
					chipParent.gameObject.SetActive (true);
					chipInfoText.text = NumberUtil.formatLongNumber (chipInfo.golds.ToString ());
					chipParent.localPosition = Vector3.zero;
				}
			}else if (key == "2") {
				if (stoneInfo != null) {
					stoneParent.gameObject.SetActive (true);
					stoneInfoText.text = Convert.ToString (stoneInfo.num);
					stoneParent.localPosition = Vector3.zero;
				}
			}else{
				// A card key with no child of the same name shows nothing.
				for (int i = 0; i < prizeContral.childCount; i++) {
					if (prizeContral.GetChild (i).name.Equals (key)) {
						prizeContral.GetChild (i).gameObject.SetActive (true);
						prizeContral.GetChild (i).localPosition = Vector3.zero;
						break;
					}
				}
			}
		} else if (rewardKeys.Count > 1) {
			// Start positions by key count: 2 keys start at x -100, giving -100 and 50. 3 keys
			// give -150, 0 and 150. 4 to 6 keys start at y 50, and 7 to 9 at y 150. More than 9
			// keys start at 0, 0.
			float _X = 0;
			float _Y = 0;
			if (rewardKeys.Count < 3) {
				_X = -100;
				_Y = 0;
			} else if (rewardKeys.Count < 4) {
				_X = -150;
				_Y = 0;
			} else if (rewardKeys.Count >= 4 && rewardKeys.Count <= 6) {
				_X = -150;
				_Y = 50;
			} else if (rewardKeys.Count > 6 && rewardKeys.Count <= 9) {
				_X = -150;
				_Y = 150;
			}

			for (int i = 0; i < rewardKeys.Count; i++) {
				GameObject _go = null;
				string s = rewardKeys [i];
				if (s == "1") {
					if (chipInfo != null) {
						chipParent.gameObject.SetActive (true);
						chipInfoText.text = NumberUtil.formatLongNumber (chipInfo.golds.ToString ());
						_go = chipParent.gameObject;
					}
				}else if(s=="2"){
					if (stoneInfo != null) {
						stoneParent.gameObject.SetActive (true);
						stoneInfoText.text = Convert.ToString (stoneInfo.num);
						_go = stoneParent.gameObject;
					}
				}else{
					for (int j = 0; j < prizeContral.childCount; j++) {
						if (prizeContral.GetChild (j).name.Equals (s)) {
							prizeContral.GetChild (j).gameObject.SetActive (true);
							_go = prizeContral.GetChild (j).gameObject;
							break;
						}
					}
				}
				if (_go != null) {
					// A new row starts only when the item at index 3 or 6 was itself found. If it
					// was not, the next found item continues the current row.
					if (i == 3) {
						_Y -= 100;
						_X = -150;
					} else if (i == 6) {
						_Y -= 100;
						_X = -150;
					}
					_go.transform.localPosition = new Vector3 (_X, _Y,0);
					// X moves on only after an item is placed, so keys that found nothing leave no
					// gap.
					_X +=150;
				}
			}
		}

	}
}
