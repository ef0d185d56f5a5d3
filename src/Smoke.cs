/// <summary>
/// A short-lived visual effect whose behavior, lifetime and drawing are all chosen by the sbyte
/// type code. Four constructors cover four kinds of effect: a laser beam between two points, a bat
/// that steers toward a target, a puff or animation at a point, and thrown debris with a starting
/// velocity. Images and frame strips are static and shared by every instance of a type; load(type)
/// and the constructors create them lazily, and unload() clears them together. The manager calls
/// update() and then paint() on each instance every frame. An instance ends itself by calling
/// GameScr.sm.removeSmoke(this).
/// </summary>
public class Smoke
{
	public const sbyte SMOKE = 0;

	public const sbyte BLACK_SMOKE = 1;

	public const sbyte ROCK = 2;

	public const sbyte ROCK_2 = 3;

	public const sbyte BLACKSMOKE_EX = 4;

	public const sbyte SMALL_BLACKSMOKE_EX = 5;

	public const sbyte GLASS_FLY = 6;

	public const sbyte REDSMOKE = 7;

	public const sbyte CHICKEN_HAIR = 8;

	public const sbyte CHUOT = 9;

	public const sbyte GA = 10;

	public const sbyte WATER = 11;

	public const sbyte LACAY = 12;

	public const sbyte LAZER_SMOKE = 13;

	public const sbyte GLASS_FLY_2 = 14;

	public const sbyte NUKE_SMOKE = 15;

	public const sbyte LAZER = 16;

	public const sbyte BAT = 17;

	public const sbyte SMOKE_BG = 18;

	public const sbyte LONG_SMOKE = 19;

	public const sbyte LUCKY = 20;

	public const sbyte FIRE_SMOKE = 21;

	public const sbyte WIND = 22;

	public const int REDLAZER = 0;

	public const int GREENLAZER = 1;

	/// <summary>
	/// Points at one of the static frame strips, so instances of the same type share it. The bat
	/// constructor is the exception and builds its own strip.
	/// </summary>
	private FrameImage frmImg;

	/// <summary>
	/// Pool of ImageRock entries; getRandomImage draws a still image from it for type 2 debris.
	/// </summary>
	public static MyVector vImageID = new MyVector();

	/// <summary>
	/// Pool of ImageRock entries; getRandomImageF draws a frame strip from it for type 3 debris.
	/// </summary>
	public static MyVector vImageIDF = new MyVector();

	public static int rockColor;

	private float x;

	private float y;

	private float vx;

	private float vy;

	/// <summary>
	/// Puff clusters are removed once any puff rises above this y. The point-effect constructor
	/// sets it 60 to 80 px above the spawn point.
	/// </summary>
	private int endY;

	private int curFrame;

	/// <summary>
	/// Shared counter with a different meaning per type: the frame divider in updateFrame, the time
	/// since landing for debris, and the flap cycle for the bat.
	/// </summary>
	private int delay;

	/// <summary>
	/// When set, airborne debris emits a type 1 smoke through createSmoke every third update.
	/// </summary>
	private bool isSmallSmoke;

	private int smallSmokeDelay;

	private bool isWaterBum;

	private bool isLand;

	public bool isChageColor;

	public Image rockImgColor;

	public sbyte type;

	private int xLazer;

	private int yLazer;

	private int puffCount;

	/// <summary>
	/// smokeX, smokeY and smokeRadius are parallel arrays of length puffCount, one entry per puff
	/// in a cluster.
	/// </summary>
	private int[] smokeX;

	private int[] smokeY;

	private int[] smokeRadius;

	/// <summary>
	/// Starts at 25 for puff types and rises by 5 per update, capped at 255.
	/// </summary>
	private int smokeHeight;

	private int typeLazer;

	public int xBat;

	public int yBat;

	public int angle;

	public int tWind;

	/// <summary>
	/// Bat speed, scaled so that (va * cos) &gt;&gt; 10 gives the velocity. It starts at 256 and
	/// flyTo raises it by 1024 per update.
	/// </summary>
	private int va;

	public static Image smoke;

	public static Image longSmoke;

	public static Image fireSmoke;

	public static Image redSmoke;

	public static Image lazerSmoke;

	public static Image nukeSmoke;

	public static Image water;

	public static Image blackSmoke;

	public static Image wind;

	public static Image bat;

	public static Image longga;

	public static Image lacay;

	public static Image chuotbay;

	public static Image gatruilong;

	public static Image lacay2;

	public static Image rock1;

	public static Image rock2;

	public static Image star;

	public static FrameImage frRock1;

	public static FrameImage frRock2;

	public static FrameImage frSmoke;

	public static FrameImage frLongSmoke;

	public static FrameImage frFireSmoke;

	public static FrameImage frRedSmoke;

	public static FrameImage fzLazerSmoke;

	public static FrameImage frNukeSmoke;

	public static FrameImage frWater;

	public static FrameImage frBlackSmoke;

	public static FrameImage frWind;

	public static FrameImage frLongga;

	public static FrameImage frLacay;

	public static FrameImage frChuotbay;

	public static FrameImage frGatruilong;

	public static FrameImage frLacay2;

	/// <summary>
	/// isStop and timeStop are used by type 19: it loops for 10 updates, then isStop switches it to
	/// the play-out phase.
	/// </summary>
	public bool isStop;

	public int timeStop;

	private bool activeLazer;

	/// <summary>
	/// Beam width in one-pixel lines; paint draws this many lines and then shrinks it by one.
	/// </summary>
	private int wLazer;

	/// <summary>
	/// Laser from (xF, yF) to (xT, yT). typeLazer 0 gives a 25-line beam and 1 gives a 15-line
	/// beam, so the beam lasts that many paint calls.
	/// </summary>
	public Smoke(float xF, float yF, float xT, float yT, int typeLazer)
	{
		xLazer = (int)xF;
		yLazer = (int)yF;
		x = xT;
		y = yT;
		this.typeLazer = typeLazer;
		delay = 0;
		type = 16;
		activeLazer = true;
		if (typeLazer == 0)
		{
			wLazer = 25;
		}
		if (typeLazer == 1)
		{
			wLazer = 15;
		}
	}

	/// <summary>
	/// Bat that starts at (xF, yF) and flies toward (xT, yT). The heading of 90 and speed of 256
	/// are the starting values that flyTo adjusts.
	/// </summary>
	public Smoke(int xF, int yF, int xT, int yT)
	{
		x = xF;
		y = yF;
		xBat = xT;
		yBat = yT;
		angle = 90;
		va = 256;
		type = 17;
		load(type);
		frmImg = new FrameImage(bat, 19, 19);
	}

	/// <summary>
	/// Point effect: load(Type) makes sure the raw image exists, then the matching static
	/// FrameImage is built once and reused. endY is computed for every type but only puff types
	/// read it.
	/// </summary>
	public Smoke(float x, float y, sbyte Type)
	{
		load(Type);
		this.x = x;
		this.y = y;
		endY = (int)y - CRes.random(60, 80);
		delay = 0;
		type = Type;
		switch (Type)
		{
		case 0:
			if (frSmoke == null)
			{
				frSmoke = new FrameImage(smoke, 14, 15);
			}
			frmImg = frSmoke;
			break;
		case 19:
			// Starts at a random frame from CRes.random(0, 4) instead of frame 0.
			curFrame = CRes.random(0, 4);
			if (frLongSmoke == null)
			{
				frLongSmoke = new FrameImage(longSmoke, 14, 15);
			}
			frmImg = frLongSmoke;
			break;
		case 21:
			curFrame = CRes.random(1, 2);
			if (frFireSmoke == null)
			{
				frFireSmoke = new FrameImage(fireSmoke, 14, 15);
			}
			frmImg = frFireSmoke;
			break;
		case 7:
			if (frRedSmoke == null)
			{
				frRedSmoke = new FrameImage(redSmoke, 10, 10);
			}
			frmImg = frRedSmoke;
			break;
		case 13:
			if (fzLazerSmoke == null)
			{
				fzLazerSmoke = new FrameImage(lazerSmoke, 10, 10);
			}
			frmImg = fzLazerSmoke;
			break;
		case 15:
			if (frNukeSmoke == null)
			{
				frNukeSmoke = new FrameImage(nukeSmoke, 27, 27);
			}
			frmImg = frNukeSmoke;
			break;
		case 11:
			if (frWater == null)
			{
				frWater = new FrameImage(water, 3, 3);
			}
			frmImg = frWater;
			break;
		case 1:
			if (frBlackSmoke == null)
			{
				frBlackSmoke = new FrameImage(blackSmoke, 12, 13);
			}
			frmImg = frBlackSmoke;
			break;
		case 16:
			// A laser picked by type code runs from a random x across the visible camera width, at
			// the camera's top edge, down to (x, y).
			xLazer = CRes.random(Camera.x, Camera.x + CCanvas.w);
			yLazer = Camera.y;
			activeLazer = true;
			break;
		// Puff cluster size starts at 10 (6 for type 5), minus 6 on low graphics or minus 4
		// otherwise, with a floor of 3. For example, type 4 at normal graphics gives 6, so
		// puffCount = CRes.random(3, 6). Type 5 at low graphics gives 0, which is raised to 3.
		case 4:
		case 5:
		case 18:
		{
			byte count = 10;
			if (Type == 5)
			{
				count = 6;
			}
			count = (BackgroundNew.lowGraphic ? ((byte)(count - 6)) : ((byte)(count - 4)));
			if (count < 3)
			{
				count = 3;
			}
			puffCount = CRes.random(count / 2, count);
			vx = GameScr.windx / 12;
			// A negative vy makes the puffs rise, and update removes the cluster once they pass
			// endY.
			vy = CRes.random(-3, -1);
			smokeHeight = 25;
			smokeX = new int[puffCount];
			smokeY = new int[puffCount];
			smokeRadius = new int[puffCount];
			// Type 5 packs its puffs within ±4 px (±2 vertically) with a radius of at most 8. The
			// others spread ±20 px horizontally and ±10 px vertically with a radius of at most 16.
			int spread = 20;
			int maxRadius = 16;
			if (Type == 5)
			{
				spread = 4;
				maxRadius = 8;
			}
			for (int i = 0; i < puffCount; i++)
			{
				smokeX[i] = CRes.random((int)x - spread, (int)x + spread);
				smokeY[i] = CRes.random((int)y - spread / 2, (int)y + spread / 2);
				smokeRadius[i] = CRes.random(6, maxRadius);
			}
			break;
		}
		// These types need no setup in this constructor.
		case 2:
		case 3:
		case 6:
		case 8:
		case 9:
		case 10:
		case 12:
		case 14:
		case 17:
		case 20:
			break;
		case 22:
			if (frWind == null)
			{
				frWind = new FrameImage(wind, 32, 32);
			}
			frmImg = frWind;
			break;
		}
	}

	/// <summary>
	/// Debris with a starting velocity. Type 3 draws a random frame strip and type 2 a random still
	/// image from the rock pools; the other listed types use their cached strip.
	/// </summary>
	public Smoke(int x, int y, int vx, int vy, sbyte Type)
	{
		this.x = x;
		this.y = y;
		this.vx = vx;
		this.vy = vy;
		type = Type;
		load(type);
		if (Type == 3)
		{
			frmImg = getRandomImageF();
		}
		else if (Type == 2)
		{
			rockImgColor = getRandomImage();
		}
		else if (Type == 8)
		{
			if (frLongga == null)
			{
				frLongga = new FrameImage(longga, 16, 10);
			}
			frmImg = frLongga;
		}
		else if (Type == 12)
		{
			if (frLacay == null)
			{
				frLacay = new FrameImage(lacay, 8, 5);
			}
			frmImg = frLacay;
		}
		else if (Type == 9)
		{
			if (frChuotbay == null)
			{
				frChuotbay = new FrameImage(chuotbay, 22, 18);
			}
			frmImg = frChuotbay;
		}
		else if (Type == 10)
		{
			if (frGatruilong == null)
			{
				frGatruilong = new FrameImage(gatruilong, 19, 17);
			}
			frmImg = frGatruilong;
		}
		else if (Type == 14)
		{
			if (frLacay2 == null)
			{
				frLacay2 = new FrameImage(lacay2, 16, 10);
			}
			frmImg = frLacay2;
		}
		isSmallSmoke = false;
	}

	/// <summary>
	/// Loads the rock and star images eagerly. unload() does not clear these.
	/// </summary>
	public static void loadImage()
	{
		rock1 = CCanvas.loadImage("/eff/rock1.png");
		rock2 = CCanvas.loadImage("/eff/rock2.png");
		star = CCanvas.loadImage("/eff/star.png");
		frRock1 = new FrameImage(rock1, 7, 6);
		frRock2 = new FrameImage(rock2, 7, 7);
	}

	/// <summary>
	/// Linear scan of vImageID by id; returns false when the pool is empty.
	/// </summary>
	public static bool isExistImgRock(int id)
	{
		for (int i = 0; i < vImageID.size(); i++)
		{
			if (((ImageRock)vImageID.elementAt(i)).id == id)
			{
				return true;
			}
		}
		return false;
	}

	public static bool isExistImgRockF(int id)
	{
		for (int i = 0; i < vImageIDF.size(); i++)
		{
			if (((ImageRock)vImageIDF.elementAt(i)).id == id)
			{
				return true;
			}
		}
		return false;
	}

	public bool isRock()
	{
		if (type == 2 || type == 3)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clears both the raw images and the frame strips, so the next constructor call rebuilds them
	/// from a fresh load. The rock images, rock strips and star are left in place.
	/// </summary>
	public static void unload()
	{
		smoke = null;
		longSmoke = null;
		fireSmoke = null;
		redSmoke = null;
		lazerSmoke = null;
		nukeSmoke = null;
		water = null;
		blackSmoke = null;
		wind = null;
		bat = null;
		longga = null;
		lacay = null;
		chuotbay = null;
		gatruilong = null;
		lacay2 = null;
		frSmoke = null;
		frLongSmoke = null;
		frFireSmoke = null;
		frRedSmoke = null;
		fzLazerSmoke = null;
		frNukeSmoke = null;
		frWater = null;
		frBlackSmoke = null;
		frWind = null;
		frLongga = null;
		frLacay = null;
		frChuotbay = null;
		frGatruilong = null;
		frLacay2 = null;
	}

	/// <summary>
	/// Loads the image for a type only if it is not already loaded. Types with no case here load
	/// nothing.
	/// </summary>
	public static void load(sbyte type)
	{
		switch (type)
		{
		case 0:
			if (smoke == null)
			{
				smoke = CCanvas.loadImage("/eff/smoke.png");
			}
			break;
		case 19:
			if (longSmoke == null)
			{
				longSmoke = CCanvas.loadImage("/eff/smoke2.png");
			}
			break;
		case 21:
			if (fireSmoke == null)
			{
				fireSmoke = CCanvas.loadImage("/eff/smokeFire.png");
			}
			break;
		case 7:
			if (redSmoke == null)
			{
				redSmoke = CCanvas.loadImage("/eff/blueSmoke.png");
			}
			break;
		case 13:
			if (lazerSmoke == null)
			{
				lazerSmoke = CCanvas.loadImage("/eff/blueSmoke2.png");
			}
			break;
		case 15:
			if (nukeSmoke == null)
			{
				nukeSmoke = CCanvas.loadImage("/eff/khoi.png");
			}
			break;
		case 11:
			if (water == null)
			{
				water = CCanvas.loadImage("/eff/water.png");
			}
			break;
		case 1:
			if (blackSmoke == null)
			{
				blackSmoke = CCanvas.loadImage("/eff/blacksmoke.png");
			}
			break;
		case 22:
			if (wind == null)
			{
				wind = CCanvas.loadImage("/eff/locxoay2.png");
			}
			break;
		case 17:
			if (bat == null)
			{
				bat = CCanvas.loadImage("/eff/bat.png");
			}
			break;
		case 8:
			if (longga == null)
			{
				longga = CCanvas.loadImage("/eff/longga.png");
			}
			break;
		case 12:
			if (lacay == null)
			{
				lacay = CCanvas.loadImage("/eff/lacay.png");
			}
			break;
		case 9:
			if (chuotbay == null)
			{
				chuotbay = CCanvas.loadImage("/eff/chuotbay.png");
			}
			break;
		case 10:
			if (gatruilong == null)
			{
				gatruilong = CCanvas.loadImage("/eff/gatruilong.png");
			}
			break;
		case 14:
			if (lacay2 == null)
			{
				lacay2 = CCanvas.loadImage("/eff/lacay2.png");
			}
			break;
		}
	}

	/// <summary>
	/// Returns rock1 when the pool is empty. Otherwise it returns the img of the entry at
	/// CRes.random(0, size), or null if that entry is null.
	/// </summary>
	public Image getRandomImage()
	{
		if (vImageID.size() == 0)
		{
			return rock1;
		}
		int index = CRes.random(0, vImageID.size());
		CRes.outz("random= " + index + " vSize= " + vImageID.size());
		if ((ImageRock)vImageID.elementAt(index) != null)
		{
			return ((ImageRock)vImageID.elementAt(index)).img;
		}
		return null;
	}

	public FrameImage getRandomImageF()
	{
		if (vImageIDF.size() == 0)
		{
			return frRock2;
		}
		int index = CRes.random(0, vImageIDF.size());
		if ((ImageRock)vImageIDF.elementAt(index) != null)
		{
			return ((ImageRock)vImageIDF.elementAt(index)).frImg;
		}
		return null;
	}

	/// <summary>
	/// Emits one smoke every third call: the counter goes 1, 2, 3, and at 3 it emits and resets to
	/// 0.
	/// </summary>
	public void createSmoke(sbyte TYPE)
	{
		smallSmokeDelay++;
		if (smallSmokeDelay > 2)
		{
			GameScr.sm.addSmoke(x, y, TYPE);
			smallSmokeDelay = 0;
		}
	}

	public void checkWaterCollide()
	{
	}

	/// <summary>
	/// Returns the dominant direction from (x, y) to (xTo, yTo): 0 left, 1 right, 2 up (smaller y),
	/// 3 down. The quadrant tests overlap on their edges and the last match wins. For example,
	/// (0,0)→(5,−3) gives right, while a tie where dx equals dy picks the vertical direction, and
	/// the same point gives down.
	/// </summary>
	public static int checkWay(int x, int y, int xTo, int yTo)
	{
		int left = 0;
		int right = 1;
		int up = 2;
		int down = 3;
		int way = -1;
		if (xTo >= x && yTo <= y)
		{
			int dx = xTo - x;
			int dy = y - yTo;
			way = ((dx > dy) ? right : up);
		}
		if (xTo >= x && yTo >= y)
		{
			int dx = xTo - x;
			int dy = yTo - y;
			way = ((dx > dy) ? right : down);
		}
		if (xTo <= x && yTo <= y)
		{
			int dx = x - xTo;
			int dy = y - yTo;
			way = ((dx > dy) ? left : up);
		}
		if (xTo <= x && yTo >= y)
		{
			int dx = x - xTo;
			int dy = yTo - y;
			way = ((dx > dy) ? left : down);
		}
		return way;
	}

	/// <summary>
	/// The bat is removed once it is within 16 px of the target on both axes.
	/// </summary>
	public void flyTo()
	{
		float dx = xBat - x;
		float dy = yBat - y;
		if (Math.abs((int)dx) < 16 && Math.abs((int)dy) < 16)
		{
			GameScr.sm.removeSmoke(this);
			return;
		}
		int targetAngle = CRes.angle((int)dx, (int)dy);
		// The bat turns only if the target angle is within 90 of its heading, or if it is more
		// than 64 px away (4096 = 64²). It turns at most 15 degrees per update and snaps to the
		// target angle when the gap is under 15.
		if (Math.abs(targetAngle - angle) < 90 || dx * dx + dy * dy > 4096f)
		{
			if (Math.abs(targetAngle - angle) < 15)
			{
				angle = targetAngle;
			}
			else if ((targetAngle - angle >= 0 && targetAngle - angle < 180) || targetAngle - angle < -180)
			{
				angle = CRes.fixangle(angle + 15);
			}
			else
			{
				angle = CRes.fixangle(angle - 15);
			}
		}
		// Speed grows 256, 1280, … 7424, 8448 and then stops, because 8448 is no longer below
		// 8192.
		if (va < 8192)
		{
			va += 1024;
		}
		vx = (float)((va * CRes.cos(angle)) >> 10);
		vy = (float)((va * CRes.sin(angle)) >> 10);
		// Each axis moves by the sum of the remaining offset to the target and the velocity,
		// shifted right by 10.
		dx += vx;
		int stepX = (int)dx >> 10;
		x += stepX;
		dx = (int)dx & 0x3FF;
		dy += vy;
		int stepY = (int)dy >> 10;
		y += stepY;
		dy = (int)dy & 0x3FF;
	}

	public void update()
	{
		switch (type)
		{
		// These one-shot animations are removed at frame 3. updateFrame advances one frame every
		// second call, so this takes about 6 updates.
		case 0:
		case 7:
		case 11:
		case 13:
			if (curFrame == 3)
			{
				GameScr.sm.removeSmoke(this);
			}
			else
			{
				updateFrame();
			}
			break;
		case 19:
			// First phase: frames loop back to 0 after passing 4 for 10 updates. Second phase:
			// frames play on to 7, then the effect is removed. Frames step every 4th game tick at
			// high frame rate and every 2nd otherwise.
			if (!isStop)
			{
				timeStop++;
				if (timeStop == 10)
				{
					timeStop = 0;
					isStop = true;
				}
				if (curFrame > 4)
				{
					curFrame = 0;
				}
				if (CCanvas.gameTick % (CScreen.isUseHighFrameRate() ? 4 : 2) == 0)
				{
					curFrame++;
				}
			}
			else if (CCanvas.gameTick % (CScreen.isUseHighFrameRate() ? 4 : 2) == 0)
			{
				if (curFrame == 7)
				{
					GameScr.sm.removeSmoke(this);
				}
				else
				{
					curFrame++;
				}
			}
			break;
		case 21:
			// Advances one frame per update, starting from frame 1 or 2, and is removed on
			// reaching frame 7.
			if (curFrame == 7)
			{
				GameScr.sm.removeSmoke(this);
			}
			else
			{
				curFrame++;
			}
			break;
		case 15:
			if (curFrame == 3)
			{
				GameScr.sm.removeSmoke(this);
			}
			else
			{
				updateFrame();
			}
			break;
		case 1:
			if (curFrame == 3)
			{
				GameScr.sm.removeSmoke(this);
			}
			else
			{
				updateFrame();
			}
			break;
		case 2:
		case 3:
			if (!isLand)
			{
				// Type 3 debris loops frames 0 to 3 while in flight.
				if (type == 3)
				{
					updateFrame();
					if (curFrame > 3)
					{
						curFrame = 0;
					}
				}
				if (y > (float)MM.mapHeight)
				{
					GameScr.sm.removeSmoke(this);
					break;
				}
				// At high frame rate, both the movement and the random gravity of 1 to 3 are
				// halved, so the trajectory matches across frame rates.
				x += vx * (CScreen.isUseHighFrameRate() ? 0.5f : 1f);
				y += vy * (CScreen.isUseHighFrameRate() ? 0.5f : 1f);
				vy += (CScreen.isUseHighFrameRate() ? 0.5f : 1f) * (float)CRes.random(1, 3);
				checkWaterCollide();
				if (isSmallSmoke)
				{
					createSmoke(1);
				}
				// Landing needs solid ground at the current point and a downward speed above 1, so
				// debris that grazes the ground while rising keeps flying.
				if (GameScr.mm.isLand((int)x, (int)y) && vy > 1f)
				{
					isLand = true;
				}
			}
			else
			{
				// Landed debris stays for 100 updates, or is removed sooner once more than 50
				// effects are alive.
				delay++;
				if (delay == 100 || GameScr.sm.smokes.size() > 50)
				{
					GameScr.sm.removeSmoke(this);
				}
			}
			break;
		case 20:
			if (y > (float)MM.mapHeight)
			{
				GameScr.sm.removeSmoke(this);
				break;
			}
			// The star falls with gravity 1 per update and is removed below the map.
			x += vx;
			y += vy;
			vy += 1f;
			break;
		case 4:
		case 5:
		case 18:
			// Every puff moves by the same truncated velocity. The whole cluster is removed as
			// soon as any puff rises above endY; with vy from −3 to −1, this takes about 20 to 80
			// updates.
			for (int i = 0; i < puffCount; i++)
			{
				smokeX[i] += (int)vx;
				smokeY[i] += (int)vy;
				if (smokeY[i] < endY)
				{
					GameScr.sm.removeSmoke(this);
					return;
				}
			}
			smokeHeight += 5;
			if (smokeHeight > 255)
			{
				smokeHeight = 255;
			}
			break;
		case 6:
		case 8:
		case 12:
		case 14:
			// These types are frozen entirely while CScreen.highFrameRate() is true.
			if (CScreen.highFrameRate())
			{
				break;
			}
			updateFrame();
			// While falling, horizontal drift follows the wind (windx / 20) and frames loop 0 to
			// 3. While rising, the frame is held at 0.
			if (vy > 0f)
			{
				vx = GameScr.windx / 20;
				if (curFrame > 3)
				{
					curFrame = 0;
				}
			}
			else
			{
				curFrame = 0;
			}
			if (y > (float)MM.mapHeight)
			{
				GameScr.sm.removeSmoke(this);
				break;
			}
			x += vx;
			y += vy;
			// Downward acceleration stops once vy reaches 2, which caps the fall speed below 3.
			if (vy < 2f)
			{
				vy += 1f;
			}
			break;
		case 9:
		// Plain fall with gravity 1, frozen at high frame rate and removed below the map.
		case 10:
			if (CScreen.highFrameRate())
			{
				break;
			}
			if (y > (float)MM.mapHeight)
			{
				GameScr.sm.removeSmoke(this);
				break;
			}
			x += vx;
			y += vy;
			vy += 1f;
			checkWaterCollide();
			break;
		case 17:
			// delay cycles 0 to 9; the bat shows frame 0 for the first 5 updates and frame 1 for
			// the next 5.
			delay++;
			if (delay == 10)
			{
				delay = 0;
			}
			if (delay < 5)
			{
				curFrame = 0;
			}
			else
			{
				curFrame = 1;
			}
			flyTo();
			break;
		case 22:
			// Frame 3 is reset to 0 before advancing. The effect lives 50 updates.
			if (curFrame == 3)
			{
				curFrame = 0;
			}
			tWind++;
			if (tWind == 50)
			{
				tWind = 0;
				GameScr.sm.removeSmoke(this);
			}
			updateFrame();
			break;
		case 16:
			// A laser's lifetime is handled in paintEffect, not here.
			break;
		}
	}

	/// <summary>
	/// Advances one frame every second call and never advances at high frame rate.
	/// </summary>
	private void updateFrame()
	{
		if (!CScreen.highFrameRate())
		{
			delay++;
			if (delay > 1)
			{
				curFrame++;
				delay = 0;
			}
		}
	}

	public void paintEffect(mGraphics g)
	{
		switch (type)
		{
		// These point animations draw the current frame centred on (x, y). Puff types 4, 5 and 18
		// draw nothing in this method.
		case 0:
		case 1:
		case 7:
		case 13:
		case 15:
		case 19:
		case 21:
			frmImg.drawFrame(curFrame, x, y, 0, mGraphics.HCENTER | mGraphics.VCENTER, g);
			break;
		case 2:
			g.drawImage(rockImgColor, x, y, mGraphics.HCENTER | mGraphics.VCENTER);
			break;
		case 3:
			frmImg.drawFrame(curFrame, x, y, 0, mGraphics.HCENTER | mGraphics.VCENTER, g);
			break;
		case 6:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 14:
			frmImg.drawFrame(curFrame, x, y, 0, mGraphics.HCENTER | mGraphics.VCENTER, g);
			break;
		case 16:
			if (!activeLazer)
			{
				break;
			}
			for (int i = 0; i < wLazer; i++)
			{
				if (i < wLazer / 2 + wLazer / 4 && i > wLazer / 2 - wLazer / 4)
				{
					g.setColor(16777215);
				}
				else
				{
					if (typeLazer == 1)
					{
						g.setColor(718162);
					}
					if (typeLazer == 0)
					{
						g.setColor(16729670);
					}
				}
				// Line i has the same offset at both ends, so the lines run parallel and together
				// form a band wLazer pixels wide.
				g.drawLineWp(xLazer - wLazer / 2 + i, yLazer, (int)x - wLazer / 2 + i, (int)y);
			}
			// The beam narrows by one line per paint and is removed when its width reaches 0.
			wLazer--;
			if (wLazer == 0)
			{
				activeLazer = false;
				GameScr.sm.removeSmoke(this);
			}
			break;
		case 17:
			frmImg.drawFrame(curFrame, x, y, 0, mGraphics.HCENTER | mGraphics.VCENTER, g);
			break;
		case 20:
			g.drawImage(star, x, y, mGraphics.HCENTER | mGraphics.VCENTER);
			break;
		case 22:
			frmImg.drawFrame(curFrame, x, y, 0, 33, g);
			break;
		case 4:
		case 5:
		case 18:
			break;
		}
	}

	public void paint(mGraphics g)
	{
		paintEffect(g);
	}
}
