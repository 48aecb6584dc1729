/*
 * Closes the bast help popup when a click lands outside it, and raises its label's depth by one
 * after a FrameDelayCall delay of 5.
 */
using System.Collections;
using UnityEngine;
using Cyrador;
using DG.Tweening;
using Map = System.Collections.Hashtable;

public class HallBastHelp : MonoBehaviour {

    public UILabel label;
    
    // Use this for initialization
    void Awake () {
        ClickOutsideEvent col = GetComponent<ClickOutsideEvent>();
        col.OnReceive += new ClickOutsideEvent.callback(Close);
        FrameDelayCall.Add(changeLabelDepth, 5);
	}
	
    void OnDestroy()
    {
        ClickOutsideEvent col = GetComponent<ClickOutsideEvent>();
        // Removing a new delegate for the same Close method on this object detaches the one added
        // in Awake.
        col.OnReceive -= new ClickOutsideEvent.callback(Close);
    }
  
    void changeLabelDepth()
    {
        if (label)
        {
            label.depth++;
        }
    }

    void Close()
    { 
        Destroy(gameObject);
    }
}
