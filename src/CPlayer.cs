/*
 * Holds the state of one character for the turn-based battle screen and for the RPG map screen:
 * position, facing, aim angle, shot power, HP, items, equipped part ids and the current animation
 * row. Each tick, update() (battle) or update2() (RPG) advances falling, scripted movement, HP
 * tweening, dust and the special boss and gift behaviours. input() and input2() read the CCanvas
 * key and pointer arrays to move, aim and charge a shot. A shot goes holdFire, then fire, then the
 * private shoot(), which sends it through GameService; the public shoot(...) overload applies the
 * shot data that comes back and passes the trajectories to GameScr.bm. Many static fields, such as
 * images, isShooting, the drag state and the item arrays, are shared by every instance.
 */
using System;

public class CPlayer {
    /// <summary>
    /// Gun and bullet ids held in gun and bulletType. Ids 0 to 19 also index angleLock.
    /// GUN_PINGPONG (10) and GUN_LASER_GIRL (9) are declared out of numeric order, and no constant
    /// uses id 15.
    /// </summary>
    public const sbyte NUM_GUN = 10;
    public const sbyte GUN_CANNON = 0;
    public const sbyte GUN_AK = 1;
    public const sbyte GUN_PROTON = 2;
    public const sbyte GUN_CHUOI = 3;
    public const sbyte GUN_ROCKET = 4;
    public const sbyte GUN_MORTAR = 5;
    public const sbyte GUN_CHICKEN = 6;
    public const sbyte GUN_BOOMERANG = 7;
    public const sbyte GUN_HAMMER = 8;
    public const sbyte GUN_PINGPONG = 10;
    public const sbyte GUN_LASER_GIRL = 9;
    public const sbyte GUN_BOMB_SMALL = 11;
    public const sbyte GUN_BOMB_BIG = 12;
    public const sbyte GUN_BUG_ROBOT = 13;
    public const sbyte GUN_ROBOT = 14;
    public const sbyte GUN_UFO = 16;
    public const sbyte GUN_BOSS_KHICAU = 17;
    public const sbyte GUN_BOSS_GUNKHICAU = 18;
    public const sbyte GUN_BOSS_BOMBKHICAU = 19;
    public const sbyte GUN_FAN1 = 20;
    public const sbyte GUN_BOSS_EYEKHICAU = 21;
    public const sbyte GUN_BOSS_SPIDER = 22;
    public const sbyte GIFT_1 = 23;
    public const sbyte GIFT_2 = 24;
    public const sbyte GHOST = 25;
    public const sbyte GHOST_2 = 26;
    /// <summary>
    /// Character type codes compared with the type field; die() checks T_HULK and T_IRONMAN to
    /// start the electric effect in place of notifying.
    /// </summary>
    public const sbyte T_NORMAL_HUMAN = 0;
    public const sbyte T_IRONMAN = 1;
    public const sbyte T_HULK = 2;
    public const sbyte T_THOR = 3;
    public const sbyte T_LOKI = 4;
    public const sbyte T_CAPTAIN = 5;
    public const sbyte T_WINTER_SOLIDIER = 6;
    public const sbyte T_HAWK_EYE = 7;
    public const sbyte T_ULTRON = 8;
    public const sbyte T_MONKEY = 9;
    public const sbyte flySpeed = 2;
    /// <summary>
    /// Direction codes used both for look (facing) and as the direction argument of the move
    /// methods. look is also passed straight to the drawing calls as the image transform. paintBody
    /// treats look 0 (RIGHT) as the unmirrored layout and mirrors every other value.
    /// </summary>
    public const int LEFT = 2;
    public const int RIGHT = 0;
    public const int UP = 1;
    public const int DOWN = 3;
    /// <summary>
    /// Values for state. update() switches on the raw numbers 0, 7 and 8. Across the file, 1 marks
    /// walking, 3 marks a charging shot, 2 is set on release, 4 after a shot and 5 on death.
    /// </summary>
    public const sbyte PSTATE_STAND = 0;
    public const sbyte PSTATE_MOVE = 1;
    public const sbyte PSTATE_AIM = 2;
    public const sbyte PSTATE_READYSHOOT = 3;
    public const sbyte PSTATE_SHOOT = 4;
    public const sbyte PSTATE_DIE = 5;
    public const sbyte PSTATE_WIN = 7;
    public const sbyte PSTATE_HURT = 8;
    public const sbyte PSTATE_CAPTURE = 9;
    public const sbyte PSTATE_JUMP = 10;
    /// <summary>
    /// Death-state codes. stateDie is compared with the literals 1 and 2, which have the same
    /// values as S_BLACK_DEATH and S_DIE: 1 draws image 1298 in place of the body, and 2 hides the
    /// body so that paintBiaMo can draw.
    /// </summary>
    public const sbyte S_ALIVE = 0;
    public const sbyte S_BLACK_DEATH = 1;
    public const sbyte S_DIE = 2;
    public const sbyte S_NULL = 3;

    /// <summary>
    /// Set in init from index parity: odd indexes get TEAM_YELLOW (false) and even ones TEAM_GREEN
    /// (true). paint compares it to show invisible players to their own side.
    /// </summary>
    public bool team;
    private bool isWaterBum;
    public static bool TEAM_GREEN = true;
    public static bool TEAM_YELLOW = false;
    public bool isBoss;
    public sbyte type;
    /// <summary>
    /// Static, so one flag covers every player. The private shoot() and the public shoot(...) set
    /// it; fall() clears it once a character drops more than 200 px below the map. While it is set,
    /// holdFire and holdFire2 return before charging.
    /// </summary>
    public static bool isShooting = false;
    public bool gunBack = false;
    public int tBack = 0;
    public bool shootFrame = false;
    public static bool isStopFall = false;
    public bool isFreeze = false;
    public bool isFly = false;
    public bool isBum = false;
    public string rankValue;
    public bool notPaintNormal;
    public bool flyPlayer = false;
    public bool earthwakeActive = false;
    public bool cantSee = false;
    public int clanID = 0;
    public static sbyte busyHammer;
    public static sbyte nHammer;
    /// <summary>
    /// Lowest aim angle allowed per gun id, read through lockAngle(). A right-facing shooter keeps
    /// angle at or above the value, a left-facing one at or below 180 minus it. Negative entries
    /// allow aiming below horizontal, so -45 lets a right-facing shooter aim down to -45. The array
    /// has 20 entries, so gun must stay in 0..19 wherever lockAngle() or initAngle runs.
    /// </summary>
    public static int[] angleLock = new int[] {-45, -45, -45, 30, 20, 0, -45, 1, -45, 20, 20, 0, 0, -45, 0, 0, -45, -45, -45, 30};
    public static bool isGetPosition = false;
    public int xBug = 0;
    public static Image robotArm = null;
    public static Image robotLeg = null;
    public static Image robotBody = null;
    public static Image robotInjured = null;
    public static Image gunkhicau = null;
    public static Image bomb = null;
    public static Image fan1 = null;
    public static Image fan2 = null;
    public static Image bombKhiCau = null;
    public static Image mainGun = null;
    public static Image eye = null;
    public static Image back_fan = null;
    public static Image front_fan = null;
    public static Image[] pImg = new Image[25];
    /// <summary>
    /// pH is used as a body height: explosions for used items spawn at y - pH/2, 17 px above the
    /// feet.
    /// </summary>
    public static int pW = 20;
    public static int pH = 35;
    /// <summary>
    /// sLook codes, a different numbering from LEFT/RIGHT. flyToPoint pairs sLook SRIGHT with look
    /// LEFT when heading right, and capturePlayer sets SDOWN.
    /// </summary>
    public static int SLEFT = 0;
    public static int SRIGHT = 1;
    public static int SUP = 2;
    public static int SDOWN = 3;
    public static Image injured = null;
    public static Image diamond = null;
    public static Image diamond2 = null;
    public static Image ghost = null;
    public static Image ghost2 = null;
    public static Image focus = null;
    public static Image imgfire = null;
    public static Image imgUFO = null;
    public static Image imgUFOFire = null;
    public static Image spider = null;
    public static Image web = null;
    private sbyte critical;
    public int idBullet;
    public bool ghostBit;
    public Image clanIcon;
    public static short[] angleLockMain = null;
    public static short[] heads = new short[] { 0, 6, 11, 16, 21 };
    public static short[] legs = new short[] { 1, 7, 13, 43, 23, 33, 38, 47, 18, 51 };
    public static short[] bodys = new short[] { 2, 8, 12, 42, 22, 34, 39, 46, 17, 50 };
    public static short[] hats = new short[] { 3, 9, 14, 44, 24, 35, 40, 48, 19, 52 };
    public static short[] wings = new short[] { 4, 10, 15, 45, 25, 36, 41, 49, 20, 53 };
    public static short[] wps = new short[] { 57, 58, 56, 55, 54, 27, 5 };
    /// <summary>
    /// Per-animation-row sprite layout, indexed [cf][slot][k]. There are 30 rows, matching cf
    /// values 0..29. paintBody reads slot 0 head, 1 leg, 2 body, 3 weapon, 4 hat and 5 wing. k 0
    /// picks the part's frame (index into Part.pi), k 1 is the x offset and k 2 the y offset from
    /// the feet. For example, row 0 draws the head with pi[0] at (x - 9, y - 33). When facing is
    /// not 0, paintBody subtracts the x offset instead, which mirrors the layout.
    /// </summary>
    public static int[][][] CharInfo = new int[][][] {
      new int[][] { new int[]{ 0, -9, -33 }, new int[]{ 0, -5, -8 }, new int[]{ 0, -6, -15 }, new int[]{ 5, -17, -24 }, new int[]{ 0, -9, -33 }, new int[]{ 0, -14, -20 }, new int[]{ 0, -17, -33 } },
      new int[][] { new int[]{ 0, -9, -32 }, new int[]{ 0, -5, -8 }, new int[]{ 0, -6, -14 }, new int[]{ 5, -17, -23 }, new int[]{ 0, -9, -32 }, new int[]{ 0, -14, -19 }, new int[]{ 0, -17, -32 } },
      new int[][] { new int[]{ 0, -4, -33 }, new int[]{ 1, -4, -11 }, new int[]{ 1, -3, -16 }, new int[]{ 3, -14, -44 }, new int[]{ 0, -4, -34 }, new int[]{ 0, -11, -21 }, new int[]{ 0, -14, -44 } },
      new int[][] { new int[]{ 0, -6, -32 }, new int[]{ 2, -7, -9 }, new int[]{ 2, -7, -16 }, new int[]{ 3, -16, -44 }, new int[]{ 0, -6, -33 }, new int[]{ 0, -13, -22 }, new int[]{ 0, -16, -44 } },
      new int[][] { new int[]{ 0, -5, -32 }, new int[]{ 3, -6, -9 }, new int[]{ 3, -4, -16 }, new int[]{ 3, -13, -44 }, new int[]{ 0, -5, -33 }, new int[]{ 0, -11, -22 }, new int[]{ 0, -13, -44 } },
      new int[][] { new int[]{ 0, -6, -33 }, new int[]{ 4, -8, -10 }, new int[]{ 4, -7, -16 }, new int[]{ 3, -15, -46 }, new int[]{ 0, -6, -34 }, new int[]{ 0, -14, -23 }, new int[]{ 0, -15, -46 } },
      new int[][] { new int[]{ 0, -8, -33 }, new int[]{ 5, -7, -10 }, new int[]{ 5, -6, -17 }, new int[]{ 3, -17, -46 }, new int[]{ 0, -8, -34 }, new int[]{ 0, -15, -22 }, new int[]{ 0, -17, -46 } },
      new int[][] { new int[]{ 0, -10, -33 }, new int[]{ 0, -6, -8 }, new int[]{ 0, -7, -15 }, new int[]{ 3, -19, -42 }, new int[]{ 0, -10, -33 }, new int[]{ 0, -15, -20 }, new int[]{ 0, -19, -42 } },
      new int[][] { new int[]{ 1, -12, -33 }, new int[]{ 0, -6, -8 }, new int[]{ 0, -7, -17 }, new int[]{ 3, -19, -44 }, new int[]{ 1, -13, -33 }, new int[]{ 0, -13, -20 }, new int[]{ 0, -19, -44 } },
      new int[][] { new int[]{ 1, -12, -33 }, new int[]{ 0, -6, -8 }, new int[]{ 5, -6, -17 }, new int[]{ 3, -16, -48 }, new int[]{ 1, -13, -33 }, new int[]{ 0, -13, -20 }, new int[]{ 0, -16, -48 } },
      new int[][] { new int[]{ 1, -12, -33 }, new int[]{ 0, -6, -8 }, new int[]{ 7, -6, -19 }, new int[]{ 1, -17, -30 }, new int[]{ 1, -13, -33 }, new int[]{ 0, -13, -20 }, new int[]{ 0, -17, -33 } },
      new int[][] { new int[]{ 0, -6, -32 }, new int[]{ 6, -7, -10 }, new int[]{ 6, -3, -15 }, new int[]{ 0, -15, -19 }, new int[]{ 0, -6, -33 }, new int[]{ 0, -14, -20 }, new int[]{ 0, -15, -33 } },
      new int[][] { new int[]{ 1, -8, -33 }, new int[]{ 6, -7, -10 }, new int[]{ 7, -3, -18 }, new int[]{ 1, -10, -27 }, new int[]{ 1, -10, -33 }, new int[]{ 0, -13, -19 }, new int[]{ 0, -12, -33 } },
      new int[][] { new int[]{ 2, -12, -30 }, new int[]{ 7, -7, -8 }, new int[]{ 8, -3, -18 }, new int[]{ 2, -9, -33 }, new int[]{ 1, -12, -30 }, new int[]{ 0, -13, -18 }, new int[]{ 0, -12, -33 } },
      new int[][] { new int[]{ 3, -12, -31 }, new int[]{ 7, -7, -8 }, new int[]{ 9, -2, -23 }, new int[]{ 3, -2, -43 }, new int[]{ 1, -14, -31 }, new int[]{ 0, -12, -18 }, new int[]{ 0, -14, -43 } },
      new int[][] { new int[]{ 3, -12, -32 }, new int[]{ 7, -7, -8 }, new int[]{ 9, -4, -24 }, new int[]{ 4, 2, -45 }, new int[]{ 1, -14, -32 }, new int[]{ 0, -11, -18 }, new int[]{ 0, -14, -43 } },
      new int[][] { new int[]{ 0, -7, -33 }, new int[]{ 6, -7, -10 }, new int[]{ 5, -4, -17 }, new int[]{ 5, -16, -28 }, new int[]{ 0, -7, -34 }, new int[]{ 0, -14, -22 }, new int[]{ 0, -15, -34 } },
      new int[][] { new int[]{ 0, -7, -33 }, new int[]{ 6, -7, -10 }, new int[]{ 5, -3, -14 }, new int[]{ 6, -11, -36 }, new int[]{ 0, -7, -34 }, new int[]{ 0, -15, -22 }, new int[]{ 0, -12, -36 } },
      new int[][] { new int[]{ 0, -6, -31 }, new int[]{ 6, -7, -10 }, new int[]{ 6, -3, -14 }, new int[]{ 0, -15, -18 }, new int[]{ 0, -6, -32 }, new int[]{ 0, -14, -19 }, new int[]{ 0, -15, -31 } },
      new int[][] { new int[]{ 0, -6, -32 }, new int[]{ 8, -3, -8 }, new int[]{ 6, -3, -15 }, new int[]{ 0, -15, -19 }, new int[]{ 0, -6, -33 }, new int[]{ 0, -14, -20 }, new int[]{ 0, -15, -32 } },
      new int[][] { new int[]{ 0, -6, -31 }, new int[]{ 9, -3, -7 }, new int[]{ 6, -3, -14 }, new int[]{ 0, -15, -18 }, new int[]{ 0, -6, -32 }, new int[]{ 0, -14, -19 }, new int[]{ 0, -15, -31 } },
      new int[][] { new int[]{ 0, -6, -30 }, new int[]{ 7, -7, -8 }, new int[]{ 6, -3, -13 }, new int[]{ 0, -15, -17 }, new int[]{ 0, -6, -31 }, new int[]{ 0, -14, -18 }, new int[]{ 0, -15, -30 } },
      new int[][] { new int[]{ 0, -6, -32 }, new int[]{ 8, -3, -8 }, new int[]{ 6, -3, -15 }, new int[]{ 0, -15, -19 }, new int[]{ 0, -6, -33 }, new int[]{ 0, -14, -20 }, new int[]{ 0, -15, -32 } },
      new int[][] { new int[]{ 0, -6, -32 }, new int[]{ 6, -7, -10 }, new int[]{ 6, -3, -15 }, new int[]{ 0, -17, -19 }, new int[]{ 0, -6, -33 }, new int[]{ 0, -14, -20 }, new int[]{ 0, -15, -33 } },
      new int[][] { new int[]{ 1, -8, -33 }, new int[]{ 6, -7, -10 }, new int[]{ 7, -3, -18 }, new int[]{ 1, -12, -26 }, new int[]{ 1, -10, -33 }, new int[]{ 0, -13, -19 }, new int[]{ 0, -12, -33 } },
      new int[][] { new int[]{ 2, -12, -30 }, new int[]{ 7, -7, -8 }, new int[]{ 8, -3, -18 }, new int[]{ 2, -11, -31 }, new int[]{ 1, -12, -30 }, new int[]{ 0, -13, -18 }, new int[]{ 0, -12, -33 } },
      new int[][] { new int[]{ 3, -12, -31 }, new int[]{ 7, -7, -8 }, new int[]{ 9, -2, -23 }, new int[]{ 3, -3, -41 }, new int[]{ 1, -14, -31 }, new int[]{ 0, -12, -18 }, new int[]{ 0, -14, -43 } },
      new int[][] { new int[]{ 3, -12, -32 }, new int[]{ 7, -7, -8 }, new int[]{ 9, -4, -24 }, new int[]{ 4, 2, -43 }, new int[]{ 1, -14, -32 }, new int[]{ 0, -11, -18 }, new int[]{ 0, -14, -43 } },
      new int[][] { new int[]{ 0, -7, -33 }, new int[]{ 6, -7, -10 }, new int[]{ 5, -4, -17 }, new int[]{ 5, -18, -29 }, new int[]{ 0, -7, -34 }, new int[]{ 0, -14, -22 }, new int[]{ 0, -15, -34 } },
      new int[][] { new int[]{ 0, -7, -33 }, new int[]{ 6, -7, -10 }, new int[]{ 5, -3, -14 }, new int[]{ 6, -13, -38 }, new int[]{ 0, -7, -34 }, new int[]{ 0, -15, -22 }, new int[]{ 0, -12, -36 } }
    };
    /// <summary>
    /// Marks the character built for this client in the RPG scene. paint2 uses it to pick the name
    /// font, doFireRPG to skip its own menu, and update2 to send moveRPG.
    /// </summary>
    public bool isMe;

    public static CPlayer myPlayer;
    public CPlayer charFocus;
    public Assets.src.rpg.Npc npcFocus;
    public Clan clan;
    public static Image[] fireIronMan;
    public bool isExplodeFlag;
    public bool isHawlSpecial;
    public bool isThorSpecial;
    public bool isCannonReady;
    public bool isCannonArmed;
    public bool isXeGioReady;
    public bool isThorHammer;
    public bool isUltronSpecial;
    public bool isLokiSpecial;
    public sbyte pointSeat;
    public bool captainReturn;
    public int xReturn;
    public int yReturn;
    /// <summary>
    /// Drag-aim state shared by all instances. When hasDrag is set, a pointer release fires only if
    /// the stored force values are above 0, and paintCrosshair draws GameScr.zoom3 at (xDrag,
    /// yDrag).
    /// </summary>
    public static bool hasDrag;
    public static bool isDrag;
    public static int xDrag;
    public static int yDrag;
    public FrameImage pFrameImg;

    public bool isJump;
    public int framebd_1 = 0;
    public int frameleg_1 = 0;
    public static Image bong;
    public static Image arrow = null;
    /// <summary>
    /// These four images load in the static initializer, that is, when CPlayer is first touched,
    /// and not in loadImage().
    /// </summary>
    public static Image bongbong = CCanvas.loadImage("/item/bongbong.png");
    public static Image gift_1 = CCanvas.loadImage("/item/box.png");
    public static Image gift_2 = CCanvas.loadImage("/item/box2.png");
    public static Image gift_empty = CCanvas.loadImage("/item/boxEmpty.png");
    public int x;
    public int y;
    public bool falling;
    /// <summary>
    /// Item slot ids, sized from PrepareScr.numCurItemSlot by init. UseItem writes -1 into a slot
    /// once it is used, except on level 7.
    /// </summary>
    public int[] item;
    public int CurSelectedItem = 0;
    public bool isUsedItem;
    public bool is2TurnItem;
    /// <summary>
    /// Force values from the last shot sent, copied by sendWaitForFire.
    /// </summary>
    public float lastForcePoint;
    public float lastForcePoint_2;
    /// <summary>
    /// Movement budget spent this turn and compared with MAX_MOVE_POINT. Ground steps add 1 and
    /// flying steps add 2, and each addition happens only when CScreen.highFrameRate() is false, so
    /// at the doubled frame rate roughly every other tick is counted.
    /// </summary>
    public float movePoint;
    public int IDDB;
    public sbyte index;
    public int rank = 0;
    public sbyte gun;
    public bool isAllowSendPosAfterShoot;
    public bool isActiveFall;
    public bool activeFallbyEx;
    /// <summary>
    /// Gate for the GameScr.pm.updatePlayerXY call that fall() makes when the player lands with
    /// item 23 active.
    /// </summary>
    public bool chophepGuiUpdateXY;
    public static Image imgBiaMo = null;
    public bool isSecondPower = false;
    public bool isDoublePower = false;
    public static Image imgDan = null;
    /// <summary>
    /// Charge of the first and second shot stages. They grow toward maxforce and maxforce2, or are
    /// set straight from the drag distance in holdFire2, and are cast to sbyte when sent.
    /// </summary>
    public float force = 0f;
    public float force_2 = 0f;
    /// <summary>
    /// Aim angle in degrees: 0 points right, 90 up and 180 left, since the crosshair is drawn at y
    /// - dy. angle2 is the opposite direction (angle ± 180) and places the zoom2 marker.
    /// </summary>
    public int angle;
    public int angle2;
    /// <summary>
    /// Pixel offsets along angle (dx, dy, dx3, dx4) and angle2 (dx2, dy2) at radii 50, 14 and 65.
    /// update recomputes them as radius * CRes.cos/sin &gt;&gt; 10, so those results are scaled by
    /// 1024.
    /// </summary>
    public int dx;
    public int dx2;
    public int dx3;
    public int dx4;
    public int dy;
    public int dy2;
    public int dy3;
    public int dy4;
    /// <summary>
    /// Tick counter shared by animMove, animWin and animHurt. activeHurt resets it, so a hurt
    /// always lasts its full 26 ticks.
    /// </summary>
    private int frameDelay = 0;
    public sbyte state;
    public int fspider = 0;
    public int MAX_MOVE_POINT;
    public bool active = false;
    private bool isSendM_autoDie = false;
    public int hp;
    public int maxhp;
    public int nextHP;
    public string hpText;
    private string expText;
    private string cupText;
    /// <summary>
    /// Charge added to force on each holdFire call before the ModMenu multiplier. 0.25 at 48 FPS or
    /// more and 0.5 below, so about 12 units per second either way (48 × 0.25 = 24 × 0.5). It is
    /// evaluated once, when the instance is created.
    /// </summary>
    private float powerSpeed = Main.FPS >= 48 ? 0.25f : 0.5f;
    public sbyte bulletType;
    private sbyte nShoot;
    /// <summary>
    /// currAngry is the rage value from the server; angryX eases toward it by 2 per tick in update,
    /// and isAngry is true only at exactly 100.
    /// </summary>
    public sbyte currAngry;
    public sbyte angryX;
    public bool isAngry;
    public bool isInvisible;
    public bool isVampire;
    public bool isRunSpeed;
    public bool isStopWind;
    public bool isPoison;
    public bool poisonEff;
    public int tPEff = 0;
    public bool isCom;
    /// <summary>
    /// Last position sent with GameService move or moveRPG. The input paths compare it with x and y
    /// to avoid sending a position that has not changed.
    /// </summary>
    public short lastx;
    public short lasty;
    /// <summary>
    /// Position that resetXYwhenNEXTTURN snaps back to. resetLastUpdateXY only updates it for the
    /// player whose index equals GameScr.myIndex.
    /// </summary>
    private int lastUpdateX;
    private int lastUpdateY;
    public string name;
    /// <summary>
    /// Fall speed in pixels per tick. fall() adds g (1) to it each counted tick, and update2 caps
    /// it at 20.
    /// </summary>
    private int vy = 0;
    /// <summary>
    /// Target position for computer-driven players. update and update2 walk toward nextx one step
    /// per tick and copy nexty once x has arrived.
    /// </summary>
    public int nextx;
    public int nexty;
    public bool isMove = false;
    public int w = 10;
    public int h = 40;
    /// <summary>
    /// Hero code. 1 and 8 make the character fly (isFlyAvenger), any value above 0 forces gun to
    /// isAvenger + 10, 2 keeps frame 0 while standing and keeps the weapon out while running, 5
    /// enables the returning image, and setLokiToDefault writes 4.
    /// </summary>
    public int isAvenger = 0;
    public sbyte indexOwner;
    public sbyte teamColor;
    public sbyte stateDie;
    public bool dieEffect = false;
    public int clipDie = 0;
    public int dyDie;
    private MyVector pos = new MyVector("pos");
    public bool isLokiCopy = false;
    public CPlayer pLoki;

    /// <summary>
    /// Tick counter inside the current frame sequence. Every updateFrame* method shares it, and
    /// each start of a new sequence resets it to 0.
    /// </summary>
    public int dem = 0;
    public bool isExplore = true;
    /// <summary>
    /// Frame sequences; each value is a cf row of CharInfo. fAngle (11..17) lists aim poses, and
    /// fFire (23..29) lists the matching firing poses by position, which updateFrameFire relies on.
    /// fGetGun and fRemoveGun play the same four rows in opposite orders.
    /// </summary>
    public int[] movez = new int[] { 2, 3, 4, 5, 6 };
    public int[] feStand = new int[] { 0, 1, 1, 0 };
    public int[] fRun = new int[] { 2, 3, 4, 5, 6 };
    public int[] fGetGun = new int[] { 7, 8, 9, 10 };
    public int[] fRemoveGun = new int[] { 10, 9, 8, 7 };
    public int[] fAngle = new int[] { 11, 12, 13, 14, 15, 16, 17 };
    public int[] fMove = new int[] { 18, 19, 20, 21, 22, 21, 20, 19 };
    public int[] fFire = new int[] { 23, 24, 25, 26, 27, 28, 29 };
    /// <summary>
    /// Idle animation state for action(): tF counts ticks in the idle stand, stat is the chosen
    /// sub-animation, and tRun counts ticks of running.
    /// </summary>
    private int tF = 0;
    private int stat = 0;
    private int tRun;
    private bool isAimUp;
    /// <summary>
    /// Vertical bob pattern cycled by countB for bossType 3. It holds three -1 and three +1 steps,
    /// so each 18-entry pass returns y to where it started.
    /// </summary>
    private int[] dbY = { -1, 0, 0, -1, 0, 0, -1, 0, 0, 1, 0, 0, 1, 0, 0, 1, 0, 0 };
    private int indexAngle;
    /// <summary>
    /// Start index into dbY, chosen at random per instance, so separate balloons start at different
    /// points of the bob.
    /// </summary>
    private int countB = CRes.random(0, 5);
    /// <summary>
    /// Crosshair alpha, kept within 125..250. Each move step of this client's player lowers it by
    /// 10, and each pointer-driven aim change in moveAngle raises it by 10.
    /// </summary>
    private int alpha = 250;
    /// <summary>
    /// Drawing y of the gift box. yGift_2 starts 30 px below MM.mapHeight, read when the instance
    /// is created, and rises from there when bossType is 6.
    /// </summary>
    private int yGift_1 = 0;
    private int yGift_2 = MM.mapHeight + 30;
    private int smokeDelayWhenDie = 100;
    public static int headIndex;
    public static int legIndex;
    public static int bodyIndex;
    public static int hatIndex;
    public static int wingIndex;
    public static int wpsIndex;
    /// <summary>
    /// Capture sequence: whoCapture indexes PM.p, capDown and capUp are the two phases run by
    /// capturePlayer, and capX/capY record the starting point to return to.
    /// </summary>
    public bool isCapture;
    private sbyte whoCapture = -1;
    private bool capUp = false;
    private bool capDown = false;
    public int capX;
    public int capY;
    public int playerHit;
    /// <summary>
    /// Start and target of a flight set by flyToPoint and followed by flyTo.
    /// </summary>
    private int xTo;
    private int yTo;
    private int xFrom;
    private int yFrom;
    public bool flyActive;
    /// <summary>
    /// Step taken by flyTo on the last tick.
    /// </summary>
    private int xa;
    private int ya;
    /// <summary>
    /// Set when flyTo arrives; yPoint then holds the first land pixel found below the arrival
    /// point, or the map height.
    /// </summary>
    public bool isPointActive;
    public int yPoint;
    private bool outMap;
    private bool up = true;
    private int va;
    private int vx;
    /// <summary>
    /// Extra downward camera offset while bulletType is 43; it grows by 2 px per tick and resets to
    /// 0 whenever the flight branch is not taken.
    /// </summary>
    private int camY;
    private bool down;
    /// <summary>
    /// Watchdog for isMove: after 200 ticks the position snaps to xToNow/yToNow.
    /// </summary>
    public int tMove = 0;
    /// <summary>
    /// Destination of flying movement and the position committed when a move ends. The flying
    /// branches step x2 and y toward it.
    /// </summary>
    public int xToNow;
    public int yToNow;
    public bool isSplash;
    public int ySplash;
    private int delay = 1;
    private bool isGift_1;
    private bool isGift_2;
    public bool getGift;
    /// <summary>
    /// Angle that the public shoot(...) reports for another player. update turns angle toward it by
    /// 10 degrees per tick while BM.isPrepareShooting is set.
    /// </summary>
    private int toAngle;
    private int timeCount;
    /// <summary>
    /// Counts ticks that an aim key is held. From 20 on, aimUp and aimDown change the angle by 2
    /// per tick instead of 1.
    /// </summary>
    private int delayCount = 0;
    private bool isDelay;
    public bool isHoldFire;
    public bool isHoldAngle;
    public bool isHoldMove;
    /// <summary>
    /// Ticks the pointer has been down. t == 1 identifies the first tick of a press on the fire
    /// button.
    /// </summary>
    private int t;
    public bool isMoveAvenger;
    public bool isPoint;
    /// <summary>
    /// Jump impulse for the RPG scene, subtracted from each fall step in update2 and lowered by 1
    /// per tick.
    /// </summary>
    public int vJump;
    /// <summary>
    /// Index into PM.p2 of the focused character in the RPG scene; -1 means none.
    /// </summary>
    public int target;
    public int z;
    public bool isPointerMove;
    public static bool keyChatNPC = false;
    private int cxSend;
    private int cySend;

    public bool isPointAvenger;
    public int xBugBack;
    public int yBugBack;
    public int bombIndex;
    /// <summary>
    /// Trajectory point arrays kept from the public shoot(...) when bulletType is 43.
    /// check_Spider_look reads _x[2][3] and _y[2][3] from them.
    /// </summary>
    public short[][] _x;
    public short[][] _y;
    public static int xSuper;
    public static int ySuper;
    public static bool isStopFire = false;
    public string KD;
    public string KDA;
    /// <summary>
    /// Set in init to x and y - 50.
    /// </summary>
    public static int xM;
    public static int yM;
    public static int frameM;
    public int frameC = 0;
    /// <summary>
    /// Shared mirror flags. Once closeMirror is set, paintPlayer2 clears both after tCl reaches 10.
    /// </summary>
    public static bool isMirror = false;
    public static bool closeMirror = false;
    public static int tCl;
    /// <summary>
    /// Rage flame animation: ta counts paint calls, and fa picks one of four 47-px rows of the lua
    /// sheet, advancing every second call.
    /// </summary>
    public int ta = 0;
    public int fa = 0;
    public int yT = 0;
    public static Image imgCircle = null;
    public static Image imgCircle_30 = null;
    public static Image imgCircle_20 = null;
    public static Image imgCircle_0 = null;
    public static Image imgCircle_45 = null;
    private int cx;
    private int cy;
    /// <summary>
    /// Part ids into CCanvas.parts for each body slot; -1 means that slot is not drawn. wp also
    /// selects the bullet through BulletForGun.getBull.
    /// </summary>
    public short head;
    public short leg;
    public short body;
    public short wp;
    public short hat;
    public short wing;
    private int cp1 = 0;
    /// <summary>
    /// Special behaviour selector, set by setBaloonBoss (3), setBaloonGun (4), setGift1 (5) and
    /// setGift2 (6). update and paintPlayer branch on it.
    /// </summary>
    public int bossType;
    public static Image khicau;
    public static Image giatreo;
    public static Image quat1;
    public static Image quat2;
    public int role;
    public bool isReady;
    public sbyte status;
    private int frameCount;
    /// <summary>
    /// Body tilt passed to g.rotate in paintBody. getPlayerAngle sets it from the ground slope, and
    /// paintBody zeroes it on the RPG screen.
    /// </summary>
    public int pAngle;
    public bool hpChangeVisible;
    private bool addExp;
    private bool addCup;
    public int exp;
    public int cup;
    /// <summary>
    /// Current CharInfo row, 0..29, chosen by the updateFrame* methods.
    /// </summary>
    public int cf;
    private int hpChangeAmount;
    private int dyhp;
    private int dyExp;
    private int dyCup;
    public int nQuanHam;
    private bool hpTang;
    /// <summary>
    /// hp at the start of the current HP change; painthpChange shows hp minus this.
    /// </summary>
    public int hpGoc;
    public int timer1;
    /// <summary>
    /// Ground probe point used by getPlayerAngle, separate from the lowercase nextx/nexty movement
    /// targets.
    /// </summary>
    private int nextX;
    private int nextY;
    /// <summary>
    /// Ground slope in degrees as computed by getPlayerAngle, either 0..45 or 315..360 after
    /// clamping. lastAngle keeps the previous value.
    /// </summary>
    public int lastAngle;
    public int currAngle;
    public bool isRemoveGun;
    public bool isGetGun;
    /// <summary>
    /// Sub-pixel x used for walking and flying. x is reset to (int) x2 after each step, and
    /// paintPlayer draws at x2.
    /// </summary>
    public float x2;
    /// <summary>
    /// Parallel tables: a level applies once exp reaches expToLevel at the same index. getLevelName
    /// and getStringLevel pick the last index reached, so the thresholds need to rise with the
    /// index.
    /// </summary>
    public static string[] strLevel;
    public static int[] expToLevel;
    public short imgLevel;
    public int perCent;
    public string stringLevel;
    public int currLv;
    public int frame;
    /// <summary>
    /// For bossType 5, the gift's growing fall speed. For bossType 6, the count of ticks the bubble
    /// has spent at its rest height.
    /// </summary>
    private int dyGift = 0;
    private int frameG;
    private int tG;
    public int nQuanHam2;
    public int xMuiTen;
    /// <summary>
    /// Shared bob counters for the static robot drawings; tB cycles 0..9.
    /// </summary>
    public static int deltaY;
    public static int tB;
    private static int deltaX;
    public static int tBalloon;
    public static int deltaBalloon;
    /// <summary>
    /// Static inventories shared by all instances. doFireRPG scans arrItemBody, arrItemBag,
    /// arrItemBalo and arrItemBox, so all four must be non-null before it runs.
    /// </summary>
    public static Item[][] arrItemShop;
    public static CPlayer[][] arrayTopPlayer;
    public static Item[] arrItemBag;
    public static Item[] arrItemBox;
    public static Item[] arrItemBody;
    public static Item[] arrItemBalo = new Item[0];
    public static int[] idItemBalo;
    public static short[] levelImage = null;
    /// <summary>
    /// Pending weapon change: updateChangeGun plays the put-away frames and then installs gunChage
    /// as wp.
    /// </summary>
    private bool isChangeGun;
    private short gunChage;
    public int xu;
    public int luong;
    public string strXu;
    public string strLuong;
    public short point;
    public static Item[] arrItemKhamNam = new Item[4];
    public static Item[] arrItemGhepNgoc = new Item[7];

    /// <summary>
    /// Muzzle flare after a shot: iLua runs 0..7 and is drawn as frame iLua &gt;&gt; 1 at (xLua,
    /// yLua).
    /// </summary>
    public bool isLuaDauNong;
    private int iLua;
    private int xLua;
    private int yLua;
    public static Image imgFire;
    public static FrameImage imgFireFlare;
    public static Image[][] imgDust;
    public static Image lua;
    public static Image buggun;
    public static Image bugbody;
    public static Image bugleg;
    /// <summary>
    /// Two dust puffs per character: slot 0 drifts left and slot 1 right. A state of -1 means idle;
    /// otherwise it is the frame 0..4.
    /// </summary>
    private int[] dustX;
    private int[] dustY;
    private int[] dustState;
    /// <summary>
    /// Airplane that carries a bossType 5 gift; isDrop is set once the plane passes x, and isLanded
    /// once the plane has left the view.
    /// </summary>
    private Airplane ap;
    private bool isDrop;
    private bool isLanded;
    public int avenger;
    public int power;

    /// <summary>
    /// Cap for force, read from ModMenu.lucMax on every access after ModMenu.ensureLoaded().
    /// holdFire and holdFire2 stop or clamp at it; maxforce2 does the same for force_2.
    /// </summary>
    private int maxforce { get { ModMenu.ensureLoaded(); return ModMenu.lucMax; } }
    private int maxforce2 { get { ModMenu.ensureLoaded(); return ModMenu.luc2Max; } }

    public bool isPaint = true;
    public int itemUsed = -1;
    /// <summary>
    /// Distance of the crosshair from the player, used for dx/dy.
    /// </summary>
    private int radius = 50;
    private int speedChangeAngle = 1;
    /// <summary>
    /// Simple frame counter used by animMove (4..5) and animWin (8..9), separate from cf.
    /// </summary>
    public int curFrame = 5;
    /// <summary>
    /// Facing. lookAngle, when not -1, overrides it for drawing and is updated by the aim code.
    /// </summary>
    public int look = CPlayer.LEFT;
    public int lookAngle = -1;
    private int hurtLook = LEFT;
    public int sLook = 1;
    /// <summary>
    /// Gravity added to vy per counted tick.
    /// </summary>
    private int g = 1;
    /// <summary>
    /// HP bar fill on a 0..25 scale. painthp scales it by 27/25, so 25 fills all 27 px.
    /// </summary>
    public int hpRectW = 25;
    /// <summary>
    /// HP points moved per tick by updateHPChange.
    /// </summary>
    public int vHP = 10;
    public sbyte runSpeed = 1;
    /// <summary>
    /// Largest slope tilt, in degrees, that getPlayerAngle allows.
    /// </summary>
    private int angleLimit = 45;

    /// <summary>
    /// The body assigns nothing, so every field keeps its initializer value. Unlike the
    /// parameterless constructor it does not call loadDust, so dustX, dustY and dustState stay
    /// null.
    /// </summary>
    public CPlayer(int IDDB, sbyte index, int X, int Y, bool isCom, int look, sbyte gunType, int maxHP) {
    }


    /// <summary>
    /// Resets the gift heights, loads the shared dust images once and this instance's two dust
    /// slots, then sets the default part ids. hat and wing are -1, so those slots are not drawn.
    /// </summary>
    public CPlayer() {
        this.yGift_1 = 0;
        this.yGift_2 = MM.mapHeight + 30;
        loadDust();
        this.head = 0;
        this.body = 17;
        this.leg = 1;
        this.wp = 5;
        this.hat = -1;
        this.wing = -1;
    }

    /// <summary>
    /// Hit test for a tap on this character: a 20×40 box centred on x and rising from the feet. At
    /// (100, 200) it covers x 90..110 and y 160..200. On a hit, PM.getMyPlayer2() drops its npc
    /// focus, focuses this character and targets its index.
    /// </summary>
    public bool isClickChar(int x1, int y1) {
        if (CRes.inRect(x1, y1, this.x - 10, this.y - 40, 20, 40)) {
            PM.getMyPlayer2().npcFocus = null;
            PM.getMyPlayer2().charFocus = this;
            PM.getMyPlayer2().target = index;
            return true;
        }

        return false;
    }

    /// <summary>
    /// True for hero codes 1 and 8, or for an object whose exact runtime type is BigBoss with type
    /// 2. The GetType comparison means subclasses of BigBoss do not qualify.
    /// </summary>
    public bool isFlyAvenger() {
        if(isAvenger == 1 || isAvenger == 8) {
            return true;
        }

        if(typeof(Assets.src.player.BigBoss) == this.GetType()) {
            if(this.type == 2) { 
                return true; 
            }
        }

        return false;
    }

    /// <summary>
    /// Ends a Loki copy: restores the part ids and maximum HP from pLoki, refills hp, resets the
    /// bar to full width and sets hero code 4. isLokiCopy is cleared even when pLoki is null, in
    /// which case nothing else changes.
    /// </summary>
    public void setLokiToDefault() {
        if(this.isLokiCopy) {
            this.isLokiCopy = false;
            if(pLoki != null) {
                this.head = pLoki.head;
                this.leg = pLoki.leg;
                this.body = pLoki.body;
                this.wp = pLoki.wp;
                this.hat = pLoki.hat;
                this.wing = pLoki.wing;

                this.maxhp = pLoki.maxhp;
                this.hp = this.maxhp;
                this.hpRectW = 25;
                this.isAvenger = 4;
                this.pLoki = null;
            }
        }
    }

    /// <summary>
    /// Loads the four flame frames once. paintBody indexes fireIronMan[0..3] for flying characters,
    /// so this must run before such a character is drawn.
    /// </summary>
    public static void initIronMan() {
        if(CPlayer.fireIronMan == null) {
            CPlayer.fireIronMan = new Image[4];
            for (int i = 0; i < 4; i++) {
                CPlayer.fireIronMan[i] = CCanvas.loadImage("/gui2/fire" + i + ".png");
            }
        }
    }

    /// <summary>
    /// Starts the returning-image effect from (X, Y). While isAvenger is 5, update moves that point
    /// 8 px per tick toward the player, and paintBody draws image 1889 there until it comes within
    /// 10 px on both axes.
    /// </summary>
    public void setCaptainReturn(int X, int Y) {
        this.xReturn = X;
        this.yReturn = Y;
        this.captainReturn = true;
    }

    /// <summary>
    /// Turns this character into the balloon boss (bossType 3) and loads its four images if they
    /// are not loaded yet. flyPlayer keeps fall() from moving it until it dies.
    /// </summary>
    public void setBaloonBoss() {
        if (CPlayer.khicau == null) {
            CPlayer.khicau = CCanvas.loadImage("/boss/than.png");
        }

        if (CPlayer.giatreo == null) {
            CPlayer.giatreo = CCanvas.loadImage("/boss/treo.png");
        }

        if (CPlayer.quat1 == null) {
            CPlayer.quat1 = CCanvas.loadImage("/boss/quat1.png");
        }

        if (CPlayer.quat2 == null) {
            CPlayer.quat2 = CCanvas.loadImage("/boss/quat2.png");
        }

        this.bossType = 3;
        this.flyPlayer = true;
        CRes.outz("SET BALOON TOON");
    }

    /// <summary>
    /// Marks a gunner hung under a balloon boss. The bossType 3 player at index - 1 or index - 2
    /// positions and draws it, and its own paintPlayer returns early.
    /// </summary>
    public void setBaloonGun() {
        this.flyPlayer = true;
        this.bossType = 4;
    }

    /// <summary>
    /// Loads the crosshair circles, arrow, flame sheet and other shared images. It must run before
    /// paintCrosshair, paintBiaMo or the rage flame in paintBody draws.
    /// </summary>
    public static void loadImage() {
        CPlayer.bong = CCanvas.loadImage("/gui2/bong.png");
        CPlayer.arrow = CCanvas.loadImage("/gui2/arrow.png");
        CPlayer.imgCircle = CCanvas.loadImage("/circle.png");
        CPlayer.imgCircle_30 = CCanvas.loadImage("/circle_60.png");
        CPlayer.imgCircle_20 = CCanvas.loadImage("/circle_70.png");
        CPlayer.imgCircle_0 = CCanvas.loadImage("/circle_90.png");
        CPlayer.imgCircle_45 = CCanvas.loadImage("/circle_135.png");
        CPlayer.lua = CCanvas.loadImage("/eff/lua.png");
        CPlayer.imgBiaMo = CCanvas.loadImage("/Small/Small1299.png");
        CPlayer.imgDan = CCanvas.loadImage("/gui2/dan.png");
    }

    /// <summary>
    /// A new random 50..100 on every call. action compares tF with a fresh value each tick, so the
    /// idle wait varies and has no fixed length.
    /// </summary>
    public int randomTime() {
        return CRes.random(50, 100);
    }

    /// <summary>
    /// Takes the weapon part from the template of body slot 5. arrItemBody[5] must be set.
    /// </summary>
    public void resetEquip() {
        this.wp = arrItemBody[5].template.part;
    }

    /// <summary>
    /// Idle animation loop, one step per call, with no movement. After a random wait in stat 0 it
    /// rolls a sub-animation: 1 puts the gun away and then runs (stat 4), 2 sweeps the aim from 250
    /// down to 100 and back in steps of 10, and 3 draws the gun and returns to standing. Flying
    /// characters always stay in stat 0 and only play the stand frames.
    /// </summary>
    public void action() {
        if (this.stat == 0) {
            this.tF++;
            if (this.tF > this.randomTime()) {
                if (!this.isFlyAvenger()) {
                    // The roll can also return 0, which leaves the character standing until the
                    // next wait ends.
                    this.stat = (byte) CRes.random(0, 3);
                    switch (this.stat) {
                        case 1:
                            this.dem = 0;
                            this.cf = this.fRemoveGun[0];
                            this.isRemoveGun = true;
                            break;

                        case 2:
                            this.dem = 0;
                            this.cf = this.fAngle[0];
                            this.angle = 250;
                            this.isHoldAngle = true;
                            this.isAimUp = true;
                            break;

                        case 3:
                            this.dem = 0;
                            this.cf = this.fGetGun[0];
                            this.isGetGun = true;
                            break;
                    }
                } else {
                    this.stat = 0;
                }

                this.tF = 0;
            }
        }

        if (!this.isFlyAvenger()) {
            switch (this.stat) {
                case 0:
                    this.updateFrameStand();
                    break;

                case 1:
                    // When the put-away frames end, stat moves to 4 and running begins.
                    if (!this.isRemoveGun) {
                        this.stat = 4;
                        this.updateFrameRun();
                    } else {
                        this.updateFrameRemoveGun();
                    }

                    break;

                case 2:
                    if (this.isAimUp) {
                        // Sweeps up by 10 per tick (15 ticks from 250 to 100), then down again;
                        // reaching 250 ends the sweep.
                        if (this.angle > 100) {
                            this.angle -= 10;
                            this.updateFrameAngle();
                        } else {
                            this.isAimUp = false;
                        }
                    } else if (this.angle < 250) {
                        this.angle += 10;
                        this.updateFrameAngle();
                    } else {
                        this.stat = 0;
                        this.updateFrameStand();
                        this.isHoldAngle = false;
                    }

                    break;

                case 3:
                    if (!this.isGetGun) {
                        this.stat = 0;
                        this.updateFrameStand();
                    } else {
                        this.updateFrameGetGun();
                    }

                    break;

                // Runs until tRun passes a random threshold, then starts the draw-gun sequence as
                // stat 3, which returns to standing when it finishes.
                case 4:
                    this.tRun++;
                    if (this.tRun > this.randomTime()) {
                        this.dem = 0;
                        this.cf = this.fGetGun[0];
                        this.isGetGun = true;
                        this.tRun = 0;
                        this.stat = 3;
                    } else {
                        this.updateFrameRun();
                    }

                    break;
            }
        } else {
            this.isMoveAvenger = true;
            this.updateFrameStand();
        }
    }

    /// <summary>
    /// Advances the run cycle. ticksPerFrame doubles at the high frame rate so the real-time speed
    /// stays the same. With 3, dem counts 0..12 and dem / 3 gives indexes 0..4; the last entry (dem
    /// 12) shows for a single tick. The footstep sound plays when dem is 0, once per loop.
    /// </summary>
    public void updateFrameRun() {
        int ticksPerFrame = !CScreen.isUseHighFrameRate() ? 3 : 6;

        if (this.dem == 0) {
            Music.play(Music.FOOTSTEP, 10f);
        }

        this.dem++;

        if (this.dem > ((this.fRun.Length - 1) * ticksPerFrame)) {
            this.dem = 0;
        }

        this.cf = this.fRun[this.dem / ticksPerFrame];
        this.frame = this.cf;
    }

    /// <summary>
    /// Same scheme for the eight-entry walk cycle: with 4 ticks per frame, dem runs 0..28.
    /// </summary>
    public void updateFrameMove() {
        int ticksPerFrame = !CScreen.isUseHighFrameRate() ? 4 : 8;

        if (this.dem == 0) {
            Music.play(Music.FOOTSTEP, 10f);
        }

        this.dem++;

        if (this.dem > ((this.fMove.Length - 1) * ticksPerFrame)) {
            this.dem = 0;
        }

        this.cf = this.fMove[this.dem / ticksPerFrame];
        this.frame = this.cf;
    }

    /// <summary>
    /// Standing loop over feStand; with 5 ticks per frame, dem runs 0..15. No sound plays.
    /// </summary>
    public void updateFrameStand() {
        int ticksPerFrame = !CScreen.isUseHighFrameRate() ? 5 : 10;

        this.dem++;
        if (this.dem > ((this.feStand.Length - 1) * ticksPerFrame)) {
            this.dem = 0;
        }

        this.cf = this.feStand[this.dem / ticksPerFrame];
        this.frame = this.cf;
    }

    /// <summary>
    /// Plays all four draw frames for ticksPerFrame ticks each, then clears isGetGun and switches
    /// to the matching aim pose through updateFrameAngle. dem is incremented before it is read, so
    /// the first frame shows one tick fewer than the others.
    /// </summary>
    public void updateFrameGetGun() {
        int ticksPerFrame = !CScreen.isUseHighFrameRate() ? 3 : 6;

        this.dem++;

        if (this.dem >= (this.fGetGun.Length * ticksPerFrame)) {
            this.dem = 0;
            this.isGetGun = false;
            this.updateFrameAngle();
        } else {
            this.cf = this.fGetGun[this.dem / ticksPerFrame];
        }
    }

    /// <summary>
    /// Same timing for putting the gun away; when it finishes, cf stays on the last row (7), a
    /// gunless pose.
    /// </summary>
    public void updateFrameRemoveGun() {
        int ticksPerFrame = !CScreen.isUseHighFrameRate() ? 3 : 6;

        this.dem++;

        if (this.dem >= (this.fRemoveGun.Length * ticksPerFrame)) {
            this.dem = 0;
            this.isRemoveGun = false;
        } else {
            this.cf = this.fRemoveGun[this.dem / ticksPerFrame];
        }
    }

    /// <summary>
    /// True when cf is an aim, move or fire row. Stand, run, draw and put-away rows count as
    /// gunless, which tells callers whether to start the draw animation or jump straight to an aim
    /// pose.
    /// </summary>
    public bool isFrameWithGun() {
        for (int i = 0; i < this.fAngle.Length; i++) {
            if (this.cf == this.fAngle[i]) {
                return true;
            }
        }

        for (int j = 0; j < this.fMove.Length; j++) {
            if (this.cf == this.fMove[j]) {
                return true;
            }
        }

        for (int k = 0; k < this.fFire.Length; k++) {
            if (this.cf == this.fFire[k]) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Position of frame in fAngle, or -1. The public shoot(...) stores it so updateFrameFire can
    /// pick the firing row at the same position.
    /// </summary>
    public int getIndexByFrame(int frame) {
        for (int i = 0; i < this.fAngle.Length; i++) {
            if (frame == this.fAngle[i]) {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Picks the aim pose (cf 11..17) from the aim angle plus the ground slope. A slope of 315..359
    /// counts as negative, so angle 120 on slope 350 gives 120 - 10 = 110, which falls to cf 15.
    /// With lowGraphic the slope is ignored and the pose is computed for 0 or 180. When the aim
    /// crosses vertical, lookAngle flips so the sprite faces the aim side.
    /// </summary>
    public void updateFrameAngle() {
        dem = 0;
        lookAngle = look;
        int aimAngle = ((angle + ((currAngle <= 45) ? currAngle : -(360 - currAngle))));
        if (BackgroundNew.lowGraphic) {
            aimAngle = ((lookAngle != 0) ? 180 : 0);
        }

        // Left-side aims, angle 90..255. Larger angles point further down, so above 225 the
        // deepest pose (cf 17) is used.
        if (((angle <= 255) && (angle >= 90))) {
            if ((aimAngle > 225)) {
                cf = 17;
            } else if ((aimAngle > 200)) {
                cf = 16;
            } else if ((aimAngle > 170)) {
                cf = 11;
            } else if ((aimAngle > 150)) {
                cf = 12;
            } else if ((aimAngle > 130)) {
                cf = 13;
            } else if ((aimAngle > 110)) {
                cf = 14;
            } else {
                cf = 15;
                // Aims at or below 90 inside the left range end up pointing right, so the sprite
                // faces right and the checks below remap the pose.
                if ((aimAngle <= 90)) {
                    lookAngle = 0;
                }
            }

            if ((lookAngle == 0)) {
                if ((aimAngle < 40)) {
                    cf = 12;
                } else if ((aimAngle < 60)) {
                    cf = 13;
                } else if ((aimAngle < 80)) {
                    cf = 14;
                }
            }
        } else if (((angle >= -45) && (angle <= 89))) {
            if ((aimAngle > 70)) {
                CRes.outz(("angle = " + aimAngle));
                cf = 15;
                // Above 90 the aim points left, so the sprite faces left.
                if ((aimAngle > 90)) {
                    lookAngle = 2;
                }

            } else if ((aimAngle > 60)) {
                cf = 14;
            } else if ((aimAngle > 30)) {
                cf = 13;
            } else if ((aimAngle > 10)) {
                cf = 12;
            } else if ((aimAngle > -10)) {
                cf = 11;
            } else if ((aimAngle > -40)) {
                cf = 16;
            } else {
                cf = 17;
            }

            if ((lookAngle == 2)) {

                if ((aimAngle > 140)) {
                    cf = 12;
                } else if ((aimAngle > 120)) {
                    cf = 13;
                } else if ((aimAngle > 100)) {
                    cf = 14;
                }

            }
        }

        // Keeps angle2 opposite angle: 30 gives 210, and 200 gives 20.
        if (((angle - 180) >= 0)) {
            angle2 = (angle - 180);
        } else {
            angle2 = (angle + 180);
        }
    }

    /// <summary>
    /// Places the character for a new match. Every position copy (x, x2, nextx, xToNow, lastx,
    /// lastUpdateX and the cap and M values) is set to the spawn point, so update sees no pending
    /// move. falling is set, so the first update drops the character onto the ground. hp, the item
    /// slots, the rage and the move budget start fresh. Flying characters spawn 10 px lower.
    /// </summary>
    public void init(int X, int Y, bool isCom, int look, int maxHP, int maxMove) {
        if (isFlyAvenger()) Y += 10;

        this.isCom = isCom;
        this.look = look;
        team = (index % 2 != 0) ? CPlayer.TEAM_YELLOW : CPlayer.TEAM_GREEN;
        CRes.outz(("ID BULLET = " + idBullet + " gun= " + gun));
        falling = true;
        activeFallbyEx = false;
        chophepGuiUpdateXY = true;
        x = X;
        y = Y;
        xM = x;
        yM = (y - 50);
        capX = X;
        capY = Y;
        lastUpdateX = X;
        lastUpdateY = Y;
        nextx = X;
        nexty = Y;
        lastx = (short) x;
        lasty = (short) y;
        itemUsed = -1;
        isRunSpeed = false;
        isInvisible = false;
        is2TurnItem = false;
        isUsedItem = false;
        item = new int[(int) PrepareScr.numCurItemSlot];
        maxhp = maxHP;
        hp = maxhp;
        hpGoc = maxHP;
        isPoison = false;
        this.MAX_MOVE_POINT = maxMove;
        this.currAngry = 0;
        isAngry = false;
        this.hpRectW = 25;
        this.xToNow = x;
        this.yToNow = y;
        this.x2 = (float) x;
        this.isExplodeFlag = false;
        this.stateDie = 0;
    }

    /// <summary>
    /// Moves the character without touching HP, items or flags, setting the same position copies as
    /// init and starting a fall. update2 uses it to settle a computer-driven character on its
    /// target.
    /// </summary>
    public void init2(int X, int Y) {
        x = X;
        y = Y;
        xM = x;
        yM = (y - 50);
        capX = X;
        capY = Y;
        lastUpdateX = X;
        lastUpdateY = Y;
        this.x2 = (float) x;

        nextx = X;
        nexty = Y;
        lastx = (short) x;
        lasty = (short) y;

        this.xToNow = x;
        this.yToNow = y;

        falling = true;
        this.isExplodeFlag = false;
    }

    /// <summary>
    /// Sets gun from the weapon's bullet (hero codes override it with isAvenger + 10) and the
    /// starting aim from angleLock. Facing right uses the lock, or 0 when the lock is negative;
    /// facing left uses 180 - lock. A lock of 30 gives 30 or 150, and a lock of -45 gives 0 or 225.
    /// If the weapon has no bullet entry, nothing changes.
    /// </summary>
    public void initAngle() {
        BulletForGun bull = BulletForGun.getBull(wp);
        if (bull != null) {
            this.gun = bull.bullType;
            if (this.isAvenger > 0) {
                this.gun = (sbyte) (this.isAvenger + 10);
            }
            if (look == 0) {
                if (CPlayer.angleLock[gun] >= 0) {
                    angle = CPlayer.angleLock[gun];
                } else {
                    angle = 0;
                }
            } else {
                angle = 180 - CPlayer.angleLock[gun];
            }
            CRes.outz(("gun= " + gun + "my angle= " + angle + " ----------------------------------------------"));
        }
    }

    /// <summary>
    /// Starts a capture by PM.p[whoCapture]; capturePlayer then runs the descend and lift phases.
    /// </summary>
    public void capture(sbyte whoCapture) {
        isCapture = true;
        this.whoCapture = whoCapture;
        capDown = true;
        this.capX = x;
        this.capY = y;
    }

    /// <summary>
    /// Records a ghost hit and the player number it came from.
    /// </summary>
    public void ghostHit(int player) {
        this.ghostBit = true;
        this.playerHit = player;
    }

    /// <summary>
    /// One tick of the capture. First this character drops 6 px per tick until it is 24 px above
    /// PM.p[whoCapture]. Then it rises 6 px per tick, pulling that player along 24 px below, until
    /// it is back at capY. From y 100 with the other player at 200, the drop takes 13 ticks and
    /// ends clamped at 176. Normal falling is suspended for the whole sequence.
    /// </summary>
    public void capturePlayer() {
        if (!this.isCapture) {
            return;
        }
        this.falling = false;
        this.sLook = CPlayer.SDOWN;
        if (this.capDown) {
            this.y += 6;
            if (this.y >= PM.p[this.whoCapture].y - 24) {
                this.y = PM.p[this.whoCapture].y - 24;
                this.capDown = false;
                this.capUp = true;
            }
        }
        if (this.capUp) {
            this.y -= 6;
            PM.p[this.whoCapture].y = this.y + 24;
            PM.p[this.whoCapture].nexty = this.y + 24;
            if (this.y <= this.capY) {
                this.y = this.capY;
                this.nexty = this.capY;
                this.capUp = false;
                this.isCapture = false;
                CCanvas.lockNotify = true;
            }
        }
    }

    /// <summary>
    /// True when deep consecutive pixels going down from (x, y) are all land; false at the first
    /// gap. A deep of 0 returns true.
    /// </summary>
    public bool checkMapDeep(int deep, int x, int y) {
        int yCheck = y;
        for (int i = 0; i < deep; i++) {
            if (GameScr.mm.isLand(x, yCheck)) {
                yCheck++;
            } else {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when each of width columns, starting at x - width / 2, has height land pixels below y.
    /// A width of 4 at x 100 tests columns 98..101.
    /// </summary>
    public bool isBestLocation(int x, int y, int width, int height) {
        int xCheck = x - (width / 2);
        for (int i = 0; i < width; i++) {
            if (this.checkMapDeep(height, xCheck, y)) {
                xCheck++;
            } else {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True unless 60 pixels of land lie directly under the feet.
    /// </summary>
    public bool isChangeLocation() {
        if (this.checkMapDeep(60, this.x, this.y)) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Converts a polar step into a screen offset. y is negated because screen y grows downward. At
    /// angle 90 and distance 8, sin scaled by 1024 gives -(8 × 1024) &gt;&gt; 10 = -8, an 8-px step
    /// up.
    /// </summary>
    public Position move(int angle, int dis) {
        int moveX = (dis * CRes.cos(CRes.fixangle(angle))) >> 10;
        int moveY = -(dis * CRes.sin(CRes.fixangle(angle))) >> 10;

        return new Position(moveX, moveY);
    }

    /// <summary>
    /// Starts a flight toward (xT, yT), recording the start point for flyTo's wrap-around.
    /// </summary>
    public void flyToPoint(int xT, int yT) {
        this.flyActive = true;
        this.xTo = xT;
        this.yTo = yT;
        this.xFrom = this.x;
        this.yFrom = this.y;

        if (this.xTo > this.xFrom) {
            this.sLook = CPlayer.SRIGHT;
            this.look = CPlayer.LEFT;
        } else {
            this.sLook = CPlayer.SLEFT;
            this.look = CPlayer.RIGHT;
        }
    }

    /// <summary>
    /// One step of a flight at speed pixels per tick. Passing MM.mapWidth moves the flyer to x -100
    /// and retargets the start point, so the flight re-enters from the left. On arriving within
    /// speed/2 on both axes it snaps to the target, scans down for the first land pixel into
    /// yPoint, marks the point active and adds 2 seconds to GameScr.time.
    /// </summary>
    public void flyTo(int speed) {
        if (x >= MM.mapWidth) {
            x = -100;
            this.xTo = this.xFrom;
            this.yTo = this.yFrom;
            this.camY = 0;
        }

        int distX = this.xTo - this.x;
        int distY = this.y - this.yTo;
        int flyAngle = CRes.angle(distX, distY);

        if (distX < 0) {
            this.look = CPlayer.LEFT;
        } else {
            this.look = CPlayer.RIGHT;
        }

        this.xa = this.move(flyAngle, speed).x;
        this.ya = this.move(flyAngle, speed).y;

        this.x += this.xa;
        this.y += this.ya;

        if (this.x < (this.xTo + (speed / 2)) && this.x >= (this.xTo - (speed / 2)) && this.y < (this.yTo + (speed / 2)) && this.y >= (this.yTo - (speed / 2))) {
            this.x = this.xTo;
            this.y = this.yTo;
            this.yPoint = this.yTo;

            while (!GameScr.mm.isLand(this.x, this.yPoint) && this.yPoint < MM.mapHeight) {
                this.yPoint++;
            }

            this.bulletType = -1;
            this.isPointActive = true;
            this.flyActive = false;
            GameScr.time.seconds += 2;
            CCanvas.tToWait = 20;
            CCanvas.tNotify = 0;
            CCanvas.lockNotify = true;
        }

        this.x2 = this.x;
    }

    /// <summary>
    /// Per-tick battle update. The order matters: death effects, hero gun id, returning image,
    /// flying pose and remote aim easing come first. A splash descent replaces everything else.
    /// Otherwise flare, dust and HP tween run, then either the weapon swap or the full branch: boss
    /// and gift behaviour, shot recoil, flight or state animation, crosshair offsets, computer
    /// walking, delayed fall, fall, angle clamping, poison, arrival detection and the move
    /// watchdog.
    /// </summary>
    public virtual void update() {
        // While dyDie > 0, every third tick spawns a dust puff on each side of the feet. clipDie
        // grows to 25, which paintBiaMo uses to reveal its image.
        if (this.dieEffect) {
            if (this.dyDie > 0) {
                if (this.dyDie % 3 == 0) {
                    this.startDust(CPlayer.RIGHT, this.x - 6, this.y + 3);
                    this.startDust(CPlayer.LEFT, this.x + 6, this.y + 3);
                }

                this.dyDie--;
            }

            if (this.clipDie < 25) {
                this.clipDie++;
            }
        }

        // Re-applied every tick, so a hero always fires bullet id isAvenger + 10; for example,
        // code 1 gives 11.
        if (this.isAvenger > 0) {
            this.gun = (sbyte) (this.isAvenger + 10);
        }

        // Moves the returning image 8 px per tick toward the player and stops it once it is within
        // 10 px on both axes.
        if ((this.isAvenger == 5) && (this.captainReturn)) {
            int returnAngle = CRes.angle(this.x - this.xReturn, this.yReturn - this.y);
            int stepX = this.move(returnAngle, 8).x;
            int stepY = this.move(returnAngle, 8).y;
            this.xReturn += stepX;
            this.yReturn += stepY;

            if (CRes.abs(this.xReturn - this.x) <= 10 && CRes.abs(this.yReturn - this.y) <= 10) {
                this.captainReturn = false;
            }
        }

        if (this.isFlyAvenger()) {
            if (this.isMoveAvenger) {
                if (this.state == 0 || this.state == 1) {
                    this.updateFrameStand();
                }
            } else {
                this.updateFrameAngle();
            }
        }

        if (this.isAvenger == 2 && this.state == CPlayer.PSTATE_STAND) {
            this.frame = 0;
        }

        // Another player's aim turns toward toAngle by 10 degrees per tick without overshooting:
        // from 30 to 55 it goes 40, 50, 55.
        if (this != PM.getMyPlayer() && BM.isPrepareShooting && this.toAngle != this.angle) {
            int angleDiff = this.toAngle - this.angle;

            if (angleDiff < 0) {
                this.angle -= 10;

                if (this.angle < this.toAngle) {
                    this.angle = this.toAngle;
                }
            } else if (angleDiff > 0) {
                this.angle += 10;

                if (this.angle > this.toAngle) {
                    this.angle = this.toAngle;
                }
            }

            if (this.isFrameWithGun()) {
                this.updateFrameAngle();
            }
        }

        // Splash descent for characters with IDDB of at least 2000000000: 5 px per tick until
        // within 5 px of ySplash, then it snaps there and takes the aim pose.
        if ((this.isSplash) && (this.IDDB >= 2000000000) && (this.y != this.ySplash)) {
            this.updateFrameStand();
            if ((this.y + 5) < this.ySplash) {
                this.y += 5;
            } else {
                this.state = CPlayer.PSTATE_STAND;
                this.updateFrameAngle();
                this.y = this.ySplash;
                this.isSplash = false;
            }

            this.nexty = this.y;
            this.yToNow = this.y;
        } else {
            this.updateLuaDauNong();
            this.updateDust();
            this.updateHPChange();
            if (this.isChangeGun) {
                this.updateChangeGun();
            } else {
                if (PM.curP == GameScr.myIndex) {
                    // Rage bar animation, +2 per tick up to currAngry, run only while PM.curP
                    // equals GameScr.myIndex.
                    if (this.angryX < this.currAngry) {
                        this.angryX += 2;
                    }

                    if (this.angryX > this.currAngry) {
                        this.angryX = this.currAngry;
                    }
                }

                // Balloon boss. When dead (state 5) it sinks 3 px per tick with a random explosion
                // every 5 ticks. Its gunners at index + 1 and index + 2 are pinned 20 px to each
                // side and 50 px below, following the same dbY bob.
                if (this.bossType == 3) {
                    if (this.state == 5) {
                        this.y += 3;
                        this.falling = false;
                        if (CCanvas.gameTick % 5 == 0) {
                            new Explosion(CRes.random(this.x - 50, this.x + 50), CRes.random(this.y - 40, this.y), (sbyte) 0);
                        }
                    }

                    for (int i = 0; i < PM.p.Length; i++) {
                        if (PM.p[i] != null) {
                            if (PM.p[i].bossType == 4) {
                                if (PM.p[i].index == (this.index + 1)) {
                                    PM.p[i].x = this.x - 20;
                                    PM.p[i].y = this.y + 50 + this.dbY[this.countB];
                                }

                                if (PM.p[i].index == (this.index + 2)) {
                                    PM.p[i].x = this.x + 20;
                                    PM.p[i].y = this.y + 50 + this.dbY[this.countB];
                                }
                            }

                            if (PM.p[i].index == (this.index + 2)) {
                                PM.p[i].x = this.x + 20;
                                PM.p[i].y = this.y + 50 + this.dbY[this.countB];
                            }
                        }
                    }
                }

                // Airplane gift drop. When the plane passes the gift's x, the drop starts. When
                // the plane is more than 100 px left of the camera it is removed and the gift
                // counts as landed. Until then the camera follows the gift.
                if (this.bossType == 5) {
                    if (this.ap != null) {
                        if (this.ap.x < this.x) {
                            this.isDrop = true;
                        }
                        if (this.ap.x < (Camera.x - 100)) {
                            CCanvas.gameScr.airplanes.removeElement(this.ap);
                            this.ap = null;
                            this.isLanded = true;
                            GameScr.cam.setPlayerMode(PM.curP);
                        }
                    }

                    if (!this.isLanded) {
                        if (this.ap == null && this.isDrop) {
                            GameScr.cam.setPlayerMode(PM.curP);
                        } else {
                            GameScr.cam.setTargetPointMode(this.x, this.y);
                        }

                        // The fall accelerates by 1 px per tick: after n ticks it has fallen
                        // n(n+1)/2 px. From 100 px above it would reach 105 on tick 14, so it
                        // clamps to y there and explodes.
                        if (this.isDrop && this.yGift_1 < this.y) {
                            this.dyGift++;
                            if ((this.yGift_1 + this.dyGift) > this.y) {
                                this.dyGift = 0;
                                this.yGift_1 = this.y;
                                new Explosion(this.x, this.yGift_1, (sbyte) 1);
                            } else {
                                this.yGift_1 += this.dyGift;
                            }
                        }
                    }

                    // On death the gift explodes once; getGift blocks repeats.
                    if (this.state == 5 && !this.getGift) {
                        this.getGift = true;
                        new Explosion(this.x, this.y, (sbyte) 1);
                    }
                }

                // Bubble gift rising from below the map at 9 px per tick with the camera on it.
                // Once at y it is clamped there every tick while dyGift counts, and after 41 such
                // ticks it switches to a bob of ±3 px at 1 px per tick.
                if (this.bossType == 6) {
                    this.falling = false;
                    if (!this.isGift_2) {
                        this.yGift_2 -= 9;
                        GameScr.cam.setTargetPointMode(this.x, this.yGift_2);
                        if (this.yGift_2 < this.y) {
                            this.dyGift++;
                        }

                        if (this.yGift_2 < this.y) {
                            this.yGift_2 = this.y;
                            if (this.dyGift > 40) {
                                this.isGift_2 = true;
                                GameScr.cam.setPlayerMode(PM.curP);
                            }
                        }
                    } else {
                        if (this.up) {
                            this.yGift_2--;
                        }

                        if (this.down) {
                            this.yGift_2++;
                        }

                        if (this.yGift_2 < (this.y - 3)) {
                            this.down = true;
                            this.up = false;
                        }

                        if (this.yGift_2 > (this.y + 3)) {
                            this.down = false;
                            this.up = true;
                        }
                    }

                    if (this.state == 5 && !this.getGift) {
                        this.getGift = true;
                        new Explosion(this.x, this.y, (sbyte) 1);
                    }
                }

                // Recoil pose: the firing row is shown for 10 ticks after a shot, then the aim
                // pose returns.
                if (this.gunBack) {
                    this.tBack++;
                    this.updateFrameFire();
                    if (this.tBack == 10) {
                        this.tBack = 0;
                        this.gunBack = false;
                        this.updateFrameAngle();
                    }
                }

                // Bullet 43 pans the camera 2 px further below the player each tick.
                if (this.bulletType == 43) {
                    this.camY += 2;
                    GameScr.cam.setTargetPointMode(this.x, this.y + this.camY);
                }

                // A flying balloon boss skips the ground logic that follows.
                if ((this.flyActive) && (this.bossType == 3)) {
                    this.flyTo(5);
                } else {
                    this.camY = 0;
                    switch (this.state) {
                        case 0:
                            this.updateCharStand();
                            break;

                        case 8:
                            this.animHurt();
                            break;

                        case 7:
                            this.animWin();
                            break;
                    }

                    if (this.state != 1) {
                        this.x2 = (float) this.x;
                    }

                    // Crosshair offsets derived from the 1024-scaled trig: at angle 0, dx is 50
                    // and dy is 0.
                    this.dx = ((this.radius * CRes.cos(this.angle)) >> 10);
                    this.dy = ((this.radius * CRes.sin(this.angle)) >> 10);
                    this.dx2 = ((this.radius * CRes.cos(this.angle2)) >> 10);
                    this.dy2 = ((this.radius * CRes.sin(this.angle2)) >> 10);
                    this.dx3 = ((14 * CRes.cos(this.angle)) >> 10);
                    this.dy3 = ((14 * CRes.sin(this.angle)) >> 10);
                    this.dx4 = ((65 * CRes.cos(this.angle)) >> 10);
                    this.dy4 = ((65 * CRes.sin(this.angle)) >> 10);

                    // Computer-driven walking toward nextx. It stops when x and y match exactly,
                    // or within 2 px with the speed item, then moves one step per tick and copies
                    // nexty once x has arrived.
                    if (this.isCom && !this.isFlyAvenger() && !this.flyPlayer && !this.isJump) {
                        if ((CRes.abs(this.nextx - this.x) == 0 && !this.isRunSpeed) || (CRes.abs(this.x - this.nextx) <= 2 && this.isRunSpeed)) {
                            if ((CRes.abs(this.nexty - this.y) == 0 && !this.isRunSpeed) || (CRes.abs(this.nexty - this.y) <= 2 && this.isRunSpeed)) {
                                if (this.isMove || this.state == 1 || this.state == 0) {
                                    this.state = CPlayer.PSTATE_STAND;
                                    this.updateFrameStand();
                                }
                            }
                        }

                        if ((this.nextx < this.x) && (!this.falling)) {
                            CRes.outz(("x= " + this.x + " nextx= " + this.nextx));
                            this.move(CPlayer.LEFT);
                        } else if ((this.nextx > this.x) && (!this.falling)) {
                            this.move(CPlayer.RIGHT);
                        }

                        if (((this.nextx == this.x) && (this.nexty != this.y) && (this.state == 0) && (!this.falling))) {
                            this.y = this.nexty;
                        }
                    }

                    // A fall triggered by an explosion waits until BM.active is false, then starts
                    // with isActiveFall so landing allows a position send.
                    if (this.activeFallbyEx && !BM.active) {
                        this.falling = true;
                        this.activeFallbyEx = false;
                        this.isActiveFall = true;
                    }

                    if (this.falling) {
                        this.fall();
                    }

                    // The player at GameScr.myIndex gets its angle pulled back inside the lock
                    // bound every tick unless an item is active.
                    if (!this.isUsedItem && this.index == GameScr.myIndex) {
                        this.angleReset();
                    }

                    // Poison effect: particles every second tick for 20 ticks, then the flag
                    // clears.
                    if (this.poisonEff) {
                        this.tPEff++;
                        if (this.tPEff == 20) {
                            this.tPEff = 0;
                            this.poisonEff = false;
                            CCanvas.lockNotify = true;
                        }

                        if (CCanvas.gameTick % 2 == 0) {
                            new Explosion(CRes.random(this.x - 10, this.x + 10), CRes.random(this.y - 20, this.y + 2), (sbyte) 10);
                        }
                    }

                    // Arrival handling for a move or flight. A walker that reaches xToNow/yToNow
                    // ends the move and notifies.
                    if (this.state == 1 || this.flyActive) {
                        if (!this.isFlyAvenger()) {
                            if ((CRes.abs(this.x - this.xToNow)) == 0 && !this.isRunSpeed || (CRes.abs(this.x - this.xToNow)) <= 2 && this.isRunSpeed) {
                                if ((CRes.abs(this.y - this.yToNow)) == 0 && !this.isRunSpeed || (CRes.abs(this.y - this.yToNow)) <= 2 && this.isRunSpeed) {
                                    if ((this.isMove)) {
                                        this.isMove = false;
                                        this.state = 0;
                                        CRes.outz(("DA TOI NOI DA TOI NOI DA TOI NOI x= " + this.x + "y = " + this.y));
                                        mSystem.mNotify();
                                    }
                                }
                            }
                        } else {
                            // Flying characters step toward xToNow/yToNow each tick, but only as
                            // the touch-driven player at MyMidlet.myInfo.index that is not using
                            // the move pad, or as a computer player. Speed is runSpeed, or 4 with
                            // the speed item, halved at the high frame rate but never below 1.
                            if ((CCanvas.isTouch && this.index == MyMidlet.myInfo.index && GameScr.curFocus != 5 && GameScr.curFocus != 6 && !this.isPointerMove) || this.isCom) {
                                float speed = this.runSpeed;
                                if (this.isRunSpeed) {
                                    speed = 4f;
                                }

                                if (CScreen.isUseHighFrameRate()) {
                                    speed /= 2f;
                                    if (speed < 1f) {
                                        speed = 1f;
                                    }
                                }

                                // isPoint is cleared each tick, so the budget is charged at most
                                // once per tick, even when both axes move.
                                this.isPoint = false;
                                // Close enough on x snaps x2 exactly; otherwise it steps by speed.
                                // From x2 100 toward 110 at speed 4: 104, 108, then 110.
                                if (Math.abs((int) (this.xToNow - this.x2)) <= speed) {
                                    this.x2 = this.xToNow;
                                } else if ((this.xToNow - this.x2) > speed) {
                                    if (this.movePoint < this.MAX_MOVE_POINT) {
                                        if (!this.isPoint) {
                                            this.isPoint = true;
                                            if (!CScreen.highFrameRate()) {
                                                this.movePoint += 2;
                                            }
                                        }

                                        this.x2 += speed;
                                        this.updateFrameMove2(CPlayer.RIGHT);
                                        this.isMoveAvenger = true;
                                    }
                                } else if ((this.xToNow - this.x2) < speed && this.movePoint < this.MAX_MOVE_POINT) {
                                    if (!this.isPoint) {
                                        this.isPoint = true;
                                        if (!CScreen.highFrameRate()) {
                                            this.movePoint += 2;
                                        }
                                    }

                                    this.x2 -= speed;
                                    this.updateFrameMove2(CPlayer.LEFT);
                                    this.isMoveAvenger = true;
                                }

                                // Same stepping on y; nexty follows y so the computer-walk code
                                // sees no pending vertical move.
                                if (Math.abs(this.yToNow - this.y) <= speed) {
                                    this.y = this.yToNow;
                                    this.nexty = y;
                                } else if ((this.yToNow - this.y) > speed) {
                                    if (this.movePoint < this.MAX_MOVE_POINT) {
                                        if (!this.isPoint) {
                                            this.isPoint = true;
                                            if (!CScreen.highFrameRate()) {
                                                this.movePoint += 2;
                                            }
                                        }
                                        this.y += (int) speed;
                                        this.nexty = this.y;
                                        this.updateFrameMove2(this.look);
                                        this.isMoveAvenger = true;
                                    }
                                } else if ((this.yToNow - this.y) < speed && this.movePoint < this.MAX_MOVE_POINT) {
                                    if (!this.isPoint) {
                                        this.isPoint = true;
                                        if (!CScreen.highFrameRate()) {
                                            this.movePoint += 2;
                                        }
                                    }
                                    this.updateFrameMove2(this.look);
                                    this.nexty = this.y;
                                    this.y -= (int) speed;
                                    this.isMoveAvenger = true;
                                }

                                this.x = (int) this.x2;
                                // The flight ends on arrival, or when this client's player runs
                                // out of move budget. Frozen characters keep their target.
                                if ((this.x == this.xToNow && this.y == this.yToNow) || (this.movePoint >= this.MAX_MOVE_POINT && this.index == MyMidlet.myInfo.index)) {
                                    if (!this.isFreeze) {
                                        this.xToNow = this.x;
                                        this.yToNow = this.y;
                                        this.flyActive = false;
                                        CRes.outz("|||||||||||||||| send move");
                                        if (this.index == MyMidlet.myInfo.index) {
                                            // The final position is sent only when no direction
                                            // key is held, or just after a release, so a held key
                                            // does not produce one send per arrival.
                                            if ((!CCanvas.keyHold[2] && !CCanvas.keyHold[4] && !CCanvas.keyHold[6] && !CCanvas.keyHold[8]) || CCanvas.keyHasJustRelease) {
                                                GameService.gI().move((short) PM.getMyPlayer().xToNow, (short) PM.getMyPlayer().yToNow);
                                            }
                                        }
                                        this.state = CPlayer.PSTATE_STAND;
                                        if (CCanvas.isTouch) {
                                            this.isMoveAvenger = false;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (this.isRemoveGun) {
                        this.updateFrameRemoveGun();
                    }
                    if (this.isGetGun) {
                        this.updateFrameGetGun();
                    }
                    // Watchdog for isMove: 200 ticks after it was set, the position snaps to its
                    // destination and mSystem.mNotify runs.
                    if (this.isMove) {
                        this.tMove++;
                        if (this.tMove == 200) {
                            this.tMove = 0;
                            this.x = this.xToNow;
                            this.y = this.yToNow;
                            this.tMove = 0;
                            this.isMove = false;
                            mSystem.mNotify();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns the sprite for a flying step without moving it. Turning mirrors the aim across
    /// vertical (180 - angle), so 30 becomes 150. Nothing changes while charging a shot (state 3).
    /// </summary>
    private void updateFrameMove2(int directMove) {
        if (this.state == 3) {
            return;
        }
        this.lookAngle = this.look;

        if (directMove != CPlayer.RIGHT) {
            if (directMove == CPlayer.LEFT) {
                if (this.look != CPlayer.LEFT) {
                    this.angle = 180 - this.angle;
                }

                this.look = CPlayer.LEFT;
            }
        } else {
            if (this.look != CPlayer.RIGHT) {
                this.angle = 180 - this.angle;
            }

            this.look = CPlayer.RIGHT;
        }
    }

    /// <summary>
    /// Faces toward x1 and clears any aim-driven facing override.
    /// </summary>
    public void changeDirection(int x1) {
        if (this.x < x1) {
            this.look = this.lookAngle = CPlayer.RIGHT;
        } else {
            this.look = this.lookAngle = CPlayer.LEFT;
        }
    }

    /// <summary>
    /// Weapon swap: plays the put-away frames, then installs gunChage as wp, sets gun from its
    /// bullet and starts the draw animation. BulletForGun.getBull must return an entry for the new
    /// weapon.
    /// </summary>
    private void updateChangeGun() {
        int ticksPerFrame = !CScreen.isUseHighFrameRate() ? 3 : 6;

        this.dem++;

        if (this.dem >= (this.fRemoveGun.Length * ticksPerFrame)) {
            this.dem = 0;
            this.isChangeGun = false;
            this.isGetGun = true;
            this.wp = this.gunChage;
            this.gun = BulletForGun.getBull(this.wp).bullType;
        } else {
            this.cf = this.fRemoveGun[this.dem / ticksPerFrame];
        }
    }

    /// <summary>
    /// Keeps angle past the lower lock bound for guns up to GUN_BOSS_GUNKHICAU: at least lock
    /// facing right, at most 180 - lock facing left. Unlike checkNomarShoot, it does not enforce
    /// the 89/91 near-vertical limits.
    /// </summary>
    public void angleReset() {
        if (this.gun <= CPlayer.GUN_BOSS_GUNKHICAU) {
            if (this.look == CPlayer.LEFT && this.angle > 180 - this.lockAngle()) {
                this.angle = 180 - this.lockAngle();
            }

            if (this.look == CPlayer.RIGHT && this.angle < this.lockAngle()) {
                this.angle = this.lockAngle();
            }
        }
    }

    /// <summary>
    /// Full normal aim range: facing right [lock, 89], facing left [91, 180 - lock]. With a lock of
    /// 30 that is 30..89 or 91..150. Vertical itself (90) is excluded on both sides.
    /// </summary>
    public void checkNomarShoot() {
        if (look == CPlayer.LEFT) {
            if (this.angle > (180 - this.lockAngle())) {
                this.angle = 180 - this.lockAngle();
            }
            if (this.angle < 91) {
                this.angle = 91;
            }
        }
        if (look == CPlayer.RIGHT) {
            if (this.angle < this.lockAngle()) {
                this.angle = this.lockAngle();
            }
            if (this.angle > 89) {
                this.angle = 89;
            }
        }
    }

    /// <summary>
    /// Applies the active item's aim rules, or the normal range when no item is active. Item 20
    /// allows aims below horizontal only (180..225 left, -45..0 right); item 22 pins the aim to
    /// 91/89 and sets curFrame 3; item 23 forces -269/-89. Any other item uses the normal range.
    /// </summary>
    public void angleUpdate() {
        if (!this.isUsedItem) {
            this.checkNomarShoot();
        } else {

            if (this.look == CPlayer.LEFT) {
                if (this.itemUsed == 20) {
                    if (this.angle > 225) {
                        this.angle = 225;
                    }
                    if (this.angle < 180) {
                        this.angle = 180;
                    }
                } else if (this.itemUsed == 22) {
                    if (this.angle != 91) {
                        this.angle = 91;
                        this.curFrame = 3;
                    }

                } else if (this.itemUsed == 23) {
                    this.angle = -269;
                } else {
                    this.checkNomarShoot();
                }
            }

            // The left-facing case is already handled; only a right-facing player continues.
            if (this.look != CPlayer.RIGHT) {
                return;
            }

            if (this.itemUsed == 20) {
                if (this.angle > 0) {
                    this.angle = 0;
                }
                if (this.angle < -45) {
                    this.angle = -45;
                }

            } else if (this.itemUsed == 22) {
                if (this.angle != 89) {
                    this.angle = 89;
                    this.curFrame = 3;
                }

            } else if (this.itemUsed == 23) {
                this.angle = -89;
            } else {
                this.checkNomarShoot();
            }
        }
    }

    /// <summary>
    /// One tick of gravity. Flying characters never fall unless dead. Flying or captured characters
    /// stop falling while alive; ghosts never fall and, when dead, explode and stop being drawn.
    /// Below MM.mapHeight + 200 the fall ends for good, and the player at GameScr.myIndex reports
    /// its position once. Otherwise the character moves down pixel by pixel until it meets land.
    /// </summary>
    public void fall() {
        if (this.isFlyAvenger() && this.state != 5) {
            return;
        }

        if ((this.flyPlayer) || (this.isCapture)) {
            if (this.gun == CPlayer.GHOST || this.gun == CPlayer.GHOST_2) {
                this.falling = false;
                this.isActiveFall = false;
                if (this.state == 5) {
                    new Explosion(this.x, this.y, (sbyte) 1);
                    this.isPaint = false;
                }

                return;
            }

            if (this.state != 5) {
                this.falling = false;
                this.isActiveFall = false;
                return;
            }
        }

        // Off the bottom of the map: the shared isShooting flag is cleared, and isSendM_autoDie
        // keeps requiredUpdateXY from being sent more than once.
        if (this.y > MM.mapHeight + 200) {
            CPlayer.isShooting = false;

            if ((this.isActiveFall)) {
                this.isAllowSendPosAfterShoot = true;
                this.isActiveFall = false;
                if (this.state != 5 && GameScr.myIndex == this.index && !this.isSendM_autoDie) {
                    GameService.gI().requiredUpdateXY((short) this.x, (short) this.y);
                    this.isSendM_autoDie = true;
                }
                this.falling = false;
            }
            this.nexty = this.y;
            if (this.state != 1) {
                this.resetLastUpdateXY(this.x, this.y);
            }

        } else {

            // At the high frame rate, speed grows only on ticks where CScreen.highFrameRate() is
            // true, roughly halving the per-tick acceleration.
            if (CScreen.isUseHighFrameRate() && CScreen.highFrameRate() || !CScreen.isUseHighFrameRate()) {
                this.vy += this.g;
            }
            // The loop tests vy + 1 pixels, checking land before each 1-px step, so a fast fall
            // cannot skip through thin ground. With vy 3, up to 4 px are tested this tick.
            int fallSteps = Math.abs((this.y + this.vy) - this.y);
            for (int j = 0; j <= fallSteps; j++) {
                // y is the first land pixel under the feet; nexty is synced so the computer-walk
                // code does not pull the character back.
                if (GameScr.mm.isLand(this.x, this.y)) {
                    this.vy = 0;
                    this.falling = false;
                    if ((this.isActiveFall)) {
                        this.isAllowSendPosAfterShoot = true;
                        this.isActiveFall = false;
                    }
                    this.nexty = this.y;

                    if (MenuScr.IS_TEST_POS) {
                        CRes.outz((this.name + " " + this.x + " " + this.y));
                    }

                    if (this.state != 1) {
                        this.resetLastUpdateXY(this.x, this.y);
                    }
                    // With item 23, the landing position of the player at GameScr.myIndex is also
                    // pushed through updatePlayerXY, unless it is walking, BM.active is set or
                    // chophepGuiUpdateXY is off.
                    if ((this.index == GameScr.myIndex) && (this.state != 1) && (!BM.active) && (this.chophepGuiUpdateXY)) {
                        if (this.itemUsed == 23) {
                            GameScr.pm.updatePlayerXY(this.index, (short) this.x, (short) this.y);
                        }
                    }
                    return;
                }
                this.y++;
            }
        }

        // Sets isWaterBum once, when MM.checkWaterBum reports true while the character is still
        // falling.
        if ((MM.isHaveWaterOrGlass) && (!this.isWaterBum) && (MM.checkWaterBum(this.x, this.y, 2))) {
            this.isWaterBum = true;
        }
    }

    /// <summary>
    /// Euclidean distance truncated to an int.
    /// </summary>
    private int getDistance(int x1, int y1, int x2, int y2) {
        return (int) Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
    }

    /// <summary>
    /// Drag-style charging. Power is the pointer's world distance from the shot origin (x - 3, y -
    /// 12), minus half the circle image width (50 when the image is missing), clamped to
    /// 0..maxforce. A pointer 150 px away with a 100-px circle gives 100. The player turns to face
    /// the side opposite the pointer.
    /// </summary>
    public void holdFire2() {
        int circleWidth = 0;
        if (CPlayer.imgCircle == null) {
            circleWidth = 100;
        } else {
            circleWidth = mGraphics.getImageWidth(CPlayer.imgCircle);
        }

        int originX = this.x - 3;
        int originY = this.y - 12;
        if (Camera.wx(CCanvas.px) < originX) {
            this.look = CPlayer.RIGHT;
        } else {
            this.look = CPlayer.LEFT;
        }

        int distance = this.getDistance(Camera.wx(CCanvas.px), Camera.wy(CCanvas.py), originX, originY);
        distance -= circleWidth >> 1;

        if (distance < 0) {
            distance = 0;
        }

        if (distance > this.maxforce) {
            distance = this.maxforce;
        }

        // The gun is drawn first if the current frame is gunless; the charge itself waits until no
        // shot is in flight.
        if (!this.isFrameWithGun()) {
            this.isGetGun = true;
        }
        if (isShooting) {
            return;
        }

        CCanvas.keyPressed[12] = false;
        CCanvas.keyPressed[13] = false;

        // The first call with distance above 1 enters the charging state and decides whether this
        // bullet uses two power stages. An item blocks the second stage unless it is item 100 or a
        // two-turn item.
        if (this.state != 3 && distance > 1) {
            this.state = 3;
            this.initBull();
            if (!this.isUsedItem) {
                this.isDoublePower = Bullet.isDoubleBull(this.bulletType);
            } else if (this.itemUsed == 100) {
                this.isDoublePower = Bullet.isDoubleBull(this.bulletType);
            } else if (this.is2TurnItem) {
                this.isDoublePower = Bullet.isDoubleBull(this.bulletType);
            } else {
                this.isDoublePower = false;
            }
            CRes.outz("READY SHOOT");
        } else if (!this.isDoublePower) {
            this.force = distance;
        } else if (!this.isSecondPower) {
            this.force = distance;
        } else {
            this.force_2 = distance;
        }
    }

    /// <summary>
    /// Hold-to-charge. Each call adds powerSpeed × ModMenu.tocDoMul() to the active stage. The
    /// charging state begins once force exceeds 1; at 0.5 per call with a multiplier of 1 that is
    /// the third call (1.5). Reaching the cap fires automatically and sets isStopFire, which blocks
    /// input() until it is cleared.
    /// </summary>
    public void holdFire() {
        if (this.state == 1) {
            return;
        }
        this.isHoldFire = true;
        if (!this.isFrameWithGun()) {
            this.isGetGun = true;
        }
        if (CPlayer.isShooting) {
            return;
        }

        CCanvas.keyPressed[12] = false;
        CCanvas.keyPressed[13] = false;

        // Entering state 3 also stops GameScr.time, so the turn timer does not run while charging.
        if (this.state != 3 && this.force > 1f) {
            this.state = 3;
            this.initBull();
            if (!this.isUsedItem) {
                this.isDoublePower = Bullet.isDoubleBull(this.bulletType);
            } else if (this.itemUsed == 100) {
                this.isDoublePower = Bullet.isDoubleBull(this.bulletType);
            } else if (this.is2TurnItem) {
                this.isDoublePower = Bullet.isDoubleBull(this.bulletType);
            } else {
                this.isDoublePower = false;
            }

            GameScr.time.stop();
            CRes.outz("READY SHOOT");

        } else {

            // Single-stage bullets fire as soon as force reaches maxforce. If the fired bullet is
            // a double bullet, isDoublePower is then set.
            if (!this.isDoublePower) {
                this.force += ((this.powerSpeed) * ModMenu.tocDoMul());

                if (this.force >= (int) this.maxforce) {
                    this.shoot();
                    if (Bullet.isDoubleBull(this.bulletType)) {
                        this.isDoublePower = true;
                    }
                    CScreen.clearKey();
                    CPlayer.isStopFire = true;
                }
            } else if (!this.isSecondPower) {
                // In two-stage mode, filling the first stage only moves on to the second; a
                // release is not needed.
                this.force += (this.powerSpeed * ModMenu.tocDoMul());
                if (this.force >= maxforce) {
                    this.isSecondPower = true;
                }
            } else {
                // The second stage fires automatically at maxforce2 and resets the stage flag for
                // the next shot.
                this.force_2 += ((this.powerSpeed) * ModMenu.tocDoMul());

                if (this.force_2 >= (int) this.maxforce2) {
                    this.shoot();
                    this.isSecondPower = false;
                    CScreen.clearKey();
                    CPlayer.isStopFire = true;
                }
            }
        }
    }

    /// <summary>
    /// Called on release. A single-stage shot fires only when force is above 1 and charging is
    /// under way; otherwise the charge is discarded. In two-stage mode the first release locks
    /// force and starts the second stage, and the second release fires if force_2 is above 1. A
    /// release outside charging discards both stages.
    /// </summary>
    public void fire() {
        if (!this.isDoublePower) {
            if (this.force > 1f && this.state == 3) {
                this.state = 2;
                this.shoot();
                GameScr.time.stop();
                CScreen.clearKey();
                this.force = 0f;
            } else {
                this.force = 0f;
            }

        } else {

            if (this.state == 3) {
                if (!this.isSecondPower) {
                    this.isSecondPower = true;
                } else if (this.force_2 > 1f) {
                    this.state = 2;
                    this.shoot();
                    GameScr.time.stop();
                    this.isSecondPower = false;
                    CScreen.clearKey();
                    this.force = 0f;
                    this.force_2 = 0f;
                }
            } else {
                this.force = 0;
                this.force_2 = 0;
            }
        }
    }

    /// <summary>
    /// On-screen aim buttons for the player at GameScr.myIndex, each 33×33 and 46 px above the
    /// bottom, one 30 px left of centre and one 30 px right. The left one moves the aim toward
    /// vertical from either side (up to 89 facing right, down to 90 facing left); the right one
    /// moves it toward the lock bound. angle2 moves with angle except when a clamp hits.
    /// </summary>
    public void inputAngle() {
        if (GameScr.myIndex != this.index || this.state == 8) {
            return;
        }

        if (CCanvas.isPointer(CCanvas.hw - 30, CCanvas.h - 46, 33, 33)) {
            GameScr.curFocus = 12;
            CCanvas.isPointerClick = false;
            CCanvas.isPointerDown = false;
            if (this.look == CPlayer.RIGHT) {
                this.angle++;
                if (this.angle > 89) {
                    this.angle = 89;
                } else {
                    this.angle2++;
                }
            } else {
                this.angle--;
                if (this.angle < 90) {
                    this.angle = 90;
                } else {
                    this.angle2--;
                }
            }
            this.updateFrameAngle();
        }

        if (!CCanvas.isPointer(CCanvas.hw + 30, CCanvas.h - 46, 33, 33)) {
            return;
        }
        GameScr.curFocus = 13;
        CCanvas.isPointerClick = false;
        CCanvas.isPointerDown = false;
        if (this.look == CPlayer.RIGHT) {
            this.angle--;
            if (this.angle < this.lockAngle()) {
                this.angle = this.lockAngle();
            } else {
                this.angle2--;
            }
        } else {
            this.angle++;
            if (this.angle > (180 - this.lockAngle())) {
                this.angle = 180 - this.lockAngle();
            } else {
                this.angle2++;
            }
        }
        this.updateFrameAngle();
    }

    /// <summary>
    /// One flying step on the RPG map. It uses a fixed speed of 3, refreshes the target to the
    /// nearest one, puts the gun away while running, turns, switches to the move state and shifts 3
    /// px in any of four directions. The position is clamped 10 px from the side edges and between
    /// y 0 and CMapRPG.pxh - 50, then committed to xToNow/yToNow. There is no move budget here.
    /// </summary>
    private void moveAvengerRPG(int directMove) {
        Camera.setPlayerModeRPG();
        if (CCanvas.curScr == CCanvas.gameScr && this == PM.getMyPlayer2()) {
            CCanvas.gameScr.iFreeMode = 0;
            GameScr.cam.setPlayerMode(PM.curP);
        }

        runSpeed = 3;
        Assets.src.rpg.GameScrRPG.pm.nextTurnTimer = 0;
        PM.getMyPlayer2().target = CCanvas.gameScrRPG.searchNearTarget();

        if (this.isFrameWithGun() && this.isRunSpeed && !this.isRemoveGun) {
            this.isRemoveGun = true;
            this.cf = this.fRemoveGun[0];
        }

        if ((this.isRemoveGun)) {
            getPlayerAngle();
            return;
        }

        getPlayerAngle();

        if (state != 3) {
            lookAngle = look;
            if ((directMove != CPlayer.RIGHT)) {
                if (directMove == CPlayer.LEFT) {
                    if ((look != CPlayer.LEFT)) {
                        angle = 180 - angle;
                    }

                    look = CPlayer.LEFT;
                }
            } else {
                if ((look != CPlayer.RIGHT)) {
                    angle = 180 - angle;
                }

                look = CPlayer.RIGHT;
            }
        }

        if ((state == 0) || (state == 2) || (state == 8)) {
            state = 1;
            curFrame = 4;
        }

        if (isFreeze || state != 1) {
            return;
        }

        if ((index == Assets.src.rpg.GameScrRPG.myIndex)) {
            alpha -= 10;
            if ((alpha < 125)) {
                alpha = 125;
            }
        }

        if (!isActiveFall) {
            isActiveFall = true;
        }

        float speed = runSpeed;
        updateCharStand();
        switch (directMove) {
            case CPlayer.LEFT:
                x2 -= speed;
                break;

            case CPlayer.RIGHT:
                x2 += speed;
                break;

            case CPlayer.UP:
                y -= (int) speed;
                break;

            case CPlayer.DOWN:
                y += (int) speed;
                break;
        }

        if (x2 < 10f) {
            x2 = 10f;
        }
        if (x2 > (Assets.src.rpg.CMapRPG.pxw - 10)) {
            x2 = Assets.src.rpg.CMapRPG.pxw - 10;
        }
        if (y < 0) {
            y = 0;
        }
        if (y > (Assets.src.rpg.CMapRPG.pxh - 50)) {
            y = Assets.src.rpg.CMapRPG.pxh - 50;
        }

        x = (int) x2;
        xToNow = x;
        yToNow = y;
    }

    /// <summary>
    /// One flying step in battle. It follows the camera, turns, switches to the move state, and
    /// charges the move budget for players that are not computer-controlled: 2 per tick, plus 2
    /// more when driven by the on-screen pad. A step clamped at a map edge refunds 2. Once the
    /// budget is spent, the position is sent.
    /// </summary>
    private void moveAvenger(int directMove) {
        if (this == PM.getMyPlayer()) {
            CCanvas.gameScr.iFreeMode = 0;
            GameScr.cam.setPlayerMode(PM.curP);
        }
        CCanvas.keyPressed[5] = false;
        GameScr.pm.nextTurnTimer = 0;

        if ((this.isRemoveGun)) {
            this.getPlayerAngle();
            return;
        }

        this.getPlayerAngle();

        if (this.state != 3) {
            this.lookAngle = this.look;
            if (directMove != CPlayer.RIGHT) {
                if (directMove == CPlayer.LEFT) {
                    if (this.look != CPlayer.LEFT) {
                        this.angle = 180 - this.angle;
                    }

                    this.look = CPlayer.LEFT;
                }
            } else {
                if (this.look != CPlayer.RIGHT) {
                    this.angle = 180 - this.angle;
                }

                this.look = CPlayer.RIGHT;
            }
        }

        // On touch devices a held direction key stops here, after the turn, so only the pad path
        // moves the character.
        if (CCanvas.isTouch && (CCanvas.keyHold[2] || CCanvas.keyHold[4] || CCanvas.keyHold[6] || CCanvas.keyHold[8])) {
            return;
        }

        if ((this.state == CPlayer.PSTATE_STAND) || (this.state == CPlayer.PSTATE_AIM) || (this.state == CPlayer.PSTATE_HURT)) {
            this.state = CPlayer.PSTATE_MOVE;
            this.curFrame = 4;
        }

        if (this.isFreeze || this.state != 1) {
            return;
        }

        if ((this.index == GameScr.myIndex)) {
            this.alpha -= 10;
            if ((this.alpha < 125)) {
                this.alpha = 125;
            }
        }

        if (!this.isActiveFall) {
            this.isActiveFall = true;
        }
        if (MM.isHaveWaterOrGlass && GameScr.exs.size() == 0) {
            MM.checkWaterBum(this.x, this.y, 0);
        }
        float speed = this.runSpeed;
        if (this.isRunSpeed) {
            speed = 4f;
        }

        // At the high frame rate the step is halved with no lower limit, so the default runSpeed
        // of 1 becomes 0.5 px.
        if (CScreen.isUseHighFrameRate()) {
            speed /= 2f;
        }

        if (!this.isCom) {
            if (this.movePoint >= this.MAX_MOVE_POINT) {
                return;
            }

            if (!this.isPoint) {
                this.isPoint = true;
                if (!CScreen.highFrameRate()) {
                    this.movePoint += 2;
                }
            }

            if (this.isPointerMove && !CScreen.highFrameRate()) {
                this.movePoint += 2;
            }
        }

        this.updateCharStand();
        switch (directMove) {
            case CPlayer.LEFT:
                this.x2 -= speed;
                break;

            case CPlayer.RIGHT:
                this.x2 += speed;
                break;

            case CPlayer.UP:
                this.y -= (int) speed;
                break;
            case CPlayer.DOWN:
                this.y += (int) speed;
                break;
        }

        if ((this.x2 < (float) 10)) {
            if (!CScreen.highFrameRate()) {
                this.movePoint -= 2;
            }
            this.x2 = 10f;
        }
        if ((this.x2 > (MM.mapWidth - 10))) {
            if (!CScreen.highFrameRate()) {
                this.movePoint -= 2;
            }
            this.x2 = MM.mapWidth - 10;
        }
        if ((this.y < 0)) {
            if (!CScreen.highFrameRate()) {
                this.movePoint -= 2;
            }
            this.y = 0;
        }
        if ((this.y > (MM.mapHeight - 50))) {
            if (!CScreen.highFrameRate()) {
                this.movePoint -= 2;
            }
            this.y = MM.mapHeight - 50;
        }

        this.x = (int) this.x2;
        // Budget spent: the final position goes out with this step, and lastx records it.
        if (this.movePoint >= MAX_MOVE_POINT) {
            GameService.gI().move((short) this.x, (short) this.y);
            this.lastx = (short) this.x;
        }
    }

    /// <summary>
    /// Battle input, run once per tick for the player whose turn it is. It returns immediately
    /// while isStopFire is set, a dialog is open, the camera is in mode 0, or this character is a
    /// computer or inactive outside training mode. Key 2 and key 8 aim, key 4 and key 6 walk, and
    /// key 5 charges.
    /// </summary>
    public virtual void input() {
        if (PM.getMyPlayer() == null || CPlayer.isStopFire || CCanvas.currentDialog != null || Camera.mode == 0 || ((isCom || !active) && !GameScr.trainingMode)) {
            return;
        }
        if (state != CPlayer.PSTATE_DIE && PM.curP == GameScr.myIndex) {
            // A flying character in move mode steers in four directions; in aim mode, left and
            // right move it while up and down change the aim.
            if (isFlyAvenger()) {
                if ((isMoveAvenger)) {
                    this.isPoint = false;
                    this.isPointerMove = false;
                    if (CCanvas.keyHold[2] && !CCanvas.keyHold[8]) {
                        this.moveAvenger(CPlayer.UP);
                    }
                    if (CCanvas.keyHold[8] && !CCanvas.keyHold[2]) {
                        this.moveAvenger(CPlayer.DOWN);
                    }
                    if (CCanvas.keyHold[4] && !CCanvas.keyHold[6] && !CCanvas.keyHold[5]) {
                        this.moveAvenger(CPlayer.LEFT);
                    }
                    if (CCanvas.keyHold[6] && !CCanvas.keyHold[4] && !CCanvas.keyHold[5]) {
                        this.moveAvenger(CPlayer.RIGHT);
                    }
                } else {
                    if (CCanvas.keyHold[4] && !CCanvas.keyHold[6] && !CCanvas.keyHold[5] && !CCanvas.keyHold[2] && !CCanvas.keyHold[8]) {
                        this.moveAvenger(CPlayer.LEFT);
                    }
                    if (CCanvas.keyHold[6] && !CCanvas.keyHold[4] && !CCanvas.keyHold[5] && !CCanvas.keyHold[2] && !CCanvas.keyHold[8]) {
                        this.moveAvenger(CPlayer.RIGHT);
                    }
                    // Key 2 always raises the barrel: facing right that means a larger angle,
                    // facing left a smaller one toward 90.
                    if (CCanvas.keyHold[2] && !CCanvas.keyHold[4] && !CCanvas.keyHold[6]) {
                        this.delayCount++;
                        if (this.look == CPlayer.RIGHT) {
                            this.aimUp();
                        } else {
                            this.aimDown();
                        }
                    }
                    if (CCanvas.keyHold[8] && !CCanvas.keyHold[4] && !CCanvas.keyHold[6]) {
                        this.delayCount++;
                        if (this.look == CPlayer.RIGHT) {
                            this.aimDown();
                        } else {
                            this.aimUp();
                        }
                    }
                }
            } else {
                // Walking and aiming are ignored in mid-fall, and each action needs its key held
                // alone.
                if (CCanvas.keyHold[2] && !this.falling && !CCanvas.keyHold[4] && !CCanvas.keyHold[6]) {
                    this.delayCount++;
                    if (this.look == CPlayer.RIGHT) {
                        this.aimUp();
                    } else {
                        this.aimDown();
                    }
                }

                if (CCanvas.keyHold[8] && !this.falling && !CCanvas.keyHold[4] && !CCanvas.keyHold[6]) {
                    this.delayCount++;
                    if (this.look == CPlayer.RIGHT) {
                        this.aimDown();
                    } else {
                        this.aimUp();
                    }
                }

                if (CCanvas.keyHold[4] && !this.falling && !CCanvas.keyHold[6] && !CCanvas.keyHold[5] && !CCanvas.keyHold[2] && !CCanvas.keyHold[8]) {
                    this.isHoldMove = true;
                    if (!this.isFlyAvenger()) {
                        this.move(CPlayer.LEFT);
                    } else {
                        this.moveAvenger(CPlayer.LEFT);
                        this.state = CPlayer.PSTATE_STAND;
                    }
                }

                if (CCanvas.keyHold[6] && !this.falling && !CCanvas.keyHold[4] && !CCanvas.keyHold[5] && !CCanvas.keyHold[2] && !CCanvas.keyHold[8]) {
                    this.isHoldMove = true;
                    if (!this.isFlyAvenger()) {
                        this.move(CPlayer.RIGHT);
                    } else {
                        this.moveAvenger(CPlayer.RIGHT);
                        this.state = CPlayer.PSTATE_STAND;
                    }
                }
            }

            if ((CCanvas.keyReleased[2] || CCanvas.keyReleased[8])) {
                this.delayCount = 0;
            }

            // Charging is skipped on the tick a touch key was just released, so the release can
            // reach fire() first.
            if (!CCanvas.isTouch || !CCanvas.keyHasJustRelease) {
                if (isFlyAvenger()) {
                    if (!this.isMoveAvenger && !CPlayer.isShooting && CCanvas.keyHold[5] && !CCanvas.keyHold[4] && !CCanvas.keyHold[6]) {
                        this.holdFire();
                        GameScr.pm.nextTurnTimer = 0;
                    }
                    // On non-touch devices a fresh key 5 press switches a flying character from
                    // move mode to aim mode and consumes the key.
                    if (this.isMoveAvenger && !CCanvas.isTouch && CCanvas.keyPressed[5]) {
                        this.isMoveAvenger = false;
                        CCanvas.keyPressed[5] = false;
                        CCanvas.keyHold[5] = false;
                    }
                } else if (!CPlayer.isShooting && CCanvas.keyHold[5] && !this.falling && !CCanvas.keyHold[4] && !CCanvas.keyHold[6]) {
                    this.holdFire();
                    GameScr.pm.nextTurnTimer = 0;
                }
            }

            // Ends a walk once its direction key is released, or a touch is lifted. The position
            // is sent only if x changed and the pointer is up; lastx is updated either way.
            if (this.state == 1) {
                if (!this.isFlyAvenger()) {
                    if (!CCanvas.isTouch && ((!CCanvas.keyHold[4] && this.look == CPlayer.LEFT) || (!CCanvas.keyHold[6] && this.look == CPlayer.RIGHT)) || (CCanvas.isTouch && CCanvas.isPointerJustRelease && !CCanvas.isPointerDown)) {
                        CRes.outz("REALESAS");
                        this.state = CPlayer.PSTATE_STAND;
                        if (!this.isFrameWithGun()) {
                            this.cf = 7;
                        } else {
                            this.updateFrameAngle();
                        }
                        if (this.lastx != this.x && !CCanvas.isPointerDown) {
                            GameService.gI().move((short) this.x, (short) this.y);
                            this.lastx = (short) this.x;
                        } else {
                            this.lastx = (short) this.x;
                        }
                    }
                }
                
                // A flying character stops when no direction key is held and sends x and y if
                // either changed, but not after the move budget has run out.
                if (isFlyAvenger() && !CCanvas.isTouch) {
                    if ((!CCanvas.keyHold[4] && this.look == CPlayer.LEFT && !CCanvas.keyHold[2] && !CCanvas.keyHold[8]) || (!CCanvas.keyHold[6] && this.look == CPlayer.RIGHT && !CCanvas.keyHold[2] && !CCanvas.keyHold[8])) {
                        this.state = CPlayer.PSTATE_STAND;
                        if (!this.isFrameWithGun()) {
                            this.cf = 7;
                        } else {
                            this.updateFrameAngle();
                        }
                        if (((this.lastx != this.x) || (this.lasty != this.y)) && !CCanvas.isPointerDown && this.movePoint < this.MAX_MOVE_POINT) {
                            GameService.gI().move((short) this.x, (short) this.y);
                            this.lastx = (short) this.x;
                            this.lasty = (short) this.y;
                        } else {
                            this.lastx = (short) this.x;
                            this.lasty = (short) this.y;
                        }
                    }
                }
            }

            // A tap of an aim key that is already released clears the pressed keys and the hold
            // counter, so a short tap moves the aim once.
            if (!isFlyAvenger()) {
                if ((CCanvas.keyPressed[2] || CCanvas.keyPressed[8]) && !CCanvas.keyHold[2] && !CCanvas.keyHold[8]) {
                    CCanvas.clearKeyPressed();
                    this.delayCount = 0;
                }
            } else if (!this.isMoveAvenger) {
                if (CCanvas.keyPressed[2] || CCanvas.keyPressed[8]) {
                    if (!CCanvas.keyHold[2] && !CCanvas.keyHold[8]) {
                        CCanvas.clearKeyPressed();
                        this.delayCount = 0;
                    }
                }
            }
        }

        // A key release ends a held walk (sending the position if it changed) and fires a held
        // charge.
        if (CCanvas.keyHasJustRelease) {
            if (this.isHoldMove) {
                this.state = CPlayer.PSTATE_STAND;
                this.isHoldMove = false;
                this.updateFrameAngle();
                if (this.lastx != this.x && !CCanvas.isPointerDown) {
                    GameService.gI().move((short) this.x, (short) this.y);
                    this.lastx = (short) this.x;
                } else {
                    this.lastx = (short) this.x;
                }
            }
            if (this.isHoldFire) {
                this.isHoldFire = false;
                this.fire();
            }
            CCanvas.keyHasJustRelease = false;
        }

        // A pointer release ends aim, fire, move or drag holds. With drag aiming, the shot fires
        // only if every needed stage has power, which keeps an empty drag from firing.
        if ((CCanvas.isPointerJustRelease && (this.isHoldFire || this.isHoldAngle || this.isHoldMove || CPlayer.isDrag))) {
            this.isHoldAngle = false;
            if (isHoldFire) {
                isHoldFire = false;
                if (hasDrag) {
                    if (isDoublePower) {
                        if (force > 0 && force_2 > 0) {
                            fire();
                        }
                    } else {
                        if (force > 0) {
                            fire();
                        }
                    }
                } else {
                    fire();
                }
            }
            if (isHoldMove) {
                state = CPlayer.PSTATE_STAND;
                isHoldMove = false;
                updateFrameAngle();
                if (lastx != x && !CCanvas.isPointerDown && movePoint < MAX_MOVE_POINT) {
                    GameService.gI().move((short) x, (short) y);
                    lastx = (short) x;
                } else {
                    lastx = (short) x;
                }
            }
            GameScr.curFocus = -1;
            t = 0;
            CCanvas.isPointerJustRelease = false;
        }
        // The rest is the touch pad and applies only on this client's turn.
        if (!CCanvas.isTouch || Camera.mode == 0 || !GameScr.pm.isYourTurn()) {
            return;
        }

        if ((CCanvas.isPointerDown)) {
            t++;

            // Pressing the fire button (52×44) on the first tick of a touch starts a fire hold.
            if ((t == 1 && CCanvas.isPointer(GameScr.fireX(), GameScr.padTop(), 52, 44))) {
                this.isHoldFire = true;
                GameScr.curFocus = 4;
            }
            // The left and right move buttons sit in the bottom 70 px band; touching anywhere else
            // in it clears the pad-move flag.
            if (CCanvas.isPointer(0, CCanvas.h - 70 - GameScr.padLift, CCanvas.w, 70) && GameScr.pm.isYourTurn()) {

                if (CCanvas.isPointer(GameScr.padMoveX, GameScr.padTop(), 45, 44)) {
                    this.isPointerMove = true;
                    this.isHoldMove = true;
                    GameScr.curFocus = 5;
                    if (!this.isFlyAvenger()) {
                        this.move(CPlayer.LEFT);
                    } else {
                        this.moveAvenger(CPlayer.LEFT);
                    }
                } else if (CCanvas.isPointer(GameScr.padMoveX + 45, GameScr.padTop(), 46, 44)) {
                    this.isPointerMove = true;
                    this.isHoldMove = true;
                    GameScr.curFocus = 6;
                    if (!this.isFlyAvenger()) {
                        this.move(CPlayer.RIGHT);
                    } else {
                        this.moveAvenger(CPlayer.RIGHT);
                    }
                } else {
                    this.isPointerMove = false;
                }
            }
        }
        // While the pointer stays on the fire button, charging continues each tick. Sliding off it
        // cancels the hold and fakes a pointer release, so the release branch runs next tick.
        if ((CCanvas.isPointerDown && !this.isHoldAngle && !CPlayer.isShooting && GameScr.pm.isYourTurn())) {
            if (isFlyAvenger()) {
                if (CCanvas.isPointer(GameScr.fireX(), GameScr.padTop(), 52, 44)) {
                    this.holdFire();
                    GameScr.pm.nextTurnTimer = 0;
                } else {
                    if ((this.isHoldFire)) {
                        this.isHoldFire = false;
                        CCanvas.isPointerJustRelease = true;
                        CCanvas.isPointerClick = true;
                        CCanvas.isPointerDown = false;
                    }
                }
            } else {
                if (CCanvas.isPointer(GameScr.fireX(), GameScr.padTop(), 52, 44) && !this.falling) {
                    this.holdFire();
                    GameScr.pm.nextTurnTimer = 0;
                } else {
                    if ((this.isHoldFire)) {
                        this.isHoldFire = false;
                        CCanvas.isPointerJustRelease = true;
                        CCanvas.isPointerClick = true;
                        CCanvas.isPointerDown = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// RPG-map input, with no turn or shot. Directions move the character through move2 or
    /// moveAvengerRPG, releases send moveRPG, key 13 moves to the next target, key 5 interacts
    /// through doFireRPG, and a touch on the fire button interacts when the pointer is lifted.
    /// </summary>
    public void input2() {
        if (CPlayer.isStopFire || CCanvas.currentDialog != null || Camera.mode == 0) {
            return;
        }
        if (state != CPlayer.PSTATE_DIE) {
            if (isFlyAvenger()) {
                isPoint = false;
                isPointerMove = false;

                if (CCanvas.keyHold[2] && !CCanvas.keyHold[8]) {
                    isHoldMove = true;
                    moveAvengerRPG(UP);
                }
                if (CCanvas.keyHold[8] && !CCanvas.keyHold[2]) {
                    isHoldMove = true;
                    moveAvengerRPG(DOWN);
                }
                if (CCanvas.keyHold[4] && !CCanvas.keyHold[6] && !CCanvas.keyHold[5]) {
                    isHoldMove = true;
                    moveAvengerRPG(LEFT);
                }
                if (CCanvas.keyHold[6] && !CCanvas.keyHold[4] && !CCanvas.keyHold[5]) {
                    isHoldMove = true;
                    moveAvengerRPG(RIGHT);
                }
            } else {
                if ((CCanvas.keyHold[4] && !CCanvas.keyHold[6] && !CCanvas.keyHold[5] && !CCanvas.keyHold[8])) {
                    isHoldMove = true;
                    if (!isFlyAvenger()) {
                        move2(LEFT);
                    } else {
                        moveAvengerRPG(LEFT);
                    }
                }
                if ((CCanvas.keyHold[6] && !CCanvas.keyHold[4] && !CCanvas.keyHold[5] && !CCanvas.keyHold[8])) {
                    isHoldMove = true;
                    if (!isFlyAvenger()) {
                        move2(RIGHT);
                    } else {
                        moveAvengerRPG(RIGHT);
                    }
                }
            }

            // Same hold-counter reset as the battle input.
            if ((CCanvas.keyReleased[2] || CCanvas.keyReleased[8])) {
                this.delayCount = 0;
            }

            if ((state == 1)) {
                if (!this.isFlyAvenger()) {
                    if ((!CCanvas.isTouch && ((!CCanvas.keyHold[4] && look == LEFT) || (!CCanvas.keyHold[6] && look == RIGHT)))
                            || (CCanvas.isTouch && CCanvas.isPointerJustRelease && !CCanvas.isPointerDown)) {
                        CRes.outz("REALESAS");
                        state = PSTATE_STAND;
                        if ((!isFrameWithGun())) {
                            cf = 7;
                        } else {
                            updateFrameAngle();
                        }
                        if ((lastx != x && !CCanvas.isPointerDown)) {
                            GameService.gI().moveRPG((short) x, (short) y);
                            lastx = (short) x;
                        } else {
                            lastx = (short) x;
                        }
                    }
                }
                
                if (this.isFlyAvenger() && !CCanvas.isTouch) {
                    if ((!CCanvas.keyHold[4] && look == LEFT && !CCanvas.keyHold[2] && !CCanvas.keyHold[8])
                            || (!CCanvas.keyHold[6] && look == RIGHT && !CCanvas.keyHold[2] && !CCanvas.keyHold[8])) {
                        state = PSTATE_STAND;
                        if ((!isFrameWithGun())) {
                            cf = 7;
                        } else {
                            updateFrameAngle();
                        }
                        if (((lastx != x) || (lasty != y)) && !CCanvas.isPointerDown) {
                            GameService.gI().moveRPG((short) x, (short) y);
                            lastx = (short) x;
                            lasty = (short) y;
                        } else {
                            lastx = (short) x;
                            lasty = (short) y;
                        }
                    }
                }
            }

            if (!isFlyAvenger()) {
                if ((CCanvas.keyPressed[2] || CCanvas.keyPressed[8])) {

                    if ((!CCanvas.keyHold[2] && !CCanvas.keyHold[8])) {
                        CCanvas.clearKeyPressed();
                        this.delayCount = 0;
                    }
                }
            } else {
                if ((!isMoveAvenger)) {
                    if ((CCanvas.keyPressed[2] || CCanvas.keyPressed[8])) {
                        if ((!CCanvas.keyHold[2] && !CCanvas.keyHold[8])) {
                            CCanvas.clearKeyPressed();
                            this.delayCount = 0;
                        }
                    }
                }
            }
        }

        // A key release ends a held move and sends moveRPG if the position changed; a flying
        // character also compares y.
        if ((CCanvas.keyHasJustRelease)) {
            if ((this.isHoldMove)) {
                this.state = CPlayer.PSTATE_STAND;
                this.isHoldMove = false;
                this.updateFrameAngle();
                if (!this.isFlyAvenger()) {
                    if ((this.lastx != this.x && !CCanvas.isPointerDown)) {
                        GameService.gI().moveRPG((short) this.x, (short) this.y);
                        this.lastx = (short) this.x;
                    } else {
                        this.lastx = (short) this.x;
                    }
                } else {
                    if (((lastx != x) || (lasty != y)) && !CCanvas.isPointerDown) {
                        GameService.gI().moveRPG((short) this.x, (short) this.y);
                        this.lastx = (short) this.x;
                        this.lasty = (short) this.y;
                    } else {
                        lastx = (short) x;
                        lasty = (short) y;
                    }
                }
            }
            if ((this.isHoldFire)) {
                this.isHoldFire = false;
            }
            CCanvas.keyHasJustRelease = false;
        }
        if ((CCanvas.isPointerJustRelease && (this.isHoldMove))) {
            isHoldAngle = false;
            if ((isHoldMove)) {
                state = CPlayer.PSTATE_STAND;
                isHoldMove = false;
                updateFrameAngle();
                if ((lastx != x && !CCanvas.isPointerDown)) {
                    GameService.gI().moveRPG((short) x, (short) y);
                    lastx = (short) x;
                } else {
                    lastx = (short) x;
                }
            }
            Assets.src.rpg.GameScrRPG.curFocus = -1;
            t = 0;
            CCanvas.isPointerJustRelease = false;
        }
        // Key 13 moves to the next target, keeping the current one when nextTarget returns -1.
        if ((CCanvas.keyPressed[13])) {
            int nextTargetIndex = CCanvas.gameScrRPG.nextTarget(this.target);
            if (nextTargetIndex != -1) {
                this.target = nextTargetIndex;
            }
        }
        // Key 5 opens the interaction menu and sets the shared keyChatNPC flag.
        if ((CCanvas.keyPressed[5])) {
            this.doFireRPG();
            CCanvas.menu.menuSelectedItem = 0;
            CPlayer.keyChatNPC = true;
        }

        if ((!CCanvas.isTouch || Camera.mode == 0)) {
            return;
        }

        if ((CCanvas.isPointerDown)) {
            t++;

            if ((CCanvas.isPointer(0, CCanvas.h - 70 - GameScr.padLift, CCanvas.w, 70))) {
                if ((CCanvas.isPointer(GameScr.padMoveX, GameScr.padTop(), 45, 44))) {
                    this.isPointerMove = true;
                    this.isHoldMove = true;
                    Assets.src.rpg.GameScrRPG.curFocus = 5;
                    if (!this.isFlyAvenger()) {
                        this.move2(LEFT);
                    } else {
                        this.moveAvengerRPG(LEFT);
                    }
                } else if ((CCanvas.isPointer((GameScr.padMoveX + 45), GameScr.padTop(), 46, 44))) {
                    this.isPointerMove = true;
                    this.isHoldMove = true;
                    Assets.src.rpg.GameScrRPG.curFocus = 6;
                    if (!this.isFlyAvenger()) {
                        this.move2(RIGHT);
                    } else {
                        this.moveAvengerRPG(RIGHT);
                    }
                } else {
                    this.isPointerMove = false;
                }
            }
        }

        if ((CCanvas.isPointerDown)) {
            if (isFlyAvenger()) {
                if ((CCanvas.isPointer(GameScr.fireX(), GameScr.padTop(), 52, 44))) {
                    Assets.src.rpg.GameScrRPG.curFocus = 4;
                }
            } else {
                if ((CCanvas.isPointer(GameScr.fireX(), GameScr.padTop(), 52, 44) && !falling)) {
                    Assets.src.rpg.GameScrRPG.curFocus = 4;
                }
            }
        }

        // Below this point only the lift of a touch on the fire button matters; it opens the
        // interaction menu.
        if ((!CCanvas.isPointerJustRelease)) {
            return;
        }

        if (isFlyAvenger()) {
            if ((CCanvas.isPointer(GameScr.fireX(), GameScr.padTop(), 52, 44))) {
                this.doFireRPG();
                Assets.src.rpg.GameScrRPG.curFocus = -1;
                CCanvas.isPointerJustRelease = false;
            }
        } else {
            if ((CCanvas.isPointer(GameScr.fireX(), GameScr.padTop(), 52, 44) && !falling)) {
                this.doFireRPG();
                Assets.src.rpg.GameScrRPG.curFocus = -1;
                CCanvas.isPointerJustRelease = false;
            }
        }
    }

    /// <summary>
    /// Opens an interaction menu for the current target. With no NPC focus it lists four player
    /// commands (ids 6, 7, 9, 10), but only for another character and only when no menu is showing.
    /// With an NPC focus, the NPC and the player turn to face each other and the menu depends on
    /// npcId (0, 1, 2, 4 or 5). Any other id asks the server through GameService openMenu.
    /// </summary>
    public void doFireRPG() {
        if (PM.getMyPlayer2().target == -1) {
            return;
        }
        if (PM.getMyPlayer2().npcFocus == null) {
            if (PM.p2[PM.getMyPlayer2().target] != null && !CCanvas.menu.showMenu && !PM.p2[PM.getMyPlayer2().target].isMe) {
                ChatPopupNR.currChatPopup = null;
                MyVector vct = new MyVector("menu rpg");
                vct.addElement(new Command("Giao dịch", CCanvas.gameScrRPG, 6, PM.p2[PM.getMyPlayer2().target]));
                vct.addElement(new Command("Thách đấu", CCanvas.gameScrRPG, 7, PM.p2[PM.getMyPlayer2().target]));
                vct.addElement(new Command("Xem thông tin", CCanvas.gameScrRPG, 9, PM.p2[PM.getMyPlayer2().target]));
                vct.addElement(new Command("Kết bạn", CCanvas.gameScrRPG, 10, PM.p2[PM.getMyPlayer2().target]));
                CCanvas.menu.startAt(vct, 0);
            }
        } else {
            if (PM.getMyPlayer2().npcFocus.x < PM.getMyPlayer2().x) {
                PM.getMyPlayer2().npcFocus.look = CPlayer.RIGHT;
                PM.getMyPlayer2().look = PM.getMyPlayer2().lookAngle = CPlayer.LEFT;
            } else {
                PM.getMyPlayer2().npcFocus.look = CPlayer.LEFT;
                PM.getMyPlayer2().look = PM.getMyPlayer2().lookAngle = CPlayer.RIGHT;
            }

            if (PM.getMyPlayer2().npcFocus.npcId == 0) {
                MyVector menu0 = new MyVector("menu");
                menu0.addElement(new Command("Quân dụng", CCanvas.gameScrRPG, 11, null));
                menu0.addElement(new Command("Quân trang", CCanvas.gameScrRPG, 12, null));
                menu0.addElement(new Command("Nâng cấp", CCanvas.gameScrRPG, 21, null));
                menu0.addElement(new Command("Ghép ngọc", CCanvas.gameScrRPG, 22, null));
                if (!CCanvas.menu.showMenu) {
                    CCanvas.menu.startAt(menu0, 0);
                    ChatPopupNR.addChatPopup(PM.getMyPlayer2().npcFocus.avatar, "Đồng chí cần gì không?", 100000, PM.getMyPlayer2().npcFocus.x, PM.getMyPlayer2().npcFocus.y - 50);
                }
            } else if (PM.getMyPlayer2().npcFocus.npcId == 1) {
                MyVector menu1 = new MyVector("menu");
                menu1.addElement(new Command("Biệt đội", CCanvas.gameScrRPG, 15, null));
                menu1.addElement(new Command("Bạn bè", CCanvas.gameScrRPG, 16, null));
                menu1.addElement(new Command("Xếp hạng", CCanvas.gameScrRPG, 17, null));
                menu1.addElement(new Command("Thành tích", CCanvas.gameScrRPG, 18, null));
                if (!CCanvas.menu.showMenu) {
                    CCanvas.menu.startAt(menu1, 0);
                    ChatPopupNR.addChatPopup(PM.getMyPlayer2().npcFocus.avatar, "Đồng chí cần tìm thông tin gì?", 100000, PM.getMyPlayer2().npcFocus.x, PM.getMyPlayer2().npcFocus.y - 50);
                }
            } else if (PM.getMyPlayer2().npcFocus.npcId == 2) {
                MyVector menu2 = new MyVector("menu");
                // Adds the command with id 31 only when no stored "armyUser" value exists or it is
                // empty.
                if (Rms.loadRMSString("armyUser") == null || Rms.loadRMSString("armyUser").Equals(string.Empty)) {
                    menu2.addElement(new Command(L.reg(), CCanvas.gameScrRPG, 31, null));
                }
                menu2.addElement(new Command("Luyện tập", CCanvas.gameScrRPG, 20, null));
                // Adds repair command 30 if any item in the body, bag, balo or box arrays has HP
                // below 90. The scan stops at the first match.
                bool anyDamaged = false;
                for (int i = 0; i < 4; i++) {
                    Item[] items = null;
                    switch (i) {
                        case 0:
                            items = CPlayer.arrItemBody;
                            break;

                        case 1:
                            items = CPlayer.arrItemBag;
                            break;

                        case 2:
                            items = CPlayer.arrItemBalo;
                            break;

                        default:
                            items = CPlayer.arrItemBox;
                            break;
                    }
                    for (int j = 0; j < items.Length; j++) {
                        if (items[j] != null && items[j].HP < 90) {
                            anyDamaged = true;
                            break;
                        }
                    }
                    if (anyDamaged) {
                        break;
                    }
                }
                if (anyDamaged) {
                    menu2.addElement(new Command("Sửa tất cả 1 ngọc", CCanvas.gameScrRPG, 30, null));
                }
                // Two more commands (13 and 14) appear only when the MENU_CUAHANG submenu has
                // exactly four entries.
                if (MenuScr.subMenuString[MenuScr.MENU_CUAHANG].Length == 4) {
                    menu2.addElement(new Command("Nạp vàng", CCanvas.gameScrRPG, 13, null));
                    menu2.addElement(new Command("Nạp ngọc", CCanvas.gameScrRPG, 14, null));
                }
                if (!CCanvas.menu.showMenu) {
                    CCanvas.menu.startAt(menu2, 0);
                    ChatPopupNR.addChatPopup(PM.getMyPlayer2().npcFocus.avatar, "Chúng ta đang cần viện binh!", 100000, PM.getMyPlayer2().npcFocus.x, PM.getMyPlayer2().npcFocus.y - 50);
                }
            } else if (PM.getMyPlayer2().npcFocus.npcId == 4) {
                MyVector menu3 = new MyVector("menu");
                menu3.addElement(new Command("Cửa hàng", CCanvas.gameScrRPG, 40, null));
                menu3.addElement(new Command("Đục lỗ", CCanvas.gameScrRPG, 41, null));
                menu3.addElement(new Command("Đính ngọc", CCanvas.gameScrRPG, 42, null));
                menu3.addElement(new Command("Nhập ngọc", CCanvas.gameScrRPG, 43, null));
                menu3.addElement(new Command("Tháo ngọc", CCanvas.gameScrRPG, 44, null));
                if (!CCanvas.menu.showMenu) {
                    CCanvas.menu.startAt(menu3, 0);
                    ChatPopupNR.addChatPopup(PM.getMyPlayer2().npcFocus.avatar, "Trang bị cần đục lỗ hay khảm ngọc gì không?", 100000, PM.getMyPlayer2().npcFocus.x, PM.getMyPlayer2().npcFocus.y - 50);
                }
            } else if (PM.getMyPlayer2().npcFocus.npcId == 5) {
                MyVector menu4 = new MyVector("menu");
                menu4.addElement(new Command("Nhập gift code", CCanvas.gameScrRPG, 50, null));
                if (!CCanvas.menu.showMenu) {
                    CCanvas.menu.startAt(menu4, 0);
                    ChatPopupNR.addChatPopup(PM.getMyPlayer2().npcFocus.avatar, "Đồng chí có mã quà tặng không?", 100000, PM.getMyPlayer2().npcFocus.x, PM.getMyPlayer2().npcFocus.y - 50);
                }
            } else {
                GameService.gI().openMenu(PM.getMyPlayer2().npcFocus.npcId);
            }
        }
    }

    /// <summary>
    /// One walking step on the RPG map, always at run speed 4 with the gun put away. It turns,
    /// switches to the move state unless jumping, animates, moves x unless checkTileCollisionLR
    /// reports a tile at the new x, and keeps x2 in step.
    /// </summary>
    public void move2(int directMove) {
        PM.getMyPlayer2().target = CCanvas.gameScrRPG.searchNearTarget();
        runSpeed = 4;
        isRunSpeed = true;

        if ((isFrameWithGun() && isRunSpeed && !isRemoveGun)) {
            isRemoveGun = true;
            cf = fRemoveGun[0];
        }

        getPlayerAngle();

        if ((state != PSTATE_JUMP)) {
            if ((state == 0) || (state == 2) || (state == 8)) {
                state = 1;
                curFrame = 4;
            }
        }

        if (state != 3) {
            lookAngle = look;
            if ((directMove != CPlayer.RIGHT)) {
                if (directMove == CPlayer.LEFT) {
                    if ((look != CPlayer.LEFT)) {
                        angle = 180 - angle;
                    }

                    look = CPlayer.LEFT;
                }
            } else {
                if ((look != CPlayer.RIGHT)) {
                    angle = 180 - angle;
                }

                look = CPlayer.RIGHT;
            }
        }
        if (state != PSTATE_MOVE && state != PSTATE_JUMP) {
            return;
        }

        if ((index == GameScr.myIndex)) {
            alpha -= 10;
            if ((alpha < 125)) {
                alpha = 125;
            }
        }

        if (!isActiveFall) {
            isActiveFall = true;
        }

        float speed = runSpeed;

        if (state == PSTATE_MOVE) {
            if (isRunSpeed) {
                updateFrameRun();
            } else {
                updateFrameMove();
            }

            animMove();
        }

        switch (directMove) {
            case CPlayer.LEFT:
                if ((!Assets.src.rpg.GameScrRPG.map.checkTileCollisionLR(((int) (x - speed)), y))) {
                    x -= (int) speed;
                }
                break;

            case CPlayer.RIGHT:
                if ((!Assets.src.rpg.GameScrRPG.map.checkTileCollisionLR(((int) (x + speed)), y))) {
                    x += (int) speed;
                }
                break;
        }

        x2 = x;
        // Starts a fall when the tile under the feet lacks bit value 4, the same bit update2 lands
        // on.
        if ((Assets.src.rpg.GameScrRPG.map.tileTypeAtPixel(x, y) & 4) != 4) {
            falling = true;
        }
    }

    /// <summary>
    /// RPG drawing: a bobbing hand marker above the targeted character, the HP bar, the name (at y
    /// - 77 when targeted so it clears the marker, y - 50 otherwise), a ready label and the body.
    /// </summary>
    public void paint2(mGraphics g) {
        bool isTargeted = false;
        if ((PM.getMyPlayer2() != null && PM.getMyPlayer2().charFocus != null && PM.getMyPlayer2().target != -1 && PM.getMyPlayer2().target == index)) {
            isTargeted = true;
            g.drawImage(GameScr.imgHandThang, x, y - 60 + PM.nhun, 3, false);
        }

        painthp(g);
        mFont mfont = !isMe ? mFont.tahoma_7_yellow : mFont.tahoma_7_blue1;
        if (name != null) {
            if (isTargeted) {
                mfont.drawString(g, name, x, y - 77, 2, mFont.tahoma_7_grey);
            } else {
                mfont.drawString(g, name, x, y - 50, 2, mFont.tahoma_7_grey);
            }

        }
        if ((isReady)) {
            mFont.tahoma_7_white.drawString(g, L.ready(), x, (y - 60), 2);
        }
        paintBody(g, x, y);
    }

    /// <summary>
    /// Applies an RPG shot that hits the 20×34 box above the feet. The bar width is the new HP
    /// scaled against the HP before the hit, not maxhp: 200 HP hit for 50 gives 150 and a bar of
    /// 150 × 25 / 200 = 18. At 0 HP the character dies and a new nearest target is picked.
    /// </summary>
    public bool beHurt(Assets.src.rpg.ShotRPG shot) {
        if ((hp > 0 && shot.collidesWith(((x - 10)), (y - 34), 20, 34))) {
            if (hp > 0) {
                int newHp = hp - shot.power;
                EffecMn.addEff(new Effect(25, x, (y + 20), 3, 1, 1));
                if (newHp <= 0) {
                    newHp = 0;
                    PM.getMyPlayer2().target = CCanvas.gameScrRPG.searchNearTarget();
                    die();
                }
                updateHP2(newHp, (byte) ((hp != 0) ? ((newHp * 25) / hp) : 0));
                hp = newHp;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Starts the HP text and bar animation without the camera, hurt or death side effects of
    /// updateHP. vHP is a twentieth of the change, at least 1, so the tween takes about 20 ticks; a
    /// change of 50 gives vHP 2 and 25 ticks.
    /// </summary>
    public void updateHP2(int nextHP, byte pixel) {
        hpGoc = hp;
        CRes.outz(("UPDATE HP nexHP= " + nextHP));
        hpChangeVisible = true;
        hpRectW = pixel;
        if ((nextHP < hp)) {
            hpChangeAmount = Math.abs(hp - nextHP);
            hpText = ("- " + hpChangeAmount);
            hpTang = false;
        } else {
            hpTang = true;
            hpChangeAmount = Math.abs((nextHP - hp));
            hpText = ("+ " + hpChangeAmount);
        }

        vHP = Math.abs(nextHP - hp) / 20;
        if (vHP == 0) {
            vHP = 1;
        }

        dyhp = 25;
        this.nextHP = nextHP;
    }

    /// <summary>
    /// Per-tick RPG update: the jump impulse decays, the stand animation plays, falling is applied
    /// with tile landing, a computer-driven character walks toward nextx, and a flying character
    /// steps toward xToNow/yToNow.
    /// </summary>
    public void update2() {
        if (vJump > 0) {
            vJump--;
        }

        if ((state == CPlayer.PSTATE_STAND)) {
            this.updateFrameStand();
        }

        if ((falling)) {
            // Fall speed caps at 20. The jump impulse is subtracted from each step, so a fresh
            // jump moves up until vy overtakes it.
            this.vy++;
            if ((vy > 20)) {
                vy = 20;
            }

            int newY = y + vy - vJump;
            // Landing snaps to the top of a 24-px tile row: a newY of 130 becomes 120.
            if ((Assets.src.rpg.GameScrRPG.map.tileTypeAtPixel(x, newY) & 4) == 4) {
                y = newY - (newY % 24);
                this.state = CPlayer.PSTATE_STAND;
                this.vy = 0;
                this.falling = false;
                newY = y;
                this.lasty = (short) y;
            } else {
                y = newY;
            }
        }

        if ((this.isCom && !this.isFlyAvenger() && !this.flyPlayer && !this.isJump)) {
            if ((CRes.abs(this.nextx - this.x)) == 0 && !this.isRunSpeed || (CRes.abs(this.x - this.nextx)) <= 2 && this.isRunSpeed) {
                if ((CRes.abs(this.nexty - this.y)) == 0 && !this.isRunSpeed || (CRes.abs(this.nexty - this.y)) <= 2 && this.isRunSpeed) {
                    if ((this.isMove || this.state == CPlayer.PSTATE_MOVE || this.state == CPlayer.PSTATE_STAND)) {
                        this.state = CPlayer.PSTATE_STAND;
                        this.updateFrameStand();
                    }
                }
            }

            // Within 6 px of the target, the character snaps onto it, faces the way it came and is
            // re-placed through init2; farther away it keeps walking with move2.
            if ((Math.abs((this.nextx - this.x)) < 6)) {
                if ((this.nextx < this.x)) {
                    look = CPlayer.LEFT;
                } else {
                    look = CPlayer.RIGHT;
                }

                x = nextx;
                state = PSTATE_STAND;
                this.init2(x, y);
            } else if ((this.nextx < this.x) && (!this.falling)) {
                this.move2(CPlayer.LEFT);
            } else if ((this.nextx > this.x) && (!falling)) {
                this.move2(CPlayer.RIGHT);
            }

            if ((this.nextx == this.x) && (this.nexty != this.y) && (state == PSTATE_STAND) && (!falling)) {
                this.y = this.nexty;
            }
        }

        if ((this.state != PSTATE_MOVE) && (!this.flyActive)) {
            return;
        }

        if (!this.isFlyAvenger()) {
            if ((CRes.abs(this.x - this.xToNow)) == 0 && !this.isRunSpeed || (CRes.abs(this.x - this.xToNow)) <= 2 && this.isRunSpeed) {
                if ((CRes.abs(this.y - this.yToNow)) == 0 && !this.isRunSpeed || (CRes.abs(this.y - this.yToNow)) <= 2 && this.isRunSpeed) {
                    if ((this.isMove)) {
                        this.isMove = false;
                        this.state = CPlayer.PSTATE_STAND;
                        CRes.outz(("DA TOI NOI DA TOI NOI DA TOI NOI x= " + this.x + "y = " + this.y));
                        mSystem.mNotify();
                    }
                }
            }
        } else {
            // A flying step happens only for computer players, or on touch devices while no pad
            // button, pad move or direction key is active; otherwise the input methods drive the
            // movement.
            if ((!CCanvas.isTouch || Assets.src.rpg.GameScrRPG.curFocus == 5 || Assets.src.rpg.GameScrRPG.curFocus == 6 || this.isPointerMove || CCanvas.keyHold[2] || 
                    CCanvas.keyHold[4] || CCanvas.keyHold[6] || CCanvas.keyHold[8]) && !this.isCom) {
                return;
            }

            if ((this.isMe)) {
                PM.getMyPlayer2().target = CCanvas.gameScrRPG.searchNearTarget();
            }

            // Flying on the RPG map uses a fixed 3 px per tick, and every position copy follows
            // the step so nothing snaps back.
            this.runSpeed = 3;
            float speed = runSpeed;

            this.isPoint = false;
            if (Math.abs((int) (this.xToNow - this.x2)) <= speed) {
                this.x2 = this.xToNow;
            } else if ((this.xToNow - this.x2) > speed) {
                this.x2 += speed;
                this.updateFrameMove2(CPlayer.RIGHT);
                this.isMoveAvenger = true;
            } else if ((this.xToNow - this.x2) < speed) {
                this.x2 -= speed;
                this.updateFrameMove2(CPlayer.LEFT);
                this.isMoveAvenger = true;
            }

            if (Math.abs(this.yToNow - this.y) <= speed) {
                this.y = this.yToNow;
                this.nexty = this.y;
            } else if ((this.yToNow - this.y) > speed) {
                this.y += (int) speed;
                this.nexty = this.y;
                this.updateFrameMove2(this.look);
                this.isMoveAvenger = true;
            } else if ((this.yToNow - this.y) < speed) {
                this.updateFrameMove2(this.look);
                this.nexty = this.y;
                this.y -= (int) speed;
                this.isMoveAvenger = true;
            }

            this.x = (int) this.x2;
            this.nextx = this.x;
            this.lastx = (short) this.x;
            this.nexty = this.y;
            this.lasty = (short) this.y;
            if ((this.x == this.xToNow && this.y == this.yToNow && !this.isFreeze)) {
                this.xToNow = this.x;
                this.yToNow = this.y;
                if ((this.isMe)) {
                    GameService.gI().moveRPG((short) PM.getMyPlayer2().xToNow, (short) PM.getMyPlayer2().yToNow);
                }

                this.state = CPlayer.PSTATE_STAND;
            }
        }
    }

    /// <summary>
    /// Sends the local shot. With the cannon skill armed, the player at GameScr.myIndex instead
    /// sends skill 5 with an angle of CRes.fixangle(angle) / 2 - 90 and waits. Otherwise the player
    /// goes inactive, the shared shooting flag is set, and the shot is sent with the current bullet
    /// or a bullet chosen by the active item.
    /// </summary>
    private void shoot() {
        if (this.isCannonArmed && this.index == GameScr.myIndex) {
            this.isCannonArmed = false;
            this.isDoublePower = false;
            this.state = CPlayer.PSTATE_STAND;
            this.force = 0f;
            this.force_2 = 0f;
            GameService.gI().focusSkill(5, (sbyte) (CRes.fixangle(this.angle) / 2 - 90));
            InfoDlg.showWait();
        } else {
            this.active = false;
            CPlayer.isShooting = true;
            this.shootFrame = true;
            this.nShoot = 1;
            CPlayer.isGetPosition = true;
            CRes.outz(("GUN= " + this.gun));
            // Keeps the bulletType from before initBull refreshes it; the item-2 and default paths
            // send this earlier value.
            sbyte newBullType = this.bulletType;
            this.initBull();
            // Item 2 doubles the shot count; the other listed items each replace the bullet with
            // their own type and a single shot, and clear itemUsed.
            if (this.itemUsed == 2) {
                this.nShoot *= 2;
                this.itemUsed = -1;
                this.sendWaitForFire(newBullType, this.nShoot);
            } else if (itemUsed == 1) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 5, (sbyte) 1);
            } else if (itemUsed == 8) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 4, (sbyte) 1);
            } else if (itemUsed == 11) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 16, (sbyte) 1);
            } else if (itemUsed == 6) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 6, (sbyte) 1);
            } else if (itemUsed == 7) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 7, (sbyte) 1);
            } else if (itemUsed == 8) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 4, (sbyte) 1);
            } else if (itemUsed == 9) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 8, (sbyte) 1);
            } else if (itemUsed == 30) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 56, (sbyte) 1);
            } else if (itemUsed == 16) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 14, (sbyte) 1);
            } else if (itemUsed == 17) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 13, (sbyte) 1);
            } else if (itemUsed == 18) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 22, (sbyte) 1);
            } else if (itemUsed == 19) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 26, (sbyte) 1);
            } else if (itemUsed == 20) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 25, (sbyte) 1);
            } else if (itemUsed == 21) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 23, (sbyte) 1);
            } else if (itemUsed == 22) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 28, (sbyte) 1);
            } else if (itemUsed == 23) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 30, (sbyte) 1);
            } else if (itemUsed == 24) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 50, (sbyte) 1);
            } else if (itemUsed == 25) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 51, (sbyte) 1);
            } else if (itemUsed == 26) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 52, (sbyte) 1);
            } else if (itemUsed == 27) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 53, (sbyte) 1);
            } else if (itemUsed == 28) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 54, (sbyte) 1);
            } else if (itemUsed == 29) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 55, (sbyte) 1);
            } else if (itemUsed == 31) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 57, (sbyte) 1);
            } else if (itemUsed == 42) {
                itemUsed = -1;
                this.sendWaitForFire((sbyte) 58, (sbyte) 1);
            } else {
                this.sendWaitForFire(newBullType, this.nShoot);
            }

            this.force = 0f;
            this.force_2 = 0f;
            GameScr.curFocus = -1;
        }
    }

    /// <summary>
    /// Applies a shot reported back from the shot data: moves the shooter to (xP, yP), sets the
    /// aim, starts the recoil pose and hands the trajectories to GameScr.bm. Bullet 35 sets isBum,
    /// and bullet 43 sends the shooter flying off the right edge. The muzzle flare starts on this
    /// client's own turn, and on other turns BM.isPrepareShooting is set so update eases the aim.
    /// </summary>
    public void shoot(sbyte critical, sbyte whoShoot, short xP, short yP, sbyte _bullType, short[][] _x, 
                        short[][] _y, sbyte _numShoot, sbyte force2, short angle, short[][] _xHit, 
                        short[][] _yHit, int xSuperz, int ySuperz) {
        if (whoShoot == PM.getMyPlayer().IDDB) {
            GameScr.cam.setPlayerMode(this.index);
        }

        // whoShoot is also used as an index into PM.p here.
        if (PM.p[whoShoot].isFlyAvenger()) {
            PM.p[whoShoot].isMoveAvenger = false;
        }
        this.shootFrame = true;
        CPlayer.isShooting = true;
        this.isPointActive = false;
        this.gunBack = true;
        this.tBack = 0;
        // Remembers which aim row was showing, so updateFrameFire can show the firing row at the
        // same position.
        this.indexAngle = getIndexByFrame(this.cf);
        if ((GameScr.pm.isYourTurn() && (index == GameScr.myIndex))) {
            this.active = false;
        }

        this.lastx = xP;
        this.nextx = xP;
        this.x = xP;
        this.nexty = yP;
        this.y = yP;

        xSuper = xSuperz;
        ySuper = ySuperz;

        CRes.outz(("ASDASDASD=" + _x.Length));
        this.resetLastUpdateXY(this.x, this.y);
        this.bulletType = _bullType;
        // The shooter's own aim is set at once; others snap only with lowGraphic and otherwise
        // turn toward toAngle over several ticks in update.
        if ((PM.getMyPlayer() == this)) {
            this.angle = angle;
            CRes.outz(("ban goc " + angle + " --------------------------------------------------------------"));
            if (this.isFrameWithGun()) {
                this.updateFrameAngle();
            }
        }
        else if (BackgroundNew.lowGraphic) {
            this.angle = (angle);
            if (this.isFrameWithGun()) {
                this.updateFrameAngle();
            }
        } else {
            this.toAngle = angle;
        }

        CRes.outz(("sau do angle= " + angle + " ++++++++++++++++++++++++++++++++++++++++"));
        GameScr.bm.setBullType(critical, whoShoot, _bullType, _x, _y, _numShoot, force2, _xHit, _yHit, idBullet);
        this.state = CPlayer.PSTATE_SHOOT;
        if ((_bullType == 35)) {
            isBum = true;
        }

        // bombIndex becomes the first trajectory whose first x lies within a tenth of the map
        // width of the right edge: with mapWidth 1000, the first with _x[i][0] of at least 900.
        if ((_bullType == 43)) {
            for (int i = 0; i < _x.Length; i++) {
                if ((_x[i][0] + MM.mapWidth / 10) >= MM.mapWidth) {
                    this.bombIndex = i;
                    break;
                }
            }

            this._x = _x;
            this._y = _y;
            GameScr.pm.flyTo(whoShoot, ((short) (MM.mapWidth + 100)), _y[0][0]);
        }

        if (!BackgroundNew.lowGraphic) {
            if (this.isAvenger == 8) {
                // For hero code 8 the flare sits 15 px in front of the facing side and 12 px up;
                // otherwise it sits at the first trajectory point.
                this.xLua = this.x + (this.look != 0 ? -15 : 15);
                this.yLua = this.y - 12;
            } else {
                this.xLua = _x[0][0];
                this.yLua = _y[0][0];
            }
            if ((GameScr.pm.isYourTurn())) {
                isLuaDauNong = true;
            }
        }

        if ((!GameScr.pm.isYourTurn())) {
            BM.isPrepareShooting = true;
        }
    }

    /// <summary>
    /// Sets sLook from Smoke.checkWay between the feet and point [2][3] of the stored trajectories;
    /// results 0..3 map to left, right, up and down. _x and _y need at least three trajectories of
    /// four points.
    /// </summary>
    public void check_Spider_look() {
        int X = _x[2][3];
        int Y = _y[2][3];
        switch (Smoke.checkWay(x, y, X, Y)) {
            case 0:
                this.sLook = CPlayer.SLEFT;
                break;

            case 1:
                this.sLook = CPlayer.SRIGHT;
                break;

            case 2:
                this.sLook = CPlayer.SUP;
                break;

            case 3:
                this.sLook = CPlayer.SDOWN;
                break;
        }
    }

    /// <summary>
    /// Throws four rocks, two each way, from 12 px above the feet with random speeds, then
    /// notifies.
    /// </summary>
    public void lucky() {
        GameScr.sm.addRock(x, (y - 12), CRes.random(4), CRes.random(-8, -5), 20);
        GameScr.sm.addRock(x, (y - 12), CRes.random(3), CRes.random(-8, -4), 20);
        GameScr.sm.addRock(x, (y - 12), -CRes.random(4), CRes.random(-8, -5), 20);
        GameScr.sm.addRock(x, (y - 12), -CRes.random(3), CRes.random(-8, -4), 20);
        CCanvas.tNotify = 0;
        CCanvas.lockNotify = true;
    }

    /// <summary>
    /// Maps the weapon's bullet code to a bullet id: 0..2 keep their ids, 3 → 9, 4 → 10, 5 → 11, 6
    /// → 19, 7 → 21, 8 → 17 and 9 → 49. Other codes, or a weapon with no entry, leave bulletType
    /// unchanged.
    /// </summary>
    public void initBull() {
        BulletForGun bullet = BulletForGun.getBull(this.wp);

        if (bullet != null) {
            switch (bullet.bullType) {
                case 0:
                    this.bulletType = CPlayer.GUN_CANNON;
                    break;

                case 1:
                    this.bulletType = CPlayer.GUN_AK;
                    break;

                case 2:
                    this.bulletType = CPlayer.GUN_PROTON;
                    break;

                case 3:
                    this.bulletType = CPlayer.GUN_LASER_GIRL;
                    break;

                case 4:
                    this.bulletType = CPlayer.GUN_PINGPONG;
                    break;

                case 5:
                    this.bulletType = CPlayer.GUN_BOMB_SMALL;
                    break;

                case 6:
                    this.bulletType = CPlayer.GUN_BOSS_BOMBKHICAU;
                    break;

                case 8:
                    this.bulletType = CPlayer.GUN_BOSS_KHICAU;
                    break;

                case 7:
                    this.bulletType = CPlayer.GUN_BOSS_EYEKHICAU;
                    break;

                case 9:
                    this.bulletType = 49;
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the shot with the position and angle cast to short and both forces cast to sbyte,
    /// which drops their fractional part, then keeps the forces in lastForcePoint and
    /// lastForcePoint_2.
    /// </summary>
    private void sendWaitForFire(sbyte bulletType, sbyte numShoot) {
        GameService.gI().waitForFIRE(bulletType, (short) this.x, (short) this.y, (short) this.angle, (sbyte) this.force, (sbyte) this.force_2, numShoot);
        this.lastForcePoint = this.force;
        this.lastForcePoint_2 = this.force_2;
    }

    /// <summary>
    /// Two paths. With isCOM_Use false, the player asks the server to use an item (once per turn,
    /// guarded by isUsedItem) and empties the slot except on level 7. With true, it applies a
    /// confirmed item: turn-length and status flags, explosion effects, forced aim for items 20, 22
    /// and 23, then records itemUsed and resets the charge.
    /// </summary>
    public void UseItem(int itemID, bool isCOM_Use, int curSlot, short iconUse) {
        if (!isCOM_Use) {
            if (isUsedItem) {
                CRes.outz("ISUSEDITEM");
                return;
            }
            GameService.gI().useItem((sbyte) itemID);

            if (PrepareScr.currLevel != 7) {
                this.item[curSlot] = -1;
            }
            this.isUsedItem = true;
        } else {
            switch (itemID) {
                // Items 4 and 34 make the user invisible, which paint then uses to hide it from
                // the other team.
                case 4:
                case 34:
                    this.is2TurnItem = true;
                    this.isInvisible = true;
                    new Explosion(x, y - (CPlayer.pH / 2), (sbyte) 5, index, (sbyte) itemID, iconUse);
                    new Explosion(x, y, (sbyte) 4, index, (sbyte) itemID, iconUse);
                    break;

                case 3:
                    is2TurnItem = true;
                    this.isRunSpeed = true;
                    new Explosion(x, y - (CPlayer.pH / 2), (sbyte) 5, index, (sbyte) itemID, iconUse);
                    // The second explosion is skipped when the user is already invisible.
                    if (!isInvisible) {
                        new Explosion(x, y, (sbyte) 4, index, (sbyte) itemID, iconUse);
                    }
                    break;

                case 5:
                    is2TurnItem = true;
                    new Explosion(x, y - (CPlayer.pH / 2), (sbyte) 5, index, (sbyte) itemID, iconUse);
                    break;

                case 0:
                case 2:
                case 32:
                case 33:
                    this.is2TurnItem = true;
                    new Explosion(x, y - (CPlayer.pH / 2), (sbyte) 5, index, (sbyte) itemID, iconUse);
                    break;

                case 20:
                    if (look == CPlayer.RIGHT) {
                        this.angle = 0;
                    }
                    if (look == CPlayer.LEFT) {
                        this.angle = 180;
                    }
                    this.is2TurnItem = false;
                    new Explosion(x, y - (CPlayer.pH / 2), (sbyte) 5, index, (sbyte) itemID, iconUse);
                    break;

                case 22:
                    this.angle = 89;
                    this.is2TurnItem = false;
                    new Explosion(x, y - (CPlayer.pH / 2), (sbyte) 5, index, (sbyte) itemID, iconUse);
                    break;

                case 23:
                    angle = -89;
                    is2TurnItem = false;
                    new Explosion(x, y - (CPlayer.pH / 2), (sbyte) 5, index, (sbyte) itemID, iconUse);
                    break;

                case 10:
                    is2TurnItem = true;
                    new Explosion(x, y - (CPlayer.pH / 2), (sbyte) 5, index, (sbyte) itemID, iconUse);
                    break;

                case 1:
                case 6:
                case 7:
                case 8:
                case 9:
                case 11:
                case 16:
                case 17:
                case 18:
                case 19:
                case 21:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 42:
                    CRes.outz("fly");
                    is2TurnItem = false;
                    new Explosion(x, (y - (CPlayer.pH / 2)), (sbyte) 5, index, (sbyte) itemID, iconUse);
                    break;

                case 35:
                    this.is2TurnItem = true;
                    new Explosion(x, y - (CPlayer.pH / 2), (sbyte) 5, this.index, (sbyte) itemID, iconUse);
                    new Explosion(x, y, (sbyte) 4, index, (sbyte) itemID, iconUse);
                    break;

                // Item 100 plays the effect for item id 38.
                case 100:
                    new Explosion(x, y - (CPlayer.pH / 2), (sbyte) 5, index, (sbyte) 38, iconUse);
                    break;

                default:
                    new Explosion(x, y, (sbyte) 5, this.index, (sbyte) itemID, iconUse);
                    break;
            }

            this.itemUsed = itemID;
            CRes.outz("ITEM USE= " + itemUsed);
            this.state = CPlayer.PSTATE_STAND;
            if (!isInvisible) {
                new Explosion(x, (y - (CPlayer.pH / 2)), (sbyte) 3, this.index, (sbyte) itemID, iconUse);
            }
            this.force = 0f;
            this.force_2 = 0f;
            this.isUsedItem = true;
            // An item other than 100 cancels a second power stage already in progress.
            if (itemUsed != 100 && isSecondPower) {
                isSecondPower = false;
            }
            Music.play(Music.SPECIAL, 10f);
        }
    }

    /// <summary>
    /// Battle drawing. On level 7, dead or 0-HP characters are hidden apart from dust and flare.
    /// When GameScr.res is empty, an invisible character is drawn only for itself or its own team;
    /// when it is non-empty, everyone is drawn. HP and exp change texts follow the body.
    /// </summary>
    public virtual void paint(mGraphics g) {
        if (!isPaint) {
            return;
        }

        if (PrepareScr.currLevel != 7 || (PrepareScr.currLevel == 7 && state != PSTATE_DIE && hp != 0)) {
            if (!GameScr.res.Equals(string.Empty)) {
                paintPlayer(g);
                painthp(g);
                paintName(g);
            } else {
                if (!isInvisible) {
                    paintPlayer(g);
                    painthp(g);
                    paintName(g);
                } else {
                    if (index == GameScr.myIndex || team == PM.getMyPlayer().team) {
                        paintPlayer(g);
                        painthp(g);
                        paintName(g);
                    }
                }
            }
            painthpChange(g);
            paintExpChange(g);
            g.setColor(0);
        }
        paintDust(g);
        paintLuaDauNong(g);
    }

    /// <summary>
    /// Empty; animMove calls it after each step.
    /// </summary>
    public void updateCharRun() {
    }

    /// <summary>
    /// Empty; called from the stand state in update and before each flying step.
    /// </summary>
    public void updateCharStand() {
    }

    /// <summary>
    /// Shows the firing row at the same position as the aim row recorded at shot time: cf 13 is
    /// index 2 in fAngle, giving fFire[2] = 25. An index of -1 leaves cf unchanged.
    /// </summary>
    public void updateFrameFire() {
        if (this.indexAngle != -1) {
            this.cf = this.fFire[this.indexAngle];
        }
    }

    /// <summary>
    /// Returns the name of the last level whose threshold exp has reached, or the first name when
    /// none has.
    /// </summary>
    public string getLevelName() {
        string levelName = strLevel[0];

        for (int i = 0; i < strLevel.Length; i++) {
            if (exp >= expToLevel[i]) {
                levelName = strLevel[i];
            }
        }

        return levelName;
    }

    /// <summary>
    /// Finds the highest level reached and the percentage toward the next. With thresholds 100 and
    /// 300 and exp 250: expLeft = 50, so 100 - 5000 / 200 = 75. A result of 100 shows as 99. The
    /// string reads like "Lv 3+75%", and the icon comes from levelImage.
    /// </summary>
    public void getStringLevel() {
        this.currLv = 0;

        for (int i = 0; i < strLevel.Length; i++) {
            if (this.exp >= expToLevel[i]) {
                this.currLv = i;
                if (i < (strLevel.Length - 1)) {
                    int nextLevelExp = expToLevel[i + 1];
                    int expLeft = expToLevel[i + 1] - this.exp;
                    this.perCent = 100 - (expLeft * 100) / (nextLevelExp - expToLevel[i]);
                    if (this.perCent == 100) {
                        this.perCent = 99;
                    }
                }
            }
        }

        this.imgLevel = levelImage[currLv];
        this.stringLevel = "Lv " + this.currLv + "+" + this.perCent + "%";
    }

    /// <summary>
    /// Draws only the head for the current cf. With no head but a hat, part 59 stands in for the
    /// head and the hat is drawn over it.
    /// </summary>
    public void paintHeadOnly(mGraphics g, float x, float y) {
        Part part = null;
        Part part2 = null;
        if ((head != -1)) {
            part = CCanvas.parts[head];
        }
        if ((hat != -1)) {
            part2 = CCanvas.parts[hat];
        }
        if ((head != -1)) {
            SmallImage.drawSmallImage(g, part.pi[CharInfo[cf][0][0]].id, x, y, 0, 3, true);
        }
        if ((hat != -1) && head == -1) {
            part = CCanvas.parts[59];
            SmallImage.drawSmallImage(g, part.pi[CharInfo[cf][0][0]].id, x, y, 0, 3, true);
            SmallImage.drawSmallImage(g, part2.pi[CharInfo[cf][4][0]].id, x, y, 0, 3, true);
        }
    }

    /// <summary>
    /// Requests every image each equipped slot can use, by walking all 30 CharInfo rows. It uses cf
    /// as the loop variable, so cf is left at 29 afterwards.
    /// </summary>
    public void requestAllImage() {
        Part part = null;
        Part part2 = null;
        Part part3 = null;
        Part part4 = null;
        Part part5 = null;
        Part part6 = null;
        if ((head != -1)) {
            part = CCanvas.parts[head];
        }
        if ((leg != -1)) {
            part2 = CCanvas.parts[leg];
        }
        if ((body != -1)) {
            part3 = CCanvas.parts[body];
        }
        if ((wp != -1)) {
            part4 = CCanvas.parts[wp];
        }
        if ((hat != -1)) {
            part5 = CCanvas.parts[hat];
        }
        if ((wing != -1)) {
            part6 = CCanvas.parts[wing];
        }
        for (int i = 0; i < 30; i++) {
            this.cf = i;
            if ((wp != -1)) {
                SmallImage.requestImage(part4.pi[CharInfo[cf][3][0]].id);
            }
            if ((wing != -1)) {
                SmallImage.requestImage(part6.pi[CharInfo[cf][5][0]].id);
            }
            if ((head != -1)) {
                SmallImage.requestImage(part.pi[CharInfo[cf][0][0]].id);
            }
            if ((hat != -1) && head == -1) {

                part = CCanvas.parts[59];
                SmallImage.requestImage(part.pi[CharInfo[cf][0][0]].id);
                SmallImage.requestImage(part5.pi[CharInfo[cf][4][0]].id);
            }
            if ((leg != -1)) {
                SmallImage.requestImage(part2.pi[CharInfo[cf][1][0]].id);
            }
            if ((body != -1)) {
                SmallImage.requestImage(part3.pi[CharInfo[cf][2][0]].id);
            }
        }
    }

    /// <summary>
    /// Draws the whole balloon image centred, with look as the transform.
    /// </summary>
    public void paintKhiCau(mGraphics g, float X, float Y) {
        g.drawRegion(CPlayer.khicau, 0, 0, mGraphics.getImageWidth(CPlayer.khicau), mGraphics.getImageHeight(CPlayer.khicau), this.look, X, Y, 3, false);
    }

    /// <summary>
    /// Draws the clan badge. A negative imgID selects a colour, index -imgID of
    /// TabClanIcon.clanColor, drawn as a 12×6 swatch inside a 14×8 outline that is black, or white
    /// when the colour is 0. Otherwise it draws small image imgID. Nothing is drawn without a clan
    /// and a name.
    /// </summary>
    public void paintClanIcon(mGraphics g, int x, int y, int anchor) {
        if (clan == null || name == null) {
            return;
        }

        if (clan.imgID < 0) {
            g.setColor(0);
            if (Assets.src.player.TabClanIcon.clanColor[-clan.imgID] == 0) {
                g.setColor(0xffffff);
            }
            g.fillRect(x - 1 - 6, y - 1 - 3, 14, 8, true);
            g.setColor(Assets.src.player.TabClanIcon.clanColor[-clan.imgID]);
            g.fillRect(x - 6, y - 3, 12, 6, true);
        } else {
            SmallImage.drawSmallImage(g, clan.imgID, x, y, 0, anchor, true);
        }
    }

    public void paintClanIcon(mGraphics g, int x, int y) {
        this.paintClanIcon(g, x, y, 3);
    }

    /// <summary>
    /// Image shown when stateDie is 2. While clipDie is below 25, the top clipDie rows are drawn
    /// ending at the ground, so the image seems to rise out of it. After that the full image is
    /// drawn dyDie px lower, and it moves up as update counts dyDie down.
    /// </summary>
    public void paintBiaMo(mGraphics g) {
        if ((this.stateDie == 2)) {
            if (this.clipDie < 25) {
                g.drawRegion(CPlayer.imgBiaMo, 0, 0, 25, this.clipDie, 0, (this.x - 12), ((this.y + 3) - this.clipDie), 0, false);
            } else {
                g.drawImage(CPlayer.imgBiaMo, (this.x - 12), ((this.y + 3) + this.dyDie), mGraphics.BOTTOM | mGraphics.LEFT, false);
            }
        }
    }

    /// <summary>
    /// Draws the layered character at (x, y): the optional returning image, the rage flame, then
    /// weapon, wing, head (or part 59 plus hat), leg and body, each at its CharInfo offset plus the
    /// part's own offset. Later layers cover earlier ones. Facing 0 draws unmirrored with anchor 0;
    /// other facings subtract the x offsets and use anchor 24. Flying characters get two
    /// alternating flames. Any exception is swallowed, so a missing part skips the rest of the
    /// drawing.
    /// </summary>
    public void paintBody(mGraphics g, float x, float y) {
        try {
            if (isAvenger == 5 && this.captainReturn) {
                SmallImage.drawSmallImage(g, 1889, this.xReturn, this.yReturn, 0, 3, false);
            }

            if (CCanvas.curScr == CCanvas.gameScrRPG) {
                pAngle = 0;
            }
            // Tilts to the ground slope around the feet. Every exit below calls resetRotate so the
            // tilt does not leak into later drawing.
            g.rotate(pAngle, (int) x, (int) y);
            if (this.state != CPlayer.PSTATE_DIE && this.gun <= GUN_BOSS_GUNKHICAU) {
                if ((this.isAngry)) {
                    this.ta++;
                    if (this.ta == 2) {
                        this.ta = 0;
                        this.fa++;
                        if (this.fa > 3) {
                            this.fa = 0;
                            this.yT = 0;
                        }
                    }
                    g.drawRegion(CPlayer.lua, 0, this.fa * 47, 41, 47, 0, x, y, 33, false);
                }
            }
            Part part1 = null;
            Part part2 = null;
            Part part3 = null;
            Part part4 = null;
            Part part5 = null;
            Part part6 = null;
            if (head != -1) {
                part1 = CCanvas.parts[head];
            }
            if (leg != -1) {
                part2 = CCanvas.parts[leg];
            }
            if (body != -1) {
                part3 = CCanvas.parts[body];
            }
            // Heroes never draw the weapon part.
            if (wp != -1 && isAvenger == 0) {
                part4 = CCanvas.parts[wp];
            }
            if (hat != -1) {
                part5 = CCanvas.parts[hat];
            }
            if (wing != -1) {
                part6 = CCanvas.parts[wing];
            }
            int look = this.look;
            if (lookAngle != -1) {
                look = lookAngle;
            }
            if (stateDie == 2) {
                g.resetRotate();
                return;
            }
            if (look == 0) {
                if (stateDie == 1) {
                    if (lookAngle != -1) {
                        look = lookAngle;
                    }
                    SmallImage.drawSmallImage(g, 1298, x, y, look, mGraphics.BOTTOM | mGraphics.HCENTER, false);
                    g.resetRotate();
                    return;
                }
                // A hurt or dead character is drawn as the single image 1298, except hero code 2,
                // which keeps its normal layers.
                if (state == PSTATE_HURT || state == PSTATE_DIE) {
                    if (isAvenger != 2) {
                        if (lookAngle != -1) {
                            look = lookAngle;
                        }
                        SmallImage.drawSmallImage(g, 1298, x, y, look, mGraphics.BOTTOM | mGraphics.HCENTER, false);
                        g.resetRotate();
                        return;
                    }
                }

                if ((wp != -1) && (isAvenger == 0)) {
                    SmallImage.drawSmallImage(g, part4.pi[CharInfo[cf][3][0]].id, x + CharInfo[cf][3][1] + part4.pi[CharInfo[cf][3][0]].dx, y + CharInfo[cf][3][2] + part4.pi[CharInfo[cf][3][0]].dy, look, 0, false);
                }
                if ((wing != -1)) {
                    SmallImage.drawSmallImage(g, part6.pi[CharInfo[cf][5][0]].id, x + CharInfo[cf][5][1] + part6.pi[CharInfo[cf][5][0]].dx, y + CharInfo[cf][5][2] + part6.pi[CharInfo[cf][5][0]].dy, look, 0, false);
                }
                if ((head != -1)) {
                    SmallImage.drawSmallImage(g, part1.pi[CharInfo[cf][0][0]].id, x + CharInfo[cf][0][1] + part1.pi[CharInfo[cf][0][0]].dx, y + CharInfo[cf][0][2] + part1.pi[CharInfo[cf][0][0]].dy, look, 0, false);
                }
                if ((hat != -1) && head == -1) {
                    part1 = CCanvas.parts[59];
                    SmallImage.drawSmallImage(g, part1.pi[CharInfo[cf][0][0]].id, x + CharInfo[cf][0][1] + part1.pi[CharInfo[cf][0][0]].dx, y + CharInfo[cf][0][2] + part1.pi[CharInfo[cf][0][0]].dy, look, 0, false);
                    SmallImage.drawSmallImage(g, part5.pi[CharInfo[cf][4][0]].id, x + CharInfo[cf][4][1] + part5.pi[CharInfo[cf][4][0]].dx, y + CharInfo[cf][4][2] + part5.pi[CharInfo[cf][4][0]].dy, look, 0, false);
                }
                if ((leg != -1)) {
                    SmallImage.drawSmallImage(g, part2.pi[CharInfo[cf][1][0]].id, x + CharInfo[cf][1][1] + part2.pi[CharInfo[cf][1][0]].dx, y + CharInfo[cf][1][2] + part2.pi[CharInfo[cf][1][0]].dy, look, 0, false);
                }
                if ((body != -1)) {
                    SmallImage.drawSmallImage(g, part3.pi[CharInfo[cf][2][0]].id, x + CharInfo[cf][2][1] + part3.pi[CharInfo[cf][2][0]].dx, y + CharInfo[cf][2][2] + part3.pi[CharInfo[cf][2][0]].dy, look, 0, false);
                }

                if ((isFlyAvenger())) {
                    // The flame frames switch every two ticks, and the offsets change when the
                    // character is in move mode.
                    int frontFire = (CCanvas.gameTick % 4 <= 1) ? 1 : 0;
                    g.drawImage(fireIronMan[frontFire], (!isMoveAvenger) ? x + 6f : x + 2f, (!isMoveAvenger) ? y + 1f : y + 3f, mGraphics.TOP | mGraphics.HCENTER, false);
                    int backFire = (CCanvas.gameTick % 4 <= 1) ? 3 : 2;
                    g.drawImage(fireIronMan[backFire], x - 4f, (!isMoveAvenger) ? y + 1f : y - 2f, mGraphics.TOP | mGraphics.HCENTER, false);
                }

            } else {
                if (stateDie == 1) {
                    if (lookAngle != -1) {
                        look = lookAngle;
                    }
                    SmallImage.drawSmallImage(g, 1298, x, y, look, mGraphics.BOTTOM | mGraphics.HCENTER, false);
                    g.resetRotate();
                    return;
                }
                if (state == PSTATE_HURT || state == PSTATE_DIE) {
                    if (isAvenger != 2) {
                        if (lookAngle != -1) {
                            look = lookAngle;
                        }
                        SmallImage.drawSmallImage(g, 1298, x, y, look, mGraphics.BOTTOM | mGraphics.HCENTER, false);
                        g.resetRotate();
                        return;
                    }
                }

                if (wp != -1 && isAvenger == 0) {
                    SmallImage.drawSmallImage(g, part4.pi[CharInfo[cf][3][0]].id, x - CharInfo[cf][3][1] - part4.pi[CharInfo[cf][3][0]].dx, y + CharInfo[cf][3][2] + part4.pi[CharInfo[cf][3][0]].dy, look, 24, false);
                }
                if ((wing != -1)) {
                    SmallImage.drawSmallImage(g, part6.pi[CharInfo[cf][5][0]].id, x - CharInfo[cf][5][1] - part6.pi[CharInfo[cf][5][0]].dx, y + CharInfo[cf][5][2] + part6.pi[CharInfo[cf][5][0]].dy, look, 24, false);
                }
                if ((head != -1)) {
                    SmallImage.drawSmallImage(g, part1.pi[CharInfo[cf][0][0]].id, x - CharInfo[cf][0][1] - part1.pi[CharInfo[cf][0][0]].dx, y + CharInfo[cf][0][2] + part1.pi[CharInfo[cf][0][0]].dy, look, 24, false);
                }
                if (hat != -1 && head == -1) {
                    part1 = CCanvas.parts[59];
                    SmallImage.drawSmallImage(g, part1.pi[CharInfo[cf][0][0]].id, x - CharInfo[cf][0][1] - part1.pi[CharInfo[cf][0][0]].dx, y + CharInfo[cf][0][2] + part1.pi[CharInfo[cf][0][0]].dy, look, 24, false);
                    SmallImage.drawSmallImage(g, part5.pi[CharInfo[cf][4][0]].id, x - CharInfo[cf][4][1] - part5.pi[CharInfo[cf][4][0]].dx, y + CharInfo[cf][4][2] + part5.pi[CharInfo[cf][4][0]].dy, look, 24, false);
                }
                if ((leg != -1)) {
                    SmallImage.drawSmallImage(g, part2.pi[CharInfo[cf][1][0]].id, x - CharInfo[cf][1][1] - part2.pi[CharInfo[cf][1][0]].dx, y + CharInfo[cf][1][2] + part2.pi[CharInfo[cf][1][0]].dy, look, 24, false);
                }
                if ((body != -1)) {
                    SmallImage.drawSmallImage(g, part3.pi[CharInfo[cf][2][0]].id, x - CharInfo[cf][2][1] - part3.pi[CharInfo[cf][2][0]].dx, y + CharInfo[cf][2][2] + part3.pi[CharInfo[cf][2][0]].dy, look, 24, false);
                }

                if ((isFlyAvenger())) {
                    int frontFire = (CCanvas.gameTick % 4 <= 1) ? 1 : 0;
                    g.drawImage(fireIronMan[frontFire], (!isMoveAvenger) ? x - 6f : x - 2f, (!isMoveAvenger) ? y + 1f : y + 3f, mGraphics.TOP | mGraphics.HCENTER, false);
                    int backFire = (CCanvas.gameTick % 4 <= 1) ? 3 : 2;
                    g.drawImage(fireIronMan[backFire], x + 4f, (!isMoveAvenger) ? y + 1f : y - 2f, mGraphics.TOP | mGraphics.HCENTER, false);
                }
            }
            g.resetRotate();
        } catch (Exception) {
        }
    }

    /// <summary>
    /// Draws a character by its boss type. bossType 4 returns because the balloon owner draws it.
    /// bossType 3 moves y by the next bob step (drawing changes the position) and draws the
    /// balloon, its gunners, the frame 50 px below and a fan image 40 px behind that flips every
    /// tick. Gifts draw their box, and everything else draws the clan icon and body at the
    /// sub-pixel x2.
    /// </summary>
    private void paintPlayer(mGraphics g) {
        this.cx = x;
        this.cy = (y + 1);
        if ((this.bossType == 4)) {
            return;
        }

        if ((this.bossType == 3)) {
            this.y += this.dbY[this.countB];
            this.countB++;
            if ((this.countB == this.dbY.Length)) {
                this.countB = 0;
            }
            this.paintKhiCau(g, x, y);
            for (int i = 0; i < PM.p.Length; i++) {
                if ((PM.p[i] != null && PM.p[i].bossType == 4)) {
                    if ((PM.p[i].index == (this.index + 1) || PM.p[i].index == (this.index + 2))) {
                        PM.p[i].paintBody(g, PM.p[i].x, PM.p[i].y);
                    }
                }
            }
            g.drawRegion(CPlayer.giatreo, 0, 0, mGraphics.getImageWidth(CPlayer.giatreo), mGraphics.getImageHeight(CPlayer.giatreo), this.look, x, (y + 50), 3, false);
            if ((CCanvas.gameTick % 2 == 0)) {
                g.drawRegion(Airplane.mb11, 0, 0, 15, 32, CPlayer.RIGHT, ((look != CPlayer.LEFT) ? (x - 40) : (x + 40)), (y - 20), 3, false);
            } else {
                g.drawRegion(Airplane.mb11, 0, 0, 15, 32, CPlayer.LEFT, ((look != CPlayer.LEFT) ? (x - 40) : (x + 40)), (y - 20), 3, false);
            }

        } else if ((this.bossType == 5)) {
            // The gift box appears at its falling height once the drop has started.
            if ((state != PSTATE_DIE && isDrop)) {
                SmallImage.drawSmallImage(g, head, x, yGift_1, 0, 33, false);
            }

        } else if ((this.bossType == 6)) {

            // The bubble gift alternates between two 35-px frames every 5 paint calls.
            if ((state != PSTATE_DIE)) {
                tG++;
                if ((tG == 10)) {
                    tG = 0;
                }

                if ((tG < 5)) {
                    frameG = 0;
                } else {
                    frameG = 1;
                }

                SmallImage.drawSmallImage(g, head, x, (yGift_2 - 8), 0, 33, false);
                g.drawRegion(bongbong, 0, (frameG * 35), 35, 35, 0, x, yGift_2, 33, false);
            }
        } else {
            if (GameScr.iconOn) {
                this.paintClanIcon(g, ((int) x2 + 14), (cy - 52), mGraphics.BOTTOM | mGraphics.LEFT);
            }

            this.paintBody(g, this.x2, this.cy);
        }
    }

    /// <summary>
    /// Draws the body at an arbitrary point, 1 px lower like paintPlayer.
    /// </summary>
    public void paintPlayer3(mGraphics g, int X, int Y) {
        this.paintBody(g, X, Y + 1);
    }

    public void paintLevel(mGraphics g, int x, int y) {
        SmallImage.drawSmallImage(g, imgLevel, x, y, 0, 24, false);
    }

    /// <summary>
    /// Draws extras: the rage flame, and for ordinary guns the clan image. It also advances the
    /// shared mirror timer, adds poison particles and toggles frameC for the player at
    /// GameScr.myIndex while GameScr.bm.critical is 0.
    /// </summary>
    private void paintPlayer2(mGraphics g) {
        if ((state != PSTATE_DIE && gun <= GUN_BOSS_GUNKHICAU)) {
            if ((isAngry)) {
                ta++;
                if ((ta == 2)) {
                    ta = 0;
                    fa++;
                    if ((fa > 3)) {
                        fa = 0;
                        yT = 0;
                    }
                }

                g.drawRegion(lua, 0, (fa * 47), 41, 47, 0, x, y, 33, false);
            }
        }

        if (gun == GUN_UFO || gun == GUN_BOSS_KHICAU || gun == GUN_BOSS_BOMBKHICAU || gun == GUN_BOSS_EYEKHICAU || gun == GUN_BOSS_SPIDER || gun == GIFT_1 || gun == GIFT_2) {
            return;
        }

        if (PrepareScr.currLevel != 7 || (PrepareScr.currLevel == 7 && state != PSTATE_DIE && hp != 0)) {
            if (clanIcon != null && GameScr.iconOn) {
                g.drawImage(clanIcon, x, (y - 47), 33, false);
            }
        }
        if ((CPlayer.closeMirror)) {
            CPlayer.tCl++;
            if ((CPlayer.tCl == 10)) {
                CPlayer.tCl = 0;
                CPlayer.isMirror = false;
                CPlayer.closeMirror = false;
            }

        }
        if ((this.isPoison)) {
            if ((CCanvas.gameTick % 5 == 0)) {
                new Explosion(CRes.random((x - 10), (x + 10)), CRes.random((y - 20), (y + 2)), (sbyte) 10);
            }
        }

        if ((GameScr.bm.critical == 0 && this.index == GameScr.myIndex)) {
            if ((CCanvas.gameTick % 2 == 0)) {
                this.frameC++;
                if ((this.frameC == 2)) {
                    this.frameC = 0;
                }
            }

        }
    }

    /// <summary>
    /// Fills an arc on the circle image showing the allowed aim range. It starts at 270 and sweeps
    /// 90 - lock when lock is 0 or more, or 90 + |lock| when it is negative. Facing right the sweep
    /// is positive; facing left it is negative. A lock of 30 sweeps 60 degrees and -45 sweeps 135.
    /// The circle is centred on the shot origin (x - 3, y - 12).
    /// </summary>
    public void drawCircle(mGraphics g, int x, int y) {
        if (gun <= CPlayer.angleLock.Length - 1) {
            int circleWidth = 0;
            if (CPlayer.imgCircle != null) {
                circleWidth = mGraphics.getImageWidth(CPlayer.imgCircle);
            } else {
                circleWidth = 100;
            }

            if ((this.look == CPlayer.RIGHT)) {
                int lockRight = this.lockAngle();
                int sweepRight = ((lockRight >= 0) ? (90 - lockRight) : ((90 + CRes.abs(lockRight))));
                g.fillArc((x - (circleWidth / 2) - 3), ((y - (circleWidth / 2)) - 12), CPlayer.imgCircle, 270, sweepRight, true);
            } else {
                int lockLeft = this.lockAngle();
                int sweepLeft = -((lockLeft >= 0) ? (90 - lockLeft) : ((90 + CRes.abs(lockLeft))));
                g.fillArc((x - (circleWidth / 2) - 3), ((y - (circleWidth / 2)) - 12), CPlayer.imgCircle, 270, sweepLeft, true);
            }

        }
    }

    /// <summary>
    /// Picks where the angle arrow would go on touch devices: 85 px left of the player when facing
    /// right, or 52 px to the right if that would fall left of the camera, mirrored when facing
    /// left. It only sets xMuiTen.
    /// </summary>
    private void paintAngle(mGraphics g) {
        if (!CCanvas.isTouch) {
            return;
        }

        if ((this.look == CPlayer.RIGHT)) {
            this.xMuiTen = (this.x - 85);
            if ((this.xMuiTen < Camera.x)) {
                this.xMuiTen = (this.x + 52);
            }
        } else {
            this.xMuiTen = (this.x + 52);
            if ((this.xMuiTen > (Camera.x + CCanvas.w - 33))) {
                this.xMuiTen = (this.x - 85);
            }
        }
    }

    /// <summary>
    /// Lock angle for the current gun; gun must index angleLock (0..19).
    /// </summary>
    private int lockAngle() {
        ModMenu.ensureLoaded();
        return CPlayer.angleLock[gun];
    }

    /// <summary>
    /// Draws the aim helper unless walking or in camera mode 0. At zoom level 1 it draws the range
    /// arc, the crosshair 50 px along the aim and, on touch without drag, the zoom2 marker on the
    /// opposite side. At other zoom levels it draws the arc and a rotated arrow at the current
    /// alpha, then restores alpha 1000.
    /// </summary>
    public void paintCrosshair(mGraphics g) {
        if ((this.state == CPlayer.PSTATE_MOVE || Camera.mode == 0)) {
            return;
        }

        if (CPlayer.hasDrag && CCanvas.isTouch) {
            g.drawImage(GameScr.zoom3, CPlayer.xDrag, CPlayer.yDrag, mGraphics.HCENTER | mGraphics.VCENTER, false);
        }
        this.paintAngle(g);
        if ((mGraphics.zoomLevel == 1)) {
            if ((!CCanvas.isTouch)) {
                if ((isFlyAvenger() && isMoveAvenger)) {
                    return;
                }
            } else if ((isFlyAvenger() && state == PSTATE_MOVE)) {
                return;
            }

            this.drawCircle(g, this.x, this.y);
            g.drawImage(GameScr.crosshair, this.x + dx, (this.y - this.dy) - 11, 3, false);

            if (!CPlayer.hasDrag && CCanvas.isTouch) {
                g.drawImage(GameScr.zoom2, this.x + this.dx2, (this.y - this.dy2) - 11, mGraphics.HCENTER | mGraphics.VCENTER,
                        false);
            }
        } else {
            g.setAlpha(alpha);
            this.drawCircle(g, x, y);
            g.rotate(-angle, x, y - 12);

            g.drawImage(CPlayer.arrow, x, y - 12, mGraphics.VCENTER | mGraphics.LEFT, false);

            g.resetRotate();
            if (CCanvas.isTouch) {
                g.setAlpha(alpha);
            }
            if (!CPlayer.hasDrag) {
                g.drawImage(GameScr.zoom2, this.x + this.dx2, (this.y - this.dy2) - 11, mGraphics.HCENTER | mGraphics.VCENTER,
                    false);
            }
            g.setAlpha(1000);
        }
    }

    /// <summary>
    /// HP bar 60 px above the feet and 16 px to the left, with the HP number centred on it. The
    /// fill is hpRectW × 27 / 25 px, at least 2; poisoned characters use the second fill image. It
    /// is hidden for gifts, when GameScr.res is non-empty, and for dead or 0-HP characters.
    /// </summary>
    private void painthp(mGraphics g) {
        if (bossType != 5 && bossType != 6 && GameScr.res.Equals(string.Empty) && state != PSTATE_DIE && hp > 0) {
            int barOffset = 60;

            int barX = x - 16;
            int barY = y - barOffset;

            g.drawImage(GameScr.frBarHP0, barX, barY, 0, true);
            int barWidth = this.hpRectW * 27 / 25;
            if (barWidth <= 1) {
                barWidth = 2;
            }
            g.drawRegion((!this.isPoison) ? GameScr.frBarHP1 : GameScr.frBarHP2, 0, 0, barWidth, 10, 0, barX, barY, 0, false);
            mFont.smallFontYellow.drawString(g, hp + string.Empty, barX + 13, barY - 1, 2);
        }
    }

    /// <summary>
    /// Name label 48 px above the feet. On this client's turn its own name blinks, hidden for 4 of
    /// every 20 ticks. A Loki copy shows the original's name and team colour. Team colour 2 is red,
    /// 0 blue and anything else yellow.
    /// </summary>
    public void paintName(mGraphics g) {
        if (GameScr.pm.isYourTurn() && this == PM.getMyPlayer() && CCanvas.gameTick % 20 < 4)
        {
            return;
        }

        string nameP = name;
        int teamP = teamColor;
        if (isLokiCopy && pLoki != null) {
            nameP = pLoki.name;
            teamP = pLoki.teamColor;
        }

        if (GameScr.res.Equals(string.Empty) && state != PSTATE_DIE) {
            if (teamP == 2) {
                mFont.tahoma_7_red.drawString(g, nameP, x, y - 48, 2, mFont.tahoma_7_grey);
                return;
            }
            mFont font = teamP == 0 ? mFont.tahoma_7_blue1 : mFont.tahoma_7_yellow;
            mFont stroke = mFont.tahoma_7_grey;

            font.drawString(g, nameP, x, y - 48, 2, stroke);
        }
    }

    /// <summary>
    /// Rage is full only at exactly 100. The shared GameScr.bm.critical follows it as 1 or 0.
    /// </summary>
    public void updateAngry(sbyte angry) {
        this.currAngry = angry;
        if ((currAngry == 100)) {
            this.isAngry = true;
        }

        if ((currAngry != 100)) {
            this.isAngry = false;
        }

        GameScr.bm.critical = (sbyte) ((isAngry) ? 1 : 0);
    }

    /// <summary>
    /// Starts an HP change reported by the server; pixel is the new bar width. A loss points the
    /// camera at the character, triggers the hurt pose for BigBoss instances and calls
    /// GameScr.waitting(). At 0 HP or less the character dies. hp then moves toward nextHP in
    /// updateHPChange.
    /// </summary>
    public void updateHP(int nextHP, sbyte pixel) {
        CRes.outz("UPDATE HP nexHP= " + nextHP);
        this.hpGoc = this.hp;
        
        bool gained = false;
        this.hpChangeVisible = true;
        this.hpRectW = pixel;
        if (nextHP < this.hp) {
            if (typeof(Assets.src.player.BigBoss) == this.GetType()) {
                activeHurt(look == LEFT ? LEFT : RIGHT);
            }
            this.hpChangeAmount = Math.abs(this.hp - nextHP);
            this.hpText = "- " + this.hpChangeAmount;
            this.hpTang = false;
            GameScr.cam.setTargetPointMode(x, y);
        } else {
            hpTang = true;
            hpChangeAmount = Math.abs(nextHP - hp);
            hpText = "+ " + hpChangeAmount;
            gained = true;
        }
        vHP = Math.abs(nextHP - hp) / 20;
        if (vHP == 0) {
            vHP = 1;
        }
        dyhp = 25;
        this.nextHP = nextHP;
        if (nextHP <= 0) {
            die();
        }
        if (!gained) {
            GameScr.waitting();
        }
    }

    /// <summary>
    /// Moves hp vHP points per tick toward nextHP and lands on it exactly. From 100 to 40 with vHP
    /// 3: 97, 94 and so on, then straight to 40.
    /// </summary>
    public void updateHPChange() {
        if (!this.hpChangeVisible) {
            return;
        }
        int hpDiff = this.nextHP - this.hp;
        if (hpDiff < 0) {
            if (hp - vHP > nextHP) {
                this.hp -= vHP;
            } else {
                this.hp = this.nextHP;
            }
        } else if (hpDiff > 0) {
            if (this.hp + this.vHP < this.nextHP) {
                this.hp += this.vHP;
            } else {
                this.hp = this.nextHP;
            }
        }
    }

    /// <summary>
    /// Shows an exp change floating up from 50 px above the player. The exp field is overwritten
    /// with the change amount.
    /// </summary>
    public void updateExp(int exp) {
        this.addExp = true;
        this.exp = exp;
        this.dyExp = 50;
        if ((this.exp >= 0)) {
            this.expText = "exp: +" + this.exp;
        } else {
            this.expText = "exp: " + this.exp;
        }

        GameScr.waitting();
    }

    /// <summary>
    /// Shows a cup change with the cup icon, points the camera at the player and waits.
    /// </summary>
    public void updateCup(int cup) {
        this.addCup = true;
        this.cup = cup;
        this.dyCup = 35;
        if ((this.cup >= 0)) {
            this.cupText = " +" + this.cup;
        } else {
            this.cupText = string.Empty + this.cup;
        }

        GameScr.cam.setTargetPointMode(x, y);
        GameScr.waitting();
    }

    /// <summary>
    /// Marks the character dead with 0 HP and clears invisibility and the speed item. T_HULK and
    /// T_IRONMAN start the electric effect at their position and return without calling
    /// mSystem.mNotify.
    /// </summary>
    public void die() {
        state = PSTATE_DIE;
        CRes.outz("DIE DIE DIE DIE DIE DIE DIE DIE DIE ");
        this.hp = 0;
        curFrame = 7;
        if ((this.isInvisible)) {
            this.isInvisible = false;
        }

        if ((this.isRunSpeed)) {
            this.isRunSpeed = false;
        }

        if ((this.type == CPlayer.T_HULK || this.type == CPlayer.T_IRONMAN)) {
            GameScr.electricEffect2 = true;
            GameScr.xElectric = this.x;
            GameScr.yElectric = this.y;
            return;
        }

        mSystem.mNotify();
    }

    /// <summary>
    /// The exp text rises 1 px per paint from 50 to 200 px above the feet, 150 paints, then clears.
    /// </summary>
    private void paintExpChange(mGraphics g) {
        if ((this.addExp)) {
            g.setColor(0xff0000);
            mFont.tahoma_7b_white.drawString(g, this.expText, this.x, (this.y - this.dyExp), mGraphics.VCENTER | mGraphics.HCENTER,
                    mFont.tahoma_7b_dark);
            this.dyExp++;
            if ((this.dyExp > 200)) {
                this.addExp = false;
                this.expText = string.Empty;
            }

        }
    }

    private void paintCup(mGraphics g) {
        if ((this.addCup)) {
            mFont.tahoma_7b_white.drawString(g, this.cupText, this.x, (this.y - this.dyCup), mGraphics.VCENTER | mGraphics.HCENTER);
            g.drawImage(CScreen.cup, (this.x + 20), ((this.y - this.dyCup) + 10), 3, false);
            this.dyCup++;
            if ((this.dyCup > 200)) {
                addCup = false;
                cupText = string.Empty;
            }

        }
    }

    /// <summary>
    /// Shows the HP difference since the change began, red for a loss and green for a gain. Once hp
    /// reaches nextHP, the text stays for 30 more paints before hiding.
    /// </summary>
    public void painthpChange(mGraphics g) {
        if (!this.hpChangeVisible) {
            return;
        }
        g.setColor(0xff0000);
        int hpDiff = this.hp - this.hpGoc;
        mFont font = (hpDiff <= 0) ? mFont.tahoma_7b_red : mFont.tahoma_7b_green;
        if (hpDiff != 0) {
            font.drawString(g, ((hpDiff <= 0) ? string.Empty : "+") + hpDiff, this.x, (this.y - 79), 
                mGraphics.VCENTER | mGraphics.HCENTER, mFont.tahoma_7b_dark);
        }

        if ((this.hp == this.nextHP)) {
            this.timer1++;
            if ((this.timer1 > 30)) {
                this.timer1 = 0;
                this.hpChangeVisible = false;
                this.hpText = string.Empty;
                CCanvas.lockNotify = true;
            }

        }
    }

    /// <summary>
    /// Samples the ground slope ahead to tilt the body. It is skipped at zoom level 1, on
    /// high-frame-rate counted ticks, and for flying characters or hero code 2. A probe step of 3 ×
    /// zoom ahead is refreshed once the player comes within half a step of the last probe, or while
    /// standing; at zoom 2, facing right at x 100, it samples x 106.
    /// </summary>
    public void getPlayerAngle() {
        if (mGraphics.zoomLevel == 1 || CScreen.highFrameRate() || isFlyAvenger() || isAvenger == 2) {
            return;
        }

        int step = 3 * mGraphics.zoomLevel;
        this.lastAngle = this.currAngle;
        bool probeRefreshed = true;
        if ((this.look == CPlayer.LEFT)) {
            if ((this.nextX == 0 || this.x <= (this.nextX + (step / 2))) || this.state == 0) {
                this.nextX = this.x - step;
            } else {
                probeRefreshed = false;
            }

        } else if ((this.look == CPlayer.RIGHT)) {
            if ((this.nextX == 0 || this.x >= (this.nextX - (step / 2))) || this.state == 0) {
                this.nextX = this.x + step;
            } else {
                probeRefreshed = false;
            }

        }
        if ((!probeRefreshed)) {
            return;
        }

        this.nextY = this.y - 3 * mGraphics.zoomLevel;
        int count = 0;
        // Climbs while inside land, or drops while in the air, up to 100 steps of one zoom unit
        // each, to find the surface at the probe column.
        if ((GameScr.mm.isLand(this.nextX, this.nextY))) {
            while (GameScr.mm.isLand(this.nextX, this.nextY) && count < 100) {
                count++;
                this.nextY -= mGraphics.zoomLevel;
            }
        } else {
            while (!GameScr.mm.isLand(this.nextX, this.nextY) && count < 100) {
                count++;
                this.nextY += mGraphics.zoomLevel;
            }
        }
        // Ground more than 10 zoom units above the feet is treated as a wall and leaves the tilt
        // unchanged.
        if ((this.nextY < (this.y - 10 * mGraphics.zoomLevel))) {
            probeRefreshed = false;
        } else {
            if ((this.look == CPlayer.LEFT)) {
                this.currAngle = CRes.angle(this.x - this.nextX, this.y - this.nextY);
                // The angle from the feet to the surface is clamped to 45 degrees either way:
                // 0..45 for one slope direction and 315..360 for the other.
                if ((this.nextY < this.y && this.currAngle > angleLimit)) {
                    this.currAngle = angleLimit;
                } else if ((this.nextY > this.y && this.currAngle < 360 - angleLimit)) {
                    this.currAngle = 360 - angleLimit;
                }
            }

            if ((this.look == CPlayer.RIGHT)) {
                this.currAngle = CRes.angle(this.nextX - this.x, this.nextY - this.y);
                if ((this.nextY > this.y && this.currAngle > angleLimit)) {
                    this.currAngle = angleLimit;
                } else if ((this.nextY < this.y && this.currAngle < 360 - angleLimit)) {
                    this.currAngle = 360 - angleLimit;
                }
            }

            this.pAngle = this.currAngle;
        }
        // Drops of 50 px or more, or differences of one zoom unit or less, count as flat and clear
        // the tilt.
        if ((CRes.abs((this.y - this.nextY)) >= 50)) {
            this.pAngle = 0;
        }
        if ((CRes.abs((this.y - this.nextY)) <= mGraphics.zoomLevel)) {
            this.pAngle = 0;
        }

        if ((this.index == PM.curP)) {
            CRes.outz("sttate= " + state + "x= " + this.x + " next x= " + this.nextX + " y= " + this.y + " next y= " + this.nextY
                + "p angle= " + this.currAngle);
        }

    }

    /// <summary>
    /// One walking step in battle. It turns, switches to the move state and spends 1 budget point
    /// per counted tick for players that are not computer-controlled. It then steps runSpeed px (2
    /// with the speed item, halved at the high frame rate) and resolves terrain. Land 5 px above
    /// the feet blocks the step, which is undone and refunded. Otherwise the character climbs onto
    /// land up to 4 px above, or stays marked falling so fall() drops it.
    /// </summary>
    public void move(int directMove) {
        if ((CCanvas.curScr == CCanvas.gameScr && PM.getMyPlayer() == this)) {
            CCanvas.gameScr.iFreeMode = 0;
            GameScr.cam.setPlayerMode(PM.curP);
        }

        GameScr.pm.nextTurnTimer = 0;
        // Running puts the gun away first, except for hero code 2; until that finishes, only the
        // slope sampling runs.
        if ((this.isFrameWithGun() && this.isRunSpeed && !this.isRemoveGun && this.isAvenger != 2)) {
            this.isRemoveGun = true;
            this.cf = this.fRemoveGun[0];
        }

        if ((this.isRemoveGun)) {
            this.getPlayerAngle();
            return;
        }

        this.getPlayerAngle();

        if (this.state == PSTATE_STAND || this.state == PSTATE_AIM || this.state == PSTATE_HURT) {
            this.state = CPlayer.PSTATE_MOVE;
            this.curFrame = 4;
        }

        if ((this.state != PSTATE_READYSHOOT)) {
            this.lookAngle = this.look;
            if ((directMove != CPlayer.RIGHT)) {
                if (directMove == CPlayer.LEFT) {
                    if ((this.look != CPlayer.LEFT)) {
                        this.angle = 180 - this.angle;
                    }

                    this.look = CPlayer.LEFT;
                }
            } else {
                if ((this.look != CPlayer.RIGHT)) {
                    this.angle = 180 - this.angle;
                }

                this.look = CPlayer.RIGHT;
            }
        }

        if (isFreeze || this.state != PSTATE_MOVE) {
            return;
        }

        if ((this.index == GameScr.myIndex)) {
            this.alpha -= 10;
            if ((this.alpha < 125)) {
                this.alpha = 125;
            }
        }

        if (!this.isActiveFall) {
            this.isActiveFall = true;
        }
        if (MM.isHaveWaterOrGlass && GameScr.exs.size() == 0) {
            MM.checkWaterBum(this.x, this.y, 0);
        }
        float speed = this.runSpeed;
        if ((this.isRunSpeed)) {
            speed = 2f;
        }

        if ((CScreen.isUseHighFrameRate())) {
            speed /= 2f;
        }

        if (!this.isCom) {
            if (this.movePoint >= MAX_MOVE_POINT) {
                return;
            }
            if (!CScreen.highFrameRate()) {
                this.movePoint++;
            }
        }

        if ((this.isRunSpeed)) {
            this.updateFrameRun();
        } else {
            this.updateFrameMove();
        }
        this.animMove();

        switch (directMove) {
            case CPlayer.LEFT:
                this.x2 -= speed;
                break;

            case CPlayer.RIGHT:
                this.x2 += speed;
                break;
        }
        this.falling = true;
        this.x = (int) this.x2;
        if ((GameScr.mm.isLand((int) this.x2, this.y - 5))) {
            if (!this.isCom && !CScreen.highFrameRate()) {
                this.movePoint--;
            }

            switch (directMove) {
                case CPlayer.LEFT:
                    this.x2 += speed;
                    break;

                case CPlayer.RIGHT:
                    this.x2 -= speed;
                    break;
            }
            this.falling = false;
            this.x = (int) this.x2;
            if ((this.isCom && this.x == this.nextx && this.y != this.nexty)) {
                this.y = this.nexty;
            }

        } else {
            // Checks from 4 px above down to the feet and climbs onto the highest land pixel
            // found, so steps of up to 4 px are climbed in one move.
            for (int i = 4; i >= 0; i--) {
                if (GameScr.mm.isLand((int) this.x2, this.y - i)) {
                    this.y -= i;
                    this.nexty = this.y;
                    this.falling = false;
                    this.x = (int) this.x2;
                    if (!this.isCom || this.x2 != this.nextx || this.y == this.nexty) {
                        break;
                    }

                    this.y = this.nexty;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Raises angle by 1 per tick, or 2 after 20 held ticks, then clamps it and updates the pose.
    /// Nothing changes while walking.
    /// </summary>
    public void aimUp() {
        if ((this.delayCount < 20)) {
            this.speedChangeAngle = 1;
        } else {
            this.speedChangeAngle = 2;
        }

        if ((this.state != PSTATE_MOVE)) {
            this.angle += this.speedChangeAngle;
            this.angleUpdate();
            this.updateFrameAngle();
        }
    }

    /// <summary>
    /// Mirror of aimUp: lowers angle at the same speeds.
    /// </summary>
    public void aimDown() {
        if ((this.delayCount < 20)) {
            this.speedChangeAngle = 1;
        } else {
            this.speedChangeAngle = 2;
        }

        if ((this.state != PSTATE_MOVE)) {
            this.angle -= this.speedChangeAngle;
            this.angleUpdate();
            this.updateFrameAngle();
        }
    }

    /// <summary>
    /// Every third tick it puts a dust puff 8 px behind the feet (on the side away from the facing)
    /// and flips curFrame between 4 and 5.
    /// </summary>
    public void animMove() {
        this.frameDelay++;
        if ((this.frameDelay > 2)) {
            this.startDust(this.look, (this.cx - ((this.look == CPlayer.RIGHT ? 1 : -1) << 3)), this.cy);
            this.curFrame++;
            if ((this.curFrame == 6)) {
                this.curFrame = 4;
            }

            this.frameDelay = 0;
        }

        this.updateCharRun();
    }

    /// <summary>
    /// Flips curFrame between 8 and 9 every fifth tick.
    /// </summary>
    public void animWin() {
        this.frameDelay++;
        if ((this.frameDelay > 4)) {
            this.curFrame++;
            if ((this.curFrame == 10)) {
                this.curFrame = 8;
            }

            this.frameDelay = 0;
        }
    }

    /// <summary>
    /// Starts the hurt pose unless already hurt or dead; direct is not read. animHurt ends it after
    /// 26 ticks.
    /// </summary>
    public void activeHurt(int direct) {
        CRes.outz("active hurt");
        if (state != PSTATE_HURT && state != PSTATE_DIE) {
            state = PSTATE_HURT;
            frameDelay = 0;
        }
    }

    /// <summary>
    /// Faces away from xG when xP is greater; checkPlayerLook uses the opposite rule.
    /// </summary>
    public void checkGhostLook(int xP, int xG) {
        if (xP > xG) {
            this.look = CPlayer.LEFT;
        } else {
            this.look = CPlayer.RIGHT;
        }
    }

    public void checkPlayerLook(int xP, int xG) {
        if (xP > xG) {
            this.look = CPlayer.RIGHT;
        } else {
            this.look = CPlayer.LEFT;
        }
    }

    /// <summary>
    /// After 26 ticks of the hurt pose, returns to the aim pose, or dies if HP has reached 0.
    /// </summary>
    public void animHurt() {
        this.frameDelay++;
        if ((this.frameDelay > 25)) {
            if ((this.hp <= 0)) {
                this.die();
                return;
            }

            this.state = CPlayer.PSTATE_STAND;
            this.updateFrameAngle();
            this.frameDelay = 0;
        }
    }

    public void setWin() {
        this.curFrame = 8;
        this.state = PSTATE_WIN;
    }

    /// <summary>
    /// Draws the bug robot with a 1-px bob: deltaY is 1 while tB is 5..9. tB and deltaY are shared
    /// with paintBigRobot, so drawing both advances the same counter.
    /// </summary>
    public static void paintBugRobot(mGraphics g, int x, int y) {
        CPlayer.tB++;
        if ((CPlayer.tB == 10)) {
            CPlayer.tB = 0;
        }

        if ((CPlayer.tB == 5)) {
            CPlayer.deltaY = 1;
        }

        if ((CPlayer.tB == 0)) {
            CPlayer.deltaY = 0;
        }

        int bodyX = x + 4;
        int bodyY = ((y - 10) + CPlayer.deltaY);
        int gunX = x - 15;
        int gunY = ((y - 15) + CPlayer.deltaY);
        g.drawRegion(CPlayer.bugbody, 0, 0, 42, 30, 0, bodyX, bodyY, mGraphics.BOTTOM | mGraphics.HCENTER, false);
        g.drawRegion(CPlayer.bugleg, 0, 0, 44, 25, 0, x, y, mGraphics.BOTTOM | mGraphics.HCENTER, false);
        g.drawRegion(CPlayer.buggun, 0, 15, 15, 15, 0, gunX, gunY, mGraphics.BOTTOM | mGraphics.HCENTER, false);
    }

    /// <summary>
    /// Draws the big robot as leg, back arm 20 px to the left, body, then front arm, with the
    /// shared bob.
    /// </summary>
    public static void paintBigRobot(mGraphics g, int x, int y) {
        CPlayer.tB++;
        if ((CPlayer.tB == 10)) {
            CPlayer.tB = 0;
        }

        if ((CPlayer.tB == 5)) {
            CPlayer.deltaY = 1;
        }

        if ((CPlayer.tB == 0)) {
            CPlayer.deltaY = 0;
        }

        g.drawImage(CPlayer.robotLeg, x, y, mGraphics.BOTTOM | mGraphics.HCENTER, false);
        int armAnchor = mGraphics.VCENTER | mGraphics.HCENTER;
        CPlayer.deltaX = -20;
        g.drawRegion(CPlayer.robotArm, 0, 0, 35, 40, 0, (x + CPlayer.deltaX), ((y - 22) + CPlayer.deltaY), armAnchor, false);
        g.drawImage(CPlayer.robotBody, (x - 1), ((y - 10) + CPlayer.deltaY), mGraphics.BOTTOM | mGraphics.HCENTER, false);
        g.drawRegion(robotArm, 0, 0, 35, 40, 0, x, ((y - 20) + CPlayer.deltaY), armAnchor, false);
    }

    /// <summary>
    /// Draws the UFO; the flame uses its first 11-px row on every third tick and the second row
    /// otherwise.
    /// </summary>
    public static void paintUFO(mGraphics g, int x, int y) {
        g.drawRegion(CPlayer.imgUFO, 0, 0, 51, 46, 0, x, y, 33, false);
        if ((CCanvas.gameTick % 3 == 0)) {
            g.drawRegion(CPlayer.imgUFOFire, 0, 0, 16, 11, 0, x, (y + -5), 17, false);
            return;
        }

        g.drawRegion(CPlayer.imgUFOFire, 0, 11, 16, 11, 0, x, (y - 5), 17, false);
    }

    /// <summary>
    /// Only updates deltaBalloon: -1 while tBalloon is 0..10 and 0 for 11..19. It draws nothing.
    /// </summary>
    public static void paintBalloon(mGraphics g, int x, int y) {
        CPlayer.tBalloon++;
        if ((CPlayer.tBalloon == 20)) {
            CPlayer.tBalloon = 0;
        }

        if ((CPlayer.tBalloon <= 10)) {
            CPlayer.deltaBalloon = -1;
            return;
        }

        CPlayer.deltaBalloon = 0;
    }

    public static void paintSimplePlayer2(int X, int Y, int Look, mGraphics g) {
    }

    /// <summary>
    /// Draws the static figure for gun ids 13, 16, 17, 22, 25 and 26; any other id draws nothing.
    /// </summary>
    public static void paintSimplePlayer(int GunType, int X, int Y, mGraphics g) {
        switch (GunType) {
            case 13:
                CPlayer.paintBugRobot(g, X, Y);
                break;

            case 16:
                CPlayer.paintUFO(g, X, Y);
                break;

            case 17:
                CPlayer.paintBalloon(g, X, Y);
                break;

            case 22:
                CPlayer.paintSpider(g, X, Y);
                break;

            case 25:
                CPlayer.paintGhost(g, 0, X, Y);
                break;

            case 26:
                CPlayer.paintGhost(g, 1, X, Y);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Draws the spider sprite twice, stacked 22 px apart, with transforms 1 and 0.
    /// </summary>
    public static void paintSpider(mGraphics g, int x, int y) {
        g.setColor(0x7A7A7A);
        g.drawRegion(CPlayer.spider, 0, 0, 41, 22, 1, x + 1, y, 33, false);
        g.drawRegion(CPlayer.spider, 0, 0, 41, 22, 0, x, y - 22, 33, false);
    }

    public static void paintGhost(mGraphics g, int type, int x, int y) {
        g.drawRegion((type == 0) ? CPlayer.ghost : CPlayer.ghost2, 0, 0, 35, 32, 0, x, y, 33, false);
    }

    /// <summary>
    /// Records the position for resetXYwhenNEXTTURN, but only for the player at GameScr.myIndex.
    /// </summary>
    public void resetLastUpdateXY(int x, int y) {
        if ((this.index == GameScr.myIndex)) {
            this.lastUpdateX = x;
            this.lastUpdateY = y;
        }
    }

    /// <summary>
    /// Snaps back to the last recorded position, leaving x2 and the other position copies as they
    /// are.
    /// </summary>
    public void resetXYwhenNEXTTURN() {
        if ((this.x != this.lastUpdateX)) {
            this.x = this.lastUpdateX;
        }
        if ((this.y != this.lastUpdateY)) {
            this.y = this.lastUpdateY;
        }
    }

    /// <summary>
    /// Starts the draw-gun animation from its first frame.
    /// </summary>
    public void getGun() {
        this.isGetGun = true;
        this.dem = 0;
        this.cf = this.fGetGun[0];
    }

    /// <summary>
    /// Pointer aiming. It does nothing unless the pointer moved, and waits while the gun is being
    /// drawn or a shot is held. The angle comes from the player-to-pointer vector: with
    /// GameScr.curFocus 14 the aim points away from the pointer, otherwise toward it. A pointer 40
    /// px right and 40 px above a right-facing player gives about 225 from CRes.angle, and the aim
    /// becomes 45.
    /// </summary>
    public void moveAngle() {
        if ((CCanvas.px == CCanvas.pxLast)) {
            return;
        }

        alpha += 10;
        if ((alpha > 250)) {
            alpha = 250;
        }

        if ((this.isGetGun)) {
            return;
        }
        if ((this.isHoldFire)) {
            return;
        }
        if ((!this.isFrameWithGun() && !this.isGetGun)) {
            this.getGun();
            return;
        }

        int pointerAngle;
        if ((GameScr.curFocus == 14)) {
            int offsetX = (x - Camera.wx(CCanvas.px));
            int offsetY = (y - Camera.wy(CCanvas.py));
            pointerAngle = CRes.angle(-offsetX, offsetY);
        } else {
            int offsetX = (x - Camera.wx(CCanvas.px));
            int offsetY = (y - Camera.wy(CCanvas.py));
            pointerAngle = CRes.angle(offsetX, -offsetY);
        }

        // Facing right, only pointer angles 90..270 are used; the result is clamped to [lock, 89].
        if ((this.look == CPlayer.RIGHT && (pointerAngle >= 90 && pointerAngle <= 270))) {
            this.angle = pointerAngle - 180;
            if ((this.angle < this.lockAngle())) {
                this.angle = this.lockAngle();
            }
            if ((this.angle > 89)) {
                this.angle = 89;
            }
        }

        // Facing left, pointer angles in 0..90 or 270..360 map into the left half (315 becomes
        // 135) and are clamped to [90, 180 - lock].
        if ((this.look == CPlayer.LEFT)) {
            if ((pointerAngle >= 0 && pointerAngle <= 90) || (pointerAngle >= 270 && pointerAngle <= 360)) {
                this.angle = (pointerAngle - 180)<0?(pointerAngle + 180):(pointerAngle - 180);
                if ((this.angle > (180 - this.lockAngle()))) {
                    this.angle = 180 - this.lockAngle();
                }
                if ((this.angle < 90)) {
                    this.angle = 90;
                }
            }
        }

        if ((this.angle - 180) >= 0) {
            this.angle2 = this.angle - 180;
        } else {
            this.angle2 = this.angle + 180;
        }

        if (state != PSTATE_MOVE) {
            this.updateFrameAngle();
        }

    }

    /// <summary>
    /// Queues a weapon change for updateChangeGun and clamps the current aim to the old gun's lock.
    /// </summary>
    public void changeGun(short gun) {
        Music.play(Music.GUN_LOADED, 10f);
        this.gunChage = gun;
        this.isChangeGun = true;
        this.angleReset();
    }

    public void setDefaultPart() {
    }

    /// <summary>
    /// Counts the flare through 8 ticks and then stops it; with lowGraphic it is frozen.
    /// </summary>
    private void updateLuaDauNong() {
        if (BackgroundNew.lowGraphic) {
            return;
        }
        if ((this.isLuaDauNong)) {
            this.iLua++;
            if ((this.iLua > 7)) {
                this.iLua = 0;
                this.isLuaDauNong = false;
            }

        }
    }

    /// <summary>
    /// Draws flare frame iLua &gt;&gt; 1 (0..3) from the 27×27 sheet.
    /// </summary>
    private void paintLuaDauNong(mGraphics g) {
        if (BackgroundNew.lowGraphic || !this.isLuaDauNong) {
            return;
        }
        CPlayer.imgFireFlare.drawFrame(this.iLua >> 1, this.xLua, this.yLua, 0, 3, g, false);
    }

    /// <summary>
    /// Loads the shared dust frames (2 directions × 5) and the flare sheet once, then gives this
    /// instance two idle dust slots. With lowGraphic it returns at once and the slots stay null;
    /// every dust method also returns early in that mode.
    /// </summary>
    public void loadDust() {
        if (BackgroundNew.lowGraphic) {
            return;
        }
        if (CPlayer.imgDust == null) {
            CPlayer.imgDust = new Image[2][];

            for (int i = 0; i < imgDust.Length; i++) {
                CPlayer.imgDust[i] = new Image[5];
            }

            for (int j = 0; j < 2; j++) {
                for (int k = 0; k < 5; k++) {
                    CPlayer.imgDust[j][k] = CCanvas.loadImage("/e/d" + j + k + ".png");
                }
            }
        }

        if ((CPlayer.imgFire == null)) {
            CPlayer.imgFire = CCanvas.loadImage("/e/khoi.png");
        }
        if ((CPlayer.imgFireFlare == null)) {
            CPlayer.imgFireFlare = new FrameImage(CPlayer.imgFire, 27, 27);
        }

        this.dustX = new int[2];
        this.dustY = new int[2];
        this.dustState = new int[2];
        this.dustState[0] = this.dustState[1] = -1;
    }

    /// <summary>
    /// Draws each active dust puff at its current frame.
    /// </summary>
    public void paintDust(mGraphics g) {
        if (BackgroundNew.lowGraphic) {
            return;
        }
        for (int i = 0; i < 2; i++) {
            if ((this.dustState[i] != -1)) {
                g.drawImage(CPlayer.imgDust[i][this.dustState[i]], this.dustX[i], this.dustY[i], 3, false);
            }
        }

    }

    /// <summary>
    /// Starts a puff: LEFT uses slot 1, which drifts right, and any other value uses slot 0, which
    /// drifts left. A slot already in use rejects the start and returns false.
    /// </summary>
    public bool startDust(int dir, int x, int y) {
        dir = (dir != CPlayer.LEFT) ? 1 : -1;
        if (BackgroundNew.lowGraphic) {
            return false;
        }
        int dustIndex = (dir == 1) ? 0 : 1;
        if ((this.dustState[dustIndex] != -1)) {
            return false;
        }

        this.dustState[dustIndex] = 0;
        this.dustX[dustIndex] = x;
        this.dustY[dustIndex] = y;
        return true;
    }

    /// <summary>
    /// Advances each puff one frame per tick, moving it 1 px sideways and 1 px up; after frame 4
    /// the slot goes idle again, so a puff lasts 5 ticks.
    /// </summary>
    public void updateDust() {
        if (BackgroundNew.lowGraphic) {
            return;
        }
        for (int i = 0; i < 2; i++) {
            if ((this.dustState[i] != -1)) {
                this.dustState[i]++;
                if ((this.dustState[i] >= 5)) {
                    this.dustState[i] = -1;
                }

                if (i == 0) {
                    this.dustX[i]--;
                } else {
                    this.dustX[i]++;
                }

                this.dustY[i]--;
            }
        }

    }

    /// <summary>
    /// Makes this a dropped gift (bossType 5). Outside the board, or in the first 100 units of
    /// GameScr.startTime, it is already on the ground. Otherwise an airplane starts half a screen
    /// plus 50 px to the right and 140 px above, and the gift starts 40 px under it (100 px above
    /// y). A GameScr is created if none exists.
    /// </summary>
    public void setGift1(bool inBoard) {
        this.bossType = 5;
        if (!inBoard) {
            this.isLanded = true;
            this.yGift_1 = y;
            this.isDrop = true;
            return;
        }
        if (CCanvas.gameScr != null && CCanvas.gameScr.startTime < 100) {
            this.yGift_1 = this.y;
            this.isLanded = true;
            return;
        }

        this.ap = new Airplane((sbyte) 1, (sbyte) 0);
        this.ap.x = (x + CCanvas.hw + 50);
        this.ap.y = (y - 140);
        this.ap.speed = 10;

        if (CCanvas.gameScr == null) {
            CCanvas.gameScr = new GameScr();
        }

        CCanvas.gameScr.airplanes.addElement(this.ap);
        this.yGift_1 = this.ap.y + 40;
        if (GameScr.cam != null) {
            GameScr.cam.setTargetPointMode(x, y);
        }
    }

    /// <summary>
    /// Makes this a bubble gift (bossType 6) with an explosion at the current gift height. Outside
    /// the board it starts at rest, skipping the rise from below the map.
    /// </summary>
    public void setGift2(bool inBoard) {
        new Explosion(this.x, this.yGift_1, (sbyte) 1);
        this.bossType = 6;
        if (!inBoard) {
            this.yGift_2 = this.y;
            this.isGift_2 = true;
        }

    }
}
