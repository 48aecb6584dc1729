/// <summary>
/// Codes use underscore form, such as zh_TW, matching the field names.
/// </summary>
public static class Locale {
	// 简体
	public static string zh_CN = "zh_CN";
	// zh_TW 台灣正體 
	public static string zh_TW = "zh_TW";
	// zh_HK 香港正體 
	public static string zh_HK = "zh_HK";
	// 英語
	public static string en_US = "en_US";
	// 英國英語
	public static string en_UK = "en_UK";
	// 日本语
	public static string ja_JP = "ja_JP";
	// France
	public static string fr_FR = "fr_FR";
}
