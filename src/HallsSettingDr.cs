/*
 * On release of a press, loads the settings panel prefab from Resources and parents it under the
 * GameObject named Panel. It scales the panel by the device flags on Base and places it at z -200.
 */
using UnityEngine;

public class HallsSettingDr : MonoBehaviour {

	void OnPress(bool pressed){
		// Press-down is ignored, so the panel opens on release. Every release creates another
		// instance.
		if(pressed){
			return;
		}
		GameObject setObj = null;
		setObj = Instantiate(Resources.Load("Profabs/FunctionPanel/SettingPanel/FPanel-setting")) as GameObject;
		
		setObj.transform.parent = GameObject.Find("Panel").transform;

		if(Base.IOS_IPHONE){
			setObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		}else if(Base.IOS_IPAD || Base.PC){
			setObj.transform.localScale = new Vector3(1, 1, 1);
		}
		//设置面板的位置
		setObj.transform.localPosition = new Vector3(0, 0, -200);
		
	}
}
