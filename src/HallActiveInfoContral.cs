/*
 * Shows one activity message with its time and an optional click action, all set by assigning
 * activeInfo; ActiveInfo is the plain record it reads.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Map = System.Collections.Hashtable;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class HallActiveInfoContral : MonoBehaviour {

    public Text textTip;
    public Text time;
    public EventTriggerListener butt;
    
    public ActiveInfo _activeInfo;
    public ActiveInfo activeInfo
    {
        get
        {
            return _activeInfo;
        }
        set
        {
            _activeInfo = value;
            if (_activeInfo == null)
            {
                return;
            }
            textTip.text = value.textTip;
           
            // TextWidth resizes the grid from the label's current text, so the text must be
            // written before this call.
            textTip.GetComponent<TextWidth>().refashGridHight();

            if (string.IsNullOrEmpty(value.time))
            {
                time.text = string.Empty;
            }
            else
            {
                time.text = value.time;
            }

            if (value.function != null)
            {
                // The action is added rather than replaced, so assigning activeInfo twice with a
                // function subscribes both actions.
                butt.onClick += value.function;
            }

        }
    }

	// Use this for initialization
	void Start () {
	
	}
	void OnDestroy () {
	
	}
    public class ActiveInfo
    {
        public string textTip = string.Empty;
        public string time = string.Empty;
        public int id = -1;

        public EventTriggerListener.VoidDelegate function = null;
    }
}
