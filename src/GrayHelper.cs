/*
 * A full-screen overlay scaled to the screen size in pixels. Clicks on its click area go to
 * subscribers, or the overlay destroys itself if there are none.
 */
using UnityEngine;

public class GrayHelper : MonoBehaviour {
	
	public GameObject blockarea;
	public GameObject clickarea;
	public event OnClickHelperHandler clickListener;
	
	void Awake () {
		clickarea.GetComponent<UIButtonHelper>().clickListener += clickcall;
		gameObject.transform.localScale = new Vector3(Screen.width,Screen.height,1);
	}
	
	private void clickcall()
	{
		if(clickListener != null)
			clickListener();
		else
			Destroy(gameObject);
	}
	
	public void SetMargins(int left, int top, int right, int bottom)
	{
		gameObject.transform.localScale = new Vector3(Screen.width,Screen.height,1);
		clickarea.GetComponent<BoxCollider>().size = new Vector3(1,1,1);
		// Collider sizes are fractions of the screen. For example, with a width of 1000, left at
		// 100 and right at 300, the size is 600/1000 = 0.6 and the centre x is (50-150)/1000 =
		// -0.1.
		Vector3 pos = new Vector3((Screen.width-left-right)*1.0f/Screen.width ,(Screen.height-top-bottom)*1.0f/Screen.height,1);
		blockarea.GetComponent<BoxCollider>().size = pos ;
		Vector3 pos2 = new Vector3((left /2- right/2)*1.0f/Screen.width,(bottom/2 - top/2)*1.0f/Screen.height,-2);
		blockarea.transform.localPosition = pos2;
	}
	
	void Start () {
	}
	
	void Update () {
	
	}
}
