/*
 * On click, runs TweenFunc's closing animation on the assigned panel.
 */
using UnityEngine;

public class HidePanel : MonoBehaviour {

    public GameObject hidePanel;

	void OnClick () {
        TweenFunc.CloseDaskAnimation(hidePanel, 0.3f, 0.2f);
	}
}
