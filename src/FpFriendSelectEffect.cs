using UnityEngine;

/// <summary>
/// The tab marker of the mail panel ("FPEmaiPanel"): FirstSelect puts it on the inbox tab, SecondSelect on the write tab.
/// </summary>
public class FpFriendSelectEffect : MonoBehaviour
{
	public Transform selectSprite;
	public Vector3 firstPosition, secondPosition;

	public void FirstSelect() { selectSprite.localPosition = firstPosition; }

	public void SecondSelect() { selectSprite.localPosition = secondPosition; }
}
