using Assets.src.e;

/// <summary>
/// Every item template by its id, as text ("12"): filled by the -32 item data, looked up by the
/// item lists.
/// </summary>
public class ItemTemplates
{
	public static MyHashTable itemTemplates = new MyHashTable();

	public static void add(ItemTemplate it)
	{
		itemTemplates.put(it.id + string.Empty, it);
	}

	/// <summary>
	/// Null when no template has that id.
	/// </summary>
	public static ItemTemplate get(string id)
	{
		return (ItemTemplate)itemTemplates.get(id);
	}
}
