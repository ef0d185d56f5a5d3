/// <summary>
/// A point (x, y), or a segment from (xF, yF) to (xT, yT).
/// </summary>
public class Position
{
	public int x;

	public int y;

	public int xF;

	public int yF;

	public int xT;

	public int yT;

	public Position(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public Position(int xF, int yF, int xT, int yT)
	{
		this.xF = xF;
		this.yF = yF;
		this.xT = xT;
		this.yT = yT;
	}
}
