/*
 * Runs one firing turn from start to finish. setBullType stores the per-bullet path rows and
 * resets the shot state. Each call to update then starts the next volley through createShootInfo
 * and createBullet, releases staggered bullets on a frame countdown, and runs the special effects
 * armed by the active* methods. removeBullet records each impact in the shared static bum arrays
 * and, once no bullets and no volleys remain, calls endShootz and reports the impacts through
 * GameService.check_cross. Most effect state is static, so it is shared by every BM instance and
 * outlives any single shot.
 */
using System;

public class BM
{
    private const int bombangle = 0;
    private const sbyte bombForce = 5;
    /// <summary>
    /// Horizontal lead used in update: bombs drop once airPlaneX reaches x - 165. The same value is
    /// also written as a literal there, so the two must be changed together.
    /// </summary>
    public const int rangeActive = 165;
    /// <summary>
    /// Offsets that activeAirplane applies to the target point. They are also written there as
    /// literals (X - 400, Y - 320).
    /// </summary>
    public const int airPlaneStartX = 400;
    public const int airPlaneStartY = 320;
    public static Image airFighter;
    public static bool active = false;
    public MyVector bullets = new MyVector();
    /// <summary>
    /// Capacity of the four bum arrays. removeBullet writes slot nBum - 1 with no bound check, so
    /// one shot can record at most 20 impacts.
    /// </summary>
    private static int nArray = 20;
    public static int nBum = 0;
    /// <summary>
    /// Impact points for the current shot, cleared to -1 by createShootInfo. Only the _Last pair is
    /// sent to check_cross.
    /// </summary>
    public static int[] bumX = new int[nArray];
    public static int[] bumY = new int[nArray];
    public static int[] bumX_Last = new int[nArray];
    public static int[] bumY_Last = new int[nArray];
    public static bool isBombBalloon = false;
    public sbyte numShoot;
    private int x;
    private int y;
    public static int angle;
    public static sbyte force;
    private sbyte type;
    /// <summary>
    /// Frames left before the next staggered bullet. It is reloaded from delayBullType after each
    /// release.
    /// </summary>
    private sbyte delayBullCound = -1;
    private sbyte delayBullType = -1;
    /// <summary>
    /// Bullets still to release in the current volley. It starts equal to nBull, and update stops
    /// releasing when it drops to 1, because createShootInfo already made the first bullet.
    /// </summary>
    private int nDelayBull = 1;
    /// <summary>
    /// When false, update is releasing staggered bullets and will not start a new volley.
    /// </summary>
    private bool isEndDelayBull = true;
    private sbyte whoShot;
    private int nLazerDelay;
    private int nMeteorDelay;
    private int timedelay;
    private static bool isActiveAirFly;
    private static bool isActiveBomBay;
    private static bool isActiveLazer;
    public static bool isActiveTornado;
    private static bool isAciveExplore;
    private static bool isActiveEgg;
    private static bool isActiveMeteor;
    private static bool isActive4Missile;
    private static bool isActiveMissileRain;
    public int nBull;
    public static int airPlaneX;
    public static int airPlaneY;
    private int airPlaneVx;
    public static int airPlaneStartVx = 20;
    private static int lazerX;
    private static int lazerY;
    private static int tonardoX;
    private static int tonardoY;
    private static int exploreX;
    private static int exploreY;
    private static sbyte exploreForce;
    private static int exploreAngel;
    private static int exploreVx;
    private static int exploreVy;
    private static int eggX;
    private static int eggY;
    private static int meteorX;
    private static int meteorY;
    private static int meteorDesX;
    private static int meteorDesY;
    private static int missileXS;
    private static int missileYS;
    private static int missileXD;
    private static int missileYD;
    private static int missileP;
    private static int missleAngle;
    private static int mRainX;
    private static int mRainY;
    private int nWasShoot;
    private static int xChicken;
    private static int yChicken;
    public static int nOrbit;
    public static MyVector vTornado = new MyVector();
    public static bool allSendENDSHOOT = false;
    public static bool shootNextStep = true;
    public static MyVector lazerPosition = new MyVector();
    public static bool activeUFOLazer = false;
    /// <summary>
    /// One row per bullet, holding the path points for that bullet. The xHit/yHit rows are used
    /// only by bullet type 48.
    /// </summary>
    private short[][] xPaint;
    private short[][] yPaint;
    private short[][] xHit;
    private short[][] yHit;
    /// <summary>
    /// Next unused row in xPaint/yPaint. Types that build from fixed rows (0, 1, 12 and so on)
    /// leave it unchanged.
    /// </summary>
    private int bIndex;
    public static sbyte force2;
    public sbyte critical;
    public int idBullet;
    private bool isDouble;
    public static bool isPrepareShooting = false;
    private int tPrepareShoot = 0;
    
	/// <summary>
	/// Resets the shared active flag, so creating any BM also clears active for the others.
	/// </summary>
	public BM()
	{
        active = false;
        nBull = 0;
        numShoot = 0;
    }

	
	public static void loadImage()
	{
        airFighter = CCanvas.loadImage("/gui/fighter.png");
	}

	/// <summary>
	/// Arms a new shot without creating any bullet. The first volley starts on the next update
	/// call, which sees no bullets, nBull at 0 and numShoot above 0. It saves the current x/y in
	/// xChicken/yChicken so that a type 19 shot can restore them in removeBullet. Type 43 switches
	/// update to position-triggered release.
	/// </summary>
	public void setBullType(sbyte critical, sbyte whoShot, sbyte type, short[][] xPaint, short[][] yPaint, sbyte nShoot, sbyte force2, short[][] xHit, short[][] yHit, int idBullet)
	{
		this.type = type;
        this.xPaint = xPaint;
        this.yPaint = yPaint;
        this.xHit = xHit;
        this.yHit = yHit;
        this.critical = critical;
        this.idBullet = idBullet;
        xChicken = this.x;
        yChicken = this.y;
        this.whoShot = whoShot;
        BM.force2 = force2;
        BM.active = true;
        this.numShoot = nShoot;
        // isDouble is only ever set here, never cleared by this method.
        if (numShoot == 2)
        {
            this.isDouble = true;
        }
        this.nWasShoot = 1;
        bIndex = 0;
        allSendENDSHOOT = false;
        shootNextStep = true;
        endShoot = false;
        isBombBalloon = false;
        if (type == 43) {
            isBombBalloon = true;
        }
    }
    /// <summary>
    /// Starts one volley. It clears the impact arrays, creates the first bullet, and then sets
    /// nBull to the bullet count this type will produce. Types with a delay spread the rest over
    /// later frames. For example, type 11 with critical 0 gives nBull 5 and a 10-frame delay, so
    /// one bullet appears now and four more appear 10 frames apart.
    /// </summary>
    void createShootInfo()
    {
        CRes.outz("CReateBullet nShoot: " + numShoot);
        isEndDelayBull = true;
        nBum = 0;
        for (int i = 0; i < nArray; i++)
        {
            bumX[i] = -1;
            bumY[i] = -1;
            bumX_Last[i] = -1;
            bumY_Last[i] = -1;
        }
        CRes.outz("CReateBullet after nShoot: " + numShoot);
        createBullet(type);
        CRes.outz("CReateBullet xong");
        // Always true, so the camera step below is skipped only for type 43.
        bool isCountAtBull = true;
        // Which bullet the camera follows. Types 2 and 6 create three bullets at once, and the
        // camera takes the second one.
        int index = 0;
        switch (type)
        {
            case 0:
            case 32:
            case 40:
            case 41:
            case 48:
            case 49:
                nBull = 1;
                break;
            case 1:
                delayBullType = 10;
                isEndDelayBull = false;
                if (critical == 0) {
                    // Outside this range, or without the isIronMan50 condition, a normal type 1
                    // shot has 2 bullets. With it, the shot has 3.
                    if (whoShot < 0 || whoShot >= PM.p.Length || !SkillFx.isIronMan50(PM.p[whoShot])) {
                        nBull = 2;
                    }
                    else {
                        nBull = 3;
                    }
                } else {
                    nBull = 6;
                }
                break;
            case 2:
                // Type 2 creates all its bullets at once in createBullet (3, or 7 when critical is
                // 1), so these counts match what was added.
                index = 1;
                if (critical == 0) {
                    nBull = 3;
                }
                if (critical == 1) {
                    nBull = 7;
                }
                break;
            case 4:
                // Clears the airplane flags and moves the plane to its start values.
                isActiveAirFly = false;
                isActiveBomBay = false;
                BM.airPlaneX = BM.airPlaneStartX;
                BM.airPlaneY = BM.airPlaneStartVx;
                nBull = 2;
                break;
            case 5:
            case 36:
                nBull = 1;
                break;
            case 6:
                nBull = 3;
                index = 1;
                break;
            case 7:
            case 31:
                nBull = 1;
                break;
            case 8:
                nBull = 1;
                break;
            case 9:
                nBull = 4;
                break;
            case 10:
                if (critical == 0 || critical == 1)
                {
                    delayBullType = 10;
                    isEndDelayBull = false;
                    nBull = 3;
                }
                break;
            case 11:
                delayBullType = 10;
                isEndDelayBull = false;
                if (critical == 0)
                {
                    nBull = 5;
                }
                else
                {
                    nBull = 10;
                }
                break;
            case 16:
                nBull = 7;
                break;
            case 14:
                nBull = 2;
                break;
            case 13:
                nBull = 1;
                break;
            case 19:
                nBull = 1;
                break;
            case 23:
                nBull = 8;
                break;
            case 26:
                nBull = 5;
                break;
            case 17:
                nBull = 1;
                break;
            case 28:
                nBull = 14;
                break;
            case 30:
                nBull = 1;
                break;
            case 21:
                nBull = 1;
                break;
            case 25:
                nBull = 1;
                break;
            case 22:
                nBull = 1;
                break;
            case 33:
                delayBullType = 5;
                isEndDelayBull = false;
                nBull = 5;
                break;
            case 34:
                nBull = 1;
                break;
            case 35:
                nBull = 1;
                break;
            case 37:
                delayBullType = 5;
                isEndDelayBull = false;
                nBull = 4;
                break;
            case 42:
                nBull = 1;
                break;
            case 43:
                delayBullType = 11;
                isEndDelayBull = false;
                nBull = 10;
                break;
            case 44:
                delayBullType = 3;
                isEndDelayBull = false;
                nBull = 15;
                break;
            case 45:
                nBull = 1;
                break;
            case 47:
                delayBullType = 2;
                isEndDelayBull = false;
                nBull = 5;
                break;
            case 51:
                nBull = 1;
                break;
            case 50:
                nBull = 1;
                break;
            case 52:
                nBull = 1;
                break;
            case 58:
                nBull = 1;
                break;
            case 54:
                nBull = 1;
                break;
            case 55:
                nBull = 1;
                break;
            case 56:
                nBull = 3;
                break;
            case 57:
                nBull = 1;
                break;
            case 59:
                nBull = 2;
                break;
        }
        if (isCountAtBull && type != 43)
        {
            GameScr.cam.setBulletMode((Bullet)bullets.elementAt(index));
        }
        // Copies the counters so that update's countdown starts from a full delay.
        nDelayBull = nBull;
        delayBullCound = delayBullType;
    }
    /// <summary>
    /// Appends the bullet or bullets for Type, taking their paths from xPaint/yPaint. Once bIndex
    /// has used every row, it ends the shot instead. When the shooter is a BigBoss of type 2 or 1,
    /// bullet type 59 or 60 replaces Type.
    /// </summary>
    void createBullet(sbyte Type)
	{   
        CRes.outz("" + nBull + " ************** " + bIndex);
        // Stops a volley that asks for more rows than the server supplied. For example, with five
        // rows, the sixth call ends the shot.
        if (bIndex == xPaint.Length)
        {
            endShootz();
            return;
        }
        if (PM.p[(int)whoShot] != null && PM.p[(int)whoShot].GetType() == typeof(Assets.src.player.BigBoss))
        {
            if (PM.p[(int)whoShot].type == 2)
            { 
                this.bullets.addElement(new Bullet((sbyte)59, xPaint[bIndex], yPaint[bIndex], whoShot, idBullet)); 
                this.bIndex++;
                return;
            }
            else if (PM.p[(int)whoShot].type == 1)
            { 
                this.bullets.addElement(new Bullet((sbyte)60, xPaint[bIndex], yPaint[bIndex], whoShot, idBullet));
                this.bIndex++; 
                return;
            }
        }
        switch (Type)
		{
			case 0:
			case 49:
            {
                    Bullet bullet = new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot, idBullet);
                    this.bullets.addElement(bullet);
                    this.bIndex++;
                    return;
            }
            case 32:
            case 34:
            case 35:
            case 37:
            case 41:
            case 42:
            case 45:
            case 50:
            case 51:
            case 52:
            case 54:
            case 55:
            case 57:
            case 58:
            {
                    this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot));
                    this.bIndex++;
                    return;
            }
			case 48:
			{
                    this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot, xHit[bIndex], yHit[bIndex]));
                    this.bIndex++;
                    return;
			}
			case 43:
			{
                    this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot));
                    this.bIndex++;
                    return;
			}
			case 10: {
                    this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot, idBullet));
                    this.bIndex++;
                    return;
                }
		    case 1: {
                    Bullet bullet = new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot, idBullet);
                    // Each type 1 bullet carries its own row index as shotIndex.
                    bullet.shotIndex = bIndex;
                    this.bullets.addElement(bullet);
                    this.bIndex++;
                    return;
                }
            case 33:
            case 44:
            case 47: {
                    this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot));
                    this.bIndex++;
                    return;
                }
            case 11: {
                    CRes.outz("ID BULLET= " + idBullet + " @@@@@ bIndex=" + bIndex + " //// xP len=" + xPaint.Length + " , " + yPaint.Length);
                    this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot, idBullet));
                    this.bIndex++;
                    return;
                }
            case 2: {
					// The bullet count depends on critical: 0 gives 3, any other value gives 7.
					// These consume rows bIndex to bIndex+x-1.
					int x = (this.critical == 0) ? 3 : 7;
                    for (int i = 0; i < x; i++)
                    {
                        this.bullets.addElement(new Bullet(Type, xPaint[i + bIndex], yPaint[i + bIndex], whoShot, idBullet));
                    }
                    this.bIndex += x;
                    return;
                }
            case 56:
                {
                    for (int i = 0; i < 3; i++)
                    {
                        this.bullets.addElement(new Bullet(Type, xPaint[i + bIndex], yPaint[i + bIndex], whoShot));
                    }
                    this.bIndex += 3;
                    return;
                }
            case 3: {
                    // Uses row 1. This bullet is the bomb released by the airplane in update.
                    this.bullets.addElement(new Bullet(Type, xPaint[1], yPaint[1], whoShot));
                    GameScr.isDarkEffect = false;
                    return;
                }
            case 4: {
                    this.bullets.addElement(new Bullet(Type, xPaint[0], yPaint[0], this.whoShot));
                    return;
                }
            case 5:
            case 36: {
                    this.bullets.addElement(new Bullet(Type, xPaint[0], yPaint[0], this.whoShot));
                    return;
                }
            case 6: {
                    // Always reads rows 0 to 2 and does not advance bIndex.
                    for (int i = 0; i < 3; i++)
                    {
                        this.bullets.addElement(new Bullet(Type, xPaint[i], yPaint[i], whoShot, idBullet));
                    }
                    return;
                }
            case 7:
            case 31:
			{
					this.bullets.addElement(new Bullet(Type, xPaint[0], yPaint[0], whoShot));
					return;
			}
            case 8:
			{
					this.bullets.addElement(new Bullet(Type, xPaint[0], yPaint[0], whoShot));
					return;
			}
			case 9:
			{
                    for (int i = 0; i < 4; i++)
                    {
                        this.bullets.addElement(new Bullet(Type, xPaint[i + bIndex], yPaint[i + bIndex], whoShot, idBullet));
                    }
                    this.bIndex += 4;
                    return;
			}
			case 16:
			{
					this.bullets.addElement(new Bullet((sbyte)16, xPaint[0], yPaint[0], whoShot));
					return;
			}
			case 12:
			{
					// Mortar bullets use rows 1 to 6. Row 0 is not read here.
					for (int i = 1; i <= 6; i++)
					{
						this.bullets.addElement(new Bullet(Type, xPaint[i], yPaint[i], whoShot));
					}
					return;
			}
			case 14:
			case 40:
			{
					this.bullets.addElement(new Bullet(Type, xPaint[0], yPaint[0], whoShot));
					return;
			}
			case 15:
			{
					this.bullets.addElement(new Bullet(Type, xPaint[1], yPaint[1], whoShot));
					return;
			}
			case 19:
			{
                    this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot, idBullet));
                    this.bIndex++;
                    return;
			}
			case 13:
			case 17:
			{
                    this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot, idBullet));
                    this.bIndex++;
                    return;
			}
			// The egg is spawned mid-shot, after nBull was set. The increment keeps removeBullet's
			// per-bullet decrement from ending the shot early.
			case 20:
			{
                    this.bullets.addElement(new Bullet(Type, xPaint[this.bIndex], yPaint[this.bIndex], whoShot));
                    this.nBull++;
                    this.bIndex++;
                    return;
			}
			case 18:
			{
                    // After endShootz sets endShoot, no further type 18 bullets are created. When
                    // it does run, it takes three consecutive rows.
                    if (!endShoot)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot, idBullet));
                            this.bIndex++;
                        }
                    }
                    return;
			}
			case 21:
			{
                    this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot, idBullet));
                    this.bIndex++;
                    return;
			}
			case 22:
			{
                    this.bullets.addElement(new Bullet(Type, xPaint[bIndex], yPaint[bIndex], whoShot));
                    this.bIndex++;
                    return;
			}
			case 23:
			{
					this.bullets.addElement(new Bullet(Type, xPaint[0], yPaint[0], whoShot));
					return;
			}
			case 24:
			{
					for (int i = 1; i <= 7; i++)
					{
						this.bullets.addElement(new Bullet(Type, xPaint[i], yPaint[i], whoShot));
					}
					return;
			}
			case 25:
			{
					this.bullets.addElement(new Bullet(Type, xPaint[0], yPaint[0], whoShot));
					return;
			}
			case 26:
			{
					this.bullets.addElement(new Bullet(Type, xPaint[0], yPaint[0], whoShot));
					return;
			}
			case 27:
			{
					for (int i = 1; i <= 4; i++)
					{
						this.bullets.addElement(new Bullet(Type, xPaint[i], yPaint[i], whoShot));
					}
					return;
			}
			case 28:
			{
					this.bullets.addElement(new Bullet(Type, xPaint[0], yPaint[0], whoShot));
					return;
			}
			case 29:
			{
					for (int i = 1; i <= 13; i++)
					{
						this.bullets.addElement(new Bullet(Type, xPaint[i], yPaint[i], whoShot));
					}
					return;
			}
			case 30:
			{
					this.bullets.addElement(new Bullet(Type, xPaint[0], yPaint[0], whoShot));
					return;
			}
			// These types and any unlisted type add no bullet.
			case 38:
			case 39:
			case 46:
			case 53:
			{
					return;
			}
			default:
			{
					return;
			}
		}
	}
	
	/// <summary>
	/// Called every frame. It first runs the preparation wait, then moves all bullets, releases
	/// delayed bullets or starts the next volley, and finally steps each armed special effect.
	/// Effects armed by the active* methods take effect here, one frame after arming at the
	/// earliest.
	/// </summary>
	public void update()
	{   
		    if (isPrepareShooting)
		    {
			    tPrepareShoot++;
			    // The wait ends on the 36th frame. Until then the method returns early, so bullets
			    // and effects are frozen.
			    if (tPrepareShoot > 35)
			    {
				    isPrepareShooting = false;
				    tPrepareShoot = 0;

                    if (!BackgroundNew.lowGraphic)
                    {
                        PM.getCurPlayer().isLuaDauNong = true;
                    }

            }
			    return;
		    }
        for (int i = 0; i < bullets.size(); i++)
		{
			((Bullet)bullets.elementAt(i)).update();
		}
		
		if (!isEndDelayBull)
		{ if (!isBombBalloon) { 
            // Frame-timed release. With delayBullType 10, a bullet is created on every tenth frame
            // until nDelayBull falls to 1.
            delayBullCound = (sbyte)(delayBullCound - 1);
            if (delayBullCound == 0 && nDelayBull > 0)
            {
                createBullet(type);
                delayBullCound = delayBullType;
                nDelayBull--;
                if (nDelayBull <= 1)
                {
                    isEndDelayBull = true;
                    nDelayBull = 1;
                }
            }
        } else {
                CPlayer player = PM.p[whoShot];
                // A balloon bullet is released only when its row's first x point is within 50 of
                // the shooter's x. For example, with the shooter at 300, a row starting at 260
                // fires and one starting at 360 waits.
                if (xPaint[bIndex][0] <= player.x + 50 && xPaint[bIndex][0] >= player.x - 50) {
                    createBullet(type);
                    nDelayBull--;
                    if (nDelayBull <= 1) {
                        isEndDelayBull = true;
                        nDelayBull = 1;
                    }
                }
            }
        }
        else if (bullets.size() == 0 && nBull <= 0 && numShoot > 0 && !allSendENDSHOOT)
        {
            createShootInfo();
            numShoot = (sbyte)(numShoot - 1);
            nWasShoot += 1;
            if (nWasShoot == numShoot)
            {
                nWasShoot = 0;

            }
        }
        if (isActiveAirFly)
		{
            // Moves 20 per frame, or 10 at high frame rate, so the plane keeps the same speed over
            // time.
            BM.airPlaneX += !CScreen.isUseHighFrameRate() ? airPlaneStartVx : airPlaneStartVx / 2;
            // The bomb is created once per flight, when the plane is 165 left of this BM's x.
            if (!isActiveBomBay && BM.airPlaneX >= x - 165)
			{
				createBullet((sbyte) 3);
                GameScr.cam.setBulletMode((Bullet)bullets.elementAt(0));
                isActiveBomBay = true;
			}
			
			if (BM.airPlaneX >= MM.mapWidth)
			{
				isActiveAirFly = false;
			}
		}
        // The laser timer advances only when highFrameRate is false. At frame 10 the camera pans
        // to the column, and at frame 20 the type 15 bullet is created.
        if (isActiveLazer && !CScreen.highFrameRate())
		{ 
            nLazerDelay += 1;
			if (nLazerDelay == 10)
			{
                GameScr.cam.setTargetPointMode(lazerX, 100);
			}
			
			if (nLazerDelay == 20)
			{
				nLazerDelay = 0;
				isActiveLazer = false;
				createBullet((sbyte) 15);
                GameScr.cam.setLazerMode((Bullet)bullets.elementAt(0));
			}
		}
		
		// isActiveTornado mirrors whether any tornado exists. paint and tornadoTurnUpd both read
		// it.
		if (vTornado.size() != 0)
		{
			isActiveTornado = true;
			for (int i = 0; i < vTornado.size(); i++)
			{
				((Tornado)vTornado.elementAt(i)).update();
			}
		}
		else
		{
			isActiveTornado = false;
		}
		
		if (isAciveExplore)
		{
			isAciveExplore = false;
			createBullet((sbyte) 18);
			GameScr.cam.setBulletMode(((Bullet)bullets.elementAt(0)));
		}
		
		if (isActiveEgg)
		{
			isActiveEgg = false;
			createBullet((sbyte) 20);
			// The camera follows the egg just appended, but only when the egg position is above
			// -500 on both axes.
			if (eggX > -500 && eggY > -500)
			{
				GameScr.cam.setBulletMode((Bullet)bullets.elementAt(bullets.size() - 1));
			}
		}
		
		if (isActiveMeteor)
		{
			// The meteor bullets appear 20 frames after activeMeteor.
			nMeteorDelay += 1;
			if (nMeteorDelay == 20)
			{
				nMeteorDelay = 0;
				isActiveMeteor = false;
				createBullet((sbyte) 24);
				GameScr.cam.setMeteorMode((Bullet)bullets.elementAt(0));
			}

		}

		if (isActive4Missile)
		{
			isActive4Missile = false;
			createBullet((sbyte) 27);
            GameScr.cam.setBulletMode((Bullet)bullets.elementAt(0));
		}

		if (isActiveMissileRain)
		{
			isActiveMissileRain = false;
			createBullet((sbyte) 29);
            GameScr.cam.setMRainMode((Bullet)bullets.elementAt(0));
		}
		
		// Handles one queued laser every third tick. It draws the beam and makes explosions at the
		// target and at two random offsets: first up to ±35/±10 from the target, then up to
		// ±30/±10 from that point. The flag is cleared once the queue is empty.
		if (activeUFOLazer && CCanvas.gameTick % 3 == 0)
		{   
			if (lazerPosition.size() != 0)
			{
				Position position = (Position)lazerPosition.elementAt(0);
				GameScr.sm.addLazer(position.xF, position.yF, position.xT, position.yT, 1);
				int x = position.xT + CRes.random(- 35, 35);
				int y = position.yT + CRes.random(- 10, 10);
				Explosion a = new Explosion(position.xT, position.yT, (sbyte) 9);
				Explosion b = new Explosion(x, y, (sbyte) 9);
				Explosion c = new Explosion(x + CRes.random(- 30, 30), y + CRes.random(- 10, 10), (sbyte) 9);
				lazerPosition.removeElement(position);
			}
			else
			{
				activeUFOLazer = false;
			}
			
		}

	}

    /// <summary>
    /// Explodes every bullet at the same point. Each removal goes through removeBullet, so impact
    /// recording, the counters and end-of-shot reporting still run for each bullet.
    /// </summary>
    public void removeAll(int x, int y, int x_Last, int y_Last, sbyte whoShot)
    {
        while (bullets.size() > 0)
        {
            Bullet bullet = (Bullet)bullets.elementAt(0);
            removeBullet(bullet, true, x, y, x_Last, y_Last, whoShot);
        }
    }

    public void paint(mGraphics g)
	{ 
		for (int i = 0; i < bullets.size(); i++)
		{
			((Bullet)bullets.elementAt(i)).paint(g);
		}
		
		// The airplane bobs 0 to 2 pixels with gameTick.
		if (isActiveAirFly)
		{
			g.drawImage(airFighter, BM.airPlaneX, BM.airPlaneY + CCanvas.gameTick % 3, mGraphics.VCENTER | mGraphics.HCENTER, false);
		}
		
		// The beam shows only while nLazerDelay is between 6 and 19. It is 4 pixels wide and runs
		// from y = -100 down to lazerY.
		if (isActiveLazer && nLazerDelay > 5 && nLazerDelay < 20)
		{
            g.setColor(0xFFEAED);
            g.fillRect(lazerX - 2, -100, 4, lazerY + 100, false);
        }
		
		if (isActiveTornado)
		{
			for (int i = 0; i < vTornado.size(); i++)
			{
				((Tornado)vTornado.elementAt(i)).paint(g);
			}
		}
	}

        /// <summary>
        /// True while any type 20 bullet is in flight.
        /// </summary>
        public bool isHaveEgg() {
		    for (int i = 0; i < bullets.size(); i++)
		    {
			    Bullet bullet = (Bullet)bullets.elementAt(i);
			    if (bullet.type == 20)
			    {
				    return true;
			    }
            }
            return false;
        }

    /// <summary>
    /// Removes one bullet and updates the shot counters. The camera moves to the next remaining
    /// bullet, except for types 19 and 43. Impacts are recorded for bullet types that are not
    /// flags, and for every bullet when the shot type is 14. When both nBull and numShoot reach 0,
    /// the shot ends and the impacts are sent with check_cross.
    /// </summary>
    public void removeBullet(Bullet b, bool isExplode, int x, int y, int x_Last, int y_Last, sbyte whoShot)
    {
        bullets.removeElement(b);
        if (bullets.size() > 0)
        {
            Bullet i = (Bullet)bullets.elementAt(0);
            if (i.type != 19 && i.type != 43)
            {
                if (i.type == 29)
                {
                    GameScr.cam.setMRainMode(i);
                }
                else
                {
                    GameScr.cam.setBulletMode(i);
                }
            }
        }

        if (!Bullet.isFlagBull(b.type) || type == 14)
        {

            nBum++;

            // nBum is reset per volley in createShootInfo, so k indexes impacts from the current
            // volley only. A non-exploding removal still uses a slot, filled with -1.
            int k = nBum - 1;

            if (isExplode)
            {
                bumX[k] = x;
                bumY[k] = y;
                bumX_Last[k] = x_Last;
                bumY_Last[k] = y_Last;
            }
            else
            {
                bumX[k] = -1;
                bumY[k] = -1;
                bumX_Last[k] = -1;
                bumY_Last[k] = -1;
            }
        }

        if (Bullet.isFlagBull(b.type))
        {
            if (isExplode)
            {
                // An exploding flag bullet moves this BM's origin to the impact point. Later
                // effects such as activeExplore and the airplane then measure from there.
                this.x = x;
                this.y = y;
            }
            else
            {
                // Forces the decrement below to bring nBull to 0.
                nBull = 1;
            }
        }

        if (type == 19)
        {
            this.x = xChicken;
            this.y = yChicken;
        }
        nBull = (sbyte)(nBull - 1);

        if (nBull <= 0 && numShoot <= 0)
        {
            nBull = 0;
            numShoot = 0;
            // Only the local shooter sets allSendENDSHOOT, which stops update from starting
            // another volley.
            if (whoShot == GameScr.myIndex)
            {
                allSendENDSHOOT = true;
                shootNextStep = true;

            }

            if (numShoot == 0)
            {
                endShootz();
                // Sets a BigBoss shooter's state to 0 after its shot ends.
                if (PM.p[whoShot] != null && PM.p[whoShot].GetType() == typeof(Assets.src.player.BigBoss)) { 
                    PM.p[whoShot].state = 0;
                   }
            }

            mSystem.mNotify();
            GameService.gI().check_cross((sbyte)nBum, bumX_Last, bumY_Last);
        }
        CRes.outz("REMOVE " + bullets.size() + " nBull= " + nBull + " nBoom= " + nBum);
    }

    public static void removeTornado()
    {
        vTornado.removeAllElements();
    }

    /// <summary>
    /// Decrements each tornado's nturn counter. It does nothing unless update has seen at least one
    /// tornado.
    /// </summary>
    public void tornadoTurnUpd()
    {
        if (isActiveTornado)
        {
            for (int i = 0; i < vTornado.size(); i++)
            {
                ((Tornado)vTornado.elementAt(i)).nturn--;
            }
        }
    }
    private bool endShoot = false;

    /// <summary>
    /// Marks the shot finished and zeroes the counters. Setting endShoot blocks further type 18
    /// creation, and the call also advances the tornado turn counters.
    /// </summary>
    public void endShootz()
    {
        active = false;
        nBull = 0;
        numShoot = 0;
        endShoot = true;
        CPlayer.isStopFire = false;
        tornadoTurnUpd();
        CRes.outz("END SHOOT");
        CCanvas.lockNotify = true;
        CCanvas.tNotify = 0;
        CPlayer.closeMirror = true;
    }

    /// <summary>
    /// Starts the plane 400 left of and 320 above the target. The camera aims 180 left of the
    /// target.
    /// </summary>
    public void activeAirplane(int X, int Y)
    {
        isActiveAirFly = true;
        BM.airPlaneX = X - 400;
        BM.airPlaneY = Y - 320;
        GameScr.cam.setTargetPointMode(X - 180, Y - 320);
        GameScr.isDarkEffect = false;
    }

    public void activeLazer(int X, int Y)
    {
        isActiveLazer = true;
        lazerX = X;
        lazerY = Y;
        GameScr.cam.setTargetPointMode(X, Y);
    }

    public void activeTornado(int X, int Y)
    {
        vTornado.addElement(new Tornado(X, Y, 3));
        tonardoX = X;
        tonardoY = Y;
    }

    /// <summary>
    /// Arms the type 18 burst for the next update. exploreAngel combines the given angle with the
    /// direction from the target to this BM's origin. For example, an angle of 30 and a direction
    /// of 45 give 180 - 75 = 105. The stored force is half the given force.
    /// </summary>
    public void activeExplore(int XD, int YD, int X, int Y, int VX, int VY, int force, int angle)
    {
        isAciveExplore = true;
        exploreX = X;
        exploreY = Y;
        exploreVx = 0;
        exploreVy = 0;
        exploreForce = (sbyte)force;
        int vX1 = x - X;
        int vY1 = y - Y;
        int angel1 = CRes.angle(vX1, vY1);
        exploreForce = (sbyte)(force / 2);
        exploreAngel = 180 - (angle + angel1);
    }

    public void activeEgg(int X, int Y)
    {
        isActiveEgg = true;
        eggX = X;
        eggY = Y;
    }

    /// <summary>
    /// Unlike the other active* methods, this creates the type 12 bullets at once instead of on the
    /// next update. It moves this BM's origin 500 above the given point.
    /// </summary>
    public void activeMortarBum(int x, int y)
    {
        this.x = x;
        this.y = y - 500;
        createBullet((sbyte) 12);
    }

    public void active4Missle(int XSource, int YSource, int XDes, int YDes)
    {
        isActive4Missile = true;
        missileXS = XSource;
        missileYS = YSource;
        missileXD = XDes;
        missileYD = YDes;
        // Direction sign comes from the shared BM.angle: 1 when it is strictly between -90 and 90,
        // otherwise -1. The angle is mirrored for -1. For example, 120 gives missileP -1 and
        // missleAngle 60.
        missileP = (BM.angle < 90 && BM.angle > -90) ? 1 : -1;
        missleAngle = (missileP > 0) ? BM.angle : 180 - BM.angle;
    }

    /// <summary>
    /// The meteor starts at y = -30 above the target column. The angle argument is not stored.
    /// </summary>
    public void activeMeteor(int X, int Y, int angle)
    {
        isActiveMeteor = true;
        meteorX = X;
        meteorY = -30;
        meteorDesX = X;
        meteorDesY = Y;
    }

    /// <summary>
    /// Arms the type 29 missile rain for the next update, which also switches the camera to rain
    /// mode.
    /// </summary>
    public void activeMissleRain(int X, int Y)
    {
        isActiveMissileRain = true;
        mRainX = X;
        mRainY = Y;
    }
}
