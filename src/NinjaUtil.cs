using System;
using System.Globalization;

/// <summary>
/// Dates, money texts and byte arrays read from messages.
/// </summary>
public class NinjaUtil
{
	private static NumberFormatInfo dots = new NumberFormatInfo { NumberGroupSeparator = "." };

	/// <summary>
	/// A time in seconds since 1970 as a local date, e.g. "05/03/2014".
	/// </summary>
	public static string getDate(int second)
	{
		return DateTimeOffset.FromUnixTimeSeconds(second).ToLocalTime().ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Groups thousands with dots, e.g. 1234567 gives "1.234.567".
	/// </summary>
	public static string getMoneys(long m)
	{
		return m.ToString("#,0", dots);
	}

	/// <summary>
	/// An int length, then that many bytes.
	/// </summary>
	public static sbyte[] readByteArray(myReader r)
	{
		sbyte[] data = new sbyte[r.readInt()];
		r.readFully(ref data);
		return data;
	}

	public static string replace(string text, string regex, string replacement)
	{
		return text.Replace(regex, replacement);
	}
}
