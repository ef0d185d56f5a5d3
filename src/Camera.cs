/*
 * Keeps one shared 2D view position in the static x and y, and each frame moves it toward whatever
 * the current mode follows: nothing, a player, a bullet, the airplane or a fixed point. update()
 * works out a target top-left corner in indexX and indexY, and checkIndex closes a fraction of the
 * gap to it. It then applies any shake and clamps the view to the map through restrict. Mode,
 * position and shake are static and shared by all instances, while the followed player, the bullet
 * and the point target live on the instance. sx, sy, wx and wy convert between world and screen
 * coordinates using the same x, y and WideView zoom.
 */
using System;
public class Camera
{
	public const sbyte FREE_MODE = 0;

	public const sbyte PLAYER_MODE = 1;

	private const sbyte BULLET_MODE = 2;

	private const sbyte AIRPLANE_MODE = 3;

	private const sbyte TARGETPOINT_MODE = 4;

	private const sbyte TARGETPOINT_MODE_NORETRICT = 5;

	private const sbyte LAZER_MODE = 6;

	private const sbyte METEOR_MODE = 7;

	private const sbyte MISSILE_RAIN_MODE = 8;

	public const sbyte FREE_MODE_TOUCH = 9;

	public const sbyte PLAYER_MODE_RPG = 10;

	/// <summary>
	/// Holds one of the mode constants above; update switches on their raw values 0 to 10.
	/// </summary>
	public static sbyte mode;

	/// <summary>
	/// 0 is off, 1 is a jitter of up to 5 pixels, 2 is a jitter of up to 20 pixels, and 3 or 4 is a
	/// vertical bounce; update clears it back to 0 when the shake ends.
	/// </summary>
	public static int shaking;

	public static int x;

	public static int y;

	/// <summary>
	/// Position at the start of the latest update, before this frame's movement; restrict also
	/// resets starty when it clamps to the bottom edge.
	/// </summary>
	public static int startx;

	public static int starty;

	private int player;

	private Bullet bullet;

	private int count;

	public int dx;

	public int dy;

	/// <summary>
	/// One-shot offset added in modes 0 and 9 and then cleared, so each value set here moves the
	/// view once.
	/// </summary>
	public static int dx2;

	public static int dy2;

	private int indexX;

	private int indexY;

	/// <summary>
	/// Target for modes 4 and 5, already shifted by half the view so the given point lands in the
	/// centre.
	/// </summary>
	private int setIndexX;

	private int setIndexY;

	private int vx = 15;

	private int vy = 15;

	/// <summary>
	/// Bounce amplitude for shake modes 3 and 4; it drops by 1 every other count, never goes below
	/// 0, and is reset to 20 when the shake ends.
	/// </summary>
	private int deltaY = 20;

	public Camera()
	{
		Camera.startx = 0;
		Camera.starty = 0;
		Camera.init();
	}

	public Camera(int x, int y)
	{
		// init runs before setxy, so any shake left from an earlier camera is cleared before the
		// new position is stored.
		Camera.init();
		this.setxy(x, y);
		Camera.startx = x;
		Camera.starty = y;
		this.setFreeMode();
	}

	public static void init()
	{
		Camera.shaking = 0;
	}

	public void setxy(int x, int y)
	{
		Camera.x = x;
		Camera.y = y;
	}

	public void setFreeMode()
	{
		Camera.mode = 0;
		Camera.dx2 = 0;
		Camera.dy2 = 0;
	}

	public void setPlayerMode(int target)
	{
		Camera.mode = 1;
		this.player = target;
	}

	public void setBulletMode(Bullet target)
	{
		// The mode changes only while the game screen is splashing or the camera is not in touch
		// free mode 9, so a touch-driven view is not taken over by a shot. The setters below use
		// the same test.
		if (CCanvas.gameScr.isSplash || Camera.mode != 9)
		{
			Camera.mode = 2;
			this.bullet = target;
		}
	}

	public void setMeteorMode(Bullet target)
	{
		if (CCanvas.gameScr.isSplash || Camera.mode != 9)
		{
			Camera.mode = 7;
			this.bullet = target;
		}
	}

	public void setAirPlaneMode()
	{
		if (CCanvas.gameScr.isSplash || Camera.mode != 9)
		{
			Camera.mode = 3;
		}
	}

	public void setLazerMode(Bullet target)
	{
		if (CCanvas.gameScr.isSplash || Camera.mode != 9)
		{
			Camera.mode = 6;
			this.bullet = target;
		}
	}

	public void setMRainMode(Bullet target)
	{
		if (CCanvas.gameScr.isSplash || Camera.mode != 9)
		{
			Camera.mode = 8;
			this.bullet = target;
		}
	}

	public void setTargetPointMode(int index_x, int index_y)
	{
		if (CCanvas.gameScr.isSplash || Camera.mode != 9)
		{
			Camera.mode = 4;
			// Example: index_x 400 with a view width of 240 stores 280, which puts x 400 in the
			// middle of the screen.
			this.setIndexX = index_x - WideView.vw() / 2;
			this.setIndexY = index_y - WideView.vh() / 2;
		}
	}

	public void setTargetPointModeNoRetrict(int index_x, int index_y)
	{
		if (CCanvas.gameScr.isSplash || Camera.mode != 9)
		{
			Camera.mode = 5;
			this.setIndexX = index_x - WideView.vw() / 2;
			this.setIndexY = index_y - WideView.vh() / 2;
		}
	}

	public void update()
	{
		// While the game screen has a non-empty GameScr.res, the camera stays where it is and
		// startx and starty are not updated.
		if (CCanvas.curScr == CCanvas.gameScr && !GameScr.res.Equals(string.Empty))
		{
			return;
		}
		Camera.startx = Camera.x;
		Camera.starty = Camera.y;
		this.indexX = 0;
		this.indexY = 0;
		switch (Camera.mode)
		{
		case 0:
		case 9:
			Camera.x += Camera.dx2;
			if (Camera.dx2 != 0)
			{
				Camera.dx2 = 0;
			}
			Camera.y += Camera.dy2;
			if (Camera.dy2 != 0)
			{
				Camera.dy2 = 0;
			}
			break;
		case 1:
			if (PM.p[this.player] != null)
			{
				if (CPlayer.isDrag)
				{
					return;
				}
				this.indexX = PM.p[this.player].x - WideView.hw();
				// Dragging the player freezes the camera. The extra 12 lifts the view so the
				// player sits slightly below centre.
				this.indexY = PM.p[this.player].y - WideView.hh() - 12;
				this.checkIndex(3);
			}
			break;
		case 2:
			// For bullet type 37 the camera follows only while its painted y is above -50 and then
			// holds; that type also uses the faster rangeBit 1.
			if (this.bullet.type != 37 || this.bullet.yPaint[this.bullet.paintCount] > -50)
			{
				this.indexX = this.bullet.xPaint[this.bullet.paintCount] - WideView.hw();
				this.indexY = this.bullet.yPaint[this.bullet.paintCount] - WideView.hh();
				if (this.bullet.type != 37)
				{
					this.checkIndex(2);
				}
				else
				{
					this.checkIndex(1);
				}
			}
			break;
		case 3:
			// The airplane is kept a quarter of the view width from the left edge rather than
			// centred.
			this.indexX = BM.airPlaneX - WideView.vw() / 4;
			this.indexY = BM.airPlaneY - WideView.hh();
			this.checkIndex(2);
			break;
		case 4:
			this.indexX = this.setIndexX;
			this.indexY = this.setIndexY;
			this.checkIndex(2);
			break;
		case 5:
			this.indexX = this.setIndexX;
			this.indexY = this.setIndexY;
			this.checkIndex(3);
			break;
		case 6:
			this.indexX = this.bullet.xPaint[this.bullet.paintCount] - WideView.hw();
			this.indexY = this.bullet.yPaint[this.bullet.paintCount] - WideView.vh() / 3;
			this.checkIndex(1);
			break;
		case 7:
			this.indexX = this.bullet.xPaint[this.bullet.paintCount] - WideView.hw();
			this.indexY = this.bullet.yPaint[this.bullet.paintCount] - WideView.vh() / 3;
			this.checkIndex(1);
			break;
		case 8:
			// Missile rain tracks the current player horizontally and the bullet vertically.
			this.indexX = PM.getCurPlayer().x - WideView.hw();
			this.indexY = this.bullet.yPaint[this.bullet.paintCount] - WideView.hh();
			this.checkIndex(2);
			break;
		case 10:
			if (PM.getMyPlayer2() != null)
			{
				this.indexX = PM.getMyPlayer2().x - WideView.hw();
				// On canvases shorter than 200 pixels the target is raised a further 40. In state
				// 1 the camera jumps straight to it before easing.
				this.indexY = PM.getMyPlayer2().y - WideView.hh() - ((CCanvas.h >= 200) ? 0 : 40);
				if (PM.getMyPlayer2().state == 1)
				{
					Camera.x = PM.getMyPlayer2().x - WideView.hw();
					Camera.y = PM.getMyPlayer2().y - WideView.hh() - ((CCanvas.h >= 200) ? 0 : 40);
				}
				this.checkIndex(3);
			}
			break;
		}
		if (Camera.shaking != 0)
		{
			if (Camera.shaking == 1)
			{
				Camera.x += CRes.random(-5, 5);
				Camera.y += CRes.random(-5, 5);
			}
			else if (Camera.shaking == 2)
			{
				Camera.x += CRes.random(-20, 20);
				Camera.y += CRes.random(-20, 20);
			}
			else if (Camera.shaking == 3 || Camera.shaking == 4)
			{
				if (CCanvas.gameTick % 3 == 0)
				{
					Camera.y += this.deltaY;
				}
				else
				{
					Camera.y -= this.deltaY;
				}
				if (this.count % 2 == 0)
				{
					this.deltaY--;
				}
				if (this.deltaY < 0)
				{
					this.deltaY = 0;
				}
			}
			this.count++;
			// The shake lasts 5 counts, 10 for mode 3 and 30 for mode 4, doubled at high frame
			// rate. For example, mode 4 at high frame rate ends when count reaches 61.
			if (this.count > ((Camera.shaking == 3 || Camera.shaking == 4) ? ((Camera.shaking != 4) ? 10 : 30) : 5) * ((!CScreen.isUseHighFrameRate()) ? 1 : 2))
			{
				this.deltaY = 20;
				Camera.shaking = 0;
				this.count = 0;
			}
		}
		if (CCanvas.curScr == CCanvas.gameScr && Camera.mode != 5)
		{
			// Mode 5 skips clamping. The top limit of -1000 lets the view rise well above the map.
			Camera.restrict(0, MM.mapWidth, -1000, MM.mapHeight);
		}
	}

	/// <summary>
	/// Moves each axis by the gap shifted right by rangeBit, so a higher value eases more slowly.
	/// Example: x 100 and target 20 with rangeBit 2 gives a gap of 80 and a step of 20, so x
	/// becomes 80. A positive gap below 2 to the power rangeBit gives a step of 0, while a negative
	/// gap always moves by at least 1.
	/// </summary>
	private void checkIndex(int rangeBit)
	{
		if (Camera.x != this.indexX)
		{
			this.dx = Camera.x - this.indexX;
			Camera.x -= this.dx >> rangeBit;
		}
		if (Camera.y != this.indexY)
		{
			this.dy = Camera.y - this.indexY;
			Camera.y -= this.dy >> rangeBit;
		}
	}

	/// <summary>
	/// The vertical clamp runs first, so if the map is shorter than the view the bottom limit wins.
	/// When the map is no wider than the view it is centred instead: left 0, right 200 and view
	/// width 240 give x = -20.
	/// </summary>
	public static void restrict(int left, int right, int up, int down)
	{
		if (Camera.y < up)
		{
			Camera.y = up;
		}
		if (Camera.y > down - WideView.vh())
		{
			Camera.y = down - WideView.vh();
			Camera.starty = Camera.y;
		}
		if (right - left <= WideView.vw())
		{
			Camera.x = left + (right - left - WideView.vw()) / 2;
			return;
		}
		if (Camera.x < left)
		{
			Camera.x = left;
		}
		if (Camera.x > right - WideView.vw())
		{
			Camera.x = right - WideView.vw();
		}
	}

	public static int sx(int worldX)
	{
		// The world offset from the camera is scaled by the zoom and truncated toward zero; wx and
		// wy divide by the same zoom to reverse it.
		return (int)((float)(worldX - Camera.x) * WideView.zs());
	}

	public static int sy(int worldY)
	{
		return (int)((float)(worldY - Camera.y) * WideView.zs());
	}

	public static int wx(int screenX)
	{
		return (int)((float)screenX / WideView.zs()) + Camera.x;
	}

	public static int wy(int screenY)
	{
		return (int)((float)screenY / WideView.zs()) + Camera.y;
	}

	public static void translate(mGraphics g)
	{
		g.translate(-Camera.x, -Camera.y);
	}

	public static void reTranslate(mGraphics g)
	{
		// Undoes whatever translation g currently holds, not only the one applied by translate.
		g.translate(-g.getTranslateX(), -g.getTranslateY());
	}

	public static void setPlayerModeRPG()
	{
		// No target is stored; update reads the player from PM.getMyPlayer2() on every frame.
		Camera.mode = 10;
	}
}
