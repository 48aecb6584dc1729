/*
 * Shows a scrolling list of NChatInfo rows inside a clipped UIPanel, keeping only enough
 * FriendInfoitem cells for the visible window. Vertical drags inside the panel lower idealYaw.
 * Each LateUpdate, Apply eases yaw toward it and passes the step to moveSlider. moveposition
 * shifts the cells, advances startIndex by whole rows and calls reposition, which adds or removes
 * cells, lays them out down from firstY and binds rows from startIndex on. Discarded cells wait in
 * removes, where createItem can reuse them before reposition destroys the rest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Cyrador.Data;
using Cyrador.Game;
using Cyrador.Net;
using Cyrador;
using Cyrador.Utils;

[ExecuteInEditMode]
[RequireComponent (typeof(UIPanel))]
public class FriendListPanel : MonoBehaviour {
	/// <summary>
	/// Data rows; only the window starting at startIndex is shown.
	/// </summary>
	public BetterList<NChatInfo> infos = new BetterList<NChatInfo>();
	/// <summary>
	/// Live cells; cell t shows infos[startIndex + t].
	/// </summary>
	public BetterList<FriendInfoitem> items = new BetterList<FriendInfoitem>();
	public float itemH = 30;
	public GameObject cellObj;
	private int baseIndex;
	private int maxVisibleItemNum;
	private Vector3 panOffset = Vector3.zero;
	public float itemW;
	private float firstY;

	private readonly BetterList<FriendInfoitem> removes = new BetterList<FriendInfoitem>();

	private float moveSpeed;

	private int startIndex;


	void Awake () {
		panel = GetComponent<UIPanel>();
		// x and y become the clip rectangle's left and top edges, shifted by fixed offsets, for
		// the drag hit test in FingerGestures_OnDragMove.
		x = transform.localPosition.x+panel.clipRange.x + 512;
		y = transform.localPosition.y+panel.clipRange.y + 384;
		w = panel.clipRange.z;
		h = panel.clipRange.w;
		x -= w/2;
		y += h/2;
		// Rows that fit the clip height plus two for partly visible rows; e.g. h = 300 and itemH =
		// 30 give 12.
		maxVisibleItemNum = (int)(h/itemH)+2;
		firstY = w/2;
	}


	void Start () {

	}
	void Update () {

	}		
	void LateUpdate () {
		Apply();
		moveposition();
	}

	/// <summary>
	/// Runs one moveposition with distance as the step, then restores moveSpeed so the halving
	/// inside does not change the stored value.
	/// </summary>
	public void moveSlider(float distance){
		float save = moveSpeed;
		moveSpeed = distance;
		moveposition();
		moveSpeed = save;
	}

	public void addItem(NChatInfo item){
		infos.Add(item);
	}

	public void removeItem(NChatInfo item){
		infos.Remove(item);
	}

	public void moveposition () {
		firstY = h/2;
		// Whole rows scrolled: a 45-unit step with itemH 30 rounds to 2. The index never goes
		// below 0.
		startIndex += Mathf.RoundToInt(moveSpeed/itemH);
		if(startIndex < 0) startIndex = 0;


		if(Mathf.Abs(moveSpeed) >= 1){
			for(int i=0;i<items.size;i++){
				Vector3 pos = items[i].transform.localPosition;
				pos.y += moveSpeed;
				items[i].transform.localPosition = pos;
				// Cells pushed outside the -150..160 band are queued in removes; i-- revisits the
				// slot that the removal shifted down.
				if(pos.y < -150){
					removes.Add(items[i]);
					items.RemoveAt(i);
					i--;

				}else if(pos.y > 160){
					removes.Add(items[i]);
					items.RemoveAt(i);
					i--;
				}else if(pos.y>firstY){
					firstY = pos.y;
				}
			}
		}		

		reposition ();
		moveSpeed*=0.5f;
	}

	public void reposition () {
		// Walks the window from its last row back to startIndex, dropping cells where the data
		// runs out and adding cells where a row has data but no cell.
		for (int i = startIndex + maxVisibleItemNum - 1; i >= startIndex; i--) {
			if(i >= infos.size && (i-startIndex <items.size)){
				removes.Add(items[i-startIndex]);
				items.RemoveAt(i-startIndex);
			}else if(i < infos.size && (i-startIndex >= items.size)){
				FriendInfoitem item = createItem();
				items.Add(item);
			}

			// A failure while placing or binding one cell is logged and skipped, so the remaining
			// rows still update.
			try{
			 	int t = (i-startIndex);
			 	if(t < items.size){
					items[t].transform.localPosition = new Vector3(0,firstY-(t)*itemH,0);
			    	items[t].setfriendInfo(infos[i]);
				}		
			}catch(Exception e){
				Debug.LogWarning("###"+(i-startIndex)+"@@"+items.size);
				Debug.LogWarning(e);
			}
		}
		// Cells that createItem did not reuse are destroyed once layout finishes.
		for(int i=0;i<removes.size;i++){
			Destroy(removes[i].gameObject);
		}
		removes.Clear();
	}

	private FriendInfoitem createItem () {
		if(removes.size > 0){
			FriendInfoitem item = removes[0];
			removes.RemoveAt(0);
			return item;
		}
		
		GameObject newobj = UnityEngine.GameObject.Instantiate(cellObj) as GameObject;
		newobj.transform.parent = gameObject.transform;
		newobj.transform.localScale = Vector3.one;
		return newobj.GetComponent<FriendInfoitem>();
	}

	/// Processes into smooth motion all the modifications done at the input devices.
	
	private void Apply () {
		if (yaw == idealYaw){
			return;
		}

		float save = yaw;
		if(smoothMotion){
			// Values are truncated to whole units, and a step that truncates to no change snaps
			// yaw to the target. E.g. with yaw 0, target 10 and factor 0.05 the lerp gives 0.5,
			// which truncates to 0, so yaw becomes 10.
			idealYaw = (int)idealYaw;
			yaw = (int)Mathf.Lerp (yaw, idealYaw, Time.deltaTime * smoothOrbitSpeed);
			if(yaw == save) yaw = idealYaw;
		}else{
			yaw = idealYaw;
		}
		if(save == 0) baseIndex = startIndex; 
		// save - yaw is this frame's step; going from 0 to 10 scrolls the cells by -10.
		moveSlider(save - yaw);
	}	
	private float x;
	private float y;
	private float w;
	private float h;
	/// Active when smooth motion is enabled.
	public bool smoothMotion = true;
	public float smoothOrbitSpeed = 4;
	public float smoothPanningSpeed = 8;	
	UIPanel panel;
	
	
	private float pitch, yaw;
	float idealYaw;
	
	void OnEnable() {
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
		FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
		FingerGestures.OnTwoFingerDragMove += FingerGestures_OnDragMove;
	}
	
	void OnDisable() {
		
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
		FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
		FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnDragMove;
		
	}
	float lastDeltaY = 0;
	float lastPanTime = 0;
	
	// This event will be sent for ANY drag regardless of what the target of the drag is
	void FingerGestures_OnDragMove( Vector2 fingerPos, Vector2 delta )
	{
		Debug.Log("IdealYaw:"+idealYaw+",deltax:"+delta.x+",delta.y:"+delta.y+",x:"+fingerPos.x+",y:"+fingerPos.y);
		Debug.Log("x:"+x+",y:"+y+",w:"+w+",z:"+h);
		// Drags outside the panel's rectangle, converted through ScreenTools, are ignored.
		if(fingerPos.y < (ScreenTools.getLocalY(y-h))){
			return;
		}
		if(fingerPos.y>ScreenTools.getLocalY(y)){
			return;
		}
		

		if(fingerPos.x < ScreenTools.getLocalX(x)){
			return;
		}
		if(fingerPos.x > ScreenTools.getLocalX(x+w)){
			return;
		}




		// A change of drag direction clears pending motion, so the list follows the new direction
		// at once.
		if((delta.y < 0 && lastDeltaY>0) ||(lastDeltaY < 0 && delta.y > 0)){
			yaw = 0;
		    idealYaw = 0;
			moveSpeed = 0;
		}
		lastDeltaY = delta.y;
		idealYaw -= delta.y;
	}
	void FingerGestures_OnPinchMove( Vector2 fingerPos1, Vector2 fingerPos2, float delta )
	{
	}
}

public class UIButtonHelper : MonoBehaviour {
	public event OnClickHelperHandler clickListener; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Forwards the click to every subscriber of clickListener; with none attached nothing happens.
	/// </summary>
	void OnClick(){
		if(clickListener != null){
			clickListener();
		}
	}
}
