// Stand-in for the game server (not the real server): rooms, the waiting room and battles. Each
// room seats one computer player that is always ready and passes its turns; a shot's path is
// computed here from the angle, force and wind, step by step under gravity, until it meets ground, a player or
// leaves the map.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public class Seat
{
	// null for the computer player.
	public Conn c;

	public Character ch;

	public bool ready;

	public int x;

	public int y;

	public int hp;

	public bool alive;

	public bool started;

	public bool askedGuns;

	// Rage 0..100 (113); at 100 the special (26 [100]) makes the next shot critical.
	public int angry;

	public bool special;
}

public class Room
{
	public int area;

	public int board;

	public int map;

	public int max;

	public int money;

	public int level;

	public int mode;

	public string name;

	public string pass = string.Empty;

	public Seat[] seats = new Seat[8];

	public int owner = -1;

	public bool playing;

	public bool training;

	public bool made;

	// A duel room: no computer player.
	public bool noBot;

	public int turn = -1;

	// Counts turns and battles, so a timer set for an earlier one does nothing.
	public int step;

	public int windX;

	public int windY;

	public int shooter = -1;

	// Time bombs lying on the map: {id, x, y, turns left, owner seat}.
	public List<int[]> bombs = new List<int[]>();

	public List<Seat> humans()
	{
		List<Seat> l = new List<Seat>();
		foreach (Seat s in seats)
		{
			if (s != null && s.c != null)
			{
				l.Add(s);
			}
		}

		return l;
	}

	public int count()
	{
		int n = 0;
		foreach (Seat s in seats)
		{
			if (s != null)
			{
				n++;
			}
		}

		return n;
	}
}

public static partial class Handler
{
	// Shot physics, in pixels per step (one path point a step): speed per unit of force, gravity, wind per unit.
	private const double SPEED = 0.7;

	private const double GRAVITY = 0.5;

	private const double WIND = 0.01;

	// A player is hit by a path passing within his box; damage falls off over RADIUS around the impact.
	private const int RADIUS = 60;

	private const int DAMAGE = 300;

	// The bullet type of the time bomb (109).
	private const int TIME_BOMB = 19;

	// The bullet the teleport (UseItem's item 1) makes the next shot: it carries the shooter where it lands.
	private const int TELEPORT = 5;

	// Rage gained for each hundredth of the full HP a player loses (full once he lost a seventh of it).
	private const int RAGE = 7;

	// Durability a battle takes from each item worn in it.
	private const int WEAR = 5;

	private static int botIds = 1;

	private static int bombIds;

	public static void initRooms(GameServer sv)
	{
		Data dt = sv.data;
		for (int j = 0; j < dt.rooms.Count; j++)
		{
			int[] v = dt.rooms[j];
			Room r = new Room { area = v[0], map = v[1], max = Math.Min(8, Math.Max(2, v[2])), money = v[3], name = dt.roomNames[j] };
			r.board = sv.rooms.FindAll(o => o.area == r.area).Count;
			sv.rooms.Add(r);
		}
	}

	private static void later(GameServer sv, int ms, Action a)
	{
		Task.Delay(ms).ContinueWith(_ =>
		{
			lock (sv.lk)
			{
				try
				{
					a();
				}
				catch (Exception e)
				{
					sv.log.WriteLine("ERR timer " + e.Message);
				}
			}
		});
	}

	private static void toRoom(Room r, Msg m)
	{
		foreach (Seat s in r.humans())
		{
			s.c.send(m);
		}
	}

	private static int idOf(Seat s)
	{
		return s.ch.id;
	}

	/// <summary>
	/// A seat's record as S→C 8 reads it.
	/// </summary>
	private static Msg seatRec(Room r, int i)
	{
		Seat s = r.seats[i];
		Msg m = new Msg(8).b(i).i(s.ch.id).utf(s.ch.name).s(s.ch.clanId).i(s.ch.exp);
		foreach (short p in s.ch.parts)
		{
			m.s(p);
		}

		m.b(0).i(r.owner).b(r.area).b(r.board).i(s.ch.clanId);
		if (s.ch.clanId != -1)
		{
			m.s(0);
		}

		return m.b(0);
	}

	private static void roomList(GameServer sv, Conn c)
	{
		Msg m = new Msg(-28).b(0);
		foreach (KeyValuePair<int, string> a in sv.data.areas)
		{
			m.b(-1).utf(a.Value);
			foreach (Room r in sv.rooms)
			{
				if (r.area == a.Key && !r.training)
				{
					m.b(r.area).b(r.board).b(r.map).b(r.count()).b(r.max).i(r.money);
				}
			}
		}

		c.send(m);
	}

	/// <summary>
	/// The room names (-19) for the list roomList sends, in its order. MessageHandler writes each name at row
	/// id + b + 1 of that list (row 0 "Tìm khu vực", then each area's title and "Tạo khu vực" rows and its rooms):
	/// b is the room's place in its area (1 for the first), id the row of the area's title.
	/// </summary>
	private static void roomNames(GameServer sv, Conn c)
	{
		Msg e = new Msg(-19);
		int row = 0, n = 0;
		foreach (KeyValuePair<int, string> a in sv.data.areas)
		{
			int k = 0;
			row += a.Value == "~" ? 0 : 2;
			foreach (Room r in sv.rooms)
			{
				if (r.area == a.Key && !r.training)
				{
					row++;
					k++;
					n++;
					e.b(row - k - 1).utf(r.name).b(k);
				}
			}
		}

		c.send(new Msg(-19).b(n).raw(e.data()));
	}

	private static Room newRoom(GameServer sv, int area, bool training)
	{
		Room r = new Room { area = area, map = training ? sv.data.trainingMap : sv.data.maps[0].id, max = training ? 2 : 4, training = training, made = true };
		r.board = 0;
		while (sv.rooms.Exists(o => o.area == area && o.board == r.board))
		{
			r.board++;
		}

		r.name = training ? "Luyện tập" : "Phòng " + r.board;
		sv.rooms.Add(r);
		return r;
	}

	private static int freeSeat(Room r, int parity)
	{
		for (int i = 0; i < r.max; i++)
		{
			if (r.seats[i] == null && (parity < 0 || i % 2 == parity))
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Seats the player: 8 for every seat to him and his to the others, 76, 19, 75; the computer player sits
	/// in a room that has none. The client then asks the map tiles (126) and shows the waiting room.
	/// </summary>
	private static void join(GameServer sv, Conn c, Room r)
	{
		if (r.playing)
		{
			c.send(new Msg(10).utf("Phòng đang chơi, hãy chọn phòng khác."));
			return;
		}

		int i = freeSeat(r, -1);
		if (i < 0)
		{
			c.send(new Msg(10).utf("Phòng đã đầy."));
			return;
		}

		leave(sv, c);
		r.seats[i] = new Seat { c = c, ch = c.ch };
		c.room = r;
		c.seat = i;
		if (r.owner < 0 || r.humans().Count == 1)
		{
			r.owner = c.ch.id;
		}

		if (!r.noBot && !Array.Exists(r.seats, s => s != null && s.c == null))
		{
			int b = freeSeat(r, 1 - i % 2);
			if (b < 0)
			{
				b = freeSeat(r, -1);
			}

			if (b >= 0)
			{
				Character bc = new Character { id = botIds++, name = sv.data.botName, parts = (short[])sv.data.botParts.Clone() };
				r.seats[b] = new Seat { ch = bc, ready = true };
			}
		}

		for (int j = 0; j < 8; j++)
		{
			if (r.seats[j] != null)
			{
				c.send(seatRec(r, j));
			}
		}

		foreach (Seat s in r.humans())
		{
			if (s.c != c)
			{
				s.c.send(seatRec(r, i));
			}
		}

		c.send(new Msg(76).b(r.area).b(r.board).utf(r.name).b(r.level));
		c.send(new Msg(19).s(0).i(r.money).b(r.level));
		if (r.training)
		{
			// Training has no waiting room: -6 gives the map, and the battle starts by itself.
			c.send(new Msg(-6).b(r.map));
		}
		else
		{
			c.send(new Msg(75).b(r.map));
		}

		foreach (Seat s in r.seats)
		{
			if (s != null && s.ready)
			{
				c.send(new Msg(16).i(s.ch.id).bo(true));
			}
		}
	}

	/// <summary>
	/// Out of the room: 14 (who left, the new owner) to everyone in it; a battle in progress goes on without him.
	/// </summary>
	public static void leaveRoom(GameServer sv, Conn c)
	{
		Room r = c.room;
		if (r == null)
		{
			return;
		}

		c.room = null;
		int i = c.seat;
		c.seat = -1;
		if (i < 0 || r.seats[i] == null || r.seats[i].c != c)
		{
			return;
		}

		r.seats[i] = null;
		List<Seat> hs = r.humans();
		if (r.owner == c.ch?.id || r.owner < 0)
		{
			r.owner = hs.Count > 0 ? idOf(hs[0]) : -1;
		}

		Msg m = new Msg(14).i(c.ch == null ? -1 : c.ch.id).i(r.owner);
		if (!c.closed)
		{
			c.send(m);
		}

		toRoom(r, m);
		if (hs.Count == 0)
		{
			r.playing = false;
			r.step++;
			for (int j = 0; j < 8; j++)
			{
				r.seats[j] = null;
			}

			if (r.made)
			{
				sv.rooms.Remove(r);
			}

			return;
		}

		if (r.playing)
		{
			if (r.turn == i)
			{
				nextTurn(sv, r);
			}
			else
			{
				checkEnd(sv, r);
			}
		}
	}

	private static void other(GameServer sv, Conn c, Msg m)
	{
		switch (m.cmd)
		{
			case -41:
				{
					int id = m.rs();
					c.send(new Msg(-41).s(id).arr(Data.png(16, 16, false)));
					break;
				}
			case -112:
				{
					// Effect data (EffectData.read): ub nFrames, each 6 x s {x, y, w, h, dx, dy}; then the image.
					int id = m.rs();
					c.send(new Msg(-112).s(id).arr(new Msg(0).b(1).s(0).s(0).s(16).s(16).s(0).s(0).data()).arr(Data.png(16, 16, false)));
					break;
				}
			case 126:
				{
					int id = m.rs();
					int[] wh;
					if (!sv.data.tiles.TryGetValue(id, out wh))
					{
						wh = new int[] { 16, 16 };
					}

					byte[] png = Data.png(wh[0], wh[1], true);
					c.send(new Msg(126).s(id).s(png.Length).raw(png));
					break;
				}
		}

		if (c.ch == null)
		{
			return;
		}

		Room r = c.room;
		Seat me = r != null && c.seat >= 0 ? r.seats[c.seat] : null;
		bool owner = r != null && r.owner == c.ch.id;
		if (m.cmd == 103 || m.cmd == -33 || m.cmd == -43 || m.cmd == 104 || m.cmd == 72 || m.cmd == -3 || m.cmd == -12 || m.cmd == -48 || m.cmd == -44 || m.cmd == -46 || m.cmd == -65 || m.cmd == -66 || m.cmd == -25 || m.cmd == 119 || m.cmd == -126 || (m.cmd == 26 && (r == null || !r.playing)))
		{
			items(sv, c, m);
			return;
		}

		if (m.cmd == 29 || m.cmd == 36 || m.cmd == 32 || m.cmd == 33 || m.cmd == 5 || m.cmd == 123 || m.cmd == -57 || m.cmd == 88 || m.cmd == -23 || (m.cmd <= -103 && m.cmd >= -119 && m.cmd != -112 && m.cmd != -107 && m.cmd != -114))
		{
			social(sv, c, m);
			return;
		}

		switch (m.cmd)
		{
			case -19:
				roomNames(sv, c);
				break;
			case -28:
				{
					int a = m.rb();
					if (a == 0)
					{
						roomList(sv, c);
					}
					else if (a == 1)
					{
						int lv = m.rb();
						List<int> keys = new List<int>(sv.data.areas.Keys);
						join(sv, c, newRoom(sv, lv >= 0 && lv < keys.Count ? keys[lv] : 0, false));
						if (c.room != null)
						{
							c.room.owner = c.ch.id;
						}
					}
					else if (a == 2)
					{
						string id = m.rutf().Trim();
						Room f = sv.rooms.Find(o => (o.area + "-" + o.board) == id || ("P" + o.area + "-" + o.board) == id);
						if (f == null)
						{
							c.send(new Msg(10).utf("Không tìm thấy phòng " + id + "."));
						}
						else
						{
							tryJoin(sv, c, f, string.Empty);
						}
					}
					else if (a == 3)
					{
						string pass = m.rutf();
						if (c.pending == null)
						{
							break;
						}

						if (pass != c.pending.pass)
						{
							c.send(new Msg(10).utf("Mật khẩu phòng không đúng."));
						}
						else
						{
							join(sv, c, c.pending);
						}

						c.pending = null;
					}

					break;
				}
			case 28:
				{
					m.rb();
					Room f = sv.rooms.Find(o => !o.playing && !o.training && o.pass.Length == 0 && freeSeat(o, -1) >= 0 && o.humans().Count > 0);
					join(sv, c, f ?? newRoom(sv, 0, false));
					break;
				}
			case 8:
				{
					int area = m.rb(), board = m.rb();
					Room f = sv.rooms.Find(o => o.area == area && o.board == board);
					if (f == null)
					{
						c.send(new Msg(10).utf("Phòng không còn nữa."));
					}
					else
					{
						tryJoin(sv, c, f, m.rutf());
					}

					break;
				}
			case 83:
				// Training: a room of its own with the computer player; -6 gives the map.
				leave(sv, c);
				join(sv, c, newRoom(sv, 0, true));
				if (c.room != null)
				{
					Room t = c.room;
					int st = t.step;
					later(sv, 1500, () =>
					{
						if (t.step == st && c.room == t)
						{
							start(sv, t);
						}
					});
				}

				break;
			case 16:
				if (me != null && !r.playing)
				{
					me.ready = m.rbo();
					toRoom(r, new Msg(16).i(c.ch.id).bo(me.ready));
				}

				break;
			case 71:
				if (me != null && !r.playing)
				{
					int j = freeSeat(r, 1 - c.seat % 2);
					if (j >= 0)
					{
						r.seats[c.seat] = null;
						r.seats[j] = me;
						c.seat = j;
						toRoom(r, new Msg(71).i(c.ch.id).b(j));
					}
				}

				break;
			case 70:
			case 75:
				{
					int map = m.rb();
					if (owner && !r.playing && (sv.data.map(map) != null || map == 100))
					{
						r.map = map;
						toRoom(r, new Msg(75).b(map));
					}

					break;
				}
			case 19:
				{
					int money = m.ri();
					if (!owner || r.playing)
					{
						break;
					}

					if (money < 0 || money > c.ch.xu)
					{
						c.send(new Msg(10).utf("Không đủ xu để đặt cược."));
						break;
					}

					r.money = money;
					toRoom(r, new Msg(19).s(0).i(money).b(r.level));
					break;
				}
			case 18:
				if (owner)
				{
					r.pass = m.rutf();
					c.send(new Msg(45).utf(r.pass.Length == 0 ? "Đã bỏ mật khẩu phòng." : "Đã đặt mật khẩu phòng."));
				}

				break;
			case 54:
				if (owner)
				{
					r.name = m.rutf();
					toRoom(r, new Msg(76).b(r.area).b(r.board).utf(r.name).b(r.level));
				}

				break;
			case 56:
				{
					int max = m.rb();
					if (owner && max >= 2 && max <= 8 && max >= r.count())
					{
						r.max = max;
					}

					break;
				}
			case 73:
				if (owner)
				{
					r.mode = m.rb();
				}

				break;
			case 11:
				{
					int id = m.ri();
					int j = Array.FindIndex(r?.seats ?? new Seat[0], s => s != null && s.ch.id == id);
					if (!owner || r.playing || j < 0 || id == c.ch.id)
					{
						break;
					}

					toRoom(r, new Msg(11).s(0).i(id).utf("Bạn bị chủ phòng mời ra khỏi phòng."));
					Seat k = r.seats[j];
					if (k.c != null)
					{
						k.c.room = null;
						k.c.seat = -1;
					}

					r.seats[j] = null;
					break;
				}
			case 9:
				if (r != null)
				{
					toRoom(r, new Msg(9).i(c.ch.id).utf(m.rutf()));
				}

				break;
			case 78:
				{
					bool list = m.rbo();
					int id = m.ri();
					if (list)
					{
						List<Conn> l = sv.conns.FindAll(o => o.townIndex >= 0 && o.ch != null);
						Msg o2 = new Msg(78).bo(true).b(Math.Min(l.Count, 20));
						for (int j = 0; j < l.Count && j < 20; j++)
						{
							Character ch = l[j].ch;
							o2.utf(ch.name).i(ch.id).b(0).i(ch.xu).b(sv.data.level(ch.exp)).b(sv.data.levelPct(ch.exp));
							for (int k = 0; k < 5; k++)
							{
								o2.s(ch.parts[k]);
							}
						}

						c.send(o2);
					}
					else if (r != null)
					{
						Conn o = sv.conns.Find(p => p.ch != null && p.ch.id == id);
						if (o == null)
						{
							c.send(new Msg(45).utf("Người chơi không trực tuyến."));
						}
						else
						{
							o.send(new Msg(78).bo(false).utf(c.ch.name).b(r.area).b(r.board).utf(r.name));
						}
					}

					break;
				}
			case 15:
				{
					bool training = r != null && r.training;
					leaveRoom(sv, c);
					if (training)
					{
						c.send(new Msg(83));
					}

					break;
				}
			case 20:
				if (owner && !r.playing)
				{
					foreach (Seat s in r.seats)
					{
						if (s != null && s.c != null && s.c != c && !s.ready)
						{
							c.send(new Msg(45).utf(s.ch.name + " chưa sẵn sàng."));
							return;
						}
					}

					if (r.count() < 2)
					{
						c.send(new Msg(45).utf("Cần ít nhất hai người chơi."));
						return;
					}

					start(sv, r);
				}

				break;
			case -40:
				{
					int gun = m.rs();
					if (me != null)
					{
						me.askedGuns = true;
					}

					byte[] png = Data.png(8, 8, true);
					c.send(new Msg(-40).s(gun).b(0).s(png.Length).raw(png));
					break;
				}
			case -67:
				c.send(new Msg(-67));
				if (me != null && r.playing && !me.started)
				{
					me.started = true;
					begin(sv, r);
				}

				break;
			case 21:
			case 53:
				if (me != null && r.playing)
				{
					me.x = m.rs();
					me.y = m.rs();
					if (m.cmd == 21)
					{
						foreach (Seat s in r.humans())
						{
							if (s != me)
							{
								s.c.send(new Msg(21).b(c.seat).s(me.x).s(me.y));
							}
						}
					}
				}

				break;
			case 22:
			case 84:
				if (me != null && r.playing && r.turn == c.seat && r.shooter < 0)
				{
					fire(sv, r, c.seat, m);
				}

				break;
			case 23:
				if (r != null && r.playing && r.shooter == c.seat)
				{
					afterShot(sv, r, r.step);
				}

				break;
			case 49:
				if (me != null && r.playing && r.turn == c.seat && r.shooter < 0)
				{
					nextTurn(sv, r);
				}

				break;
			case 26:
				if (me != null && r.playing && r.turn == c.seat)
				{
					use(sv, c, r, m.rb());
				}

				break;
			case -91:
				if (me != null && r.playing && r.turn == c.seat && r.shooter < 0)
				{
					skill(sv, r, c.seat, m.rb(), m.left() > 0 ? m.rb() : 0);
				}

				break;
		}
	}

	private static void tryJoin(GameServer sv, Conn c, Room r, string pass)
	{
		if (r.pass.Length > 0 && pass != r.pass)
		{
			if (pass.Length == 0)
			{
				c.pending = r;
				c.send(new Msg(-28).b(1));
			}
			else
			{
				c.send(new Msg(10).utf("Mật khẩu phòng không đúng."));
			}

			return;
		}

		join(sv, c, r);
	}

	/// <summary>
	/// START_ARMY (20): positions on the ground of the map, spread over its width, full HP. Each client asks the
	/// gun images it lacks (-40) and then -67; one that asks none gets -67 from here.
	/// </summary>
	private static void start(GameServer sv, Room r)
	{
		Data dt = sv.data;
		MapData md = r.map == 100 || dt.map(r.map) == null ? dt.maps[new Random().Next(dt.maps.Count)] : dt.map(r.map);
		r.map = md.id;
		r.playing = true;
		r.step++;
		r.turn = -1;
		r.shooter = -1;
		r.bombs.Clear();
		int n = r.count(), k = 0;
		Msg m = new Msg(20).b(md.id).b(dt.turnSeconds);
		for (int i = 0; i < 8; i++)
		{
			Seat s = r.seats[i];
			if (s == null)
			{
				m.s(-1);
				continue;
			}

			s.x = md.width * (k + 1) / (n + 1);
			k++;
			int top = dt.groundTop(md, s.x);
			for (int d = 10; top < 0 && d < md.width; d += 10)
			{
				top = dt.groundTop(md, s.x + d);
				if (top >= 0)
				{
					s.x += d;
				}
				else if ((top = dt.groundTop(md, s.x - d)) >= 0)
				{
					s.x -= d;
				}
			}

			s.y = top < 0 ? md.height / 2 : top;
			s.hp = dt.hp;
			s.alive = true;
			s.started = s.c == null;
			s.askedGuns = false;
			s.angry = 0;
			s.special = false;
			m.s(s.x).s(s.y).s(dt.hp);
			if (r.level == 5)
			{
				m.s(dt.hp);
			}

			m.s(100);
		}

		// The guns in play (each seat's weapon part): the client asks each one's bullet image (-40).
		List<short> guns = new List<short>();
		foreach (Seat s in r.seats)
		{
			if (s != null && !guns.Contains(s.ch.parts[5]))
			{
				guns.Add(s.ch.parts[5]);
			}
		}

		m.b(md.bg).b(guns.Count);
		guns.ForEach(g => m.s(g));
		toRoom(r, m);
		int st = r.step;
		later(sv, 1200, () =>
		{
			if (r.step != st || !r.playing)
			{
				return;
			}

			foreach (Seat s in r.humans())
			{
				if (!s.started && !s.askedGuns)
				{
					s.started = true;
					s.c.send(new Msg(-67));
				}
			}

			begin(sv, r);
		});
	}

	/// <summary>
	/// Once every player's battle screen is up: the wind and the first turn.
	/// </summary>
	private static void begin(GameServer sv, Room r)
	{
		if (r.turn >= 0 || r.humans().Exists(s => !s.started))
		{
			return;
		}

		nextTurn(sv, r);
	}

	/// <summary>
	/// NEXT_TURN (24) to the next one standing, after a new wind (25). The computer player passes its turn; a
	/// player who does nothing loses his turn when the time is up.
	/// </summary>
	private static void nextTurn(GameServer sv, Room r)
	{
		if (!r.playing || checkEnd(sv, r))
		{
			return;
		}

		for (int k = r.bombs.Count - 1; k >= 0; k--)
		{
			int[] bomb = r.bombs[k];
			if (--bomb[3] > 0)
			{
				toRoom(r, new Msg(109).b(4).b(bomb[0]).b(bomb[3]));
				continue;
			}

			toRoom(r, new Msg(109).b(1).b(bomb[0]).b(0));
			blast(sv, r, bomb[4], bomb[1], bomb[2], true, 1);
			toRoom(r, new Msg(109).b(3).b(bomb[0]));
			r.bombs.RemoveAt(k);
		}

		if (checkEnd(sv, r))
		{
			return;
		}

		int t = r.turn;
		for (int j = 0; j < 8; j++)
		{
			t = (t + 1) % 8;
			if (r.seats[t] != null && r.seats[t].alive)
			{
				break;
			}
		}

		r.turn = t;
		r.shooter = -1;
		r.step++;
		Random rnd = new Random();
		r.windX = rnd.Next(-10, 11);
		r.windY = rnd.Next(-3, 4);
		toRoom(r, new Msg(25).b(r.windX).b(r.windY));
		Seat s = r.seats[t];
		Msg m = new Msg(24).b(t).s(s.x).s(s.y);
		List<int> order = new List<int>();
		for (int j = 1; j <= 8; j++)
		{
			int q = (t + j) % 8;
			if (r.seats[q] != null && r.seats[q].alive)
			{
				order.Add(q);
			}
		}

		m.b(order.Count);
		for (int j = 0; j < order.Count; j++)
		{
			m.b(order[j]).s(j * 100);
		}

		toRoom(r, m.b(sv.data.turnSeconds));
		int st = r.step;
		later(sv, s.c == null ? 2000 : (sv.data.turnSeconds + 5) * 1000, () =>
		{
			if (r.step == st && r.playing && r.shooter < 0)
			{
				nextTurn(sv, r);
			}
		});
	}

	/// <summary>
	/// FIRE: b bullet, s x, s y, s angle, b force, [b force2 for 17/19], b shots. The path starts at the gun
	/// and runs step by step under gravity and the wind until it meets the ground or a player, or leaves the
	/// map; S→C 22 carries it (absolute points), then 51 and 113 (rage) for each player near the impact, 97 exp
	/// and 52 xu. The teleport's bullet moves the shooter to where it lands and hurts no one.
	/// </summary>
	private static void fire(GameServer sv, Room r, int seat, Msg m)
	{
		Data dt = sv.data;
		MapData md = dt.map(r.map);
		Seat me = r.seats[seat];
		int bt = m.rb(), x0 = m.rs(), y0 = m.rs(), angle = m.rs(), force = m.rb(), force2 = 0;
		if (bt == 17 || bt == 19)
		{
			force2 = m.rb();
		}

		int shots = m.left() > 0 ? m.rb() : 1;
		me.x = x0;
		me.y = y0;
		List<int[]> pts = path(sv, r, md, seat, x0, y0 - 20, angle, force);
		bool special = me.special;
		me.special = false;
		Msg o = new Msg(m.cmd).b(1).b(special ? 1 : 0).b(seat).b(bt).s(x0).s(y0).s(angle);
		if (bt == 17 || bt == 19)
		{
			o.b(force2);
		}

		if (bt == 14 || bt == 40)
		{
			o.b(angle).b(force);
		}

		if (bt == 44 || bt == 45 || bt == 47)
		{
			o.b(angle);
		}

		o.b(shots).b(1).s(pts.Count);
		foreach (int[] p in pts)
		{
			o.s(p[0]).s(p[1]);
		}

		if (bt == 48)
		{
			o.b(0);
		}

		toRoom(r, o.b(0));
		int[] hit = pts[pts.Count - 1];
		bool inside = hit[0] >= 0 && hit[0] < md.width && hit[1] < md.height;
		sv.log.WriteLine("SHOT seat " + seat + " from " + x0 + "," + y0 + " angle " + angle + " force " + force + ": " + pts.Count + " points to " + hit[0] + "," + hit[1]);
		r.shooter = seat;
		if (special)
		{
			me.angry = 0;
			toRoom(r, new Msg(113).b(seat).b(0));
		}

		if (bt == TELEPORT && inside)
		{
			me.x = hit[0];
			me.y = hit[1];
			int st1 = r.step;
			later(sv, pts.Count * 50 + 3000, () => afterShot(sv, r, st1));
			return;
		}

		if (bt == TIME_BOMB && inside)
		{
			// The time bomb lies where it fell (109 [0]) and goes off after two turns.
			int[] bomb = { bombIds++ % 100 + 1, hit[0], hit[1], 2, seat };
			r.bombs.Add(bomb);
			toRoom(r, new Msg(109).b(0).b(bomb[0]).i(bomb[1]).i(bomb[2]).b(bomb[3]));
			int st0 = r.step;
			later(sv, pts.Count * 50 + 3000, () => afterShot(sv, r, st0));
			return;
		}

		blast(sv, r, seat, hit[0], hit[1], inside, special ? 2 * shots : shots);
		int st = r.step;
		later(sv, pts.Count * 50 + 3000, () => afterShot(sv, r, st));
	}

	/// <summary>
	/// Damage around (x, y): 51 to each player near it, 97 exp and 52 xu to the shooter.
	/// </summary>
	private static void blast(GameServer sv, Room r, int seat, int x, int y, bool inside, int shots)
	{
		Seat me = r.seats[seat];
		int[] hit = { x, y };
		int dealt = 0, xu = 0;
		for (int i = 0; i < 8; i++)
		{
			Seat s = r.seats[i];
			if (s == null || !s.alive || !inside)
			{
				continue;
			}

			double d = Math.Sqrt(Math.Pow(s.x - hit[0], 2) + Math.Pow(s.y - 15 - hit[1], 2));
			if (d >= RADIUS)
			{
				continue;
			}

			int dmg = (int)(DAMAGE * (1 - d / RADIUS)) * Math.Max(1, shots);
			s.hp = Math.Max(0, s.hp - dmg);
			s.alive = s.hp > 0;
			if (i % 2 != seat % 2)
			{
				dealt += dmg;
				xu += s.alive ? 0 : 100;
			}

			sendHp(sv, r, i);
			rage(sv, r, i, dmg);
		}

		if (dealt > 0 && me != null && me.c != null)
		{
			me.ch.exp += dealt / 10;
			me.c.send(new Msg(97).s(dealt / 10).i(me.ch.exp).b(0));
		}

		if (xu > 0 && me != null)
		{
			me.ch.xu += xu;
			toRoom(r, new Msg(52).i(me.ch.id).i(xu).i(me.ch.xu));
		}
	}

	/// <summary>
	/// A player's HP to the room: 51 [b seat, s hp, b hp in 25ths of the full, b 0 standing / 2 down].
	/// </summary>
	private static void sendHp(GameServer sv, Room r, int i)
	{
		Seat s = r.seats[i];
		toRoom(r, new Msg(51).b(i).s(s.hp).b(s.hp * 25 / sv.data.hp).b(s.alive ? 0 : 2));
	}

	/// <summary>
	/// Raises a player's rage with the damage he took, and sends it when it changed (113 [b seat, b rage]).
	/// </summary>
	private static void rage(GameServer sv, Room r, int i, int dmg)
	{
		Seat s = r.seats[i];
		int a = Math.Min(100, s.angry + dmg * RAGE * 100 / sv.data.hp);
		if (a != s.angry)
		{
			s.angry = a;
			toRoom(r, new Msg(113).b(i).b(a));
		}
	}

	/// <summary>
	/// C→S 26 in battle: a place in the balo, or 100 the special once the rage is full; answered with 26 [b seat,
	/// b item, s icon] as UseItem reads it, the item being its template's part (0 the health box, which gives
	/// back 30% of the full HP with 51; 1 the teleport, whose shot then comes as bullet 5). A balo item is used
	/// up one at a time; the special makes the next shot critical with double damage.
	/// </summary>
	private static void use(GameServer sv, Conn c, Room r, int k)
	{
		Seat me = r.seats[c.seat];
		Character ch = c.ch;
		if (k == 100)
		{
			if (me.angry >= 100)
			{
				me.special = true;
				toRoom(r, new Msg(26).b(c.seat).b(100).s(0));
			}

			return;
		}

		ch.balo.RemoveAll(j => ch.bag[j] == null);
		if (k < 0 || k >= ch.balo.Count)
		{
			return;
		}

		Item it = ch.bag[ch.balo[k]];
		int[] t = sv.data.items[it.t];
		toRoom(r, new Msg(26).b(c.seat).b(t[5]).s(t[4]));
		if (t[5] == 0)
		{
			me.hp = Math.Min(sv.data.hp, me.hp + sv.data.hp * 3 / 10);
			sendHp(sv, r, c.seat);
		}

		if (--it.qty <= 0)
		{
			ch.bag[ch.balo[k]] = null;
		}

		sendItems(c);
	}

	/// <summary>
	/// The points of a shot from (x, y): angle in degrees (90 = up), speed from force, gravity down and the
	/// wind across, one point a step.
	/// </summary>
	public static List<int[]> path(GameServer sv, Room r, MapData md, int seat, int x, int y, int angle, int force)
	{
		List<int[]> pts = new List<int[]>();
		double a = angle * Math.PI / 180, px = x, py = y, vx = force * SPEED * Math.Cos(a), vy = -force * SPEED * Math.Sin(a);
		pts.Add(new int[] { x, y });
		for (int step = 0; step < 1000; step++)
		{
			vx += r.windX * WIND;
			vy += GRAVITY + r.windY * WIND;
			px += vx;
			py += vy;
			int ix = (int)Math.Round(px), iy = (int)Math.Round(py);
			pts.Add(new int[] { ix, iy });
			if (ix < 0 || ix >= md.width || iy >= md.height || sv.data.solid(md, ix, iy))
			{
				break;
			}

			bool hit = false;
			for (int i = 0; i < 8 && !hit; i++)
			{
				Seat s = r.seats[i];
				hit = s != null && s.alive && (i != seat || step > 10) && Math.Abs(ix - s.x) <= 12 && iy <= s.y && iy >= s.y - 30;
			}

			if (hit)
			{
				break;
			}
		}

		return pts;
	}

	/// <summary>
	/// Hero skills (C→S -91 [b action, b index]), answered with the -91 the client's handler reads: 0 Loki takes
	/// the target's look ([0, b me, b target]); 1, 3, 6 strike the target ([4, b, b hole, b n, n × {s x, s y}],
	/// then [9] for Thor) and hurt it; 4 the wind slash ([8, b type, b dir, b n, n × b]); 5 the cannon ([12, b super,
	/// s x, b n, n × b]). The turn then passes.
	/// </summary>
	private static void skill(GameServer sv, Room r, int seat, int action, int index)
	{
		Seat me = r.seats[seat];
		Seat t = index >= 0 && index < 8 ? r.seats[index] : null;
		switch (action)
		{
			case 0:
				if (t != null)
				{
					toRoom(r, new Msg(-91).b(0).b(seat).b(index));
				}

				break;
			case 1:
			case 3:
			case 6:
				if (t != null && t.alive)
				{
					toRoom(r, new Msg(-91).b(4).b(0).b(1).b(1).s(t.x).s(t.y));
					t.hp = Math.Max(0, t.hp - DAMAGE / 2);
					t.alive = t.hp > 0;
					sendHp(sv, r, index);
					rage(sv, r, index, DAMAGE / 2);
				}

				if (action != 1)
				{
					toRoom(r, new Msg(-91).b(9));
				}

				break;
			case 4:
				toRoom(r, new Msg(-91).b(8).b(0).b(index).b(0));
				break;
			case 5:
				toRoom(r, new Msg(-91).b(12).b(0).s(me.x).b(0));
				break;
		}

		r.shooter = seat;
		int st = r.step;
		later(sv, 2000, () => afterShot(sv, r, st));
	}

	private static void afterShot(GameServer sv, Room r, int st)
	{
		if (r.step != st || !r.playing || r.shooter < 0)
		{
			return;
		}

		r.shooter = -1;
		nextTurn(sv, r);
	}

	/// <summary>
	/// When one side has no one standing: STOP_GAME (50) to each player with his result, exp and xu, then 105;
	/// the battle wears what each player wore in it, and his items go out again (the body with its durability).
	/// </summary>
	private static bool checkEnd(GameServer sv, Room r)
	{
		bool[] up = new bool[2];
		foreach (Seat s in r.seats)
		{
			if (s != null && s.alive)
			{
				up[Array.IndexOf(r.seats, s) % 2] = true;
			}
		}

		if (up[0] && up[1])
		{
			return false;
		}

		int win = up[0] ? 0 : up[1] ? 1 : -1;
		r.playing = false;
		r.step++;
		r.turn = -1;
		for (int i = 0; i < 8; i++)
		{
			Seat s = r.seats[i];
			if (s == null || s.c == null)
			{
				continue;
			}

			int res = win < 0 ? 2 : i % 2 == win ? 1 : 0;
			int exp = res == 1 ? 30 : 10, xu = res == 1 ? r.money : -Math.Min(r.money, s.ch.xu);
			s.ch.exp += exp;
			s.ch.xu += xu;
			s.ch.cup += res == 1 ? 1 : 0;
			s.ready = false;
			foreach (Item it in s.ch.body)
			{
				if (it != null)
				{
					it.hp = Math.Max(0, it.hp - WEAR);
				}
			}

			s.c.send(new Msg(50).b(res).i(exp).i(xu).s(0).b(0));
			money(s.c);
			sendItems(s.c);
		}

		return true;
	}
}
