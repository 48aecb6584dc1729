/*
 * Wires the hall menu buttons to one click handler that opens the matching panel. Start gives
 * several buttons the press-scale animation and subscribes listener on eight of them; OnDestroy
 * removes the same eight subscriptions. listener chooses by the clicked object's name: prop, set
 * and shop panels are scene objects that are activated, while the email, activity, friend and rank
 * panels are instantiated from Resources under the object named Canvas. Both shop cases reuse the
 * same shop panel and select a tab through its HallShopManger.
 */
using UnityEngine;
public class HallButtEvent : MonoBehaviour {

	public EventTriggerListener ShopButt;
	public EventTriggerListener buyStoneButt;
	public EventTriggerListener propButt;
	public EventTriggerListener emailButt;
	public EventTriggerListener activeButt;
	public EventTriggerListener friendButt;
	public EventTriggerListener setButt;
	public EventTriggerListener helpButt;
	public EventTriggerListener signButt;
	public EventTriggerListener topButt;
	public GameObject setPanel;
	public GameObject activePanel;
	public GameObject friendPanel;
	public GameObject emailPanel;
	public GameObject PropPanel;
	public GameObject shopPanel;
	/// <summary>
	/// Set in Awake, so it points at the last HallButtEvent to wake.
	/// </summary>
	public static HallButtEvent intance = null;
	void Awake(){
		intance = this;
	}
	void Start () 
	{
		// propButt, signButt and helpButt get no press animation here.
		FPanelHelper.ButtEnlargeAnim (ShopButt.gameObject, new Vector3 (0.95f, 0.95f, 0.95f), 0.07f);
		FPanelHelper.ButtEnlargeAnim (buyStoneButt.gameObject, new Vector3 (0.95f, 0.95f, 0.95f), 0.07f);
		FPanelHelper.ButtEnlargeAnim (friendButt.gameObject, new Vector3 (0.95f, 0.95f, 0.95f), 0.07f);
		FPanelHelper.ButtEnlargeAnim (activeButt.gameObject, new Vector3 (0.95f, 0.95f, 0.95f), 0.07f);
		FPanelHelper.ButtEnlargeAnim (setButt.gameObject, new Vector3 (0.95f, 0.95f, 0.95f), 0.07f);
		FPanelHelper.ButtEnlargeAnim (emailButt.gameObject, new Vector3 (0.95f, 0.95f, 0.95f), 0.07f);
		FPanelHelper.ButtEnlargeAnim (topButt.gameObject, new Vector3 (0.95f, 0.95f, 0.95f), 0.07f);
		
		// Moves the sign button to (-170, -55) when the player's show_agent is 0.
		if(Cyrador.Game.HallInfo.instance.player.show_agent == 0 && Cyrador.Game.HallInfo.instance.player.show_agent == 0)
		{
			signButt.GetComponent<RectTransform>().anchoredPosition = new Vector2(-170, -55);
		}
		
		// All these buttons share one handler, which tells them apart by GameObject name.
		ShopButt.onClick += listener;
		buyStoneButt.onClick += listener;
		propButt.onClick += listener;
		emailButt.onClick += listener;
		activeButt.onClick += listener;
		friendButt.onClick += listener;
		setButt.onClick += listener;
		topButt.onClick += listener;
	}
	/// <summary>
	/// Removes exactly the eight subscriptions made in Start, so the buttons keep no handler on
	/// this destroyed object.
	/// </summary>
	void OnDestroy(){
		ShopButt.onClick -= listener;
		buyStoneButt.onClick -= listener;
		propButt.onClick -= listener;
		emailButt.onClick -= listener;
		activeButt.onClick -= listener;
		friendButt.onClick -= listener;
		setButt.onClick -= listener;
		topButt.onClick -= listener;
	}
	public void listener(GameObject obj){	
		// Every name except shopButton plays the tap sound here.
		if(!obj.name.Equals("shopButton")){
			SoundsManager.Tap();
		}
		// Matching is on the clicked GameObject's name, so a renamed button falls through with no
		// effect.
		switch(obj.name){
			case "propButt":
				PropPanel.SetActive(true);
				GameObject p = PropPanel;
				FPanelHelper.SetScreenSize(p);
				FPanelHelper.OpenPanelAnim(p);
				break;
			case "emailButt":
				// Each click instantiates a new copy of the panel rather than reusing one.
				GameObject e = FPanelHelper.CloneObj(GameObject.Find("Canvas").transform ,"HallEmailPanel");
				FPanelHelper.SetScreenSize(e);
				FPEmailManager p1 =  e.GetComponent<FPEmailManager>();
				FPanelHelper.OpenPanelAnim(e);
				break;
			case "activeButt":				
				GameObject a = FPanelHelper.CloneObj(GameObject.Find("Canvas").transform ,"HallNewActivePanel");
				FPanelHelper.SetScreenSize(a);
				FPanelHelper.OpenPanelAnim(a);
				break;
			case "buyChipButt":
				shopPanel.SetActive(true);
				GameObject obj_2 = shopPanel;
				// The shared shop panel is reset to the centre, because both shop cases reuse it.
				obj_2.transform.localPosition = Vector3.zero;
				FPanelHelper.SetScreenSize(obj_2);
				FPanelHelper.OpenPanelAnim(obj_2);
				obj_2.GetComponent<HallShopManger>().showPanel(true);
				UUIEventListener butt_2 = obj_2.GetComponent<HallShopManger>().buyChipButt;
				// Calls the shop's own listener with its buy-chip button to select that tab as if
				// it had been clicked.
				obj_2.GetComponent<HallShopManger>().listener(butt_2.gameObject);
				// Moving it to the last sibling draws it above the other panels under the same
				// parent.
				obj_2.transform.SetAsLastSibling();
				break;
			case "buystoneButt":
				shopPanel.SetActive(true);
				GameObject obj_3 = shopPanel;
				obj_3.transform.localPosition = Vector3.zero;
				FPanelHelper.SetScreenSize(obj_3);
				FPanelHelper.OpenPanelAnim(obj_3);
				obj_3.GetComponent<HallShopManger>().showPanel(true);
				UUIEventListener butt_3 = obj_3.GetComponent<HallShopManger>().buyStoneButt;
				// Same steps as buyChipButt, but the stone tab is selected.
				obj_3.GetComponent<HallShopManger>().listener(butt_3.gameObject);
				obj_3.transform.SetAsLastSibling();
				break;
			case "friendButt":
				GameObject obj_1 = FPanelHelper.CloneObj(GameObject.Find("Canvas").transform ,"HallfriendPanel");
				FPanelHelper.SetScreenSize(obj_1);
				FPanelHelper.OpenPanelAnim(obj_1);
				break;
			case "topButt":
				GameObject obj_4 = FPanelHelper.CloneObj(GameObject.Find("Canvas").transform ,"gradeRankPanel");
				FPanelHelper.SetScreenSize(obj_4);
				FPanelHelper.OpenPanelAnim(obj_4);
				break;
			case "setButt":
				// Unlike the other panels, the set panel is not resized to the screen before it
				// opens.
				setPanel.SetActive(true);
				FPanelHelper.OpenPanelAnim(setPanel);
				break;
			// Help and sign names match a case but do nothing.
			case "hallHelpButt":
				break;
			case "hallSignButt":
				break;
			
		}
	}
	
	void CloseMenuPanel(GameObject obj){
	}
}
