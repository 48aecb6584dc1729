// Small types of the game that their callers name and nothing declares.

/// <summary>A sort key of SortTemplate: a property name and a direction.</summary>
public struct SortOrder
{
    public enum Direction { ASC = 0, DESC }
    public string name;
    public Direction direction;
}

/// <summary>A click of UIButtonHelper or GrayHelper.</summary>
public delegate void OnClickHelperHandler();

/// <summary>Tells the language's listeners that it changed.</summary>
public class LangHandler
{
    public delegate void LangChangeHandler();
    public event LangChangeHandler handler;
    public void Handle() { if (handler != null) handler(); }
}

/// <summary>A playing card: suit (Type), rank 2..14 (Num) and sprite name (Sname).</summary>
public class Pokercard
{
    public int Type;
    public int Num;
    public string Sname;
}

/// <summary>Native commands sent with ExternalInterface.callExtern.</summary>
public static class ExternalInterfaceCallType
{
    /// <summary>An in-app purchase (as ExternalInterface.CMDID_UNITY_AND_IOS_PAY_ITEM).</summary>
    public const int PAY_INNER_EXCDRO = 7;
}
