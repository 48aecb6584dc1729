/*
 * Runs a mailbox panel that waits for the shared FPanelData.EmailList to be filled, then builds
 * one item per mail. Mails whose fromid is "0" go into the system grid, and all other mails go
 * into the friend grid. The player can read, reply to, delete and collect rewards from those
 * items. Each tab keeps its own selection field, and emailType decides which one the button
 * handlers act on. Server calls go to mail.php with the session key and show a loading object held
 * in load, which deletLoading removes. Collected gold and stones are added to the hall player and
 * shown in a RebateDialog, and the unread counters in HallInfo.pointInfo feed back to the two
 * badge images bound in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using hs.framework.utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake stores the live instance in the static intance field. requireEmailUrl uses that field to
/// stop polling, and the reward dialogs use it as their parent.
/// </summary>
public class FPEmailManager : MonoBehaviour
{
	/// <summary>
	/// Tab state. It stays none until emailTypeClick sets it. WriteEmailType keeps CloneEmailItem
	/// from switching to the friend tab and keeps sendCallback from reselecting an item.
	/// </summary>
	public enum EmailType
	{
		none,
		friEmailType,
		sysEmailType,
		WriteEmailType
	}

	/// <summary>
	/// The delete, reply, send, collect and read handlers branch on this value. They pick
	/// selectFriItem for friEmailType and selectSysItem for sysEmailType, so in none or
	/// WriteEmailType they find no selection.
	/// </summary>
	public EmailType emailType;
	public GameObject Panel;
	public Text emailNum;
	public Text emailMsg;
	public Text collectPlayerName;
	public Text sendPlayerName;
	public GameObject writeEmailPanel;
	public GameObject readEmailPanel;
	public InputField inputMsg;
	public InputField inputgolds;
	public EventTriggerListener closebutt;
	public GameObject closeBUtt;
	public EventTriggerListener quickCollectButt;
	public EventTriggerListener deletButt;
	public EventTriggerListener selectAllButt;
	public EventTriggerListener replyButt;
	public EventTriggerListener collectButt;
	public EventTriggerListener friendButt;
	public EventTriggerListener sysButt;
	public EventTriggerListener sendButt;
	public EventTriggerListener writeEmailbutt;
	public Text chipPrize;
	public Text stonePrize;
	public Transform prizeContral;
	/// <summary>
	/// These are the highlighted items of the two tabs, kept apart so each tab remembers its own
	/// choice. selectEmailItem clears the old highlight before it replaces the item.
	/// </summary>
	public FPEmailItemDriver selectFriItem;
	public FPEmailItemDriver selectSysItem;
	public Transform friendGrid;
	public Transform sysGrid;
	public Transform writeGrid;
	public GameObject replyMsgPanel;
	public GameObject showMsgPanel;
	/// <summary>
	/// The tab button that is highlighted now. emailTypeClick returns at once when this same button
	/// is clicked again.
	/// </summary>
	private GameObject SelectItemButt;
	public Image friHotPoint;
	public Image sysHotPoint;
	/// <summary>
	/// Item drivers for mails whose fromid is not "0", while sysprefabsList holds those whose
	/// fromid is "0". CloneEmailItem fills both after clearAllItem empties them, and deleEmailItem
	/// removes entries one at a time.
	/// </summary>
	public List<FPEmailItemDriver> friprefabsList = new List<FPEmailItemDriver>();
	public List<FPEmailItemDriver> sysprefabsList = new List<FPEmailItemDriver>();
	private bool IsSelectAll;
	public GameObject noEmailTip;
	private int selectAllClicks;
	public static FPEmailManager intance;
	/// <summary>
	/// Only the most recent loading object is held here, because each showloading call assigns over
	/// it. deletLoading destroys just this one.
	/// </summary>
	private GameObject load;
	/// <summary>
	/// The id of the last request that stored its handle here. deletLoading cancels that request
	/// while the id is above 0. Both requireEmailUrl and readEmailUrl call deletLoading first, so
	/// starting them also cancels whatever request this still names.
	/// </summary>
	private int handlerid;
	/// <summary>
	/// StartEmailType sets this uid, and emailTypeClick hands it to HallWriteEmailToFriend when the
	/// write tab opens.
	/// </summary>
	private string selectFriUid = string.Empty;
	/// <summary>
	/// Holds the item to delete once the getgolds reply has been handled. collectgolds clears it
	/// and getGoldcallback takes it.
	/// </summary>
	private FPEmailItemDriver pendingDeleteItem;
	private string _email_num = string.Empty;

	/// <summary>
	/// The setter also rewrites the label as the localized "emailNum" text followed by the value.
	/// For example, 12 mails give the prefix plus "12/30".
	/// </summary>
	private string email_num
	{
		get
		{
			return this._email_num;
		}
		set
		{
			this._email_num = value;
			this.emailNum.text = Localization.instance.Get("emailNum") + value;
		}
	}

	/// <summary>
	/// Awake binds this write-only property to a counter by its name. A count above 0 shows the
	/// friend badge: 3 shows it and 0 hides it.
	/// </summary>
	public int SetFriEmailPoint
	{
		set
		{
			if (this.friHotPoint == null)
			{
				return;
			}
			this.friHotPoint.enabled = (value > 0);
		}
	}

	public int SetSysEmailPoint
	{
		set
		{
			if (this.sysHotPoint == null)
			{
				return;
			}
			this.sysHotPoint.enabled = (value > 0);
		}
	}

	private void Awake()
	{
		FPEmailManager.intance = this;
		// This is a one-way binding from pointInfo's two counters to the setters, matched by
		// string name. Renaming either setter cuts the link without a compile error. Whenever this
		// class decrements emailSysPointNum or emailFriPointNum, the badges update through this
		// binding.
		hs.framework.data.binding.Binding.bind(Cyrador.Game.HallInfo.instance.pointInfo, this, new Hashtable
		{
			{
				"emailSysPointNum",
				"SetSysEmailPoint"
			},
			{
				"emailFriPointNum",
				"SetFriEmailPoint"
			}
		}, hs.framework.data.binding.BindingMode.ONE_WAY, new object[0]);
	}

	/// <summary>
	/// Start wires every button handler, and OnDestroy removes the same ones. It then shows a
	/// loading object and calls HallStartAllPointUrl.StartEmailUrl. Finally it has
	/// FrameDelayCall.AddTime run requireEmailUrl after a delay value of 2f, and from there
	/// requireEmailUrl polls for the list.
	/// </summary>
	public void Start()
	{
		this.Panel.SetActive(true);
		// Delete, reply, quick collect and collect start dimmed. Only selecting an item or finding
		// a reward on a mail turns them back on.
		this.StartButtState();
		this.quickCollectButt.onClick += new EventTriggerListener.VoidDelegate(this.quicklyCollectAllPrize);
		this.replyButt.onClick += new EventTriggerListener.VoidDelegate(this.replyemail);
		this.deletButt.onClick += new EventTriggerListener.VoidDelegate(this.deletEmailItem);
		this.collectButt.onClick += new EventTriggerListener.VoidDelegate(this.collectgolds);
		this.friendButt.onClick += new EventTriggerListener.VoidDelegate(this.emailTypeClick);
		this.sysButt.onClick += new EventTriggerListener.VoidDelegate(this.emailTypeClick);
		this.writeEmailbutt.onClick += new EventTriggerListener.VoidDelegate(this.emailTypeClick);
		this.sendButt.onClick += new EventTriggerListener.VoidDelegate(this.sendEmail);
		this.closebutt.onClick += new EventTriggerListener.VoidDelegate(this.close);
		this.selectAllButt.onClick += new EventTriggerListener.VoidDelegate(this.selectAllbuttClick);
		this.load = FPAlertDialog.showloading(this.readEmailPanel.transform.parent, Vector3.zero);
		// The loading object is offset to (210, -90) under the read panel's parent.
		// requireEmailUrl later replaces it with its own.
		this.load.transform.localPosition = new Vector3(210f, -90f, 0f);
		HallStartAllPointUrl.StartEmailUrl();
		FrameDelayCall.AddTime(delegate
		{
			this.requireEmailUrl();
		}, 2f, null, false, false);
	}

	/// <summary>
	/// Dims the four action buttons. deleEmailItem also calls this when a tab's last item has been
	/// deleted.
	/// </summary>
	private void StartButtState()
	{
		this.changeButtState(this.deletButt.transform, false);
		this.changeButtState(this.replyButt.transform, false);
		this.changeButtState(this.quickCollectButt.transform, false);
		this.changeButtState(this.collectButt.transform, false);
	}

	/// <summary>
	/// A new delegate built from the same target and method compares equal to the one added in
	/// Start, so -= removes it. The null checks matter because Unity's == reports destroyed
	/// references as null while the panel is being torn down.
	/// </summary>
	private void OnDestroy()
	{
		if (this.quickCollectButt != null)
		{
			this.quickCollectButt.onClick -= new EventTriggerListener.VoidDelegate(this.quicklyCollectAllPrize);
		}
		if (this.replyButt != null)
		{
			this.replyButt.onClick -= new EventTriggerListener.VoidDelegate(this.replyemail);
		}
		if (this.deletButt != null)
		{
			this.deletButt.onClick -= new EventTriggerListener.VoidDelegate(this.deletEmailItem);
		}
		if (this.collectButt != null)
		{
			this.collectButt.onClick -= new EventTriggerListener.VoidDelegate(this.collectgolds);
		}
		if (this.friendButt != null)
		{
			this.friendButt.onClick -= new EventTriggerListener.VoidDelegate(this.emailTypeClick);
		}
		if (this.sysButt != null)
		{
			this.sysButt.onClick -= new EventTriggerListener.VoidDelegate(this.emailTypeClick);
		}
		if (this.writeEmailbutt != null)
		{
			this.writeEmailbutt.onClick -= new EventTriggerListener.VoidDelegate(this.emailTypeClick);
		}
		if (this.sendButt != null)
		{
			this.sendButt.onClick -= new EventTriggerListener.VoidDelegate(this.sendEmail);
		}
		if (this.closebutt != null)
		{
			this.closebutt.onClick -= new EventTriggerListener.VoidDelegate(this.close);
		}
		if (this.selectAllButt != null)
		{
			this.selectAllButt.onClick -= new EventTriggerListener.VoidDelegate(this.selectAllbuttClick);
		}
	}

	/// <summary>
	/// Polls until FPanelData.EmailList is non-null. Each pass removes the current loading object
	/// and shows a fresh one. Once the list exists, the pass builds the items; if not,
	/// FrameDelayCall.Add runs this method again with the value 200. The shown code has no retry
	/// limit.
	/// </summary>
	private void requireEmailUrl()
	{
		this.deletLoading();
		// intance has type FPEmailManager, so Unity's overloaded == is true once the panel is
		// destroyed, for example by close. That ends the polling loop.
		if (FPEmailManager.intance == null)
		{
			return;
		}
		if (this.readEmailPanel != null)
		{
			this.load = FPAlertDialog.showloading(this.readEmailPanel.transform.parent, Vector3.zero);
			this.load.transform.localPosition = new Vector3(210f, -90f, 0f);
		}
		if (FPanelData.EmailList != null)
		{
			// The list is already present, so the loading object created just above is removed
			// again before the items are built.
			this.deletLoading();
			this.CloneEmailItem();
		}
		else
		{
			FrameDelayCall.Add(delegate
			{
				this.requireEmailUrl();
			}, 200, null, false, false);
		}
	}

	/// <summary>
	/// Lets other code open a tab with a friend uid already chosen. The uid is stored before
	/// emailTypeClick runs so that the write tab can read it.
	/// </summary>
	public void StartEmailType(GameObject obj, string uid)
	{
		this.selectFriUid = uid;
		this.emailTypeClick(obj);
	}

	/// <summary>
	/// Requests the full mail list with no ac parameter. callbackEmailList handles the reply, and
	/// the loading object sits on the read panel's parent without the offset used in Start.
	/// </summary>
	public void EmialList_Url()
	{
		string url = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey;
		this.handlerid = BGHttpRequest.simpleRequest(new HttpRequestCallBack(this.callbackEmailList), BGHttpRequest.RequestType.TEXT, url, false, false);
		this.load = FPAlertDialog.showloading(this.readEmailPanel.transform.parent, Vector3.zero);
	}

	/// <summary>
	/// A null reply returns before deletLoading, so the loading object stays. Otherwise the method
	/// decodes the "maillist" array and clears the old list object in place. It then stores a new
	/// list of FPEmail objects mapped by ObjectUtils and rebuilds the items.
	/// </summary>
	public void callbackEmailList(object data)
	{
		if (data == null)
		{
			return;
		}
		this.deletLoading();
		string response = data.ToString();
		Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(response);
		ArrayList myLaws = (ArrayList)hashtable["maillist"];
		if (FPanelData.EmailList != null)
		{
			FPanelData.EmailList.Clear();
		}
		FPanelData.EmailList = ObjectUtils.replaceArrayItems(myLaws, typeof(FPEmail), ObjectUtils.getMapList(new FPEmail()));
		this.CloneEmailItem();
	}

	/// <summary>
	/// Rebuilds both grids from FPanelData.EmailList. Each mail gets one "Hall_EmailInfoItem"
	/// instance named with its index, for example Hall_EmailInfoItem_3. Mails with a reward get
	/// their hot marker and switch on quick collect. Afterwards the method moves to the friend tab
	/// unless the write tab is open, refreshes both grids and sets the counter label.
	/// </summary>
	private void CloneEmailItem()
	{
		this.clearAllItem();
		int count = FPanelData.EmailList.Count;
		for (int i = 0; i < count; i++)
		{
			FPEmail email = (FPEmail)FPanelData.EmailList[i];
			GameObject itemObject = UnityEngine.Object.Instantiate(Resources.Load("Hall_EmailInfoItem")) as GameObject;
			itemObject.name = "Hall_EmailInfoItem_" + i;
			// Throughout the class, fromid "0" marks a system mail and any other value marks a
			// friend mail. CloneEmailItem keys both the parent grid here and the list further down
			// on this same test.
			if (email.fromid != "0")
			{
				itemObject.transform.parent = this.friendGrid;
			}
			else
			{
				itemObject.transform.parent = this.sysGrid;
			}
			itemObject.transform.localScale = Vector3.one;
			itemObject.transform.localPosition = Vector3.zero;
			FPEmailItemDriver itemDriver = itemObject.GetComponent<FPEmailItemDriver>();
			itemDriver.fpEmail = email;
			// A mail counts as rewarded if golds parses above 0, stones is not the string "0", or
			// props is non-empty. golds must be an integer string, because Convert.ToInt64 gives 0
			// for null but throws FormatException on other text.
			if (Convert.ToInt64(email.golds) > 0L || email.stones != "0" || !string.IsNullOrEmpty(email.props))
			{
				this.changeButtState(this.quickCollectButt.transform, true);
				itemDriver.hot.enabled = true;
			}
			// itemDriver is declared inside the loop body, so each closure captures its own item,
			// and a click selects that item.
			itemDriver.buttClick.onClick.AddListener(delegate
			{
				this.selectEmailItem(itemDriver.gameObject);
			});
			if (email.fromid != "0")
			{
				this.friprefabsList.Add(itemDriver);
			}
			else
			{
				this.sysprefabsList.Add(itemDriver);
			}
		}
		// If friendButt is already SelectItemButt, emailTypeClick returns at once. In that case a
		// rebuild leaves no item selected.
		if (this.emailType != FPEmailManager.EmailType.WriteEmailType)
		{
			this.emailTypeClick(this.friendButt.gameObject);
		}
		this.friendGrid.GetComponent<UpdateGrid_WidthOrHight>().refashGrid(0);
		this.sysGrid.GetComponent<UpdateGrid_WidthOrHight>().refashGrid(0);
		// The denominator is the literal 30. For example, 7 mails show as "7/30".
		this.email_num = count + "/30";
	}

	/// <summary>
	/// Asks the server to collect every reward with ac=get_all. The reply adds the returned golds
	/// and stones to the hall player and opens a RebateDialog with them. It then walks both item
	/// lists, lowering the unread counters and clearing rewards locally to match.
	/// </summary>
	private void quicklyCollectAllPrize(GameObject obj)
	{
		SoundsManager.Tap();
		// count is captured by the callback and reused there for both loops.
		int count = 0;
		string url = Configs.HttpServerUrl + "/main/mail.php?ac=get_all&sessionKey=" + UserData.sessionKey;
		Debuger.LogError("OneButtReciveUrl---" + Configs.HttpServerUrl + "/main/mail.php?ac=get_all");
		this.handlerid = BGHttpRequest.simpleRequest(delegate(object data)
		{
			// With no reply, only the loading object goes away. Buttons, counters and mails are
			// left as they were.
			if (data == null)
			{
				this.deletLoading();
				return;
			}
			this.deletLoading();
			string response = data.ToString();
			Debuger.LogError("quicklyCollectAllPrize______" + response);
			Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(response);
			if (hashtable == null)
			{
				return;
			}
			this.changeButtState(this.quickCollectButt.transform, false);
			this.changeButtState(this.collectButt.transform, false);
			// A missing key reads as null from the Hashtable, and Convert.ToInt64(null) gives 0.
			// So if the reply has no "stones", no stones are added and that part of the dialog
			// stays null.
			long golds = Convert.ToInt64(hashtable["golds"]);
			long stones = Convert.ToInt64(hashtable["stones"]);
			RebateDialog.RebateChipsInfo rebateChipsInfo = null;
			RebateDialog.RebateCardsInfo rebateCardsInfo = null;
			RebateDialog.RebateStonesInfo rebateStonesInfo = null;
			if (golds > 0L)
			{
				Cyrador.Game.HallInfo.instance.player.golds += golds;
				rebateChipsInfo = new RebateDialog.RebateChipsInfo();
				rebateChipsInfo.golds = golds;
			}
			if (stones > 0L)
			{
				Cyrador.Game.HallInfo.instance.player.stones += stones;
				rebateStonesInfo = new RebateDialog.RebateStonesInfo();
				rebateStonesInfo.num = Convert.ToInt32(stones);
			}
			// The broadcast asks other listeners to refresh player info after golds or stones
			// change.
			API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);
			if (hashtable.ContainsKey("props"))
			{
				rebateCardsInfo = new RebateDialog.RebateCardsInfo();
				rebateCardsInfo.pidlist = (ArrayList)hashtable["props"];
			}
			// The dialog is cloned under intance's transform, then sized and animated open.
			GameObject rebateDialog = FPanelHelper.CloneObj(FPEmailManager.intance.transform, "RebateDialogPrefab");
			FPanelHelper.SetScreenSize(rebateDialog);
			FPanelHelper.OpenPanelAnim(rebateDialog);
			string tips = Localization.instance.Get("bast_rebateTips");
			rebateDialog.GetComponent<RebateDialog>().ShowPrizePanel(tips, rebateChipsInfo, rebateStonesInfo, rebateCardsInfo);
			count = this.friprefabsList.Count;
			for (int i = 0; i < count; i++)
			{
				FPEmail fpEmail = this.friprefabsList[i].fpEmail;
				// Only an unread mail with a reward lowers the friend counter, and the counter
				// never drops below 0. The total is always recomputed as system plus friend. For
				// example, with three such mails and a counter of 2, it goes 2 to 1 to 0 and then
				// stays at 0.
				if (fpEmail.state == "0" && (fpEmail.golds != "0" || !string.IsNullOrEmpty(fpEmail.props) || fpEmail.stones != "0"))
				{
					if (fpEmail.fromid != "0" && Cyrador.Game.HallInfo.instance.pointInfo.emailFriPointNum > 0)
					{
						Cyrador.Game.HallInfo.instance.pointInfo.emailFriPointNum--;
					}
					Cyrador.Game.HallInfo.instance.pointInfo.emailAllPointNum = Cyrador.Game.HallInfo.instance.pointInfo.emailSysPointNum + Cyrador.Game.HallInfo.instance.pointInfo.emailFriPointNum;
				}
				// Each rewarded mail is marked read ("1") and its reward is cleared, matching the
				// server-side collect. chipPrize is reset because the mail being shown no longer
				// has gold.
				if (Convert.ToInt64(fpEmail.golds) > 0L || fpEmail.stones != "0" || !string.IsNullOrEmpty(fpEmail.props))
				{
					fpEmail.state = "1";
					fpEmail.golds = "0";
					this.chipPrize.text = "0";
					fpEmail.stones = "0";
					fpEmail.props = null;
					this.friprefabsList[i].unreadImage.enabled = false;
					this.friprefabsList[i].hot.enabled = false;
				}
			}
			count = this.sysprefabsList.Count;
			for (int j = 0; j < count; j++)
			{
				FPEmail fpEmail = this.sysprefabsList[j].fpEmail;
				if (fpEmail.state == "0" && (fpEmail.golds != "0" || !string.IsNullOrEmpty(fpEmail.props) || fpEmail.stones != "0"))
				{
					if (fpEmail.fromid == "0" && Cyrador.Game.HallInfo.instance.pointInfo.emailSysPointNum > 0)
					{
						Cyrador.Game.HallInfo.instance.pointInfo.emailSysPointNum--;
					}
					Cyrador.Game.HallInfo.instance.pointInfo.emailAllPointNum = Cyrador.Game.HallInfo.instance.pointInfo.emailSysPointNum + Cyrador.Game.HallInfo.instance.pointInfo.emailFriPointNum;
				}
				if (Convert.ToInt64(fpEmail.golds) > 0L || fpEmail.stones != "0" || !string.IsNullOrEmpty(fpEmail.props))
				{
					fpEmail.state = "1";
					fpEmail.golds = "0";
					this.chipPrize.text = "0";
					fpEmail.stones = "0";
					fpEmail.props = null;
					this.sysprefabsList[j].unreadImage.enabled = false;
					this.sysprefabsList[j].hot.enabled = false;
				}
			}
			// HallMallManger.intance is asked to refresh its diamond list only when that panel
			// exists.
			if (HallMallManger.intance != null)
			{
				HallMallManger.intance.RefashMyDiamondListReq();
			}
		}, BGHttpRequest.RequestType.TEXT, url, false, false);
		string message = Localization.instance.Get("NetworkAnomaly1");
		this.load = FPAlertDialog.showloading(FPEmailManager.intance.transform, Vector3.zero, null, message, false, this.handlerid, true);
	}

	/// <summary>
	/// Shows the message panel and turns on delete and reply. Collect is turned on only when the
	/// mail has a reward. The method moves the highlight within the mail's own tab, lays out the
	/// prizes, and then either fetches the body for an unread mail or shows the stored ps.
	/// </summary>
	private void selectEmailItem(GameObject obj)
	{
		SoundsManager.Tap();
		if (obj == null)
		{
			return;
		}
		this.showMsgPanel.SetActive(true);
		this.replyMsgPanel.SetActive(false);
		FPEmailItemDriver item = obj.GetComponent<FPEmailItemDriver>();
		this.changeButtState(this.deletButt.transform, true);
		this.changeButtState(this.replyButt.transform, true);
		if (Convert.ToInt64(item.fpEmail.golds) > 0L || item.fpEmail.stones != "0" || !string.IsNullOrEmpty(item.fpEmail.props))
		{
			this.changeButtState(this.collectButt.transform, true);
		}
		else
		{
			this.changeButtState(this.collectButt.transform, false);
		}
		if (item.fpEmail.fromid == "0")
		{
			this.replyButt.gameObject.SetActive(false);
			if (this.selectSysItem != null)
			{
				this.selectSysItem.showSelectItem.SetActive(false);
				this.selectSysItem.bgImage.enabled = true;
			}
			// readEmailUrl finds the mail through selectSysItem or selectFriItem chosen by
			// emailType. So the selection field must be assigned here before readEmailUrl runs,
			// and emailType must already match this item's tab, as emailTypeClick arranges.
			this.selectSysItem = item;
		}
		else
		{
			this.replyButt.gameObject.SetActive(true);
			if (this.selectFriItem != null)
			{
				this.selectFriItem.showSelectItem.SetActive(false);
				this.selectFriItem.bgImage.enabled = true;
			}
			this.selectFriItem = item;
		}
		item.showSelectItem.SetActive(true);
		item.bgImage.enabled = false;
		this.ShowPrizeUI(item.fpEmail);
		// State "0" means unread. Any other value is taken as read and uses the ps already stored.
		int state = Convert.ToInt32(item.fpEmail.state);
		if (state == 0)
		{
			this.readEmailUrl();
		}
		else
		{
			this.emailMsg.text = item.fpEmail.ps;
			this.collectPlayerName.text = WWW.UnEscapeURL(item.fpEmail.nickname);
			this.emailMsg.GetComponent<TextWidth>().refashGridHight();
		}
	}

	/// <summary>
	/// Lays out up to three prize slots left to right at x = -200, -70 and 60, all on y = -100, in
	/// the order gold, stones, props. For example, with no gold, 5 stones and a prop, stones sit at
	/// -200 and the prop at -70.
	/// </summary>
	private void ShowPrizeUI(FPEmail _fpemail)
	{
		if (_fpemail != null)
		{
			if (Convert.ToInt64(_fpemail.golds) > 0L)
			{
				this.chipPrize.transform.parent.gameObject.SetActive(true);
				this.chipPrize.text = NumberUtil.formatLongNumber(_fpemail.golds, 0);
				this.chipPrize.transform.parent.localPosition = new Vector3(-200f, -100f, 0f);
			}
			else
			{
				this.chipPrize.transform.parent.gameObject.SetActive(false);
			}
			if (Convert.ToInt64(_fpemail.stones) > 0L)
			{
				this.stonePrize.transform.parent.gameObject.SetActive(true);
				this.stonePrize.text = NumberUtil.formatLongNumber(_fpemail.stones, 0);
				if (Convert.ToInt64(_fpemail.golds) > 0L)
				{
					this.stonePrize.transform.parent.localPosition = new Vector3(-70f, -100f, 0f);
				}
				else
				{
					this.stonePrize.transform.parent.localPosition = new Vector3(-200f, -100f, 0f);
				}
			}
			else
			{
				this.stonePrize.transform.parent.gameObject.SetActive(false);
			}
			int childCount = this.prizeContral.transform.childCount;
			if (!string.IsNullOrEmpty(_fpemail.props))
			{
				// props is a JSON array, and only the first entry's pid is used. The prizeContral
				// child whose name equals that pid is shown, and all others are hidden. An empty
				// array leaves the children as they were but still moves the container.
				ArrayList props = (ArrayList)MiniJSON.jsonDecode(_fpemail.props);
				if (props.Count > 0)
				{
					Hashtable firstProp = (Hashtable)props[0];
					string pid = Convert.ToString(firstProp["pid"]);
					for (int i = 0; i < childCount; i++)
					{
						if (this.prizeContral.GetChild(i).name.Equals(pid))
						{
							this.prizeContral.GetChild(i).gameObject.SetActive(true);
						}
						else
						{
							this.prizeContral.GetChild(i).gameObject.SetActive(false);
						}
					}
				}
				if (Convert.ToInt64(_fpemail.golds) > 0L && Convert.ToInt64(_fpemail.stones) > 0L)
				{
					this.prizeContral.transform.localPosition = new Vector3(60f, -100f, 0f);
				}
				else if (Convert.ToInt64(_fpemail.golds) > 0L || Convert.ToInt64(_fpemail.stones) > 0L)
				{
					this.prizeContral.transform.localPosition = new Vector3(-70f, -100f, 0f);
				}
				else
				{
					this.prizeContral.transform.localPosition = new Vector3(-200f, -100f, 0f);
				}
			}
			else
			{
				for (int j = 0; j < childCount; j++)
				{
					this.prizeContral.GetChild(j).gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Toggles the select-all state of the open tab, switching the label between "cancel" and
	/// "Select_all" and showing or hiding every item's highlight. On the write tab only the label
	/// changes. Delete and collect still act on the single selected item.
	/// </summary>
	private void selectAllbuttClick(GameObject obj)
	{
		this.selectAllClicks++;
		// selectAllClicks' parity is the select-all state. It is reset to 0 on deselect, so it stays 0 or 1.
		if (this.selectAllClicks % 2 == 1)
		{
			this.IsSelectAll = true;
			this.selectAllButt.transform.FindChild("Text").GetComponent<Text>().text = Localization.instance.Get("cancel");
		}
		else
		{
			this.IsSelectAll = false;
			this.selectAllButt.transform.FindChild("Text").GetComponent<Text>().text = Localization.instance.Get("Select_all");
		}
		if (this.emailType == FPEmailManager.EmailType.friEmailType)
		{
			for (int i = 0; i < this.friprefabsList.Count; i++)
			{
				FPEmailItemDriver item = this.friprefabsList[i];
				if (this.selectAllClicks % 2 == 1)
				{
					item.showSelectItem.SetActive(true);
					item.bgImage.enabled = false;
				}
				else
				{
					item.showSelectItem.SetActive(false);
					item.bgImage.enabled = true;
					this.selectAllClicks = 0;
				}
			}
			return;
		}
		if (this.emailType == FPEmailManager.EmailType.sysEmailType)
		{
			for (int j = 0; j < this.sysprefabsList.Count; j++)
			{
				FPEmailItemDriver item = this.sysprefabsList[j];
				if (this.selectAllClicks % 2 == 1)
				{
					item.showSelectItem.SetActive(true);
					item.bgImage.enabled = false;
				}
				else
				{
					item.showSelectItem.SetActive(false);
					item.bgImage.enabled = true;
					this.selectAllClicks = 0;
				}
			}
		}
	}

	/// <summary>
	/// Forwards straight to quicklyCollectAllPrize with a null sender.
	/// </summary>
	private void deleAllEmails()
	{
		this.quicklyCollectAllPrize(null);
	}

	/// <summary>
	/// Works on the selected item of the open tab and returns when there is none, which is always
	/// the case on the write tab. A mail with no reward is deleted at once.
	/// </summary>
	private void deletEmailItem(GameObject obj)
	{
		SoundsManager.Tap();
		FPEmailItemDriver selectItem = null;
		if (this.emailType == FPEmailManager.EmailType.friEmailType)
		{
			if (this.selectFriItem != null)
			{
				selectItem = this.selectFriItem;
			}
		}
		else if (this.emailType == FPEmailManager.EmailType.sysEmailType && this.selectSysItem != null)
		{
			selectItem = this.selectSysItem;
		}
		if (selectItem == null)
		{
			return;
		}
		long golds = Convert.ToInt64(selectItem.fpEmail.golds);
		long stones = Convert.ToInt64(selectItem.fpEmail.stones);
		// If a reward is still attached, the player is warned first. Confirming calls collectgolds
		// and deletes once its reply arrives.
		if (golds > 0L || stones > 0L || !string.IsNullOrEmpty(selectItem.fpEmail.props))
		{
			string message = Localization.instance.Get("email_tip1");
			FPAlertDialog.showDialog(base.gameObject, delegate(GameObject a)
			{
				this.collectgolds(null);
				// collectgolds clears pendingDeleteItem as its first step, so this assignment has
				// to come after that call to survive. getGoldcallback later takes the item and
				// deletes it.
				this.pendingDeleteItem = selectItem;
			}, FPAlertDialog.AlertStyle.Warnning, message, false);
		}
		else
		{
			this.deleEmailItem(selectItem);
		}
	}

	/// <summary>
	/// Removes the item from its list and updates the counter first. For example, 4 system and 6
	/// friend mails become "9/30" after one delete. The method then calls the item's
	/// RequireDeletEmailUrl and slides the item 2000 units along x over 0.5 with DOTween. When the
	/// slide ends, it drops the mail from the shared list, destroys the item, shrinks the grid and
	/// selects the first remaining item or dims the buttons.
	/// </summary>
	private void deleEmailItem(FPEmailItemDriver selectItem)
	{
		if (selectItem.fpEmail.fromid == "0")
		{
			this.sysprefabsList.Remove(selectItem);
			this.email_num = this.sysprefabsList.Count + this.friprefabsList.Count + "/30";
		}
		else
		{
			this.friprefabsList.Remove(selectItem);
			this.email_num = this.sysprefabsList.Count + this.friprefabsList.Count + "/30";
		}
		selectItem.RequireDeletEmailUrl();
		selectItem.transform.DOLocalMoveX(2000f, 0.5f, false).OnComplete(delegate
		{
			FPanelData.EmailList.Remove(selectItem.fpEmail);
			UnityEngine.Object.DestroyImmediate(selectItem.gameObject);
			if (selectItem.fpEmail.fromid == "0")
			{
				UpdateGrid_WidthOrHight gridLayout = this.sysGrid.GetComponent<UpdateGrid_WidthOrHight>();
				gridLayout.AddOrDeletChild(gridLayout.currentSpacing, true);
				// The next selection goes through selectEmailItem, which may start a read request
				// if that mail is unread.
				if (this.sysprefabsList.Count > 0)
				{
					this.selectEmailItem(this.sysprefabsList[0].gameObject);
				}
				else
				{
					selectItem = null;
					this.StartButtState();
				}
			}
			else
			{
				UpdateGrid_WidthOrHight gridLayout = this.friendGrid.GetComponent<UpdateGrid_WidthOrHight>();
				gridLayout.AddOrDeletChild(gridLayout.currentSpacing, true);
				if (this.friprefabsList.Count > 0)
				{
					this.selectEmailItem(this.friprefabsList[0].gameObject);
				}
				else
				{
					selectItem = null;
					this.StartButtState();
				}
			}
		});
	}

	/// <summary>
	/// Swaps the message panel for the reply panel. It fills the recipient name from the selected
	/// mail's URL-unescaped nickname.
	/// </summary>
	private void replyemail(GameObject obj)
	{
		SoundsManager.Tap();
		this.showMsgPanel.SetActive(false);
		this.replyMsgPanel.SetActive(true);
		if (this.emailType == FPEmailManager.EmailType.friEmailType)
		{
			if (this.selectFriItem != null)
			{
				this.sendPlayerName.text = WWW.UnEscapeURL(this.selectFriItem.fpEmail.nickname);
			}
		}
		else if (this.emailType == FPEmailManager.EmailType.sysEmailType && this.selectSysItem != null)
		{
			this.sendPlayerName.text = WWW.UnEscapeURL(this.selectSysItem.fpEmail.nickname);
		}
	}

	/// <summary>
	/// Only replies are sent from here. On the write tab the method does nothing, and on the read
	/// tabs it needs a selected mail whose sender becomes the recipient.
	/// </summary>
	private void sendEmail(GameObject obj)
	{
		SoundsManager.Tap();
		if (this.emailType != FPEmailManager.EmailType.WriteEmailType)
		{
			FPEmailItemDriver selectItem = null;
			if (this.emailType == FPEmailManager.EmailType.friEmailType)
			{
				if (this.selectFriItem != null)
				{
					selectItem = this.selectFriItem;
				}
			}
			else if (this.emailType == FPEmailManager.EmailType.sysEmailType && this.selectSysItem != null)
			{
				selectItem = this.selectSysItem;
			}
			if (selectItem == null)
			{
				return;
			}
			this.sendEmailUrl(selectItem.fpEmail);
			this.inputMsg.text = string.Empty;
			this.inputgolds.text = string.Empty;
		}
	}

	/// <summary>
	/// Checks the input in this order: golds (an empty field becomes "0", non-numeric text stops
	/// the send), empty text, an amount from 1 to 999999, and sending to oneself. For example,
	/// "500000" is rejected, while "1000000" and "" pass. The reply goes to the mail's fromid with
	/// an empty escaped title, the golds and the escaped text.
	/// </summary>
	public void sendEmailUrl(FPEmail _fpEmail)
	{
		string golds = this.inputgolds.text;
		string content = this.inputMsg.text;
		if (string.IsNullOrEmpty(golds))
		{
			golds = "0";
		}
		else if (!FPComTools.IsNumber(golds))
		{
			FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("input_integer", string.Empty), true);
			return;
		}
		string escapedContent = WWW.EscapeURL(content);
		string url = string.Empty;
		if (_fpEmail.fromid == "-1" && _fpEmail == null)
		{
			FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("no_receive_null", string.Empty), true);
		}
		else if (string.IsNullOrEmpty(escapedContent))
		{
			FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("no_content_null", string.Empty), true);
		}
		else if (Convert.ToInt64(golds) < 1000000L && Convert.ToInt64(golds) > 0L)
		{
			FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("no_chips_million", string.Empty), true);
		}
		else if (_fpEmail.fromid == Cyrador.Game.HallInfo.instance.player.uid.ToString())
		{
			FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("notoyou", string.Empty), true);
		}
		else
		{
			url = string.Concat(new string[]
			{
				Configs.HttpServerUrl,
				"/main/mail.php?sessionKey=",
				UserData.sessionKey,
				"&ac=sendout&toid=",
				_fpEmail.fromid,
				"&title=",
				WWW.EscapeURL(string.Empty),
				"&golds=",
				golds,
				"&ps=",
				escapedContent
			});
			Debuger.LogError(" sendemailListUrl:" + Configs.HttpServerUrl + "/main/mail.php?ac=sendout&toid=" + _fpEmail.fromid);
			// Chips cannot be sent while Global.isInGame() is true, but a message-only reply (golds
			// "0") still goes out.
			if (golds != "0" && Global.isInGame())
			{
				FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("cansendingame", string.Empty), true);
			}
			else
			{
				// The request's handle is stored in handlerid and passed to the loading object,
				// and sendCallback handles the reply.
				this.handlerid = BGHttpRequest.simpleRequest(new HttpRequestCallBack(this.sendCallback), BGHttpRequest.RequestType.TEXT, url, false, false);
				string message = Localization.instance.Get("NetworkAnomaly1");
				this.load = FPAlertDialog.showloading(base.transform, Vector2.zero, null, message, false, this.handlerid, true);
			}
		}
	}

	/// <summary>
	/// Status 0 shows the server's error text as the message, or "sendSuccess" when there is none,
	/// and clears the message input. It then reselects the current mail, which brings the message
	/// panel back in place of the reply panel. Status 2 falls back to a fixed not-found text. Any
	/// other status shows the error text as it is. The reply must contain "status".
	/// </summary>
	private void sendCallback(object data)
	{
		if (data == null)
		{
			return;
		}
		this.deletLoading();
		string response = data.ToString();
		Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(response);
		int status = Convert.ToInt32(hashtable["status"].ToString());
		string message = string.Empty;
		if (hashtable.ContainsKey("error"))
		{
			message = hashtable["error"].ToString();
		}
		if (status == 0)
		{
			if (message == string.Empty)
			{
				message = LangPack.getLang("sendSuccess", string.Empty);
			}
			FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Message, message, true);
			this.inputMsg.text = string.Empty;
			FPEmailItemDriver selectItem = null;
			if (this.emailType == FPEmailManager.EmailType.friEmailType)
			{
				if (this.selectFriItem != null)
				{
					selectItem = this.selectFriItem;
				}
			}
			else if (this.emailType == FPEmailManager.EmailType.sysEmailType && this.selectSysItem != null)
			{
				selectItem = this.selectSysItem;
			}
			if (selectItem != null && this.emailType != FPEmailManager.EmailType.WriteEmailType)
			{
				this.selectEmailItem(selectItem.gameObject);
			}
			API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);
			return;
		}
		if (status == 2)
		{
			if (message == string.Empty)
			{
				message = "can't find this person!";
			}
			FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, message, true);
			return;
		}
		FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, message, true);
	}

	/// <summary>
	/// Collect button handler, also called from the delete confirmation. Clearing pendingDeleteItem
	/// first means a plain collect never deletes anything. A mail with nothing attached gets the
	/// "nochip" warning and no request is sent.
	/// </summary>
	public void collectgolds(GameObject obj)
	{
		SoundsManager.Tap();
		this.pendingDeleteItem = null;
		FPEmailItemDriver selectItem = null;
		if (this.emailType == FPEmailManager.EmailType.friEmailType)
		{
			if (this.selectFriItem != null)
			{
				selectItem = this.selectFriItem;
			}
		}
		else if (this.emailType == FPEmailManager.EmailType.sysEmailType && this.selectSysItem != null)
		{
			selectItem = this.selectSysItem;
		}
		if (selectItem == null)
		{
			return;
		}
		FPEmail fpEmail = selectItem.fpEmail;
		if (Convert.ToInt64(fpEmail.golds) == 0L && fpEmail.stones == "0" && string.IsNullOrEmpty(fpEmail.props))
		{
			FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("nochip", string.Empty), true);
			return;
		}
		// getgolds is keyed by the mail's pid, and getGoldcallback handles the reply.
		string url = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=getgolds&pid=" + fpEmail.pid;
		this.handlerid = BGHttpRequest.simpleRequest(new HttpRequestCallBack(this.getGoldcallback), BGHttpRequest.RequestType.TEXT, url, false, false);
		string message = Localization.instance.Get("NetworkAnomaly1");
		this.load = FPAlertDialog.showloading(base.transform, Vector2.zero, null, message, false, this.handlerid, true);
	}

	/// <summary>
	/// pendingDeleteItem is taken and cleared before anything else, so a null or empty reply drops
	/// the pending delete. Status "0" credits golds and stones as the quick collect does and opens
	/// the dialog. Status "1" (mail not found) still clears the local reward, and "2" warns that
	/// the reward was already taken. A pending delete then runs whatever the status.
	/// </summary>
	private void getGoldcallback(object data)
	{
		FPEmailItemDriver deleteItem = this.pendingDeleteItem;
		this.pendingDeleteItem = null;
		if (data == null)
		{
			return;
		}
		this.deletLoading();
		string response = data.ToString();
		if (response == string.Empty)
		{
			return;
		}
		Debuger.LogError("getGoldcallback_____" + response);
		Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(response);
		// The reply must contain "usergolds"; without it, ToString on the missing value throws.
		string userGolds = hashtable["usergolds"].ToString();
		string status = Convert.ToString(hashtable["status"]);
		if (status.Equals("0"))
		{
			this.changeButtState(this.collectButt.transform, false);
			long golds = Convert.ToInt64(hashtable["golds"]);
			long stones = Convert.ToInt64(hashtable["stones"]);
			RebateDialog.RebateChipsInfo rebateChipsInfo = null;
			RebateDialog.RebateCardsInfo rebateCardsInfo = null;
			RebateDialog.RebateStonesInfo rebateStonesInfo = null;
			if (golds > 0L)
			{
				Cyrador.Game.HallInfo.instance.player.golds += golds;
				rebateChipsInfo = new RebateDialog.RebateChipsInfo();
				rebateChipsInfo.golds = golds;
			}
			if (stones > 0L)
			{
				Cyrador.Game.HallInfo.instance.player.stones += stones;
				rebateStonesInfo = new RebateDialog.RebateStonesInfo();
				rebateStonesInfo.num = Convert.ToInt32(stones);
			}
			if (hashtable.ContainsKey("props"))
			{
				rebateCardsInfo = new RebateDialog.RebateCardsInfo();
				rebateCardsInfo.pidlist = (ArrayList)hashtable["props"];
			}
			API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);
			GameObject rebateDialog = FPanelHelper.CloneObj(FPEmailManager.intance.transform, "RebateDialogPrefab");
			FPanelHelper.SetScreenSize(rebateDialog);
			FPanelHelper.OpenPanelAnim(rebateDialog);
			string tips = Localization.instance.Get("bast_rebateTips");
			rebateDialog.GetComponent<RebateDialog>().ShowPrizePanel(tips, rebateChipsInfo, rebateStonesInfo, rebateCardsInfo);
			this.RefashReceiveData();
		}
		else if (status.Equals("1"))
		{
			this.RefashReceiveData();
			FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("failfindemail", string.Empty), true);
		}
		else if (status.Equals("2"))
		{
			FPAlertDialog.showDialog(base.gameObject, null, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("getonce", string.Empty), true);
		}
		if (deleteItem != null)
		{
			this.deleEmailItem(deleteItem);
		}
	}

	/// <summary>
	/// Clears the reward on the selected mail of the open tab and resets chipPrize, then recomputes
	/// the quick-collect button.
	/// </summary>
	private void RefashReceiveData()
	{
		FPEmailItemDriver selectItem = null;
		if (this.emailType == FPEmailManager.EmailType.friEmailType)
		{
			if (this.selectFriItem != null)
			{
				selectItem = this.selectFriItem;
			}
		}
		else if (this.emailType == FPEmailManager.EmailType.sysEmailType && this.selectSysItem != null)
		{
			selectItem = this.selectSysItem;
		}
		// The selected item may be gone if it was deleted before the reply arrived.
		if (selectItem != null)
		{
			selectItem.hot.enabled = false;
			selectItem.fpEmail.golds = "0";
			selectItem.fpEmail.stones = "0";
			selectItem.fpEmail.props = null;
		}
		this.chipPrize.text = "0";
		if (HallMallManger.intance != null)
		{
			HallMallManger.intance.RefashMyDiamondListReq();
		}
		// ishaveGolds looks only at golds, but RefashQuickReceive runs next and decides the final
		// state from golds, stones and props. For example, if another mail has only stones, the
		// button is dimmed here and then turned back on.
		if (!this.ishaveGolds())
		{
			this.changeButtState(this.quickCollectButt.transform, false);
		}
		this.RefashQuickReceive();
	}

	/// <summary>
	/// Dims quick collect, then turns it back on if any mail in FPanelData.EmailList still has
	/// golds above 0, stones other than "0" or non-empty props.
	/// </summary>
	private void RefashQuickReceive()
	{
		int count = FPanelData.EmailList.Count;
		this.changeButtState(this.quickCollectButt.transform, false);
		for (int i = 0; i < count; i++)
		{
			FPEmail email = (FPEmail)FPanelData.EmailList[i];
			if (Convert.ToInt64(email.golds) > 0L || email.stones != "0" || !string.IsNullOrEmpty(email.props))
			{
				this.changeButtState(this.quickCollectButt.transform, true);
			}
		}
	}

	/// <summary>
	/// Switches tabs, and a second click on the open tab returns at once. The method restores the
	/// old tab button's colour and highlights the new one. It then sets emailType from the button
	/// name: "friendButt", "sysButt" or "writeButt". Any other name keeps emailType but is still
	/// laid out as a read tab.
	/// </summary>
	public void emailTypeClick(GameObject obj)
	{
		SoundsManager.Tap();
		if (this.SelectItemButt != null)
		{
			if (this.SelectItemButt == obj)
			{
				return;
			}
			BGTools.changeButtUI(this.SelectItemButt.transform, true, new Color(1f, 0.99215686f, 0.9372549f));
		}
		FPEmailItemDriver selectItem = null;
		if (this.emailType == FPEmailManager.EmailType.friEmailType)
		{
			if (this.selectFriItem != null)
			{
				selectItem = this.selectFriItem;
			}
		}
		else if (this.emailType == FPEmailManager.EmailType.sysEmailType && this.selectSysItem != null)
		{
			selectItem = this.selectSysItem;
		}
		this.SelectItemButt = obj;
		BGTools.changeButtUI(obj.transform, false, new Color(0.92156863f, 0.9647059f, 0.99215686f));
		string name = obj.name;
		if (name != null)
		{
			if (!(name == "friendButt"))
			{
				if (!(name == "sysButt"))
				{
					if (name == "writeButt")
					{
						this.emailType = FPEmailManager.EmailType.WriteEmailType;
					}
				}
				else
				{
					this.replyButt.gameObject.SetActive(false);
					this.emailType = FPEmailManager.EmailType.sysEmailType;
				}
			}
			else
			{
				this.replyButt.gameObject.SetActive(true);
				this.emailType = FPEmailManager.EmailType.friEmailType;
			}
		}
		// The write tab shows the write and reply panels and hides the read and message panels.
		// Every other button does the reverse.
		this.writeEmailPanel.SetActive(obj.name.Equals("writeButt"));
		if (obj.name.Equals("writeButt") && !string.IsNullOrEmpty(this.selectFriUid) && HallWriteEmailToFriend.intance)
		{
			HallWriteEmailToFriend.intance.selectFriUid = this.selectFriUid;
		}
		this.readEmailPanel.SetActive(!obj.name.Equals("writeButt"));
		this.showMsgPanel.SetActive(!obj.name.Equals("writeButt"));
		this.replyMsgPanel.SetActive(obj.name.Equals("writeButt"));
		// Any loading object left in the write panel is removed on every tab switch.
		if (HallWriteEmailToFriend.intance)
		{
			HallWriteEmailToFriend.intance.deletLoading();
		}
		name = obj.name;
		if (name != null)
		{
			if (!(name == "friendButt"))
			{
				if (!(name == "sysButt"))
				{
					if (name == "writeButt")
					{
						// The tip is hidden first, so it stays hidden when no
						// HallWriteEmailToFriend instance exists. When one does, an empty friend
						// grid shows the no-friend tip.
						this.setNoEmailUI(false, false);
						if (HallWriteEmailToFriend.intance != null)
						{
							HallWriteEmailToFriend writePanel = HallWriteEmailToFriend.intance;
							if (writePanel.grid.childCount > 0)
							{
								this.setNoEmailUI(false, false);
							}
							else
							{
								this.setNoEmailUI(true, false);
							}
						}
						selectItem = null;
					}
				}
				else
				{
					this.emailMsg.text = string.Empty;
					this.chipPrize.text = "0";
					// Selecting the first system mail also lays out its prizes and may start a
					// read request. This works because emailType was set to sysEmailType above. An
					// empty tab hides delete and the message panel and shows the no-mail tip.
					if (this.sysprefabsList.Count > 0)
					{
						this.deletButt.gameObject.SetActive(true);
						this.selectEmailItem(this.sysprefabsList[0].gameObject);
						this.setNoEmailUI(false, false);
					}
					else
					{
						this.deletButt.gameObject.SetActive(false);
						this.showMsgPanel.SetActive(false);
						selectItem = null;
						this.setNoEmailUI(true, true);
					}
					// Shows the grandparent of the open tab's grid and hides the other one.
					this.friendGrid.parent.parent.gameObject.SetActive(false);
					this.sysGrid.parent.parent.gameObject.SetActive(true);
				}
			}
			else
			{
				this.emailMsg.text = string.Empty;
				this.chipPrize.text = "0";
				if (this.friprefabsList.Count > 0)
				{
					this.deletButt.gameObject.SetActive(true);
					this.selectEmailItem(this.friprefabsList[0].gameObject);
					this.setNoEmailUI(false, false);
				}
				else
				{
					this.deletButt.gameObject.SetActive(false);
					this.showMsgPanel.SetActive(false);
					selectItem = null;
					this.setNoEmailUI(true, true);
				}
				this.friendGrid.parent.parent.gameObject.SetActive(true);
				this.sysGrid.parent.parent.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Object.Destroy is deferred to the end of the frame, while both lists are emptied at once. So
	/// the old objects remain children of the grids for the rest of the frame.
	/// </summary>
	private void clearAllItem()
	{
		foreach (FPEmailItemDriver item in this.friprefabsList)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		this.friprefabsList.Clear();
		foreach (FPEmailItemDriver item in this.sysprefabsList)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		this.sysprefabsList.Clear();
	}

	/// <summary>
	/// DestroyImmediate removes the whole panel right away. That runs OnDestroy and makes intance
	/// compare equal to null, which stops requireEmailUrl.
	/// </summary>
	private void close(GameObject obj)
	{
		SoundsManager.Tap();
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}

	/// <summary>
	/// Marks the selected mail of the open tab as read on the server (ac=read with its pid) and
	/// shows the body. This request is not stored in handlerid, so deletLoading never cancels it.
	/// The reply stores ps and state, hides the unread mark and shows the text and sender.
	/// </summary>
	private void readEmailUrl()
	{
		this.deletLoading();
		this.load = FPAlertDialog.showloading(this.emailMsg.transform.parent.parent, Vector3.zero);
		FPEmailItemDriver selectItem = null;
		if (this.emailType == FPEmailManager.EmailType.friEmailType)
		{
			if (this.selectFriItem != null)
			{
				selectItem = this.selectFriItem;
			}
		}
		else if (this.emailType == FPEmailManager.EmailType.sysEmailType && this.selectSysItem != null)
		{
			selectItem = this.selectSysItem;
		}
		if (selectItem == null)
		{
			return;
		}
		FPEmail fpEmail = selectItem.fpEmail;
		string url = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=read&pid=" + fpEmail.pid;
		BGHttpRequest.simpleRequest(delegate(object data)
		{
			if (data == null)
			{
				this.deletLoading();
				return;
			}
			this.deletLoading();
			string response = data.ToString();
			Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(response);
			if (hashtable == null)
			{
				return;
			}
			Hashtable readInfo = (Hashtable)hashtable["read"];
			// The server's "ps" is the body shown.
			selectItem.fpEmail.ps = Convert.ToString(readInfo["ps"]);
			selectItem.fpEmail.state = Convert.ToString(readInfo["state"]);
			selectItem.unreadImage.enabled = false;
			this.emailMsg.text = selectItem.fpEmail.ps;
			this.collectPlayerName.text = WWW.UnEscapeURL(selectItem.fpEmail.nickname);
			this.emailMsg.GetComponent<TextWidth>().refashGridHight();
			// The date label is set from the hall's current systime in "yyyy-MM-dd HH:mm", not
			// from a time in the reply.
			selectItem.daytime.text = FPDateUtils.getMyDate("yyyy-MM-dd HH:mm", Cyrador.Game.HallInfo.instance.systime.ToString());
			if (selectItem.fpEmail.fromid == "0")
			{
				// The server's new state decides the decrement. A counter is lowered only when the
				// state is no longer "0", and never below 0. The total is then recomputed as
				// system plus friend.
				if (selectItem.fpEmail.state != "0" && Cyrador.Game.HallInfo.instance.pointInfo.emailSysPointNum > 0)
				{
					Cyrador.Game.HallInfo.instance.pointInfo.emailSysPointNum--;
				}
			}
			else if (selectItem.fpEmail.state != "0" && Cyrador.Game.HallInfo.instance.pointInfo.emailFriPointNum > 0)
			{
				Cyrador.Game.HallInfo.instance.pointInfo.emailFriPointNum--;
			}
			Cyrador.Game.HallInfo.instance.pointInfo.emailAllPointNum = Cyrador.Game.HallInfo.instance.pointInfo.emailSysPointNum + Cyrador.Game.HallInfo.instance.pointInfo.emailFriPointNum;
		}, BGHttpRequest.RequestType.TEXT, url, false, false);
	}

	/// <summary>
	/// Destroys the loading object and cancels the request named by handlerid, resetting both so a
	/// second call does nothing. Callbacks call this too, and at that point handlerid still names
	/// the request that just finished.
	/// </summary>
	public void deletLoading()
	{
		if (this.load != null)
		{
			UnityEngine.Object.DestroyImmediate(this.load);
			this.load = null;
		}
		if (this.handlerid > 0)
		{
			BGHttpRequest.cancelRequest(this.handlerid);
			this.handlerid = 0;
		}
	}

	/// <summary>
	/// Turns the EventTriggerListener and Button on or off if present. It then sets full alpha and
	/// white text when lit, or alpha 0.5 and gray (0.8, 0.8, 0.8) text when dimmed. The button must
	/// have a CanvasGroup and a child named "Text", or the GetComponent calls return null and this
	/// throws.
	/// </summary>
	public void changeButtState(Transform Butt, bool islight)
	{
		if (Butt.GetComponent<EventTriggerListener>())
		{
			Butt.GetComponent<EventTriggerListener>().enabled = islight;
		}
		if (Butt.GetComponent<Button>())
		{
			Butt.GetComponent<Button>().enabled = islight;
		}
		if (islight)
		{
			Butt.GetComponent<CanvasGroup>().alpha = 1f;
			Butt.FindChild("Text").GetComponent<Text>().color = Color.white;
		}
		else
		{
			Butt.GetComponent<CanvasGroup>().alpha = 0.5f;
			Butt.FindChild("Text").GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.8f);
		}
	}

	/// <summary>
	/// Returns true at the first mail whose golds string is not "0". Stones and props are ignored,
	/// and an empty list gives false.
	/// </summary>
	private bool ishaveGolds()
	{
		int count = FPanelData.EmailList.Count;
		bool result = false;
		for (int i = 0; i < count; i++)
		{
			FPEmail email = (FPEmail)FPanelData.EmailList[i];
			if (email.golds != "0")
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// isEmail chooses the "noEmailtip" text at (190, -36) for an empty read tab, or the
	/// "noFriendTip" text at (-33, -36) for the write tab. When isshow is false, the tip is only
	/// hidden.
	/// </summary>
	public void setNoEmailUI(bool isshow, bool isEmail = false)
	{
		if (isshow)
		{
			this.noEmailTip.SetActive(true);
			if (isEmail)
			{
				this.noEmailTip.transform.FindChild("Text").GetComponent<Text>().text = Localization.instance.Get("noEmailtip");
				this.noEmailTip.transform.localPosition = new Vector3(190f, -36f, 0f);
			}
			else
			{
				this.noEmailTip.transform.FindChild("Text").GetComponent<Text>().text = Localization.instance.Get("noFriendTip");
				this.noEmailTip.transform.localPosition = new Vector3(-33f, -36f, 0f);
			}
		}
		else
		{
			this.noEmailTip.SetActive(false);
		}
	}
}
