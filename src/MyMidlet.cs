using System;

/// <summary>
/// The application object: the server address in use, the client version and provider that are
/// sent at connect and login, and the player's own record once logged in.
/// </summary>
public class MyMidlet
{
	public static MyMidlet instance;

	public static string IP;

	public static int PORT;

	public static string version = "2.3.2";

	public static sbyte PROVIDER;

	public static string AGENT = string.Empty;

	public static int BIG_PROVIDER;

	public static CPlayer myInfo;

	public static bool trainingSuccess;

	public MyMidlet()
	{
		// The provider and agent the server last sent (case -26) are kept between runs.
		int provider = Rms.loadRMSInt("provider");
		if (provider != -1)
		{
			MyMidlet.PROVIDER = (sbyte)provider;
		}
		string agent = Rms.loadRMSString("agent");
		if (agent != null)
		{
			MyMidlet.AGENT = agent;
		}
	}

	/// <summary>
	/// Hands the address to the host, which opens it (a page, an update or a phone number).
	/// </summary>
	public void platformRequest(string url)
	{
		Console.WriteLine("OPEN URL " + url);
	}

	public void notifyDestroyed()
	{
		Main.exit();
	}

	public void exit()
	{
		Main.exit();
	}
}
