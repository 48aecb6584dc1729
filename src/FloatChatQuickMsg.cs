/// <summary>A quick-chat phrase sent by this player: the next world message's seat bubble shows chatstr.</summary>
public static class FloatChatQuickMsg
{
	public static bool Quickchat;
	public static string chatstr = string.Empty;
}
