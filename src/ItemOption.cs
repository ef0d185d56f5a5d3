/// <summary>
/// One option of an item: its template (GameScr.iOptionTemplates[id]) and value. num and
/// isCompareOption are set when an item is compared with the one worn: num is the difference, and
/// a compare option is one the worn item has and this item lacks.
/// </summary>
public class ItemOption
{
	public int param;

	public ItemOptionTemplate optionTemplate;

	public int num;

	public bool isCompareOption;

	public ItemOption(int optionTemplateId, int param)
	{
		this.param = param;
		optionTemplate = GameScr.iOptionTemplates[optionTemplateId];
	}

	/// <summary>
	/// The option as the item texts print it, e.g. "Tấn công +#" with param 5 gives "Tấn công +5".
	/// Empty for options that are not shown.
	/// </summary>
	public string getOptionString()
	{
		if (optionTemplate.type != 0)
		{
			return string.Empty;
		}
		if (optionTemplate.name.IndexOf('#') < 0)
		{
			return optionTemplate.name + " " + param;
		}
		return optionTemplate.name.Replace("#", param + string.Empty);
	}

	/// <summary>
	/// For an option only the worn item has: its value here is 0, followed by the difference.
	/// </summary>
	public string getOptionStringForCompare()
	{
		if (optionTemplate.type != 0)
		{
			return string.Empty;
		}
		return optionTemplate.name.Replace("#", "0") + " (" + num + ")";
	}
}
