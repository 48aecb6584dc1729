/*
 * Holds the text fields for one ranking row: rank, likes, nickname and prize.
 */
using UnityEngine;
using UnityEngine.UI;

public class HallDianZanTipItem : MonoBehaviour {
    public Text rankTxt;
    public Text zanTimes;
    public Text nickName;
    public Text PrizeTxt;
	// Use this for initialization
	void Start () {
	
	}
	
}
