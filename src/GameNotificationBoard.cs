using System.Collections.Generic;

/// <summary>
/// The table's notice board: notices wait in messageslevel, the highest level ahead of the normal ones,
/// each kept with its level.
/// </summary>
public static class GameNotificationBoard
{
	public enum MessageLevel { Normal_level, Highest_level }

	public static readonly List<KeyValuePair<string, MessageLevel>> messageslevel = new List<KeyValuePair<string, MessageLevel>>();

	public static void showBoard(string text, MessageLevel level)
	{
		int at = level == MessageLevel.Highest_level ? messageslevel.FindIndex(m => m.Value != MessageLevel.Highest_level) : -1;
		messageslevel.Insert(at < 0 ? messageslevel.Count : at, new KeyValuePair<string, MessageLevel>(text, level));
	}
}
