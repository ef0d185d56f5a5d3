extern alias server;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Top-up, settings, links, the battle map, dialogs and exit (J38, J40–J45) run from the program's start: guest
/// login, a new character, the town.
/// </summary>
public class FeatureJobTests
{
	/// <summary>Sends a server stdin command once a player is in town.</summary>
	private static void InTown(Jobs j, string command)
	{
		for (int i = 0; i < 600 && !j.sv.all().Exists(c => c.townIndex >= 0); i++)
		{
			Thread.Sleep(100);
		}
		j.sv.command(command);
	}

	// The town panel's function tab (left soft key, then the tab).
	private const string Functions = "key F1\nwait 1\ntap 290 20\nwait 1\n";

	[Fact]
	public void J38_TopUpCardRefused()
	{
		using Jobs j = new Jobs();
		// The billing offer (-62) comes once the player is in town.
		Task push = Task.Run(() => InTown(j, "payment"));
		// NPC "Đội trưởng" (two targets on from the nearest), "Nạp vàng", "Nạp thẻ", serial, card code.
		string o = j.Play(Jobs.Town("tester") + "key F2\nwait 0.5\nkey F2\nwait 0.5\nkey Return\nwait 1\nscreen\n"
			+ "key DownArrow\nkey DownArrow\nkey Return\nwait 1\nkey DownArrow\nkey Return\nwait 1\nscreen\n"
			+ "type AB123\nkey Return\ntype 98765\nkey Return\nwait 2\nscreen\nkey Return\nwait 0.5\nscreen\n")[0];
		push.Wait();
		string[] s = o.Split("screen: ");
		Assert.Contains("Nạp vàng", s[1]);
		Assert.Contains("dialog: InputDlg", s[2]);
		Assert.Contains("Nạp vàng bằng thẻ cào", s[2]);
		Assert.Contains("Thẻ không hợp lệ", s[3]);
		Assert.Contains("dialog: none", s[4]);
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
		string first = Jobs.Player(list, Jobs.Town("tester") + Functions + "tap 134 418\nwait 1\nscreen\ntap 392 256\nwait 1\nscreen\nkey Return\nwait 2\nscreen\n", dir);
		string second = Jobs.Player(list, "wait 6\ntap 426 270\nwait 5\n" + Functions + "tap 134 418\nwait 1\nscreen\n", dir);
		string[] s = first.Split("screen: ");
		Assert.Equal(3, s.Length);
		Assert.Contains("Đồ họa thấp", s[1]);
		// The panel's frame and its tabs' images.
		Assert.Contains("\nfill 0,0 352x640 #004072\n", s[1]);
		Assert.Matches("\nimage 2,4 32x32 32x32 #[0-9]+\n", s[1]);
		Assert.Contains("khởi động lại game", s[2]);
		Assert.Contains("screen: GameScrRPG", second);
		Assert.Contains("Đồ họa cao", second);
	}

	[Fact]
	public void J41_ForumLink()
	{
		using Jobs j = new Jobs();
		string o = j.Play(Jobs.Town("tester") + Functions + "tap 134 418\nwait 1\ntap 416 316\nwait 1\nscreen\n")[0];
		Assert.Contains("OPEN URL http://forum.example/", o);
		Assert.Contains("screen: GameScrRPG", o);
	}

	[Fact]
	public void J43_WideViewAndForceSettings()
	{
		using Jobs a = new Jobs(), b = new Jobs();
		// Stored mod settings (this client version's records are kept): wide view, force limit 10, charge at half speed.
		string dir = Jobs.DataDir();
		Directory.CreateDirectory(dir);
		foreach ((string name, int v) in new[] { ("2.3.2", 1), ("modGocRong", 1), ("modLucMax", 10), ("modTocDo", 50) })
		{
			File.WriteAllBytes(Path.Combine(dir, name), new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
		}
		// Training at NPC "Đội trưởng"; fire held 1 s, then 3 s on the next turn.
		string script = Jobs.Town("tester") + "key F2\nwait 0.5\nkey F2\nwait 0.5\nkey Return\nwait 1\nkey DownArrow\nkey Return\nwait 6\nscreen\nkey Return 1\nwait 8\nkey Return 3\nwait 3\n";
		Task<string> mod = Task.Run(() => Jobs.Player("Local:127.0.0.1:" + a.port + ":0", script, dir));
		string plain = Jobs.Player("Local:127.0.0.1:" + b.port + ":0", script);
		Assert.InRange(Spread(mod.Result) * 10, Spread(plain) * 6 - 20, Spread(plain) * 6 + 20);
		// The map's tiles (300x40 game pixels) drawn at 0.6 of their size.
		Assert.Contains(" 600x80 600x80 #", plain);
		Assert.Contains(" 360x48 600x80 #", mod.Result);
		Assert.DoesNotContain(" 600x80 600x80 #", mod.Result);
		Assert.Matches("force [0-9]:", a.Log.Split("SHOT")[1]);
		Assert.Contains("force 10:", a.Log.Split("SHOT")[2]);
		Assert.Matches("force 1[4-6]:", b.Log.Split("SHOT")[1]);
		Assert.Contains("force 30:", b.Log.Split("SHOT")[2]);
	}

	/// <summary>Horizontal distance between the two players' HP labels on the battle screen.</summary>
	private static int Spread(string o)
	{
		MatchCollection m = Regex.Matches(o, "text (-?[0-9]+),-?[0-9]+: 1000\n");
		Assert.Equal(2, m.Count);
		return System.Math.Abs(int.Parse(m[1].Groups[1].Value) - int.Parse(m[0].Groups[1].Value));
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	public void J42_MapZoomedAndRebuiltAfterCrater(int zoom)
	{
		using Jobs j = new Jobs();
		// The screen at this zoom (the game keeps 480x320 pixels, so the taps scale); a shot level with half force
		// falls into the ground of the map's middle tile (300x40 game pixels, drawn 1:1 from its zoomed image).
		string script = Regex.Replace(BattleJobTests.Battle, "tap ([0-9]+) ([0-9]+)", m => "tap " + int.Parse(m.Groups[1].Value) * zoom / 2 + " " + int.Parse(m.Groups[2].Value) * zoom / 2);
		string[] s = Jobs.Player("Local:127.0.0.1:" + j.port + ":0", script + "screen\nkey RightArrow 0.5\nwait 1\nkey Return 1\nwait 7\nscreen\n", null, "--size " + 480 * zoom + "x" + 320 * zoom).Split("screen: ");
		string tile = "image (-?[0-9]+),-?[0-9]+ " + 300 * zoom + "x" + 40 * zoom + " " + 300 * zoom + "x" + 40 * zoom + " #([0-9]+)\n";
		MatchCollection a = Regex.Matches(s[1], tile), b = Regex.Matches(s[2], tile);
		Assert.Equal(3, a.Count);
		Assert.Equal(3, b.Count);
		// The cratered tile is a new image in the same place (the view moved by the same as its neighbours).
		Assert.Equal((a[0].Groups[2].Value, a[2].Groups[2].Value), (b[0].Groups[2].Value, b[2].Groups[2].Value));
		Assert.NotEqual(a[1].Groups[2].Value, b[1].Groups[2].Value);
		Assert.Equal(int.Parse(a[1].Groups[1].Value) - int.Parse(a[0].Groups[1].Value), int.Parse(b[1].Groups[1].Value) - int.Parse(b[0].Groups[1].Value));
	}

	[Fact]
	public void J44_DialogsPopupsAndTips()
	{
		using Jobs j = new Jobs();
		Task push = Task.Run(() => InTown(j, "info Bảo trì lúc 22h"));
		// On a phone a tap on the new character's name field opens the game's keyboard: "k", "i", "e", "u", OK. The chat
		// box (top right) opens it too: "h", "i", its OK closes it; the server's echo shows over the player for 3 s;
		// then training at NPC "Đội trưởng" waits on the tips screen.
		string name = "wait 6\ntap 432 300\nwait 4\ntap 474 170\nwait 1\ntap 765 457\ntap 717 387\ntap 241 387\ntap 623 387\ntap 855 597\nwait 0.5\ntap 438 504\nwait 6\n";
		string[] s = Jobs.Player("Local:127.0.0.1:" + j.port + ":0", name + "tap 950 10\nwait 1\nscreen\ntap 575 457\ntap 718 386\ntap 860 597\nwait 0.5\nscreen\n"
			+ "key Return\nwait 1\nscreen\nwait 4\nscreen\nkey F2\nwait 0.5\nkey F2\nwait 0.5\nkey Return\nwait 1\nkey DownArrow\nkey Return\nscreen\n", null, "--phone").Split("screen: ");
		push.Wait();
		Assert.Contains("dialog: InputDlg", s[1]);
		Assert.Contains(": Chat\n", s[1]);
		Assert.Contains(": Hệ thống: Bảo trì lúc 22h\n", s[1]);
		Assert.Contains(": Xoa\n", s[1]);
		Assert.Contains(": hi\n", s[2]);
		Assert.DoesNotContain(": Xoa\n", s[2]);
		Assert.Contains("dialog: none", s[3]);
		Assert.Contains(": hi\n", s[3]);
		Assert.DoesNotContain(": hi\n", s[4]);
		Assert.StartsWith("WaitingScr", s[5]);
		Assert.Matches("\ntext [0-9]+,[0-9]+: [^\n]{20,}\n", s[5]);
		Assert.Contains("IN  -98/3 len=5", j.Log);
		Assert.Contains(j.sv.accounts, a => a.ch?.name == "kieu");
	}

	[Fact]
	public void J45_ExitByBackButtonAndPanel()
	{
		using Jobs j = new Jobs();
		// The back button asks first ("Có" is the left soft key); the panel's "Thoát" ends at once.
		string[] o = j.Play("wait 6\nkey Escape\nwait 0.5\nscreen\nkey F1\nwait 1\nscreen\n", Jobs.Town("tester") + Functions + "tap 146 562\nwait 1\nscreen\n");
		string[] back = o[0].Split("screen: ");
		Assert.Equal(2, back.Length);
		Assert.Contains("Bạn có muốn thoát ra không ?", back[1]);
		Assert.DoesNotContain("screen: ", o[1]);
		Assert.Contains("IN  -98/0", j.Log);
	}
}
