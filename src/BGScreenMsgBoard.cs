/// <summary>The on-screen log board that Debuger keeps a slot for; nothing shows it.</summary>
public class BGScreenMsgBoard { }
