using UnityEngine;

/// <summary>
/// Sits on the UGUI root canvas. The root keeps the 1136x640 design in view: a wider screen widens it, a narrower
/// one makes it taller. mRootWidth/mRootHight are the root's size in canvas units.
/// </summary>
public class UGUI_RootHelper : MonoBehaviour
{
	public static UGUI_RootHelper intance;
	public Vector2 designSize = new Vector2(1136f, 640f);
	public float mRootWidth;
	public float mRootHight;

	void Awake()
	{
		intance = this;
		float scale = Mathf.Min(Screen.width / designSize.x, Screen.height / designSize.y);
		mRootWidth = Screen.width / scale;
		mRootHight = Screen.height / scale;
		RectTransform rt = transform as RectTransform;
		if (rt != null) rt.sizeDelta = new Vector2(mRootWidth, mRootHight);
	}

	void OnDestroy()
	{
		if (intance == this) intance = null;
	}

	/// <summary>
	/// The root's height over the design height.
	/// </summary>
	public float HightRate()
	{
		return mRootHight / designSize.y;
	}
}
