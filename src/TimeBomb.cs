/// <summary>
/// A time bomb lying on the map (S→C 109): it shows the turns left, falls when the ground under it
/// is blown away, and when told to go off (isExplore) blasts for a while, cuts percentRemove more
/// ground around its crater (a crater each side per 25 %), lets the messages run again and leaves
/// GameScr.timeBombs.
/// </summary>
public class TimeBomb
{
	public static Image imgBomb;

	public int id;

	public int x;

	public int y;

	public int turn;

	public int percentRemove;

	public bool isExplore;

	public bool isFall;

	private int vy;

	private int tExplore;

	public TimeBomb(sbyte id, int x, int y, sbyte turn)
	{
		this.id = id;
		this.x = x;
		this.y = y;
		this.turn = turn;
		isFall = true;
		if (imgBomb == null)
		{
			imgBomb = CCanvas.loadImage("/item/bomhengio.png");
		}
	}

	public void update()
	{
		if (isExplore)
		{
			if (tExplore == 0)
			{
				new Explosion(x, y - 10, 7);
				Camera.shaking = 1;
				for (int i = 1; i <= percentRemove / 25; i++)
				{
					GameScr.mm.makeHole(x - i * 20, y, 57);
					GameScr.mm.makeHole(x + i * 20, y, 57);
				}
			}
			tExplore++;
			if (tExplore == 20)
			{
				Camera.shaking = 0;
				GameScr.timeBombs.removeElement(this);
				mSystem.mNotify();
			}
			return;
		}
		if (!isFall)
		{
			return;
		}
		// Falls faster each tick (up to 10 px) and stops on the first land pixel below it.
		if (vy < 10)
		{
			vy++;
		}
		for (int i = 0; i < vy; i++)
		{
			if (GameScr.mm.isLand(x, y + 1))
			{
				isFall = false;
				vy = 0;
				return;
			}
			y++;
		}
		if (y > MM.mapHeight + 100)
		{
			GameScr.timeBombs.removeElement(this);
		}
	}

	public void paint(mGraphics g)
	{
		if (isExplore)
		{
			return;
		}
		g.drawImage(imgBomb, x, y, mGraphics.BOTTOM | mGraphics.HCENTER, false);
		mFont.tahoma_7b_red.drawString(g, turn + string.Empty, x, y - 30, 2, mFont.tahoma_7b_dark);
	}
}
