/// <summary>Checks of typed-in amounts (mail chips, bank).</summary>
public static class FPComTools
{
	/// <summary>True for one or more decimal digits and nothing else (UserData.IsNumber).</summary>
	public static bool IsNumber(string str)
	{
		return UserData.IsNumber(str);
	}
}
