/// <summary>
/// java.io.DataOutputStream into a byte array, written through a myWriter.
/// </summary>
public class DataOutputStream
{
	private myWriter w = new myWriter();

	public void writeBoolean(bool value)
	{
		w.writeBool(value);
	}

	public void writeByte(int value)
	{
		w.writeByte(value);
	}

	public void writeShort(int value)
	{
		w.writeShort(value);
	}

	public void writeUTF(string value)
	{
		w.writeUTF(value);
	}

	public sbyte[] toByteArray()
	{
		return w.getData();
	}

	public void close()
	{
	}
}
