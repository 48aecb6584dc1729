/*
 * Keeps at most one tracked message box, built from a prefab loaded out of Resources and placed
 * under a caller's panel. A box still marked shown is replaced. The plain overload destroys it
 * outright, while the callback overload closes it through OnClick so that its callback still runs.
 */
using UnityEngine;

public static  class GameMessageBoxBuilder{

	private static GameObject currentMessageBox;
	
	/// <summary>
	/// This flag is public and is also cleared by GameMessageBox when a box closes.
	/// </summary>
	public static bool currentIsShow = false;
	
	public static void setCurrentShow(bool isShow)
	{
		currentIsShow = isShow;
	}

	public static  void show(GameObject panel, string msgText)
	{
		if (GameMessageBoxBuilder.currentIsShow&&currentMessageBox != null) {
			GameObject.DestroyImmediate(currentMessageBox);
		}
		currentIsShow = true;
		GameObject msgBox = Object.Instantiate(gameMessageBoxPerfab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		// Reparenting keeps the world transform, so scale and position are then reset in
		// panel-local terms.
		msgBox.transform.parent = panel.transform;
		msgBox.transform.localScale = new Vector3(1, 1, 1);
		msgBox.transform.localPosition = new Vector3(0, 0, -22);
		BGTools.FindChild(msgBox, "Button").GetComponent<GameMessageBox>().showMessage(msgText);
		currentMessageBox = msgBox;
	}

	public static  void show(GameObject panel, string msgText,GameMessageBox.ShowDone callBack)
	{
		if (GameMessageBoxBuilder.currentIsShow&&currentMessageBox != null&&currentMessageBox.GetComponentInChildren<GameMessageBox>() != null) {
			currentMessageBox.GetComponentInChildren<GameMessageBox>().OnClick();
		}
		currentIsShow = true;
		GameObject msgBox = Object.Instantiate(gameMessageBoxPerfab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		msgBox.transform.parent = panel.transform;
		msgBox.transform.localScale = new Vector3(1, 1, 1);
		msgBox.transform.localPosition = new Vector3(0, 0, -22);
		BGTools.FindChild(msgBox, "Button").GetComponent<GameMessageBox>().showMessage(msgText,callBack);
		currentMessageBox = msgBox;
	}
	
	/// <summary>
	/// A static initialiser runs before the first static call, so the prefab is loaded once and
	/// shared by both show overloads.
	/// </summary>
	private static GameObject gameMessageBoxPerfab = Resources.Load("BaccaratMessageBox")as GameObject;

}
