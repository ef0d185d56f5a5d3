/// <summary>
/// Holds an avatar's ID, name, image, price and raw sbyte data.
/// </summary>
public class AvatarInfo
{
	public short ID;

	public string name;

	public Image img;

	public int price;

	public sbyte[] rawData;
}
