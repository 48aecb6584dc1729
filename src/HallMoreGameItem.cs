/*
 * A button in the more-games list: it scales slightly when pressed, and a click opens url and
 * closes HallMoreGamePanel.
 */
using UnityEngine;

public class HallMoreGameItem : MonoBehaviour {

	[HideInInspector]//隐藏引用
	public UnityEngine.UI.Button butt;
	[HideInInspector]
	public string url = string.Empty;
	
	
	void Start () {
		
		FPanelHelper.ButtEnlargeAnim(butt.gameObject,new Vector3(0.95f,0.95f,0.95f),0.07f);
		
		butt.onClick.AddListener(()=>
		                         {
			buttClick();
		} );
		
		
	}

	void buttClick()
	{
		// With an empty url, a click does nothing and the panel stays open.
		if(!string.IsNullOrEmpty(url))
		{
			Debug.LogError("url----"+url);
			BGTools.OpenURL(url);
			HallMoreGamePanel.intance.closeClick(null);
		}
	}
	

}
