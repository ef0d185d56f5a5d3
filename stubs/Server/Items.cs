// Stand-in for the game server (not the real server): items, shops, gems, stats and the town's services, and
// player to player in town, from each character's body, bag, box and
// balo kept here.
using System;
using System.Collections.Generic;

public class Item
{
	public int t;

	public int qty = 1;

	public int hp = 100;

	// Options {id, param}: 16 a gem socket (param = the gem's template, 0 empty), 17 the level.
	public List<int[]> opts = new List<int[]>();

	public Item copy()
	{
		Item i = new Item { t = t, qty = qty, hp = hp };
		foreach (int[] o in opts)
		{
			i.opts.Add((int[])o.Clone());
		}

		return i;
	}
}

public class Trade
{
	public Conn[] who = new Conn[2];

	public int[] money = new int[2];

	public List<int>[] items = { new List<int>(), new List<int>() };

	public bool[] locked = new bool[2];

	public bool[] accepted = new bool[2];
}

public static partial class Handler
{
	private const int BALO = 8;

	private const int BOX = 20;

	private static Msg item(Msg m, Item i)
	{
		if (i == null)
		{
			return m.s(-1);
		}

		m.s(i.t).b(i.qty).b(i.hp).utf(string.Empty).utf(string.Empty).b(i.opts.Count);
		foreach (int[] o in i.opts)
		{
			m.b(o[0]).s(o[1]);
		}

		return m;
	}

	/// <summary>
	/// Body (-34), bag (-35), balo (-42, each with its place in the bag) and box (-36) as the client reads them.
	/// </summary>
	public static void sendItems(Conn c)
	{
		Character ch = c.ch;
		// The client lists seven body rows; the seventh place is always empty here.
		Msg m = new Msg(-34).b(0).b(7);
		foreach (Item i in ch.body)
		{
			item(m, i);
		}

		m.s(-1);

		c.send(m);
		m = new Msg(-35).b(0).b(ch.bag.Length);
		foreach (Item i in ch.bag)
		{
			item(m, i);
		}

		c.send(m);
		ch.balo.RemoveAll(j => ch.bag[j] == null);
		// Balo and box go out at their full size, empty places as -1: an open panel keeps its row count.
		m = new Msg(-42).b(0).b(BALO);
		for (int j = 0; j < BALO; j++)
		{
			if (j < ch.balo.Count)
			{
				item(m, ch.bag[ch.balo[j]]).b(ch.balo[j]);
			}
			else
			{
				m.s(-1);
			}
		}

		c.send(m);
		m = new Msg(-36).b(0).b(BOX);
		for (int j = 0; j < BOX; j++)
		{
			item(m, j < ch.box.Count ? ch.box[j] : null);
		}

		c.send(m);
	}

	private static int freeBag(Character ch)
	{
		return Array.IndexOf(ch.bag, null);
	}

	/// <summary>
	/// Puts a new item in the bag (stacking consumables of the same template); false when the bag is full.
	/// </summary>
	public static bool give(GameServer sv, Character ch, int t, int qty)
	{
		if (t < 0 || t >= sv.data.items.Count)
		{
			return false;
		}

		if (sv.data.items[t][0] > 5)
		{
			Item same = Array.Find(ch.bag, i => i != null && i.t == t && i.qty + qty <= 99);
			if (same != null)
			{
				same.qty += qty;
				return true;
			}
		}

		int j = freeBag(ch);
		if (j < 0)
		{
			return false;
		}

		Item n = new Item { t = t, qty = qty };
		foreach (int[] o in sv.data.itemOpts[t])
		{
			n.opts.Add((int[])o.Clone());
		}

		ch.bag[j] = n;
		return true;
	}

	/// <summary>
	/// The parts shown for the character: the equipped item's part, else the one chosen at creation.
	/// </summary>
	private static void bodyChanged(GameServer sv, Conn c)
	{
		Character ch = c.ch;
		for (int j = 0; j < 6; j++)
		{
			ch.parts[j] = ch.body[j] == null ? ch.baseParts[j] : (short)sv.data.items[ch.body[j].t][5];
		}

		c.send(new Msg(-90).i(ch.id).s(ch.parts[0]).s(ch.parts[1]).s(ch.parts[2]).s(ch.parts[3]).s(ch.parts[4]).s(ch.parts[5]).b(0));
		foreach (Conn o in zoneOf(sv, c))
		{
			if (o != c)
			{
				Msg m = new Msg(-98).b(15).b(c.townIndex).i(ch.id).utf(ch.name).s(ch.clanId).i(ch.exp);
				foreach (short p in ch.parts)
				{
					m.s(p);
				}

				o.send(m.b(0).b(0));
			}
		}
	}

	private static void done(Conn c, string text)
	{
		money(c);
		sendItems(c);
		c.send(new Msg(45).utf(text));
	}

	/// <summary>
	/// -62 PAYMENT: utf guide2, utf title2 (gems), utf guide1, utf title1 (gold); it opens "Nạp vàng"/"Nạp ngọc" at
	/// the NPC "Đội trưởng".
	/// </summary>
	public static Msg paymentMsg()
	{
		string guide = "Mua thẻ cào điện thoại.\nChọn Nạp thẻ, nhập số seri và mã thẻ.\nMỗi thẻ chỉ nạp được một lần.";
		return new Msg(-62).utf(guide).utf("Nạp ngọc bằng thẻ cào").utf(guide).utf("Nạp vàng bằng thẻ cào");
	}

	/// <summary>
	/// -62 doPayment (utf serial, utf code, b type 0 gold / 1 gems): the stand-in is no billing service, so every
	/// card is refused and the money stays as it was.
	/// </summary>
	private static void payment(Conn c, Msg m)
	{
		m.rutf();
		m.rutf();
		int type = m.rb();
		c.send(new Msg(45).utf("Thẻ không hợp lệ hoặc đã được sử dụng. Nạp " + (type == 1 ? "ngọc" : "vàng") + " không thành công."));
	}

	private static bool pay(Conn c, int xu, int luong, int moneyType)
	{
		Character ch = c.ch;
		int price = moneyType == 1 ? luong : xu;
		if (price <= 0)
		{
			price = moneyType == 1 ? xu : luong;
			moneyType = 1 - moneyType;
		}

		if ((moneyType == 1 ? ch.luong : ch.xu) < price)
		{
			// The refusal comes with the unchanged money and bag, as a purchase's answer does (the bag ends the wait).
			done(c, moneyType == 1 ? "Không đủ ngọc để mua." : "Không đủ xu để mua.");
			return false;
		}

		if (moneyType == 1)
		{
			ch.luong -= price;
		}
		else
		{
			ch.xu -= price;
		}

		return true;
	}

	/// <summary>
	/// 103: b shop type, ub nTabs, each {b tab, utf "line1\nline2", b maxPage, ub n, each {s id, i xu, i luong,
	/// b nOpt, nOpt x {b, us}}}; the shop kind is 0 equipment (103), 1 items (-33), 2 the doctor's.
	/// </summary>
	private static void shop(GameServer sv, Conn c, int kind)
	{
		List<int> tabs = new List<int>();
		foreach (int[] s in sv.data.shop)
		{
			if (s[0] == kind && !tabs.Contains(s[1]))
			{
				tabs.Add(s[1]);
			}
		}

		Msg m = new Msg(103).b(kind).b(tabs.Count);
		foreach (int tab in tabs)
		{
			List<int[]> l = sv.data.shop.FindAll(s => s[0] == kind && s[1] == tab);
			m.b(tab).utf(sv.data.shopTabs[kind + " " + tab]).b(1).b(l.Count);
			foreach (int[] s in l)
			{
				m.s(s[2]).i(s[3]).i(s[4]).b(sv.data.itemOpts[s[2]].Count);
				foreach (int[] o in sv.data.itemOpts[s[2]])
				{
					m.b(o[0]).s(o[1]);
				}
			}
		}

		c.send(m);
	}

	private static void buy(GameServer sv, Conn c, int t, int moneyType, int count)
	{
		int[] s = sv.data.shop.Find(x => x[2] == t);
		if (s == null)
		{
			c.send(new Msg(45).utf("Vật phẩm này không bán."));
			return;
		}

		count = Math.Max(1, count);
		if (freeBag(c.ch) < 0 && Array.Find(c.ch.bag, i => i != null && i.t == t) == null)
		{
			c.send(new Msg(45).utf("Hành trang đã đầy."));
			return;
		}

		if (pay(c, s[3] * count, s[4] * count, moneyType))
		{
			give(sv, c.ch, t, count);
			done(c, "Đã mua " + sv.data.itemTexts[t][0] + ".");
		}
	}

	private static void sell(GameServer sv, Conn c, int j)
	{
		Character ch = c.ch;
		if (j < 0 || j >= ch.bag.Length || ch.bag[j] == null)
		{
			return;
		}

		int[] s = sv.data.shop.Find(x => x[2] == ch.bag[j].t);
		int price = (s == null ? 10 : Math.Max(s[3], s[4] * 100) / 2) * ch.bag[j].qty;
		ch.xu += price;
		ch.bag[j] = null;
		done(c, "Đã bán được " + price + " xu.");
	}

	/// <summary>
	/// -44: BOX_BAG 0, BAG_BOX 1, BOX_BODY 2, BODY_BOX 3, BAG_BODY 4, BODY_BAG 5, BAG_BALO 6, DELETE 7 (the balo
	/// tab's "Xóa", with the place in the balo: the item leaves the balo and stays in the bag).
	/// A refusal (45) is followed by the money and lists as well: only the lists close the client's wait box.
	/// </summary>
	private static void move(GameServer sv, Conn c, int type, int j)
	{
		Character ch = c.ch;
		Item it;
		switch (type)
		{
			case 0:
			case 2:
				if (j < 0 || j >= ch.box.Count)
				{
					return;
				}

				it = ch.box[j];
				if (type == 0)
				{
					int f = freeBag(ch);
					if (f < 0)
					{
						c.send(new Msg(45).utf("Hành trang đã đầy."));
						break;
					}

					ch.box.RemoveAt(j);
					ch.bag[f] = it;
				}
				else
				{
					equip(sv, c, it, () => ch.box.RemoveAt(j), o => ch.box.Add(o));
				}

				break;
			case 7:
				if (j < 0 || j >= ch.balo.Count)
				{
					return;
				}

				ch.balo.RemoveAt(j);
				break;
			case 1:
			case 4:
			case 6:
				if (j < 0 || j >= ch.bag.Length || ch.bag[j] == null)
				{
					return;
				}

				it = ch.bag[j];
				if (type == 1)
				{
					if (ch.box.Count >= BOX)
					{
						c.send(new Msg(45).utf("Rương đồ đã đầy."));
						break;
					}

					ch.bag[j] = null;
					ch.box.Add(it);
				}
				else if (type == 4)
				{
					equip(sv, c, it, () => ch.bag[j] = null, o => ch.bag[j] = o);
				}
				else
				{
					if (ch.balo.Contains(j))
					{
						ch.balo.Remove(j);
					}
					else if (ch.balo.Count < BALO && sv.data.items[it.t][0] > 5)
					{
						ch.balo.Add(j);
					}
					else
					{
						c.send(new Msg(45).utf("Chỉ đồ dùng trong trận mới cất vào balô."));
						break;
					}
				}

				break;
			case 3:
			case 5:
				if (j < 0 || j >= 6 || ch.body[j] == null)
				{
					return;
				}

				if (j == 5)
				{
					c.send(new Msg(45).utf("Không thể tháo súng, hãy trang bị súng khác."));
					break;
				}

				it = ch.body[j];
				if (type == 3)
				{
					if (ch.box.Count >= BOX)
					{
						c.send(new Msg(45).utf("Rương đồ đã đầy."));
						break;
					}

					ch.box.Add(it);
				}
				else
				{
					int f = freeBag(ch);
					if (f < 0)
					{
						c.send(new Msg(45).utf("Hành trang đã đầy."));
						break;
					}

					ch.bag[f] = it;
				}

				ch.body[j] = null;
				bodyChanged(sv, c);
				break;
		}

		money(c);
		sendItems(c);
	}

	/// <summary>
	/// Wears an item in the body slot of its type (0..5); what was worn there goes back where the item came
	/// from.
	/// </summary>
	private static void equip(GameServer sv, Conn c, Item it, Action take, Action<Item> putBack)
	{
		int slot = sv.data.items[it.t][0];
		if (slot < 0 || slot > 5)
		{
			c.send(new Msg(45).utf("Vật phẩm này không trang bị được."));
			return;
		}

		if (it.hp <= 0)
		{
			c.send(new Msg(45).utf("Trang bị đã hỏng, hãy sửa trước."));
			return;
		}

		Item old = c.ch.body[slot];
		take();
		c.ch.body[slot] = it;
		if (old != null)
		{
			putBack(old);
		}

		bodyChanged(sv, c);
	}

	/// <summary>
	/// -12: b n, each {b id, utf name, i xu, i luong, b days, b level required}; the client opens it as the team shop.
	/// </summary>
	private static void teamShop(GameServer sv, Conn c)
	{
		Msg r = new Msg(-12).b(sv.data.teamShop.Count);
		for (int k = 0; k < sv.data.teamShop.Count; k++)
		{
			int[] s = sv.data.teamShop[k];
			r.b(s[0]).utf(sv.data.teamShopNames[k]).i(s[1]).i(s[2]).b(s[3]).b(s[4]);
		}

		c.send(r);
	}

	/// <summary>
	/// -46 [0]: b 0, s points, 6 x b ratio, 6 x s ability, 6 x s ability %.
	/// </summary>
	private static void stats(Conn c)
	{
		Character ch = c.ch;
		Msg m = new Msg(-46).b(0).s(ch.point);
		for (int j = 0; j < 6; j++)
		{
			m.b(1);
		}

		for (int j = 0; j < 6; j++)
		{
			m.s(ch.stats[j]);
		}

		for (int j = 0; j < 6; j++)
		{
			m.s(ch.stats[j]);
		}

		c.send(m);
	}

	private static void items(GameServer sv, Conn c, Msg m)
	{
		Character ch = c.ch;
		switch (m.cmd)
		{
			case 103:
				shop(sv, c, 0);
				break;
			case -33:
				shop(sv, c, 1);
				break;
			case -43:
				{
					int tab = m.rb(), page = m.rb();
					List<int[]> l = sv.data.shop.FindAll(s => s[0] == 0 && s[1] == tab);
					Msg r = new Msg(-43).b(tab).b(page).b(1).b(l.Count);
					foreach (int[] s in l)
					{
						r.s(s[2]).i(s[3]).i(s[4]).b(sv.data.itemOpts[s[2]].Count);
						foreach (int[] o in sv.data.itemOpts[s[2]])
						{
							r.b(o[0]).s(o[1]);
						}
					}

					c.send(r);
					break;
				}
			case 104:
				{
					int a = m.rb();
					if (a == 0)
					{
						int t = m.rs();
						buy(sv, c, t, m.rb(), 1);
					}
					else
					{
						int n = m.rb();
						List<int> idx = new List<int>();
						for (int j = 0; j < n; j++)
						{
							idx.Add(m.ri());
						}

						idx.Sort((p, q) => q - p);
						foreach (int j in idx)
						{
							sell(sv, c, j);
						}
					}

					break;
				}
			case 72:
				{
					int money = m.rb(), t = m.rs(), count = m.rb();
					buy(sv, c, t, money, count);
					c.send(new Msg(72).b(0).i(ch.xu).i(ch.luong));
					break;
				}
			case -3:
				if (m.rb() == 1)
				{
					int money = m.rb(), t = m.rb(), count = m.rb();
					buy(sv, c, t, money, count);
				}

				break;
			case -12:
				{
					int a = m.left() > 0 ? m.rb() : 0;
					if (a == 1)
					{
						int money = m.rb(), id = m.rb();
						int k = sv.data.teamShop.FindIndex(s => s[0] == id);
						if (k >= 0 && pay(c, sv.data.teamShop[k][1], sv.data.teamShop[k][2], money))
						{
							done(c, "Đã mua " + sv.data.teamShopNames[k] + ".");
						}

						break;
					}

					teamShop(sv, c);
					break;
				}
			case -48:
				sell(sv, c, m.rb());
				break;
			case -44:
				{
					int type = m.rb();
					move(sv, c, type, m.rb());
					break;
				}
			case 26:
				{
					// In town: b index, b 1 bag (use or wear) / 0 body (take off).
					int j = m.rb(), where = m.rb();
					if (where == 0)
					{
						move(sv, c, 5, j);
					}
					else if (j >= 0 && j < ch.bag.Length && ch.bag[j] != null && sv.data.items[ch.bag[j].t][0] <= 5)
					{
						move(sv, c, 4, j);
					}
					else if (j >= 0 && j < ch.bag.Length && ch.bag[j] != null)
					{
						if (--ch.bag[j].qty <= 0)
						{
							ch.bag[j] = null;
						}

						done(c, "Đã dùng vật phẩm.");
					}

					break;
				}
			case -46:
				if (m.rb() == 1)
				{
					int j = m.rb();
					if (ch.point > 0 && j >= 0 && j < 6)
					{
						ch.point--;
						ch.stats[j]++;
					}
					else
					{
						c.send(new Msg(45).utf("Đã hết điểm tiềm năng."));
					}
				}

				stats(c);
				break;
			case -65:
				{
					// Insert gems: b item (bag), then one to three gems (bag), each into a free socket.
					int j = m.rb();
					Item it = j >= 0 && j < ch.bag.Length ? ch.bag[j] : null;
					int n = 0;
					while (it != null && m.left() > 0)
					{
						int g = m.rb();
						int[] sock = it.opts.Find(o => o[0] == 16 && o[1] == 0);
						Item gem = g >= 0 && g < ch.bag.Length ? ch.bag[g] : null;
						if (sock == null || gem == null || sv.data.items[gem.t][0] != 12)
						{
							continue;
						}

						sock[1] = gem.t;
						if (--gem.qty <= 0)
						{
							ch.bag[g] = null;
						}

						n++;
					}

					done(c, n > 0 ? "Đã khảm " + n + " viên ngọc." : "Không khảm được: cần ô ngọc trống và ngọc.");
					break;
				}
			case -66:
				{
					// Combine: five gems of one kind make one of the next kind (the template after it).
					int t = -1;
					for (int j = 0; j < 7; j++)
					{
						int id = m.rs();
						if (id >= 0 && t < 0)
						{
							t = id;
						}
					}

					int have = 0;
					foreach (Item i in ch.bag)
					{
						have += i != null && i.t == t ? i.qty : 0;
					}

					bool ok = t >= 0 && have >= 5 && t + 1 < sv.data.items.Count && sv.data.items[t][0] == 12 && sv.data.items[t + 1][0] == 12;
					if (ok)
					{
						int left = 5;
						for (int j = 0; j < ch.bag.Length && left > 0; j++)
						{
							if (ch.bag[j] != null && ch.bag[j].t == t)
							{
								int k = Math.Min(left, ch.bag[j].qty);
								left -= k;
								if ((ch.bag[j].qty -= k) <= 0)
								{
									ch.bag[j] = null;
								}
							}
						}

						give(sv, ch, t + 1, 1);
					}

					c.send(new Msg(-66).b(ok ? 1 : 0));
					done(c, ok ? "Ghép ngọc thành công." : "Cần 5 viên ngọc cùng loại.");
					break;
				}
			case -25:
				{
					m.rb();
					int id = m.ri();
					Item it = id >= 100 ? ch.body[Math.Min(5, id - 100)] : id >= 0 && id < ch.bag.Length ? ch.bag[id] : null;
					int[] exp = it?.opts.Find(o => o[0] == 6);
					if (exp == null)
					{
						break;
					}

					if (ch.luong < 5)
					{
						c.send(new Msg(45).utf("Không đủ ngọc để gia hạn."));
						break;
					}

					ch.luong -= 5;
					exp[1] += 7;
					done(c, "Đã gia hạn thêm 7 ngày.");
					break;
				}
			case 119:
				{
					// The reward chest: nine boxes, the first is the one given.
					Random rnd = new Random();
					Msg r = new Msg(119).b(1);
					for (int j = 0; j < 9; j++)
					{
						int t = sv.data.chest[rnd.Next(sv.data.chest.Count)];
						r.s(t).b(1).b(0);
						if (j == 0 && !give(sv, ch, t, 1))
						{
							c.send(new Msg(45).utf("Hành trang đã đầy."));
						}
					}

					c.send(r);
					sendItems(c);
					break;
				}
			case -126:
				{
					int id = m.ri();
					Account a = sv.accounts.Find(x => x.ch != null && x.ch.id == id);
					if (a == null)
					{
						c.send(new Msg(45).utf("Không tìm thấy người chơi."));
						break;
					}

					c.send(playerRec(new Msg(-126), a.ch, online(sv, id)));
					break;
				}
		}
	}

	/// <summary>
	/// A player as -126 and the friend list read it: i id, utf name, s head, hat, body, leg, wing, weapon, i exp,
	/// b online, s clan image.
	/// </summary>
	private static Msg playerRec(Msg m, Character ch, bool on)
	{
		short[] p = ch.parts;
		return m.i(ch.id).utf(ch.name).s(p[0]).s(p[3]).s(p[2]).s(p[1]).s(p[4]).s(p[5]).i(ch.exp).b(on ? 1 : 0).s(0);
	}

	private static bool online(GameServer sv, int id)
	{
		return sv.conns.Exists(o => o.ch != null && o.ch.id == id);
	}

	private static Conn connOf(GameServer sv, int id)
	{
		return sv.conns.Find(o => o.ch != null && o.ch.id == id);
	}

	/// <summary>
	/// The town's services under -98: 5 duel accepted, 9 trade, 13 the doctor, 14 gift code and filters, 16 repair.
	/// </summary>
	private static void townMore(GameServer sv, Conn c, Msg m, int sub)
	{
		Character ch = c.ch;
		switch (sub)
		{
			case 5:
				{
					Conn o = c.duelFrom;
					c.duelFrom = null;
					if (o == null || o.ch == null || o.townIndex < 0)
					{
						c.send(new Msg(45).utf("Lời mời đã hết hạn."));
						break;
					}

					Room r = newRoom(sv, 0, false);
					r.max = 2;
					r.noBot = true;
					r.name = "Thách đấu";
					join(sv, o, r);
					join(sv, c, r);
					int st = r.step;
					later(sv, 2500, () =>
					{
						if (r.step == st && r.humans().Count == 2 && !r.playing)
						{
							start(sv, r);
						}
					});
					break;
				}
			case 9:
				trade(sv, c, m);
				break;
			case 13:
				{
					int a = m.rb(), j = m.left() > 0 ? m.rb() : -1;
					Item it = j >= 0 && j < ch.bag.Length ? ch.bag[j] : null;
					if (a == 0)
					{
						shop(sv, c, 2);
					}
					else if (it == null || sv.data.items[it.t][0] > 5)
					{
						c.send(new Msg(45).utf("Hãy chọn một trang bị."));
					}
					else if (a == 1)
					{
						if (it.opts.FindAll(o => o[0] == 16).Count >= 3)
						{
							c.send(new Msg(45).utf("Trang bị đã đủ 3 ô ngọc."));
						}
						else if (pay(c, 500, 0, 0))
						{
							it.opts.Add(new int[] { 16, 0 });
							done(c, "Đục lỗ thành công.");
						}
					}
					else
					{
						int n = 0;
						foreach (int[] o in it.opts)
						{
							if (o[0] == 16 && o[1] != 0)
							{
								give(sv, ch, o[1], 1);
								o[1] = 0;
								n++;
							}
						}

						done(c, n > 0 ? "Đã tháo " + n + " viên ngọc." : "Trang bị không có ngọc.");
					}

					break;
				}
			case 14:
				{
					if (m.left() >= 2 && ((m.d[m.p] << 8) | m.d[m.p + 1]) == m.left() - 2)
					{
						string code = m.rutf().Trim().ToUpper();
						int k = sv.data.giftCodes.IndexOf(code);
						if (k < 0 || ch.gifts.Contains(code))
						{
							done(c, k < 0 ? "Mã quà tặng không đúng." : "Mã quà tặng đã được dùng.");
							break;
						}

						int[] g = sv.data.gifts[k];
						ch.gifts.Add(code);
						ch.xu += g[0];
						ch.luong += g[1];
						if (g[2] >= 0)
						{
							give(sv, ch, g[2], 1);
						}

						done(c, "Nhận quà thành công: " + g[0] + " xu, " + g[1] + " ngọc.");
						break;
					}

					int a = m.rb();
					if (a == 1 || a == 2)
					{
						int map = m.rb();
						c.mapFilter.Remove(map);
						if (a == 1)
						{
							c.mapFilter.Add(map);
						}
					}
					else if (a == 4 || a == 5)
					{
						int sel = m.rb();
						c.moneyFilter.Remove(sel);
						if (a == 4)
						{
							c.moneyFilter.Add(sel);
						}
					}
					else if (a == 0)
					{
						Msg r = new Msg(-98).b(14).b(0).b(c.mapFilter.Count);
						foreach (int map in c.mapFilter)
						{
							r.b(map);
						}

						c.send(r);
					}
					else if (a == 3)
					{
						Msg r = new Msg(-98).b(14).b(3).b(c.moneyFilter.Count);
						foreach (int sel in c.moneyFilter)
						{
							r.b(sel);
						}

						c.send(r);
					}

					break;
				}
			case 16:
				{
					bool any = false;
					foreach (Item i in ch.body)
					{
						any |= i != null && i.hp < 100;
					}

					foreach (Item i in ch.bag)
					{
						any |= i != null && i.hp < 100;
					}

					if (!any)
					{
						c.send(new Msg(45).utf("Không có trang bị nào cần sửa."));
					}
					else if (pay(c, 0, 1, 1))
					{
						foreach (Item i in ch.body)
						{
							if (i != null)
							{
								i.hp = 100;
							}
						}

						foreach (Item i in ch.bag)
						{
							if (i != null)
							{
								i.hp = 100;
							}
						}

						done(c, "Đã sửa tất cả trang bị.");
					}

					break;
				}
		}
	}

	/// <summary>
	/// -98/9 trade: 0 invite [i id], 1 accept [i id], 2 money [b type, i amount], 4 item [b bag index], 5 lock,
	/// 6 accept the locked offers, 3 cancel. Items and money change hands only once both sides have locked and
	/// accepted.
	/// </summary>
	private static void trade(GameServer sv, Conn c, Msg m)
	{
		int a = m.rb();
		Trade t = c.trade;
		int me = t == null ? -1 : t.who[0] == c ? 0 : 1;
		switch (a)
		{
			case 0:
				{
					Conn o = connOf(sv, m.ri());
					if (o == null || o == c || o.townIndex < 0)
					{
						c.send(new Msg(45).utf("Người chơi không ở trong thành phố."));
						break;
					}

					o.tradeFrom = c;
					o.send(new Msg(-98).b(9).b(0).i(c.ch.id));
					break;
				}
			case 1:
				{
					Conn o = connOf(sv, m.ri());
					if (o == null || c.tradeFrom != o || o.trade != null)
					{
						c.send(new Msg(45).utf("Lời mời giao dịch đã hết hạn."));
						break;
					}

					c.tradeFrom = null;
					t = new Trade();
					t.who[0] = o;
					t.who[1] = c;
					o.trade = c.trade = t;
					o.send(new Msg(-98).b(9).b(1).i(c.ch.id));
					c.send(new Msg(-98).b(9).b(1).i(o.ch.id));
					break;
				}
			case 2:
				if (t != null && !t.locked[me])
				{
					m.rb();
					t.money[me] = Math.Max(0, Math.Min(m.ri(), c.ch.xu));
				}

				break;
			case 4:
				if (t != null && !t.locked[me])
				{
					int j = m.rb();
					if (j >= 0 && j < c.ch.bag.Length && c.ch.bag[j] != null && !t.items[me].Contains(j))
					{
						t.items[me].Add(j);
					}
				}

				break;
			case 5:
				if (t != null && !t.locked[me])
				{
					t.locked[me] = true;
					Msg r = new Msg(-98).b(9).b(6).i(t.money[me]).b(t.items[me].Count);
					foreach (int j in t.items[me])
					{
						item(r, c.ch.bag[j]);
					}

					t.who[1 - me].send(r);
				}

				break;
			case 6:
				// Accept, once both sides have locked; the exchange happens when both have accepted.
				if (t != null && t.locked[0] && t.locked[1])
				{
					t.accepted[me] = true;
					if (t.accepted[1 - me])
					{
						endTrade(sv, t, true);
					}
				}

				break;
			case 3:
				if (t != null)
				{
					endTrade(sv, t, false);
				}

				break;
		}
	}

	public static void endTrade(GameServer sv, Trade t, bool deal)
	{
		Character[] ch = { t.who[0].ch, t.who[1].ch };
		if (deal && ch[0] != null && ch[1] != null)
		{
			int free0 = Array.FindAll(ch[0].bag, i => i == null).Length, free1 = Array.FindAll(ch[1].bag, i => i == null).Length;
			if (free0 + t.items[0].Count < t.items[1].Count || free1 + t.items[1].Count < t.items[0].Count)
			{
				deal = false;
			}
		}

		if (deal && ch[0] != null && ch[1] != null)
		{
			List<Item>[] moving = { new List<Item>(), new List<Item>() };
			for (int s = 0; s < 2; s++)
			{
				foreach (int j in t.items[s])
				{
					moving[s].Add(ch[s].bag[j]);
					ch[s].bag[j] = null;
				}

				ch[s].xu -= t.money[s];
				ch[1 - s].xu += t.money[s];
			}

			for (int s = 0; s < 2; s++)
			{
				foreach (Item i in moving[1 - s])
				{
					ch[s].bag[Array.IndexOf(ch[s].bag, null)] = i;
				}
			}
		}

		for (int s = 0; s < 2; s++)
		{
			Conn o = t.who[s];
			o.trade = null;
			o.send(new Msg(-98).b(9).b(7));
			if (o.ch != null)
			{
				done(o, deal ? "Giao dịch thành công." : "Giao dịch đã hủy.");
			}
		}
	}
}
