public class ArrayCast
{
	/// <summary>
	/// Keeps the bit pattern, so 200 becomes -56 and casts back to 200.
	/// </summary>
	public static sbyte[] cast(byte[] data)
	{
		sbyte[] array = new sbyte[data.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (sbyte)data[i];
		}
		return array;
	}

	public static byte[] cast(sbyte[] data)
	{
		byte[] array = new byte[data.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (byte)data[i];
		}
		return array;
	}

	public static char[] ToCharArray(sbyte[] data)
	{
		char[] array = new char[data.Length];
		for (int i = 0; i < array.Length; i++)
		{
			// Negative bytes widen with their sign, so -56 becomes 65480.
			array[i] = (char)data[i];
		}
		return array;
	}
}
