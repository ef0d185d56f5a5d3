extern alias server;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Jobs J31–J37: friends, mail and chat, clans, rankings, achievements, missions, from the program's start.
/// In town fire (Return) talks to the focused one: first Quân nhu, the right soft key (F2) steps to the next
/// NPC (Tình báo 1, Đội trưởng 2, Đại úy 3 …) and after the seventh to the players.
/// </summary>
public class SocialJobTests
{
	/// <summary>A guest makes a character and walks into town.</summary>
	static string Town(string name, int wait = 3)
	{
		return "wait 6\ntap 432 300\nwait 4\ntap 474 170\ntype " + name + "\nkey Return\nwait 1\ntap 438 504\nwait 6\nwait " + wait + "\n";
	}

	static string Keys(string key, int n)
	{
		return string.Concat(Enumerable.Repeat("key " + key + "\nwait 0.3\n", n));
	}

	/// <summary>Fire on the focused one, then the menu row (0 first).</summary>
	static string Menu(int row)
	{
		return "key Return\nwait 1\n" + Keys("DownArrow", row) + "key Return\nwait 2\n";
	}

	/// <summary>Waits until the server holds the named character.</summary>
	static server::Character Ch(Jobs j, string name)
	{
		server::Character c = null;
		SpinWait.SpinUntil(() =>
		{
			lock (j.sv.lk)
			{
				c = j.sv.accounts.FirstOrDefault(a => a.ch != null && a.ch.name == name)?.ch;
			}
			return c != null;
		}, 60000);
		Assert.NotNull(c);
		return c;
	}

	/// <summary>How often a text is drawn in the panel (the left part of the screen, the town's names stand further right).</summary>
	static int Panel(string screen, string text)
	{
		return screen.Split('\n').Count(l => l.EndsWith(": " + text) && int.TryParse(l.Split(' ', ',')[1], out int x) && x < 300);
	}

	[Fact]
	public void J31_FriendList()
	{
		using Jobs j = new Jobs();
		// A adds the two others from their player menus ("Kết bạn", row 3), opens the list at Tình báo
		// ("Bạn bè", row 1), and deletes the first (detail, "Xóa bạn", "Có").
		string a = Town("anA", 5) + Keys("F2", 7) + Menu(3) + "key Return\nwait 0.5\nkey F2\nwait 0.5\n" + Keys("F2", 1) + Menu(3)
			+ "key Return\nwait 0.5\nkey F2\nwait 0.5\n" + Keys("F2", 2) + Menu(1) + "screen\nkey DownArrow\nwait 0.3\nkey Return\nwait 0.5\ntap 216 222\nwait 0.5\ntap 382 554\nwait 2\nkey Return\nwait 1\nscreen\n";
		string idle = Town("X", 40);
		string o = j.Play(a, idle.Replace("X", "banB"), idle.Replace("X", "banC"))[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Bạn bè", s[1]);
		Assert.Contains("banB", s[1]);
		Assert.Contains("banC", s[1]);
		Assert.Equal(1, Panel(s[2], "banB") + Panel(s[2], "banC"));
		Assert.Single(Ch(j, "anA").friends);
		Assert.Contains("IN  33", j.Log);
	}

	[Fact]
	public void J35_Rankings()
	{
		using Jobs j = new Jobs();
		// Tình báo, "Xếp hạng" (row 2): the first tab orders the characters by exp.
		string script = Town("X", 8) + Keys("F2", 1) + Menu(2) + "screen\n";
		Task<string[]> t = Task.Run(() => j.Play(script.Replace("X", "hangA"), script.Replace("X", "hangB")));
		server::Character a = Ch(j, "hangA"), b = Ch(j, "hangB");
		lock (j.sv.lk)
		{
			a.exp = 300;
			b.exp = 900;
		}
		string o = t.Result[0];
		Assert.Contains("Kinh nghiệm", o);
		Assert.True(o.IndexOf(": 1. hangB") < o.IndexOf(": 2. hangA") && o.IndexOf(": 1. hangB") > 0, o);
		Assert.Contains("IN  -57", j.Log);
	}

	[Fact]
	public void J36_Achievements()
	{
		using Jobs j = new Jobs();
		// Tình báo, "Thành tích" (row 3); "Chiến binh" (500 exp, row 1) is claimed; the unfinished first one is not.
		string script = Town("thanhA", 8) + Keys("F2", 1) + Menu(3) + Keys("DownArrow", 2) + "key Return\nwait 0.5\nkey Return\nwait 2\nscreen\n"
			+ "key Return\nwait 0.5\nkey UpArrow\nwait 0.3\nkey Return\nwait 0.5\nkey Return\nwait 2\nscreen\n";
		Task<string[]> t = Task.Run(() => j.Play(script));
		// On a phone a tap on the last row's lowest pixels, below the 30 px rows, opens "Thành tích" too.
		Task<string> phone = Task.Run(() => Jobs.Player("Local:127.0.0.1:" + j.port + ":0", "wait 6\ntap 432 300\nwait 4\ntap 474 170\nwait 1\ntap 765 457\ntap 855 597\nwait 0.5\ntap 438 504\nwait 6\n"
			+ Keys("F2", 1) + "key Return\nwait 1\ntap 480 441\nwait 1\nscreen\n", null, "--phone"));
		server::Character a = Ch(j, "thanhA");
		lock (j.sv.lk)
		{
			a.exp = 600;
		}
		string[] s = t.Result[0].Split("screen: ");
		Assert.Contains("600/500", s[1]);
		Assert.Contains(": 1.300", s[1]);
		Assert.Contains("OUT 45", j.Log);
		Assert.Equal(1, j.Log.Split('\n').Count(l => l.StartsWith("IN  88 len=2")));
		Assert.Contains(": Chiến thắng đầu tiên\n", phone.Result);
	}

	[Fact]
	public void J37_Missions()
	{
		using Jobs j = new Jobs();
		// A makes B a friend ("Kết một người bạn" is then done), asks Đại úy for today's missions ("Nhiệm vụ hôm
		// nay", row 1 after "Chiến đấu") and claims that one (row 1, fire twice).
		string a = Town("nhiemA", 5) + Keys("F2", 7) + Menu(3) + "key Return\nwait 0.5\nkey F2\nwait 0.5\n" + Keys("F2", 4) + Menu(1)
			+ "screen\n" + Keys("DownArrow", 2) + "key Return\nwait 0.5\nkey Return\nwait 2\nscreen\n";
		string[] s = j.Play(a, Town("nhiemB", 40))[0].Split("screen: ");
		Assert.Contains("Kết một người bạn", s[1]);
		Assert.Contains("1/1", s[1]);
		Assert.Contains("Hoàn thành nhiệm vụ, nhận 100 xu.", s[2]);
		Assert.Contains("Đã nhận", s[2]);
		Assert.Contains("IN  -23 len=2", j.Log);
	}

	[Fact]
	public void J33_Clan()
	{
		using Jobs j = new Jobs();
		// Tình báo, "Biệt đội" (row 0). A: "Tạo đội", a name, the first icon (1000 xu); later takes B's request in
		// ("Nhận") and writes a clan chat line ("Tin nhắn"). B: "Tìm đội", the clan found (made today), "Xin vào đội".
		string a = Town("doiA") + Keys("F2", 1) + Menu(0) + "tap 204 130\nwait 1\ntype DoiA\nwait 0.5\ntap 390 568\nwait 2\n"
			+ "key DownArrow\nwait 0.3\nkey Return\nwait 20\ntap 284 228\nwait 2\ntap 36 130\nwait 1\ntype Chao doi\nwait 0.5\ntap 390 568\nwait 3\nscreen\n";
		string b = "wait 12\n" + Town("doiB") + Keys("F2", 1) + Menu(0) + "tap 120 130\nwait 1\ntype Doi\nwait 0.5\ntap 390 568\nwait 2\n"
			+ "tap 150 220\nwait 1\nscreen\ntap 80 436\nwait 2\nkey Return\nwait 18\nscreen\n";
		// C, in no clan: "Top đội", the clan, "Thành viên"; the right soft key goes back to the list, the panel stays.
		string c = "wait 25\n" + Town("xemC") + Keys("F2", 1) + Menu(0) + "tap 232 20\nwait 2\ntap 150 130\nwait 1\ntap 84 340\nwait 2\nkey F2\nwait 1\nscreen\n";
		string[] o = j.Play(a, b, c);
		Assert.Contains("Đã vào đội.", o[0]);
		Assert.Contains("Chao doi", o[0]);
		Assert.Contains("Chao doi", o[1]);
		Assert.Contains("Trạng", o[1]);
		Assert.Contains(NinjaUtil.getDate((int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds()), o[1]);
		Assert.Contains(": 1.DoiA\n", o[2]);
		lock (j.sv.lk)
		{
			Assert.Equal(2, j.sv.clans.Single().members.Count);
			Assert.Equal(0, Ch(j, "doiA").xu);
		}
	}

	[Fact]
	public void J32_Mail()
	{
		using Jobs j = new Jobs();
		// A makes B a friend, and from the friend list ("Chat") writes to B; B reads it in the mail panel (left soft
		// key, "Chức Năng", "Tin nhắn") and leaves; A's second message finds B offline.
		string chat = "tap 86 222\nwait 1\ntype X\nwait 0.5\ntap 390 568\n";
		string a = Town("thuA", 5) + Keys("F2", 7) + Menu(3) + "key Return\nwait 0.5\nkey DownArrow\nwait 0.3\nkey Return\nwait 1\n"
			+ chat.Replace("X", "Xin chao") + "wait 25\n" + chat.Replace("X", "Con do khong") + "wait 2\nscreen\n";
		string b = Town("thuB", 18) + "key F1\nwait 1.5\n" + Keys("RightArrow", 3) + "key DownArrow\nwait 0.3\nkey Return\nwait 1.5\nscreen\n";
		string[] o = j.Play(a, b);
		Assert.Contains("Tin nhắn", o[1]);
		Assert.Contains("Xin chao", o[1]);
		Assert.Contains(": thuA", o[1]);
		Assert.Contains("Người chơi không trực tuyến.", o[0]);
		Assert.Equal(2, j.Log.Split('\n').Count(l => l.StartsWith("IN  5 ")));
	}

	[Fact]
	public void J34_ClanInvitation()
	{
		using Jobs j = new Jobs();
		// A makes a clan; A invites B (the stand-in's claninvite: no client sends -111 0); B says yes and finds the
		// clan in the clan panel.
		string a = Town("moiA") + Keys("F2", 1) + Menu(0) + "tap 204 130\nwait 1\ntype DoiM\nwait 0.5\ntap 390 568\nwait 2\nkey DownArrow\nwait 0.3\nkey Return\nwait 20\n";
		string b = Town("moiB", 30) + "screen\ntap 382 554\nwait 2\n" + Keys("F2", 1) + Menu(0) + "screen\n";
		Task<string[]> t = Task.Run(() => j.Play(a, b));
		Ch(j, "moiB");
		Assert.True(SpinWait.SpinUntil(() => { lock (j.sv.lk) return j.sv.clans.Count == 1; }, 60000));
		j.sv.command("claninvite moiA moiB");
		string[] s = t.Result[1].Split("screen: ");
		Assert.Contains("moiA mời bạn vào biệt đội DoiM.", s[1]);
		Assert.Contains("Thành", s[2]);
		lock (j.sv.lk)
		{
			Assert.Equal(2, j.sv.clans.Single().members.Count);
		}
		Assert.Contains("IN  -111", j.Log);
	}
}

/// <summary>
/// Rules the social jobs rest on: a clan line replaces the one with its id (the stand-in answers a request to
/// join that way), only a leader gets a request's answers; the mail list keeps "Chat thế giới" first, the
/// newest next, at most 20 rows.
/// </summary>
[Collection("game")]
public class SocialRuleTests
{
	static void clanLine(int type, int id, string text)
	{
		Message m = new Message(-106);
		myWriter w = m.writer();
		w.writeByte(type);
		w.writeInt(id);
		w.writeInt(7);
		w.writeUTF("banB");
		w.writeByte(2);
		w.writeInt(0);
		if (type == 0)
		{
			w.writeUTF(text);
			w.writeByte(0);
		}
		MessageHandler.gI().onMessage(new Message(-106, m.getData()));
	}

	[Fact]
	public void ClanRequestAnsweredByLeaderIsReplacedUnderItsId()
	{
		CCanvas.panel = new Panel();
		CPlayer.myPlayer = new CPlayer { role = 0 };
		Assets.src.player.ClanMessage.vMessage.removeAllElements();
		clanLine(2, 5, null);
		Assert.Equal(2, ((Assets.src.player.ClanMessage)Assets.src.player.ClanMessage.vMessage.elementAt(0)).option.Length);
		clanLine(0, 5, "Đã vào đội.");
		Assets.src.player.ClanMessage line = (Assets.src.player.ClanMessage)Assets.src.player.ClanMessage.vMessage.elementAt(0);
		Assert.Equal(1, Assets.src.player.ClanMessage.vMessage.size());
		Assert.Equal("Đã vào đội.", line.chat[0]);
		Assert.Null(line.option);
		CPlayer.myPlayer.role = 2;
		clanLine(2, 6, null);
		Assert.Null(((Assets.src.player.ClanMessage)Assets.src.player.ClanMessage.vMessage.elementAt(0)).option);
	}

	[Fact]
	public void MailKeepsWorldChatFirstNewestNextAtMostTwenty()
	{
		CCanvas.panel = new Panel();
		for (int i = 1; i <= 25; i++)
		{
			GameLogicHandler.gI().onChatFrom(new MsgInfo { fromID = i, fromName = "P" + i, message = "m" });
		}
		Assert.Equal(20, CCanvas.panel.listMail.size());
		Assert.Equal("Chat thế giới", ((MsgInfo)CCanvas.panel.listMail.elementAt(0)).fromName);
		Assert.Equal("P25", ((MsgInfo)CCanvas.panel.listMail.elementAt(1)).fromName);
		Assert.Equal(25, CCanvas.panel.nMail);
	}
}
