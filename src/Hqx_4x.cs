using System.Runtime.CompilerServices;
using UnityEngine;

public partial class Hqx_4x : Hqx
{
	/// <summary>
	/// Adds nothing beyond the base constructor.
	/// </summary>
	public Hqx_4x()
	{
	}

	/// <summary>
	/// Quadruples an image the hqx way (see Hqx_2x.hqnx).
	/// </summary>
	public static void hq4x_32_rb(int[] sp, int[] dp, int Xres, int Yres)
	{
		Hqx_2x.hqnx(4, sp, dp, Xres, Yres);
	}
}
