/// <summary>
/// Plain data record for one clan item, with no behaviour of its own.
/// </summary>
public class ClanItem
{
	public sbyte id;

	public string name;

	public int xu;

	public int luong;

	public sbyte expDate;

	public sbyte levelRequire;

	public ClanItem()
	{
	}
}
