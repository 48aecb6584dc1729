/*
 * Slides UI panels horizontally as a stack on iPhone and tweens or destroys them in place on iPad
 * and PC, and also offers static UI helpers. On iPhone the panels share the static currentFPanel
 * list and waitForMove: Start pushes a panel by shifting its grandparent root one screen width
 * left, goBack shifts it back, and tweenPosEnd pops the panel and restarts any waiting one. Screen
 * width is derived once from the root height reported by UGUI_RootHelper and cached. The remaining
 * helpers load prefabs from Resources, resize panels to the root, and add press-scale and open-pop
 * animations.
 */
using UnityEngine;
using DG.Tweening;
using SLua;


[CustomLuaClass]
public class FPanelHelper : MonoBehaviour {

	public static int screenWidth = 0;
	public static int screenHeight = 0;
	public bool isNotMove = false;

	private GameObject rootObj;
	private static int _scrh = 0;
	private static float _scrw = 0;
	/// <summary>
	/// Stack of pushed iPhone panels; its size sets the root's horizontal offset as a multiple of
	/// scrW().
	/// </summary>
	public static BetterList<GameObject> currentFPanel = new BetterList<GameObject> ();
	/// <summary>
	/// A SubNew panel parked here until the stack below it has been popped; tweenPosEnd restarts
	/// it.
	/// </summary>
	public static GameObject waitForMove = null;

	public enum MoveType {
		SubAdd,
		SubNew
	}

	/// <summary>
	/// SubAdd pushes onto the current stack; SubNew first pops what is there before it slides in.
	/// </summary>
	public MoveType currentType;

	void  Start()
	{
		Debug.Log ("============Screen.width=========="+Screen.width);
		Debug.Log ("============Screen.height=========="+Screen.height);

		if (Base.IOS_IPHONE) {
			if(!isNotMove)
			{
				// Trace for SubNew with two panels stacked: the top one is sent back and this
				// panel waits; when that tween ends, tweenPosEnd removes it and calls Start again,
				// which sees one panel left and repeats, so the whole stack unwinds before this
				// panel reaches MoveOut.
				if (currentFPanel.size > 0 && currentType == MoveType.SubNew) {
					currentFPanel[currentFPanel.size-1].GetComponent<FPanelHelper>().goBack();
					waitForMove = gameObject;
				}
				else {
					// MoveOut runs before Add, so it reads the stack size from before this panel
					// is counted.
					MoveOut ();
					currentFPanel.Add (gameObject);
				}
			}
		} else if (Base.IOS_IPAD || Base.PC) {
			iTween.Defaults.isLocal = true;
			iTween.MoveTo (gameObject, gameObject.transform.localPosition, 0.5f);
			iTween.ScaleTo(gameObject, new Vector3(1,1,1), 0.5f);
			iTween.Defaults.isLocal = false;
		}
	}

	private void MoveOut()
	{
		if (waitForMove == gameObject) {
			waitForMove = null;
		}

		// The tween moves the grandparent root, not the panel, so every stacked panel shifts
		// together.
		rootObj = gameObject.transform.parent.parent.gameObject;

		TweenPosition tPosition = rootObj.AddComponent<TweenPosition> ();
		if (tPosition != null) {
			tPosition.enabled = true;
			tPosition.method = UITweener.Method.EaseInOut;
			tPosition.style = UITweener.Style.Once;
			tPosition.delay = 0.0f;
			tPosition.duration = 0.3f;
			// With scrW() at 1136 and an empty stack the root moves from x 0 to -1136, which
			// brings a panel placed at +1136 by createNewPanel to the centre.
			tPosition.from = new Vector3 (-scrW () * currentFPanel.size, rootObj.transform.localPosition.y, rootObj.transform.localPosition.z);
			tPosition.to = new Vector3 (-scrW () * (currentFPanel.size + 1), rootObj.transform.localPosition.y, rootObj.transform.localPosition.z);
		}
	}


	public static void goBackCurrent()
	{
		// Assumes a non-empty stack; with none pushed the index is -1.
		currentFPanel [currentFPanel.size - 1].GetComponent<FPanelHelper> ().goBack ();
	}
	public void goBack()
	{
		if (Base.IOS_IPHONE) {
			// Each back move adds a fresh TweenPosition to the root; tweenPosEnd clears them all
			// once the last panel leaves.
			TweenPosition tPosition = rootObj.AddComponent<TweenPosition> ();
			if (tPosition != null) {
				tPosition.enabled = true;
				tPosition.method = UITweener.Method.EaseInOut;
				tPosition.style = UITweener.Style.Once;
				tPosition.delay = 0.0f;
				tPosition.duration = 0.3f;
				tPosition.from = new Vector3 (-scrW () * currentFPanel.size, rootObj.transform.localPosition.y, rootObj.transform.localPosition.z);
				// Mirror of MoveOut: from -scrW*size to -scrW*(size-1), so with two panels it goes
				// from -2272 to -1136 when scrW() is 1136.
				tPosition.to = new Vector3 (-scrW () * (currentFPanel.size - 1), rootObj.transform.localPosition.y, rootObj.transform.localPosition.z);
				tPosition.eventReceiver = gameObject;
				// The tweener calls tweenPosEnd by name on this object once the slide ends.
				tPosition.callWhenFinished = "tweenPosEnd";
			}
		} else if (Base.IOS_IPAD || Base.PC) {
			DestroyImmediate (gameObject);
		}
	}
	void tweenPosEnd()
	{
		if(gameObject != null) {
			if (Base.IOS_IPHONE) {
				// Size 1 means this is the last panel, so the accumulated TweenPosition components
				// on the root are removed.
				if (rootObj != null && currentFPanel.size == 1) {
					var tPs = rootObj.GetComponents<TweenPosition> ();
					for (var index = 0; tPs.Length > index; index++) {
						Destroy (tPs [index]);
					}
				}
				currentFPanel.Remove (gameObject); // off the stack now, so the waiting panel slides in
				if (waitForMove != null) {
					// Calling Start again reruns the push logic for the waiting panel against the
					// now smaller stack.
					waitForMove.GetComponent<FPanelHelper> ().Start ();
				}
			}
			// Runs on every platform; the short delay lets this callback finish first.
			Destroy (gameObject, 0.1f);
		}
	}

	void OnDestroy()
	{
		if (Base.IOS_IPHONE && !isNotMove) {
			// Keeps the stack in step when a panel is destroyed without going through tweenPosEnd.
			currentFPanel.Remove (gameObject);
		}
	}
	

	private static UIRoot _mroot; 
	/// <summary>
	/// Resolved on first use from UIRoot.list, falling back to a scene search; once found it stays
	/// cached until set again.
	/// </summary>
	public static UIRoot mRoot 
	{ 
		get 
		{ 
			if (_mroot == null) 
			{ 
				if (UIRoot.list.Count > 0) { 
					_mroot = UIRoot.list [0]; 
				} 
				else 
				{ 
					_mroot = FindObjectOfType (typeof(UIRoot)) as UIRoot; 
				} 
			} 
			return _mroot; 
		} 
		set { _mroot = value; } 
	} 

	private static Transform _anchor; 
	/// <summary>
	/// Searched by the object name Anchor; while nothing is found the search repeats on each
	/// access.
	/// </summary>
	public static Transform mAnchor 
	{ 
		get 
		{ 
			if (_anchor == null) 
			{ 
				GameObject _obj=GameObject.Find("Anchor"); 
				if(_obj!=null) 
				{ 
					_anchor = _obj.transform; 
				} 
			} 
			return _anchor; 
		} 
		set { _anchor = value;} 
	} 
	
	public static float scrW()
	{
		if(_scrw == 0)
		{
			float scrh = scrH();
			// Width in root units is root height scaled by the screen aspect: a 640 root on a
			// 1920x1080 screen gives 640/1080*1920 ≈ 1137.8. scrh is float, so the division keeps
			// its fraction.
			var w = scrh / Screen.height * Screen.width;
			// If scrH() is still 0 this stores 0, so the width is recomputed on the next call
			// rather than cached.
			_scrw = w;
		}
		return _scrw;
	}
	
	public static int scrH()
	{
		// Reads the root height only once the root helper exists; until then it returns 0.
		if(_scrh == 0 && UGUI_RootHelper.intance != null)
		{
			_scrh = (int)UGUI_RootHelper.intance.mRootHight;
		}
		return _scrh;
	}

	public static GameObject createNewPanel(string resourcePath)
	{
		GameObject tempObj = Instantiate (Resources.Load (resourcePath)) as GameObject;
		tempObj.transform.parent = LoginSceneManager.onlyone.transform;
		// Starts one screen width to the right of the slot the next MoveOut will scroll to, at z
		// -100.
		tempObj.transform.localPosition = new Vector3 (scrW () * (currentFPanel.size + 1), 0, -100);
		return tempObj;
	}
	
	/// <summary>
	/// 按钮放大效果
	/// </summary>
	public static void ButtEnlargeAnim(GameObject obj , Vector3 endScale , float duation){
		//按钮动画
		UUIEventListener.Get(obj).onDown += (g) =>{
			SoundsManager.Tap();
			// Each call subscribes new handlers, so calling it twice on one button makes each
			// press run the sound and scale twice.
			SC_Tween.DOScale(obj.transform , endScale , duation);
		};
		UUIEventListener.Get(obj).onUp += (g) =>{
			SC_Tween.DOScale(obj.transform , new Vector3(1,1,1) , duation);
		};
	}
	/// <summary>
	/// Overload with the 0.95 press scale and 0.07 s duration used elsewhere for buttons.
	/// </summary>
	public static void ButtEnlargeAnim(GameObject obj){ ButtEnlargeAnim(obj, new Vector3(0.95f, 0.95f, 0.95f), 0.07f); }
	public static void OpenPanelAnim(GameObject obj){
		obj.transform.localScale = Vector3.zero;
		// Pops from zero to 1.2 in 0.2 s, then settles to 1 in 0.1 s.
		SC_Tween.DOScale(obj.transform , new Vector3(1.2f,1.2f,1.2f) , 0.2f)
			.OnComplete(()=>{
				SC_Tween.DOScale(obj.transform , Vector3.one , 0.1f);
			});
	}

	public static GameObject CloneObj(Transform parent , string name){
		// Returns null when nothing is found at that resource path; callers must check before
		// using the result.
		if(Resources.Load(name) == null){
			return null;
		}
		GameObject tempObj = Instantiate (Resources.Load (name)) as GameObject;
		// SetParent without a second argument keeps world position, so scale and position are
		// reset to the parent's local identity afterwards.
		tempObj.transform.SetParent(parent);
		tempObj.transform.localScale = Vector3.one;
		tempObj.transform.localPosition = Vector3.zero;
		return tempObj;
	}


	public static void changeButtColor(GameObject obj , bool is_click)
	{
		if(obj != null && obj.GetComponent<UnityEngine.UI.Image>()){
			if(is_click){
				// True sets white, which leaves the sprite untinted; false tints it cyan.
				obj.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1);
			}else{
				obj.GetComponent<UnityEngine.UI.Image>().color = new Color(0,1,1);
			}
		}
	}

	public static void SetScreenSize(GameObject obj){
		if(obj == null || obj.GetComponent<RectTransform>() == null){
			return;
		}
		RectTransform r = obj.GetComponent<RectTransform>();
		// Stretches the panel to the root's size; obj is guarded but UGUI_RootHelper.intance must
		// already exist.
		r.sizeDelta = new Vector2(UGUI_RootHelper.intance.mRootWidth , UGUI_RootHelper.intance.mRootHight);
	}

	//检测是否开启自定登陆
	public static void ToCheckAutoLogin(){
		if(LoginSceneManager.onlyone != null){
			// Does nothing when no login scene manager is present.
			LoginSceneManager.onlyone.checkAutoLogin();
		}
	}


	public static void InitScreen() {
		Debug.Log ("----------------------------------------@@@@@@@@------------");
		// Stores pixel dimensions, unlike scrW() and scrH(), which work in root units.
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
}
