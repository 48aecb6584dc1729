/*
 * Pages a strip of three help sprites sideways by swiping. Start lays the sprites one page width
 * apart and uses that width as Movelength. currentX tracks the strip offset (0, -Movelength or
 * -2·Movelength), and SetArrow maps it to the arrows and the page flag. Only one page move happens
 * per press: OnDrag acts on the first drag event, then ignores the rest until OnPress clears the
 * flags.
 */
using UnityEngine;

public class HelpMove : MonoBehaviour 
{
	public GameObject[] sprites = new GameObject[3];
	
	public int currentX;
	
	private bool isOnDrag = false;
	
	private int Movelength;
	private bool isTouch = false;
	private bool isRight;
	private bool isLeft;
	
	public GameObject rightArrow;
	public GameObject leftArrow;
	
	public GameObject flagOne;
	public GameObject flagTwo;
	public GameObject flagThree;
	
	void OnDrag(Vector2 delta) 
	{
		if (!isTouch) 
		{
			// A rightward drag goes to the previous page only when not already on the first
			// (currentX < 0); isLeft blocks mixing directions within one press.
			if (delta.x > 0.5 && !isLeft) 
			{
				isRight = true;
				isOnDrag = true;
				if (currentX < 0)
					RightMove();
			}
			if (delta.x < -0.5f && !isRight) 
			{
				isLeft = true;
				isOnDrag = true;
				if (currentX > -Movelength * 2)
					LeftMove();
			}
			isTouch = true;
		}
	}
	
	public void RightMove()
	{

		// Local space is switched on only for this tween and restored afterwards, so other iTween
		// calls keep the default.
		iTween.Defaults.isLocal = true;
		iTween.MoveTo
		(
			base.gameObject, new Vector3(base.gameObject.transform.localPosition.x + Movelength, 0, 0), 0.5f
		);
		iTween.Defaults.isLocal = false;
		// currentX changes at once rather than at the tween's end, so bounds checks use the target
		// page.
		currentX = currentX + Movelength;
		SetArrow();
	}
	
	public void LeftMove()
	{
		isOnDrag = true;
		iTween.Defaults.isLocal = true;
		iTween.MoveTo
		(
			base.gameObject, new Vector3(base.gameObject.transform.localPosition.x - Movelength, 0, 0), 0.5f
			);
		iTween.Defaults.isLocal = false;
		currentX = currentX - Movelength;
		SetArrow();
	}
	
	private void OnPress() 
	{
		isTouch = false;
		isLeft = false;
		isRight = false;
		SetArrow();
		Debug.Log(currentX);
	}
	
	/// <summary>
	/// Offsets other than the three page positions leave the arrows and flags as they are.
	/// </summary>
	private void SetArrow()
	{
		if (currentX == 0)
		{
			rightArrow.SetActive(true);
			leftArrow.SetActive(false);
			flagOne.SetActive(true);
			flagTwo.SetActive(false);
			flagThree.SetActive(false);
		}
		else if (currentX == -Movelength)
		{
			rightArrow.SetActive(true);
			leftArrow.SetActive(true);
			flagOne.SetActive(false);
			flagTwo.SetActive(true);
			flagThree.SetActive(false);
		}
		else if (currentX == -Movelength * 2)
		{
			rightArrow.SetActive(false);
			leftArrow.SetActive(true);
			flagOne.SetActive(false);
			flagTwo.SetActive(false);
			flagThree.SetActive(true);
		}
	}
	
	private void Start()
	{ 
		sprites[0].transform.localPosition = new Vector3(0, 0, -1);
		// Example: with localScale.x of 800, sprite 1 sits at 896, sprite 2 at 1792, and
		// Movelength becomes 896.
		sprites[1].transform.localPosition = new Vector3(sprites[1].transform.localScale.x + 96, 0, -1);
		sprites[2].transform.localPosition = new Vector3((sprites[2].transform.localScale.x + 96) * 2, 0, -1);
		Movelength = (int)sprites[1].transform.localPosition.x;
		ShowNew();
	}
	
	void OnClick()
	{
		if (!isOnDrag)
		{ 
		} else {
			isOnDrag=false;
		} 
	}
	
	public void ShowNew()
	{
		base.gameObject.transform.localPosition = new Vector3(0, 0, 0);
		currentX = (int)base.gameObject.transform.localPosition.x;
		// A zero delta moves nothing but sets isTouch, so drags are ignored until the next press.
		OnDrag(new Vector2(0f, 0f));
		SetArrow();
	}
}
