/*
 * Opens the mail panel in inbox mode when this object is pressed down.
 */
using UnityEngine;
using elvevex.mobile.uiframework;
using DG.Tweening;
using UnityEngine.UI;
using Cyrador.Game;
public class HallsEmailDr : MonoBehaviour {
    public HallsEmailDr() {

    }
    void OnPress(bool bol) {
        if (bol) {
            startEmail();
        }
    }
    /// <summary>
    /// iPhone uses the IOS prefab placed at x = FPanelHelper.scrW(), while iPad and PC use the
    /// standard prefab at the origin. Both are parented under the object named Panel at z -200.
    /// </summary>
    public static void startEmail() {
			GameObject entity=null;
		if (Base.IOS_IPHONE) {
			entity = Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Email/FPanel-Email")) as GameObject;
			entity.transform.parent=GameObject.Find("Panel").transform;
			entity.transform.localPosition=new Vector3(FPanelHelper.scrW(),0,-200);
		}else if (Base.IOS_IPAD||Base.PC) {
			entity = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Email/FPanel-Email")) as GameObject;
			entity.transform.parent = GameObject.Find("Panel").transform;
			entity.transform.localPosition = new Vector3(0, 0, -200);
		}

        entity.transform.localScale = new Vector3(1, 1, 1);
        
        FPEmailStartDr fPEmailDr = entity.GetComponent<FPEmailStartDr>();
        fPEmailDr.fpanelType = FPEmailStartDr.FPanelType.Inbox;
    }
}
