/*
 * Closes a panel when its button is pressed. On iPad or PC the target is destroyed at once. On
 * iPhone the ancestor four levels up gets a slide tween, and the target is destroyed half a second
 * after the tween reports it has finished.
 */
using UnityEngine;

public class FPanelCloseDriver : MonoBehaviour {
	
	GameObject rootObj;
	/// <summary>
	/// The target.
	/// </summary>
	public GameObject target;

	void Awake ()
	{
	}

	void OnPress (bool press)
	{
			if (press) {
					if (Base.IOS_IPHONE) {
							rootObj = this.transform.parent.parent.parent.parent.gameObject;
							TweenPosition tpos = rootObj.AddComponent<TweenPosition> ();
							if (tpos != null) {
									tpos.enabled = true;
									tpos.method = UITweener.Method.EaseInOut;
									tpos.style = UITweener.Style.Once;
									tpos.delay = 0.25f;
									tpos.duration = 0.5f;
									// Slides from one screen width left of centre to x = 0,
									// keeping the current y and z.
									tpos.from = new Vector3 (-FPanelHelper.scrW (), rootObj.transform.localPosition.y, rootObj.transform.localPosition.z);
									tpos.to = new Vector3 (0, rootObj.transform.localPosition.y, rootObj.transform.localPosition.z);
									tpos.eventReceiver = gameObject;
									tpos.callWhenFinished = "tweenPosEnd";
							}
					} else if (Base.IOS_IPAD || Base.PC) {
				DestroyImmediate(target);
					}
			}
	}
	
	private void tweenPosEnd()
	{
		if(target != null)
		{
			if (Base.IOS_IPHONE && rootObj != null) {
					TweenPosition[] tpos = rootObj.GetComponents<TweenPosition> ();
					// Each press adds a new TweenPosition, so this strips the first one or two
					// before the target goes.
					Destroy (tpos [0]);
					if (tpos.Length > 1) {
							Destroy (tpos [1]);
					}
			}
			Destroy (target, 0.5f);
		}
	}
}
