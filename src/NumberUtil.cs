using System;
using System.Text.RegularExpressions;

public class NumberUtil
{
    private static Random random = new Random();

    /// <summary>A random int from min to max, both included.</summary>
    public static int randomInt(int min, int max)
    {
        return max <= min ? min : random.Next(min, max + 1);
    }

    /// <summary>Thousands separators in the integer part: "-1234567.5" gives "-1,234,567.5"; text that is no number comes back as it is.</summary>
    public static string formatAddDou(string num)
    {
        Match m = num == null ? Match.Empty : Regex.Match(num.Trim(), @"^([-+]?)(\d+)(\.\d+)?$");
        if (!m.Success) return num;
        string d = m.Groups[2].Value;
        for (int i = d.Length - 3; i > 0; i -= 3) d = d.Insert(i, ",");
        return m.Groups[1].Value + d + m.Groups[3].Value;
    }

    /// <summary>
    /// Like formatAddDou, but a whole number of more than maxLen digits (maxLen &gt; 0) is cut by
    /// thousands until it fits and gets K, M, B or T: (1234567890, 9) gives "1,234,567K",
    /// (123456, 4) gives "123K".
    /// </summary>
    public static string formatLongNumber(string num, int maxLen = 0)
    {
        long n;
        if (maxLen <= 0 || !long.TryParse(num, out n)) return formatAddDou(num);
        string units = " KMBT";
        int u = 0;
        while (Math.Abs(n).ToString().Length > maxLen && u < units.Length - 1) { n /= 1000; u++; }
        return formatAddDou(n.ToString()) + units.Substring(u, 1).Trim();
    }
}
