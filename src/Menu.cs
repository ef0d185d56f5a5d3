/// <summary>
/// The pop-up list of commands (CCanvas.menu): a PauseMenu, opened where the callers ask for it.
/// </summary>
public class Menu : PauseMenu
{
	/// <summary>
	/// Nothing of its own to load: the menu draws in the shared popup frame and fonts.
	/// </summary>
	public static void loadImage()
	{
	}

	public void startAt(MyVector menuItems, int pos)
	{
		base.startAt(menuItems);
	}
}
