using UnityEngine;

/// <summary>
/// Turns lengths of the 1024x768 design into screen pixels, as touch positions come.
/// </summary>
public static class ScreenTools
{
	public static float getLocalX(float x) { return x * Screen.width / 1024f; }
	public static float getLocalY(float y) { return y * Screen.height / 768f; }
}
