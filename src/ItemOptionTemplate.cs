/// <summary>
/// One kind of item option from the -32 item data. In name, "#" stands for the option's value.
/// type 0 options are shown in item texts; other types are kept out of them.
/// </summary>
public class ItemOptionTemplate
{
	public int id;

	public string name;

	public sbyte type;
}
