/*
 * Opens the friends panel when pressed down by instantiating a platform-specific prefab under the
 * object named Panel.
 */
using UnityEngine;
using Cyrador.Game;

public class HallsFriendDr : MonoBehaviour {
	
	void OnPress(bool bol) {
		if(bol) {
			
			GameObject gridinit = null;
			
			// iPhone loads the iOS prefab and offsets it horizontally by FPanelHelper.scrW(),
			// while iPad and PC load the other prefab at the origin.
			if(Base.IOS_IPHONE) {
				
				gridinit = Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Friends/FPanel-Friends")) as GameObject;
				gridinit.transform.parent = GameObject.Find("Panel").transform;
				gridinit.transform.localPosition = new Vector3(FPanelHelper.scrW(),0,-200);
				
			}else if(Base.IOS_IPAD || Base.PC) {
				
				gridinit = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Friends/FPanel-Friends")) as GameObject;
				gridinit.transform.parent = GameObject.Find("Panel").transform;
				gridinit.transform.localPosition = new Vector3(0,0,-200);
			}
			
			gridinit.transform.localScale = new Vector3(1,1,1);
		}
	}
}
