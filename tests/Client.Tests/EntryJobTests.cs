extern alias server;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Entry jobs J1–J14 and J39, each run from the program's start against the server stand-in.</summary>
public class EntryJobTests
{
	// From the server screen: "Chơi mới" (a new guest), then a named character, into town.
	const string NewChar = "wait 6\ntap 432 300\nwait 4\ntap 344 144\ntype linh01\ntap 438 504\nwait 6\n";

	static server::Account Acc(string user, string pass, string name)
	{
		return new server::Account { user = user, pass = pass, ch = new server::Character { id = 500 + name.Length, name = name } };
	}

	// Server screen, "Chọn tài khoản", the two fields (down moves to the password), OK, then "Chơi TK: <user>".
	static string Login(string user, string pass)
	{
		return "wait 6\ntap 396 360\nwait 1\ntype " + user + "\nkey DownArrow\ntype " + pass + "\ntap 380 494\nwait 1\ntap 432 300\nwait 5\nscreen\n";
	}

	[Fact]
	public void J01_PickServer()
	{
		server::GameServer b = new server::GameServer();
		StringWriter bl = new StringWriter();
		b.log = TextWriter.Synchronized(bl);
		int bp = b.Start(Jobs.FreePort());
		try
		{
			using Jobs j = new Jobs();
			// The menu row is tapped left of the buttons under it.
			string o = Jobs.Player("A:127.0.0.1:" + j.port + ":0,B:127.0.0.1:" + bp + ":0", "wait 6\ntap 450 428\nwait 1\nscreen\ntap 100 316\nwait 4\nscreen\n");
			string[] s = o.Split("screen: ");
			Assert.Contains("Máy chủ: A", s[1]);
			Assert.Contains(": B", s[1]);
			Assert.Contains("Máy chủ: B", s[2]);
			Assert.Contains("IN  114", bl.ToString());
			Assert.Contains("OUT -60/0", bl.ToString());
		}
		finally
		{
			b.Stop();
		}
	}

	[Fact]
	public void J02_GuestNewThenContinue()
	{
		using Jobs j = new Jobs();
		string dir = Jobs.DataDir(), sl = "Local:127.0.0.1:" + j.port + ":0";
		string o = Jobs.Player(sl, "wait 6\nscreen\ntap 432 300\nwait 4\nscreen\n", dir);
		Assert.Contains("Chơi mới", o);
		Assert.Contains("screen: CreateCharScr", o);
		Assert.Contains("OUT -58", j.Log);
		// The stored guest id logs in again ("Chơi tiếp"), no new guest.
		o = Jobs.Player(sl, "wait 6\nscreen\ntap 432 300\nwait 4\nscreen\n", dir);
		Assert.Contains("Chơi tiếp", o);
		Assert.Contains("screen: CreateCharScr", o);
		Assert.Single(j.sv.accounts);
	}

	[Fact]
	public void J03_DownloadDataPack()
	{
		using Jobs j = new Jobs();
		j.sv.data.vBig = 1;
		string o = j.Play("wait 6\nscreen\ntap 440 430\nwait 3\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Tải dữ liệu", s[1]);
		Assert.Contains("Chơi mới", s[2]);
		Assert.Contains("OUT -60/1", j.Log);
		Assert.Contains("OUT -60/2", j.Log);
	}

	[Fact]
	public void J04_AccountLogin()
	{
		using Jobs j = new Jobs();
		j.sv.accounts.Add(Acc("hung01", "matkhau", "Hùng"));
		j.sv.accounts.Add(Acc("lan02", "bimat", "Lan"));
		string[] o = j.Play(Login("hung01", "matkhau"), Login("lan02", "sai"), Login("lan02", ""));
		Assert.Contains("screen: GameScrRPG", o[0]);
		Assert.Contains("Hùng", o[0]);
		Assert.Contains("Sai mật khẩu.", o[1]);
		// An empty password sends nothing: the login screen waits with the password field focused.
		Assert.Contains("screen: LoginScr", o[2]);
		Assert.Equal(2, j.Log.Split('\n').Count(l => l.StartsWith("IN  1 ")));
	}

	[Fact]
	public void J05_DataSyncWhenVersionsDiffer()
	{
		using Jobs j = new Jobs();
		string dir = Jobs.DataDir(), sl = "Local:127.0.0.1:" + j.port + ":0";
		Jobs.Player(sl, "wait 6\n", dir);
		Assert.Contains("OUT -38", j.Log);
		Assert.Contains("OUT -31", j.Log);
		int n = j.Log.Length;
		// Stored versions are kept: only the changed item data is asked again, then loading ends (-37).
		j.sv.data.vItem = 2;
		string o = Jobs.Player(sl, "wait 6\ntap 432 300\nwait 4\nscreen\n", dir);
		string later = j.Log.Substring(n);
		Assert.DoesNotContain("IN  -38", later);
		Assert.DoesNotContain("IN  -31", later);
		Assert.Contains("IN  -32", later);
		Assert.Contains("IN  -37", later);
		Assert.Contains("screen: CreateCharScr", o);
	}

	[Fact]
	public void J07_CreateCharacter()
	{
		using Jobs j = new Jobs();
		string o = j.Play(NewChar + "screen\n")[0];
		Assert.Contains("screen: GameScrRPG", o);
		Assert.Contains("linh01", o);
		Assert.Contains("IN  -99", j.Log);
		// A name in use is refused; the player stays on the screen to pick another.
		o = j.Play(NewChar + "screen\n")[0];
		Assert.Contains("screen: CreateCharScr", o);
		Assert.Contains("Tên nhân vật đã có người dùng", o);
	}

	[Fact]
	public void J12_TownWalkAndNpc()
	{
		using Jobs j = new Jobs();
		string o = j.Play(NewChar + "screen\nkey RightArrow 0.5\nwait 1\nscreen\nkey Return\nwait 1\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.StartsWith("GameScrRPG", s[1]);
		Assert.Contains("Quân nhu", s[1]);
		Assert.Contains("Gián điệp", s[1]);
		// Standing on the town ground before and after the walk (a fall leaves the name far lower).
		Assert.Matches(@"text \d+,220: linh01", s[1]);
		Assert.Matches(@"text \d+,220: linh01", s[2]);
		Assert.Contains("IN  -98/2", j.Log);
		// Fire talks to the nearest NPC: Tình báo's own menu.
		Assert.Contains("Đồng chí cần tìm thông tin gì?", s[3]);
		Assert.Contains("Xếp hạng", s[3]);
	}
}
