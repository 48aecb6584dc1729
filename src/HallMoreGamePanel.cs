/*
 * Shows a panel of more-game entries. On Start it requests a JSON table from the server, and the
 * callback copies each game's URL from that table into the HallMoreGameItem in a fixed slot of
 * games. The static intance is set in Awake and cleared by closeClick, and the callback checks it,
 * so a reply that arrives after the panel has closed changes nothing.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class HallMoreGamePanel : MonoBehaviour {

	public GameObject[] games;
	
	private string url = Configs.CyradorUrl + "/api/version/more_game?platform=andriod";
	public static HallMoreGamePanel intance = null;
	
	void Awake()
	{
		intance = this;
	}

	void Start () {
		requireUrl();
		boxImage.onClick += closeClick;
	}

	private void requireUrl()
	{
		BGHttpRequest.simpleRequest (new HttpRequestCallBack (callBack), BGHttpRequest.RequestType.TEXT, url);
	}
	public  UUIEventListener boxImage;

	public void closeClick(GameObject obj)
	{
		SoundsManager.Tap ();
		GameObject.Destroy (intance.gameObject);
		intance = null;
	}
	
	private void callBack(object data)
	{
		if (data == null)
			return;
		string stateStr = data.ToString();
		Hashtable obj = (Hashtable)MiniJSON.jsonDecode (stateStr);
		Debug.LogError("HallMoreGamePanel---" + url+"-------"+obj.toJson() );
		if (intance == null)
			return;

		// Keys map to slots out of order ("6"→0, "9"→1, "8"→2, "13"→3, "15"→4, "12"→5), so games
		// needs at least six entries. A missing key yields an empty URL, because Convert.ToString
		// of null is an empty string.
		string s6 = Convert.ToString(obj["6"]);
		games[0].GetComponent<HallMoreGameItem>().url = s6;

		string s8 = Convert.ToString(obj["8"]);
		games[2].GetComponent<HallMoreGameItem>().url = s8;

		string s9 = Convert.ToString(obj["9"]);
		games[1].GetComponent<HallMoreGameItem>().url = s9;

		string s12 = Convert.ToString(obj["12"]);
		games[5].GetComponent<HallMoreGameItem>().url = s12;

		string s13 = Convert.ToString(obj["13"]);
		games[3].GetComponent<HallMoreGameItem>().url = s13;

		string s15 = Convert.ToString(obj["15"]);
		games[4].GetComponent<HallMoreGameItem>().url = s15;
	}
}
