extern alias server;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>Entry jobs J1–J14 and J39, each run from the program's start against the server stand-in.</summary>
public class EntryJobTests
{
	// From the server screen: "Chơi mới" (a new guest), then a named character, into town.
	static readonly string NewChar = Jobs.Town("linh01");

	// Server stand-in commands (standard input lines), given `ms` after the log holds `count` lines with `seen`.
	static void After(Jobs j, string seen, int count, int ms, params string[] cmds)
	{
		Task.Run(() =>
		{
			for (int t = 0; t < 900 && Regex.Matches(j.Log, Regex.Escape(seen)).Count < count; t++)
			{
				Thread.Sleep(100);
			}
			Thread.Sleep(ms);
			Array.ForEach(cmds, j.sv.command);
		});
	}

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
			// The menu row lies over the "Chơi mới" button: the tap picks the server only.
			string o = Jobs.Player("A:127.0.0.1:" + j.port + ":0,B:127.0.0.1:" + bp + ":0", "wait 6\ntap 450 428\nwait 1\nscreen\ntap 472 316\nwait 4\nscreen\n");
			string[] s = o.Split("screen: ");
			Assert.Contains("Máy chủ: A", s[1]);
			Assert.Contains(": B", s[1]);
			Assert.StartsWith("ServerListScreen", s[2]);
			Assert.Contains("Máy chủ: B", s[2]);
			Assert.Matches("\nimage [0-9]+,[0-9]+ 32x32 32x32 #[0-9]+\n", s[2]);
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
		// It logs in as the new guest did: the stored id and an empty password.
		string[] logins = j.Log.Split('\n').Where(l => l.StartsWith("IN  1 ")).Select(l => l.Split(" #")[0]).ToArray();
		Assert.Equal(logins[0], logins[1]);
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
		// The sprites at the feet of the seven NPCs and the player: each one drawn elsewhere after the walk.
		MatchCollection feet = Regex.Matches(s[1], @"\nimage -?\d+,254 16x16 16x16 #\d+\n");
		Assert.Equal(8, feet.Count);
		Assert.All(feet, m => Assert.DoesNotContain(m.Value, s[2]));
		Assert.Contains("IN  -98/2", j.Log);
		// Fire talks to the nearest NPC: Tình báo's own menu.
		Assert.Contains("Đồng chí cần tìm thông tin gì?", s[3]);
		Assert.Contains("Xếp hạng", s[3]);
	}

	[Fact]
	public void J06_Register()
	{
		using Jobs j = new Jobs();
		// Đội trưởng (double tap), "Đăng ký" (the session closes; the client resumes it 5-10 s later), name and a
		// password with a capital, "Đăng ký", "Đồng ý"; then the client logs in with the password in lower case.
		string o = j.Play(NewChar + "tap 852 294\ntap 852 294\nwait 1\nkey Return\nwait 10\ntype linh01\nkey DownArrow\ntype Matkhau\ntap 360 494\nwait 1\nscreen\ntap 380 560\nwait 5\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Tên tài khoản: linh01", s[1]);
		Assert.StartsWith("GameScrRPG", s[2]);
		server::Account a = Assert.Single(j.sv.accounts);
		Assert.Equal("linh01", a.user);
		Assert.False(a.guest);
		Assert.Equal("linh01", a.ch.name);
		Assert.Contains("OUT -127/1", j.Log);
	}

	[Fact]
	public void J08_PersonalForm()
	{
		using Jobs j = new Jobs();
		After(j, "OUT -98/0", 1, 1000, "form 0");
		After(j, "IN  43", 1, 4000, "form 0");
		// Eight fields (no phone number) are refused; the form comes back as it was and the phone is added.
		string o = j.Play(NewChar + "wait 1\nscreen\ntype 12\nkey DownArrow\ntype 5\nkey DownArrow\ntype 1990\nkey DownArrow\ntype Ha Noi\nkey DownArrow\ntype 0123456\nkey DownArrow\ntype 1/1/2010\nkey DownArrow\ntype Ha Noi\nkey DownArrow\nkey DownArrow\ntype Linh\ntap 468 600\nwait 1\nscreen\ntap 468 554\nwait 5\nkey UpArrow\ntype 0987\ntap 468 600\nwait 2\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.StartsWith("RegisterScreen", s[1]);
		Assert.Contains("Hãy điền đủ thông tin.", s[2]);
		Assert.Contains("Đã lưu thông tin cá nhân.", s[3]);
		Assert.Equal(new[] { "12", "5", "1990", "Ha Noi", "0123456", "1/1/2010", "Ha Noi", "0987", "Linh" }, j.sv.accounts[0].info);
	}

	[Fact]
	public void J09_ForgotPassword()
	{
		using Jobs j = new Jobs();
		j.sv.accounts.Add(Acc("hung01", "matkhau", "Hùng"));
		string forgot = "wait 6\ntap 396 360\nwait 1\ntap 500 494\nwait 1\ntype {0}\ntap 390 568\nwait 2\nscreen\n";
		string[] o = j.Play(string.Format(forgot, "hung01"), string.Format(forgot, "ai_do"));
		Assert.Contains("Mật khẩu mới đã được gửi tới hung01.", o[0]);
		Assert.Contains("Không tìm thấy tài khoản này.", o[1]);
	}

	[Fact]
	public void J11_LogoutChangeAccount()
	{
		using Jobs j = new Jobs();
		j.sv.accounts.Add(Acc("hung01", "matkhau", "Hùng"));
		j.sv.accounts.Add(Acc("lan02", "bimat", "Lan"));
		// Panel (left soft key), tab Chức năng, Đăng xuất; then the other account in the cleared fields.
		string bs = string.Concat(Enumerable.Repeat("key Backspace\n", 7));
		string o = j.Play(Login("hung01", "matkhau") + "key F1\nwait 1\ntap 296 20\nwait 1\ntap 150 470\nwait 3\nscreen\n" + bs + "type lan02\nkey DownArrow\n" + bs + "type bimat\ntap 380 494\nwait 1\ntap 432 300\nwait 5\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Hùng", s[1]);
		Assert.StartsWith("LoginScr", s[2]);
		Assert.Contains("IN  2 ", j.Log);
		Assert.StartsWith("GameScrRPG", s[3]);
		Assert.Contains("Lan", s[3]);
	}

	[Fact]
	public void J13_ServerNpcMenu()
	{
		using Jobs j = new Jobs();
		// The right soft key cycles the target to Đại úy; fire opens its server menu; its second own option.
		string o = j.Play(NewChar + "key F2\nkey F2\nkey F2\nwait 0.5\nkey Return\nwait 2\nscreen\nkey DownArrow\nkey DownArrow\nwait 0.3\nkey Return\nwait 2\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Đại úy đây, đồng chí cần gì?", s[1]);
		Assert.Contains("Chiến đấu", s[1]);
		Assert.Contains("Tin tức chiến trường", s[1]);
		Assert.Contains("IN  -98/11", j.Log);
		Assert.Contains("Chiến trường yên tĩnh, chưa có tin mới.", s[2]);
	}

	[Fact]
	public void J14_TownChat()
	{
		using Jobs j = new Jobs();
		// A letter typed in town opens the chat box with it; erased, "Đóng" closes the box. The server's echo (-98/3)
		// puts the line in a bubble over the player's name.
		string o = j.Play(NewChar + "type x\nwait 1\nscreen\nkey Backspace\nwait 0.5\ntap 548 568\nwait 1\nscreen\ntype xin chao\ntap 390 568\nwait 1\nscreen\n")[0];
		Assert.Matches("dialog: InputDlg\n(.*\n)*text \\d+,\\d+: x\n", o.Split("screen: ")[1]);
		Assert.Contains("dialog: none", o.Split("screen: ")[2]);
		Match bubble = Regex.Match(o, @"text \d+,(\d+): xin chao"), name = Regex.Match(o, @"text \d+,(\d+): linh01");
		Assert.True(bubble.Success && name.Success, o);
		Assert.True(int.Parse(bubble.Groups[1].Value) < int.Parse(name.Groups[1].Value));
		Assert.Contains("OUT -98/3", j.Log);
	}

	[Fact]
	public void J39_ServerNotices()
	{
		using Jobs j = new Jobs();
		After(j, "OUT -98/0", 1, 1000, "notice Bảo trì lúc 22h", "hours 1");
		// A link once the player has closed the notice and walked (its second move report); "Thoát" opens it.
		After(j, "IN  -98/2", 2, 1000, "link Diễn đàn http://forum.example/u/@username");
		string o = j.Play(NewChar + "wait 1\nscreen\nkey Return\nkey RightArrow 0.3\nwait 3\nscreen\ntap 364 554\nwait 1\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Bảo trì lúc 22h", s[1]);
		Assert.Contains("Chơi quá 180 phút", s[1]);
		Assert.Contains("Diễn đàn", s[2]);
		Assert.Contains("OPEN URL http://forum.example/u/linh01\n", o);
		// A new version offered on the server screen of the next start: "Download" opens its url.
		After(j, "OUT -32", 2, 1000, "version Đã có bản 2.0 http://dl.example/new.apk");
		o = j.Play("wait 8\nscreen\ntap 364 554\nwait 1\n")[0];
		Assert.Contains("Đã có bản 2.0", o);
		Assert.Contains("OPEN URL http://dl.example/new.apk\n", o);
	}
}
