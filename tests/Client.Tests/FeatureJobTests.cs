extern alias server;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Top-up, settings, links, dialogs and exit (J38, J40, J41, J44, J45) run from the program's start: guest login,
/// a new character, the town.
/// </summary>
public class FeatureJobTests
{
	/// <summary>Server screen, "Chơi mới", a new character, the town.</summary>
	private static string Town()
	{
		return "wait 6\ntap 432 300\nwait 4\ntap 344 150\ntype tester\ntap 438 504\nwait 5\n";
	}

	// The town panel's function tab (left soft key, then the tab).
	private const string Functions = "key F1\nwait 1\ntap 290 20\nwait 1\n";

	[Fact]
	public void J38_TopUpCardRefused()
	{
		using Jobs j = new Jobs();
		// The billing offer (-62) comes once the player is in town.
		Task push = Task.Run(() =>
		{
			SpinWait.SpinUntil(() => j.Log.Contains("OUT -98/10"), 60000);
			j.sv.command("payment");
		});
		// NPC "Đội trưởng" (two targets on from the nearest), "Nạp vàng", "Nạp thẻ", serial, card code.
		string o = j.Play(Town() + "key F2\nwait 0.5\nkey F2\nwait 0.5\nkey Return\nwait 1\nscreen\n"
			+ "key DownArrow\nkey DownArrow\nkey Return\nwait 1\nkey DownArrow\nkey Return\nwait 1\nscreen\n"
			+ "type AB123\nkey Return\ntype 98765\nkey Return\nwait 2\nscreen\n")[0];
		push.Wait();
		string[] s = o.Split("screen: ");
		Assert.Contains("Nạp vàng", s[1]);
		Assert.Contains("dialog: InputDlg", s[2]);
		Assert.Contains("Nạp vàng bằng thẻ cào", s[2]);
		Assert.Contains("Thẻ không hợp lệ", s[3]);
		Assert.Contains("IN  -62 len=15", j.Log);
		server::Character ch = j.sv.accounts.Find(a => a.ch != null).ch;
		Assert.Equal((j.sv.data.newXu, j.sv.data.newLuong), (ch.xu, ch.luong));
	}

	[Fact]
	public void J40_GraphicsSettingKeptAfterRestart()
	{
		using Jobs j = new Jobs();
		string dir = Jobs.DataDir();
		string list = "Local:127.0.0.1:" + j.port + ":0";
		// "Cài đặt", "Đồ họa thấp", OK to the restart notice ends the program.
		string first = Jobs.Player(list, Town() + Functions + "tap 134 418\nwait 1\nscreen\ntap 392 256\nwait 1\nscreen\nkey Return\nwait 2\nscreen\n", dir);
		string second = Jobs.Player(list, "wait 6\ntap 426 270\nwait 5\n" + Functions + "tap 134 418\nwait 1\nscreen\n", dir);
		string[] s = first.Split("screen: ");
		Assert.Equal(3, s.Length);
		Assert.Contains("Đồ họa thấp", s[1]);
		Assert.Contains("khởi động lại game", s[2]);
		Assert.Contains("screen: GameScrRPG", second);
		Assert.Contains("Đồ họa cao", second);
	}

	[Fact]
	public void J41_ForumLink()
	{
		using Jobs j = new Jobs();
		string o = j.Play(Town() + Functions + "tap 134 418\nwait 1\ntap 416 316\nwait 1\nscreen\n")[0];
		Assert.Contains("OPEN URL http://forum.example/", o);
		Assert.Contains("screen: GameScrRPG", o);
	}

	[Fact]
	public void J44_ChatDialogAndBubble()
	{
		using Jobs j = new Jobs();
		// The chat box (top right) takes the text; the server's echo shows it over the player for 3 s.
		string[] s = j.Play(Town() + "tap 950 10\nwait 1\nscreen\ntype xin chao\nkey Return\nwait 1\nscreen\nwait 4\nscreen\n")[0].Split("screen: ");
		Assert.Contains("dialog: InputDlg", s[1]);
		Assert.Contains(": Chat\n", s[1]);
		Assert.Contains("dialog: none", s[2]);
		Assert.Contains(": xin chao\n", s[2]);
		Assert.DoesNotContain("xin chao", s[3]);
		Assert.Contains("IN  -98/3 len=11", j.Log);
	}

	[Fact]
	public void J45_ExitByBackButtonAndPanel()
	{
		using Jobs j = new Jobs();
		// The back button asks first ("Có" is the left soft key); the panel's "Thoát" ends at once.
		string[] o = j.Play("wait 6\nkey Escape\nwait 0.5\nscreen\nkey F1\nwait 1\nscreen\n", Town() + Functions + "tap 146 562\nwait 1\nscreen\n");
		string[] back = o[0].Split("screen: ");
		Assert.Equal(2, back.Length);
		Assert.Contains("Bạn có muốn thoát ra không ?", back[1]);
		Assert.DoesNotContain("screen: ", o[1]);
		Assert.Contains("IN  -98/0", j.Log);
	}
}
