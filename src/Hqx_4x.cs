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
}
