/// <summary>
/// Weather drifting over a battle background: n pieces (type 1 leaves, 2 rain, 3 snow; the art
/// is /eff/ani{type}.png) falling across the screen, blown wind pixels a tick sideways, each
/// starting again at the top once it has left the bottom. Nothing moves until isStart.
/// </summary>
public class AnimateEffect
{
	public static Image[] img = new Image[4];

	public int type;

	public bool isStart;

	public int wind;

	private int[] x;

	private int[] y;

	private int[] vy;

	public AnimateEffect(int type, bool isStart, int n, int wind)
	{
		this.type = type;
		this.isStart = isStart;
		this.wind = wind;
		x = new int[n];
		y = new int[n];
		vy = new int[n];
		for (int i = 0; i < n; i++)
		{
			x[i] = CRes.random(0, CCanvas.w);
			y[i] = CRes.random(0, CCanvas.h);
			vy[i] = CRes.random(1, (type != 2) ? 3 : 8);
		}
	}

	public static void loadImage()
	{
		for (int i = 1; i < img.Length; i++)
		{
			img[i] = CCanvas.loadImage("/eff/ani" + i + ".png");
		}
	}

	public void update()
	{
		if (!isStart)
		{
			return;
		}
		for (int i = 0; i < x.Length; i++)
		{
			y[i] += vy[i];
			// Leaves and snow sway a pixel left and right as they fall.
			x[i] += wind + ((type == 2) ? 0 : ((CCanvas.gameTick + i * 7) % 20 < 10 ? 1 : (-1)));
			if (y[i] > CCanvas.h)
			{
				y[i] = -10;
				x[i] = CRes.random(0, CCanvas.w);
			}
		}
	}

	/// <summary>
	/// Draws on the screen as it is: the translation is cleared and the clip set to the screen.
	/// </summary>
	public void paint(mGraphics g)
	{
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		g.setClip(0, 0, CCanvas.w, CCanvas.h);
		for (int i = 0; i < x.Length; i++)
		{
			g.drawImage(img[type], x[i], y[i], 3, false);
		}
	}
}
