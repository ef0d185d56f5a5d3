// Stand-in for the game server (not the real server): the fixed game data, read from data.txt beside the
// program, and the blobs built from it for -38, -31, -32 and 92; the art it sends is a blank PNG made here.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

public class MapData
{
	public int id;

	public int icon;

	public int bg;

	public int width;

	public int height;

	public string name;

	public List<int[]> tiles = new List<int[]>();
}

public class NpcData
{
	public int[] v;

	public string say;

	public List<string> menu = new List<string>();
}

public class Data
{
	public int vData = 1;

	public int vItem = 1;

	public int vMap = 1;

	public int vBig = 1;

	public List<string> big = new List<string>();

	public Dictionary<int, int[]> tiles = new Dictionary<int, int[]>();

	public List<int> undestroy = new List<int>();

	public List<MapData> maps = new List<MapData>();

	public List<int[]> parts = new List<int[]>();

	public List<string> levelNames = new List<string>();

	public List<int[]> levels = new List<int[]>();

	public List<string[]> options = new List<string[]>();

	public List<int[]> items = new List<int[]>();

	public List<string[]> itemTexts = new List<string[]>();

	// Each item template's options {id, param}, given to new items of it.
	public List<List<int[]>> itemOpts = new List<List<int[]>>();

	// {kind, tab, template, xu, luong}; kind 0 equipment (103), 1 items (-33), 2 the doctor.
	public List<int[]> shop = new List<int[]>();

	public Dictionary<string, string> shopTabs = new Dictionary<string, string>();

	public List<int[]> teamShop = new List<int[]>();

	public List<string> teamShopNames = new List<string>();

	public List<int[]> gifts = new List<int[]>();

	public List<string> giftCodes = new List<string>();

	public List<int> chest = new List<int>();

	public List<int[]> newItems = new List<int[]>();

	public List<int[]> achvs = new List<int[]>();

	public List<string[]> achvTexts = new List<string[]>();

	public List<int[]> missions = new List<int[]>();

	public List<string[]> missionTexts = new List<string[]>();

	public List<int[]> clanIcons = new List<int[]>();

	public List<NpcData> npcs = new List<NpcData>();

	public Dictionary<string, string> npcSay = new Dictionary<string, string>();

	public int zones = 1;

	public int zoneMax = 20;

	public int spawnX = 240;

	public int spawnY = 100;

	public int newXu = 1000;

	public int newLuong = 100;

	public List<string> ranks = new List<string>();

	public Dictionary<int, string> areas = new Dictionary<int, string>();

	public List<int[]> rooms = new List<int[]>();

	public List<string> roomNames = new List<string>();

	public short[] botParts = { 0, 7, 8, 9, 10, 57 };

	public string botName = "Bot";

	public int hp = 1000;

	public int turnSeconds = 30;

	public int trainingMap;

	public static Data load(string path)
	{
		Data dt = new Data();
		foreach (string line0 in File.ReadAllLines(path))
		{
			string line = line0.Trim();
			if (line.Length == 0 || line[0] == '#')
			{
				continue;
			}

			string[] txt = line.Split('|');
			for (int j = 0; j < txt.Length; j++)
			{
				txt[j] = txt[j].Trim();
			}

			string[] f = txt[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int[] n = new int[f.Length - 1];
			for (int j = 1; j < f.Length; j++)
			{
				int.TryParse(f[j], out n[j - 1]);
			}

			switch (f[0])
			{
				case "version":
					dt.vData = n[0];
					dt.vItem = n[1];
					dt.vMap = n[2];
					dt.vBig = n[3];
					break;
				case "big":
					dt.big.Add(f[1]);
					break;
				case "tile":
					dt.tiles[n[0]] = new int[] { n[1], n[2] };
					break;
				case "undestroy":
					dt.undestroy.AddRange(n);
					break;
				case "map":
					{
						MapData m = new MapData { id = n[0], icon = n[1], bg = n[2], width = n[3], height = n[4], name = txt[1] };
						for (int j = 6; j < f.Length; j++)
						{
							string[] t = f[j].Split(',');
							m.tiles.Add(new int[] { int.Parse(t[0]), int.Parse(t[1]), int.Parse(t[2]) });
						}

						dt.maps.Add(m);
						break;
					}
				case "part":
					for (int j = n[0]; j <= n[1]; j++)
					{
						dt.parts.Add(new int[] { n[2], n[3] });
					}

					break;
				case "level":
					dt.levels.Add(n);
					dt.levelNames.Add(txt[1]);
					break;
				case "option":
					dt.options.Add(new string[] { f[1], txt[1] });
					break;
				case "item":
					{
						List<int[]> o = new List<int[]>();
						for (int j = 7; j < f.Length; j++)
						{
							string[] t = f[j].Split(',');
							o.Add(new int[] { int.Parse(t[0]), int.Parse(t[1]) });
						}

						dt.items.Add(n);
						dt.itemTexts.Add(new string[] { txt[1], txt[2] });
						dt.itemOpts.Add(o);
						break;
					}
				case "shop":
					dt.shop.Add(n);
					if (txt.Length > 1 && txt[1].Length > 0)
					{
						dt.shopTabs[n[0] + " " + n[1]] = txt[1].Replace('/', '\n');
					}

					break;
				case "teamshop":
					dt.teamShop.Add(n);
					dt.teamShopNames.Add(txt[1]);
					break;
				case "gift":
					dt.gifts.Add(n);
					dt.giftCodes.Add(txt[1].ToUpper());
					break;
				case "chest":
					dt.chest.AddRange(n);
					break;
				case "newitem":
					dt.newItems.Add(n);
					break;
				case "achv":
					dt.achvs.Add(n);
					dt.achvTexts.Add(new string[] { txt[1], txt[2] });
					break;
				case "mission":
					dt.missions.Add(n);
					dt.missionTexts.Add(new string[] { txt[1], txt[2] });
					break;
				case "clanicon":
					dt.clanIcons.Add(n);
					break;
				case "npc":
					{
						NpcData c = new NpcData { v = n, say = txt[1] };
						for (int j = 2; j < txt.Length; j++)
						{
							if (txt[j].Length > 0)
							{
								c.menu.Add(txt[j]);
							}
						}

						dt.npcs.Add(c);
						break;
					}
				case "npcsay":
					dt.npcSay[n[0] + " " + n[1]] = txt[1];
					break;
				case "zones":
					dt.zones = n[0];
					dt.zoneMax = n[1];
					break;
				case "spawn":
					dt.spawnX = n[0];
					dt.spawnY = n[1];
					break;
				case "newchar":
					dt.newXu = n[0];
					dt.newLuong = n[1];
					break;
				case "rank":
					dt.ranks.Add(txt[1]);
					break;
				case "area":
					dt.areas[n[0]] = txt[1];
					break;
				case "room":
					dt.rooms.Add(n);
					dt.roomNames.Add(txt[1]);
					break;
				case "bot":
					dt.botParts = Array.ConvertAll(n, v => (short)v);
					dt.botName = txt[1];
					break;
				case "battle":
					dt.hp = n[0];
					dt.turnSeconds = n[1];
					dt.trainingMap = n[2];
					break;
			}
		}

		return dt;
	}

	public MapData map(int id)
	{
		return maps.Find(m => m.id == id);
	}

	/// <summary>
	/// The map blob of -38 as MM.readDataMap reads it: ub nMaps, each {b id, s len, map file, utf name,
	/// s icon, b bg}; a map file is s width, s height, ub nTiles, each {ub tileId, s x, s y}.
	/// </summary>
	public byte[] mapBlob()
	{
		Msg m = new Msg(0).b(maps.Count);
		foreach (MapData md in maps)
		{
			Msg f = new Msg(0).s(md.width).s(md.height).b(md.tiles.Count);
			foreach (int[] t in md.tiles)
			{
				f.b(t[0]).s(t[1]).s(t[2]);
			}

			byte[] a = f.data();
			m.b(md.id).s(a.Length).raw(a).utf(md.name).s(md.icon).b(md.bg);
		}

		return m.data();
	}

	/// <summary>
	/// The image blob of -31 for SmallImage.readImage: a short count of small images; the stand-in has none
	/// (all art is blank).
	/// </summary>
	public byte[] imageBlob()
	{
		return new Msg(0).s(0).data();
	}

	/// <summary>
	/// CCanvas.readPart: s nParts, each {b type, per slot of that type: s imageId, b dx, b dy}.
	/// </summary>
	public byte[] partBlob()
	{
		int[] slots = { 4, 10, 10, 7, 2, 1 };
		Msg m = new Msg(0).s(parts.Count);
		foreach (int[] p in parts)
		{
			m.b(p[0]);
			for (int j = 0; j < slots[p[0]]; j++)
			{
				m.s(p[1]).b(0).b(0);
			}
		}

		return m.data();
	}

	/// <summary>
	/// CCanvas.readFileLevel: b n, each {utf name, i exp, s imageId}.
	/// </summary>
	public byte[] levelBlob()
	{
		Msg m = new Msg(0).b(levels.Count);
		for (int j = 0; j < levels.Count; j++)
		{
			m.utf(levelNames[j]).i(levels[j][0]).s(levels[j][1]);
		}

		return m.data();
	}

	/// <summary>
	/// The whole -32 body (MessageHandler.createItem): b vcItem, b nOpt, each {utf name, b type}, s nItem,
	/// each {b, b, utf, utf, b, b, s, s}.
	/// </summary>
	public Msg itemMsg()
	{
		Msg m = new Msg(-32).b(vItem).b(options.Count);
		foreach (string[] o in options)
		{
			m.utf(o[1]).b(int.Parse(o[0]));
		}

		m.s(items.Count);
		for (int j = 0; j < items.Count; j++)
		{
			int[] v = items[j];
			m.b(v[0]).b(v[1]).utf(itemTexts[j][0]).utf(itemTexts[j][1]).b(v[2]).b(v[3]).s(v[4]).s(v[5]);
		}

		return m;
	}

	/// <summary>
	/// The top of the ground at x (the first solid tile from above), or -1 where there is none.
	/// </summary>
	public int groundTop(MapData md, int x)
	{
		int top = -1;
		foreach (int[] t in md.tiles)
		{
			int[] wh;
			if (tiles.TryGetValue(t[0], out wh) && x >= t[1] && x < t[1] + wh[0] && (top < 0 || t[2] < top))
			{
				top = t[2];
			}
		}

		return top;
	}

	public bool solid(MapData md, int x, int y)
	{
		foreach (int[] t in md.tiles)
		{
			int[] wh;
			if (tiles.TryGetValue(t[0], out wh) && x >= t[1] && x < t[1] + wh[0] && y >= t[2] && y < t[2] + wh[1])
			{
				return true;
			}
		}

		return false;
	}

	public int level(int exp)
	{
		int lv = 0;
		for (int j = 0; j < levels.Count; j++)
		{
			if (exp >= levels[j][0])
			{
				lv = j;
			}
		}

		return lv;
	}

	public int levelPct(int exp)
	{
		int lv = level(exp);
		if (lv + 1 >= levels.Count)
		{
			return 0;
		}

		return (exp - levels[lv][0]) * 100 / (levels[lv + 1][0] - levels[lv][0]);
	}

	private static uint[] crcTable;

	private static uint crc(byte[] a, int off, int len)
	{
		if (crcTable == null)
		{
			crcTable = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				}

				crcTable[n] = c;
			}
		}

		uint r = 0xFFFFFFFF;
		for (int j = off; j < off + len; j++)
		{
			r = crcTable[(r ^ a[j]) & 0xFF] ^ (r >> 8);
		}

		return r ^ 0xFFFFFFFF;
	}

	private static void chunk(MemoryStream o, string type, byte[] body)
	{
		byte[] t = new byte[4 + body.Length];
		Encoding.ASCII.GetBytes(type).CopyTo(t, 0);
		body.CopyTo(t, 4);
		o.Write(new Msg(0).i(body.Length).data());
		o.Write(t);
		o.Write(new Msg(0).i((int)crc(t, 0, t.Length)).data());
	}

	/// <summary>
	/// A blank RGBA PNG of w x h, one grey for every pixel: opaque (a tile the client can stand on) or clear.
	/// </summary>
	public static byte[] png(int w, int h, bool opaque)
	{
		MemoryStream raw = new MemoryStream();
		for (int yy = 0; yy < h; yy++)
		{
			raw.WriteByte(0);
			for (int xx = 0; xx < w; xx++)
			{
				raw.Write(new byte[] { 128, 128, 128, (byte)(opaque ? 255 : 0) });
			}
		}

		MemoryStream z = new MemoryStream();
		using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
		{
			raw.Position = 0;
			raw.CopyTo(zs);
		}

		MemoryStream o = new MemoryStream();
		o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		chunk(o, "IHDR", new Msg(0).i(w).i(h).b(8).b(6).b(0).b(0).b(0).data());
		chunk(o, "IDAT", z.ToArray());
		chunk(o, "IEND", new byte[0]);
		return o.ToArray();
	}
}
