/*
 * Fills one row of the friends list from an FPCardFrInfo record and handles the row's two buttons.
 * Assigning cardFriends writes the badges, chips, name, level and signature, then starts the
 * avatar download. The email button opens a write-mail panel addressed to this friend. The delete
 * button shows a confirm dialog and plays an exit animation, then calls deletObj. deletObj updates
 * the shared friend data and the HallFriendManger list, asks the server to drop the friend and
 * destroys the row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using Map = System.Collections.Hashtable;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FriendItemPrefab : MonoBehaviour
{
	public RuntimeImage headImage;
	public Image vip;
	public Image seniorVip;
	public Text chipText;
	public Text nickname;
	public Text level;
	public Text sign;
	public Button emailButt;
	public Button deletButt;
	
	public FPCardFrInfo _cardFriends;

	private string _rankNum = string.Empty;

	public string uid = string.Empty;

	/// <summary>
	/// Setting this redraws the whole row, so assign it only after the UI references are wired. The
	/// plain vip badge is hidden whenever seniorVip is above zero, so a record with vip 1 and
	/// seniorVip 1 shows only the senior badge.
	/// </summary>
	public FPCardFrInfo cardFriends {
			get {
					return _cardFriends;
			}
			set {
					_cardFriends = value;
					vip.enabled = Convert.ToInt32 (value.vip) > 0 && !(Convert.ToInt32(value.seniorVip)>0);
					seniorVip.enabled = Convert.ToInt32 (value.seniorVip) > 0;

					chipText.text = NumberUtil.formatAddDou (value.golds);
					// The name arrives URL-escaped and is unescaped for display.
					nickname.text = WWW.UnEscapeURL (value.name);
					level.text = "LV:" + value.level;
						// A null or empty signature falls back to the localized signatureTitle
						// text; UGUI_OnLocalize repeats this when the language changes.
						if(string.IsNullOrEmpty(value.sign)){
							sign.text = Localization.instance.Get("signatureTitle");
						}else{
							sign.text = value.sign;
						}
					playerheadImageUrl ();
				
				
			}
	}
		
	void Awake ()
	{
		// These listeners are removed again in OnDestroy, where null checks cover buttons already
		// destroyed along with the row.
		deletButt.onClick.AddListener (deletlistener);
		emailButt.onClick.AddListener (Emaillistener);
	}

    void Start()
    {
        GameObject lineSprite = transform.FindChild("bgImage").gameObject;
    }
      void OnDestroy ()
      {
	
	
		if (deletButt != null) {
			deletButt.onClick.RemoveListener (deletlistener);
		}
		if (emailButt != null) {
			emailButt.onClick.RemoveListener (Emaillistener);
		}
      }

	private void playerheadImageUrl ()
	{
		// The avatar URL is the configured avatar base plus this friend's username with a large
		// size requested.
		string playerheadUrl = Configs.HttpServerAvatarUrl + _cardFriends.username + "&type=large";
		headImage.Download (playerheadUrl, "Hall");
	}

	private void headcallback (object data)
	{
			// A null result counts as a failed load, so the download is retried after a
			// FrameDelayCall delay of 200, unless the image component is gone by then.
			if (data == null) {
				FrameDelayCall.Add (() => {
						if (headImage == null) {
								return;
						}
						playerheadImageUrl ();
				}, 200);
				return;
			}
			Texture2D texture = data as Texture2D;

			if (headImage == null) {
					return;
			}

			//增加图片到对象里去。
			_cardFriends.texture = texture;

	}

		private void Emaillistener()
		{
		
				SoundsManager.Tap ();
				// The panel is cloned under the scene's Canvas and stretched to the root size from
				// UGUI_RootHelper before the write view opens for this friend's uid.
				GameObject EmailPanel = FPanelHelper.CloneObj (GameObject.Find ("Canvas").transform, "HallEmailPanel");
				float width = UGUI_RootHelper.intance.mRootWidth;
				float hight = UGUI_RootHelper.intance.mRootHight;
				EmailPanel.GetComponent<RectTransform> ().sizeDelta = new Vector2 (width, hight);

				FPEmailManager mgr = EmailPanel.GetComponent<FPEmailManager> ();
				mgr.StartEmailType (mgr.writeEmailbutt.gameObject, cardFriends.uid);

		}
    void deletlistener()
    {
		SoundsManager.Tap ();
		// Nothing is removed until the dialog confirms. The row then turns 90 degrees on Y, waits
		// a FrameDelayCall of 3, slides to local Y 600 over 0.3 seconds, and only then calls
		// deletObj.
		FPAlertDialog.showDialog (gameObject, (GameObject go) => {
            //这里要做个动画
            transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f, RotateMode.Fast).OnComplete(() =>
            {
                FrameDelayCall.Add(() =>
                {
                    transform.DOLocalMoveY(600, 0.3f, false).OnComplete(() =>
                    {
                        deletObj();
                    
                    });
                }, 3);
                
            });
            
        }, FPAlertDialog.AlertStyle.Warnning, Localization.instance.Get("delefriendTip"));
    }

    void deletObj()
    {
        // The shared list and stats change before the manager's ranks are refreshed, so the ranks
        // are computed without this friend. An empty list then shows the localized no-friends tip.
        FPanelData.MyCardFriends.Remove(cardFriends);
        FPanelData.statsMyFriend();
        HallFriendManger.intance.friendItemlist.Remove(this);
        HallFriendManger.intance.RefashFriendRanks();
        int childCount = HallFriendManger.intance.friendItemlist.Count;
		if (childCount <= 0) {
			HallFriendManger.intance.noFriTip.SetActive (true);
			HallFriendManger.intance.noFriTip.transform.FindChild("Text").GetComponent<Text>().text = Localization.instance.Get("noFriendTip");
		}
		
		// The grid reference is taken before Destroy. Unity destroys the object at the end of the
		// frame, so the relayout call after it still runs from this script.
		UpdateGrid_WidthOrHight grid = HallFriendManger.intance.friendGrid.GetComponent<UpdateGrid_WidthOrHight> ();
        deletfriendUrl();
        Destroy(gameObject);
        grid.AddOrDeletChild(grid.currentSpacing, true);
		
    }

    void deletfriendUrl()
    {
        // The request carries the friend uid and the session key. deletCallback ignores the reply,
        // so the row stays removed locally whatever the server answers.
        string url = Configs.HttpServerUrl + "/main/purpose.php?ac=delinfriend&fuid=" + _cardFriends.uid + "&sk=" + UserData.sessionKey;
        BGHttpRequest.simpleRequest(new HttpRequestCallBack(deletCallback), BGHttpRequest.RequestType.TEXT, url);
    }
    void UGUI_OnLocalize(Localization loc)
    {
        if (string.IsNullOrEmpty(cardFriends.sign))
        {
            sign.text = Localization.instance.Get("signatureTitle");
        }
    }

    void deletCallback(object data)
    {
    }
}
