/// <summary>
/// The logical size of the GUI area in pixels, before GUI.matrix scaling. The host sets it to the
/// screen size; WideView enlarges it while the wide view is drawn.
/// </summary>
public class ScaleGUI
{
	public static float WIDTH;

	public static float HEIGHT;
}
