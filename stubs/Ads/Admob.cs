// Stand-in for the ad service (AdMob) of the phone builds: it loads no ad and shows none.

/// <summary>
/// The ad service as mSystem reaches it. No ad is ever loaded, so the game's ad offer stays off.
/// </summary>
public class Admob
{
	public static bool load(string publicID)
	{
		return false;
	}

	public static void show(bool isShow)
	{
	}
}
