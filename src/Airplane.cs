/*
 * Models a sprite that crosses the screen horizontally as one of three types, each with its own
 * size, speed and images. A constructor fixes type, direction and size. The shared static images
 * are loaded by loadImage, except mb2, which the type 2 constructor loads itself. Each tick,
 * update moves the sprite and advances its frames unless it is sleeping, and updateGoOutScreen
 * respawns it past an edge. The two paint methods draw either at the sprite's own position or at a
 * given point. Sprites built with the (direction, yy) constructor also carry a soixich node, a
 * vertical segment that shortens by 5 each tick and is drawn as a tiled strip.
 */
using System;

public class Airplane
{
	/// <summary>
	/// TRUCTHANG, CANHQUAT and PHANLUC are the type values 0, 1 and 2 switched on by the
	/// constructor, update and paint.
	/// </summary>
	public const sbyte TRUCTHANG = 0;

	public const sbyte CANHQUAT = 1;

	public const sbyte PHANLUC = 2;

	/// <summary>
	/// The direction value is also passed to drawRegion as its transform argument, so 0 draws
	/// images untransformed and 2 uses that transform.
	/// </summary>
	public const sbyte LEFT = 0;

	public const sbyte RIGHT = 2;

	public int x;

	public int y;

	public int w;

	public int h;

	/// <summary>
	/// hw and hh are half of w and h; the anchored paint uses them to centre the sprite when the
	/// anchor is 3.
	/// </summary>
	public int hw;

	public int hh;

	public int speed;

	public static Image mb00;

	public static Image mb01;

	public static Image mb02;

	public static Image mb03;

	public static Image mb10;

	public static Image mb11;

	public static Image mb2;

	public static FrameImage khoi;

	public bool isVisible;

	/// <summary>
	/// While positive, update only decrements this and returns, so the sprite neither moves nor
	/// animates.
	/// </summary>
	private int sleep;

	public Airplane.Node soixich;

	private int type;

	/// <summary>
	/// With nFrame 2 this alternates 0 and 1 each tick, choosing between mb01 and mb02 and between
	/// transforms 0 and 2 for mb03 and mb11.
	/// </summary>
	private int iFrame;

	private int nFrame;

	private int direction;

	/// <summary>
	/// Runs 0 to 8 for type 2 and is halved when drawn, so khoi frames 0 to 3 each show for two
	/// ticks and frame 4 for one.
	/// </summary>
	private int iFrameKhoi;

	private int delay;

	/// <summary>
	/// Any type other than 0, 1 or 2 leaves w, h and speed at zero. Type 2 keeps a single frame.
	/// </summary>
	public Airplane(sbyte type, sbyte direction)
	{
		this.type = (int)type;
		this.direction = (int)direction;
		this.nFrame = 1;
		switch (type)
		{
		case 0:
			this.nFrame = 2;
			this.w = 64;
			this.h = 48;
			this.speed = 1;
			break;
		case 1:
			this.nFrame = 2;
			this.w = 59;
			this.h = 47;
			this.speed = 10;
			break;
		case 2:
			if (Airplane.mb2 == null)
			{
				Airplane.mb2 = CCanvas.loadImage("/mb/mb2.png");
			}
			this.w = 64;
			this.h = 48;
			this.speed = 30;
			break;
		}
		// Halving by shift: a w of 64 gives an hw of 32, and a w of 59 gives 29.
		this.hw = this.w >> 1;
		this.hh = this.h >> 1;
	}

	public Airplane(sbyte direction, int yy)
	{
		this.type = 0;
		this.direction = (int)direction;
		this.nFrame = 1;
		if (this.type == 0)
		{
			this.nFrame = 2;
			this.w = 64;
			this.h = 48;
			this.speed = 1;
		}
		// The node hangs vertically at the player's x from yy - 108 down to yy, so it starts 108
		// pixels long.
		this.soixich = new Airplane.Node((int)PM.getMyPlayer().x, yy - 108, (int)PM.getMyPlayer().x, yy);
		this.hw = this.w >> 1;
		this.hh = this.h >> 1;
	}

	/// <summary>
	/// Any exception is swallowed, so the images from the failing load onward stay unassigned.
	/// </summary>
	public static void loadImage()
	{
		try
		{
			Airplane.mb00 = CCanvas.loadImage("/mb/mb00.png");
			Airplane.mb01 = CCanvas.loadImage("/mb/mb01.png");
			Airplane.mb02 = CCanvas.loadImage("/mb/mb02.png");
			Airplane.mb03 = CCanvas.loadImage("/mb/mb03.png");
			Airplane.mb10 = CCanvas.loadImage("/mb/mb10.png");
			Airplane.mb11 = CCanvas.loadImage("/mb/mb11.png");
		}
		catch (Exception)
		{
		}
	}

	public void setPos(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public void doSleep(int sleepTime)
	{
		this.sleep = sleepTime;
	}

	public void update()
	{
		if (this.sleep > 0)
		{
			this.sleep--;
			return;
		}
		if (this.type == 0)
		{
			// Pinning both node x values to x + 30 each tick keeps the vertical line attached to
			// the moving sprite.
			this.soixich.x1 = this.x + 30;
			this.soixich.x2 = this.soixich.x1;
			if (!CCanvas.gameScr.isSplash)
			{
				// Example: from length 108 the end rises 5 per tick to length 3 after 21 ticks. On
				// the 22nd tick it snaps to y1 and speed goes from 1 to 3.
				if (this.soixich.y2 - 5 < this.soixich.y1)
				{
					this.soixich.y2 = this.soixich.y1;
					this.speed = 3;
					if (Camera.mode != 0 && Camera.mode != 9 && this.speed == 0)
					{
						GameScr.cam.setPlayerMode(PM.curP);
					}
				}
				else
				{
					this.soixich.y2 -= 5;
				}
			}
			// Direction 2 moves right; any other value moves left.
			if (this.direction == 2)
			{
				this.x += this.speed;
			}
			else
			{
				this.x -= this.speed;
			}
		}
		else if (this.direction == 2)
		{
			this.x += this.speed;
		}
		else
		{
			this.x -= this.speed;
		}
		if (this.type == 2)
		{
			this.iFrameKhoi++;
			if (this.iFrameKhoi > 8)
			{
				this.iFrameKhoi = 0;
			}
		}
		if (this.nFrame != 1)
		{
			this.iFrame++;
			if (this.iFrame > this.nFrame - 1)
			{
				this.iFrame = 0;
			}
		}
	}

	/// <summary>
	/// A rightward sprite is reset once x exceeds CCanvas.w, and any other once x drops below -100.
	/// It then sleeps for 100 to 200 ticks and restarts either leftward from CCanvas.w + 100 or
	/// rightward from -100. Its new y is drawn from CRes.random(20, 100).
	/// </summary>
	public void updateGoOutScreen()
	{
		if (this.direction == 2)
		{
			if (this.x > CCanvas.w)
			{
				int timeSleep = CRes.random(100, 200);
				this.doSleep(timeSleep);
				if (CRes.random(0, 2) == 0)
				{
					this.direction = 0;
					this.x = CCanvas.w + 100;
				}
				else
				{
					this.direction = 2;
					this.x = -100;
				}
				this.y = CRes.random(20, 100);
			}
		}
		else if (this.x < -100)
		{
			int timeSleep = CRes.random(100, 200);
			this.doSleep(timeSleep);
			if (CRes.random(0, 2) == 0)
			{
				this.direction = 0;
				this.x = CCanvas.w + 100;
			}
			else
			{
				this.direction = 2;
				this.x = -100;
			}
			this.y = CRes.random(20, 100);
		}
	}

	public void paint(mGraphics g)
	{
		switch (this.type)
		{
		case 0:
			// Example: a length of 108 draws five full daythung tiles down to y1 + 100, then an
			// 8-pixel-high, 1-pixel-wide region.
			if (this.soixich.y1 != this.soixich.y2)
			{
				int lenxich = this.soixich.y2 - this.soixich.y1;
				int y = this.soixich.y1;
				if (lenxich >= 20)
				{
					for (int i = 0; i < lenxich / 20; i++)
					{
						g.drawImage(GameScr.daythung, this.soixich.x1, y, 0, false);
						y += 20;
					}
				}
				int height = lenxich % 20;
				g.drawRegion(GameScr.daythung, 0, 0, 1, height, 0, this.soixich.x1, y, 0, false);
			}
			// Facing 0 draws the body at x. Otherwise it is right-aligned at x + w - 43, and the
			// mb01/mb02 part moves from x + 32 to x.
			g.drawRegion(Airplane.mb00, 0, 0, 43, 48, (int)((sbyte)this.direction), (this.direction == 0) ? this.x : (this.x + this.w - 43), this.y, 0, false);
			g.drawRegion((this.iFrame == 0) ? Airplane.mb01 : Airplane.mb02, 0, 0, 32, 31, (int)((sbyte)this.direction), (this.direction == 0) ? (this.x + 32) : this.x, this.y + 1, 0, false);
			g.drawRegion(Airplane.mb03, 0, 0, 64, 15, (this.iFrame == 0) ? 0 : 2, (this.direction == 0) ? (this.x - 5) : (this.x + this.w - 59), this.y - 4, 0, false);
			return;
		case 1:
			g.drawRegion(Airplane.mb10, 0, 0, 59, 47, (int)((sbyte)this.direction), this.x, this.y, 0, false);
			g.drawRegion(Airplane.mb11, 0, 0, 15, 32, (this.iFrame == 0) ? 0 : 2, (this.direction == 0) ? (this.x - 3) : (this.x + this.w + 3 - 15), this.y + 11, 0, false);
			return;
		case 2:
			g.drawRegion(Airplane.mb2, 0, 0, 64, 48, (int)((sbyte)this.direction), (this.direction == 0) ? this.x : (this.x + this.w - 64), this.y, 0, false);
			// The khoi frame sits at x + 63 for direction 0, otherwise at x + w - 63, which is x +
			// 1 for a w of 64.
			Airplane.khoi.drawFrame(this.iFrameKhoi >> 1, (this.direction == 0) ? (this.x + 63) : (this.x + this.w - 63), this.y + 23, (int)((sbyte)this.direction), (this.direction == 0) ? 6 : 10, g, false);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Same drawing at a given point, with anchor 3 treating (x, y) as the centre and any other
	/// anchor as the top-left. Type 0 here omits the soixich strip.
	/// </summary>
	public void paint(mGraphics g, int x, int y, int anchor)
	{
		if (anchor == 3)
		{
			x -= this.hw;
			y -= this.hh;
		}
		switch (this.type)
		{
		case 0:
			g.drawRegion(Airplane.mb00, 0, 0, 43, 48, (int)((sbyte)this.direction), (this.direction == 0) ? x : (x + this.w - 43), y, 0, false);
			g.drawRegion((this.iFrame == 0) ? Airplane.mb01 : Airplane.mb02, 0, 0, 32, 31, (int)((sbyte)this.direction), (this.direction == 0) ? (x + 32) : x, y + 1, 0, false);
			g.drawRegion(Airplane.mb03, 0, 0, 64, 15, (this.iFrame == 0) ? 0 : 2, (this.direction == 0) ? (x - 5) : (x + this.w - 59), y - 4, 0, false);
			return;
		case 1:
			g.drawRegion(Airplane.mb10, 0, 0, 59, 47, (int)((sbyte)this.direction), x, y, 0, false);
			g.drawRegion(Airplane.mb11, 0, 0, 15, 32, (this.iFrame == 0) ? 0 : 2, (this.direction == 0) ? (x - 3) : (x + this.w + 3 - 15), y + 11, 0, false);
			return;
		case 2:
			g.drawRegion(Airplane.mb2, 0, 0, 64, 48, (int)((sbyte)this.direction), (this.direction == 0) ? x : (x + this.w - 64), y, 0, false);
			Airplane.khoi.drawFrame(this.iFrameKhoi >> 1, (this.direction == 0) ? (x + 63) : (x + this.w - 63), y + 23, (int)((sbyte)this.direction), (this.direction == 0) ? 6 : 10, g, false);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Holds the two endpoints of a segment; Airplane keeps x1 equal to x2, so it is always
	/// vertical.
	/// </summary>
	public class Node
	{
		public int x1;

		public int y1;

		public int x2;

		public int y2;

		public Node(int x1, int y1, int x2, int y2)
		{
			this.x1 = x1;
			this.x2 = x2;
			this.y1 = y1;
			this.y2 = y2;
		}
	}
}
