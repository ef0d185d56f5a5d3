/*
 * Keeps the state and input handling for a list panel that docks to the left or right edge of the
 * canvas and shows one content type at a time, each type with its own tab names. The constructor
 * sizes the per-type tab memory and loads images into static fields that every panel shares. The
 * caller sets type first, then calls setType with a side, which lays out the scroll area and tab
 * bar, and then show, which resets per-opening state. Each frame updateKey sends input to the tab
 * bar, the scroll view, the command buttons of an opened detail and, on the clans type, the option
 * buttons.
 */
using Assets.src.player;

public partial class Panel : IActionListener
{
	private Command left = new Command(L.select(), 0);

	private const sbyte BOX_BAG = 0;

	private const sbyte BAG_BOX = 1;

	private const sbyte BOX_BODY = 2;

	private const sbyte BODY_BOX = 3;

	private const sbyte BAG_BODY = 4;

	private const sbyte BODY_BAG = 5;

	private const sbyte BAG_BALO = 6;

	private const sbyte DELETE = 7;

	/// <summary>
	/// Values for type; each one is also an index into tabName and lastTabIndex, which have 30
	/// entries for types 0 to 29, and 3 has no constant.
	/// </summary>
	public const int TYPE_SHOP = 0;

	public const int TYPE_SHOP_WITH_EQUIP = 1;

	public const int TYPE_MY_INVENTORY = 2;

	public const int TYPE_MY_EQUIP = 4;

	public const int TYPE_MY_INVENTORY_WITH_EQUIP = 5;

	public const int TYPE_MAIL = 6;

	public const int TYPE_LEVEL = 7;

	public const int TYPE_ROOMLIST = 8;

	public const int TYPE_FRIEND = 9;

	public const int TYPE_TOP_PLAYER = 10;

	public const int TYPE_MISSION = 11;

	public const int TYPE_TOP_CLAN = 12;

	public const int TYPE_CLAN_MEMBER = 13;

	public const int TYPE_MONEY = 14;

	public const int TYPE_BIETDOI = 15;

	public const int TYPE_BALO = 16;

	public const int TYPE_MAP = 17;

	public const int TYPE_TOP = 18;

	public const int TYPE_KHAMNAM = 19;

	public const int TYPE_KHAMNAM_WITH_EQUIP = 20;

	public const int TYPE_CLANS = 21;

	public const int TYPE_ACHIEVEMENT = 22;

	public const int TYPE_RPG = 23;

	public const int TYPE_GIAODICH = 24;

	public const int TYPE_ZONE = 25;

	public const int TYPE_MAP_FILTER = 26;

	public const int TYPE_MONEY_FILTER = 27;

	public const int TYPE_PLAYER_INFO = 28;

	public const int TYPE_MY_INFO = 29;

	private const sbyte MAX_BODY_ITEMS = 7;

	public bool isShow;

	public int X;

	public int Y;

	public int W;

	public int H;

	public int ITEM_HEIGHT;

	public static int TAB_W;

	/// <summary>
	/// Vertical scroll target of the list; closeDetail and updateScroolMouse pull it back to at
	/// most cmyLim, and updateScroolMouse also keeps it at zero or above.
	/// </summary>
	public int cmtoY;

	public int cmy;

	public int cmdy;

	public int cmvy;

	public int cmyLim;

	public int xc;

	public int[] cmyLast;

	public int cmtoX;

	public int cmx;

	public int cmxLim;

	public int cmxMap;

	public int cmyMap;

	public int cmxMapLim;

	public int cmyMapLim;

	public int cmyQuest;

	public static Image imgMap;

	public static Image imgChamdo;

	public static Image imgBantay;

	public static Image imgX;

	public static Image imgIcon;

	public static Image imgRoomStat;

	public int type;

	public int currentTabIndex;

	public int startTabPos;

	public int tabDistance;

	/// <summary>
	/// One remembered tab index per type, or -1 when none; setType reads it to reopen a type on the
	/// tab it last showed.
	/// </summary>
	public int[] lastTabIndex;

	private string[][] currentTabName;

	private int[] currClanOption;

	public static string[][] topTabName;

	public static int[] maxPageShop;

	public static int[] currPageShop;

	public static int khamMode;

	private const int DUC_LO_BUA = 349;

	public string[][] banghoi;

	public static Image imgBroken;

	public static int hasUse;

	public static int hasUseBag;

	public int currentListLength;

	/// <summary>
	/// One entry per tab of the current type, rebuilt by setType; touch screens start at -1 and
	/// keyboard ones at 0.
	/// </summary>
	private int[] lastSelect;

	private Item currItem;

	public Clan currClan;

	public Clan[] clans;

	public Clan[] topClans;

	public MyVector member;

	public MyVector myMember;

	public Item[] clansShop;

	public Item[] clansStatus;

	public Command cmdClose;

	public Command cmdFindRoom;

	public static Image tabshop0;

	public static Image tabshop1;

	public static Image tabshop2;

	public static Image item;

	public static Image itemFocus;

	public static Image tabshopSmall0;

	public static Image tabshopSmall1;

	public static Image itemEquip;

	public static Image goc;

	public static Image coin;

	public static Image gold;

	public static Image loa;

	public static Image bua0;

	public static Image bua1;

	public static Image socket;

	/// <summary>
	/// Six images loaded by load and dropped by unload.
	/// </summary>
	public static Image[] imgUpgrade;

	public sbyte currShopPage;

	public sbyte maxShopPage;

	private int position;

	public int xScroll;

	public int yScroll;

	public int wScroll;

	public int hScroll;

	public ChatPopupNR cp;

	public int idIcon;

	public int[] partID;

	private int curFocus;

	public int w;

	private int pa;

	/// <summary>
	/// Index of the chosen row, or -1 when none; detail, buying and clan options all do nothing
	/// while it is -1.
	/// </summary>
	private int selected;

	private int cSelected;

	private bool isClanOption;

	public bool isSearchClan;

	public bool isMessage;

	private bool isInfomation;

	public bool isViewMember;

	private int pointerDownTime;

	private int pointerDownFirstX;

	private bool pointerIsDowning;

	private bool isDownWhenRunning;

	private bool wantUpdateList;

	/// <summary>
	/// Drag anchor for the map: pa1 and pa2 hold the offsets from when the pointer went down, and
	/// trans is set until it is released.
	/// </summary>
	private int waitToPerform;

	private int cmRun;

	private int tick;

	/// <summary>
	/// While a buy button is held, tick counts frames and maxTick is the frames needed for the next
	/// step; maxTick drops by one each step, so repeats speed up.
	/// </summary>
	private int maxTick;

	private bool isMultiItem;

	private int pa1;

	private int pa2;

	private bool trans;

	public ClanMessage currMess;

	public string[][] clansOption;

	public int nMail;

	private int cmvx;

	private int cmdx;

	private bool justRelease;

	private int[] pointerDownLastX = new int[3];

	/// <summary>
	/// Row reached by mouse-wheel scrolling, or -1 so that the next wheel event starts from
	/// selected.
	/// </summary>
	public int indexMouse = -1;

	private bool btnCannotPress;

	private int yCommand;

	private int sizeCommand;

	private int dxCommand;

	private int indexCommand;

	private int deltaH;

	private int deltaHmax;

	private CPlayer plInfo;

	public string clanInfo = string.Empty;

	public string clanReport = string.Empty;

	/// <summary>
	/// Amount to buy, kept at 1 or more by the decrement paths of updateBuyMultiItems.
	/// </summary>
	private int amount;

	private int pointLeft;

	private string[] strAbility = new string[6] { "Sinh lực", "Phòng thủ", "Tấn công", "May mắn", "Đồng đội", "Tốc độ" };

	private int[] currAbility;

	private int[] curPointAdd = new int[6];

	private int sayWidth = WIDTH_PANEL - 2;

	public short[] ability = new short[6];

	public short[] abilityPercent = new short[6];

	public sbyte[] tisoPoint = new sbyte[6];

	public MyVector listMail = new MyVector(string.Empty);

	public bool[] isCheckMoneyFilter = new bool[4];

	private int[] zoneColor = new int[3] { 43520, 14743570, 14155776 };

	public static Image imgPopUp;

	public static Image imgPopUp2;

	private int currentButtonPress;

	public static int xstart;

	public static int ystart;

	public static int cmySK;

	public static int cmtoYSK;

	public static int cmdySK;

	public static int cmvySK;

	public static int cmyLimSK;

	public static int popupY;

	public static int popupX;

	public static int isborderIndex;

	public static int isselectedRow;

	public int indexRowMax;

	public static int rows;

	public static int inforX;

	public static int inforY;

	public static int inforW;

	public static int inforH;

	private int yPaint;

	private int xMap;

	private int yMap;

	private int xMapTask;

	private int yMapTask;

	private int xMove;

	private int yMove;

	public bool isClose;

	public bool isDetail;

	public bool updateCmy;

	private int cmvxDelta;

	private int cmdxDelta;

	public bool isFindRoom;

	private int selectedShop;

	private int tShop;

	/// <summary>
	/// Tab names for each type, indexed by type, so its length also sizes lastTabIndex in init.
	/// </summary>
	public string[][][] tabName = new string[30][][]
	{
		shopTabName, shopTabName, tabInventory2, nothing, nothing, tabInventory, nothing, nothing, nothing, nothing,
		nothing, nothing, nothing, nothing, nothing, nothing, tabBalo, nothing, nothing, kham_nam1, kham_nam2, null,
		nothing, tabRPG, boxGD, nothing, nothing, nothing, nothing, nothing
	};

	private string[] detail;

	private string[] titleMail;

	private MyVector command;

	private string[][] splitCommand;

	private sbyte typeShop;

	public MyVector vMyGD = new MyVector("vMyGD");

	public MyVector vFriendGD = new MyVector("vFriendGD");

	public TabClanIcon tabIcon;

	private bool isLoki;

	private bool isHawk;

	private bool isUltron;

	private bool isThor;

	public MyVector vFriend;

	public MyVector vMission = new MyVector("vMission");

	public MyVector roomList;

	public MyVector vAchievement;

	private CPlayer charInfo;

	public Member currMem;

	private MyVector shopBietDoi;

	private string[] des1;

	private string[] des2;

	private int ch;

	private int cy;

	public int[] currIndexShop;

	private bool flagSocket;

	public bool topClanMember;

	public static string boardName;

	public static int[] zones;

	public static int[] pts;

	public static int[] numPlayer;

	public static int[] maxPlayer;

	public bool isLock;

	public bool isFriendLock;

	public bool isAccept;

	public bool isFriendAccep;

	public int moneyGD;

	public int friendMoneyGD;

	public CPlayer charMenu;

	/// <summary>
	/// Sets up tab memory, creates the two commands with this panel as listener, and loads each
	/// shared image only while its static field is still null, so later panels reuse the same
	/// images.
	/// </summary>
	public Panel()
	{
		init();
		cmdFindRoom = new Command("Tìm khu\nvực", this, 1094, null);
		cmdClose = new Command(string.Empty, this, 1009, null);
		if (tabshop0 == null)
		{
			tabshop0 = CCanvas.loadImage("/gui2/tabshop0.png");
		}
		if (tabshop1 == null)
		{
			tabshop1 = CCanvas.loadImage("/gui2/tabshop1.png");
		}
		if (tabshop2 == null)
		{
			tabshop2 = CCanvas.loadImage("/gui2/tabshop2.png");
		}
		if (tabshopSmall0 == null)
		{
			tabshopSmall0 = CCanvas.loadImage("/gui2/tabshops0.png");
		}
		if (tabshopSmall1 == null)
		{
			tabshopSmall1 = CCanvas.loadImage("/gui2/tabshops1.png");
		}
		if (item == null)
		{
			item = CCanvas.loadImage("/gui2/it.png");
		}
		if (itemEquip == null)
		{
			itemEquip = CCanvas.loadImage("/gui2/itequip.png");
		}
		if (itemFocus == null)
		{
			itemFocus = CCanvas.loadImage("/gui2/itf.png");
		}
		if (goc == null)
		{
			goc = CCanvas.loadImage("/gui2/bd3.png");
		}
		if (coin == null)
		{
			coin = CCanvas.loadImage("/imgMoney.png");
		}
		if (gold == null)
		{
			gold = CCanvas.loadImage("/imgDiamond.png");
		}
		if (loa == null)
		{
			loa = CCanvas.loadImage("/gui2/loa.png");
		}
		if (imgBroken == null)
		{
			imgBroken = CCanvas.loadImage("/gui2/22.png");
		}
		if (bua0 == null)
		{
			bua0 = CCanvas.loadImage("/gui2/bua0.png");
		}
		if (bua1 == null)
		{
			bua1 = CCanvas.loadImage("/gui2/bua1.png");
		}
		if (socket == null)
		{
			socket = CCanvas.loadImage("/gui2/socket.png");
		}
	}

	/// <summary>
	/// Loads /item/0.png to /item/5.png into imgUpgrade once; after unload clears the array, the
	/// next call loads them again.
	/// </summary>
	public static void load()
	{
		if (imgUpgrade == null)
		{
			imgUpgrade = new Image[6];
			for (int i = 0; i < imgUpgrade.Length; i++)
			{
				imgUpgrade[i] = CCanvas.loadImage("/item/" + i + ".png");
			}
		}
	}

	public static void unload()
	{
		imgUpgrade = null;
	}

	/// <summary>
	/// Loads these four images on every call, with no null check, unlike the constructor.
	/// </summary>
	public static void loadImage()
	{
		imgPopUp = CCanvas.loadImage("/gui2/imgPopup2.png");
		imgPopUp2 = CCanvas.loadImage("/gui2/imgPopup1.png");
		imgIcon = CCanvas.loadImage("/gui/icon.png");
		imgRoomStat = CCanvas.loadImage("/gui/stat.png");
	}

	/// <summary>
	/// Marks every type as having no remembered tab; this must run before setType, which indexes
	/// lastTabIndex by type.
	/// </summary>
	public void init()
	{
		lastTabIndex = new int[tabName.Length];
		for (int i = 0; i < lastTabIndex.Length; i++)
		{
			lastTabIndex[i] = -1;
		}
	}

	/// <summary>
	/// Registers the image under id only when there is an image and the id is not registered yet,
	/// so a repeated id is skipped.
	/// </summary>
	public void getMaterialIcon(int id, Image img)
	{
		if (img != null && !MaterialIconMn.isExistIcon(id))
		{
			MaterialIconMn.addIcon(new ImageIcon(id, img));
		}
	}

	/// <summary>
	/// Same layout as setPos, but the scroll area begins 30 pixels from the top instead of 60 and
	/// is 29 pixels taller, with no room kept for a tab bar.
	/// </summary>
	private void setPosNoTab()
	{
		if (position == 0)
		{
			// left
			xScroll = 2;
			yScroll = 30;
			wScroll = W - 4;
			hScroll = H - 52;
			cmx = wScroll;
			cmtoX = 0;
			X = 0;
		}
		else if (position == 1)
		{
			// right
			wScroll = W - 4;
			xScroll = CCanvas.w - wScroll;
			yScroll = 30;
			hScroll = H - 52;
			X = xScroll - 2;
			cmx = -(CCanvas.w + W);
			cmtoX = CCanvas.w - W;
		}
		// The equip type gets 20 more pixels of scroll height than the other types here.
		if (type == 4)
		{
			hScroll = H - 32;
		}
	}

	/// <summary>
	/// Sets the scroll area for the chosen side: 0 puts it at the left edge and 1 at the right
	/// edge, and each side gets its own start value cmx and target cmtoX; other positions leave all
	/// of these unchanged.
	/// </summary>
	private void setPos()
	{
		if (position == 0)
		{
			// left
			xScroll = 2;
			yScroll = 60;
			wScroll = W - 4;
			hScroll = H - 81;
			cmx = wScroll;
			cmtoX = 0;
			X = 0;
		}
		else if (position == 1)
		{
			// right
			wScroll = W - 4;
			xScroll = CCanvas.w - wScroll;
			yScroll = 60;
			hScroll = H - 81;
			X = xScroll - 2;
			cmx = -(CCanvas.w + W);
			cmtoX = CCanvas.w - W;
		}
	}

	/// <summary>
	/// Reads the type field, not the argument, so type must be assigned before the call; the
	/// argument only picks the docking side.
	/// </summary>
	public void setType(int position)
	{
		currentTabIndex = 0;
		if (lastTabIndex[type] != -1)
		{
			currentTabIndex = lastTabIndex[type];
		}
		W = WIDTH_PANEL;
		H = CCanvas.h;
		Y = 0;
		ITEM_HEIGHT = 24;
		this.position = position;
		setPos();
		currentTabName = tabName[type];
		// More than four tabs get 35-pixel tabs instead of 42 so the bar fits; with W = 170 and
		// three tabs, wScroll is 166, startTabPos is 2 + 83 - 63 = 22 and tabDistance is (170 -
		// 126) / 4 = 11.
		if (currentTabName.Length > 4)
		{
			TAB_W = 35;
		}
		else
		{
			TAB_W = 42;
		}
		startTabPos = xScroll + wScroll / 2 - currentTabName.Length * TAB_W / 2;
		tabDistance = (W - currentTabName.Length * TAB_W) / (currentTabName.Length + 1);
		lastSelect = new int[currentTabName.Length];
		cmyLast = new int[currentTabName.Length];
		for (int i = 0; i < currentTabName.Length; i++)
		{
			lastSelect[i] = (CCanvas.isTouch ? (-1) : 0);
		}
		// Leaving the two types 19 and 20 empties all four arrItemKhamNam slots and clears
		// isKhamNam on the bag item each slot points to through iInBag, so no bag item stays
		// marked.
		if (type != 19 && type != 20)
		{
			if (CPlayer.arrItemKhamNam[0] != null)
			{
				CPlayer.arrItemBag[CPlayer.arrItemKhamNam[0].iInBag].isKhamNam = false;
				CPlayer.arrItemKhamNam[0] = null;
			}
			if (CPlayer.arrItemKhamNam[1] != null)
			{
				CPlayer.arrItemBag[CPlayer.arrItemKhamNam[1].iInBag].isKhamNam = false;
				CPlayer.arrItemKhamNam[1] = null;
			}
			if (CPlayer.arrItemKhamNam[2] != null)
			{
				CPlayer.arrItemBag[CPlayer.arrItemKhamNam[2].iInBag].isKhamNam = false;
				CPlayer.arrItemKhamNam[2] = null;
			}
			if (CPlayer.arrItemKhamNam[3] != null)
			{
				CPlayer.arrItemBag[CPlayer.arrItemKhamNam[3].iInBag].isKhamNam = false;
				CPlayer.arrItemKhamNam[3] = null;
			}
		}
	}

	/// <summary>
	/// Resets the buy counters, focus and auto-repeat timing for a new opening and places the close
	/// command; the popup sound plays only when this is the canvas's main panel.
	/// </summary>
	public void show()
	{
		ch = ITEM_HEIGHT;
		tick = 0;
		maxTick = 4;
		tShop = -1;
		selectedShop = -1;
		amount = 1;
		curFocus = -1;
		if (CCanvas.isTouch)
		{
			cmdClose.x = 156;
			cmdClose.y = 3;
		}
		else
		{
			cmdClose.x = CCanvas.w - 19;
			cmdClose.y = CCanvas.h - 19;
		}
		isShow = true;
		isClose = false;
		if (this == CCanvas.panel)
		{
			Music.play(Music.POPUP, 10f);
		}
	}

	/// <summary>
	/// Only tab 0 can buy; a positive price sends command 1003, otherwise a positive price2 sends
	/// 1004, and an item with neither does nothing.
	/// </summary>
	private void buy()
	{
		if (selected == -1)
		{
			return;
		}
		CCanvas.clearKeyPressed();
		CCanvas.clearKeyHold();
		switch (currentTabIndex)
		{
		case 0:
			break;
		default:
			return;
		}
		if (CPlayer.arrItemShop[currentTabIndex][selected].price > 0)
		{
			perform(1003, null);
		}
		else if (CPlayer.arrItemShop[currentTabIndex][selected].price2 > 0)
		{
			perform(1004, null);
		}
	}

	/// <summary>
	/// Changes the amount through two fixed buttons, the left one adding one and the right one
	/// taking one away, but only on tabs 0 and 2 of the shop types; tShop counts down and clears
	/// the pressed highlight in selectedShop once it reaches zero on touch screens.
	/// </summary>
	public void updateBuyMultiItems()
	{
		isMultiItem = false;
		if (CCanvas.isTouch)
		{
			if (tShop > 0)
			{
				tShop--;
			}
			else
			{
				selectedShop = -1;
			}
		}
		if (type != 0 && type != 1)
		{
			return;
		}
		if (currentTabIndex != 0 && currentTabIndex != 2)
		{
			return;
		}
		// A release counts as a single step and resets the repeat timing, so the next hold starts
		// slowly again.
		if (CCanvas.isPointerJustRelease)
		{
			tick = 0;
			maxTick = 4;
			if (CCanvas.isPointer(36, 32, 24, 21))
			{
				CCanvas.clearAllPointerEvent();
				if (selected != -1)
				{
					amount++;
					selectedShop = 0;
					tShop = 5;
					isMultiItem = true;
				}
			}
			else if (CCanvas.isPointer(116, 32, 24, 21))
			{
				CCanvas.clearAllPointerEvent();
				if (selected != -1)
				{
					amount--;
					if (amount < 1)
					{
						amount = 1;
					}
					selectedShop = 1;
					tShop = 5;
					isMultiItem = true;
				}
			}
		}
		else
		{
			if (!CCanvas.isPointerDown)
			{
				return;
			}
			// Held buttons repeat: with maxTick at 4 the first step comes on the fifth held frame,
			// the next after four, and so on until a step comes every frame once maxTick reaches
			// 0.
			tick++;
			if (CCanvas.isPointer(36, 32, 24, 21))
			{
				if (selected != -1 && tick > maxTick)
				{
					if (maxTick > 0)
					{
						maxTick--;
					}
					tick = 0;
					amount++;
					selectedShop = 0;
					tShop = 5;
					isMultiItem = true;
				}
			}
			else if (CCanvas.isPointer(116, 32, 24, 21) && selected != -1 && tick > maxTick)
			{
				if (maxTick > 0)
				{
					maxTick--;
				}
				tick = 0;
				amount--;
				if (amount < 1)
				{
					amount = 1;
				}
				selectedShop = 1;
				tShop = 5;
				isMultiItem = true;
			}
		}
	}

	/// <summary>
	/// Does nothing while the panel is closing, hidden or under an info dialog, and an open clan
	/// icon tab takes all keys and clears them so the panel does not act on them too.
	/// </summary>
	public void updateKey()
	{
		if (isClose || !isShow || InfoDlg.isShow)
		{
			return;
		}
		if (tabIcon != null && tabIcon.isShow)
		{
			tabIcon.updateKey();
			CCanvas.clearKeyPressed();
			CCanvas.clearKeyHold();
			return;
		}
		// The key at index 13 first closes an open detail and only hides the panel when no detail
		// is open.
		if (CCanvas.keyPressed[13])
		{
			if (isDetail)
			{
				closeDetail();
			}
			else
			{
				hide();
			}
			CCanvas.clearKeyPressed();
		}
		else
		{
			// Opening a detail resets the command index and the detail height so the command
			// buttons start from the first one.
			if ((CCanvas.keyPressed[12] || CCanvas.keyPressed[5]) && !isDetail && selected != -1)
			{
				isDetail = true;
				updateCmy = true;
				waitToPerform = 1;
				deltaH = (deltaHmax = 0);
				indexCommand = 0;
				CCanvas.clearKeyPressed();
			}
			// Equivalent to touch or no clan option: on keyboard, an open clan option row keeps
			// the left and right keys away from the tab bar.
			if ((!CCanvas.isTouch && !isClanOption) || CCanvas.isTouch)
			{
				updateKeyInTabBar();
			}
			if (type == 21)
			{
				updateKeyScrollView();
				if (currentTabIndex == 0)
				{
					updateKeyClansOption();
				}
			}
			else
			{
				updateKeyScrollView();
			}
		}
	}

	private void updateKeyTool()
	{
		updateKeyScrollView();
	}

	private void updateKeySkill()
	{
		updateKeyScrollView();
	}

	/// <summary>
	/// Keys 2, 8, 4 and 6 move a point by 2 pixels and centre the map view on it; a drag adds the
	/// pointer's travel to the anchor taken when the press began, so with pa1 = 100, pxLast = 50
	/// and px = 30 the view moves to 120.
	/// </summary>
	private void updateKeyMap()
	{
		if (CCanvas.keyHold[2])
		{
			yMove -= 2;
			cmyMap = yMove - (yScroll + hScroll / 2);
		}
		if (CCanvas.keyHold[8])
		{
			yMove += 2;
			cmyMap = yMove - (yScroll + hScroll / 2);
		}
		if (CCanvas.keyHold[4])
		{
			xMove -= 2;
			cmxMap = xMove - wScroll / 2;
		}
		if (CCanvas.keyHold[6])
		{
			xMove += 2;
			cmxMap = xMove - wScroll / 2;
		}
		if (CCanvas.isPointerDown)
		{
			pointerIsDowning = true;
			if (!trans)
			{
				pa1 = cmxMap;
				pa2 = cmyMap;
				trans = true;
			}
			cmxMap = pa1 + (CCanvas.pxLast - CCanvas.px);
			cmyMap = pa2 + (CCanvas.pyLast - CCanvas.py);
		}
		if (CCanvas.isPointerJustRelease)
		{
			trans = false;
			CCanvas.pxLast = CCanvas.px;
			CCanvas.pyLast = CCanvas.py;
		}
		if (CCanvas.isPointerClick)
		{
			pointerIsDowning = false;
		}
		// Clamps both map offsets to 0..limit after keys and drags, whichever changed them.
		if (cmxMap < 0)
		{
			cmxMap = 0;
		}
		if (cmxMap > cmxMapLim)
		{
			cmxMap = cmxMapLim;
		}
		if (cmyMap < 0)
		{
			cmyMap = 0;
		}
		if (cmyMap > cmyMapLim)
		{
			cmyMap = cmyMapLim;
		}
	}

	/// <summary>
	/// Runs only with an open detail, a selected row and at least one command; the achievement type
	/// can also block it with btnCannotPress.
	/// </summary>
	private void updateKeyInDetail()
	{
		if (!isDetail || selected == -1)
		{
			return;
		}
		if (command == null || command.size() == 0)
		{
			return;
		}
		if (type == 22 && btnCannotPress)
		{
			return;
		}
		// Left and right cycle through the commands with wraparound, so with three commands index
		// 2 moves to 0 and index 0 moves back to 2.
		if (CCanvas.keyPressed[6])
		{
			indexCommand++;
			if (indexCommand >= command.size())
			{
				indexCommand = 0;
			}
			CCanvas.keyPressed[6] = false;
		}
		if (CCanvas.keyPressed[4])
		{
			indexCommand--;
			if (indexCommand < 0)
			{
				indexCommand = command.size() - 1;
			}
			CCanvas.keyPressed[4] = false;
		}
		if (CCanvas.keyPressed[12] || CCanvas.keyPressed[5])
		{
			if (indexCommand == -1)
			{
				indexCommand = 0;
			}
			((Command)command.elementAt(indexCommand)).performAction();
		}
		// Buttons are 42 by 24 in one row from X + dxCommand, each dxCommand + 42 further right:
		// with X = 0 and dxCommand = 4 they start at 4, 50 and 96; for the info types 28 and 29
		// they do not scroll with cmy.
		if (CCanvas.isPointerJustRelease)
		{
			int size = command.size();
			int btnX = X + dxCommand;
			for (int i = 0; i < size; i++)
			{
				int btnY = yCommand;
				if (type != 28 && type != 29)
				{
					btnY -= cmy;
				}
				if (CCanvas.isPointer(btnX, btnY, 42, 24))
				{
					((Command)command.elementAt(i)).performAction();
					CCanvas.isPointerJustRelease = false;
					CCanvas.clearKeyHold();
					CCanvas.clearKeyPressed();
					CCanvas.clearAllPointerEvent();
					pointerIsDowning = false;
					return;
				}
				btnX = btnX + dxCommand + 42;
			}
			// A release on the panel that hits no button closes the detail and clears the
			// selection, and all input is cleared so the release is not handled twice.
			if (CCanvas.isPointer(X, Y, W, H) && isDetail)
			{
				isDetail = false;
				if (cmtoY > cmyLim)
				{
					cmtoY = cmyLim;
				}
				selected = -1;
				deltaH = (deltaHmax = 0);
				pointerIsDowning = false;
				CCanvas.isPointerJustRelease = false;
				CCanvas.clearKeyHold();
				CCanvas.clearKeyPressed();
				CCanvas.clearAllPointerEvent();
			}
		}
		if (!CCanvas.isPointerDown)
		{
			return;
		}
		// While the pointer is held, the button under it becomes the current command, so it is
		// highlighted before release.
		int commandCount = command.size();
		int heldBtnX = X + dxCommand;
		for (int j = 0; j < commandCount; j++)
		{
			if (CCanvas.isPointer(heldBtnX, yCommand - cmtoY, 42, 24))
			{
				indexCommand = j;
				break;
			}
			heldBtnX = heldBtnX + dxCommand + 42;
		}
	}

	/// <summary>
	/// Rows 0 and 1 are fixed rows and messages start at row 2, so the valid rows are 2 to size +
	/// 1; with three messages, row 4 gives message 2.
	/// </summary>
	public ClanMessage getCurrMessage()
	{
		if (selected < 2)
		{
			return null;
		}
		if (selected > ClanMessage.vMessage.size() + 1)
		{
			return null;
		}
		return (ClanMessage)ClanMessage.vMessage.elementAt(selected - 2);
	}

	/// <summary>
	/// Moves the option cursor; wraparound happens only on row 0 and, going left, on message rows
	/// with options.
	/// </summary>
	private void updateKeyClansOption()
	{
		if (selected == -1)
		{
			cSelected = -1;
			return;
		}
		if (currClanOption == null)
		{
			return;
		}
		if (CCanvas.keyPressed[4])
		{
			currMess = getCurrMessage();
			cSelected--;
			if (selected == 0 && cSelected < 0)
			{
				cSelected = currClanOption.Length - 1;
			}
			if (selected > 1 && isMessage && currMess != null && currMess.option != null && cSelected < 0)
			{
				cSelected = currMess.option.Length - 1;
			}
			CCanvas.keyPressed[6] = false;
		}
		else if (CCanvas.keyPressed[6])
		{
			cSelected++;
			if (selected == 0 && cSelected > currClanOption.Length - 1)
			{
				cSelected = 0;
			}
		}
	}

	/// <summary>
	/// Maps the pointer's x to an option index on the clans first tab: row 0 options are centred
	/// and TAB_W wide, message options are right-aligned and 40 wide, so with xScroll 2, wScroll
	/// 166 and two options they start at 86 and x = 130 gives option 1.
	/// </summary>
	private void checkOptionSelect()
	{
		if (currentTabIndex != 0 || type != 21 || selected == -1)
		{
			return;
		}
		int optionsLeft = 0;
		if (selected == 0)
		{
			optionsLeft = xScroll + wScroll / 2 - clansOption.Length * TAB_W / 2;
			cSelected = (CCanvas.px - optionsLeft) / TAB_W;
		}
		else
		{
			currMess = getCurrMessage();
			if (currMess != null)
			{
				if (currMess.option != null)
				{
					optionsLeft = xScroll + wScroll - 2 - currMess.option.Length * 40;
					cSelected = (CCanvas.px - optionsLeft) / 40;
				}
				if (currMess.type == 2)
				{
					ch = ITEM_HEIGHT;
				}
			}
		}
		// Integer division rounds small negative offsets to 0, so points left of the options are
		// checked here and set to -1.
		if (CCanvas.px < optionsLeft)
		{
			cSelected = -1;
		}
	}

	private void updateKeyClans()
	{
		updateKeyScrollView();
		updateKeyClansOption();
	}

	/// <summary>
	/// For the info types 28 and 29 the detail is the whole panel, so closing it hides the panel;
	/// other types go back to the list with the scroll target kept within cmyLim.
	/// </summary>
	public void closeDetail()
	{
		if (type == 28 || type == 29)
		{
			CCanvas.isPointerJustRelease = false;
			hide();
			return;
		}
		CCanvas.isPointerJustRelease = false;
		isDetail = false;
		if (cmtoY > cmyLim)
		{
			cmtoY = cmyLim;
		}
		deltaH = (deltaHmax = 0);
	}

	/// <summary>
	/// Builds the option list for the chosen clan row: row 0 gets one identity index per
	/// clansOption entry, row 1 gets none, and later rows get one option while not searching.
	/// </summary>
	private void getCurrClanOtion()
	{
		if (type != 21 || currentTabIndex != 0)
		{
			return;
		}
		isClanOption = false;
		CRes.outz("select= " + selected);
		if (selected == 0)
		{
			currClanOption = new int[clansOption.Length];
			for (int i = 0; i < currClanOption.Length; i++)
			{
				currClanOption[i] = i;
			}
			isClanOption = true;
		}
		else if (selected == 1)
		{
			isClanOption = false;
		}
		else if (!isSearchClan && selected > 0)
		{
			currClanOption = new int[1];
			for (int j = 0; j < currClanOption.Length; j++)
			{
				currClanOption[j] = j;
			}
			isClanOption = true;
		}
	}

	/// <summary>
	/// Acts only while the mouse is over the list width; a positive delta moves up, and each row is
	/// 12 pixels, so from row 5 a delta of 2 gives row 3 and a scroll target of 36, then kept
	/// within 0..cmyLim.
	/// </summary>
	public void updateScroolMouse(int delta)
	{
		bool scrolled = false;
		if (CCanvas.pxMouse <= wScroll)
		{
			if (indexMouse == -1)
			{
				indexMouse = selected;
			}
			if (delta > 0)
			{
				indexMouse -= delta;
				scrolled = true;
			}
			else if (delta < 0)
			{
				indexMouse += -delta;
				scrolled = true;
			}
			if (indexMouse < 0)
			{
				indexMouse = 0;
			}
			if (scrolled)
			{
				cmtoY = indexMouse * 12;
				if (cmtoY > cmyLim)
				{
					cmtoY = cmyLim;
				}
				if (cmtoY < 0)
				{
					cmtoY = 0;
				}
			}
		}
	}
}
