/// <summary>
/// Triples an image the hqx way (see Hqx_2x.hqnx).
/// </summary>
public class Hqx_3x : Hqx
{
	public static void hq3x_32_rb(int[] sp, int[] dp, int Xres, int Yres)
	{
		Hqx_2x.hqnx(3, sp, dp, Xres, Yres);
	}
}
