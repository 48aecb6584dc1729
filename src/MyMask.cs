/*
 * Extends the UI Mask so that on Start it logs the mask's rectangle in canvas-local space, scaled
 * against a 1136x640 reference layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyMask : Mask {

	protected  override void Start(){
		base.Start ();




		int width = Screen.width;
		int height = Screen.height;

		int w = 1136;
		int h = 640;

		float scalingFactor = 1.0f;
		float pageScalingFactor = (float)w/(float)h;

		float currentScalingFactor = (float)width/(float)height;

		// The factor only grows on screens narrower than the reference: 1.775 against 1024x768's
		// 1.333 gives about 1.33, while wider screens keep 1.0.
		if (pageScalingFactor > currentScalingFactor) {
			scalingFactor = pageScalingFactor / currentScalingFactor;
		}

		Canvas c = GameObject.Find ("Canvas").GetComponent<Canvas> ();
		Camera cama = GameObject.Find ("UICamera").GetComponent<Camera> ();
		Vector2 v;
		// The conversion uses the Canvas object's own Camera component, and v is the mask's pivot
		// in canvas space.
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(c.transform as RectTransform,this.transform.position,c.GetComponent<Camera>(),out v))
		{
			RectTransform t = this.transform as RectTransform;

			float xMin = t.rect.x + v.x;
			float yMin = t.rect.y + v.y;

			float xMax = xMin + t.rect.width;
			float yMax = yMin + t.rect.height;

			Debug.LogError("pos_____"+v+"/"+xMin/100/scalingFactor+"/"+yMin/100/scalingFactor+"/"+xMax/100/scalingFactor+"/"+yMax/100/scalingFactor);
		}
	}


}
