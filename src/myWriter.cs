using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Builds a message body the way java.io.DataOutputStream does: big-endian numbers, writeUTF as an
/// unsigned 16-bit byte count followed by the UTF-8 bytes. An empty writer gives an empty array.
/// </summary>
public class myWriter
{
	private List<sbyte> buffer = new List<sbyte>();

	/// <summary>
	/// Keeps the low 8 bits, so 200 is written as -56.
	/// </summary>
	public void writeByte(int value)
	{
		buffer.Add((sbyte)value);
	}

	public void write(sbyte value)
	{
		buffer.Add(value);
	}

	public void writeBool(bool value)
	{
		writeByte(value ? 1 : 0);
	}

	public void writeShort(int value)
	{
		writeByte(value >> 8);
		writeByte(value);
	}

	public void writeInt(int value)
	{
		writeShort(value >> 16);
		writeShort(value);
	}

	public void writeUTF(string value)
	{
		byte[] data = Encoding.UTF8.GetBytes(value);
		if (data.Length > 65535)
		{
			throw new IOException("UTF string too long: " + data.Length);
		}
		writeShort(data.Length);
		for (int i = 0; i < data.Length; i++)
		{
			buffer.Add((sbyte)data[i]);
		}
	}

	public sbyte[] getData()
	{
		return buffer.ToArray();
	}
}
