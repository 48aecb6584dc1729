/*
 * Shows a message that starts its colour tweens one second after display. It closes on click or
 * through TweenDone. Either path clears the builder's shown flag, runs the optional callback once
 * and destroys the parent box.
 */
using UnityEngine;
using System.Collections;

public class GameMessageBox : MonoBehaviour {

	public UILabel label;
	public GameObject parent;
	public   delegate void ShowDone();

	public ShowDone showDone;

	public void showMessage(string message)
	{
		this.label.Text = message;
		StartCoroutine("startCount1Min");
	}
	
	public void showMessage(string message,ShowDone callback)
	{
		this.label.Text = message;
		this.showDone = callback;
		StartCoroutine("startCount1Min");

	}

	IEnumerator startCount1Min(){
		yield return new WaitForSeconds(1);
		startTween();
	}

	public void startTween()
	{
		label.GetComponent<TweenColor>().enabled = true;
		gameObject.GetComponent<TweenColor>().enabled = true;
	}
	
	public void OnClick()
	{
		// This stops a box that is clicked within the first second from still starting its fade.
		this.StopCoroutine("startCount1Min");

		GameMessageBoxBuilder.setCurrentShow(false);
		if(this.showDone != null)
		{
			this.showDone();
			this.showDone = null;
		}
		GameMessageBoxBuilder.currentIsShow = false;
		Destroy(parent);
	}

	/// <summary>
	/// This is the same teardown as OnClick, without stopping the coroutine.
	/// </summary>
	void TweenDone()
	{
		GameMessageBoxBuilder.setCurrentShow(false);
		if(this.showDone != null)
		{
			this.showDone();
			this.showDone = null;
		}
		GameMessageBoxBuilder.currentIsShow = false;
		Destroy(parent);
	}
}
