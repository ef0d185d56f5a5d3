using System;
using System.IO;
using System.Text;

/// <summary>
/// Reads a message body the way java.io.DataInputStream does: big-endian numbers, readUTF as an
/// unsigned 16-bit byte count followed by that many UTF-8 bytes. Reading past the end throws.
/// A null body reads as empty.
/// </summary>
public class myReader
{
	public sbyte[] buffer;

	private int posRead;

	public myReader(sbyte[] data)
	{
		buffer = (data != null) ? data : new sbyte[0];
	}

	public sbyte readByte()
	{
		if (posRead >= buffer.Length)
		{
			throw new EndOfStreamException();
		}
		return buffer[posRead++];
	}

	public sbyte readSByte()
	{
		return readByte();
	}

	public int readUnsignedByte()
	{
		return readByte() & 0xFF;
	}

	public bool readBoolean()
	{
		return readByte() != 0;
	}

	public short readShort()
	{
		return (short)readUnsignedShort();
	}

	public int readUnsignedShort()
	{
		int hi = readUnsignedByte();
		return (hi << 8) | readUnsignedByte();
	}

	public int readInt()
	{
		int hi = readUnsignedShort();
		return (hi << 16) | readUnsignedShort();
	}

	public string readUTF()
	{
		int len = readUnsignedShort();
		if (len > available())
		{
			throw new EndOfStreamException();
		}
		byte[] data = new byte[len];
		Buffer.BlockCopy(buffer, posRead, data, 0, len);
		posRead += len;
		return Encoding.UTF8.GetString(data);
	}

	/// <summary>
	/// Copies up to len bytes into data from off; returns how many, or -1 when nothing is left.
	/// </summary>
	public int read(ref sbyte[] data, int off, int len)
	{
		if (len > available())
		{
			len = available();
			if (len == 0)
			{
				return -1;
			}
		}
		Buffer.BlockCopy(buffer, posRead, data, off, len);
		posRead += len;
		return len;
	}

	public void readFully(ref sbyte[] data)
	{
		if (data.Length > available())
		{
			throw new EndOfStreamException();
		}
		read(ref data, 0, data.Length);
	}

	public int available()
	{
		return buffer.Length - posRead;
	}

	public void reset()
	{
		posRead = 0;
	}
}
