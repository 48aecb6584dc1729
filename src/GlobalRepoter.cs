using UnityEngine;

public class GlobalRepoter : MonoBehaviour {
	// Use this for initialization
	void Awake () {
        // Keeps this object through scene loads; Unity does this only for root objects.
        DontDestroyOnLoad(gameObject);
	}
}
