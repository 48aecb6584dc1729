/*
 * Builds the friend picker for writing an in-game letter: ten frames after Start it clones one
 * item per entry of FPanelData.MyCardFriends into grid, retrying every 200 frames with a loading
 * spinner shown while that list is still null. Each item's button goes to SelectFritendButt, which
 * keeps one highlighted entry and shows its name; once the list is built, the grid's first child
 * is selected automatically. The send button starts disabled and is enabled by the first
 * selection. A click calls sendEmailUrl with the selected item's _fPEmail only while
 * FPEmailManager is in WriteEmailType mode. Every path that replaces or clears the spinner goes
 * through deletLoading.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.UI;

public class HallWriteEmailToFriend : MonoBehaviour
{
	public Text tip;
	/// <summary>
	/// Set in Awake, so it always points at the most recently awakened instance.
	/// </summary>
	public static HallWriteEmailToFriend intance = null;
	
	public Text sendPlayerName;
	public UUIEventListener addFriendButt;
	public Transform grid;//好友列表存放的位置
	public EventTriggerListener sendButt;//发送按钮
	
	public string selectFriUid = string.Empty;//聊天列表传过来的默认对象
	
	private HallEmailFriendItem selectfriendItem = null;//选中的条目对象
	private GameObject load = null;
	
	private int handlerid = 0;
	/// <summary>
	/// Holds the items cloned by the latest build and is cleared at the start of each build.
	/// </summary>
	private List<GameObject> friObjlist = new List<GameObject>();
	
	private void Awake()
	{
		intance = this;
	}

	private void Start()
	{
		// Send stays disabled until SelectFritendButt enables it, so nothing can be sent before a
		// friend is chosen.
		FPEmailManager.intance.changeButtState(sendButt.transform, false);
		sendButt.onClick += sendEmailClick;
		addFriendButt.onClick += addFriendClick;
		
		FrameDelayCall.Add(() =>
		{//因好友列表清求比较慢所以需要延迟加载
			CloneEmailFriendObj();
		}, 10);
	}
	
	
	private void CloneEmailFriendObj()
	{
		deletLoading();//先删除这之前的loading,防止重复多个loading
		
		string loadingStr = Localization.instance.Get("NetworkAnomaly1");
		// The spinner is shown before the null check, so it stays up while the list is being
		// polled; each retry first removes the previous one.
		load = FPAlertDialog.showloading(transform.parent, new Vector2(370f, 450f), null, loadingStr, true, handlerid);
		
		//请求数据
		if(FPanelData.MyCardFriends == null)
		{
			FrameDelayCall.Add(() =>
			{//因好友列表清求比较慢所以需要延迟加载
				CloneEmailFriendObj();
			}, 200);
			return;
		}
		
		addFriendButt.gameObject.SetActive(false);
		
		deletLoading();
		
		int count = FPanelData.MyCardFriends.Count;
		if(count > 0)
		{
			tip.text = Localization.instance.Get("write_tip");
			FPEmailManager.intance.setNoEmailUI(false, false);
		}
		else
		{
			FPEmailManager.intance.setNoEmailUI(true, false);
			tip.text = string.Empty;
		}
		
		friObjlist.Clear();
		for (int i = 0; i < count; i++)
		{
			if(FPanelData.MyCardFriends[i] == null)
			{
				continue;
			}
			
			FPCardFrInfo info = (FPCardFrInfo)FPanelData.MyCardFriends[i];
			GameObject obj = FPanelHelper.CloneObj(grid, "HallEmailFriendItem");
			
			//如果传过来的uid等于遍历出来的任何一个好友里面的uid就把它自己设为0级
			if(!string.IsNullOrEmpty(selectFriUid) && info.uid == selectFriUid)
			{
				obj.transform.SetSiblingIndex(0);
			}
			
			obj.GetComponent<HallEmailFriendItem>().cardFriends = info;
			// obj is declared inside the loop, so each lambda captures its own item and the click
			// selects that item.
			obj.GetComponent<HallEmailFriendItem>().buttClick.onClick.AddListener(()=>{
				SelectFritendButt(obj);
			});
			
			friObjlist.Add(obj);
		}
		
		this.grid.GetComponent<UpdateGrid_WidthOrHight>().refashGrid(0);
		if(grid.childCount > 0)
		{
			SelectFritendButt(grid.GetChild(0).gameObject);
		}
		else
		{
			// With no friend in the grid there is nothing to show, so the message panel is hidden.
			FPEmailManager.intance.showMsgPanel.SetActive(false);
		}
	}

	
	private void addFriendClick(GameObject obj)
	{
		SoundsManager.Tap();
	}
	
	private void sendEmailClick(GameObject go)
	{
		SoundsManager.Tap();
		if(FPEmailManager.intance.emailType == FPEmailManager.EmailType.WriteEmailType)
		{
			if(selectfriendItem)
			{
				//点击发送按钮发送站内信
				FPEmailManager.intance.sendEmailUrl(selectfriendItem._fPEmail);
			}
			else
			{
				string str = Localization.instance.Get("write_tip");
				FPAlertDialog.showDialog(this.gameObject, null, FPAlertDialog.AlertStyle.Warnning, str);
			}
		}
	}
	
	private void SelectFritendButt(GameObject obj)
	{
		SoundsManager.Tap();
		// Unhighlights the previous selection so only one item looks selected at a time.
		if (selectfriendItem != null)
		{
			selectfriendItem.selectItem.SetActive(false);
			selectfriendItem.bgImage.enabled = true;
		}
		
		FPEmailManager.intance.changeButtState(sendButt.transform, true);
		
		selectfriendItem = obj.GetComponent<HallEmailFriendItem>();
		selectfriendItem.selectItem.SetActive(true);
		selectfriendItem.bgImage.enabled = false;
		
		// The friend name is URL-escaped in the data and is unescaped for display.
		sendPlayerName.text = WWW.UnEscapeURL(selectfriendItem.cardFriends.name);
	}

	public void deletLoading()//及时删除转圈的loading
	{
		if (load != null)
		{
			DestroyImmediate(load);//立刻销毁会阻止后续对同一对象的销毁
			load = null;
		}
		
		if (handlerid > 0)
		{
			BGHttpRequest.cancelRequest(handlerid); //移除requesthandlerid
			handlerid = 0; 
		}
	}
}
