/// <summary>
/// One explosion, flash or item effect of a battle. It adds itself to GameScr.exs when made, runs
/// its frames (two ticks each) in update and takes itself out after the last. Types: 0 blast,
/// 1 puff, 3 the used item's icon rising, 4 and 5 item effects at the feet and head of player
/// index, 7 big blast, 8 spark, 9 hit, 10 dust, 12 flash, 14 ice, 15 poison, 16 a beam from
/// (x, y) to (x2, y2), 17 a lightning bolt from (x, y) down to (x2, y2). The art of type t is the
/// strip /eff/ex{t}.png of square frames.
/// </summary>
public class Explosion
{
	private static readonly int[] frameSize = new int[18] { 48, 24, 32, 16, 30, 30, 32, 64, 24, 32, 16, 32, 40, 32, 24, 24, 0, 0 };

	private static readonly int[] nFrame = new int[18] { 6, 5, 5, 12, 6, 6, 5, 8, 4, 5, 5, 5, 6, 5, 5, 5, 5, 5 };

	private static FrameImage[] frames = new FrameImage[18];

	/// <summary>
	/// The ice block drawn over frozen players.
	/// </summary>
	public static Image dongbang;

	public int type;

	public int x;

	public int y;

	private int x2;

	private int y2;

	private int index = -1;

	private int dx;

	private int dy;

	private short iconUse;

	private int t;

	public static void loadOnce()
	{
		dongbang = CCanvas.loadImage("/eff/dongbang.png");
	}

	/// <summary>
	/// Releases the strips after a battle; the next explosion of a type loads its strip again.
	/// </summary>
	public static void unload()
	{
		for (int i = 0; i < frames.Length; i++)
		{
			frames[i] = null;
		}
	}

	public Explosion(int x, int y, int type)
	{
		this.x = x;
		this.y = y;
		this.type = ((type >= 0 && type < nFrame.Length) ? type : 0);
		if (frameSize[this.type] > 0 && frames[this.type] == null)
		{
			frames[this.type] = new FrameImage(CCanvas.loadImage("/eff/ex" + this.type + ".png"), frameSize[this.type], frameSize[this.type]);
		}
		GameScr.exs.addElement(this);
	}

	public Explosion(int x, int y, int x2, int y2, int type)
		: this(x, y, type)
	{
		this.x2 = x2;
		this.y2 = y2;
	}

	/// <summary>
	/// An effect of item itemID used by player index; it keeps to the player as he moves.
	/// </summary>
	public Explosion(int x, int y, sbyte type, int index, sbyte itemID, short iconUse)
		: this(x, y, type)
	{
		this.index = index;
		this.iconUse = iconUse;
		if (PM.p[index] != null)
		{
			dx = x - PM.p[index].x;
			dy = y - PM.p[index].y;
		}
	}

	public void update()
	{
		if (index != -1 && PM.p[index] != null)
		{
			x = PM.p[index].x + dx;
			y = PM.p[index].y + dy;
		}
		t++;
		if (t >= nFrame[type] * 2)
		{
			GameScr.exs.removeElement(this);
		}
	}

	public void paint(mGraphics g)
	{
		if (type == 3)
		{
			SmallImage.drawSmallImage(g, iconUse, x, y - 10 - t, 0, 3, false);
			return;
		}
		if (type == 16)
		{
			g.setColor((t % 2 != 0) ? 16777215 : 16711680);
			for (int i = -2; i <= 2; i++)
			{
				g.drawLineWp(x, y + i, x2, y2 + i);
			}
			return;
		}
		if (type == 17)
		{
			// A new zigzag every tick: eight pieces, each ending up to 12 px off the straight line.
			g.setColor((t % 2 != 0) ? 11189247 : 16777215);
			int fromX = x;
			int fromY = y;
			for (int i = 1; i <= 8; i++)
			{
				int toX = x + (x2 - x) * i / 8 + ((i >= 8) ? 0 : CRes.random(-12, 12));
				int toY = y + (y2 - y) * i / 8;
				g.drawLineWp(fromX, fromY, toX, toY);
				fromX = toX;
				fromY = toY;
			}
			return;
		}
		frames[type].drawFrame(t / 2, x, y, 0, 3, g, false);
	}
}
