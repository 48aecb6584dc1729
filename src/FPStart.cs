/*
 * Shows a button's target on press, first hiding the parent options controller for the settings
 * button, and ignores repeat presses until a delayed SetClick call sets haveClick back to true.
 */
using UnityEngine;

public class FPStart : MonoBehaviour
{
	public void OnPress()
	{
		if (base.gameObject.name == "SettingsButton")
		{
			base.gameObject.transform.parent.gameObject.GetComponent<BJGameOptionsController>().hide();
			base.gameObject.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		// Presses that arrive during the delay skip target activation entirely.
		if (this.haveClick)
		{
			this.haveClick = false;
			UIButtonMessage buttonMessage = base.gameObject.GetComponent<UIButtonMessage>();
			if (buttonMessage != null)
			{
				buttonMessage.target.SetActive(true);
			}
			FrameDelayCall.Add(new FrameDelayCall.DelayCall(this.SetClick), 30, this, false, false);
		}
	}

	private void SetClick()
	{
		this.haveClick = true;
	}

	public bool haveClick = true;
}
