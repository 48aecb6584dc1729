/*
 * One script sits on several hall buttons, and the buttons field picks what OnClick does. Opening
 * queues the lotto data fetch, a list refresh and the options panel show through FrameDelayCall,
 * then activates both prefabs after a near-zero wait. Returning queues the options hide, disables
 * the hall's BoxCollider and deactivates both prefabs after one second. The two free-gems cases
 * show or hide the free-gems panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hall_openTopLotto : MonoBehaviour {
	public enum ButtonController
	{
		OpenedButton,
		retunTopLotto,
		Hall_freeGems_button,
		Hall_freeGems_Button,
	};
	
	public ButtonController buttons;
	
	public GameObject Hall_TopLottoPrefab;

	public GameObject Hall_FreeGemsPrefab;

	public GameObject Hall;

	public static Hall_openTopLotto intance = null;

	private void Start () {
	
	}

	private void Update (){
		
	}
	
	private void Awake()
	{
		intance = this;
	}
	
	public void OnClick(){
		switch (buttons)
		{ 
		case ButtonController.OpenedButton:
			// Lotto data is fetched after 30 frames (its reply refreshes the list), the list
			// refreshed after 1 frame and the options shown after 6 frames.
			FrameDelayCall.Add(new FrameDelayCall.DelayCall (Hall_TopLottoValue.intance.getListData),30,this);
			FrameDelayCall.Add(new FrameDelayCall.DelayCall (Hall_ToplottoItemRefesh.intance.refreshList),1,this);
			
			// Even a 0.0001 second wait puts the activation at least one frame after the click.
			StartCoroutine (HidePrefab(Hall_TopLottoPrefab,Hall_FreeGemsPrefab,true,true, 0.0001f));
			
			FrameDelayCall.Add(new FrameDelayCall.DelayCall (Hall.GetComponent<BJGameOptionsController>().show),6,this);			
			break;
		case ButtonController.retunTopLotto:
			
			FrameDelayCall.Add(new FrameDelayCall.DelayCall (Hall.GetComponent<BJGameOptionsController>().hide),6,this);
			// Deactivation waits a full second, well after the hide queued six frames from now.
			StartCoroutine (HidePrefab(Hall_TopLottoPrefab,Hall_FreeGemsPrefab,false,false, 1.0f));
			Hall.GetComponent<BoxCollider>().enabled=false;
			break;
				
		case ButtonController.Hall_freeGems_button:
			Hall_FreeGemsPrefab.SetActive(true);
			FrameDelayCall.Add(new FrameDelayCall.DelayCall (Hall_FreeGemsPrefab.GetComponent<BJGameOptionsController>().show),6,this);
			break;
		case ButtonController.Hall_freeGems_Button:
			Hall_TopLottoPrefab.SetActive(true);
			FrameDelayCall.Add(new FrameDelayCall.DelayCall (Hall_FreeGemsPrefab.GetComponent<BJGameOptionsController>().hide),6,this);
			break;
		}
	}

	/// <summary>
	/// After times seconds, sets obj active to bol and obj1 active to bol1.
	/// </summary>
	private IEnumerator HidePrefab(GameObject obj, GameObject obj1, bool bol, bool bol1, float times)
	{
		yield return new WaitForSeconds (times);
		obj.SetActive (bol);
		obj1.SetActive (bol1);
	}
}
