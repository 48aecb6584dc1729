/*
 * Opens and closes stacked UI panels with tween animations, using static stacks shared by all
 * callers. ShowUI pushes the style and whether a button collider was given, disabling and dimming
 * that button. The matching Show method then loads a prefab from Resources, parents it, and pushes
 * the object and its tweens. CloseUI undoes the most recent open in last-in, first-out order: it
 * restores the button, reverses the top tweens, destroys the object after a delay and pops the
 * stacks. Each CloseUI assumes the tops of the stacks belong to the latest ShowUI. bastloading is
 * separate and uses no stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowUI_style : MonoBehaviour {
	//UI样式
	public enum UI_State {none , topDown,rock,leftOut,rightOut,easeInOut};
	/// <summary>
	/// Gets one entry per ShowUI call, including style none; CloseUI pops one per call.
	/// </summary>
	public static Stack<UI_State> stackStyle=new Stack<UI_State>(); 
	//位置动画Stack
	public static Stack<TweenPosition> stackPos=new Stack<TweenPosition>();
	//缩放动画Stack
	public static Stack<TweenScale> stackScale=new Stack<TweenScale>();
	//生成对象Stack
	public static Stack<GameObject> stackObj=new Stack<GameObject>();
	//按钮监听
	public static Stack<BoxCollider>stackBoxCollider=new Stack<BoxCollider>();
	/// <summary>
	/// Records for each open whether a collider was pushed, so CloseUI pops stackBoxCollider only
	/// for opens that supplied one.
	/// </summary>
	private static Stack<bool> stackHasBox=new Stack<bool>();
	public static float showUiTime=0.5f;
	public static float CloseUiTime=0.3f;
	/// <summary>
	/// Delay before a closed panel is destroyed, used by every style except easeInOut.
	/// </summary>
	public static float deleteObjTime= 0.3f;
	//UI状态
	public static UI_State mUI_state = UI_State.none;
	//打开UI
	/*
	 *targetName 目标对象名字
	 * parent    目标对象应有的父级
	 * type      创建风格
	 * box       响应按键
	 */
	public static void ShowUI(string targetName,Transform Parent,UI_State  type,BoxCollider box=null,Transform Trans= null)
	{
		stackStyle.Push(type);
		stackHasBox.Push(box!=null);
		if(box!=null)
		{
			stackBoxCollider.Push(box);
			// The button stays disabled and at half alpha while its panel is open.
			CloseLightOfButt(stackBoxCollider.Peek());
		}
		mUI_state=stackStyle.Peek();
		switch(type)
		{
		// Style none pushes only the style and the optional collider, so its CloseUI just restores
		// the button and pops the style.
		case UI_State.none: 
			break;
		case UI_State.topDown:
				ShowTopDown(targetName,Parent);
			break;
		case UI_State.rock:
				ShowRock(targetName,Parent);
			break;
		case UI_State.leftOut:		  
				ShowLeftOut(targetName,Parent);
			break;
		case UI_State.rightOut:
				ShowRightOut(targetName,Parent);
			break;
		case UI_State.easeInOut:
				ShowEaseInOut(targetName,Trans,Parent);
			break;
		}
	}
	//关闭UI
	public static void CloseUI()
	{
		if(stackStyle.Count>0)
		{
			// Peek, not Pop: the style is popped only after the switch below has used it.
			mUI_state=stackStyle.Peek();
		}
		else
		{
			mUI_state=UI_State.none;
		}
		// Short-circuit order matters: stackHasBox is popped only when it is not empty, and the
		// collider is restored only when that open pushed one.
		if(stackHasBox.Count>0&&stackHasBox.Pop()&&stackBoxCollider.Count>0)
		{
			OpenLightOfButt(stackBoxCollider.Peek());
			stackBoxCollider.Pop();
		}
		switch(mUI_state)
		{
		case UI_State.none: 
			break;
		case UI_State.topDown:
			if(stackPos.Count>0)
			{
				// NGUI's Toggle plays the tween in the opposite direction, moving the panel back
				// to its start position before the delayed destroy.
				stackPos.Peek().Toggle();
				if(stackObj.Count>0)
				{
					// Destruction waits deleteObjTime so the reverse tween can play. The object is
					// taken from stackObj at close time.
					GameObject obj=stackObj.Pop();
					FrameDelayCall.AddTime(()=>{GameObject.Destroy(obj);},deleteObjTime);
				}
				stackPos.Pop();
			}
			break;
		case UI_State.rock:
			if(stackScale.Count>0)
			{
				stackScale.Peek().Toggle();
				if(stackObj.Count>0)
				{
					GameObject obj=stackObj.Pop();
					FrameDelayCall.AddTime(()=>{GameObject.Destroy(obj);},deleteObjTime);
				}
				stackScale.Pop();
			}	
			break;
		case UI_State.leftOut:		  
			if(stackPos.Count>0)
			{
				stackPos.Peek().Toggle();
				if(stackObj.Count>0)
				{
					GameObject obj=stackObj.Pop();
					FrameDelayCall.AddTime(()=>{GameObject.Destroy(obj);},deleteObjTime);
				}
				stackPos.Pop();
			}			  
			break;
		case UI_State.rightOut:
			if(stackPos.Count>0)
			{
				stackPos.Peek().Toggle();
				if(stackObj.Count>0)
				{
					GameObject obj=stackObj.Pop();
					FrameDelayCall.AddTime(()=>{GameObject.Destroy(obj);},deleteObjTime);
				}
				stackPos.Pop();
			}			
			break;
		case UI_State.easeInOut:
			// easeInOut pushed both a position and a scale tween, so both must be present and both
			// are reversed and popped.
			if(stackPos.Count>0&&stackScale.Count>0)
			{
				stackPos.Peek().Toggle();
				stackScale.Peek().Toggle();
				if(stackObj.Count>0)
				{
					GameObject obj=stackObj.Pop();
					// A fixed 0.5 s, matching this style's 0.5 s open tweens instead of
					// deleteObjTime.
					FrameDelayCall.AddTime(()=>{GameObject.Destroy(obj);},0.5f);
				}
				stackPos.Pop();
				stackScale.Pop();
			}
			break;
		}
		if(stackStyle.Count>0)
		{
			stackStyle.Pop();
		}
	}
	//显示UI
	public static void ShowTopDown(string targetName,Transform Parent)
	{
		GameObject targetObject=GameObject.Instantiate(Resources.Load(targetName)) as GameObject;
		targetObject.transform.parent=Parent;
		// Drops from y 1000 to y -50 over 0.4 s.
		targetObject.transform.localPosition=new Vector3(0,1000,0);
		targetObject.transform.localScale=new Vector3(1,1,1);
		TweenPosition tweenPos=targetObject.AddComponent<TweenPosition>();
		stackPos.Push(tweenPos);
		stackObj.Push(targetObject);
		tweenPos.method =UITweener.Method.EaseInOut;
		tweenPos.style =UITweener.Style.Once;
		tweenPos.duration = 0.4f;
		tweenPos.from = new Vector3(0,1000,0);
		tweenPos.to = new Vector3 (0, -50 , 0);
		// After landing, a 0.3 s bounce sets y = speed * sin(pi * factor), with speed dropping by
		// one per callback from 30. After ten callbacks at factor 0.5, y is 20; at factor 1 the
		// sine is 0, so it ends at (0, 0, -20). The final position becomes tweenPos.to, so the
		// reverse in CloseUI starts from where the panel rests.
		tweenPos.onFinished = delegate(UITweener a)
		{				
			float speed = 30;
			TweenFunc.Begin(targetObject,0.3f, delegate(float factor, bool isFinished) {
				speed--;
				float angle = Mathf.PI * factor ;
				float position = speed * Mathf.Sin(angle);
				targetObject.transform.localPosition = new Vector3(0,position,-20);
				if(isFinished)
				{
					tweenPos.to = targetObject.transform.localPosition;
				}
			});
		};
	}
	
	public static void ShowRock(string targetName,Transform Parent)
	{
		GameObject targetObject=GameObject.Instantiate(Resources.Load(targetName)) as GameObject;
		targetObject.transform.parent=Parent;
		targetObject.transform.localPosition=new Vector3(0,0,0);
		targetObject.transform.localScale=new Vector3(0,0,0);
		TweenScale tweenScale=targetObject.AddComponent<TweenScale>();
		stackScale.Push(tweenScale);
		stackObj.Push(targetObject);
		tweenScale.method =UITweener.Method.EaseInOut;
		tweenScale.style =UITweener.Style.Once;
		tweenScale.duration = 0.3f;
		tweenScale.from = new Vector3(0,0,0);
		tweenScale.to = new Vector3 (1,1,1);
		// After growing from 0 to full scale in 0.3 s, it wobbles on z for 0.6 s with rotation =
		// speed * sin(5 * pi * factor). That is two and a half swings of about 10 degrees, ending
		// where sin(5 * pi) is 0; speed shrinks by 0.01 per callback.
		tweenScale.onFinished = delegate(UITweener tween) 
		{
			float speed = 10;
			TweenFunc.Begin(targetObject,0.6f, delegate(float factor, bool isFinished) {				
				float angle = Mathf.PI * 5 *factor ;
				
				float rotation = speed * Mathf.Sin(angle);
				targetObject.transform.localRotation = Quaternion.Euler(0.0f,0.0f,rotation);
				
				speed -= 0.01f;
			});
		};
	}
	public static void ShowLeftOut(string targetName,Transform Parent)
	{
		GameObject targetObject=GameObject.Instantiate(Resources.Load(targetName)) as GameObject;
		targetObject.transform.parent=Parent;
		// Starts 2000 units to the left and slides to (0, 0, -20) over showUiTime; ShowRightOut
		// mirrors this from the right.
		targetObject.transform.localPosition=new Vector3(-2000,0,0);
		targetObject.transform.localScale=new Vector3(1,1,1);
		TweenPosition tweenPos=targetObject.AddComponent<TweenPosition>();
		stackPos.Push(tweenPos);
		stackObj.Push(targetObject);
		tweenPos.method =UITweener.Method.EaseInOut;
		tweenPos.style =UITweener.Style.Once;
		tweenPos.duration = showUiTime;
		tweenPos.from = new Vector3(-2000,0,0);
		tweenPos.to = new Vector3 (0, 0 , -20);
	}
	public static void ShowRightOut(string targetName,Transform Parent)
	{
		GameObject targetObject=GameObject.Instantiate(Resources.Load(targetName)) as GameObject;
		targetObject.transform.parent=Parent;
		targetObject.transform.localPosition=new Vector3(2000,0,0);
		targetObject.transform.localScale=new Vector3(1,1,1);
		TweenPosition tweenPos=targetObject.AddComponent<TweenPosition>();
		stackPos.Push(tweenPos);
		stackObj.Push(targetObject);
		tweenPos.method =UITweener.Method.EaseInOut;
		tweenPos.style =UITweener.Style.Once;
		tweenPos.duration = showUiTime;
		tweenPos.from = new Vector3(2000,0,0);
		tweenPos.to = new Vector3 (0, 0 , -20);
	}

	public static void ShowEaseInOut(string targetName,Transform Trans,Transform Parent)
	{
		GameObject targetObject=GameObject.Instantiate(Resources.Load(targetName)) as GameObject;
		targetObject.transform.parent=Parent;
		// Trans is required for this style. Its local position is copied as a local position under
		// Parent, and the panel grows from zero scale there while moving to the centre.
		targetObject.transform.localPosition=Trans.transform.localPosition;
		targetObject.transform.localScale=new Vector3(0,0,0);
		TweenPosition tweenPos=targetObject.AddComponent<TweenPosition>();
		stackPos.Push(tweenPos);
		stackObj.Push(targetObject);
		tweenPos.method =UITweener.Method.EaseInOut;
		tweenPos.style =UITweener.Style.Once;
		tweenPos.duration = 0.5f;
		tweenPos.from = Trans.transform.localPosition;
		tweenPos.to = new Vector3 (0, 0 , -20);

		TweenScale tweenScale=targetObject.AddComponent<TweenScale>();
		stackScale.Push(tweenScale);
		tweenScale.method =UITweener.Method.EaseInOut;
		tweenScale.style =UITweener.Style.Once;
		tweenScale.duration = 0.5f;
		tweenScale.from = new Vector3(0,0,0);
		tweenScale.to = new Vector3 (1,1,1);
	}
	private static void CloseLightOfButt(BoxCollider box)
	{
		box.enabled =false;
		// Fades the button to alpha 0.5 over 0.2 s; OpenLightOfButt fades it back to 1.
		TweenAlpha.Begin(box.gameObject , 0.2f , 0.5f );
	}
	private static void OpenLightOfButt(BoxCollider box)
	{
		box.enabled =true;
		TweenAlpha.Begin(box.gameObject , 0.2f , 1);
	}

	public static GameObject bastloading(Transform parent,Vector3 pos)
	{
		// Returns null when there is no parent. Otherwise the caller gets a "BastLoading" instance
		// at pos with unit scale and must remove it itself.
		if (parent!=null) 
		{
			GameObject uLoading=GameObject.Instantiate (Resources.Load ("BastLoading")) as GameObject;
			uLoading.transform.SetParent (parent);
			uLoading.transform.localPosition = pos;
			uLoading.transform.localScale = new Vector3(1,1,1);
			return uLoading;
		}
		return null;
	}
}
