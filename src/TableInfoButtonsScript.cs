/*
 * A header button that, on release, passes its column index to
 * TabelInfoScript.TableInfoButtonClicked. Start finds that handler on HallManage for iPhone, or on
 * TableInfoListGameObject for iPad and PC.
 */
using UnityEngine;

public class TableInfoButtonsScript : MonoBehaviour {
	
	public delegate void Clicked(int index); 
	public Clicked clicked; 
	public int index;
	
	// Use this for initialization
	void Start () {
		if(Base.IOS_IPHONE)
			clicked = new Clicked(GameObject.Find("HallManage").GetComponent<TabelInfoScript>().TableInfoButtonClicked);
		else if(Base.IOS_IPAD||Base.PC)
			clicked = new Clicked(GameObject.Find("TableInfoListGameObject").GetComponent<TabelInfoScript>().TableInfoButtonClicked);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	void OnPress(bool pressed){ 
		if(pressed)
			return;
		clicked(index);
	}
}
