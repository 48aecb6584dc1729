/*
 * Builds modal dialogs and loading panels from Resources prefabs and parents them under the scene
 * UI. Both dialog builders find the root canvas and instantiate FP_AlertDialog. They wire the
 * buttons so that a click plays the tap sound and destroys the dialog, and they fill the heading
 * and body by style. The message form of showloading also arms TimeOutShowDialog, which later
 * replaces a loading panel that still exists with a warning dialog. The static counters make the
 * generated object names unique.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPAlertDialog : MonoBehaviour {
	/// <summary>
	/// Shared counter that gives unique names in showDialog, showDialog_1, showloading and
	/// showloading2.
	/// </summary>
	public static int id = 0;
	/// <summary>
	/// Second counter, used only by the two panels named layoutLoadPrefab_, so those names follow
	/// their own sequence apart from id.
	/// </summary>
	private static int loadid;
	public enum AlertStyle{
		Warnning,Message
	}
	/// <summary>
	/// Returns null and creates nothing when the scene has neither a Canvas nor an SCGUI object;
	/// otherwise it returns the live panel, which either button destroys.
	/// </summary>
	public static GameObject showDialog (GameObject target,EventTriggerListener.VoidDelegate sureFunction, AlertStyle alertStyle,string msg,bool isSingle=false)
	{
		id++;
		Transform canvasRoot = null;
		if (GameObject.Find ("Canvas") != null) {
			canvasRoot = GameObject.Find("Canvas").transform;
		}
		// This check runs after the Canvas check, so SCGUI wins when both exist.
		if (GameObject.Find("SCGUI") != null)	{
			canvasRoot = GameObject.Find ("SCGUI").transform;
		}
		if (canvasRoot == null)	{
			return null;
		}
		GameObject AlertPanel = Instantiate (Resources.Load("FP_AlertDialog")) as GameObject;
		AlertPanel.transform.SetParent(canvasRoot);
		// The child lookups below go through this name, so it must be set before them; the id
		// suffix keeps two open dialogs apart.
		AlertPanel.transform.name = "FP_AlertDialog_" +id;
		AlertPanel.transform.localPosition =new Vector3(0,0,-2f);
		AlertPanel.transform.localScale = Vector3.one;
		AlertPanel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		EventTriggerListener cancleButton = BGTools.FindChild(AlertPanel.name,"cancleButton").GetComponent<EventTriggerListener>();
		EventTriggerListener sureButton = BGTools.FindChild(AlertPanel.name,"sureButton").GetComponent<EventTriggerListener>();
		Text title = BGTools.FindChild(AlertPanel.name,"title").GetComponent<Text>();
		Text head = BGTools.FindChild(AlertPanel.name,"head").GetComponent<Text>();

		cancleButton.onClick +=  delegate(GameObject go) {
			SoundsManager.Tap();
			DestroyImmediate(AlertPanel);
			AlertPanel = null;
		};
		
		// The caller's handler is subscribed before the closing delegate, and a multicast delegate
		// runs in subscription order, so sureFunction runs while the panel still exists.
		if (sureFunction != null) {
			sureButton.onClick += sureFunction;
		}
		sureButton.onClick +=  delegate(GameObject go) {
			SoundsManager.Tap();
			DestroyImmediate(AlertPanel);
			AlertPanel = null;
		};;
		if (isSingle) {
            cancleButton.gameObject.SetActive(false);
			// With isSingle the cancel button is hidden and the sure button moves to x = 0,
			// keeping its y and z.
			Vector3 p =  sureButton.transform.localPosition;
			sureButton.transform.localPosition = new Vector3(0,p.y,p.z);

		}
		// Warnning puts the localized alert heading above msg, and Message leaves the heading
		// empty; both styles show msg as the body, whose width is then fixed at 505 with its
		// height kept.
		switch (alertStyle) {
		case AlertStyle.Warnning:
			head.text = LangPack.getLang ("alert", string.Empty);
			title.text = msg;
			break;
		case AlertStyle.Message:
			head.text = string.Empty;
			title.text = msg;
			break;
		default:
			break;
		}

		
        RectTransform rectrans = title.GetComponent<RectTransform>();
        rectrans.sizeDelta = new Vector2(505,rectrans.sizeDelta.y);
		return AlertPanel;
	}
	
	/// <summary>
	/// Same layout as showDialog, with an optional cancel handler that runs before the dialog is
	/// destroyed, no single-button mode, and names of the form dialogObj_N.
	/// </summary>
	public static GameObject showDialog_1 (GameObject target,EventTriggerListener.VoidDelegate sureFunction,EventTriggerListener.VoidDelegate cancleFunction, AlertStyle alertStyle,string msg)
	{
		id++;
		Transform canvasRoot = null;
		if (GameObject.Find ("Canvas") != null) {
			canvasRoot = GameObject.Find("Canvas").transform;
		}
        if (GameObject.Find("SCGUI") != null)	{
			canvasRoot = GameObject.Find ("SCGUI").transform;
		}
		if (canvasRoot == null)	{
			return null;
		}
		GameObject dialogObj = Instantiate (Resources.Load("FP_AlertDialog")) as GameObject;
		dialogObj.transform.SetParent(canvasRoot);
		dialogObj.transform.name = "dialogObj_" + id;
		dialogObj.transform.localPosition =new Vector3(0,0,-2f);
		dialogObj.transform.localScale = Vector3.one;
		dialogObj.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		EventTriggerListener cancleButton = BGTools.FindChild(dialogObj.name,"cancleButton").GetComponent<EventTriggerListener>();
		EventTriggerListener sureButton = BGTools.FindChild(dialogObj.name,"sureButton").GetComponent<EventTriggerListener>();
		Text title = BGTools.FindChild(dialogObj.name,"title").GetComponent<Text>();
		Text head = BGTools.FindChild(dialogObj.name,"head").GetComponent<Text>();
		
		if (cancleFunction != null) {
			cancleButton.onClick += cancleFunction;
		}
		cancleButton.onClick +=  delegate(GameObject go) {
			SoundsManager.Tap();
			if(dialogObj != null)
			{
				DestroyImmediate(dialogObj);
				dialogObj = null;
			}
		};
		
		if (sureFunction != null) {
			sureButton.onClick += sureFunction;
		}
		sureButton.onClick +=  delegate(GameObject go) {
			SoundsManager.Tap();
			if(dialogObj != null)
			{
				DestroyImmediate(dialogObj);
				dialogObj = null;
			}
		};

		switch (alertStyle) {
		case AlertStyle.Warnning:
			head.text = LangPack.getLang ("alert", string.Empty);
			title.text = msg;
			break;
		case AlertStyle.Message:
			head.text = string.Empty;
			title.text = msg;
			break;
		default:
			break;
		}
		
		
		RectTransform rectrans = title.GetComponent<RectTransform>();
		rectrans.sizeDelta = new Vector2(505,rectrans.sizeDelta.y);
		return dialogObj;
	}

    /// <summary>
    /// With islayout the panel takes size; otherwise it takes the root dimensions when
    /// UGUI_RootHelper.intance exists and keeps its prefab size when it does not. A handerid above
    /// 0 names the request that the timeout will cancel.
    /// </summary>
    public static GameObject showloading(Transform parent, Vector2 size, EventTriggerListener.VoidDelegate sureFunction, string msg, bool islayout = false,int handerid=0,bool isSingle = false)
	{
		id++;
		GameObject loadObj = Instantiate (Resources.Load("loadPanel")) as GameObject;
		loadObj.transform.SetParent(parent);
		loadObj.transform.localPosition = Vector3.zero;
		loadObj.transform.localScale = Vector3.one;
		loadObj.transform.name = "loadPanel___"+id;
		RectTransform recttransform =  loadObj.GetComponent<RectTransform>();
		if(islayout) {
			recttransform.sizeDelta = size;
		} else {
			if(UGUI_RootHelper.intance)	{
				float height  = UGUI_RootHelper.intance.mRootWidth;
				float width  = UGUI_RootHelper.intance.mRootHight;
				// x takes mRootWidth and y takes mRootHight, so a 1280 by 720 root gives a
				// sizeDelta of (1280, 720).
				recttransform.sizeDelta = new Vector2(height,width);
			}
		}
        TimeOutShowDialog(loadObj,handerid,sureFunction, AlertStyle.Warnning, msg, isSingle);
		return loadObj;
	}
	
	
	/// <summary>
	/// Sized the same way as showloading, but no timeout is armed, so the panel stays until the
	/// caller destroys it.
	/// </summary>
	public static GameObject showloading2(Transform parent , Vector2 size, bool islayout = false)
	{
		id++;
		GameObject loadObj = Instantiate (Resources.Load("loadPanel")) as GameObject;
		loadObj.transform.SetParent(parent);
		loadObj.transform.localPosition = Vector3.zero;
		loadObj.transform.localScale = Vector3.one;
		loadObj.transform.name = "loadPanel2___"+id;
		RectTransform recttransform =  loadObj.GetComponent<RectTransform>();
		if(islayout) {
			recttransform.sizeDelta = size;
		} else {
			if(UGUI_RootHelper.intance)	{
				float height  = UGUI_RootHelper.intance.mRootWidth;
				float width  = UGUI_RootHelper.intance.mRootHight;
				recttransform.sizeDelta = new Vector2(height,width);
			}
		}
		return loadObj;
	}
	
	public static GameObject showloading(Transform parent, Vector3 pos)
	{
		loadid++;
		GameObject loadObj = Instantiate(Resources.Load("layoutLoadPrefab")) as GameObject;
		loadObj.transform.SetParent(parent);
		loadObj.transform.localPosition = pos;
		loadObj.transform.localScale = Vector3.one;
		loadObj.transform.name = "layoutLoadPrefab_"+loadid;
		RectTransform recttransform =  loadObj.GetComponent<RectTransform>();
		recttransform.sizeDelta = Vector3.zero;
		return loadObj;
	}

	
	/// <summary>
	/// Schedules a call through FrameDelayCall.AddTime with the delay argument 5. If the loading
	/// panel still exists when the call fires, the panel is destroyed, a positive handerid is
	/// cancelled, and a dialog with the given handler and text takes its place. A caller stops the
	/// dialog by destroying the panel before then.
	/// </summary>
	public static void TimeOutShowDialog(GameObject load,int handerid,EventTriggerListener.VoidDelegate sureFunction, AlertStyle alertStyle,string msg,bool isSingle)
	{

		FrameDelayCall.AddTime(new FrameDelayCall.DelayCall(delegate {
			if(load!=null)	{
				Destroy(load);
				if(handerid>0){
					BGHttpRequest.cancelRequest(handerid);
				}
				FPAlertDialog.showDialog(load,sureFunction, alertStyle,msg,isSingle);
			}
		}) , 5,null,false,false);
	}
	
	/// <summary>
	/// UGUI_RootHelper.intance must exist here, because the root dimensions are read from it
	/// directly. The name shares the layoutLoadPrefab_ prefix and the loadid sequence with the
	/// layout panel.
	/// </summary>
	public static GameObject showloadResorce(Transform parent)
	{
		loadid++;
		GameObject loadObj = Instantiate (Resources.Load("loadResourcesPanel")) as GameObject;
		loadObj.transform.SetParent(parent);
		loadObj.transform.localPosition = Vector3.zero;
		loadObj.transform.localScale = Vector3.one;
		loadObj.transform.name = "layoutLoadPrefab_"+loadid;
		RectTransform recttransform =  loadObj.GetComponent<RectTransform>();
		float height  = UGUI_RootHelper.intance.mRootWidth;
		float width  = UGUI_RootHelper.intance.mRootHight;
		recttransform.sizeDelta = new Vector2(height,width);
		return loadObj;
	}
}
