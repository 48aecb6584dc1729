using System;
using System.Globalization;

/// <summary>Unix timestamps (seconds, as the server sends them) to and from local dates.</summary>
public class FPDateUtils
{
    public static long getCurTimestamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static long getTimeStamp(DateTime time)
    {
        return new DateTimeOffset(time).ToUnixTimeSeconds();
    }

    /// <summary>The local time of a timestamp given as text ("1500000000"; a fraction is dropped).</summary>
    public static DateTime getTime(string timeStamp)
    {
        long secs = (long)double.Parse(timeStamp, CultureInfo.InvariantCulture);
        return DateTimeOffset.FromUnixTimeSeconds(secs).LocalDateTime;
    }

    /// <summary>A timestamp as local time in a .NET date format: getMyDate("MM-dd HH:mm", "1500000000").</summary>
    public static string getMyDate(string format, string timeStamp)
    {
        return getTime(timeStamp).ToString(format, CultureInfo.InvariantCulture);
    }
}
