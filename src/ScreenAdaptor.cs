/*
 * Rescales the attached transform for the screen's aspect ratio in Start, and again on each
 * UICamera screen-resize event until destroyed. The design height is the scene UIRoot's
 * activeHeight and the design width is manualWidth. Only FIT_XY, KEEP_SCALE and SHRINK change the
 * scale; every other style leaves it as it is.
 */
using UnityEngine;

public class ScreenAdaptor : MonoBehaviour
{
	
	public enum ImageStyle
	{
		FIT_XY, //按照Y轴缩放至适应屏幕宽度，可能会导致左右填充或者裁剪
		FIT_VERTICAL,
		FIT_HHORIZENTAL,
		NORMAL, //单纯保证图片不变形
		KEEP_SCALE,//保持原有比例缩放
		SHRINK,//自适应且最大不超过原尺寸
	};
	
	public int manualWidth;
	public ImageStyle style;
	private bool orintationChanged;

	private Vector3 originScale = Vector3.one;
	
	void Start ()
	{
		UpdateSize ();
		UICamera.onScreenResize += OnScreenChanged;
	}

	private int manualHeight
	{
		get
		{
			// Looks up the scene's UIRoot on every read.
			return FindObjectOfType<UIRoot> ().activeHeight;
		}
	}
	
	//get the real scale where the whole will be seen to tween ui
	public void UpdateSize ()
	{
		originScale = transform.localScale;
		
		Vector3 scale = transform.localScale;
		switch (style) {
		case ImageStyle.FIT_XY:
			// The ratio of screen aspect to design aspect. With manualWidth 1280 and height 720, a
			// 2400x1080 screen gives 2400 / (1280 * 1.5) = 1.25, so x is stretched by 1.25. The
			// value is absolute, so repeated resizes do not compound.
			scale.x = (Screen.width) / ((float)manualWidth * ((float)Screen.height / manualHeight));
			transform.localScale = scale;
			break;
		case ImageStyle.KEEP_SCALE:
			scale.x = (Screen.width) / ((float)manualWidth * ((float)Screen.height / manualHeight));
			// Uses the same factor on every axis, giving uniform scaling.
			scale.y = scale.x;
			scale.z = scale.x;
			transform.localScale = new Vector3(scale.x, scale.y, scale.z);
			break;
		case ImageStyle.SHRINK:
			scale.x = (Screen.width) / ((float)manualWidth * ((float)Screen.height / manualHeight));
			// Clamped to 0..1 so it never enlarges. In the example above, 1.25 becomes 1; a
			// 1440x1080 screen gives 0.75.
			scale.x = Mathf.Clamp01(scale.x);
			scale.y = scale.x;
			scale.z = scale.x;
			transform.localScale = scale;
			break;
		case ImageStyle.FIT_HHORIZENTAL:
			break;
		case ImageStyle.FIT_VERTICAL:			
			break;
		case ImageStyle.NORMAL:			
			break;
		default:
			break;
		}
	}
	
	void OnScreenChanged ()
	{
		orintationChanged = true;
		UpdateSize ();
	}
	
	void OnDestroy ()
	{  
		// Unsubscribes so the static resize event no longer calls into the destroyed object.
		UICamera.onScreenResize -= OnScreenChanged;
	}
	
}
