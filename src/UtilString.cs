/// <summary>
/// String helpers for numbers shown on screen.
/// </summary>
public class UtilString
{
	/// <summary>
	/// Puts a comma between each group of three digits, keeping a leading minus sign.
	/// </summary>
	public static string CommaFormat(string value)
	{
		string sign = "";
		if (value.StartsWith("-"))
		{
			sign = "-";
			value = value.Substring(1);
		}
		string result = "";
		for (int i = 0; i < value.Length; i++)
		{
			if (i > 0 && (value.Length - i) % 3 == 0)
			{
				result += ",";
			}
			result += value[i];
		}
		return sign + result;
	}
}
