/// <summary>
/// Converts between byte and sbyte arrays element by element with unchecked casts, so 200 becomes
/// -56 and back. ToCharArray turns negative sbytes into high char values, such as -1 into 0xFFFF.
/// </summary>
public class ArrayCast
{
	public static sbyte[] cast(byte[] data)
	{
		sbyte[] result = new sbyte[data.Length];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = (sbyte)data[i];
		}
		return result;
	}

	public static byte[] cast(sbyte[] data)
	{
		byte[] result = new byte[data.Length];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = (byte)data[i];
		}
		return result;
	}

	public static char[] ToCharArray(sbyte[] data)
	{
		char[] result = new char[data.Length];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = (char)data[i];
		}
		return result;
	}
}
