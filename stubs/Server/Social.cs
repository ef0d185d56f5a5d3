// Stand-in for the game server (not the real server): friends, private and world chat, clans, rankings,
// achievements and missions, from the characters and clans kept here.
using System;
using System.Collections.Generic;

public class Clan
{
	public int id;

	public string name;

	public string slogan = string.Empty;

	public int img;

	public int max = 20;

	public int level = 1;

	// When it was made, in seconds since 1970.
	public int date;

	// Member ids in joining order, and their roles: 0 leader, 1 deputy, 2 member.
	public List<int> members = new List<int>();

	public Dictionary<int, int> roles = new Dictionary<int, int>();

	// When each member joined, in seconds since 1970.
	public Dictionary<int, int> joined = new Dictionary<int, int>();

	// The last chat lines, each {id, player, time} with its text (null: a request to join, type 2).
	public List<int[]> msgs = new List<int[]>();

	public List<string> texts = new List<string>();
}

public static partial class Handler
{
	private static int clanIds = 1;

	private static int clanMsgIds = 1;

	/// <summary>
	/// Seconds since 1970, as NinjaUtil.getDate reads a clan's date and a member's joining time.
	/// </summary>
	private static int seconds()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// A clan chat line's time: seconds since 1970 less 1,000,000,000 (readClanMsg adds it back).
	/// </summary>
	private static int now()
	{
		return seconds() - 1000000000;
	}

	private static Character charOf(GameServer sv, int id)
	{
		Account a = sv.accounts.Find(x => x.ch != null && x.ch.id == id);
		return a?.ch;
	}

	private static void friendList(GameServer sv, Conn c)
	{
		List<Character> l = new List<Character>();
		foreach (int id in c.ch.friends)
		{
			Character f = charOf(sv, id);
			if (f != null)
			{
				l.Add(f);
			}
		}

		Msg m = new Msg(29).b(l.Count);
		foreach (Character f in l)
		{
			playerRec(m, f, online(sv, f.id));
		}

		c.send(m);
	}

	private static bool addFriend(GameServer sv, Conn c, int id)
	{
		Character f = charOf(sv, id);
		if (f == null || f == c.ch || c.ch.friends.Contains(id))
		{
			c.send(new Msg(45).utf(f == null ? "Không tìm thấy người chơi." : f == c.ch ? "Không thể kết bạn với chính mình." : f.name + " đã là bạn."));
			return false;
		}

		c.ch.friends.Add(id);
		c.send(new Msg(45).utf("Đã thêm " + f.name + " vào danh sách bạn."));
		return true;
	}

	private static Msg member(Msg m, GameServer sv, Clan cl, int id)
	{
		Character ch = charOf(sv, id);
		return m.i(id).s(ch.parts[0]).s(ch.parts[1]).s(ch.parts[2]).utf(ch.name).b(cl.roles[id]).utf(ch.exp.ToString()).i(0).i(0).i(ch.cup).i(cl.joined[id]);
	}

	private static int power(GameServer sv, Clan cl)
	{
		int p = 0;
		foreach (int id in cl.members)
		{
			p += charOf(sv, id).exp;
		}

		return p;
	}

	private static string leaderName(GameServer sv, Clan cl)
	{
		return cl.members.Count == 0 ? string.Empty : charOf(sv, cl.members.Find(id => cl.roles[id] == 0)).name;
	}

	private static Msg clanMsg(Msg m, GameServer sv, Clan cl, int k)
	{
		int[] v = cl.msgs[k];
		Character ch = charOf(sv, v[1]);
		m.b(cl.texts[k] == null ? 2 : 0).i(v[0]).i(v[1]).utf(ch == null ? "?" : ch.name).b(cl.roles.ContainsKey(v[1]) ? cl.roles[v[1]] : 2).i(v[2]);
		return cl.texts[k] == null ? m : m.utf(cl.texts[k]).b(0);
	}

	/// <summary>
	/// -108: i clan id (-1: none), utf name, utf slogan, s image, utf power, utf leader, ub members, ub max, b my
	/// role, the members, ub n, n chat lines, b level.
	/// </summary>
	private static void myClan(GameServer sv, Conn c)
	{
		Clan cl = sv.clans.Find(x => x.id == c.ch.clanId);
		if (cl == null)
		{
			c.send(new Msg(-108).i(-1));
			return;
		}

		Msg m = new Msg(-108).i(cl.id).utf(cl.name).utf(cl.slogan).s(cl.img).utf(power(sv, cl).ToString()).utf(leaderName(sv, cl)).b(cl.members.Count).b(cl.max).b(cl.roles[c.ch.id]);
		foreach (int id in cl.members)
		{
			member(m, sv, cl, id);
		}

		m.b(cl.msgs.Count);
		for (int k = 0; k < cl.msgs.Count; k++)
		{
			clanMsg(m, sv, cl, k);
		}

		c.send(m.b(cl.level));
	}

	private static void toClan(GameServer sv, Clan cl, Msg m, Conn but)
	{
		foreach (Conn o in sv.conns)
		{
			if (o != but && o.ch != null && cl.members.Contains(o.ch.id))
			{
				o.send(m);
			}
		}
	}

	private static void joinClan(GameServer sv, Conn c, Clan cl)
	{
		if (c.ch.clanId != -1)
		{
			c.send(new Msg(45).utf("Bạn đã ở trong một biệt đội."));
			return;
		}

		if (cl.members.Count >= cl.max)
		{
			c.send(new Msg(45).utf("Biệt đội đã đủ người."));
			return;
		}

		cl.members.Add(c.ch.id);
		cl.roles[c.ch.id] = cl.members.Count == 1 ? 0 : 2;
		cl.joined[c.ch.id] = seconds();
		c.ch.clanId = cl.id;
		myClan(sv, c);
		toClan(sv, cl, member(new Msg(-107).b(0), sv, cl, c.ch.id), c);
	}

	private static void leaveClan(GameServer sv, Conn c)
	{
		Clan cl = sv.clans.Find(x => x.id == c.ch.clanId);
		c.ch.clanId = -1;
		if (cl == null)
		{
			return;
		}

		bool lead = cl.roles[c.ch.id] == 0;
		cl.members.Remove(c.ch.id);
		cl.roles.Remove(c.ch.id);
		if (cl.members.Count == 0)
		{
			sv.clans.Remove(cl);
		}
		else
		{
			toClan(sv, cl, new Msg(-107).b(1).i(c.ch.id), c);
			if (lead)
			{
				cl.roles[cl.members[0]] = 0;
				toClan(sv, cl, member(new Msg(-107).b(2), sv, cl, cl.members[0]), null);
			}
		}

		myClan(sv, c);
	}

	private static void social(GameServer sv, Conn c, Msg m)
	{
		Character ch = c.ch;
		Data dt = sv.data;
		Clan my = sv.clans.Find(x => x.id == ch.clanId);
		switch (m.cmd)
		{
			case 29:
				{
					int a = m.rb();
					// Adding is answered with the list too: only a 29 reply ends the client's wait.
					if (a == 1)
					{
						addFriend(sv, c, m.ri());
					}

					if (a == 2)
					{
						ch.friends.Remove(m.ri());
					}

					friendList(sv, c);
					break;
				}
			case 36:
				{
					string name = m.rutf().Trim().ToLower();
					Msg r = new Msg(36);
					foreach (Account a in sv.accounts)
					{
						if (a.ch != null && a.ch != ch && name.Length > 0 && a.ch.name.ToLower().Contains(name))
						{
							r.i(a.ch.id).utf(a.ch.name);
						}
					}

					c.send(r);
					break;
				}
			case 32:
				c.send(new Msg(32).b(addFriend(sv, c, m.ri()) ? 0 : 1));
				break;
			case 33:
				ch.friends.Remove(m.ri());
				c.send(new Msg(33).b(0));
				break;
			case 5:
				{
					int to = m.ri();
					string text = m.rutf();
					Conn o = connOf(sv, to);
					if (o == null)
					{
						c.send(new Msg(45).utf(charOf(sv, to) == null ? "Không tìm thấy người chơi." : "Người chơi không trực tuyến."));
					}
					else
					{
						o.send(new Msg(5).i(ch.id).utf(ch.name).utf(text));
					}

					break;
				}
			case 123:
				{
					Msg r = new Msg(123).utf(ch.name).utf(m.rutf());
					foreach (Conn o in sv.conns)
					{
						if (o.ch != null)
						{
							o.send(r);
						}
					}

					break;
				}
			case -57:
				{
					// Rankings: exp, xu, cups, each ordered by its value.
					string[] tabs = { "Kinh nghiệm", "Giàu có", "Danh vọng" };
					List<Character> all = new List<Character>();
					foreach (Account a in sv.accounts)
					{
						if (a.ch != null)
						{
							all.Add(a.ch);
						}
					}

					Msg r = new Msg(-57).b(tabs.Length);
					foreach (string t in tabs)
					{
						r.utf(t);
					}

					for (int k = 0; k < tabs.Length; k++)
					{
						Func<Character, int> val = k == 0 ? x => x.exp : k == 1 ? x => x.xu : x => x.cup;
						List<Character> l = new List<Character>(all);
						l.Sort((p, q) => val(q).CompareTo(val(p)));
						int n = Math.Min(l.Count, 50);
						r.b(n);
						for (int j = 0; j < n; j++)
						{
							short[] p = l[j].parts;
							r.i(j + 1).i(l[j].id).utf(l[j].name).s(p[0]).s(p[3]).s(p[2]).s(p[1]).s(p[4]).s(p[5]).i(l[j].exp).b(online(sv, l[j].id) ? 1 : 0).utf(val(l[j]).ToString()).s(0);
						}
					}

					c.send(r);
					break;
				}
			case 88:
				{
					if (m.rb() == 1)
					{
						int id = m.rb();
						int k = dt.achvs.FindIndex(x => x[0] == id);
						if (k < 0 || ch.achvDone.Contains(id) || progress(ch, dt.achvs[k][1]) < dt.achvs[k][2])
						{
							c.send(new Msg(45).utf(k >= 0 && ch.achvDone.Contains(id) ? "Đã nhận thưởng rồi." : "Chưa hoàn thành thành tích này."));
						}
						else
						{
							ch.achvDone.Add(id);
							ch.xu += dt.achvs[k][3];
							money(c);
							c.send(new Msg(45).utf("Nhận " + dt.achvs[k][3] + " xu."));
						}
					}

					// The received byte as the client reads it: 0 not finished (its button inert), 1 to claim, 2 claimed.
					Msg r = new Msg(88).b(0).b(dt.achvs.Count);
					for (int k = 0; k < dt.achvs.Count; k++)
					{
						int[] v = dt.achvs[k];
						r.b(v[0]).utf(dt.achvTexts[k][0]).utf(dt.achvTexts[k][1]).b(ch.achvDone.Contains(v[0]) ? 2 : progress(ch, v[1]) >= v[2] ? 1 : 0).i(progress(ch, v[1])).i(Math.Max(1, v[2])).i(v[3]).b(v[4]);
					}

					c.send(r);
					break;
				}
			case -23:
				{
					// The list goes first: the client's -23 handler closes any open dialog, the message would go with it.
					string text = null;
					if (m.rb() == 1)
					{
						int id = m.rb();
						int k = dt.missions.FindIndex(x => x[0] == id);
						text = "Nhiệm vụ chưa hoàn thành.";
						if (k >= 0 && !ch.missionDone.Contains(id) && progress(ch, dt.missions[k][2]) >= dt.missions[k][3])
						{
							ch.missionDone.Add(id);
							ch.xu += dt.missions[k][4];
							money(c);
							text = "Hoàn thành nhiệm vụ, nhận " + dt.missions[k][4] + " xu.";
						}
					}

					missions(sv, c);
					if (text != null)
					{
						c.send(new Msg(45).utf(text));
					}

					break;
				}
			case -108:
				myClan(sv, c);
				break;
			case -105:
				{
					Clan cl = m.left() == 4 ? sv.clans.Find(x => x.id == m.ri()) : my;
					if (m.left() == 3)
					{
						m.rb();
						int id = m.rs();
						cl = sv.clans.Find(x => x.id == id) ?? my;
					}

					if (cl == null)
					{
						c.send(new Msg(45).utf("Không tìm thấy biệt đội."));
						break;
					}

					Msg r = new Msg(-105).i(cl.id).b(cl.members.Count);
					foreach (int id in cl.members)
					{
						member(r, sv, cl, id);
					}

					c.send(r);
					break;
				}
			case -113:
			case -117:
				{
					string text = m.cmd == -113 ? m.rutf().Trim().ToLower() : string.Empty;
					List<Clan> l = sv.clans.FindAll(x => x.name.ToLower().Contains(text));
					l.Sort((p, q) => power(sv, q).CompareTo(power(sv, p)));
					Msg r = new Msg(m.cmd).b(l.Count);
					for (int j = 0; j < l.Count; j++)
					{
						Clan cl = l[j];
						if (m.cmd == -113)
						{
							r.i(cl.id).utf(cl.name).utf(cl.slogan).s(cl.img).utf(power(sv, cl).ToString()).utf(leaderName(sv, cl)).b(cl.members.Count).b(cl.max).i(cl.date);
						}
						else
						{
							r.i(j + 1).i(cl.id).utf(cl.name).utf(cl.slogan).s(cl.img).b(cl.members.Count).b(cl.max).utf(power(sv, cl).ToString()).i(cl.date).utf(leaderName(sv, cl)).b(cl.level).b(0);
						}
					}

					c.send(r);
					break;
				}
			case -118:
				{
					m.rb();
					List<int[]> l = dt.shop.FindAll(s => s[0] == 3);
					Msg r = new Msg(-118).b(0).b(1).b(l.Count);
					foreach (int[] s in l)
					{
						r.s(s[2]).i(s[3]).i(s[4]).b(dt.itemOpts[s[2]].Count);
						foreach (int[] o in dt.itemOpts[s[2]])
						{
							r.b(o[0]).s(o[1]);
						}
					}

					c.send(r);
					break;
				}
			case -119:
				c.send(new Msg(-119).b(0));
				break;
			case -106:
				{
					// 0: a chat line; 2 + clan id: a request to join that clan, shown to its members (the leader answers, -104).
					int type = m.rb();
					Clan cl = type == 2 ? sv.clans.Find(x => x.id == m.ri()) : my;
					if (type == 2 && (my != null || cl == null))
					{
						c.send(new Msg(45).utf(my != null ? "Bạn đã ở trong một biệt đội." : "Không tìm thấy biệt đội."));
						break;
					}

					if ((type != 0 && type != 2) || cl == null)
					{
						break;
					}

					cl.msgs.Add(new int[] { clanMsgIds++, ch.id, now() });
					cl.texts.Add(type == 0 ? m.rutf() : null);
					if (cl.msgs.Count > 20)
					{
						cl.msgs.RemoveAt(0);
						cl.texts.RemoveAt(0);
					}

					toClan(sv, cl, clanMsg(new Msg(-106), sv, cl, cl.msgs.Count - 1), null);
					if (type == 2)
					{
						c.send(new Msg(45).utf("Đã gửi yêu cầu gia nhập " + cl.name + "."));
					}

					break;
				}
			case -103:
				{
					int a = m.rb();
					if (a == 1 || a == 3)
					{
						int page = m.left() > 0 ? m.rb() : 0;
						Msg r = new Msg(-103).b(a).b(page).b(1).b(dt.clanIcons.Count);
						foreach (int[] v in dt.clanIcons)
						{
							r.s(v[0]).utf("Biểu tượng " + v[0]).i(v[1]).i(v[2]);
						}

						c.send(r);
						break;
					}

					int img = m.rs();
					string text = m.rutf().Trim();
					int[] icon = dt.clanIcons.Find(v => v[0] == img) ?? new int[] { img, 0, 0 };
					if (a == 2)
					{
						if (ch.clanId != -1 || text.Length == 0 || sv.clans.Exists(x => x.name.ToLower() == text.ToLower()))
						{
							c.send(new Msg(45).utf(ch.clanId != -1 ? "Bạn đã ở trong một biệt đội." : "Tên biệt đội đã có hoặc không hợp lệ."));
						}
						else if (pay(c, icon[1], icon[2], icon[1] > 0 ? 0 : 1))
						{
							Clan cl = new Clan { id = clanIds++, name = text, img = img, date = seconds() };
							sv.clans.Add(cl);
							joinClan(sv, c, cl);
							money(c);
						}
					}
					else if (a == 4 && my != null)
					{
						my.img = img;
						my.slogan = text;
						c.send(new Msg(-103).b(4).s(img).utf(text));
					}

					break;
				}
			case -104:
				{
					// The leader answers a request to join (the message's id): 1 takes the player in, 0 refuses.
					int id = m.ri(), a = m.rb();
					int k = my == null ? -1 : my.msgs.FindIndex(v => v[0] == id);
					if (k < 0 || my.texts[k] != null || my.roles[ch.id] != 0)
					{
						c.send(new Msg(45).utf("Chỉ đội trưởng mới nhận được thành viên."));
						break;
					}

					// The request becomes a line under its own id: the clients replace it in place.
					Conn o = connOf(sv, my.msgs[k][1]);
					bool join = a == 1 && o != null && o.ch.clanId == -1;
					my.texts[k] = join ? "Đã vào đội." : "Không được nhận vào đội.";
					if (join)
					{
						joinClan(sv, o, my);
					}
					else if (a == 1)
					{
						c.send(new Msg(45).utf(o == null ? "Người chơi không trực tuyến." : "Người chơi đã ở trong một biệt đội."));
					}

					toClan(sv, my, clanMsg(new Msg(-106), sv, my, k), null);
					break;
				}
			case -109:
				leaveClan(sv, c);
				break;
			case -110:
				{
					int id = m.ri(), role = m.rb();
					if (my == null || my.roles[ch.id] != 0)
					{
						c.send(new Msg(45).utf("Chỉ đội trưởng mới đổi được chức vụ."));
					}
					else if (my.members.Contains(id) && id != ch.id && role >= 0 && role <= 2)
					{
						if (role == 0)
						{
							my.roles[ch.id] = 2;
							toClan(sv, my, member(new Msg(-107).b(2), sv, my, ch.id), null);
						}

						my.roles[id] = role;
						toClan(sv, my, member(new Msg(-107).b(2), sv, my, id), null);
					}

					break;
				}
			case -111:
				{
					int a = m.rb();
					if (a == 0)
					{
						invite(sv, c, connOf(sv, m.ri()));
						break;
					}

					int id = m.ri();
					m.ri();
					Clan cl = sv.clans.Find(x => x.id == id);
					if (a == 1 && cl != null && c.clanInvite == id)
					{
						joinClan(sv, c, cl);
					}

					c.clanInvite = -1;
					break;
				}
		}
	}

	/// <summary>
	/// c invites o into its clan (-111 0 id; the client has no caller, the stdin command claninvite FROM TO does it):
	/// o gets the invitation as a yes/no text.
	/// </summary>
	public static void invite(GameServer sv, Conn c, Conn o)
	{
		Clan my = sv.clans.Find(x => x.id == c.ch.clanId);
		if (my == null || o == null)
		{
			c.send(new Msg(45).utf(my == null ? "Bạn chưa có biệt đội." : "Người chơi không trực tuyến."));
			return;
		}

		o.clanInvite = my.id;
		o.send(new Msg(-111).utf(c.ch.name + " mời bạn vào biệt đội " + my.name + ".").i(my.id).i(2));
	}

	/// <summary>
	/// -23: the missions with their progress, done when rewarded (also the answer to the NPC menu's "Nhiệm vụ hôm nay").
	/// </summary>
	public static void missions(GameServer sv, Conn c)
	{
		Data dt = sv.data;
		Msg r = new Msg(-23);
		for (int k = 0; k < dt.missions.Count; k++)
		{
			int[] v = dt.missions[k];
			r.b(v[0]).b(v[1]).utf(dt.missionTexts[k][0]).utf(dt.missionTexts[k][1]).i(v[3]).i(Math.Min(progress(c.ch, v[2]), v[3])).bo(c.ch.missionDone.Contains(v[0]));
		}

		c.send(r);
	}

	/// <summary>
	/// What an achievement or mission counts: 0 battles won (cups), 1 exp, 2 xu, 3 friends.
	/// </summary>
	private static int progress(Character ch, int kind)
	{
		return kind == 0 ? ch.cup : kind == 1 ? ch.exp : kind == 2 ? ch.xu : ch.friends.Count;
	}
}
