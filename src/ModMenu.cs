/// <summary>
/// Play settings read by the battle and panel code, loaded once from the stored records. With no
/// record stored they are those of ordinary play: wide view off, force bars of 30 (the force bar
/// is full at 30), charge speed factor 1, the two-panel inventory on wide screens.
/// </summary>
public class ModMenu
{
	public static bool gocRong;

	public static int lucMax = 30;

	public static int luc2Max = 30;

	/// <summary>
	/// Charge speed factor in percent.
	/// </summary>
	public static int tocDo = 100;

	public static bool hanhTrangMoi;

	private static bool loaded;

	public static void ensureLoaded()
	{
		if (ModMenu.loaded)
		{
			return;
		}
		ModMenu.loaded = true;
		ModMenu.gocRong = Rms.loadRMSInt("modGocRong") == 1;
		ModMenu.hanhTrangMoi = Rms.loadRMSInt("modHanhTrang") == 1;
		int value = Rms.loadRMSInt("modLucMax");
		if (value > 0)
		{
			ModMenu.lucMax = value;
		}
		value = Rms.loadRMSInt("modLuc2Max");
		if (value > 0)
		{
			ModMenu.luc2Max = value;
		}
		value = Rms.loadRMSInt("modTocDo");
		if (value > 0)
		{
			ModMenu.tocDo = value;
		}
	}

	public static float tocDoMul()
	{
		ModMenu.ensureLoaded();
		return (float)ModMenu.tocDo / 100f;
	}

	/// <summary>
	/// When on, the inventory and the equipment share one panel even on a wide screen.
	/// </summary>
	public static bool hanhTrangMoiOn()
	{
		ModMenu.ensureLoaded();
		return ModMenu.hanhTrangMoi;
	}
}
