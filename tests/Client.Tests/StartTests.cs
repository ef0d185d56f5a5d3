/*
 * Runs the player against a local port, checking the screen dumps for the splash screen, then a
 * connection-failure message.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashThenConnectionFailed()
	{
		string output = Jobs.Player("Local:127.0.0.1:" + Jobs.FreePort() + ":0", "wait 3\nscreen\nwait 8\nscreen\n");
		string[] screens = output.Split("screen: ");
		// Two "screen" commands give three pieces, because the text before the first marker is the
		// empty or unused first piece.
		Assert.Equal(3, screens.Length);
		Assert.StartsWith("SplashScr", screens[1]);
		Assert.Contains("Kết nối thất bại", screens[2]);
	}
}
