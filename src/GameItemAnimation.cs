/*
 * Plays a one-shot item effect: the sprite first tweens from a start to an end point, then its
 * frame animation plays, and then the object destroys itself. startAnimation sets up the atlas,
 * first frame, tween endpoints and frame prefix. Something must then call moveDone when the move
 * ends. Update waits for that flag.
 */
using UnityEngine;

public class GameItemAnimation : MonoBehaviour {
	UISpriteAnimation animation;
	bool isMoveDone = false;
	TweenPosition tweenPosition;
	void Start () {
		animation = gameObject.GetComponent<UISpriteAnimation>();
		tweenPosition = gameObject.GetComponent<TweenPosition>();
	}
	
	/// <summary>
	/// Destruction needs both conditions, so the object stays alive until moveDone has run and the
	/// frames have stopped.
	/// </summary>
	void Update () {
		if(isMoveDone && !animation.isPlaying)
		{
			DestroyImmediate(gameObject);
			animation = null;
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Codes 1 to 6 and 32 to 37 map to sprite numbers, and other values pass through unchanged.
	/// For example, 3 becomes 0, which gives the first frame "GamePropMc00001".
	/// </summary>
	public void startAnimation(int index, Vector3 sPos, Vector3 ePos,UIAtlas mAtlas = null)
	{
		if(index == 1)
		{
			index = 3;
		}
		else if(index == 2)
		{
			index = 4;
		}
		else if(index == 3)
		{
			index = 0;
		}
		else if(index == 4)
		{
			index = 5;
		}
		else if(index == 5)
		{
			index = 1;
		}
		else if(index == 6)
		{
			index = 2;
		}
		else if(index == 32)
		{
			index = 7;
		}
		else if(index == 33)
		{
			index = 8;
		}
		else if(index == 34)
		{
			index = 9;
		}
		else if(index == 35)
		{
			index = 10;
		}
		else if(index == 36)
		{
			index = 11;
		}
		else if(index == 37)
		{
			index = 12;
		}

		// Both endpoints are shifted by -20 on z before being handed to the tween.
		sPos.z-=20f;
		ePos.z-=20f;
		gameObject.GetComponent<UISprite>().atlas = mAtlas;
		gameObject.GetComponent<UISprite>().spriteName = "GamePropMc"+index+"0001";
		gameObject.GetComponent<UISprite>().MakePixelPerfect();
		animation = gameObject.GetComponent<UISpriteAnimation>();
		tweenPosition = gameObject.GetComponent<TweenPosition>();
		tweenPosition.from = sPos;
		tweenPosition.to = ePos;
		tweenPosition.enabled = true;
		animation.namePrefix = "GamePropMc"+index+"0";
		mAtlas = null;
	}

	public void moveDone()
	{
		animation.enabled = true;
		isMoveDone = true;
	}
}
