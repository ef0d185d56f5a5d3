extern alias server;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>Item jobs J15–J17 and J25–J30, each run from the program's start against the server stand-in.</summary>
public class ItemJobTests
{
	// Walks to the town's left end (Quân nhu is the nearest), the right soft key moves the focus n NPCs on, fire talks.
	static string Npc(int n)
	{
		return "key LeftArrow 3\nwait 1\n" + string.Concat(Enumerable.Repeat("key F2\n", n)) + "wait 0.5\nkey Return\nwait 1\n";
	}

	static server::Character Char(Jobs j, string name)
	{
		return j.sv.accounts.Single(a => a.ch != null && a.ch.name == name).ch;
	}

	[Fact]
	public void J27_ShopBuyAndSell()
	{
		using Jobs j = new Jobs();
		// Quân trang: Mũ sắt (800 xu) is bought, Nón lính (300 xu) is refused with 200 left; Mũ sắt is sold back (right
		// panel, "Bán").
		string o = j.Play(Jobs.Town("mua01") + Npc(0) + "key DownArrow\nkey Return\nwait 3\ntap 70 130\nwait 1\ntap 166 294\nwait 2\nscreen\ntap 468 554\nwait 1\n"
			+ "tap 70 226\nwait 1\ntap 166 390\nwait 2\nscreen\ntap 468 554\nwait 1\ntap 694 550\nwait 1\ntap 888 590\nwait 2\nscreen\n"
			+ "tap 468 554\nwait 1\nkey F2\nwait 1\nkey Return\nwait 1\nkey Return\nwait 3\ntap 70 130\nwait 1\ntap 46 294\nwait 2\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Đã mua Mũ sắt.", s[1]);
		Assert.Contains("Không đủ xu để mua.", s[2]);
		Assert.Contains("Đã bán được 400 xu.", s[3]);
		Assert.Contains("text 424,8: 600", s[3]);
		// Quân dụng (-33): one Hộp máu for 100 xu, bought by count (72).
		Assert.Contains("Đã mua Hộp máu.", s[4]);
		Assert.Contains("IN  103", j.Log);
		Assert.Contains("IN  72 len=4", j.Log);
		Assert.Equal(500, Char(j, "mua01").xu);
		Assert.DoesNotContain(Char(j, "mua01").bag, i => i != null && i.t == 10);
	}

	[Fact]
	public void J25_EquipUnequipAndBox()
	{
		using Jobs j = new Jobs();
		// Trang bị tab: the only gun (body row 5) can't be taken off; the refusal closes the wait box. Mũ tân binh (bag
		// row 7) is worn, then taken off (body row 0), then put in the box. Hộp máu goes into the balo ("Cất vào balô")
		// and, from the Ba lô tab, out of it again ("Xóa").
		string o = j.Play(Jobs.Town("mac01") + "key F1\nwait 2\ntap 78 370\nwait 1\ntap 72 510\nwait 2\nscreen\nkey Return\nwait 1\ntap 78 466\nwait 1\ntap 46 540\nwait 2\nkey F2\nwait 1\nkey F1\nwait 1\nscreen\n"
			+ "tap 78 130\nwait 1\ntap 72 270\nwait 2\nscreen\ntap 78 466\nwait 1\ntap 144 540\nwait 2\ntap 192 20\nwait 1\nscreen\n"
			+ "tap 20 20\nwait 1\ntap 78 436\nwait 1\ntap 46 540\nwait 2\ntap 106 20\nwait 1\ntap 78 130\nwait 1\nscreen\ntap 166 294\nwait 2\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Không thể tháo súng", s[1]);
		Assert.DoesNotContain("Xin chờ...", s[1]);
		Assert.Contains("text 78,130: Mũ tân binh", s[2]);
		Assert.Contains("text 78,466: Mũ tân binh", s[3]);
		Assert.Contains("text 78,130: Mũ tân binh", s[4]);
		Assert.Contains("text 78,130: Hộp máu", s[5]);
		Assert.DoesNotContain("Hộp máu", s[6]);
		Assert.Equal(6, j.Log.Split('\n').Count(l => l.StartsWith("IN  -44 ")));
		server::Character ch = Char(j, "mac01");
		Assert.Null(ch.body[0]);
		Assert.Equal(0, ch.box.Single().t);
		Assert.Empty(ch.balo);
		Assert.Equal(2, ch.bag.Single(i => i != null && i.t == 6).qty);
	}

	[Fact]
	public void J26_AddPointsUntilNoneLeft()
	{
		using Jobs j = new Jobs();
		// Nâng cấp: three points (Sinh lực twice, Phòng thủ once); a fourth "Tăng" sends nothing.
		string o = j.Play(Jobs.Town("diem01") + Npc(0) + "key DownArrow\nkey DownArrow\nkey Return\nwait 3\nscreen\n"
			+ "tap 78 130\nwait 1\ntap 160 198\nwait 1\ntap 78 130\nwait 1\ntap 160 198\nwait 1\ntap 78 178\nwait 1\ntap 160 246\nwait 1\ntap 78 178\nwait 1\ntap 160 246\nwait 1\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Tiềm năng: 3 điểm", s[1]);
		Assert.Contains("Tiềm năng: 0 điểm", s[2]);
		Assert.Contains("Bạn hãy tiếp tục chiến đấu", s[2]);
		Assert.Equal(3, j.Log.Split('\n').Count(l => l.StartsWith("IN  -46 len=2")));
		server::Character ch = Char(j, "diem01");
		Assert.Equal(0, ch.point);
		Assert.Equal(new[] { 2, 1, 0, 0, 0, 0 }, ch.stats);
	}

	[Fact]
	public void J15_TradeInfoDuel()
	{
		using Jobs j = new Jobs();
		// A asks B to trade (the player after the last NPC), offers Mũ tân binh and locks; B accepts the invite, offers
		// 100 xu and locks; both press "Xong" (the first tap on a row after a row's action closes its detail).
		string a = Jobs.Town("ban01") + "wait 2\n" + Npc(7) + "key Return\nwait 6\ntap 78 466\nwait 1\ntap 146 550\nwait 1\ntap 154 20\nwait 4\n"
			+ "tap 78 226\nwait 5\ntap 78 274\nwait 0.5\ntap 78 274\nwait 1\ntap 382 554\nwait 3\nscreen\n";
		string b = Jobs.Town("ban02") + "wait 10\nscreen\ntap 382 554\nwait 4\ntap 154 20\nwait 1\ntap 78 130\nwait 1\ntype 100\ntap 390 568\nwait 1\n"
			+ "tap 78 178\nwait 0.5\ntap 78 178\nwait 3\ntap 78 226\nwait 0.5\ntap 78 226\nwait 1\ntap 382 554\nwait 6\nscreen\n";
		string[] o = j.Play(a, b);
		Assert.Contains("ban01 muốn giao dịch với bạn", o[1]);
		Assert.Contains("Giao dịch thành công.", o[0]);
		Assert.Contains("Giao dịch thành công.", o[1]);
		Assert.Equal(1100, Char(j, "ban01").xu);
		Assert.Equal(900, Char(j, "ban02").xu);
		Assert.Contains(Char(j, "ban02").bag, i => i != null && i.t == 0);
		// Then C looks at D's information and challenges D, who accepts: both go into the battle.
		a = Jobs.Town("ban03") + "wait 2\n" + Npc(7) + "key DownArrow\nkey DownArrow\nkey Return\nwait 2\nscreen\nkey F2\nwait 1\nkey Return\nwait 1\nkey DownArrow\nkey Return\nwait 8\nscreen\n";
		b = Jobs.Town("ban04") + "wait 14\nscreen\ntap 382 554\nwait 6\nscreen\n";
		o = j.Play(a, b);
		Assert.Contains("Thông tin cá nhân", o[0]);
		Assert.Contains("ban03 muốn thách đấu với bạn", o[1]);
		Assert.EndsWith("screen: GameScr", o[0].Split("\ndialog:")[^2]);
		Assert.EndsWith("screen: GameScr", o[1].Split("\ndialog:")[^2]);
		Assert.Contains("IN  -126", j.Log);
		Assert.Contains("IN  -98/5", j.Log);
	}

	[Fact]
	public void J30_ExtendExpiry()
	{
		using Jobs j = new Jobs();
		// Súng máy has one day left: logging in asks to extend it; yes costs 5 ngọc for 7 more days.
		server::Character ch = new server::Character { id = 700, name = "Hạn", luong = 100 };
		server::Handler.give(j.sv, ch, 11, 1);
		j.sv.accounts.Add(new server::Account { user = "han01", pass = "mk", ch = ch });
		string o = j.Play("wait 6\ntap 396 360\nwait 1\ntype han01\nkey DownArrow\ntype mk\ntap 380 494\nwait 1\ntap 432 300\nwait 5\nscreen\ntap 382 554\nwait 2\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Súng máy sắp hết hạn", s[1]);
		Assert.Contains("Đã gia hạn thêm 7 ngày.", s[2]);
		Assert.Equal(95, ch.luong);
		Assert.Equal(8, ch.bag[0].opts.Single(p => p[0] == 6)[1]);
	}

	[Fact]
	public void J29_DrillCombineInsertGem()
	{
		using Jobs j = new Jobs();
		// Tiến sĩ: "Đục lỗ" puts Mũ tân binh in the drill slot and drills it (500 xu); "Nhập ngọc" (its tab) combines the
		// five Ngọc đỏ cấp 1 into a cấp 2; "Đính ngọc" (its tab) puts the helmet and the gem in the two slots, then the
		// helmet's slot inserts the gem.
		string o = j.Play(Jobs.Town("ngoc01") + Npc(4) + "key DownArrow\nkey Return\nwait 2\ntap 694 406\nwait 1\ntap 766 570\nwait 1\ntap 74 130\nwait 1\ntap 76 294\nwait 2\nscreen\n"
			+ "tap 468 554\nwait 1\nkey F2\nwait 1\nkey Return\nwait 1\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey Return\nwait 2\ntap 226 20\nwait 1\ntap 694 502\nwait 1\n"
			+ "tap 702 588\nwait 1\ntap 60 130\nwait 1\ntap 86 292\nwait 2\nscreen\ntap 468 554\nwait 1\nkey F2\nwait 1\nkey Return\nwait 1\nkey DownArrow\nkey DownArrow\nkey Return\nwait 2\n"
			+ "tap 82 20\nwait 1\ntap 694 406\nwait 1\ntap 882 588\nwait 1\ntap 694 502\nwait 1\ntap 846 588\nwait 1\ntap 78 130\nwait 1\ntap 86 312\nwait 2\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Đục lỗ thành công.", s[1]);
		Assert.Contains("Ghép ngọc thành công.", s[2]);
		Assert.Contains("Đã khảm 1 viên ngọc.", s[3]);
		server::Character ch = Char(j, "ngoc01");
		Assert.Equal(500, ch.xu);
		Assert.Contains(ch.bag[0].opts, p => p[0] == 16 && p[1] == 9);
		Assert.DoesNotContain(ch.bag, i => i != null && (i.t == 8 || i.t == 9));
	}

	[Fact]
	public void J16_ZoneAndMapFilter()
	{
		using Jobs j = new Jobs();
		// RPG panel, "Chức Năng": "Chọn khu vực" lists five zones, zone 2 is picked; "Chọn chiến trường" turns Rừng xanh
		// on, and asking again lists it (two soft-key presses close the row, then the panel).
		string o = j.Play(Jobs.Town("khu01") + "key F1\nwait 2\ntap 282 20\nwait 1\ntap 104 274\nwait 2\nscreen\ntap 34 228\nwait 2\nkey F1\nwait 2\nscreen\n"
			+ "tap 74 322\nwait 2\ntap 44 178\nwait 1\nkey F2\nwait 0.5\nkey F2\nwait 1\nkey F1\nwait 1\ntap 74 322\nwait 2\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("0/20", s[1]);
		Assert.Contains("Khu vực 2", s[2]);
		Assert.Contains("Rừng xanh", s[3]);
		Assert.Contains("IN  -98/8 len=2", j.Log);
		Assert.Contains("OUT -98/14 len=3", j.Log);
		Assert.Contains("OUT -98/14 len=4", j.Log);
	}

	[Fact]
	public void J28_TeamShop()
	{
		using Jobs j = new Jobs();
		// Đại úy's server menu "Biệt đội" (fourth row) opens the team shop: the 1000 xu team is bought, the 5000 xu one refused.
		string o = j.Play(Jobs.Town("doi01") + Npc(3) + "wait 1\nkey DownArrow\nkey DownArrow\nkey DownArrow\nkey Return\nwait 2\nscreen\n"
			+ "tap 100 130\nwait 1\ntap 166 294\nwait 2\nscreen\ntap 468 554\nwait 1\ntap 100 178\nwait 1\ntap 166 342\nwait 2\nscreen\n")[0];
		string[] s = o.Split("screen: ");
		Assert.Contains("Biệt đội tinh nhuệ", s[1]);
		Assert.Contains("Đã mua Biệt đội tân binh.", s[2]);
		Assert.Contains("Không đủ xu để mua.", s[3]);
		Assert.Equal(0, Char(j, "doi01").xu);
		Assert.Equal(2, j.Log.Split('\n').Count(l => l.StartsWith("IN  -12 len=3")));
	}

	[Fact]
	public void J17_ChestRepairGiftCode()
	{
		using Jobs j = new Jobs();
		// A worn helmet at 92% and a gun. In town the server offers the chest (119 [0]): the middle box is opened and
		// closed. A battle ("Luyện tập" at Đội trưởng; one hit wins, 100 xu) wears the helmet below 90%: his "Sửa tất cả
		// 1 ngọc" mends it for 1 ngọc. At Thủ quỹ a wrong code is refused and TANTHU gives 500 xu, 10 ngọc and a Hộp máu
		// (fire talks to him again).
		server::Character ch = new server::Character { id = 701, name = "Sửa", xu = 1000, luong = 10 };
		ch.body[0] = new server::Item { t = 0, hp = 92 };
		ch.body[5] = new server::Item { t = 5 };
		j.sv.data.hp = 100;
		j.sv.accounts.Add(new server::Account { user = "sua01", pass = "mk", ch = ch });
		string code = "key Return\nwait 1\ntype {0}\nkey Return\nwait 2\nscreen\ntap 468 554\nwait 1\n";
		Task<string[]> t = Task.Run(() => j.Play("wait 6\ntap 396 360\nwait 1\ntype sua01\nkey DownArrow\ntype mk\ntap 380 494\nwait 1\ntap 432 300\nwait 6\n"
			+ "tap 480 320\nwait 4\ntap 480 450\nwait 1\n" + Npc(2) + "key Return\nwait 8\nkey UpArrow 0.6\nwait 0.5\nkey Return 1.45\nwait 8\n"
			+ "tap 470 505\nwait 5\n" + Npc(2) + "screen\nkey DownArrow\nkey Return\nwait 2\nscreen\ntap 468 554\nwait 1\n"
			+ Npc(5) + string.Format(code, "SAIMA") + "key Return\nwait 1\n" + string.Format(code, "tanthu")));
		for (int k = 0; k < 300 && !j.Log.Contains("IN  -98/2"); k++)
		{
			Thread.Sleep(100);
		}

		j.sv.command("chest");
		string[] s = t.Result[0].Split("screen: ");
		Assert.Equal(2, j.Log.Split('\n').Count(l => l.StartsWith("OUT 119 ")));
		Assert.Equal(2, ch.bag.Sum(i => i == null ? 0 : i.qty));
		Assert.Contains("Sửa tất cả 1 ngọc", s[1]);
		Assert.Contains("Đã sửa tất cả trang bị.", s[2]);
		Assert.Equal(100, ch.body[0].hp);
		Assert.Contains("Mã quà tặng không đúng.", s[3]);
		Assert.Contains("Nhận quà thành công", s[4]);
		Assert.Equal(1600, ch.xu);
		Assert.Equal(19, ch.luong);
	}
}
