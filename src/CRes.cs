using System;
using System.Linq;

/// <summary>
/// Shared helpers: integer trigonometry in degrees (sin and cos scaled by 1024), random numbers,
/// rectangles, stored records and debug output.
/// </summary>
public class CRes
{
	public static int TOP_RIGHT = 24;

	public static int BOTTOM_LEFT = 36;

	/// <summary>
	/// Sky colour per background type 0..19: one light blue for all.
	/// </summary>
	public static int[] SKYCOLOR = Enumerable.Repeat(7654365, 20).ToArray();

	/// <summary>
	/// Debug output (outz and the on-screen lines) is on when the environment variable
	/// CLIENT_DEBUG is set.
	/// </summary>
	public static bool isDebug = Environment.GetEnvironmentVariable("CLIENT_DEBUG") != null;

	private static MyRandom r = new MyRandom();

	private static int[] sinz = new int[360];

	private static MyVector vDebug = new MyVector();

	private static int tDebug;

	static CRes()
	{
		for (int i = 0; i < 360; i++)
		{
			sinz[i] = (int)System.Math.Round(System.Math.Sin(i * System.Math.PI / 180.0) * 1024.0);
		}
	}

	public static int sin(int a)
	{
		return sinz[fixangle(a)];
	}

	public static int cos(int a)
	{
		return sinz[fixangle(a + 90)];
	}

	/// <summary>
	/// Direction of (dx, dy) in degrees 0..359, so that cos and sin of it point along dx and dy.
	/// dx = 0 gives 90 for dy &gt; 0, else 270.
	/// </summary>
	public static int angle(int dx, int dy)
	{
		if (dx == 0)
		{
			return (dy > 0) ? 90 : 270;
		}
		return fixangle((int)System.Math.Round(System.Math.Atan2(dy, dx) * 180.0 / System.Math.PI));
	}

	public static int fixangle(int a)
	{
		a %= 360;
		return (a < 0) ? (a + 360) : a;
	}

	public static int sqrt(int a)
	{
		return (a <= 0) ? 0 : ((int)System.Math.Sqrt(a));
	}

	public static int abs(int a)
	{
		return (a < 0) ? (-a) : a;
	}

	/// <summary>
	/// 0 up to but not including a.
	/// </summary>
	public static int random(int a)
	{
		return r.nextInt(a);
	}

	/// <summary>
	/// a up to but not including b.
	/// </summary>
	public static int random(int a, int b)
	{
		return r.nextInt(a, b);
	}

	/// <summary>
	/// The pieces of original between separators, empty ones kept; the first count slots of the
	/// result are left null.
	/// </summary>
	public static string[] split(string original, string separator, int count)
	{
		string[] parts = original.Split(separator);
		string[] result = new string[count + parts.Length];
		Array.Copy(parts, 0, result, count, parts.Length);
		return result;
	}

	public static string formatNumber(int number)
	{
		return NinjaUtil.getMoneys(number);
	}

	/// <summary>
	/// The point (px, py) lies in the w by h rectangle at (x, y); its right and bottom edges are
	/// outside.
	/// </summary>
	public static bool inRect(int px, int py, int x, int y, int w, int h)
	{
		return px >= x && px < x + w && py >= y && py < y + h;
	}

	public static bool isHit(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
	{
		return x1 < x2 + w2 && x2 < x1 + w1 && y1 < y2 + h2 && y2 < y1 + h1;
	}

	/// <summary>
	/// A map pixel is land when it is not fully transparent.
	/// </summary>
	public static bool isLand(int rgb)
	{
		return (rgb >> 24) != 0;
	}

	/// <summary>
	/// Big-endian short at offset.
	/// </summary>
	public static short getShort(int offset, sbyte[] data)
	{
		return (short)(((data[offset] & 0xFF) << 8) | (data[offset + 1] & 0xFF));
	}

	public static sbyte[] readByteArray(Message msg)
	{
		return NinjaUtil.readByteArray(msg.reader());
	}

	public static string loadRMS_String(string name)
	{
		return Rms.loadRMSString(name);
	}

	public static void saveRMS_String(string name, string value)
	{
		Rms.saveRMSString(name, value);
	}

	public static void saveRMSInt(string name, int value)
	{
		Rms.saveRMSInt(name, value);
	}

	/// <summary>
	/// Keeps the last server address as "ip:port:link".
	/// </summary>
	public static void saveIP(string ip)
	{
		Rms.saveRMSString("ip", ip);
	}

	public static void outz(string s)
	{
		if (isDebug)
		{
			Cout.println(s);
			vDebug.addElement(s);
			if (vDebug.size() > 10)
			{
				vDebug.removeElementAt(0);
			}
		}
	}

	/// <summary>
	/// Each debug line stays on screen for about 100 frames.
	/// </summary>
	public static void updateOnScreenDebug()
	{
		if (vDebug.size() > 0 && ++tDebug > 100)
		{
			vDebug.removeElementAt(0);
			tDebug = 0;
		}
	}

	public static void paintOnScreenDebug(mGraphics g)
	{
		for (int i = 0; i < vDebug.size(); i++)
		{
			mFont.tahoma_7_white.drawString(g, (string)vDebug.elementAt(i), 2, 40 + i * 12, 0);
		}
	}
}
