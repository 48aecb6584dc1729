/*
 * Spins the loading icon every frame and, in the login state, plays a short stretch-in tween when
 * it starts; clicking destroys the whole object.
 */
using UnityEngine;
/**
 * 加载动画
 ***/
public class BastLoading : MonoBehaviour
{
		public bool isDelta;//是否順時針旋轉
		public GameObject loading_icon;//負責進度輪
		public enum State
		{
				none,
				loadlogin
		}
		public State states;
		/// <summary>
		/// Degrees per second, scaled by frame time, so at 60 fps each frame turns about 4.2
		/// degrees.
		/// </summary>
		private  float step = 250;//速度
		// Use this for initialization
		void Start ()
		{	
				loadAnim ();
		}
		
		// Update is called once per frame
		void Update ()
		{
				if (isDelta) {
						loading_icon.transform.Rotate (0, 0, step * Time.deltaTime);
				} else {
						loading_icon.transform.Rotate (0, 0, -step * Time.deltaTime);
				}
		}

		private void loadAnim ()
		{
				if (states == State.loadlogin) {	
						TweenScale tw = GetComponent<TweenScale>();//拉伸
						// Reuses a TweenScale already on the object and adds one only when none
						// exists.
						if (tw == null) {
								tw = gameObject.AddComponent<TweenScale> ();
						}
						tw.method = UITweener.Method.EaseInOut;
						tw.style = UITweener.Style.Once;
						tw.duration = 0.2f;
						// Only x grows, from 0.2 to full width, over 0.2 seconds.
						tw.from = new Vector3 (0.2f, 1, 1);
						tw.to = new Vector3 (1, 1, 1);
						tw.enabled = true;
				}
		}
	
		public void OnClick ()
		{
				Destroy (gameObject);
		}
		


}
