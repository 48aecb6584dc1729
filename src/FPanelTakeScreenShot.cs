using UnityEngine;

/// <summary>Where the screen shot that a QQ/Sina feed shares (its "localUrl") is kept: a PNG in the app's files folder.</summary>
public static class FPanelTakeScreenShot
{
	public static string PngPath { get { return Application.persistentDataPath + "/ScreenShot.png"; } }
}
