extern alias server;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Battle jobs J18–J24, each run from the program's start against the server stand-in.</summary>
public class BattleJobTests
{
	// The captain ("Đại úy", the third target of the right soft key) and
	// the "Chiến đấu" row of his menu.
	const string Captain = "key F2\nwait 0.5\nkey F2\nwait 0.5\nkey F2\nwait 0.5\nkey Return\nwait 2\nkey Return\nwait 1\n";

	static readonly string Fight = Jobs.Town("linh09") + Captain;

	// "1 VS 1" quick play: a new room with the computer player, this player its owner.
	const string Quick = "key DownArrow\nwait 0.3\nkey Return\nwait 5\n";

	static readonly string Room = Fight + Quick;

	// The owner starts; the battle opens on his turn, the computer player to his right.
	const string Start = "key Return\nwait 6\n";

	internal static readonly string Battle = Room + Start;

	[Fact]
	public void J18_FindRoom()
	{
		using Jobs j = new Jobs();
		lock (j.sv.lk)
		{
			j.sv.rooms.Find(r => r.area == 0 && r.board == 1).pass = "abc";
		}

		// "Chọn khu vực": the room list; a room with a password refuses a wrong one; another room is joined and
		// renamed (Menu, "Đặt tên trận chiến"); the next player to open the list sees the new name (-19).
		string o = j.Play(Fight + "key Return\nwait 3\nscreen\ntap 150 322\nwait 2\ntype xyz\nkey Return\nwait 2\nscreen\nkey Return\nwait 1\ntap 150 274\nwait 4\nscreen\n"
			+ "key F1\nwait 0.5\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey Return\nwait 1\ntype Vui\nkey Return\nwait 2\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("text 84,274: Giao lưu", s[1]);
		Assert.Contains("Mật khẩu phòng không đúng.", s[2]);
		Assert.StartsWith("PrepareScr", s[3]);
		Assert.Contains("PHÒNG 0-0  Giao lưu", s[3]);
		Assert.DoesNotContain("Danh sách phòng", s[3]);
		Assert.Contains("IN  -28 len=6", j.Log);
		Assert.Contains("PHÒNG 0-0  Vui", s[4]);
		Assert.Contains("text 84,274: Vui", j.Play(Jobs.Town("linh11") + Captain + "key Return\nwait 3\nscreen\n")[0]);
	}

	[Fact]
	public void J19_WaitingRoom()
	{
		using Jobs j = new Jobs();
		// The owner invites the player in town (Menu, "Mời chơi"); he accepts (left soft key) and gets ready;
		// the owner sets a bet of 100 (Menu, "Đặt cược").
		string[] o = j.Play(Room + "key F1\nwait 0.5\nkey DownArrow\nkey DownArrow\nkey Return\nwait 2\nscreen\nkey Return\nwait 14\nscreen\n"
			+ "key F1\nwait 0.5\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey Return\nwait 1\ntype 100\nkey Return\nwait 10\n",
			Jobs.Town("linh10") + "wait 17\nkey F1\nwait 5\nkey Return\nwait 12\nscreen\n");
		string[] a = o[0].Split("screen: ");
		Assert.Contains("linh10", a[1]);
		Assert.Contains("text 210,162: linh10", a[2]);
		Assert.Contains("text 210,210: Sẵn sàng", a[2]);
		Assert.Contains("screen: PrepareScr", o[1]);
		Assert.Contains("Ko s.sàng", o[1]);
		Assert.Contains("Số tiền: 100 vàng", o[1]);
		Assert.Contains("IN  78", j.Log);
		Assert.Contains("IN  16", j.Log);
		Assert.Contains("IN  19", j.Log);
	}

	[Fact]
	public void J20_StartBattle()
	{
		using Jobs j = new Jobs();
		string o = j.Play(Room + "key Return\nwait 6\nscreen\n")[0];
		Assert.Contains("screen: GameScr\n", o);
		Assert.Contains("Lính máy", o);
		// Each player's sprite (the server's small images, 16x16 at zoom 2) stands under his HP label.
		foreach (Match hp in Regex.Matches(o, "text ([0-9]+),[0-9]+: 1000\n"))
		{
			Assert.Contains(Regex.Matches(o, "image ([0-9]+),[0-9]+ 16x16 16x16 "), m => System.Math.Abs(int.Parse(m.Groups[1].Value) - int.Parse(hp.Groups[1].Value)) < 30);
		}
		foreach (string m in new[] { "IN  20 ", "OUT 20 ", "IN  -40", "OUT -67", "OUT 25", "OUT 24" })
		{
			Assert.Contains(m, j.Log);
		}
	}

	[Fact]
	public void J21_PlayTurn()
	{
		using Jobs j = new Jobs();
		// Hộp máu (bag row 8) is put in the balo in town. Walk right, fire level with half force (falls short), then aim
		// up and fire harder (hits the computer player, its bullet seen in flight); then "Bỏ lượt" from the pause menu. A shot at his own feet
		// fills his rage: the pause menu offers the special, which is fired; then Hộp máu is used from the battle's
		// Ba lô.
		string balo = "key F1\nwait 2\ntap 78 514\nwait 1\ntap 46 540\nwait 2\nkey F2\nwait 1\n";
		string o = j.Play(Jobs.Town("linh09") + balo + Captain + Quick + Start + "key RightArrow 0.5\nwait 1\nkey Return 1\nwait 7\nscreen\nkey UpArrow 0.6\nwait 0.5\nkey Return 1.45\nwait 0.3\nscreen\nwait 6.7\nscreen\n"
			+ "key F2\nwait 1\nkey DownArrow\nwait 0.3\nkey Return\nwait 5\nkey DownArrow 3\nwait 0.5\nkey Return 0.3\nwait 10\nkey F2\nwait 1\nscreen\n"
			+ "key DownArrow\nkey Return\nwait 1\nkey UpArrow 1.7\nwait 0.5\nkey Return 1\nwait 10\ntap 20 20\nwait 1\nscreen\ntap 78 130\nwait 1\ntap 146 294\nwait 3\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Equal(2, Regex.Matches(s[1], ": 1000\n").Count);
		// The bullet: the server's 8x8 image for the gun, drawn 1:1.
		Assert.DoesNotContain(" 8x8 8x8 #", s[1]);
		Assert.Contains(" 8x8 8x8 #", s[2]);
		Assert.Single(Regex.Matches(s[3], ": 1000\n"));
		MatchCollection shots = Regex.Matches(j.Log, "SHOT seat 0 from \\d+,\\d+ angle (-?\\d+)");
		Assert.Equal(4, shots.Count);
		Assert.NotEqual(shots[0].Groups[1].Value, shots[1].Groups[1].Value);
		Assert.DoesNotContain("OUT 51", j.Log.Substring(0, shots[1].Index));
		Assert.Contains("OUT 51", j.Log.Substring(shots[1].Index));
		Assert.Contains("IN  21", j.Log);
		Assert.Contains("IN  49", j.Log);
		Assert.Contains("Kĩ năng đặc biệt", s[4]);
		Assert.Contains("text 78,130: Hộp máu", s[5]);
		int hp = int.Parse(Regex.Match(s[5], "text \\d+,318: (\\d+)").Groups[1].Value);
		Assert.Equal(System.Math.Min(1000, hp + 300) + "", Regex.Match(s[6], "text \\d+,318: (\\d+)").Groups[1].Value);
		Assert.Equal(2, Regex.Matches(j.Log, "IN  26 len=1 #1\nOUT 26 len=4").Count);
		Assert.Matches("SHOT seat 0 [^\n]*\nOUT 113", j.Log.Substring(j.Log.IndexOf("IN  26")));
	}

	[Fact]
	public void J22_BattleChat()
	{
		using Jobs j = new Jobs();
		string o = j.Play(Battle + "key Asterisk\nwait 1\ntype xin chao\nkey Return\nwait 2\nscreen\n")[0];
		Assert.Contains("linh09: xin chao", o);
		Assert.Contains("IN  9 ", j.Log);
	}

	[Fact]
	public void J23_ResultAndLeave()
	{
		using Jobs j = new Jobs();
		j.sv.data.hp = 100;
		// One hit ends it: the result (exp +30 for a win) and "OK" back to the room. A second battle is left
		// halfway (bag, "Chức Năng", "Thoát", yes): to town.
		string o = j.Play(Battle + "key UpArrow 0.6\nwait 0.5\nkey Return 1.45\nwait 8\nscreen\ntap 470 505\nwait 3\nscreen\n"
			+ "key Return\nwait 6\ntap 20 20\nwait 1\ntap 226 20\nwait 1\ntap 146 274\nwait 1\nkey F1\nwait 5\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains(": +30\n", s[1]);
		Assert.Contains(": OK\n", s[1]);
		Assert.StartsWith("PrepareScr", s[2]);
		Assert.StartsWith("GameScrRPG", s[3]);
		Assert.Contains("OUT 50", j.Log);
		Assert.Contains("IN  15", j.Log);
	}

	[Fact]
	public void J24_Training()
	{
		using Jobs j = new Jobs();
		j.sv.data.hp = 100;
		// "Đội trưởng" (second target), "Luyện tập"; one hit wins; "OK" leaves (15) and the server's 83 is town.
		string o = j.Play(Jobs.Town("linh09") + "key F2\nwait 0.5\nkey F2\nwait 0.5\nkey Return\nwait 2\nkey DownArrow\nwait 0.3\nkey Return\nwait 8\nscreen\n"
			+ "key UpArrow 0.6\nwait 0.5\nkey Return 1.45\nwait 8\ntap 470 505\nwait 5\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.StartsWith("GameScr\n", s[1]);
		Assert.StartsWith("GameScrRPG", s[2]);
		foreach (string m in new[] { "IN  83", "OUT -6", "OUT 50", "IN  15" })
		{
			Assert.Contains(m, j.Log);
		}

		Assert.Contains("OUT 83", j.Log.Substring(j.Log.IndexOf("IN  15")));
	}
}
