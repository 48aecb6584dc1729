/*
 * Plays stab, slash and victory in order at double speed. After the last clip it resets and
 * reports seatPos through animationDone, which initListener takes from the player.
 */
using UnityEngine;

public class BlackKnight : MonoBehaviour
{

	public delegate void AnimationDone(int  index);
	public AnimationDone animationDone;
	private readonly string[] anis = { "attackStab", "attackSlash", "victory" };
	private int now = 0;
	public int seatPos = -1;
	AnimationState nowplay;
	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < anis.Length; i++) {
			GetComponent<Animation>() [anis [i]].speed = 2;
		}
		nowplay = GetComponent<Animation>() [anis [anis.Length - 1]];
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// A clip that has stopped advances the sequence, and running past the end wraps back to
		// the first clip.
		if (!GetComponent<Animation>().IsPlaying(anis[now])) {
			now++;
			if (now < anis.Length) {
				GetComponent<Animation>().CrossFade(anis[now], 0.01f);
			} else {
				now = 0;
				if (animationDone != null) {
					animationDone(seatPos);
				}
			}
		}
	}

	public void initListener(BJGamePlayer gamePlayer, int posIndex) {
		this.seatPos = posIndex;

		this.animationDone = gamePlayer.animationDone;
	}
}
