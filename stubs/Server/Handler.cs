// Stand-in for the game server (not the real server): the answer to each request, written with the fields the
// client's MessageHandler reads, in its order and types.
using System;
using System.Collections.Generic;

public static partial class Handler
{
	public static void handle(GameServer sv, Conn c, Msg m)
	{
		Data dt = sv.data;
		switch (m.cmd)
		{
			case 114:
				c.send(new Msg(-60).b(0).b(dt.vBig).utf(dt.big.Count + " MB"));
				c.send(new Msg(-30).b(dt.vData).b(dt.vItem).b(dt.vMap));
				{
					Msg u = new Msg(92).s(dt.undestroy.Count);
					foreach (int t in dt.undestroy)
					{
						u.s(t);
					}

					c.send(u);
				}

				break;
			case -60:
				c.send(new Msg(-60).b(1).b(dt.vBig).s(dt.big.Count));
				foreach (string name in dt.big)
				{
					c.send(new Msg(-60).b(2).utf(name).arr(Data.png(8, 8, false)));
				}

				break;
			case -38:
				c.send(new Msg(-38).b(dt.vMap).arr(dt.mapBlob()));
				break;
			case -31:
				c.send(new Msg(-31).b(dt.vData).arr(dt.imageBlob()).arr(dt.partBlob()).arr(dt.levelBlob()));
				break;
			case -32:
				c.send(dt.itemMsg());
				break;
			case -58:
				{
					string user = m.rutf();
					if (user.Length == 0 || find(sv, user) != null)
					{
						do
						{
							user = "guest" + sv.nextGuest++;
						}
						while (find(sv, user) != null);
					}

					sv.accounts.Add(new Account { user = user, pass = string.Empty, guest = true });
					c.send(new Msg(-58).utf(user));
					break;
				}
			case 1:
				login(sv, c, m.rutf().Trim().ToLower(), m.rutf(), m.rutf(), m.rb());
				break;
			case -99:
				{
					string name = m.rutf().Trim();
					if (c.acc == null || c.ch != null)
					{
						break;
					}

					if (name.Length == 0 || sv.accounts.Exists(a => a.ch != null && a.ch.name.ToLower() == name.ToLower()))
					{
						c.send(new Msg(45).utf("Tên nhân vật đã có người dùng, hãy chọn tên khác."));
						break;
					}

					Character ch = new Character { id = sv.nextCharId++, name = name, xu = dt.newXu, luong = dt.newLuong };
					short head = (short)m.rs(), leg = (short)m.rs(), body = (short)m.rs(), wing = (short)m.rs(), wp = (short)m.rs(), hat = (short)m.rs();
					ch.parts = new short[] { head, leg, body, hat, wing, wp };
					ch.baseParts = (short[])ch.parts.Clone();
					// The client needs a weapon worn at all times: the gun whose part was chosen, else the first gun.
					int gun = dt.items.FindIndex(v => v[0] == 5 && v[5] == wp);
					ch.body[5] = new Item { t = gun >= 0 ? gun : Math.Max(0, dt.items.FindIndex(v => v[0] == 5)) };
					// Shown (and shot in battle) is the worn gun's part, as Items.bodyChanged keeps it.
					ch.parts[5] = (short)dt.items[ch.body[5].t][5];
					foreach (int[] g in dt.newItems)
					{
						give(sv, ch, g[0], g[1]);
					}

					c.acc.ch = ch;
					loginOk(sv, c);
					break;
				}
			case -37:
				c.dataOk = true;
				if (c.ch != null && !c.sent83)
				{
					c.sent83 = true;
					c.send(new Msg(83));
				}

				break;
			case -71:
				{
					// The password is kept as LoginScr.doLogin sends it (lower case, trimmed), not as typed.
					string user = m.rutf().Trim().ToLower(), pass = m.rutf().ToLower().Trim(), userAo = m.rutf();
					if (user.Length == 0 || pass.Length == 0)
					{
						c.send(new Msg(-71).bo(false).utf("Tên tài khoản và mật khẩu không được để trống."));
					}
					else if (find(sv, user) != null)
					{
						c.send(new Msg(-71).bo(false).utf("Tên tài khoản đã có người dùng."));
					}
					else
					{
						Account a = new Account { user = user, pass = pass };
						Account g = find(sv, userAo);
						// Registering from a guest keeps the guest's character.
						if (g != null && g.guest)
						{
							a.ch = g.ch;
							sv.accounts.Remove(g);
						}

						sv.accounts.Add(a);
						c.send(new Msg(-71).bo(true));
					}

					break;
				}
			case -61:
				{
					Account a = find(sv, m.rutf().Trim().ToLower());
					c.send(new Msg(45).utf(a == null || a.guest ? "Không tìm thấy tài khoản này." : "Mật khẩu mới đã được gửi tới " + a.user + "."));
					break;
				}
			case 81:
				{
					string old = m.rutf().ToLower().Trim(), pass = m.rutf().ToLower().Trim();
					if (c.acc == null || c.acc.guest)
					{
						c.send(new Msg(45).utf("Hãy đăng ký tài khoản trước."));
					}
					else if (old != c.acc.pass)
					{
						c.send(new Msg(45).utf("Mật khẩu cũ không đúng."));
					}
					else if (pass.Length == 0)
					{
						c.send(new Msg(45).utf("Mật khẩu mới không được để trống."));
					}
					else
					{
						c.acc.pass = pass;
						c.send(new Msg(45).utf("Đổi mật khẩu thành công."));
					}

					break;
				}
			case 2:
				leave(sv, c);
				c.acc = null;
				c.sent83 = false;
				c.send(new Msg(2));
				break;
			case 43:
				{
					// The personal information form (charInfo: day, month, year, address, id number, its date and
					// place, phone, name); a 2-byte body is buyAvatar, which the stand-in has no shop for.
					if (c.acc == null || m.left() <= 2)
					{
						break;
					}

					string[] f = new string[9];
					for (int j = 0; j < 9; j++)
					{
						f[j] = m.rutf().Trim();
					}

					c.acc.info = f;
					c.send(new Msg(45).utf(Array.Exists(f, v => v.Length == 0) ? "Hãy điền đủ thông tin." : "Đã lưu thông tin cá nhân."));
					break;
				}
			case -14:
				{
					int type = m.rb();
					if (type == -1)
					{
						Msg r = new Msg(-14).b(-1).b(dt.ranks.Count);
						foreach (string s in dt.ranks)
						{
							r.utf(s);
						}

						c.send(r);
					}
					else
					{
						rankPage(sv, c, type, m.rb());
					}

					break;
				}
			case -98:
				town(sv, c, m);
				break;
			case -62:
				if (c.ch != null)
				{
					payment(c, m);
				}

				break;
			case -127:
				resume(sv, c, m);
				break;
			default:
				other(sv, c, m);
				break;
		}
	}

	/// <summary>
	/// The session sync (Session_ME.sendSessionID). 0 asks to resume a session by its id: one the stand-in handed
	/// out moves to this connection with its account, and 1 answers with the counts of messages received from and
	/// sent to the client in it (the client sends again what was not received); an unknown id is answered 0. 2
	/// ends the sync, and both sides count from 0 again.
	/// </summary>
	private static void resume(GameServer sv, Conn c, Msg m)
	{
		if (m.rb() == 2)
		{
			c.nIn = c.nOut = 0;
			c.send(new Msg(-127).b(2));
			return;
		}

		Conn o;
		string sid = m.rutf();
		if (!sv.sessions.TryGetValue(sid, out o) || o == c)
		{
			c.send(new Msg(-127).b(0));
			return;
		}

		o.close();
		sv.sessions.Remove(c.sid);
		sv.sessions[sid] = c;
		c.sid = sid;
		c.acc = o.acc;
		c.dataOk = o.dataOk;
		c.sent83 = o.sent83;
		c.nIn += o.nIn;
		c.nOut += o.nOut;
		c.send(new Msg(-127).b(1).i(c.nIn).i(c.nOut));
	}

	public static Account find(GameServer sv, string user)
	{
		return sv.accounts.Find(a => a.user == user);
	}

	private static void login(GameServer sv, Conn c, string user, string pass, string version, int type)
	{
		Account a = find(sv, user);
		if (a == null && type == 1 && user.Length > 0)
		{
			// A guest id from an earlier run of the stand-in: it comes back as a new guest.
			a = new Account { user = user, pass = string.Empty, guest = true };
			sv.accounts.Add(a);
		}

		if (a == null)
		{
			c.send(new Msg(4).b(0).utf("Tài khoản không tồn tại."));
			return;
		}

		if (!a.guest && (type != 0 || a.pass != pass))
		{
			c.send(new Msg(4).b(0).utf("Sai mật khẩu."));
			return;
		}

		foreach (Conn o in sv.conns)
		{
			if (o != c && o.acc == a)
			{
				o.send(new Msg(45).utf("Tài khoản đã đăng nhập ở nơi khác."));
				leave(sv, o);
				o.acc = null;
			}
		}

		leave(sv, c);
		c.acc = a;
		c.sent83 = false;
		if (a.ch == null)
		{
			c.send(new Msg(-99));
			return;
		}

		loginOk(sv, c);
	}

	/// <summary>
	/// Body (-34) first, since LOGIN_SUCCESS writes into CPlayer.myPlayer; then 3, bag (-35) before balo (-42),
	/// money (105); 83 once the client has said its data is loaded (-37).
	/// </summary>
	private static void loginOk(GameServer sv, Conn c)
	{
		Character ch = c.ch;
		Msg body = new Msg(-34).b(0).b(6);
		foreach (Item i in ch.body)
		{
			item(body, i);
		}

		c.send(body);
		c.send(new Msg(3).i(ch.id).utf(ch.name).i(ch.xu).i(ch.luong).i(ch.exp).i(ch.cup).s(ch.clanId).i(0).i(0).i(0).b(0).b(0).b(0));
		sendItems(c);
		money(c);
		// Top-up by card is offered from level 2 (the client's tip: "Level 2 đến Đội trưởng để nạp tiền").
		if (sv.data.level(ch.exp) >= 1)
		{
			c.send(paymentMsg());
		}

		if (c.dataOk && !c.sent83)
		{
			c.sent83 = true;
			c.send(new Msg(83));
		}
	}

	public static void money(Conn c)
	{
		c.send(new Msg(105).i(c.ch.xu).i(c.ch.luong).b(0).b(0));
	}

	/// <summary>
	/// -14 page of a ranking: b type, b page, utf title, then players {i id, utf name, b gun, s clanId, ub level,
	/// b levelPct, ub rank, 5 x s equip, utf text}, here ordered by exp.
	/// </summary>
	private static void rankPage(GameServer sv, Conn c, int type, int page)
	{
		List<Character> list = new List<Character>();
		foreach (Account a in sv.accounts)
		{
			if (a.ch != null)
			{
				list.Add(a.ch);
			}
		}

		list.Sort((p, q) => q.exp - p.exp);
		string title = type >= 0 && type < sv.data.ranks.Count ? sv.data.ranks[type] : string.Empty;
		Msg r = new Msg(-14).b(type).b(page).utf(title);
		for (int j = page * 10; j < list.Count && j < page * 10 + 10; j++)
		{
			Character ch = list[j];
			r.i(ch.id).utf(ch.name).b(0).s(ch.clanId).b(sv.data.level(ch.exp)).b(sv.data.levelPct(ch.exp)).b(j + 1);
			r.s(ch.parts[0]).s(ch.parts[1]).s(ch.parts[2]).s(ch.parts[3]).s(ch.parts[4]);
			r.utf(ch.exp + " exp");
		}

		c.send(r);
	}

	/// <summary>
	/// A town player's record, as -98/0 reads it after the sub byte.
	/// </summary>
	private static Msg joinRec(Msg m, Conn o)
	{
		Character ch = o.ch;
		m.b(o.townIndex).i(ch.id).utf(ch.name).s(ch.clanId).i(ch.exp);
		foreach (short p in ch.parts)
		{
			m.s(p);
		}

		m.b(0).b(1).b(o.zone).i(ch.clanId);
		if (ch.clanId != -1)
		{
			m.s(0);
		}

		return m.b(0).s(o.x).s(o.y);
	}

	private static List<Conn> zoneOf(GameServer sv, Conn c)
	{
		return sv.conns.FindAll(o => o.townIndex >= 0 && o.zone == c.zone && o.ch != null);
	}

	/// <summary>
	/// Into the town (or a zone of it): the NPCs first (my own record then targets the nearest), my own record
	/// (it builds the town map on the client), then the others there, and my record to the others.
	/// </summary>
	private static void enter(GameServer sv, Conn c)
	{
		Data dt = sv.data;
		if (c.townIndex < 0)
		{
			for (int j = 0; j < 100; j++)
			{
				if (!sv.conns.Exists(o => o.townIndex == j))
				{
					c.townIndex = j;
					break;
				}
			}

			c.x = dt.spawnX;
			c.y = dt.spawnY;
		}

		Msg n = new Msg(-98).b(10).b(dt.npcs.Count);
		foreach (NpcData p in dt.npcs)
		{
			// The fields as the client's Npc constructor takes them: x, y, template, avatar, head, body, leg.
			n.b(0).s(p.v[1]).s(p.v[2]).b(p.v[0]).s(p.v[3]).s(p.v[4]).s(p.v[5]).s(p.v[6]);
		}

		c.send(n);
		c.send(joinRec(new Msg(-98).b(0), c));
		foreach (Conn o in zoneOf(sv, c))
		{
			if (o != c)
			{
				c.send(joinRec(new Msg(-98).b(0), o));
				o.send(joinRec(new Msg(-98).b(0), c));
			}
		}

		// An item about to expire (option 6, days left) asks, once in town, whether to extend it (-25; its id: bag
		// index, 100 + body slot); earlier the town's arrival would close the question.
		for (int j = 0; j < 26; j++)
		{
			Item it = j < 20 ? c.ch.bag[j] : c.ch.body[j - 20];
			int[] exp = it?.opts.Find(o => o[0] == 6);
			if (exp != null && exp[1] <= 1)
			{
				c.send(new Msg(-25).i(j < 20 ? j : 80 + j).utf(sv.data.itemTexts[it.t][0] + " sắp hết hạn. Gia hạn 7 ngày với 5 ngọc?"));
			}
		}
	}

	/// <summary>
	/// Out of the town: the others there see me go (-98/1).
	/// </summary>
	public static void leave(GameServer sv, Conn c)
	{
		if (c.townIndex >= 0)
		{
			foreach (Conn o in zoneOf(sv, c))
			{
				if (o != c)
				{
					o.send(new Msg(-98).b(1).b(c.townIndex));
				}
			}

			c.townIndex = -1;
		}

		if (c.trade != null)
		{
			endTrade(sv, c.trade, false);
		}

		leaveRoom(sv, c);
		if (c.closed)
		{
			sv.conns.Remove(c);
		}
	}

	private static void town(GameServer sv, Conn c, Msg m)
	{
		Data dt = sv.data;
		int sub = m.rb();
		if (c.ch == null)
		{
			return;
		}

		switch (sub)
		{
			case 0:
				leaveRoom(sv, c);
				enter(sv, c);
				break;
			case 1:
				if (c.townIndex >= 0)
				{
					int idx = c.townIndex;
					leave(sv, c);
					c.send(new Msg(-98).b(1).b(idx));
				}

				break;
			case 2:
				c.x = m.rs();
				c.y = m.rs();
				foreach (Conn o in zoneOf(sv, c))
				{
					if (o != c)
					{
						o.send(new Msg(-98).b(2).b(c.townIndex).s(c.x).s(c.y));
					}
				}

				break;
			case 3:
				{
					string text = m.rutf();
					foreach (Conn o in zoneOf(sv, c))
					{
						o.send(new Msg(-98).b(3).b(c.townIndex).utf(text));
					}

					break;
				}
			case 4:
				{
					int idx = m.rb();
					Conn o = zoneOf(sv, c).Find(p => p.townIndex == idx);
					if (o != null && o != c)
					{
						o.duelFrom = c;
						o.send(new Msg(-98).b(4).b(c.townIndex));
					}

					break;
				}
			case 7:
				{
					Msg r = new Msg(-98).b(7).b(dt.zones);
					for (int z = 0; z < dt.zones; z++)
					{
						int n = sv.conns.FindAll(o => o.townIndex >= 0 && o.zone == z).Count;
						r.b(z).b(n * 3 < dt.zoneMax ? 0 : n < dt.zoneMax ? 1 : 2).b(n).b(dt.zoneMax);
					}

					c.send(r);
					break;
				}
			case 8:
				{
					int z = m.rb();
					if (z < 0 || z >= dt.zones || z == c.zone)
					{
						break;
					}

					if (sv.conns.FindAll(o => o.townIndex >= 0 && o.zone == z).Count >= dt.zoneMax)
					{
						c.send(new Msg(45).utf("Khu vực đã đầy."));
						break;
					}

					foreach (Conn o in zoneOf(sv, c))
					{
						if (o != c)
						{
							o.send(new Msg(-98).b(1).b(c.townIndex));
							c.send(new Msg(-98).b(1).b(o.townIndex));
						}
					}

					c.zone = z;
					enter(sv, c);
					break;
				}
			case 11:
				{
					int id = m.rs();
					if (id < 0 || id >= dt.npcs.Count)
					{
						break;
					}

					c.npcOpen = id;
					NpcData p = dt.npcs[id];
					Msg r = new Msg(-98).b(12).b(p.v[0]).utf(p.say.Length > 0 ? p.say : "Chào đồng chí!").b(p.menu.Count);
					foreach (string s in p.menu)
					{
						r.utf(s);
					}

					c.send(r);
					break;
				}
			case 12:
				{
					// One byte: the option picked in the menu last opened by -98/11 (its first row, "Chiến đấu", is
					// the client's own); three bytes: npc, menu, option.
					int npc = c.npcOpen, opt = m.rb();
					if (m.left() >= 2)
					{
						npc = opt;
						m.rb();
						opt = m.rb();
					}

					// Đại úy's "Nhiệm vụ hôm nay" lists the missions, "Biệt đội" opens the team shop.
					if (npc == 3 && opt == 0)
					{
						missions(sv, c);
						break;
					}

					if (npc == 3 && opt == 2)
					{
						teamShop(sv, c);
						break;
					}

					string text;
					if (!dt.npcSay.TryGetValue(npc + " " + opt, out text))
					{
						text = "Đồng chí hãy quay lại sau.";
					}

					c.send(new Msg(45).utf(text));
					break;
				}
			default:
				townMore(sv, c, m, sub);
				break;
		}
	}
}
