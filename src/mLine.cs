/// <summary>
/// One line from (x1, y1) to (x2, y2) in colour 0xRRGGBB, collected in a MyVector and drawn by
/// mGraphics.drawlineGL.
/// </summary>
public class mLine
{
	public int x1;

	public int y1;

	public int x2;

	public int y2;

	public int color;

	public mLine(int x1, int y1, int x2, int y2, int color)
	{
		this.x1 = x1;
		this.y1 = y1;
		this.x2 = x2;
		this.y2 = y2;
		this.color = color;
	}
}
