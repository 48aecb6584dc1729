/*
 * Flies a coin from its parent's origin to a target along a random cubic Bezier curve while
 * spinning it, then removes the coin.
 */
using UnityEngine;
using DG.Tweening;
public class GoldsAnimation : MonoBehaviour {
	public GameObject TargetObject;
	public float posY2;
    public float posX2;
    // Use this for initialization
	void Start () {
		
	
	}
	
		public void FlyGolds(){
			float posY0 = 0f;
	        float posX0 = 0f;
	        float posY = UnityEngine.Random.Range(300, 750);
	        float posX = UnityEngine.Random.Range(-300, 400);
	        float PosY_end = TargetObject.transform.localPosition.y;
	        float PosX_end = TargetObject.transform.localPosition.x;

	        float time = UnityEngine.Random.Range(1.5f, 2f);

	        float roat = 0f;
	        float offsetRoat = UnityEngine.Random.Range(3, 7);
			TweenFunc.Begin(gameObject, time, (factor, isFinished) =>
			{
				// Each tween step adds a fixed random 3 to 6 degrees of spin around Y.
				roat += offsetRoat;
				transform.localRotation = Quaternion.Euler(0f, roat, 0f);
				// Cubic Bezier weights (1-t)^3, 3t(1-t)^2, 3t^2(1-t) and t^3 apply to the origin,
				// the random first control point, posX2/posY2 and the target. At factor 0.5 they
				// are 0.125, 0.375, 0.375 and 0.125.
				float posy = posY0 * Mathf.Pow(1 - factor, 3) + 3f * posY * factor * Mathf.Pow(1 - factor, 2) + 3f * posY2 * Mathf.Pow(factor, 2) * (1 - factor) + PosY_end * Mathf.Pow(factor, 3);

				float posx = posX0 * Mathf.Pow(1 - factor, 3) + 3f * posX * factor * Mathf.Pow(1 - factor, 2) + 3f * posX2 * Mathf.Pow(factor, 2) * (1-factor) + PosX_end * Mathf.Pow(factor,3);

				transform.localPosition = new Vector3(posx, posy, -20f);
				if (isFinished)
				{
					Destroy(gameObject,0.1f);
				}
				});
		}
}
