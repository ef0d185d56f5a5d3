/// <summary>
/// RGB to YUV for the colour comparison of the hqx scalers.
/// </summary>
public class RgbYuv
{
	/// <summary>
	/// Packs Y, U and V (each 0..255) as Y &lt;&lt; 16 | U &lt;&lt; 8 | V; alpha is ignored.
	/// </summary>
	public static int getYuv(int rgb)
	{
		int r = (rgb >> 16) & 0xFF;
		int g = (rgb >> 8) & 0xFF;
		int b = rgb & 0xFF;
		int y = (299 * r + 587 * g + 114 * b) / 1000;
		int u = (-169 * r - 331 * g + 500 * b) / 1000 + 128;
		int v = (500 * r - 419 * g - 81 * b) / 1000 + 128;
		return (y << 16) | (u << 8) | v;
	}
}
