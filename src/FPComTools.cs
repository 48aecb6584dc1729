// The game's form checks (from their callers, the bank and mail forms): IsNumber tells a whole number of chips.
public class FPComTools
{
    /// <summary>True for a non-empty string of the digits 0-9 only (no sign, no point).</summary>
    public static bool IsNumber(string s)
    {
        if (string.IsNullOrEmpty(s)) return false;
        foreach (char c in s) if (c < '0' || c > '9') return false;
        return true;
    }
}
