// Stand-in for the game server (not the real server): one client connection, its frames and its key, as
// the client's Session_ME reads and write them; Msg is one message body, written and read
// big-endian like the client's myWriter/myReader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class Msg
{
	public sbyte cmd;

	public MemoryStream w = new MemoryStream();

	public byte[] d;

	public int p;

	public Msg(int cmd)
	{
		this.cmd = (sbyte)cmd;
	}

	public Msg(sbyte cmd, byte[] data)
	{
		this.cmd = cmd;
		d = data;
	}

	public Msg b(int v)
	{
		w.WriteByte((byte)v);
		return this;
	}

	public Msg s(int v)
	{
		b(v >> 8);
		return b(v);
	}

	public Msg i(int v)
	{
		s(v >> 16);
		return s(v);
	}

	public Msg bo(bool v)
	{
		return b(v ? 1 : 0);
	}

	public Msg utf(string v)
	{
		byte[] a = Encoding.UTF8.GetBytes(v ?? string.Empty);
		s(a.Length);
		w.Write(a, 0, a.Length);
		return this;
	}

	public Msg raw(byte[] a)
	{
		w.Write(a, 0, a.Length);
		return this;
	}

	/// <summary>
	/// A byte array as NinjaUtil.readByteArray reads it: int length, then the bytes.
	/// </summary>
	public Msg arr(byte[] a)
	{
		i(a.Length);
		return raw(a);
	}

	public byte[] data()
	{
		return w.ToArray();
	}

	public int left()
	{
		return d.Length - p;
	}

	public int rb()
	{
		return (sbyte)d[p++];
	}

	public int rub()
	{
		return d[p++];
	}

	public int rs()
	{
		int v = (short)((d[p] << 8) | d[p + 1]);
		p += 2;
		return v;
	}

	public int ri()
	{
		int v = (d[p] << 24) | (d[p + 1] << 16) | (d[p + 2] << 8) | d[p + 3];
		p += 4;
		return v;
	}

	public bool rbo()
	{
		return d[p++] != 0;
	}

	public string rutf()
	{
		int n = (d[p] << 8) | d[p + 1];
		string v = Encoding.UTF8.GetString(d, p + 2, n);
		p += 2 + n;
		return v;
	}

	/// <summary>
	/// The name printed in the log: -98 and other sub-coded commands show their first byte too.
	/// </summary>
	public string name(byte[] body)
	{
		if ((cmd == -98 || cmd == -60 || cmd == -127) && body.Length > 0)
		{
			return cmd + "/" + (sbyte)body[0];
		}

		return cmd.ToString();
	}
}

public class Conn
{
	public int id;

	public GameServer sv;

	public TcpClient tc;

	private NetworkStream ns;

	private byte[] key;

	private int curR;

	private int curW;

	private object wlock = new object();

	public bool closed;

	// The session id handed out with the key (or the one resumed, -127), and the messages (not -27, -127, -102)
	// received from and sent to the client in it, counted as Session_ME counts them.
	public string sid;

	public int nIn;

	public int nOut;

	// The client's state on the server side: account, data loaded, place in town.
	public Account acc;

	public bool dataOk;

	public bool sent83;

	public int townIndex = -1;

	public int zone;

	public int x;

	public int y;

	public int npcOpen = -1;

	public Room room;

	// A room that asked for its password (-28 [1]), joined when -28 [3] brings the right one.
	public Room pending;

	// Who asked this player to a duel (-98/4) or a trade (-98/9), and the trade going on.
	public Conn duelFrom;

	public Conn tradeFrom;

	public Trade trade;

	// The clan that invited this player (-111).
	public int clanInvite = -1;

	public List<int> mapFilter = new List<int>();

	public List<int> moneyFilter = new List<int>();

	public int seat = -1;

	public Conn(GameServer sv, TcpClient tc, int id)
	{
		this.sv = sv;
		this.tc = tc;
		this.id = id;
		tc.NoDelay = true;
		ns = tc.GetStream();
	}

	public Character ch
	{
		get
		{
			return acc == null ? null : acc.ch;
		}
	}

	private int read1()
	{
		int v = ns.ReadByte();
		if (v < 0)
		{
			throw new EndOfStreamException();
		}

		if (key != null)
		{
			v ^= key[curR];
			curR = (curR + 1) % key.Length;
		}

		return v;
	}

	/// <summary>
	/// Waits for the client's unkeyed -27 (cmd, little-endian length, maybe a flag byte), answers with the
	/// key and a session id, then reads keyed frames until the client goes.
	/// </summary>
	public void run()
	{
		try
		{
			int cmd = (sbyte)read1();
			int n = read1() | (read1() << 8);
			for (int j = 0; j < n; j++)
			{
				read1();
			}

			if (tc.Client.Poll(200000, SelectMode.SelectRead) && tc.Available > 0)
			{
				read1();
			}

			sv.log.WriteLine("IN  " + cmd + " len=" + n + " #" + id);
			if (cmd != -27)
			{
				return;
			}

			byte[] k = new byte[8];
			Random.Shared.NextBytes(k);
			Msg m = new Msg(-27).b(k.Length);
			for (int j = 0; j < k.Length; j++)
			{
				// The client chains the raw bytes (k[j] ^= k[j - 1]); send what chains back to k.
				m.b(j == 0 ? k[0] : k[j] ^ k[j - 1]);
			}

			sid = "sv" + id + "-" + Environment.TickCount;
			m.utf(sid);
			send(m);
			lock (wlock)
			{
				key = k;
			}

			lock (sv.lk)
			{
				sv.sessions[sid] = this;
			}

			while (!closed)
			{
				sbyte c = (sbyte)read1();
				int len = (read1() << 8) | read1();
				byte[] body = new byte[len];
				for (int j = 0; j < len; j++)
				{
					body[j] = (byte)read1();
				}

				Msg msg = new Msg(c, body);
				if (!special(c))
				{
					nIn++;
				}

				sv.log.WriteLine("IN  " + msg.name(body) + " len=" + len + " #" + id);
				lock (sv.lk)
				{
					try
					{
						Handler.handle(sv, this, msg);
					}
					catch (Exception e)
					{
						sv.log.WriteLine("ERR " + c + " #" + id + " " + e.Message);
					}
				}
			}
		}
		catch (Exception)
		{
		}

		close();
	}

	/// <summary>
	/// Normal frame: cmd, 2 length bytes high first, body, every byte XORed once the key is sent. Big commands
	/// (-120, -31, -41, -60, -92): only the cmd byte is XORed, then a plain 4-byte length and the plain body.
	/// </summary>
	public void send(Msg m)
	{
		byte[] body = m.data();
		bool big = m.cmd == -120 || m.cmd == -31 || m.cmd == -41 || m.cmd == -60 || m.cmd == -92;
		MemoryStream o = new MemoryStream();
		lock (wlock)
		{
			if (closed)
			{
				return;
			}

			o.WriteByte(x1((byte)m.cmd));
			if (big)
			{
				o.WriteByte((byte)(body.Length >> 24));
				o.WriteByte((byte)(body.Length >> 16));
				o.WriteByte((byte)(body.Length >> 8));
				o.WriteByte((byte)body.Length);
				o.Write(body, 0, body.Length);
			}
			else
			{
				o.WriteByte(x1((byte)(body.Length >> 8)));
				o.WriteByte(x1((byte)body.Length));
				for (int j = 0; j < body.Length; j++)
				{
					o.WriteByte(x1(body[j]));
				}
			}

			try
			{
				ns.Write(o.GetBuffer(), 0, (int)o.Length);
				if (!special(m.cmd))
				{
					nOut++;
				}
			}
			catch (Exception)
			{
				closed = true;
			}
		}

		sv.log.WriteLine("OUT " + m.name(body) + " len=" + body.Length + " #" + id);
	}

	/// <summary>
	/// The key request, the session sync and the ping: left out of the session's counts, as Session_ME.isSpecialMess.
	/// </summary>
	public static bool special(int cmd)
	{
		return cmd == -27 || cmd == -127 || cmd == -102;
	}

	private byte x1(byte v)
	{
		if (key == null)
		{
			return v;
		}

		v ^= key[curW];
		curW = (curW + 1) % key.Length;
		return v;
	}

	public bool keyed()
	{
		return key != null && !closed;
	}

	public void close()
	{
		bool was;
		lock (wlock)
		{
			was = closed;
			closed = true;
		}

		try
		{
			tc.Close();
		}
		catch (Exception)
		{
		}

		if (!was)
		{
			lock (sv.lk)
			{
				Handler.leave(sv, this);
			}
		}
	}
}
