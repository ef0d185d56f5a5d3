using UnityEngine;

/// <summary>
/// The client's log lines; they go to standard error through Debug.
/// </summary>
public class Cout
{
	public static void println(string s)
	{
		Debug.Log(s);
	}

	public static void LogError(string s)
	{
		Debug.LogError(s);
	}

	public static void LogError2(string s)
	{
		Debug.LogError(s);
	}

	/// <summary>
	/// For what a catch block swallowed.
	/// </summary>
	public static void LogTryCatch(string s)
	{
		Debug.LogError(s);
	}
}
