/*
 * Keeps the dragon looping its Flying clip and plays the fire particles while any key is held and
 * Fire is not playing.
 */
using UnityEngine;

public class FireDragon : MonoBehaviour {
	public ParticleSystem firePar;
	bool lastPlaying;
	public GameObject temp;
	// Use this for initialization
	void Start () {
		AnimationState state = GetComponent<Animation>()["Flying"] ;
		state.normalizedTime = Random.Range(0f, state.length);
	}
	
	// Update is called once per frame
	void Update () {
		// While Fire plays, the Flying clip and particles are left untouched.
		if(GetComponent<Animation>().IsPlaying("Fire")){
		}
		else
		{
			if(lastPlaying){
				GetComponent<Animation>().CrossFade("Flying", 1);
				GetComponent<Animation>()["Flying"].normalizedTime = Random.Range(0f, GetComponent<Animation>()["Flying"].length);
				lastPlaying = false;
			}
			else
				GetComponent<Animation>().Play("Flying");
			
			// Holding a key restarts the particle system on each such frame.
			if(Input.anyKey && !GetComponent<Animation>().IsPlaying("Fire")){
				firePar.Play ();
			}
		}
	}
}
