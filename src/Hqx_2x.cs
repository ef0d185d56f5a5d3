/// <summary>
/// Doubles an image the hqx way, and holds the scaler Hqx_3x and Hqx_4x share.
/// </summary>
public class Hqx_2x : Hqx
{
	public static void hq2x_32_rb(int[] sp, int[] dp, int Xres, int Yres)
	{
		hqnx(2, sp, dp, Xres, Yres);
	}

	/// <summary>
	/// Scales sp (Xres by Yres ARGB pixels) by n into dp. Each pixel becomes an n by n block of
	/// its own colour, except at a corner where its two neighbours on that side are alike, differ
	/// from it, and differ from the neighbours across from them (a diagonal edge): there the block
	/// takes their colour beyond the corner's diagonal and half of it on the diagonal. Straight
	/// edges stay sharp and flat areas flat. Neighbours past the border repeat the border pixel.
	/// </summary>
	public static void hqnx(int n, int[] sp, int[] dp, int Xres, int Yres)
	{
		int[] w = new int[9];
		for (int y = 0; y < Yres; y++)
		{
			for (int x = 0; x < Xres; x++)
			{
				for (int k = 0; k < 9; k++)
				{
					int nx = System.Math.Min(System.Math.Max(x + k % 3 - 1, 0), Xres - 1);
					int ny = System.Math.Min(System.Math.Max(y + k / 3 - 1, 0), Yres - 1);
					w[k] = sp[ny * Xres + nx];
				}
				int c = w[4];
				for (int sy = 0; sy < n; sy++)
				{
					for (int sx = 0; sx < n; sx++)
					{
						int u = 2 * sx + 1 - n;
						int v = 2 * sy + 1 - n;
						int color = c;
						if (u != 0 && v != 0 && abs(u) + abs(v) >= n)
						{
							int h = w[(u < 0) ? 3 : 5];
							int vn = w[(v < 0) ? 1 : 7];
							int oh = w[(u < 0) ? 5 : 3];
							int ov = w[(v < 0) ? 7 : 1];
							if (like(h, vn) && !like(c, h) && !like(vn, oh) && !like(h, ov))
							{
								color = (abs(u) + abs(v) > n) ? h : mix(c, h);
							}
						}
						dp[(y * n + sy) * Xres * n + x * n + sx] = color;
					}
				}
			}
		}
	}

	private static bool like(int c1, int c2)
	{
		return c1 == c2 || !diff(c1, c2, 3145728, 1792, 6, 0);
	}

	private static int abs(int a)
	{
		return (a < 0) ? (-a) : a;
	}

	/// <summary>
	/// Each of the four 8-bit channels halfway between c1 and c2.
	/// </summary>
	private static int mix(int c1, int c2)
	{
		return (int)((((uint)c1 >> 1) & 0x7F7F7F7Fu) + (((uint)c2 >> 1) & 0x7F7F7F7Fu) + ((uint)c1 & (uint)c2 & 0x01010101u));
	}
}
