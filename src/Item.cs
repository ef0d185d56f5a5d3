using Assets.src.e;

/// <summary>
/// One item of the bag, body, box, balo, shop or trade lists, as the server's item records fill
/// it. HP is the durability in percent; option 16 adds a socket (its param is the gem's template,
/// 0 for an empty socket), option 17 gives level, option 15 the hours left of a socketing.
/// </summary>
public class Item
{
	public ItemTemplate template;

	public int quantity;

	public int HP;

	public string info;

	public string content;

	public ItemOption[] itemOption;

	public int level;

	public int itemId;

	/// <summary>
	/// Position in the list the item came from (bag slot for the bag).
	/// </summary>
	public int indexUI;

	/// <summary>
	/// For a balo item: the bag slot it was put in from.
	/// </summary>
	public int indexInBag;

	/// <summary>
	/// For an item placed in a socketing slot: its bag slot.
	/// </summary>
	public int iInBag;

	public bool isInBalo;

	public bool isKhamNam;

	/// <summary>
	/// Icon ids (as text) of the gems in the sockets, in socket order.
	/// </summary>
	public MyVector gems = new MyVector("gems");

	/// <summary>
	/// Templates of the gems in the sockets; null while there are none.
	/// </summary>
	public MyVector gemEffects;

	public int nSocket;

	public bool isSocketing;

	public int daySocket;

	public int hourSocket;

	public int buyCoin;

	public int buyGold;

	public string strbuyCoin;

	public string strbuyGold;

	/// <summary>
	/// Result of Panel.getCompare against the item worn in the same place.
	/// </summary>
	public int compare;

	public static Image imgItem;

	/// <summary>
	/// The price in xu; 0 when the item cannot be bought with xu.
	/// </summary>
	public int price
	{
		get
		{
			return buyCoin;
		}
	}

	/// <summary>
	/// The price in lượng; 0 when the item cannot be bought with lượng.
	/// </summary>
	public int price2
	{
		get
		{
			return buyGold;
		}
	}

	public void addGemEffect(ItemTemplate gem)
	{
		if (gemEffects == null)
		{
			gemEffects = new MyVector("gemEffects");
		}
		gemEffects.addElement(gem);
	}

	public static void loadImage()
	{
		imgItem = CCanvas.loadImage("/item/items.png");
	}

	/// <summary>
	/// Draws the 16x16 picture of battle item itemID (one per row of the item strip) with its top
	/// left at x, y. Nothing for itemID -1 or an id past the strip.
	/// </summary>
	public static void DrawItem(mGraphics g, int itemID, int x, int y)
	{
		if (itemID < 0 || (itemID + 1) * 16 > mGraphics.getImageHeight(imgItem))
		{
			return;
		}
		g.drawRegion(imgItem, 0, itemID * 16, 16, 16, 0, x, y, 0, false);
	}
}
