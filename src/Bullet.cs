/*
 * Models one projectile moving along a precomputed path of points held in xPaint/yPaint.
 * Construction runs init, which calls initBulletType, which calls load. These pick a sound, lazily
 * load the shared static images for the type, and set per-type flags such as rotate, changeFrame,
 * smoke and lazerBullet. The game then calls update once per tick to move paintCount one step
 * along the path and emit smoke, rocks, holes or other side effects, and calls paint to draw the
 * sprite those flags select. At the path's last point, explode runs the type-specific hit test and
 * effects, then hands the bullet to GameScr.bm.removeBullet. Leaving the map skips explode and
 * removes the bullet directly. The static images are shared by all bullets and are cleared
 * together by unload.
 */
using System;
public class Bullet
{
	/// <summary>
	/// Numeric type codes stored in the type field. The switches in load, initBulletType, update
	/// and explode compare against the literal numbers rather than these names, so editing a value
	/// here does not change behaviour anywhere else in this class.
	/// </summary>
	public const sbyte BULL_CANNON = 0;

	public const sbyte BULL_AK = 1;

	public const sbyte BULL_PROTON = 2;

	public const sbyte BULL_BOMBAY = 3;

	public const sbyte BULL_BOMB_FLAG = 4;

	public const sbyte BULL_TELEPORT = 5;

	public const sbyte BULL_RANG_CUA = 6;

	public const sbyte BULL_GENERADE = 7;

	public const sbyte BULL_WEB = 8;

	public const sbyte BULL_CHUOI = 9;

	public const sbyte BULL_ROCKET = 10;

	public const sbyte BULL_MORTAR = 11;

	public const sbyte BULL_TORNADO = 13;

	public const sbyte BULL_TRAI_PHA = 12;

	public const sbyte BULL_LAZER_FLAG = 14;

	public const sbyte BULL_LAZER = 15;

	public const sbyte BULL_TRAI_PHA_FLAG = 16;

	public const sbyte BULL_EXPLORE_FLAG = 17;

	public const sbyte BULL_EXPLORE = 18;

	public const sbyte BULL_CHICKEN = 19;

	public const sbyte BULL_EGG = 20;

	public const sbyte BULL_BOOMERANG = 21;

	public const sbyte BULL_MOUSE = 22;

	public const sbyte BULL_METEOR_FLAG = 23;

	public const sbyte BULL_METEOR = 24;

	public const sbyte BULL_UNDERGROUND = 25;

	public const sbyte BULL_4MISSILE = 26;

	public const sbyte BULL_1MISSILE = 27;

	public const sbyte BULL_MISSILE_RAIN_FLAG = 28;

	public const sbyte BULL_MISSILE_RAIN = 29;

	public const sbyte BULL_HOLE = 30;

	public const sbyte BULL_BOMB_BOSS = 31;

	public const sbyte BULL_BOMB_BOSS_SMALL = 32;

	public const sbyte BULL_BOSS_MISSILE = 33;

	public const sbyte BULL_MINI_BOMB = 34;

	public const sbyte BULL_ROBOT_ATTACK = 35;

	public const sbyte BULL_TELEPORT_2 = 36;

	public const sbyte BULL_NUKE = 37;

	public const sbyte BULL_4LAZER = 38;

	public const sbyte BULL_1LAZER = 39;

	public const sbyte BULL_LAZER2 = 40;

	public const sbyte BULL_SPEACIAL = 41;

	public const sbyte BULL_UFO_LAZER = 42;

	public const sbyte BULL_10_BOMB = 43;

	public const sbyte BULL_BALLOON_GUN = 44;

	public const sbyte BULL_BALLOON_LAZER = 45;

	public const sbyte BULL_AXIT = 47;

	public const sbyte BULL_PINGPONG = 48;

	public const sbyte BULL_SUICIDE = 50;

	public const sbyte BULL_SMOKE = 51;

	public const sbyte BULL_BIG_HOLE = 52;

	public const sbyte BULL_UFO = 53;

	public const sbyte BULL_FREEZE = 54;

	public const sbyte BULL_POISION = 55;

	public const sbyte BULL_WEB3 = 56;

	public const sbyte BULL_TIME_BOMB = 57;

	public const sbyte BULL_WAY = 58;

	public const sbyte BULL_WATER = 59;

	public const sbyte BULL_TURTLE = 60;

	public const sbyte BULL_TURTLE_STONE = 61;

	/// <summary>
	/// Declared after the other codes but sits between 48 and 50. Code 46 has no name here, yet
	/// load and initBulletType still list it as a case.
	/// </summary>
	public const sbyte BULL_LAZER_GIRL = 49;

	public static sbyte[] BULLset_WIND_AFFECT = null;

	/// <summary>
	/// Holds 21 entries, so the valid indices run from 0 to 20.
	/// </summary>
	public static sbyte[] BULLset_WEIGHT = new sbyte[]
	{
		10,
		5,
		6,
		7,
		8,
		9,
		8,
		7,
		9,
		8,
		9,
		8,
		12,
		5,
		5,
		10,
		10,
		10,
		5,
		3,
		5
	};

	/// <summary>
	/// Id counter for the maps created in explode for types 8, 56 and 61. Each creation
	/// post-increments it, so every map gets a new id, starting at 200. unload does not reset it.
	/// </summary>
	public static int webId = 200;

	/// <summary>
	/// Current position. update overwrites it from xPaint/yPaint at paintCount on every call, so a
	/// change made here only lasts until the next update.
	/// </summary>
	public int x;

	public int y;

	private int xDestination;

	private int yDestination;

	/// <summary>
	/// Set only when update removes a bullet that has left the map. Both values are then passed to
	/// removeBullet.
	/// </summary>
	private int x_Last;

	private int y_Last;

	private int _xStart;

	private int _yStart;

	/// <summary>
	/// The side points computed by lazerBullUpdate, where the two trailing smoke puffs of the laser
	/// types are placed.
	/// </summary>
	private int x_1;

	private int x_2;

	private int y_1;

	private int y_2;

	/// <summary>
	/// Sprite size set at the end of initBulletType. It comes from the FrameImage frame if there is
	/// one, otherwise from the plain image, otherwise it falls back to 2 by 2.
	/// </summary>
	private int _w;

	private int _h;

	private int vx;

	private int vy;

	private int x_hammer;

	private int y_hammer;

	private int g = 8;

	private int g1;

	private int wind1;

	/// <summary>
	/// Tick counter used only by type 15. update removes that bullet when the counter reaches 26,
	/// and paintLazer uses it to pick how many layers the beam has.
	/// </summary>
	private int explDelay;

	/// <summary>
	/// Starts true and only type 15 clears it. A false value makes paint draw the vertical beam and
	/// lets update advance explDelay.
	/// </summary>
	private bool lazerStop = true;

	/// <summary>
	/// Fixed scale for several timings and rock speeds. Examples: mouseUpdate explodes at 3 * 10 =
	/// 30 ticks, holeBulletUpdate at 2 * 10 = 20, and rock speeds add 10 / 3 = 3.
	/// </summary>
	private int force = 10;

	private int n1 = 10;

	private int n2 = 8;

	private int vyLazer;

	private int lazerColor;

	private int subVx;

	private int subVy;

	private int subBmrVx;

	/// <summary>
	/// Horizontal step added to x on each mouseUpdate tick while the mouse can still walk.
	/// </summary>
	private int mouseP;

	private int pw = 1;

	private int ph = 1;

	/// <summary>
	/// The first lazerBullUpdate call moves dis by 4. The value is then reset to 2, so every later
	/// step is 2.
	/// </summary>
	private int dis_ChPosition = 4;

	/// <summary>
	/// Limits the land-following angle in getBullAngle to 40 degrees or 360 - 40 = 320.
	/// </summary>
	private int angleLimit = 40;

	/// <summary>
	/// Transform passed to drawRegion when changeFrame is set. checkTranslate writes 0 or 2, and
	/// update writes 1 for a descending type 37.
	/// </summary>
	private int trans;

	private int xS;

	private int yS;

	private int xD;

	private int yD;

	private bool isActiveMissile;

	private bool isActiveHammer;

	private bool isActiveEgg;

	private bool isActiveRain;

	/// <summary>
	/// Index of the shooter in PM.p. Almost every avenger check and shooter move reads
	/// PM.p[whoShot].
	/// </summary>
	private sbyte whoShot;

	private int color;

	private bool rotate;

	private bool rotateAround;

	private bool translate;

	private Image img;

	private FrameImage frmImg;

	private int curFrame;

	private int smokeDelay;

	private bool smoke;

	private bool longSmoke;

	private bool fireSmoke;

	private bool blackSmoke;

	private bool changeFrame;

	private bool lazerBullet;

	private bool changeFrameLeft;

	private bool isLightBlink;

	private bool isWaterBum;

	private bool lazerShoot;

	private bool tonardo;

	private bool beginTimeCount;

	private bool chickenBull;

	private bool chickenHair;

	private bool isLoki;

	private bool isCaptain;

	/// <summary>
	/// Number of vertical strips the image is cut into. paint divides the image height by this
	/// value whenever changeFrame is set.
	/// </summary>
	private int nFrame;

	/// <summary>
	/// Per-paint growth of the type-49 beam, shared by all bullets. update only enters the
	/// mirror-hold branch when both values are nonzero.
	/// </summary>
	public static int dXLaser;

	public static int dYLaser;

	/// <summary>
	/// Public angle. update turns it into a rotation frame, and explode passes it to activeMeteor
	/// and activeExplore.
	/// </summary>
	public int angle;

	public int wind;

	public sbyte type;

	/// <summary>
	/// Path points. Index 0 is the launch point and the last index is where the bullet explodes.
	/// init may swap these arrays for interpolated copies that are twice as long.
	/// </summary>
	public short[] xPaint;

	public short[] yPaint;

	/// <summary>
	/// Current index into the path. update increments it once per call until it reaches the last
	/// index.
	/// </summary>
	public int paintCount;

	public int shotIndex;

	public int idBullet;

	/// <summary>
	/// Hit points for type 48, in the order they are expected. It is built only by the constructor
	/// that takes hit arrays.
	/// </summary>
	private MyVector postion;

	private static Image imgKhien;

	private static Image imgHammerThor;

	private static Image imgFireLoki;

	private static FrameImage frLoki;

	public bool isSuper;

	private int xLG;

	private int yLG;

	private bool isMirror;

	private int tL;

	private int xLaser1;

	private int yLaser1;

	private int xLaser2;

	private int yLaser2;

	private bool rotateByLand;

	private int angleByLand;

	public static Image chatlong;

	public static Image balloonBull;

	public static Image lazer;

	public static Image bomb;

	public static Image webImg;

	public static Image bomb_flag;

	public static Image grenadeImg;

	public static Image egg;

	public static Image mouse;

	public static Image meteor;

	public static Image daodat;

	public static Image rocket2;

	public static Image rainmissile;

	public static Image khoang;

	public static Image nuke;

	public static Image axit;

	public static Image daodat2;

	public static FrameImage frballoon;

	public static FrameImage frLazer;

	public static FrameImage frNuke;

	public static FrameImage frAxit;

	private int lx;

	private int ly;

	private int px;

	private int py;

	private int nCheck;

	private bool changePositon;

	/// <summary>
	/// Signed offset along the aim angle. It swings back and forth as changePositon flips, and both
	/// lazerBullUpdate and paintLazerGirl use it to place smoke.
	/// </summary>
	private int dis;

	private int count;

	private int dis_delay;

	private int x_3;

	private int y_3;

	private int x_4;

	private int y_4;

	public static Image superShoot;

	public static Image stone;

	public static Image muiten;

	private int sFrame;

	/// <summary>
	/// Counter shared by the per-type helpers mouseUpdate, undergUpdate, missileRainUpdate and
	/// holeBulletUpdate, and by the double-bullet timer in update. Each type advances it through
	/// only one of these.
	/// </summary>
	private int timecount;

	private bool isfall;

	private int dym;

	private int currAngle;

	private int nextX;

	private short nextY;

	private bool beginUdgr;

	private int bx;

	private int missileTime;

	/// <summary>
	/// pingFrame is the index of the next expected hit in postion. pingColor grows by 4 on each hit
	/// and acts as the base frame.
	/// </summary>
	private int pingFrame;

	private int pingColor;

	private int t;

	private int lastAngle;

	public static Image water;

	private int ts;

	private bool isPaintLazer;

	private int tLoki;

	private int khienAngle;

	private bool pingChange;

	private int mainFrame;

	private int pos;

	public static Image imgTurtle;

	public bool notPaint;

	/// <summary>
	/// Rotation in degrees used by rotateImage. It follows the motion direction when rotate is set,
	/// or spins by 18 per tick when rotateAround is set.
	/// </summary>
	private int de;

	private Image tam;

	/// <summary>
	/// All three constructors go through init, which needs X and Y to hold at least one point each.
	/// </summary>
	public Bullet(sbyte type, short[] X, short[] Y, sbyte whoShot)
	{
		this.init(type, X, Y, whoShot);
	}

	/// <summary>
	/// idBullet is set before init runs, so anything init triggers already sees the id.
	/// </summary>
	public Bullet(sbyte type, short[] X, short[] Y, sbyte whoShot, int idBullet)
	{
		this.idBullet = idBullet;
		this.init(type, X, Y, whoShot);
	}

	/// <summary>
	/// init must run first because getCollisionPingPong checks this.type. The hit list is only
	/// filled for type 48.
	/// </summary>
	public Bullet(sbyte type, short[] X, short[] Y, sbyte whoShot, short[] xHit, short[] yHit)
	{
		this.init(type, X, Y, whoShot);
		this.getCollisionPingPong(xHit, yHit);
	}

	/// <summary>
	/// Loads the sprite drawn over a bullet once isSuper is set. unload does not clear it.
	/// </summary>
	public static void loadImage()
	{
		Bullet.superShoot = CCanvas.loadImage("/eff/no.png");
	}

	/// <summary>
	/// Loads the one shared static image a type needs, but only while that field is still null, so
	/// later bullets reuse the same Image. Types in the first group, and any type not listed at
	/// all, load nothing here.
	/// </summary>
	public void load(int type)
	{
		switch (type)
		{
		case 1:
		case 9:
		case 10:
		case 11:
		case 13:
		case 14:
		case 15:
		case 17:
		case 18:
		case 19:
		case 21:
		case 23:
		case 26:
		case 32:
		case 33:
		case 34:
		case 35:
		case 45:
		case 46:
		case 53:
		case 54:
		case 57:
		case 58:
			break;
		case 3:
		case 43:
			if (Bullet.bomb == null)
			{
				Bullet.bomb = CCanvas.loadImage("/item/bomb.png");
			}
			break;
		case 4:
		case 5:
		case 16:
		case 36:
			if (Bullet.bomb_flag == null)
			{
				Bullet.bomb_flag = CCanvas.loadImage("/item/specialbullet.png");
			}
			break;
		case 6:
		case 7:
		case 12:
		case 31:
			if (Bullet.grenadeImg == null)
			{
				Bullet.grenadeImg = CCanvas.loadImage("/item/grenade.png");
			}
			break;
		case 8:
		case 56:
			if (Bullet.webImg == null)
			{
				Bullet.webImg = CCanvas.loadImage("/item/web.png");
			}
			break;
		case 20:
			if (Bullet.egg == null)
			{
				Bullet.egg = CCanvas.loadImage("/item/trungvang.png");
			}
			break;
		case 22:
			if (Bullet.mouse == null)
			{
				Bullet.mouse = CCanvas.loadImage("/item/chuotBull.png");
			}
			break;
		case 24:
			if (Bullet.meteor == null)
			{
				Bullet.meteor = CCanvas.loadImage("/item/thienthach.png");
			}
			break;
		case 25:
			if (Bullet.daodat == null)
			{
				Bullet.daodat = CCanvas.loadImage("/item/daodat.png");
			}
			break;
		case 27:
		case 29:
			if (Bullet.rocket2 == null)
			{
				Bullet.rocket2 = CCanvas.loadImage("/item/rocket2.png");
			}
			break;
		case 28:
			if (Bullet.rainmissile == null)
			{
				Bullet.rainmissile = CCanvas.loadImage("/item/13Missile.png");
			}
			break;
		case 30:
			if (Bullet.khoang == null)
			{
				Bullet.khoang = CCanvas.loadImage("/item/khoang.png");
			}
			break;
		case 37:
			if (Bullet.muiten == null)
			{
				Bullet.muiten = CCanvas.loadImage("/eff/muiten.png");
			}
			break;
		case 44:
			if (Bullet.lazer == null)
			{
				Bullet.lazer = CCanvas.loadImage("/item/laser.png");
			}
			break;
		case 47:
			if (Bullet.axit == null)
			{
				Bullet.axit = CCanvas.loadImage("/item/axit.png");
			}
			break;
		case 48:
			if (Bullet.balloonBull == null)
			{
				Bullet.balloonBull = CCanvas.loadImage("/item/balloonBull.png");
			}
			break;
		case 52:
			if (Bullet.daodat2 == null)
			{
				Bullet.daodat2 = CCanvas.loadImage("/item/daodat2.png");
			}
			break;
		case 55:
			if (Bullet.chatlong == null)
			{
				Bullet.chatlong = CCanvas.loadImage("/item/chatlong.png");
			}
			break;
		case 59:
			if (Bullet.water == null)
			{
				Bullet.water = CCanvas.loadImage("/item/bongbong2.png");
			}
			break;
		case 60:
			if (Bullet.imgTurtle == null)
			{
				Bullet.imgTurtle = CCanvas.loadImage("/item/danrua.png");
			}
			break;
		}
	}

	/// <summary>
	/// Nulls the shared images so that load and initBulletType create them again the next time they
	/// are needed. The FrameImage fields are cleared along with their images because initBulletType
	/// only wraps a new frame when the frame field is null. A kept frame would go on wrapping the
	/// old image. superShoot, water, imgTurtle and imgHammerThor are not touched.
	/// </summary>
	public static void unload()
	{
		Bullet.chatlong = null;
		Bullet.balloonBull = null;
		Bullet.lazer = null;
		Bullet.bomb = null;
		Bullet.webImg = null;
		Bullet.bomb_flag = null;
		Bullet.grenadeImg = null;
		Bullet.egg = null;
		Bullet.mouse = null;
		Bullet.meteor = null;
		Bullet.daodat = null;
		Bullet.rocket2 = null;
		Bullet.rainmissile = null;
		Bullet.khoang = null;
		Bullet.nuke = null;
		Bullet.axit = null;
		Bullet.daodat2 = null;
		Bullet.stone = null;
		Bullet.frballoon = null;
		Bullet.frLazer = null;
		Bullet.frNuke = null;
		Bullet.frAxit = null;
		Bullet.muiten = null;
		Bullet.imgKhien = null;
		Bullet.imgFireLoki = null;
		Bullet.frLoki = null;
	}

	/// <summary>
	/// The order of steps matters here. The type and the path are stored before initBulletType
	/// reads them, and x and y are set before getPlayerEffect, which may call explode at once.
	/// getPlayerEffect reads xPaint[0] before the path is doubled. The avenger checks at the end
	/// read the final path, after doubling.
	/// </summary>
	public void init(sbyte type, short[] X, short[] Y, sbyte whoShot)
	{
		CRes.outz(">>>>>>>>>>>>>>>>>type " + type);
		switch (type)
		{
		case 1:
			Music.play(Music.AK, 10f);
			break;
		case 49:
			Music.play(Music.LASER, 10f);
			break;
		case 17:
		case 18:
			Music.play(Music.HAMMER, 10f);
			break;
		case 2:
			Music.play(Music.SHOTGUN, 10f);
			break;
		case 19:
		case 20:
			Music.play(Music.CHICKEN, 10f);
			break;
		case 5:
			Music.play(Music.TELEPORT, 10f);
			break;
		case 21:
			Music.play(Music.BOOMERANG, 10f);
			break;
		default:
			Music.play(Music.PISTOL, 10f);
			break;
		}
		// Position starts at the first path point. An empty X or Y array would throw at this
		// indexing.
		this.type = type;
		this.whoShot = whoShot;
		this.xPaint = X;
		this.yPaint = Y;
		this.x = (int)this.xPaint[0];
		this.y = (int)this.yPaint[0];
		this.initBulletType((int)type);
		// For type 49, the mirror point is the first path point with the smallest y. It is
		// published through CPlayer.xM/yM and CPlayer.isMirror.
		if (type == 49)
		{
			int[] xYMirror = this.getXYMirror(X, Y);
			this.xLG = xYMirror[0];
			this.yLG = xYMirror[1];
			CPlayer.xM = this.xLG;
			CPlayer.yM = this.yLG;
			CPlayer.isMirror = true;
		}
		// Reset here so the shot starts with no shake. explode sets it back to 2.
		Camera.shaking = 0;
		this.getPlayerEffect();
		// Doubles the path length, placing midpoints between neighbours. Example: x = [0,10,20]
		// becomes [0,5,10,15,20,20]. Index 0 and the last index copy the ends, odd indices average
		// the two neighbours, and even indices copy the original point. The end point therefore
		// appears twice.
		if (CScreen.isUseHighFrameRate())
		{
			short[] xDoubled = new short[this.xPaint.Length * 2];
			short[] yDoubled = new short[this.yPaint.Length * 2];
			for (int i = 0; i < xDoubled.Length; i++)
			{
				if (i == 0)
				{
					xDoubled[i] = this.xPaint[0];
					yDoubled[i] = this.yPaint[0];
				}
				else if (i == xDoubled.Length - 1)
				{
					xDoubled[i] = this.xPaint[this.xPaint.Length - 1];
					yDoubled[i] = this.yPaint[this.yPaint.Length - 1];
				}
				else if (i % 2 != 0)
				{
					xDoubled[i] = (short)(((int)this.xPaint[(i + 1) / 2] + (int)this.xPaint[(i + 1) / 2 - 1]) / 2);
					yDoubled[i] = (short)(((int)this.yPaint[(i + 1) / 2] + (int)this.yPaint[(i + 1) / 2 - 1]) / 2);
				}
				else
				{
					xDoubled[i] = this.xPaint[i / 2];
					yDoubled[i] = this.yPaint[i / 2];
				}
			}
			// Copied into fresh arrays. After this, xPaint and yPaint no longer refer to the
			// caller's X and Y arrays.
			this.xPaint = new short[xDoubled.Length];
			this.yPaint = new short[yDoubled.Length];
			for (int j = 0; j < xDoubled.Length; j++)
			{
				this.xPaint[j] = xDoubled[j];
				this.yPaint[j] = yDoubled[j];
			}
		}
		// A Loki shooter that is not a copy gets the 32x32 fire animation that paint draws instead
		// of the sprite. A Captain shooter gets the shield image.
		this.isLoki = false;
		this.isCaptain = false;
		if (PM.p[(int)whoShot].isAvenger == 4 && !PM.p[(int)whoShot].isLokiCopy)
		{
			this.isLoki = true;
			if (Bullet.imgFireLoki == null)
			{
				Bullet.imgFireLoki = CCanvas.loadImage("/eff/loki.png");
			}
			if (Bullet.frLoki == null)
			{
				Bullet.frLoki = new FrameImage(Bullet.imgFireLoki, 32, 32);
			}
		}
		if (PM.p[(int)whoShot].isAvenger == 5)
		{
			this.isCaptain = true;
			if (Bullet.imgKhien == null)
			{
				Bullet.imgKhien = CCanvas.loadImage("/item/khien.png");
			}
		}
		// For avenger 8, an extra Explosion runs from 15 px in front of the shooter (the side
		// depends on look) and 12 px above, to the path end. It happens only when no item is used,
		// or when the used item has is2TurnItem set.
		if (PM.p[(int)whoShot].isAvenger == 8)
		{
			if (PM.p[(int)whoShot].isUsedItem)
			{
				if (PM.p[(int)whoShot].is2TurnItem)
				{
					new Explosion(PM.p[(int)whoShot].x + ((PM.p[(int)whoShot].look != 0) ? -15 : 15), PM.p[(int)whoShot].y - 12, (int)this.xPaint[this.xPaint.Length - 1], (int)this.yPaint[this.yPaint.Length - 1], 16);
				}
			}
			else
			{
				new Explosion(PM.p[(int)whoShot].x + ((PM.p[(int)whoShot].look != 0) ? -15 : 15), PM.p[(int)whoShot].y - 12, (int)this.xPaint[this.xPaint.Length - 1], (int)this.yPaint[this.yPaint.Length - 1], 16);
			}
		}
	}

	/// <summary>
	/// Turns the parallel hit arrays into Position entries. For types other than 48 the list stays
	/// empty. Y must be at least as long as X.
	/// </summary>
	public void getCollisionPingPong(short[] X, short[] Y)
	{
		this.postion = new MyVector("postion");
		if (this.type == 48)
		{
			for (int i = 0; i < X.Length; i++)
			{
				this.postion.addElement(new Position((int)X[i], (int)Y[i]));
			}
		}
		CRes.outz("POSTION LENGHT= " + this.postion.size());
	}

	/// <summary>
	/// Returns the first point whose y equals the minimum. For a nonempty Y a match always exists,
	/// so null is only reachable if Y is empty, and in that case min throws first.
	/// </summary>
	public int[] getXYMirror(short[] X, short[] Y)
	{
		short minY = Bullet.min(Y);
		for (int i = 0; i < Y.Length; i++)
		{
			if (Y[i] == minY)
			{
				return new int[]
				{
					(int)X[i],
					(int)Y[i]
				};
			}
		}
		return null;
	}

	/// <summary>
	/// Handles launch effects at the first path point. Types 31, 32 and 35 explode right away at
	/// their start position. Otherwise a critical shot gets an Explosion there (except types 11 and
	/// 18), and a normal shot gets smoke (except types 42 and 47). Type 45 also sets
	/// CCanvas.lockNotify and resets tNotify.
	/// </summary>
	public void getPlayerEffect()
	{
		if (this.type == 31 || this.type == 32 || this.type == 35)
		{
			this.explode();
		}
		this.checkBackBody();
		if (GameScr.bm.critical == 1)
		{
			if (this.type != 11 && this.type != 18)
			{
				new Explosion((int)this.xPaint[0], (int)this.yPaint[0], 0);
			}
		}
		else if (this.type != 42 && this.type != 47)
		{
			GameScr.sm.addSmoke((int)this.xPaint[0], (int)this.yPaint[0], 0);
		}
		if (this.type != 45)
		{
			return;
		}
		CCanvas.lockNotify = true;
		CCanvas.tNotify = 0;
	}

	/// <summary>
	/// Runs from paint, not update, so the type-49 beam advances once per paint call. Phase one
	/// grows the beam from the start point until its tip passes above yLG, then snaps to the mirror
	/// point. Phase two grows from the mirror point with y reflected, and explodes at the path end
	/// once it reaches the end's y. The camera follows the tip in both phases.
	/// </summary>
	public void paintLazerGirl(mGraphics g)
	{
		CRes.outz("dx lazse = " + Bullet.dXLaser + " dy lazer= " + Bullet.dYLaser);
		if (!this.isMirror)
		{
			this.xLaser1 += Bullet.dXLaser;
			this.yLaser1 += Bullet.dYLaser;
			GameScr.cam.setTargetPointMode((int)this.xPaint[0] + this.xLaser1, (int)this.yPaint[0] + this.yLaser1);
			// Example: start y 300, yLG 100, dYLaser -20. After 10 paints the tip is at 100, which
			// is not below yLG. On the 11th it would be 80, so yLaser1 is clamped to -200 and the
			// mirror phase begins.
			if ((int)this.yPaint[0] + this.yLaser1 < this.yLG)
			{
				this.yLaser1 = this.yLG - (int)this.yPaint[0];
				this.xLaser1 = this.xLG - (int)this.xPaint[0];
				this.isMirror = true;
				Music.play(Music.LASER, 10f);
			}
		}
		else
		{
			this.xLaser2 += Bullet.dXLaser;
			this.yLaser2 += Bullet.dYLaser;
			GameScr.cam.setTargetPointMode(this.xLG + this.xLaser2, this.yLG - this.yLaser2);
			if (this.yLG - this.yLaser2 >= (int)this.yPaint[this.yPaint.Length - 1])
			{
				this.x = (int)this.xPaint[this.xPaint.Length - 1];
				this.y = (int)this.yPaint[this.yPaint.Length - 1];
				this.explode();
			}
		}
		// dis moves by 2 each call. The direction flips after every 2 counted calls, so the smoke
		// at x_4/y_4 wobbles along the BM.angle direction. The offset is dis times cos or sin,
		// shifted right by 9.
		if (this.changePositon)
		{
			this.dis += 2;
		}
		else
		{
			this.dis -= 2;
		}
		this.dis_ChPosition = 2;
		this.x_3 = ((!this.isMirror) ? ((int)this.xPaint[0]) : this.xLG) + ((!this.isMirror) ? this.xLaser1 : this.xLaser2) + (CRes.cos(CRes.fixangle(BM.angle)) * this.dis >> 9);
		this.y_3 = ((!this.isMirror) ? ((int)this.yPaint[0]) : this.yLG) + ((!this.isMirror) ? this.yLaser1 : (-this.yLaser2)) + -(CRes.sin(CRes.fixangle(BM.angle)) * this.dis >> 9);
		this.x_4 = ((!this.isMirror) ? ((int)this.xPaint[0]) : this.xLG) + ((!this.isMirror) ? this.xLaser1 : this.xLaser2) - (CRes.cos(CRes.fixangle(BM.angle)) * this.dis >> 9);
		this.y_4 = ((!this.isMirror) ? ((int)this.yPaint[0]) : this.yLG) + ((!this.isMirror) ? this.yLaser1 : (-this.yLaser2)) - (CRes.sin(CRes.fixangle(BM.angle)) * this.dis >> 9);
		GameScr.sm.addSmoke(this.x_4, this.y_4, 7);
		// When CScreen.highFrameRate() is true the counter does not advance, so the flip only
		// happens on calls where it is false.
		if (CScreen.highFrameRate())
		{
			return;
		}
		this.count++;
		if (this.count == 2)
		{
			this.count = 0;
			this.changePositon = !this.changePositon;
		}
	}

	/// <summary>
	/// Returns the smallest value, scanning from index 1. Example: [5,2,9,2] gives 2. An empty
	/// array throws on array[0].
	/// </summary>
	public static short min(short[] array)
	{
		short minValue = array[0];
		for (int i = 1; i < array.Length; i++)
		{
			if (array[i] < minValue)
			{
				minValue = array[i];
			}
		}
		return minValue;
	}

	/// <summary>
	/// Only acts when the current player, not necessarily the shooter, has gun 13. It sets the back
	/// offsets. For type 36 it also sets the leg frame, places xBug at the path end, and hides this
	/// bullet through notPaint.
	/// </summary>
	public void checkBackBody()
	{
		if (PM.getCurPlayer().gun != 13)
		{
			return;
		}
		PM.getCurPlayer().xBugBack = -5;
		PM.getCurPlayer().yBugBack = 5;
		if (this.type == 36)
		{
			PM.getCurPlayer().frameleg_1 = 1;
			PM.getCurPlayer().xBug = (int)this.xPaint[this.xPaint.Length - 1];
			this.notPaint = true;
		}
	}

	/// <summary>
	/// While the current player is jumping, a type-36 bullet drags that player to the bullet's
	/// position.
	/// </summary>
	public void checkFlyPlayer()
	{
		if (this.type == 36 && PM.getCurPlayer().isJump)
		{
			PM.getCurPlayer().x = this.x;
			PM.getCurPlayer().y = this.y;
		}
	}

	/// <summary>
	/// Calls load first, so the static images that the img assignments below read are already
	/// loaded for the types load covers. critical is read once for this bullet. The method ends by
	/// deriving _w/_h and by turning off longSmoke for avenger 8, and for avenger 1 firing type 17.
	/// </summary>
	private void initBulletType(int type)
	{
		CRes.outz("type = " + type);
		int critical = GameScr.bm.critical;
		this.load(type);
		switch (type)
		{
		case 0:
			if (critical == 0)
			{
				this.longSmoke = true;
				this.isLightBlink = true;
			}
			if (critical == 1)
			{
				this.fireSmoke = true;
			}
			if (PM.p[(int)this.whoShot].isAvenger == 3)
			{
				this.rotateAround = true;
				this.longSmoke = false;
			}
			break;
		case 1:
			this.rotate = true;
			if (critical == 0)
			{
				this.smoke = true;
			}
			if (critical == 1)
			{
				this.fireSmoke = true;
			}
			break;
		case 2:
			if (critical == 0)
			{
				this.changeFrame = true;
			}
			if (critical == 1)
			{
				this.changeFrame = true;
			}
			this.nFrame = 2;
			break;
		case 3:
		case 43:
			this.img = Bullet.bomb;
			this.changeFrame = true;
			this.blackSmoke = true;
			this.nFrame = 2;
			break;
		case 4:
			this.img = Bullet.bomb_flag;
			this.smoke = true;
			this.changeFrame = true;
			this.nFrame = 2;
			break;
		case 5:
		case 36:
			this.img = Bullet.bomb_flag;
			this.changeFrame = true;
			if (!PM.getCurPlayer().isJump)
			{
				this.smoke = true;
			}
			this.nFrame = 2;
			break;
		case 6:
			this.img = Bullet.grenadeImg;
			this.rotateAround = true;
			break;
		case 7:
		case 31:
			this.img = Bullet.grenadeImg;
			this.rotateAround = true;
			this.smoke = true;
			break;
		case 8:
		case 56:
			this.img = Bullet.webImg;
			this.smoke = true;
			this.changeFrame = true;
			this.nFrame = 2;
			break;
		case 9:
			this.rotateAround = true;
			this.checkTranslate();
			if (critical == 1)
			{
				this.fireSmoke = true;
			}
			if (PM.p[(int)this.whoShot].isAvenger == 7)
			{
				this.rotate = true;
			}
			break;
		case 10:
			if (critical == 0)
			{
				this.rotate = true;
			}
			if (critical == 1)
			{
				this.rotate = true;
				this.fireSmoke = true;
			}
			break;
		case 11:
			if (critical == 0)
			{
				this.blackSmoke = true;
				this.rotateAround = true;
			}
			if (critical == 1)
			{
				this.rotateAround = true;
				this.fireSmoke = true;
			}
			break;
		case 12:
			this.img = Bullet.grenadeImg;
			this.rotateAround = true;
			break;
		case 13:
			this.tonardo = true;
			break;
		case 14:
		case 40:
			this.lazerBullet = true;
			break;
		case 15:
			this.lazerShoot = true;
			this.lazerStop = false;
			break;
		case 16:
			this.img = Bullet.bomb_flag;
			this.smoke = true;
			this.changeFrame = true;
			this.nFrame = 2;
			break;
		case 17:
		case 18:
			if (critical == 0)
			{
				this.rotateAround = true;
			}
			if (critical == 1)
			{
				this.fireSmoke = true;
				this.rotateAround = true;
			}
			this.translate = true;
			break;
		case 19:
			if (critical == 1)
			{
				this.longSmoke = true;
			}
			this.chickenBull = true;
			this.rotate = true;
			break;
		case 20:
			if (critical == 0)
			{
				this.img = Bullet.egg;
			}
			if (critical == 1)
			{
				this.img = Bullet.egg;
			}
			this.fireSmoke = true;
			this.changeFrame = true;
			this.nFrame = 2;
			break;
		case 21:
			if (critical == 0)
			{
				this.rotateAround = true;
			}
			if (critical == 1)
			{
				this.rotateAround = true;
				this.fireSmoke = true;
			}
			break;
		case 22:
			this.rotateByLand = true;
			this.img = Bullet.mouse;
			this.changeFrame = true;
			this.nFrame = 2;
			this.translate = true;
			break;
		case 23:
			this.changeFrame = true;
			this.rotate = true;
			break;
		case 24:
			this.img = Bullet.meteor;
			this.changeFrame = true;
			this.nFrame = 2;
			break;
		case 25:
			this.img = Bullet.daodat;
			this.changeFrame = true;
			this.nFrame = 3;
			break;
		case 26:
		case 27:
		case 33:
			this.img = Bullet.rocket2;
			this.rotate = true;
			this.smoke = true;
			break;
		case 28:
			this.img = Bullet.rainmissile;
			this.changeFrame = true;
			this.nFrame = 2;
			break;
		case 29:
			this.img = Bullet.rocket2;
			this.rotate = true;
			break;
		case 30:
			this.img = Bullet.khoang;
			this.changeFrame = true;
			this.nFrame = 3;
			break;
		case 34:
			this.tonardo = true;
			break;
		case 37:
			this.img = Bullet.muiten;
			this.changeFrame = true;
			this.nFrame = 2;
			break;
		case 47:
			if (Bullet.frAxit == null)
			{
				Bullet.frAxit = new FrameImage(Bullet.axit, 15, 15);
			}
			this.frmImg = Bullet.frAxit;
			this.rotate = true;
			break;
		case 52:
			this.img = Bullet.daodat2;
			this.changeFrame = true;
			this.nFrame = 2;
			break;
		case 57:
			this.tonardo = true;
			break;
		case 49:
			if (!BackgroundNew.lowGraphic)
			{
				this.longSmoke = true;
			}
			break;
		case 58:
			this.longSmoke = true;
			break;
		case 59:
			this.img = Bullet.water;
			this.changeFrame = true;
			this.nFrame = 2;
			break;
		case 60:
			this.img = Bullet.imgTurtle;
			this.changeFrame = true;
			this.nFrame = 4;
			break;
		case 32:
		case 41:
			this.img = Bullet.stone;
			this.smoke = true;
			this.isLightBlink = true;
			break;
		case 44:
			if (Bullet.frLazer == null)
			{
				Bullet.frLazer = new FrameImage(Bullet.lazer, 19, 19);
			}
			this.frmImg = Bullet.frLazer;
			this.rotate = true;
			break;
		case 45:
		case 46:
			break;
		case 48:
			if (Bullet.frballoon == null)
			{
				Bullet.frballoon = new FrameImage(Bullet.balloonBull, 14, 14);
			}
			this.frmImg = Bullet.frballoon;
			break;
		case 51:
		case 53:
			this.longSmoke = true;
			break;
		case 54:
			this.rotate = true;
			break;
		case 55:
			this.img = Bullet.chatlong;
			this.changeFrame = true;
			this.nFrame = 4;
			break;
		}
		// Size priority is frame first, then image, then 2 by 2. So a frame type such as 44 uses
		// its 19x19 frame size, not the whole image strip.
		if (this.frmImg != null)
		{
			this._w = this.frmImg.frameWidth;
			this._h = this.frmImg.frameHeight;
		}
		else if (this.img != null)
		{
			this._w = this.img.getWidth();
			this._h = this.img.getHeight();
		}
		else
		{
			this._w = 2;
			this._h = 2;
		}
		if (PM.p[(int)this.whoShot].isAvenger == 8 || (PM.p[(int)this.whoShot].isAvenger == 1 && type == 17))
		{
			this.longSmoke = false;
		}
	}

	/// <summary>
	/// Reads every pixel of img and returns the one at index 5, which is row 0, column 5 when the
	/// width is above 5. Any exception, including an image too small for index 5, returns the fixed
	/// fallback value.
	/// </summary>
	public int getColor(Image img)
	{
		try
		{
			int width = img.getWidth();
			int height = img.getHeight();
			int[] pixels = new int[width * height];
			img.getRGB(ref pixels, 0, width, 0, 0, width, height);
			return pixels[5];
		}
		catch (Exception)
		{
			return 16722988;
		}
	}

	/// <summary>
	/// Maps a gun type to the bullet type it fires. Example: gun 3 gives bullet 9, and gun 14 gives
	/// 33. Gun types not listed (11, 12, 13, 15 and above, negatives) give 0.
	/// </summary>
	public static sbyte setBulletType(sbyte curGunType)
	{
		switch (curGunType)
		{
		case 0:
			return 0;
		case 1:
			return 1;
		case 2:
			return 2;
		case 3:
			return 9;
		case 4:
			return 10;
		case 5:
			return 11;
		case 6:
			return 19;
		case 7:
			return 21;
		case 8:
			return 17;
		case 14:
			return 33;
		case 10:
			return 48;
		case 9:
			return 49;
		default:
			return 0;
		}
	}

	/// <summary>
	/// trans becomes 0 when the bullet is strictly to the right of the current player. Otherwise,
	/// including an equal x, it becomes 2.
	/// </summary>
	public void checkTranslate()
	{
		if (this.x > PM.getCurPlayer().x)
		{
			this.trans = 0;
			return;
		}
		this.trans = 2;
	}

	/// <summary>
	/// Sets one of the two frame-advance flags from the bullet's side of the current player.
	/// Neither flag is cleared here.
	/// </summary>
	public void checkFrameDirect()
	{
		if (this.x > PM.getCurPlayer().x)
		{
			this.changeFrame = true;
			return;
		}
		this.changeFrameLeft = true;
	}

	/// <summary>
	/// Called by update for type 14 (argument 0) and type 40 (argument 1). It places two smoke
	/// puffs on either side of the bullet along BM.angle, at a distance of dis times cos or sin
	/// shifted right by 10. Trace with no high-frame-rate skips: dis goes -4, -6, -8, flips, then
	/// -6, -4, -2, flips, then -4, -6, -8. It swings between -8 and -2.
	/// </summary>
	public void lazerBullUpdate(int type)
	{
		if (this.changePositon)
		{
			this.dis += this.dis_ChPosition;
		}
		else
		{
			this.dis -= this.dis_ChPosition;
		}
		this.dis_ChPosition = 2;
		this.x_1 = this.x + (CRes.cos(CRes.fixangle(BM.angle)) * this.dis >> 10);
		this.y_1 = this.y + -(CRes.sin(CRes.fixangle(BM.angle)) * this.dis >> 10);
		this.x_2 = this.x - (CRes.cos(CRes.fixangle(BM.angle)) * this.dis >> 10);
		this.y_2 = this.y - -(CRes.sin(CRes.fixangle(BM.angle)) * this.dis >> 10);
		GameScr.sm.addSmoke(this.x_1, this.y_1, (sbyte)((type != 0) ? 13 : 7));
		GameScr.sm.addSmoke(this.x_2, this.y_2, (sbyte)((type != 0) ? 13 : 7));
		// Argument 1 adds a second, wider pair. It uses shift 9 instead of 10, so it sits twice as
		// far out.
		if (type == 1)
		{
			this.x_3 = this.x + (CRes.cos(CRes.fixangle(BM.angle)) * this.dis >> 9);
			this.y_3 = this.y + -(CRes.sin(CRes.fixangle(BM.angle)) * this.dis >> 9);
			this.x_4 = this.x - (CRes.cos(CRes.fixangle(BM.angle)) * this.dis >> 9);
			this.y_4 = this.y - -(CRes.sin(CRes.fixangle(BM.angle)) * this.dis >> 9);
			GameScr.sm.addSmoke(this.x_3, this.y_3, 7);
			GameScr.sm.addSmoke(this.x_4, this.y_4, 7);
		}
		if (CScreen.highFrameRate())
		{
			return;
		}
		this.count++;
		if (this.count == 3)
		{
			this.count = 0;
			this.changePositon = !this.changePositon;
		}
	}

	/// <summary>
	/// True when the bullet lies inside any tornado's column. Reading the CRes.inRect arguments as
	/// x, y, width, height, as the hit test in explode does, the column is 20 wide and starts at y
	/// -100, with height tornado.y + 100, which ends at tornado.y.
	/// </summary>
	public bool collisionTornado()
	{
		MyVector bmTornado = BM.vTornado;
		if (bmTornado.size() >= 0)
		{
			for (int i = 0; i < bmTornado.size(); i++)
			{
				Tornado tornado = (Tornado)bmTornado.elementAt(i);
				if (CRes.inRect(this.x, this.y, tornado.x, -100, 20, tornado.y + 100))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Emits one type-1 smoke puff per update for the tonardo types 13, 34 and 57.
	/// </summary>
	public void tornadoBullet()
	{
		GameScr.sm.addSmoke(this.x, this.y, 1);
	}

	/// <summary>
	/// True only for types 3 and 15.
	/// </summary>
	public bool isSkyBullet()
	{
		return this.type == 3 || this.type == 15;
	}

	/// <summary>
	/// Aims the land-following sprite (type 22) at the path point two steps ahead. It keeps the
	/// current target until the bullet comes within step/2 of it, then clamps the resulting angle
	/// to angleLimit or 360 - angleLimit. A nextX of 0 counts as "no target yet".
	/// </summary>
	public void getBullAngle()
	{
		// paintCount must leave room for the read at paintCount + 2. The method does nothing in
		// the last three indices.
		if (this.paintCount < 0 || this.paintCount >= this.xPaint.Length - 3)
		{
			return;
		}
		// Example: at zoomLevel 1, step = 3 and step / 2 = 1. A target counts as reached once x is
		// within 1 pixel of nextX, on the side that the branch checks.
		int step = 3 * mGraphics.zoomLevel;
		this.lastAngle = this.currAngle;
		bool reachedNext = true;
		if ((int)this.xPaint[0] <= PM.p[(int)this.whoShot].x)
		{
			if (this.nextX == 0 || this.x <= this.nextX + step / 2)
			{
				this.nextX = (int)this.xPaint[this.paintCount + 2];
			}
			else
			{
				reachedNext = false;
			}
		}
		else if (this.nextX == 0 || this.x >= this.nextX - step / 2)
		{
			this.nextX = (int)this.xPaint[this.paintCount + 2];
		}
		else
		{
			reachedNext = false;
		}
		if (!reachedNext)
		{
			return;
		}
		this.nextY = this.yPaint[this.paintCount + 2];
		// The branch depends on which side of the shooter the second path point lies. If xPaint[1]
		// equals the shooter's x, neither branch runs and the previous currAngle is stored again.
		// An angle of exactly 270 that needs no clamp leaves angleByLand unchanged.
		if ((int)this.xPaint[1] < PM.p[(int)this.whoShot].x)
		{
			this.currAngle = CRes.angle(this.x - this.nextX, this.y - (int)this.nextY);
			if ((int)this.nextY < this.y && this.currAngle > this.angleLimit)
			{
				this.currAngle = this.angleLimit;
			}
			else if ((int)this.nextY > this.y && this.currAngle < 360 - this.angleLimit)
			{
				this.currAngle = 360 - this.angleLimit;
			}
			else if (this.currAngle == 270)
			{
				return;
			}
		}
		else if ((int)this.xPaint[1] > PM.p[(int)this.whoShot].x)
		{
			this.currAngle = CRes.angle(this.nextX - this.x, (int)this.nextY - this.y);
			if ((int)this.nextY > this.y && this.currAngle > this.angleLimit)
			{
				this.currAngle = this.angleLimit;
			}
			else if ((int)this.nextY < this.y && this.currAngle < 360 - this.angleLimit)
			{
				this.currAngle = 360 - this.angleLimit;
			}
			else if (this.currAngle == 270)
			{
				return;
			}
		}
		CRes.outz("angle land= " + this.angleByLand);
		this.angleByLand = this.currAngle;
	}

	/// <summary>
	/// Walking bullet logic. It applies gravity while falling, lifts by 4 px inside a tornado,
	/// walks mouseP per tick for 3 * force ticks, and explodes exactly when the counter reaches
	/// that limit.
	/// </summary>
	public void mouseUpdate()
	{
		// Fall speed grows by integer halves. dym 1, 2, 3, 4 adds 0, 1, 1, 2 px.
		if (this.isfall)
		{
			this.dym++;
			this.y += this.dym / 2;
		}
		if (this.collisionTornado())
		{
			this.y -= 4;
		}
		this.timecount++;
		// A tick blocked by land 5 px above still counts toward the limit. With no ground at x-8,
		// x or x+8 just below, it starts falling unless inside a tornado. With ground, it steps up
		// 1 px and ends the fall.
		if (this.timecount < 3 * this.force)
		{
			if (GameScr.mm.isLand(this.x, this.y - 5))
			{
				return;
			}
			this.x += this.mouseP;
			if (!GameScr.mm.isLand(this.x - 8, this.y + 4) && !GameScr.mm.isLand(this.x + 8, this.y + 4) && !GameScr.mm.isLand(this.x, this.y + 4))
			{
				if (!this.collisionTornado())
				{
					this.isfall = true;
				}
				return;
			}
			this.y--;
			this.dym = 0;
			this.isfall = false;
			return;
		}
		else if (this.timecount == 3 * this.force)
		{
			this.explode();
		}
	}

	/// <summary>
	/// While the bullet is on land it throws a rock and digs a hole every tick. It explodes once
	/// outside 0..mapWidth, below mapHeight, or above y 100. With force 10, the rock arguments are
	/// random(7) and random(-11, -8).
	/// </summary>
	public void undergUpdate()
	{
		this.timecount++;
		if (GameScr.mm.isLand(this.x, this.y))
		{
			GameScr.sm.addRock(this.x, this.y, CRes.random(4 + this.force / 3), CRes.random(-8 - this.force / 3, -5 - this.force / 3), 2);
			GameScr.mm.makeHole(this.x, this.y, this.type);
		}
		if (this.x < 0 || this.x > MM.mapWidth || this.y > MM.mapHeight || this.y < 100)
		{
			this.explode();
		}
	}

	/// <summary>
	/// Does nothing until isActiveRain is set in update. It then explodes on the 20th following
	/// tick and resets the counter to 0.
	/// </summary>
	public void missileRainUpdate()
	{
		if (!this.isActiveRain)
		{
			return;
		}
		this.timecount++;
		if (this.timecount == 20)
		{
			this.timecount = 0;
			this.explode();
		}
	}

	/// <summary>
	/// Skipped entirely on calls where CScreen.highFrameRate() is true. Otherwise it drops 2 px,
	/// digs 5 px above the point and throws rocks when on land, and explodes when the counter
	/// reaches 2 * force.
	/// </summary>
	public void holeBulletUpdate()
	{
		if (CScreen.highFrameRate())
		{
			return;
		}
		this.y += 2;
		if (GameScr.mm.isLand(this.x, this.y))
		{
			GameScr.mm.makeHole(this.x, this.y - 5, this.type);
			this.addRock();
		}
		this.timecount++;
		if (this.timecount == this.force * 2)
		{
			this.explode();
		}
	}

	/// <summary>
	/// Cancels the follow-up split for types 26 and 17 by clearing their active flag and setting
	/// GameScr.bm.nBull back to 1. update calls it when those bullets leave the map or run past the
	/// path.
	/// </summary>
	public void nBullUpdate()
	{
		if (this.type == 26)
		{
			this.isActiveMissile = false;
			GameScr.bm.nBull = 1;
		}
		if (this.type == 17)
		{
			this.isActiveHammer = false;
			GameScr.bm.nBull = 1;
		}
	}

	/// <summary>
	/// One tick of movement and effects. The order matters. The early returns (isGetGun, type-49
	/// hold, type-15 removal, off-map removal, path advance) each skip everything after them. The
	/// final explode runs only on the tick when paintCount is already at the last index.
	/// </summary>
	public void update()
	{
		if (this.isLoki)
		{
			this.tLoki++;
			if (this.tLoki > 3)
			{
				this.tLoki = 0;
			}
		}
		// While the shooter has isGetGun set, the bullet does not move. Only the Loki frame
		// counter above keeps cycling.
		if (PM.p[(int)this.whoShot].isGetGun)
		{
			return;
		}
		// The previous position drives facing, rotation, trail midpoints and the ping-pong
		// direction below.
		int lastX = this.x;
		int lastY = this.y;
		this.x = (int)this.xPaint[this.paintCount];
		this.y = (int)this.yPaint[this.paintCount];
		// The Captain shield spins 45 degrees per tick and wraps to 0 only after 360 (315, 360,
		// 0). A type-21 throw marks each other entry whose 24x36 box above its feet contains the
		// bullet. isExplodeFlag keeps it from being marked twice until explode clears the flags.
		if (PM.p[(int)this.whoShot].isAvenger == 5)
		{
			this.khienAngle += 45;
			if (this.khienAngle > 360)
			{
				this.khienAngle = 0;
			}
			if (this.type == 21)
			{
				for (int i = 0; i < PM.p.Length; i++)
				{
					if (PM.p[i] != null && i != (int)this.whoShot && !PM.p[i].isExplodeFlag)
					{
						if (CRes.inRect(this.x, this.y, PM.p[i].x - 12, PM.p[i].y - 36, 24, 36))
						{
							PM.p[i].isExplodeFlag = true;
							new Explosion(this.x, this.y, 8);
						}
					}
				}
			}
		}
		// Under this condition the shooter travels with the bullet. look follows the horizontal
		// motion, except at the last point, and frame is 5 when moving down or level and 4 when
		// rising. paint uses the same condition to hide the bullet.
		if (PM.p[(int)this.whoShot].isAvenger == 2 && ((PM.getCurPlayer().isUsedItem && (PM.getCurPlayer().itemUsed == 100 || PM.getCurPlayer().itemUsed == 0 || PM.getCurPlayer().itemUsed == 33 || PM.getCurPlayer().itemUsed == 32 || PM.getCurPlayer().itemUsed == 10 || PM.getCurPlayer().itemUsed == 3)) || !PM.p[(int)this.whoShot].isUsedItem))
		{
			PM.p[(int)this.whoShot].x = this.x;
			PM.p[(int)this.whoShot].y = this.y;
			PM.p[(int)this.whoShot].nextx = this.x;
			PM.p[(int)this.whoShot].nexty = this.y;
			if (this.paintCount < this.xPaint.Length - 1)
			{
				if (lastX < this.x)
				{
					PM.p[(int)this.whoShot].look = 0;
				}
				else if (lastX > this.x)
				{
					PM.p[(int)this.whoShot].look = 2;
				}
			}
			if (lastY <= this.y)
			{
				PM.p[(int)this.whoShot].frame = 5;
			}
			else
			{
				PM.p[(int)this.whoShot].frame = 4;
			}
		}
		if (this.type == 37 && lastY < this.y)
		{
			this.trans = 1;
		}
		// With laser steps set, type 49 stops advancing at index Length-2, or Length-4 on high
		// frame rate. It records that point as the mirror, explodes if it is off the map width,
		// and after 10 (or 20) held ticks turns on isPaintLazer so paint draws the beam. Returning
		// here keeps paintCount from advancing.
		if (this.type == 49 && Bullet.dXLaser != 0 && Bullet.dYLaser != 0)
		{
			if (this.paintCount == this.xPaint.Length - (CScreen.isUseHighFrameRate() ? 4 : 2))
			{
				this.xLG = (int)this.xPaint[this.paintCount];
				this.yLG = (int)this.yPaint[this.paintCount];
				if (this.xLG < 0 || this.xLG > MM.mapWidth)
				{
					this.explode();
				}
				this.tL++;
				if (this.tL == (CScreen.isUseHighFrameRate() ? 20 : 10))
				{
					this.tL = 0;
					this.isPaintLazer = true;
				}
				return;
			}
		}
		else if (this.type == 49 && this.paintCount == this.xPaint.Length - 1)
		{
			this.explode();
			return;
		}
		if (!BackgroundNew.lowGraphic && this.longSmoke)
		{
			GameScr.sm.addSmoke(this.x + CRes.random(-3, 3), this.y + CRes.random(-3, 3), 19);
		}
		// Clamps paintCount to at least 1 so that the jumping current player can be placed one
		// point behind the bullet.
		if (this.type == 36)
		{
			if (this.paintCount < 1)
			{
				this.paintCount = 1;
			}
			if (PM.getCurPlayer().isJump)
			{
				PM.getCurPlayer().x = (int)this.xPaint[this.paintCount - 1];
				PM.getCurPlayer().y = (int)this.yPaint[this.paintCount - 1];
			}
		}
		// Reached only if paintCount was pushed past the end. The bullet is clamped to the last
		// point. Type 28 then arms the rain timer instead of exploding.
		if (this.paintCount > this.xPaint.Length - 1)
		{
			this.paintCount = this.xPaint.Length - 1;
			if (this.type == 27)
			{
				new Explosion(this.x, this.y, 0);
			}
			this.nBullUpdate();
			this.x = (int)this.xPaint[this.paintCount];
			this.y = (int)this.yPaint[this.paintCount];
			if (this.type != 28)
			{
				this.explode();
			}
			if (this.type == 28)
			{
				this.isActiveRain = true;
				this.changeFrame = true;
			}
		}
		if (this.smoke)
		{
			this.createSmoke(0);
		}
		if (this.blackSmoke)
		{
			this.createSmoke(1);
		}
		if (this.fireSmoke)
		{
			int offsetX = CRes.random(-7, 7);
			int offsetY = CRes.random(-7, 7);
			GameScr.sm.addSmoke(this.x + offsetX, this.y + offsetY, 21);
		}
		// Exact match with CPlayer.xSuper/ySuper triggers an Explosion and the isSuper overlay
		// that paint draws.
		if (this.x == CPlayer.xSuper && this.y == CPlayer.ySuper)
		{
			new Explosion(this.x, this.y, 0);
			this.isSuper = true;
		}
		// A ping-pong bounce registers only when the bullet lands exactly on the next expected hit
		// point. The Smoke.checkWay result selects offset 3 (for values 0 or 1) or 1.
		if (this.type == 48 && this.pingFrame < this.postion.size())
		{
			Position position = (Position)this.postion.elementAt(this.pingFrame);
			int hitX = position.x;
			int hitY = position.y;
			int way = Smoke.checkWay(lastX, lastY, this.x, this.y);
			int pingPos = (way == 0 || way == 1) ? 3 : 1;
			if (this.x == hitX && this.y == hitY)
			{
				this.getPingPongFrame(0, pingPos);
				this.pingFrame++;
				this.pingColor += 4;
			}
		}
		// Example for the first hit: mainFrame 0, pos 3, pingColor 4. curFrame is 7 for three
		// ticks. On the third tick t reaches 3 and curFrame drops to pingColor, 4.
		if (this.pingChange)
		{
			this.curFrame = this.mainFrame + this.pos + this.pingColor;
			this.t++;
			if (this.t == 3)
			{
				this.t = 0;
				this.pingChange = false;
				this.curFrame = this.pingColor;
			}
			CRes.outz("CURR FRAME= " + this.curFrame);
		}
		if (this.longSmoke && (Math.abs(this.x - lastX) >= 10 || Math.abs(this.y - lastY) >= 10))
		{
			GameScr.sm.addSmoke((this.x + lastX) / 2 + CRes.random(-3, 3), (this.y + lastY) / 2 + CRes.random(-3, 3), 19);
		}
		if (this.chickenHair && CCanvas.gameTick % 10 == 0)
		{
			GameScr.sm.addRock(this.x, this.y, CRes.random(4 + this.force / 3), CRes.random(-8 - this.force / 3, -5 - this.force / 3), 8);
		}
		if (this.fireSmoke)
		{
			int trailOffsetX = CRes.random(-7, 7);
			int trailOffsetY = CRes.random(-7, 7);
			if (Math.abs(this.x - lastX) >= 10 || Math.abs(this.y - lastY) >= 10)
			{
				GameScr.sm.addSmoke((this.x + lastX) / 2 + trailOffsetX, (this.y + lastY) / 2 + trailOffsetY, 21);
			}
		}
		// Types 17 and 19 count ticks only on calls where highFrameRate() is false. With BM.nOrbit
		// above 1, at BM.force2 a hammer adds 3 to nBull and explodes, while an egg calls
		// activeEgg and keeps flying.
		if (Bullet.isDoubleBull(this.type) && !CScreen.highFrameRate())
		{
			this.timecount++;
			CRes.outz("TIME COUNT= " + this.timecount + " FORCE2= " + BM.force2);
			if (BM.nOrbit > 1)
			{
				if (this.timecount == BM.force2 && this.type == 17)
				{
					this.isActiveHammer = true;
					GameScr.bm.nBull += 3;
					this.explode();
				}
				if (this.timecount == BM.force2 && this.type == 19)
				{
					this.isActiveEgg = true;
					GameScr.bm.activeEgg(this.x, this.y);
				}
			}
		}
		if (this.lazerBullet)
		{
			if (this.type == 14)
			{
				this.lazerBullUpdate(0);
			}
			if (this.type == 40)
			{
				this.lazerBullUpdate(1);
			}
		}
		if (this.type == 25)
		{
			this.undergUpdate();
		}
		if (this.type == 52 && GameScr.mm.isLand(this.x, this.y))
		{
			GameScr.sm.addRock(this.x, this.y, CRes.random(4 + this.force / 3), CRes.random(-8 - this.force / 3, -5 - this.force / 3), 2);
			GameScr.mm.makeHole(this.x, this.y, this.type);
		}
		if (this.type == 28)
		{
			this.missileRainUpdate();
		}
		if (this.type == 30)
		{
			this.holeBulletUpdate();
		}
		if (this.tonardo)
		{
			this.tornadoBullet();
		}
		if (this.rotateByLand)
		{
			this.getBullAngle();
		}
		// The frame comes from angle: (angle * 2) / 45, so 90 gives 4. Type 44 folds frames above
		// 7 back, so 180 gives 8, which becomes 7. de takes the new motion direction, and
		// lastAngle keeps the previous de.
		if (this.rotate)
		{
			this.lastAngle = this.de;
			this.curFrame = (this.angle << 1) / 45;
			this.de = mGraphics.angle(this.x, lastX, this.y, lastY);
			if (this.type == 44 && this.curFrame > 7)
			{
				this.curFrame = 15 - this.curFrame;
			}
		}
		else if (this.rotateAround)
		{
			// The spin direction follows the shooter's look, 18 degrees per tick. The wrap happens
			// only past ±360, so 360 is drawn once before 0.
			if (PM.p[(int)this.whoShot].look == 0)
			{
				this.de += 18;
				if (this.de > 360)
				{
					this.de = 0;
				}
			}
			else
			{
				this.de -= 18;
				if (this.de < -360)
				{
					this.de = 0;
				}
			}
		}
		if (this.translate)
		{
			this.checkTranslate();
		}
		// Type 59 shows frame 1 on gameTick values of 0 or 1 mod 4. Type 60 cycles 0 to 3. Other
		// types alternate 0 and 1 every 2 ticks (4 on high frame rate), so types with nFrame 3 or
		// 4 only reach their first two strips here.
		if (this.changeFrame)
		{
			if (this.type == 59)
			{
				this.curFrame = ((CCanvas.gameTick % 4 <= 1) ? 1 : 0);
			}
			else if (this.type == 60)
			{
				this.curFrame++;
				if (this.curFrame > 3)
				{
					this.curFrame = 0;
				}
			}
			else
			{
				this.curFrame = GameScr.tickCount / ((!CScreen.isUseHighFrameRate()) ? 2 : 4) % 2;
				if (this.curFrame == this.nFrame)
				{
					this.curFrame = 0;
				}
			}
		}
		else if (this.changeFrameLeft)
		{
			this.changeFramez(true);
		}
		if (this.type == 4 && !BackgroundNew.lowGraphic)
		{
			GameScr.isDarkEffect = true;
		}
		if (this.type == 23 || this.type == 54)
		{
			GameScr.sm.addSmoke(this.x - CRes.random(5), this.y - CRes.random(5), 11);
			GameScr.sm.addSmoke(this.x + CRes.random(5), this.y + CRes.random(5), 11);
			GameScr.sm.addSmoke(this.x + CRes.random(5), this.y - CRes.random(5), 11);
		}
		// Type 15 explodes on its first update, because lazerShoot starts true, and again at
		// explDelay 5 and 8. explode does not remove this type. Removal happens here at explDelay
		// 26, which ends the beam that paintLazer narrows from tick 15 onward.
		if (this.type == 15)
		{
			if (!this.lazerStop)
			{
				this.explDelay++;
				if (this.explDelay == 26)
				{
					GameScr.bm.removeBullet(this, true, this.x, this.y, this.x_Last, this.y_Last, this.whoShot);
					return;
				}
				if (this.explDelay == 5 || this.explDelay == 8)
				{
					this.lazerShoot = true;
				}
			}
			if (this.lazerShoot)
			{
				this.lazerShoot = false;
				this.explode();
			}
		}
		// Checked once per bullet. After MM.checkWaterBum reports true, isWaterBum stops any
		// further checks. Type 0 passes 1 and every other type passes 0.
		if (MM.isHaveWaterOrGlass && !this.isWaterBum)
		{
			sbyte waterType = 0;
			if (this.type == 0)
			{
				waterType = 1;
			}
			if (MM.checkWaterBum(this.x, this.y, waterType))
			{
				this.isWaterBum = true;
			}
		}
		// Type 19 may drift 500 px past either side, other types 100 px. Going 100 px below the
		// map also removes the bullet. There is no top bound. Removal here passes false and skips
		// explode.
		int margin = ((int)this.type == 19) ? 500 : 100;
		if (this.x < -margin || this.x > MM.mapWidth + margin || this.y > MM.mapHeight + 100)
		{
			if (GameScr.isDarkEffect)
			{
				GameScr.isDarkEffect = false;
			}
			this.x_Last = this.x;
			this.y_Last = this.y;
			this.nBullUpdate();
			GameScr.bm.removeBullet(this, false, this.x, this.y, this.x_Last, this.y_Last, this.whoShot);
			return;
		}
		// Advances one path point per tick. The explode below runs only on a tick that starts at
		// the last index.
		if (this.paintCount < this.xPaint.Length - 1)
		{
			this.paintCount++;
			return;
		}
		// At the end of a type-26 path, any BM.nOrbit other than 1 arms the four-missile split and
		// sets nBull to 4, so explode calls active4Missle.
		if (this.type == 26)
		{
			if (BM.nOrbit != 1)
			{
				CRes.outz("isActive Missile = true");
				this.isActiveMissile = true;
				GameScr.bm.nBull = 4;
			}
			else
			{
				GameScr.bm.nBull = 1;
			}
		}
		this.explode();
	}

	/// <summary>
	/// Starts a three-tick ping-pong flash that update shows at frame mainFrame + pos + pingColor.
	/// </summary>
	public void getPingPongFrame(int mainFrame, int pos)
	{
		this.mainFrame = mainFrame;
		this.pos = pos;
		this.pingChange = true;
	}

	/// <summary>
	/// Throws debris unless graphics are low. Types 1 and 9 throw 8 rocks, type 2 throws 8, types
	/// 10 and 11 throw 6, and every other type throws 12, split evenly to the left and right.
	/// </summary>
	public void addRock()
	{
		if (BackgroundNew.lowGraphic)
		{
			return;
		}
		if (this.type == 1 || this.type == 9)
		{
			GameScr.sm.addRock(this.x, this.y, CRes.random(-5, -2), CRes.random(-15, -10), 2);
			GameScr.sm.addRock(this.x, this.y, CRes.random(-4, -1), CRes.random(-15, -10), 3);
			GameScr.sm.addRock(this.x, this.y, CRes.random(-5, -2), CRes.random(-15, -10), 2);
			GameScr.sm.addRock(this.x, this.y, CRes.random(-4, -1), CRes.random(-15, -10), 3);
			GameScr.sm.addRock(this.x, this.y, CRes.random(2, 5), CRes.random(-15, -10), 2);
			GameScr.sm.addRock(this.x, this.y, CRes.random(1, 4), CRes.random(-15, -10), 3);
			GameScr.sm.addRock(this.x, this.y, CRes.random(2, 5), CRes.random(-15, -10), 2);
			GameScr.sm.addRock(this.x, this.y, CRes.random(1, 4), CRes.random(-15, -10), 3);
			return;
		}
		if (this.type == 2)
		{
			GameScr.sm.addRock(this.x, this.y, CRes.random(-15, -10), CRes.random(-10, -8), 3);
			GameScr.sm.addRock(this.x, this.y, CRes.random(-12, -8), CRes.random(-10, -8), 2);
			GameScr.sm.addRock(this.x, this.y, CRes.random(-15, -10), CRes.random(-10, -8), 3);
			GameScr.sm.addRock(this.x, this.y, CRes.random(4, 6), CRes.random(-10, -8), 2);
			GameScr.sm.addRock(this.x, this.y, CRes.random(8, 12), CRes.random(-10, -8), 2);
			GameScr.sm.addRock(this.x, this.y, CRes.random(5, 8), CRes.random(-10, -8), 3);
			GameScr.sm.addRock(this.x, this.y, CRes.random(-10, -5), CRes.random(-10, -8), 3);
			GameScr.sm.addRock(this.x, this.y, CRes.random(-6, -4), CRes.random(-10, -8), 2);
			return;
		}
		if (this.type == 10 || this.type == 11)
		{
			GameScr.sm.addRock(this.x, this.y, CRes.random(-3, -1), CRes.random(-20, -15), 2);
			GameScr.sm.addRock(this.x, this.y, CRes.random(-2, -1), CRes.random(-20, -15), 3);
			GameScr.sm.addRock(this.x, this.y, CRes.random(1, 3), CRes.random(-20, -15), 2);
			GameScr.sm.addRock(this.x, this.y, CRes.random(1, 2), CRes.random(-20, -15), 3);
			GameScr.sm.addRock(this.x, this.y, CRes.random(1, 3), CRes.random(-20, -15), 2);
			GameScr.sm.addRock(this.x, this.y, CRes.random(1, 2), CRes.random(-20, -15), 3);
			return;
		}
		GameScr.sm.addRock(this.x, this.y, CRes.random(-10, -4), CRes.random(-20, -15), 2);
		GameScr.sm.addRock(this.x, this.y, CRes.random(-5, -2), CRes.random(-15, -10), 2);
		GameScr.sm.addRock(this.x, this.y, CRes.random(-4, -1), CRes.random(-15, -10), 3);
		GameScr.sm.addRock(this.x, this.y, CRes.random(-10, -4), CRes.random(-20, -15), 2);
		GameScr.sm.addRock(this.x, this.y, CRes.random(-5, -2), CRes.random(-15, -10), 2);
		GameScr.sm.addRock(this.x, this.y, CRes.random(-4, -1), CRes.random(-15, -10), 3);
		GameScr.sm.addRock(this.x, this.y, CRes.random(4, 10), CRes.random(-20, -15), 2);
		GameScr.sm.addRock(this.x, this.y, CRes.random(2, 5), CRes.random(-15, -10), 2);
		GameScr.sm.addRock(this.x, this.y, CRes.random(1, 4), CRes.random(-15, -10), 3);
		GameScr.sm.addRock(this.x, this.y, CRes.random(4, 10), CRes.random(-20, -15), 2);
		GameScr.sm.addRock(this.x, this.y, CRes.random(2, 5), CRes.random(-15, -10), 2);
		GameScr.sm.addRock(this.x, this.y, CRes.random(1, 4), CRes.random(-15, -10), 3);
	}

	/// <summary>
	/// Ends the bullet at its current x, y. It runs the avenger side effects, hurts at most one
	/// entry, runs the type-specific effect, and then, for every type except 15, plays the sound
	/// and calls removeBullet. The launch checks in getPlayerEffect, the path end, the timers and
	/// the laser beam all end here.
	/// </summary>
	public void explode()
	{
		if (this.type == 21 && PM.p[(int)this.whoShot].isAvenger == 5)
		{
			PM.p[(int)this.whoShot].setCaptainReturn(this.x, this.y);
		}
		if (PM.p[(int)this.whoShot].isAvenger == 2 && !PM.p[(int)this.whoShot].isUsedItem)
		{
			PM.p[(int)this.whoShot].x = this.x;
			PM.p[(int)this.whoShot].y = this.y;
			PM.p[(int)this.whoShot].frame = 0;
		}
		// Clears the marks set by the Captain boomerang in update, so the next throw can mark the
		// same entries again.
		for (int i = 0; i < PM.p.Length; i++)
		{
			if (PM.p[i] != null && i != (int)this.whoShot && PM.p[i].isExplodeFlag)
			{
				PM.p[i].isExplodeFlag = false;
			}
		}
		if (PM.p[(int)this.whoShot].isAvenger == 3)
		{
			if (!PM.p[(int)this.whoShot].isUsedItem)
			{
				new Explosion((int)this.xPaint[this.xPaint.Length - 1], Camera.y, (int)this.xPaint[this.xPaint.Length - 1], (int)this.yPaint[this.yPaint.Length - 1], 17);
			}
			else if (PM.p[(int)this.whoShot].is2TurnItem)
			{
				new Explosion((int)this.xPaint[this.xPaint.Length - 1], Camera.y, (int)this.xPaint[this.xPaint.Length - 1], (int)this.yPaint[this.yPaint.Length - 1], 17);
			}
		}
		// Sets screen shake. Types 50 and critical shots set it again below to the same value.
		Camera.shaking = 2;
		bool missedPlayers = true;
		// Types 6, 5, 22 and 30 skip the hit test. The box spans pW by pH above the entry's feet,
		// padded by 5 px, or by 15 px for BigBoss. The loop breaks on the first hit, so at most
		// one activeHurt call happens, and it is passed 2 when that entry's look is 2 and 0
		// otherwise.
		if (this.type != 6 && this.type != 5 && this.type != 22 && this.type != 30)
		{
			for (int j = 0; j < PM.p.Length; j++)
			{
				if (PM.p[j] != null)
				{
					this.px = PM.p[j].x - CPlayer.pW / 2;
					this.py = PM.p[j].y - CPlayer.pH;
					if (PM.p[j].GetType() == typeof(Assets.src.player.BigBoss))
					{
						if (CRes.inRect(this.x, this.y, this.px - 15, this.py - 15, CPlayer.pW + 30, CPlayer.pH + 30))
						{
							missedPlayers = false;
							PM.p[j].activeHurt((PM.p[j].look == 2) ? 2 : 0);
							break;
						}
					}
					else if (CRes.inRect(this.x, this.y, this.px - 5, this.py - 5, CPlayer.pW + 10, CPlayer.pH + 10))
					{
						missedPlayers = false;
						PM.p[j].activeHurt((PM.p[j].look == 2) ? 2 : 0);
						break;
					}
				}
			}
		}
		// Each effect type claims its own branch, so only one of these runs. Type 53 and the types
		// above 61 fall through with no effect here.
		if (this.type == 34)
		{
			new Explosion(this.x, this.y, 1);
		}
		else if (this.type == 4)
		{
			GameScr.bm.activeAirplane(this.x, this.y);
		}
		else if (this.type == 14)
		{
			GameScr.bm.activeLazer(this.x, this.y);
		}
		else if (this.type == 13)
		{
			GameScr.bm.activeTornado(this.x, this.y);
		}
		else if (this.type == 23)
		{
			GameScr.bm.activeMeteor(this.x, this.y, this.angle);
		}
		else if (this.type == 16)
		{
			new Explosion(this.x, this.y, 0);
			GameScr.bm.activeMortarBum(this.x, this.y);
		}
		else if (this.type == 17)
		{
			if (this.isActiveHammer)
			{
				GameScr.bm.activeExplore(this.xD, this.yD, this.x, this.y, this.vx, this.vy, (byte)this.force, this.angle);
			}
			new Explosion(this.x, this.y, 0);
			GameScr.mm.makeHole(this.x, this.y, this.type);
		}
		else if (this.type == 26)
		{
			CRes.outz("VY= " + this.vy);
			if (this.isActiveMissile)
			{
				GameScr.bm.active4Missle(this.xS, this.yS, this.xD, this.yD);
			}
			new Explosion(this.x, this.y, 0);
			GameScr.mm.makeHole(this.x, this.y, this.type);
		}
		else if (this.type == 28)
		{
			GameScr.bm.activeMissleRain(this.x, this.y);
			new Explosion(this.x, this.y, 0);
		}
		else if (this.type == 30)
		{
			new Explosion(this.x, this.y, 1);
		}
		else if (this.type == 5 || this.type == 36)
		{
			GameScr.pm.updatePlayerXY(this.whoShot, (short)this.x, (short)this.y);
			PM.p[(int)this.whoShot].falling = true;
			PM.p[(int)this.whoShot].active = false;
			if (!PM.getCurPlayer().isJump)
			{
				new Explosion(this.x, this.y, 1);
			}
		}
		else if (this.type == 8 || this.type == 56)
		{
			// Drops a web map at the impact point, offset by (-21, -20), with the next webId and
			// an index equal to the current map count.
			CMap map = new CMap(Bullet.webId++, this.x - 21, this.y - 20, CMap.MANGNHEN, true)
			{
				index = MM.maps.size()
			};
			GameScr.mm.addMap(map);
			new Explosion(this.x, this.y, 1);
		}
		else if (this.type == 61)
		{
			CMap map = new CMap(Bullet.webId++, this.x - 15, this.y - 37, CMap.BULLRUA, true)
			{
				index = MM.maps.size()
			};
			GameScr.mm.addMap(map);
			new Explosion(this.x, this.y, 1);
		}
		else if (this.type == 57)
		{
			new Explosion(this.x, this.y, 1);
		}
		else if (this.type != 53)
		{
			if (this.type == 47)
			{
				new Explosion(this.x, this.y, 10);
				GameScr.mm.makeHole(this.x, this.y, this.type);
			}
			else
			{
				CRes.outz("x Last= " + this.x + " y Last= " + this.y);
				// Hole type overrides: an avenger-1 shooter firing type 1 digs as type 47, and an
				// avenger-2 shooter firing type 0 digs as type 6. Every other case digs with its
				// own type.
				if (this.type == 1 && PM.p[(int)this.whoShot].isAvenger == 1)
				{
					GameScr.mm.makeHole(this.x, this.y, 47);
					if (SkillFx.isIronMan50(PM.p[(int)this.whoShot]))
					{
						new Explosion(this.x, this.y, 9);
					}
				}
				else if (this.type == 0 && PM.p[(int)this.whoShot].isAvenger == 2)
				{
					GameScr.mm.makeHole(this.x, this.y, 6);
				}
				else
				{
					GameScr.mm.makeHole(this.x, this.y, this.type);
				}
				if (this.type == 0 || this.type == 7 || this.type == 3 || this.type == 31 || this.type == 32)
				{
					if (this.type == 31 || this.type == 32)
					{
						PM.getCurPlayer().isPaint = false;
					}
				}
				if (this.type == 31)
				{
					new Explosion(this.x - 30, this.y + 5, 0);
					new Explosion(this.x, this.y, 0);
					new Explosion(this.x + 30, this.y + 5, 0);
					GameScr.sm.addSmoke(this.x - 30, this.y + 5, 4);
					GameScr.sm.addSmoke(this.x, this.y, 4);
					GameScr.sm.addSmoke(this.x + 30, this.y + 5, 4);
					GameScr.sm.addRock(this.x, this.y, CRes.random(4 + this.force / 3), CRes.random(-8 - this.force / 3, -5 - this.force / 3), 3);
					GameScr.sm.addRock(this.x, this.y, CRes.random(3 + this.force / 3), CRes.random(-8 - this.force / 3, -4 - this.force / 3), 3);
					GameScr.sm.addRock(this.x, this.y, CRes.random(2 + this.force / 3), CRes.random(-8 - this.force / 3, -4 - this.force / 3), 3);
				}
				// Debris is only thrown when the hit test above found no entry.
				if (missedPlayers)
				{
					this.addRock();
				}
				if (this.type == 3)
				{
					new Explosion(this.x - 30, this.y + 5, 0);
					new Explosion(this.x, this.y, 0);
					new Explosion(this.x + 30, this.y + 5, 0);
					GameScr.sm.addSmoke(this.x - 30, this.y + 5, 4);
					GameScr.sm.addSmoke(this.x, this.y, 4);
					GameScr.sm.addSmoke(this.x + 30, this.y + 5, 4);
				}
				else if (this.type == 15)
				{
					new Explosion(this.x, this.y + 20, 0);
					GameScr.sm.addSmoke(this.x, this.y, 4);
				}
				else if (this.type != 13)
				{
					if (this.type == 19)
					{
						GameScr.sm.addRock(this.x, this.y, CRes.random(4 + this.force / 3), CRes.random(-8 - this.force / 3, -5 - this.force / 3), 10);
					}
					else if (this.type == 22)
					{
						new Explosion(this.x - 30, this.y + 5, 0);
						new Explosion(this.x, this.y, 0);
						new Explosion(this.x + 30, this.y + 5, 0);
						GameScr.sm.addRock(this.x, this.y, CRes.random(4 + this.force / 3), CRes.random(-8 - this.force / 3, -5 - this.force / 3), 9);
					}
					else if (this.type == 35)
					{
						new Explosion(this.x - 15, this.y + 15, 0);
						new Explosion(this.x + 15, this.y + 15, 0);
					}
					else if (this.type == 37)
					{
						GameScr.electricEffect = true;
						GameScr.xElectric = this.x;
						GameScr.yElectric = this.y;
					}
					else if (this.type == 40)
					{
						GameScr.electricEffect = true;
						GameScr.xElectric = this.x;
						GameScr.yElectric = this.y;
					}
					else if (this.type == 54)
					{
						GameScr.freezeEffect = true;
						GameScr.xFreeze = this.x;
						GameScr.yFreeze = this.y;
					}
					else if (this.type == 50)
					{
						GameScr.suicideEffect = true;
						GameScr.xSuicide = this.x;
						GameScr.ySuicide = this.y;
						Camera.shaking = 2;
					}
					else if (this.type == 55)
					{
						GameScr.poisonEffect = true;
						GameScr.xPoison = this.x;
						GameScr.yPoison = this.y;
					}
					else if (this.type == 42)
					{
						for (int i = 0; i < PM.p.Length; i++)
						{
							CPlayer cPlayer = PM.p[i];
							if (cPlayer != null && cPlayer.gun == 16 && cPlayer.state != 5)
							{
								BM.lazerPosition.addElement(new Position(cPlayer.x, cPlayer.y, this.x, this.y));
							}
						}
						BM.activeUFOLazer = true;
					}
					else if (this.type == 45)
					{
						GameScr.sm.addLazer(PM.p[(int)this.whoShot].x, PM.p[(int)this.whoShot].y, this.x, this.y, 0);
						GameScr.electricEffect = true;
						GameScr.xElectric = this.x;
						GameScr.yElectric = this.y;
					}
					else if (this.type == 43)
					{
						new Explosion(this.x, this.y, 7);
					}
					else if (this.type == 44)
					{
						new Explosion(this.x, this.y, 9);
					}
					else if (this.type == 48)
					{
						new Explosion(this.x, this.y, 7);
					}
					else if (this.type == 51)
					{
						new Explosion(this.x, this.y, 12);
					}
					else if ((int)this.type == 60)
					{
						// Spawns a type-55 bullet at the impact point with a one-point path. On
						// its first update it is already at the last index, so it explodes at
						// once, or one tick later if high frame rate doubled its path to two
						// points.
						if (PM.p[(int)this.whoShot] != null)
						{
							short[] xArr = new short[]
							{
								(short)this.x
							};
							short[] yArr = new short[]
							{
								(short)this.y
							};
							GameScr.bm.bullets.addElement(new Bullet(55, xArr, yArr, this.whoShot));
						}
					}
					else if (GameScr.bm.critical == 0)
					{
						// Non-critical shots: type 49 gets Explosion 9 and every other type gets
						// Explosion 0.
						if (this.type == 49)
						{
							new Explosion(this.x, this.y, 9);
						}
						else
						{
							new Explosion(this.x, this.y, 0);
						}
					}
					else
					{
						if (this.type == 0)
						{
							new Explosion(this.x, this.y, 0);
							new Explosion(this.x - 35, this.y, 0);
							new Explosion(this.x + 35, this.y, 0);
						}
						else if (this.type == 10)
						{
							new Explosion(this.x, this.y, 7);
						}
						else if (this.type == 49)
						{
							// A critical type-49 shot adds three beams that start at random x
							// positions across the camera view, at y 0, and end at the impact
							// point.
							for (int j = 0; j < 3; j++)
							{
								BM.lazerPosition.addElement(new Position(CRes.random(Camera.x, CCanvas.w + Camera.x), 0, this.x, this.y));
							}
							BM.activeUFOLazer = true;
							new Explosion(this.x, this.y, 0);
						}
						else if (this.type == 20 || this.type == 9)
						{
							new Explosion(this.x, this.y, 7);
						}
						else
						{
							new Explosion(this.x, this.y, 0);
							GameScr.sm.addSmoke(this.x, this.y, 4);
						}
						Camera.shaking = 2;
					}
				}
				if (BM.isActiveTornado)
				{
					CRes.outz("voi rong ");
				}
			}
		}
		// Type 15 stays alive here, because update removes it at explDelay 26 after its repeated
		// explosions.
		if (this.type != 15)
		{
			Music.play(Music.EXPLOSION, 10f);
			GameScr.bm.removeBullet(this, true, this.x, this.y, this.x_Last, this.y_Last, this.whoShot);
		}
		// A pending position request is answered once, after the bullet has been handed off, and
		// then cleared.
		if (CPlayer.isGetPosition)
		{
			PM.getXYResult();
			CPlayer.isGetPosition = false;
		}
	}

	/// <summary>
	/// True only for types 4, 14, 16, 23 and 28.
	/// </summary>
	public static bool isFlagBull(int type)
	{
		return type == 4 || type == 14 || type == 16 || type == 23 || type == 28;
	}

	/// <summary>
	/// True only for the types that split mid-flight in update: 17 and 19.
	/// </summary>
	public static bool isDoubleBull(int type)
	{
		return type == 17 || type == 19;
	}

	/// <summary>
	/// Steps frmImg frames, so frmImg must be set. Going forward, types 3, 4 and 20 follow
	/// tickCount, type 55 advances on even gameTick values, and others advance by one, wrapping at
	/// frmImg.nFrame. Going left, a frame that has dropped below 0 wraps to the last frame on the
	/// next call.
	/// </summary>
	public void changeFramez(bool isLeftDirect)
	{
		if (!isLeftDirect)
		{
			if (this.type == 3)
			{
				this.curFrame = GameScr.tickCount / ((!CScreen.isUseHighFrameRate()) ? 2 : 4) % 2;
			}
			else if (this.type == 4)
			{
				this.curFrame = GameScr.tickCount / ((!CScreen.isUseHighFrameRate()) ? 2 : 4) % 2;
			}
			else if (this.type == 20)
			{
				this.curFrame = GameScr.tickCount / ((!CScreen.isUseHighFrameRate()) ? 2 : 4) % 2;
			}
			else if (this.type == 55)
			{
				if (CCanvas.gameTick % 2 == 0)
				{
					this.curFrame++;
				}
			}
			else if (!CScreen.highFrameRate())
			{
				this.curFrame++;
			}
			if (this.curFrame == this.frmImg.nFrame)
			{
				this.curFrame = 0;
				return;
			}
		}
		else
		{
			if (this.curFrame < 0)
			{
				this.curFrame = this.frmImg.nFrame - 1;
				return;
			}
			if (this.type == 4)
			{
				this.curFrame = GameScr.tickCount / ((!CScreen.isUseHighFrameRate()) ? 2 : 4) % 2;
				return;
			}
			if (!CScreen.highFrameRate())
			{
				this.curFrame--;
			}
		}
	}

	/// <summary>
	/// Emits one puff every fourth call: smokeDelay runs 1, 2, 3, and at 4 it emits and resets.
	/// smoke and blackSmoke share this counter.
	/// </summary>
	public void createSmoke(sbyte TYPE)
	{
		this.smokeDelay++;
		if (this.smokeDelay > 3)
		{
			GameScr.sm.addSmoke(this.x, this.y, TYPE);
			this.smokeDelay = 0;
		}
	}

	/// <summary>
	/// Draws the type-15 beam as a column from y -500 down to 20 px below the bullet, centred on x.
	/// As explDelay grows it narrows in stages: four layers below 15, three until 17, two until 20,
	/// one until 23, and none after.
	/// </summary>
	public void paintLazer(mGraphics g)
	{
		int extra = 20;
		int top = -500;
		int left = this.x - 10;
		if (this.explDelay < 15)
		{
			g.setColor(16771821);
			g.fillRect(left, top, 20, this.y + extra - top, false);
			g.setColor(16756407);
			g.fillRect(left + 2, top, 16, this.y + extra - top, false);
			g.setColor(16737907);
			g.fillRect(left + 5, top, 10, this.y + extra - top, false);
			g.setColor(15745615);
			g.fillRect(left + 8, top, 4, this.y + extra - top, false);
		}
		if (this.explDelay >= 15 && this.explDelay < 17)
		{
			g.setColor(16771821);
			g.fillRect(left + 3, top, 14, this.y + extra - top, false);
			g.setColor(16737907);
			g.fillRect(left + 5, top, 10, this.y + extra - top, false);
			g.setColor(15745615);
			g.fillRect(left + 8, top, 4, this.y + extra - top, false);
		}
		if (this.explDelay >= 17 && this.explDelay < 20)
		{
			g.setColor(16771821);
			g.fillRect(left + 6, top, 8, this.y + extra - top, false);
			g.setColor(15745615);
			g.fillRect(left + 8, top, 4, this.y + extra - top, false);
		}
		if (this.explDelay >= 20 && this.explDelay < 23)
		{
			g.setColor(16771821);
			g.fillRect(left + 8, top, 4, this.y + extra - top, false);
		}
	}

	/// <summary>
	/// These types draw the image that BulletForGun gives for the shooter's wp instead of img.
	/// </summary>
	public bool isWeaponBull()
	{
		return this.type == 0 || this.type == 11 || this.type == 1 || this.type == 2 || this.type == 10 || this.type == 9 || this.type == 19 || this.type == 17 || this.type == 21 || this.type == 49 || this.type == 18;
	}

	/// <summary>
	/// Smartphones draw the shield rotated by khienAngle. Other devices draw it unrotated.
	/// </summary>
	private void paintKhien(mGraphics g)
	{
		if (mSystem.isSmartPhone)
		{
			mGraphics.rotateImage(Bullet.imgKhien, this.khienAngle, g, this.x, this.y, true);
			return;
		}
		g.drawImage(Bullet.imgKhien, this.x, this.y, 3, false);
	}

	/// <summary>
	/// Draws nothing while the shooter has isGetGun set, while the shooter rides the bullet (the
	/// same test as in update), when notPaint is set, or for type 31. Captain and Loki shooters
	/// draw their replacement sprite and return before the normal image.
	/// </summary>
	public void paint(mGraphics g)
	{
		if (PM.p[(int)this.whoShot].isGetGun || (PM.p[(int)this.whoShot].isAvenger == 2 && ((PM.getCurPlayer().isUsedItem && (PM.getCurPlayer().itemUsed == 100 || PM.getCurPlayer().itemUsed == 0 || PM.getCurPlayer().itemUsed == 33 || PM.getCurPlayer().itemUsed == 32 || PM.getCurPlayer().itemUsed == 10 || PM.getCurPlayer().itemUsed == 3)) || !PM.p[(int)this.whoShot].isUsedItem)) || (this.notPaint || this.type == 31))
		{
			return;
		}
		// The super overlay cycles rows 0 to 4 of 32x32 cells, one row per paint call.
		if (this.isSuper)
		{
			this.sFrame++;
			if (this.sFrame == 5)
			{
				this.sFrame = 0;
			}
			g.drawRegion(Bullet.superShoot, 0, 32 * this.sFrame, 32, 32, 0, this.x, this.y, 3, false);
		}
		// For avenger 0 or 9, and for the others after their special sprites, the image is chosen
		// by isWeaponBull. It is null when BulletForGun has no entry, and then no sprite is drawn.
		Image image = null;
		if (PM.p[(int)this.whoShot].isAvenger == 0 || PM.p[(int)this.whoShot].isAvenger == 9)
		{
			image = (this.isWeaponBull() ? ((BulletForGun.getBull(PM.p[(int)this.whoShot].wp) != null) ? BulletForGun.getBull(PM.p[(int)this.whoShot].wp).bullImage : null) : this.img);
		}
		else
		{
			if (this.isCaptain)
			{
				if (!PM.p[(int)this.whoShot].isUsedItem)
				{
					this.paintKhien(g);
					return;
				}
				if (PM.p[(int)this.whoShot].is2TurnItem)
				{
					this.paintKhien(g);
					return;
				}
			}
			if (PM.p[(int)this.whoShot].isAvenger == 4 && !PM.p[(int)this.whoShot].isLokiCopy)
			{
				if (!PM.p[(int)this.whoShot].isUsedItem)
				{
					Bullet.frLoki.drawFrame(this.tLoki, this.x, this.y, 0, 3, g, false);
					return;
				}
				if (PM.p[(int)this.whoShot].is2TurnItem)
				{
					Bullet.frLoki.drawFrame(this.tLoki, this.x, this.y, 0, 3, g, false);
					return;
				}
			}
			image = (this.isWeaponBull() ? ((BulletForGun.getBull(PM.p[(int)this.whoShot].wp) != null) ? BulletForGun.getBull(PM.p[(int)this.whoShot].wp).bullImage : null) : this.img);
		}
		// An Iron Man 50 shooter firing type 1 swaps in the frame for shotIndex when SkillFx
		// returns one.
		if (this.type == 1 && SkillFx.isIronMan50(PM.p[(int)this.whoShot]))
		{
			Image frameImage = SkillFx.bulletFrame(this.shotIndex);
			if (frameImage != null)
			{
				image = frameImage;
			}
		}
		if (image != null)
		{
			if (!this.changeFrame)
			{
				if (!this.rotate && !this.rotateAround)
				{
					g.drawImage(image, this.x, this.y, 3, false);
				}
				else
				{
					mGraphics.rotateImage(image, this.de, g, this.x, this.y, true);
				}
			}
			else
			{
				// Cuts one horizontal strip. Example: a 40-px-high image with nFrame 2 and
				// curFrame 1 draws the strip from y 20 with height 20, using trans.
				g.drawRegion(image, 0, this.curFrame * mGraphics.getImageHeight(image) / this.nFrame, mGraphics.getImageWidth(image), mGraphics.getImageHeight(image) / this.nFrame, this.trans, this.x, this.y, 3, false);
			}
		}
		if (!this.lazerStop)
		{
			this.paintLazer(g);
		}
		// The lady laser advances inside paint, so these calls also move its state and may call
		// explode.
		if (this.type == 49 && this.isPaintLazer)
		{
			this.paintLazerGirl(g);
		}
	}

	/// <summary>
	/// Walks the integer line from (x1, y1) toward (x2, y2) and returns the first point where
	/// GameScr.mm.isLand is true, or null. Both endpoints are tested. Each step is diagonal when
	/// the error term crosses longest, and otherwise moves only along the major axis. When |dx|
	/// equals |dy| the y-major branch is taken and every step is diagonal.
	/// </summary>
	public static int[] getCollisionPoint(int x1, int y1, int x2, int y2)
	{
		int dx = x2 - x1;
		int dy = y2 - y1;
		int minorStepY = 0;
		int minorStepX = 0;
		int majorStepY = 0;
		int majorStepX = 0;
		if (dx < 0)
		{
			majorStepX = (minorStepX = -1);
		}
		else if (dx > 0)
		{
			majorStepX = (minorStepX = 1);
		}
		if (dy < 0)
		{
			majorStepY = -1;
		}
		else if (dy > 0)
		{
			majorStepY = 1;
		}
		int longest = Math.abs(dx);
		int shortest = Math.abs(dy);
		if (longest <= shortest)
		{
			longest = Math.abs(dy);
			shortest = Math.abs(dx);
			if (dy < 0)
			{
				minorStepY = -1;
			}
			else if (dy > 0)
			{
				minorStepY = 1;
			}
			minorStepX = 0;
		}
		// Trace for (0,0) to (4,2): longest 4, shortest 2, numerator starts at 2. The tested
		// points are (0,0), (1,1), (2,1), (3,2), (4,2). A zero-length line tests only the start
		// point.
		int numerator = longest >> 1;
		for (int i = 0; i <= longest; i++)
		{
			if (GameScr.mm.isLand(x1, y1))
			{
				return new int[]
				{
					x1,
					y1
				};
			}
			numerator += shortest;
			if (numerator >= longest)
			{
				numerator -= longest;
				x1 += majorStepX;
				y1 += majorStepY;
			}
			else
			{
				x1 += minorStepX;
				y1 += minorStepY;
			}
		}
		return null;
	}
}
