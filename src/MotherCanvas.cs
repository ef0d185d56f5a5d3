using UnityEngine;

/// <summary>
/// The host's drawing surface. It holds the game canvas and gives its size in game pixels: the
/// screen size divided by the zoom level.
/// </summary>
public class MotherCanvas
{
	public static MotherCanvas instance;

	public CCanvas tCanvas;

	public void setChildCanvas(CCanvas tCanvas)
	{
		this.tCanvas = tCanvas;
	}

	public int getWidthz()
	{
		return Screen.width / mGraphics.zoomLevel;
	}

	public int getHeightz()
	{
		return Screen.height / mGraphics.zoomLevel;
	}
}
