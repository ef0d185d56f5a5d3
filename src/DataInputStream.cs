using UnityEngine;

/// <summary>
/// java.io.DataInputStream over a byte array; r is the reader underneath, for code that takes a
/// myReader.
/// </summary>
public class DataInputStream
{
	public myReader r;

	public DataInputStream(sbyte[] data)
	{
		r = new myReader(data);
	}

	/// <summary>
	/// Reads a resource file (a TextAsset under Resources); null when there is none.
	/// </summary>
	public static DataInputStream getResourceAsStream(string path)
	{
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null)
		{
			return null;
		}
		return new DataInputStream(ArrayCast.cast(asset.bytes));
	}

	/// <summary>
	/// One byte as 0..255, or -1 at the end, as java.io.InputStream.read does.
	/// </summary>
	public int read()
	{
		return (r.available() > 0) ? r.readUnsignedByte() : (-1);
	}

	public bool readBoolean()
	{
		return r.readBoolean();
	}

	public sbyte readByte()
	{
		return r.readByte();
	}

	public int readUnsignedByte()
	{
		return r.readUnsignedByte();
	}

	public short readShort()
	{
		return r.readShort();
	}

	public int readInt()
	{
		return r.readInt();
	}

	public string readUTF()
	{
		return r.readUTF();
	}

	public void close()
	{
	}
}
