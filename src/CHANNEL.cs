/// <summary>Chat channels of SendButtonScript, as NChatMsg types: the table's chat goes out as a world
/// message (it shows as a bubble at the sender's seat), and so does the hall's (TYPE_ALL is the system's).</summary>
public static class CHANNEL
{
	public const byte SPORTS = NChatMsg.TYPE_WORLD;
	public const byte LOBBY = NChatMsg.TYPE_WORLD;
}
