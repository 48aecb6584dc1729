// The single-player offer (from HallSceneManager and HallFloatChatMsg): setInfo(end, offer1, offer2) shows the two pay
// offers of the server settings (name, price "money", former price "omoney") and counts down to the offer's end
// (server seconds against HallInfo.systime); the panel closes when the time is up or on its close button.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Cyrador.Game;

public class BJPreferentialValuePanel : MonoBehaviour
{
	public Text timeText;
	public Text[] nameTexts, priceTexts, oldPriceTexts;
	public UUIEventListener closeButt;
	private int endTime;

	void Start () { closeButt.onClick += g => Destroy (gameObject); }

	public void setInfo (int all_time, Hashtable offer1, Hashtable offer2)
	{
		endTime = all_time;
		Hashtable[] offers = { offer1 ?? new Hashtable (), offer2 ?? new Hashtable () };
		for (int i = 0; i < 2; i++) {
			nameTexts [i].text = Convert.ToString (offers [i] ["name"]);
			priceTexts [i].text = "$" + offers [i] ["money"];
			oldPriceTexts [i].text = "$" + offers [i] ["omoney"];
		}
		CancelInvoke ();
		InvokeRepeating ("countdown", 0, 1);
	}

	void countdown ()
	{
		int left = endTime - HallInfo.instance.systime;
		if (left <= 0) {
			Destroy (gameObject);
			return;
		}
		timeText.text = (left / 3600).ToString ("00") + ":" + (left / 60 % 60).ToString ("00") + ":" + (left % 60).ToString ("00");
	}
}
