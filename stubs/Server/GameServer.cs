// Stand-in for the game server (not the real server): a plain TCP server on 127.0.0.1 that keeps its small
// state in memory (accounts, characters, rooms) and answers the client. Tests use
// new GameServer().Start(0), which returns the port it bound, and Stop().
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class Account
{
	public string user;

	public string pass;

	public bool guest;

	public Character ch;

	// The personal information form (43), as sent.
	public string[] info;
}

public class Character
{
	public int id;

	public string name;

	// Parts in the order of the -98/0 record: head, leg, body, hat, wing, weapon.
	public short[] parts = new short[6];

	public int exp;

	public int xu;

	public int luong;

	public int cup;

	public int clanId = -1;

	// The parts chosen when the character was made, shown where no item is worn.
	public short[] baseParts = new short[6];

	public Item[] body = new Item[6];

	public Item[] bag = new Item[20];

	public List<Item> box = new List<Item>();

	// Places in the bag of the items taken into battle.
	public List<int> balo = new List<int>();

	public int point = 3;

	public int[] stats = new int[6];

	public List<string> gifts = new List<string>();

	public List<int> friends = new List<int>();

	public List<int> achvDone = new List<int>();

	public List<int> missionDone = new List<int>();
}

public class GameServer
{
	public object lk = new object();

	// One line per message in and out; tests give each server its own writer.
	public TextWriter log = Console.Out;

	public Data data;

	public string dataFile = Path.Combine(AppContext.BaseDirectory, "data.txt");

	public List<Conn> conns = new List<Conn>();

	// Each session id handed out, with the connection that holds it now (a resume, -127, moves it).
	public Dictionary<string, Conn> sessions = new Dictionary<string, Conn>();

	public List<Account> accounts = new List<Account>();

	public List<Room> rooms = new List<Room>();

	public List<Clan> clans = new List<Clan>();

	public int nextCharId = 1000;

	public int nextGuest = 1;

	private int nextConn = 1;

	private TcpListener listener;

	private Timer ping;

	private bool stopped;

	/// <summary>
	/// Loads data.txt, listens on 127.0.0.1 (port 0 = any free port) and returns the bound port.
	/// </summary>
	public int Start(int port)
	{
		data = Data.load(dataFile);
		Handler.initRooms(this);
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(accept) { IsBackground = true }.Start();
		ping = new Timer(_ => pingAll(), null, 5000, 5000);
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	public void Stop()
	{
		stopped = true;
		ping?.Dispose();
		try
		{
			listener.Stop();
		}
		catch (Exception)
		{
		}

		foreach (Conn c in all())
		{
			c.close();
		}
	}

	private void accept()
	{
		while (!stopped)
		{
			try
			{
				TcpClient tc = listener.AcceptTcpClient();
				Conn c;
				lock (lk)
				{
					c = new Conn(this, tc, nextConn++);
					conns.Add(c);
				}

				new Thread(c.run) { IsBackground = true }.Start();
			}
			catch (Exception)
			{
			}
		}
	}

	public List<Conn> all()
	{
		lock (lk)
		{
			return new List<Conn>(conns);
		}
	}

	/// <summary>
	/// -102 with an empty body every 5 s keeps the client's watchdog (15 s) from closing the link.
	/// </summary>
	private void pingAll()
	{
		foreach (Conn c in all())
		{
			if (c.keyed())
			{
				c.send(new Msg(-102));
			}
		}
	}

	/// <summary>
	/// A line typed on standard input: a server notice to every connected client.
	/// notice TEXT (45), alert TEXT (10), big TEXT (-70), link NAME URL (86; the url is the last word), hours 0|1
	/// (-89); chest offers the reward chest (119 [0]); form TYPE asks for the personal information form (43); payment offers the card top-up (-62);
	/// info TEXT is a system message (5 from id -1), shown as the banner; version TEXT URL offers a new version (48; the url is the last word).
	/// </summary>
	public void command(string line)
	{
		line = line.Trim();
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string arg = sp < 0 ? string.Empty : line.Substring(sp + 1).Trim();
		Msg m = null;
		switch (cmd)
		{
			case "notice":
				m = new Msg(45).utf(arg);
				break;
			case "alert":
				m = new Msg(10).utf(arg);
				break;
			case "big":
				m = new Msg(-70).utf(arg).b(0);
				break;
			case "link":
			case "version":
				{
					// TEXT URL: the url is the last word.
					int k = arg.LastIndexOf(' ');
					string text = k < 0 ? arg : arg.Substring(0, k), url = k < 0 ? arg : arg.Substring(k + 1);
					m = cmd == "link" ? new Msg(86).utf(text).utf(url).b(0) : new Msg(48).utf(text).utf(url);
					break;
				}
			case "hours":
				m = new Msg(-89).b(arg == "0" ? 0 : 1);
				break;
			case "chest":
				m = new Msg(119).b(0);
				break;
			case "form":
				m = new Msg(43).b(arg.Length > 0 ? int.Parse(arg) : 0);
				break;
			case "payment":
				m = Handler.paymentMsg();
				break;
			case "info":
				m = new Msg(5).i(-1).utf("Hệ thống").utf(arg);
				break;
			case "claninvite":
				{
					// FROM TO: the player named FROM invites the one named TO into FROM's clan (-111).
					string[] n = arg.Split(' ');
					lock (lk)
					{
						Conn from = conns.Find(c => c.ch != null && c.ch.name == n[0]);
						if (from != null && n.Length > 1)
						{
							Handler.invite(this, from, conns.Find(c => c.ch != null && c.ch.name == n[1]));
						}
					}

					return;
				}
			default:
				if (line.Length > 0)
				{
					Console.WriteLine("commands: notice TEXT | alert TEXT | big TEXT | link NAME URL | hours 0|1 | chest | form TYPE | payment | info TEXT | version TEXT URL | claninvite FROM TO");
				}

				return;
		}

		foreach (Conn c in all())
		{
			if (c.keyed())
			{
				c.send(m);
			}
		}
	}
}
