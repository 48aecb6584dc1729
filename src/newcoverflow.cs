/*
 * Lays out a row of table objects under Panel as a cover flow and animates them toward a selected
 * index. init builds one table per room in HallInfo's room list, or 20 if the list is null, then
 * selects index 0. moveSlider clamps the index, stores it in the static currentIndex, and tweens
 * each table's position, scale, rotation, alpha and depth by its distance from that index.
 * Horizontal drags in a screen band add to idealYaw, and LateUpdate eases yaw toward it, turning
 * yaw into a step count from the index where the drag began.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Cyrador.Game;

public class newcoverflow : MonoBehaviour {

	public GameObject Panel;

	public GameObject desk;

	public GameObject[] desks;

	public Texture table;

	public Texture tablereflect;

	public Texture2D refMask;

	private float tableY = 160.0f;

	public UISlider uiSlider;

	
	float MARGIN_X = 90.0f;
	public static int currentIndex = -1;

	Vector3 panOffset = Vector3.zero;

	private int photosCount = 20;

	private float yaw, idealYaw ,lastPanTime;

	public bool smoothMotion = true;

	public float smoothOrbitSpeed = 4.0f;
	
	public float smoothPanningSpeed = 8.0f;

	private float pitch, lastDeltaX;

	int startIndex;


	private float objTime=0f;

	void Start () {

		StartCoroutine("init");


	}

	IEnumerator init(){



		if (HallInfo.instance.roomlist != null) {


			photosCount=HallInfo.instance.roomlist.Count;
				
		}
		else{


			photosCount=20;
				
		}


		desks = new GameObject[photosCount];
		
		for (int i = 0; i < photosCount; i++) {

			desks[i] =  Instantiate(desk, transform.position, Quaternion.identity) as GameObject;
			desks[i].name = "table"+ i;
			desks[i].transform.parent = Panel.transform;
			desks[i].transform.localScale = new Vector3(1,1,1);

			desks[i].GetComponent<TableShowController>().alpha=0f;
			desks[i].GetComponent<TableShowController>().tableindex=i;
			
			// Yields once per table, so creation is spread over one frame each.
			yield return 1;
		}
	
		
				
		// Reset to -1 so moveSlider(0) does not hit the unchanged-index early return.
		currentIndex = -1;
		moveSlider(0);

		
		
		
	}
	
	public void moveSlider(int id){
		
		
		if(id>=photosCount)
			id = photosCount - 1;
		

		if(id<0)
			id = 0;
		
		
        if (currentIndex == id)
        {
            return;
        }
		int previousIndex=currentIndex;


		currentIndex = id;


		if(TableInfoItem.currentIndex!=currentIndex)
			TableInfoItem.activeItem(currentIndex);


		// Duration grows with the square root of the steps moved: 4 steps take sqrt(4)*1.5 = 3 s,
		// and the first move from -1 to 0 takes 1.5 s.
		float time = Mathf.Sqrt(Mathf.Abs(currentIndex-previousIndex))*1.5f;

		// objTime is the end time of the last animation. If it is still running, half of its
		// remaining time is added; for example, 1 s left adds 0.5 s.
		if (objTime != 0 )
		{
			if(objTime>Time.time)
				time=time+(objTime-Time.time)/2f;
		}

		objTime = time+Time.time;


		for (int i = 0; i < photosCount; i++) {
      
			
			float newX = 0;
			float newZ = 0;
			float newRotY = 0;
			float newY = tableY;


            GameObject go = desks [i];
			
            if (!go)
                continue;



			int nowdis = Mathf.Abs (i - id);
			int isright=i-id;

			iTween.Resume(go);

            newX = 0;
            newZ = 0.75f;

          

			if(nowdis!=0){

				// Tilts by 30 degrees per signed step, so a table two to the right turns 60 and
				// one to the left turns -30.
				newRotY=30f*isright;

			}

			
			
			// Spacing widens with distance: two to the right gives 90*2*1.05^2 = 198.45. Depth
			// adds 20 per step on top of 0.75.
			newX +=MARGIN_X * (i - id) * Mathf.Pow(1.05f, nowdis);

            newZ +=20*Mathf.Abs(i-id);


			go.GetComponent<TableShowController>().isCenter=(i==id);


			Vector3 Rot=go.transform.eulerAngles;

			
			// Shrinks by 0.9 per step, so a table two away is scaled 0.81. Tables four or more
			// away fade to 0, and depth is 101 minus the distance.
			float scale=Mathf.Pow (0.9f, nowdis);
		
			float targetAlpha=1;
			if( Mathf.Abs(i - id)>=4)
				targetAlpha=0f;
			else
				targetAlpha=1;
			
			go.GetComponent<TableShowController>().depth=101-Mathf.Abs(i-id);
			
		
			
			iTween.ScaleTo(go,DataUtil.Hash("islocal",true,"scale",new Vector3(scale,scale,scale),"time",time));
			
			iTween.MoveTo(go,DataUtil.Hash("islocal",true,"position",new Vector3(newX,newY,newZ),"time",time));

			go.GetComponent<TableShowController>().FadeTo(targetAlpha,time);

			// Scales the current x angle by the signed offset and tilts z by -5 per step.
			iTween.RotateTo(go,DataUtil.Hash("islocal",true,"rotation",new Vector3(Rot.x*isright,newRotY,-5f*isright),"time",time));
		}

	   

		
		
	}
	

	
	void LateUpdate () {
	
		Apply();
		
	}
	
	void Apply () {
		
		
		// Nothing moves from rest until the drag exceeds getLocalX(200).
		if ( yaw == idealYaw )return;
		
		if(yaw == 0 && Mathf.Abs(idealYaw) < ScreenTools.getLocalX(200f))return;

		float oldyaw=yaw;

		if ( smoothMotion ) {

			idealYaw = (int)idealYaw;
			 // Truncates to int after the lerp, so yaw moves in whole units.
			 yaw = (int)Mathf.Lerp( yaw, idealYaw, Time.deltaTime * smoothOrbitSpeed );
			
		} else {

			yaw = idealYaw;

		}
		
		
		// A movement starting from zero records the start index, so steps count from it.
		if(oldyaw==0)
			startIndex=currentIndex;
		
		// Each getLocalX(200) of yaw is one table, rounded. If that is 200, yaw 450 gives
		// round(2.25) = 2, so startIndex + 2.
		int newIndex=startIndex + Mathf.RoundToInt( yaw / ScreenTools.getLocalX(200f) );
		

		
		moveSlider(newIndex);

		// Within getLocalX(100) of the target, both values reset to 0, so the next drag starts
		// fresh.
		if(Mathf.Abs(yaw - idealYaw)<ScreenTools.getLocalX(100f)){

			idealYaw=0f;
			yaw=0f;
		}

		
		
	}
	

	// Subscribe to events
	void OnEnable() {
		
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
				
		FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
		
		// Two-finger drags share the one-finger handler; OnDisable removes the same three
		// handlers.
		FingerGestures.OnTwoFingerDragMove += FingerGestures_OnDragMove;
		
	}
	
	// Unsubscribe from events
	void OnDisable() {
	
		
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
				
		FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
		
		FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnDragMove;
		
		
	}
	
	

	void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
	{


		// Only drags with y between getLocalY(500) and getLocalY(700) count.
		if (fingerPos.y < ScreenTools.getLocalY(500f) || fingerPos.y > ScreenTools.getLocalY(700f))
			return;

		// A change of drag direction clears yaw, idealYaw and objTime, so the new direction starts
		// from rest without added animation time.
		if (delta.x < 0 && lastDeltaX > 0 || lastDeltaX < 0 && delta.x > 0) {

			yaw=0f;
			idealYaw=0f;
			objTime=0;

		}
		lastDeltaX = delta.x;

		// Subtracting means a leftward drag (negative delta.x) raises yaw and moves toward higher
		// indexes.
		idealYaw-=delta.x;




	}

	void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta) {
	
	}
}
