/*
 * Acts as the game's central canvas. Static fields hold the screen size, the current screen, the
 * dialogs, the menu, the panels and the pointer and key state, and other classes read and write
 * them. Construction clears stored data once per version key and then runs initGame, which reads
 * settings, sizes the screen, shows the splash screen and loads shared images. Each frame the host
 * calls update, which advances timers, routes input first to an open dialog, menu or panel and
 * then to the current screen, and turns connection flags into handler calls; paint then draws the
 * screen and its overlays in a fixed order. Key and pointer callbacks only record state into the
 * shared arrays and coordinates, and update and the screens consume it later, while the dialog
 * helpers reuse the single msgdlg and perform handles the action ids their commands carry.
 */
using System;


using System.Linq;


using UnityEngine;



public class CCanvas:IActionListener

{

		/// <summary>
		/// When true, paint draws img12 in the corner of the server list screen, and draws img12
		/// plus three lines of text near the bottom of the RPG screen while no panel is shown.
		/// </summary>
		public static Boolean open3Hour=false;

	public static Assets.src.screen.RegisterScreen registerScr;

	public static bool lowGraphic = false;

	public static bool isLoading;

	public static bool isTouchControl;

	public static bool isTouchControlSmallScreen;

	public static bool isTouchControlLargeScreen;

	public static bool isConnectFail;

	/// <summary>
	/// Replaced by the graphics passed to paint on every frame, so it only holds the last frame's
	/// context.
	/// </summary>
	public mGraphics g = new mGraphics();

	public static CCanvas instance;

	/// <summary>
	/// Incremented once per update and reset to 0 after it passes 100000000;
	/// startWaitDlgWithoutCancel copies it into startTick.
	/// </summary>
	public static int gameTick;

	public static long currSystemTick;
   
    public static int w;

    public static int h;

    /// <summary>
    /// Half sizes use integer division, so a width of 321 gives hw = 160.
    /// </summary>
    public static int hh;

    public static int hw;

	public static bool isTouch = false;

	public static CScreen curScr;

	public static SplashScr splashScr;

	public static GameScr gameScr;

	public static PrepareScr prepareScr;

	public static ServerListScreen serverScreen;

	public static CreateCharScr initCharScreen;

	public static bool isVirHorizontal;

	public static InputDlg inputDlg;

	public static Menu menu;

	/// <summary>
	/// Index into arrPos, used as a four-slot ring buffer of drag positions; pointerDragged
	/// advances it before writing, so the first drag fills slot 1 and slot 0 comes after slot 3.
	/// </summary>
	public static int curPos = 0;

	public static Position[] arrPos = new Position[4];

	public static Command cmdMenu;

	// Action ids of MenuScr's commands (back, exit, select, confirm exit, no, team link, wap link).
	public const int cBACK = 10001;
	public const int cEXIT = 10002;
	public const int cSELECT = 10003;
	public const int cOkExit = 10004;
	public const int cNo = 10005;
	public const int cteam = 10006;
	public const int cWAP = 10007;

	public static Dialog currentDialog;

	public static Panel panel;

	public static Panel panel2;

	public static InfoPopup infoPopup;

	public static int waitSendMessage;

	public static Paint paintz;

	public static sbyte[] fileData5;

	public static int px;

	public static int py;

	public static int pxFirst;

	public static int pyFirst;

	public static int pxLast;

	public static int pyLast;

	public static int pxMouse;

	public static int pyMouse;

	public static bool isPointerDown;

	public static bool isPointerClick;

	public static bool isPointerJustRelease;

	public static bool isRunning = true;

	public static bool isWifi = false;

	public static IconManager iconMn;

	public static int nBigImage;

	public static MsgDlg msgdlg = new MsgDlg();

	public static MyVector currentPopup = new MyVector();

	public static Image[] imgBusy;

	/// <summary>
	/// The key arrays share 14 slots filled by mapKeyPress and mapKeyRelease: 0-9 for digits, 10
	/// for '*', 11 for '#', 12 and 13 for the two soft keys, 5 for fire, and 2, 4, 6 and 8 for up,
	/// left, right and down.
	/// </summary>
	public static bool[] keyPressed = new bool[14];

	public static bool[] keyReleased = new bool[14];

	public static bool[] keyHold = new bool[14];

	/// <summary>
	/// Holds the int stored under the MyMidlet.version key; any value other than 1 makes the
	/// constructor wipe stored data.
	/// </summary>
	private static int clearOldData;

	public static bool isMoto;

	public static bool isBB;

	public static bool isSony;

	public static Part[] parts;

	public static bool exitByHand;

	public static Assets.src.rpg.GameScrRPG gameScrRPG;

	public static bool lockNotify;

	public static int tNotify;

	public static int timeOpenKeyBoard;

	public static bool isFocusPanel2;

	public bool onDisconnected;

	public static bool isPointerJustDown = false;

	public static bool isPlaySound = true;

	public static int tToWait;

	private int t;

	public static Image img12;

	/// <summary>
	/// Time of the last key press in milliseconds; isHoldPress compares against it.
	/// </summary>
	private static long lastTimePress = 0;

	/// <summary>
	/// Set only for codes 48-57, 65-122, 8, 10, 13, 31 and 32; cleared on every key release and
	/// when a dialog consumes the key.
	/// </summary>
	public static int keyAsciiPress;

	public static bool keyHasJustRelease;

	public static sbyte tileMapVersion;

	public static sbyte mapIconVersion;

	public static sbyte mapValuesVersion;

	public static sbyte playerVersion;

	public static sbyte equipVersion;

	public static sbyte levelCVersion;

	/// <summary>
	/// With this true and GameScr.instance as the current screen, digits 1-6 and 8 also fill the
	/// key arrays as movement keys.
	/// </summary>
	public static bool isMoveNumberPad = true;

	private bool isTestMap = false;

	public static Image imgTest;

	/// <summary>
	/// Set by startWaitFirstTime; update clears it once LoginScr.isLoadDataOk is true, but only on
	/// frames where a dialog is open.
	/// </summary>
	public static bool isWaitingData;

	public static int startTick;

	public static int iHuongdan;

	public static sbyte typeNapThe;

	public static bool isPayment;

	public static string[] huongdan1;

	public static string[] huongdan2;

	public static string paymentTitle1;

	public static string paymentTitle2;

	/// <summary>
	/// Frame counter for paintShukiren, which wraps it back to 0 at 1000.
	/// </summary>
	private static int waitTick;

	public static bool isResume = false;

	public static MyRandom r = new MyRandom();

    /// <summary>
    /// The clear-then-initialise order matters: initGame reads graphic, drag, chat and sound
    /// settings from storage, so after a wipe those reads see the cleared values. Saving 1 under
    /// the version key makes the wipe happen only once per version.
    /// </summary>
    public CCanvas()
	{
        

            clearOldData = Rms.loadRMSInt(MyMidlet.version);
         

            if (clearOldData != 1)
            {
                Main.main.doClearRMS();
             
              Rms.saveRMSInt(MyMidlet.version, 1);
                
            }
            initGame();
		
	}

	/// <summary>
	/// Translating by the negated current offset returns the origin to (0,0); for example an offset
	/// of (10,-5) is undone by translate(-10,5). The clip is then reset to the whole screen.
	/// </summary>
	public static void resetTrans(mGraphics g)

	{

		g.translate(-g.getTranslateX(), -g.getTranslateY());

		g.setClip(0, 0, w, h);

	}

	/// <summary>
	/// Stream layout is a signed byte count followed, per level, by a UTF string, an int and a
	/// short, filling three parallel CPlayer arrays indexed by level. Any read error is swallowed,
	/// so arrays already allocated keep null or zero in the unread slots.
	/// </summary>
	public static void readFileLevel(sbyte[] data)
	{
		DataInputStream dis = null;
		try
		{
			// A null argument means reload the copy stored under "dataLevel" rather than a fresh
			// download.
			dis = ((data != null) ? new DataInputStream(data) : new DataInputStream(Rms.loadRMS("dataLevel")));
			sbyte levelCount = dis.readByte();
			CRes.outz("lent ex= " + levelCount);
			CPlayer.strLevel= new string[levelCount];
			CPlayer.expToLevel = new int[(int)levelCount];
			CPlayer.levelImage = new short[(int)levelCount];
			for (int i = 0; i < (int)levelCount; i++)
			{
			    CPlayer.strLevel[i] = dis.readUTF();
				CPlayer.expToLevel[i] = dis.readInt();
			    CPlayer.levelImage[i] = dis.readShort();
				CRes.outz("level img= " + CPlayer.levelImage[i]);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Stream layout is a short part count, then per part a type byte followed by an id short and
	/// two offset bytes for each image slot. Errors are logged and the stream is closed in finally.
	/// </summary>
	public static void readPart(sbyte[] data)
	{
		DataInputStream dis = null;
		try
		{
		    dis = data != null ? new DataInputStream(data) : new DataInputStream(Rms.loadRMS("dataPart"));
		    short partCount = dis.readShort();
			CCanvas.parts = new Part[(int)partCount];
			CRes.outz("sum= " + partCount);
			for (int i = 0; i < (int)partCount; i++)
			{
			    sbyte partType = dis.readByte();
			    CCanvas.parts[i] = new Part((int)partType);
				// The loop length comes from the pi array of the Part built from the type byte, so
				// the stream carries no per-part slot count and the writer must use the same slot
				// count per type.
				for (int j = 0; j < CCanvas.parts[i].pi.Length; j++)
				{
                    CCanvas.parts[i].pi[j] = new PartImage();
					CCanvas.parts[i].pi[j].id = dis.readShort();
					CCanvas.parts[i].pi[j].dx = dis.readByte();
					CCanvas.parts[i].pi[j].dy = dis.readByte();
				}
			}
		}
		catch (Exception ex)
		{
		    Cout.LogTryCatch("readPart :" + ex.StackTrace);
		}
		finally
		{
			try
			{
				// This runs even when reading failed; dis is closed only if it was created.
				if (dis != null)
				{
					dis.close();
				}
			}
			catch (System.IO.IOException ex2)
			{
              Cout.LogTryCatch("readPart2 :" + ex2.StackTrace);
			}
		}
	}

	public void start()
	{
	}

	/// <summary>
	/// Always returns false.
	/// </summary>
	public static Boolean isWaiting()
	{
		return false;
	}

	/// <summary>
	/// Startup order: stored settings, screen size and touch flags, then instance, then screenInit,
	/// which shows the splash screen, then menu and panel, then each class's images. Later steps
	/// read values that earlier steps set.
	/// </summary>
	public void initGame()
	{
		BackgroundNew.lowGraphic = (Rms.loadRMSInt("graphic") == 1);
		int @int = Rms.loadRMSInt("drag");
		// Drag is enabled for any stored value except 1 and -1; for example a stored 0 gives true
		// and 1 gives false.
		CPlayer.hasDrag = @int != 1 && @int != -1;
		GameScr.isDrawChat = (Rms.loadRMSInt("drawchat") != 1);
		MotherCanvas.instance.setChildCanvas(this);
		CCanvas.w = MotherCanvas.instance.getWidthz();
		CCanvas.h = MotherCanvas.instance.getHeightz();
		CCanvas.hw = CCanvas.w / 2;
		CCanvas.hh = CCanvas.h / 2;
		CCanvas.isTouch = true;
		// Width thresholds give three cases: w = 200 sets only the small-screen flag, w = 240 sets
		// touch control and small screen, and w = 320 sets touch control and large screen.
		if (CCanvas.w >= 240)
		{
			CCanvas.isTouchControl = true;
		}
		if (CCanvas.w < 320)
		{
			CCanvas.isTouchControlSmallScreen = true;
		}
		if (CCanvas.w >= 320)
		{
			CCanvas.isTouchControlLargeScreen = true;
		}
		// Set before the screens and commands are built, because static helpers such as gI and the
		// dialog commands pass CCanvas.instance as their listener.
		CCanvas.instance = this;
		this.screenInit(true);
		CScreen.cmdH = 26;
		CScreen.ITEM_HEIGHT = 16;
		CCanvas.menu = new Menu();
		CCanvas.panel = new Panel();
		CMap.getHole();
		CMap.initHoleMask();
		CScreen.loadImage();
		GameScr.loadImage();
		BackgroundNew.lowGraphic = (Rms.loadRMSInt("graphic") == 1);
		
		this.loadImage();
		AnimateEffect.loadImage();
		PrepareScr.loadImage();
		Panel.loadImage();
		TField.loadImage();
		InfoPopup.loadImage();
		Airplane.loadImage();
		CPlayer.loadImage();
		Smoke.loadImage();
		Menu.loadImage();
		Hint.loadImage();
		Bullet.loadImage();
		mSystem.loadImage();
		Boss.loadImage();
		BM.loadImage();
		Item.loadImage();
		LoginScr.loadImage();
		
		 MM.loadImage();
        MenuScr.loadImage();
        Explosion.loadOnce();
        MenuScr.load();
        CPlayer.initIronMan();
		CCanvas.img12 = CCanvas.loadImage("/gui2/12+.png");
		// Cloud positions depend on CScreen.w, which screenInit has just set; with a width of 320
		// the first cloud starts at x = 120.
		BackgroundNew.cloudX = new int[]
		{
			CScreen.w / 2 - 40,
			CScreen.w / 2 + 40,
			CScreen.w / 2 - 100,
			CScreen.w / 2 - 80,
			CScreen.w / 2 - 120
		};
		BackgroundNew.cloudY = new int[]
		{
			130,
			100,
			150,
			140,
			80
		};
		mSystem.disableSound = (Rms.loadRMSInt("dissound") == 1);
	}

	/// <summary>
	/// Lazy: images are loaded only while their fields are still null, so repeated calls do not
	/// reload them. Five busy frames come from busy0 to busy4.
	/// </summary>
	private void loadImage()
	{
		if (GameScr.imgBlack == null)
		{
			GameScr.imgBlack = CCanvas.loadImage("/gui2/black.png");
		}
		if (CCanvas.imgBusy == null)
		{
			CCanvas.imgBusy = new Image[5];
			for (int i = 0; i < CCanvas.imgBusy.Length; i++)
			{
				CCanvas.imgBusy[i] = CCanvas.loadImage("/gui2/busy" + i + ".png");
			}
        }

	}

	public static CCanvas gI()
	{
		return CCanvas.instance;
	}

	/// <summary>
	/// Builds the zoom-specific path and strips ".png", then tries the bundled resource. If that
	/// throws, it loads the bytes stored under the path's last segment instead; for example
	/// "/a/b.png" at zoom 2 becomes Main.res + "/x2/a/b" with storage key "b". Returns null when
	/// both attempts fail.
	/// </summary>
	public static Image loadImageRMS(string path)
	{
		path = Main.res + "/x" + mGraphics.zoomLevel + path;
		path = CCanvas.cutPng(path);
		Image result = null;
		try
		{
			result = Image.createImage(path);
		}
		catch (Exception ex)
		{
			try
			{
				// The storage key is only the file name after the last "/", so files with the same
				// name in different folders share one stored copy.
				string[] pathParts = CRes.split(path, "/", 0);
				string fileName = pathParts[pathParts.Length - 1];
				CRes.outz("rms Path= " + fileName);
				sbyte[] fileData = Rms.loadRMS(fileName);
				if (fileData != null)
				{
					CRes.outz("--data lent= " + fileData.Length);
					result = Image.createImage(fileData, 0, fileData.Length);
					CRes.outz(string.Concat(new object[]
					{
						"rms path= ",
						fileName,
						"img w= ",
						result.getWidth(),
						" imgH= ",
						result.getHeight()
					}));
					fileData = null;
				}
			}
			catch (Exception)
			{
				Cout.LogTryCatch("-----loadImageRMS: "+ex.StackTrace);
			}
		}
		return result;
	}

	/// <summary>
	/// Unlike loadImage it adds no "/x" zoom folder to the path. On failure it only logs the path
	/// and returns null.
	/// </summary>
	public static Image loadImage2(string path)
	{
		path = Main.res + path;
		path = CCanvas.cutPng(path);
		Image result = null;
		try
		{
			result = Image.createImage(path);
		}
		catch (Exception ex)
		{
			try
			{
				CRes.outz("path load = " + path);
			}
			catch (Exception)
			{
			    Cout.LogTryCatch("loadImage2: "+ex.StackTrace);
			}
		}
		return result;
	}

	/// <summary>
	/// Resolves the path under the current zoom folder; on failure it logs the path and returns
	/// null, so callers receive null rather than an exception.
	/// </summary>
	public static Image loadImage(string path)
	{
		path = Main.res + "/x" + mGraphics.zoomLevel + path;

		path = CCanvas.cutPng(path);
		Image result = null;
		try
		{
			result = Image.createImage(path);
		}
		catch (Exception)
		{
		    Cout.LogTryCatch("Bi loi load hih:  "+ path);
		}
		return result;
	}

	/// <summary>
	/// Replace removes every ".png" occurrence, not just a trailing one; for example "/x1/a.png"
	/// becomes "/x1/a".
	/// </summary>
	public static string cutPng(string str)
	{
		string result = str;
		if (str.Contains(".png"))
		{
			result = str.Replace(".png", string.Empty);
		}
		return result;
	}

	/// <summary>
	/// Re-reads the size from MotherCanvas and copies it into CScreen so both classes agree. It
	/// then builds the splash screen and the RPG screen and shows the splash screen.
	/// </summary>
	public void screenInit(bool setV)
	{
		MotherCanvas.instance.setChildCanvas(this);
		CCanvas.w = MotherCanvas.instance.getWidthz();
		CCanvas.h = MotherCanvas.instance.getHeightz();
		CScreen.w = CCanvas.w;
		CScreen.h = CCanvas.h;
		CCanvas.hh = CCanvas.h / 2;
		CCanvas.hw = CCanvas.w / 2;
		CCanvas.splashScr = new SplashScr();
		CCanvas.gameScrRPG = new Assets.src.rpg.GameScrRPG();
		CCanvas.splashScr.show();
	}

	/// <summary>
	/// Creates the shared screens and helpers; perform later replaces inputDlg with a new instance
	/// for payment input.
	/// </summary>
	public static void loadScreen()
	{
		CCanvas.infoPopup = InfoPopup.gI();
		CCanvas.prepareScr = new PrepareScr();
		CCanvas.inputDlg = new InputDlg();
		CCanvas.serverScreen = new ServerListScreen();
		GameScr.mm = new MM();
		CCanvas.paintz = new Paint();
		CCanvas.iconMn = new IconManager();
	}

	/// <summary>
	/// Identity mapping: key codes are used as game actions unchanged.
	/// </summary>
	public int getGameAction(int keyCode)
	{
		return keyCode;
	}

	/// <summary>
	/// Priority: an open menu or dialog takes all input. Otherwise, unless InfoDlg is shown,
	/// pressing both soft-key slots (12 and 13) disconnects, and the current screen gets input only
	/// while the panel is hidden.
	/// </summary>
	public void input()
	{
		if (CCanvas.menu.showMenu)
		{
			CCanvas.menu.updateMenuKey();
			return;
		}
		if (CCanvas.currentDialog != null)
		{
			CCanvas.currentDialog.update();
			return;
		}
		if (!InfoDlg.isShow)
		{
			if (CCanvas.keyPressed[12] && CCanvas.keyPressed[13])
			{
				GameService.gI().disconnect();
			}
			if (!CCanvas.panel.isShow)
			{
				CCanvas.curScr.input();
			}
		}
	}

	/// <summary>
	/// Also resets the frame counter and the upward shift that update applies while the touch
	/// keyboard is visible.
	/// </summary>
	public static void closeKeyBoard()
	{
		mGraphics.addYWhenOpenKeyBoard = 0;
		CCanvas.timeOpenKeyBoard = 0;
		Main.closeKeyBoard();
	}

	public void onDisconnectedz()
	{
		this.onDisconnected = true;
	}

	/// <summary>
	/// Frame step: timers and popups first, then one overlay among dialog, menu and panel, then the
	/// chat popup, InfoDlg, input and the current screen, then the notify countdown and connection
	/// events. Any exception ends the frame silently and skips the remaining steps.
	/// </summary>
	public void update()
	{
		try
		{
			CRes.updateOnScreenDebug();
			VKeyboard.update();
			if (TouchScreenKeyboard.visible)
			{
				CCanvas.timeOpenKeyBoard++;
				// The shift applies only after the keyboard has been visible for more than 10
				// frames (5 on Windows Phone); for example it starts on the 11th frame, and it
				// resets as soon as the keyboard hides.
				if (CCanvas.timeOpenKeyBoard > (((!Main.isWindowsPhone)) ? 10 : 5))
				{
					mGraphics.addYWhenOpenKeyBoard = 94;
				}
			}
			else
			{
				mGraphics.addYWhenOpenKeyBoard = 0;
				CCanvas.timeOpenKeyBoard = 0;
			}
			SmallImage.update();
			CCanvas.gameTick++;
			if (CCanvas.gameTick > 100000000)
			{
				CCanvas.gameTick = 0;
			}
			if (CCanvas.waitSendMessage > 0)
			{
				CCanvas.waitSendMessage--;
			}
			// Every popup is updated each frame regardless of which overlay is active.
			for (int i = 0; i < CCanvas.currentPopup.size(); i++)
			{
				((Popup)CCanvas.currentPopup.elementAt(i)).update();
			}
			// Only one of dialog, menu and panel is updated per frame, in that order of priority.
			if (CCanvas.currentDialog != null)
			{
				if (CCanvas.isWaitingData && LoginScr.isLoadDataOk)
				{
					CCanvas.isWaitingData = false;
				}
				CCanvas.currentDialog.update();
			}
			else if (CCanvas.menu.showMenu)
			{
				CCanvas.menu.updateMenu();
			}
			else if (CCanvas.panel.isShow)
			{
				CCanvas.panel.update();
				// With two panels, keys go to whichever panel has focus. A touch inside panel2
				// also feeds panel2. A release inside the band to the right of panel, of width w
				// minus twice panel.W, hides panel or closes its detail view.
				if (CCanvas.panel2 != null)
				{
					if (CCanvas.isFocusPanel2)
					{
						CCanvas.panel2.updateKey();
					}
					else
					{
						CCanvas.panel.updateKey();
					}
					if (CCanvas.panel2.isShow)
					{
						CCanvas.panel2.update();
						if (CCanvas.isPointer(CCanvas.panel2.X, CCanvas.panel2.Y, CCanvas.panel2.W, CCanvas.panel2.H))
						{
							CCanvas.panel2.updateKey();
						}
						else if (CCanvas.isPointer(CCanvas.panel.X + CCanvas.panel.W, CCanvas.panel.Y, CCanvas.w - CCanvas.panel.W * 2, CCanvas.panel.H) && CCanvas.isPointerJustRelease)
						{
							CCanvas.panel.updateKey();
							CCanvas.panel2.updateKey();
							// pxLast is set only in pointerPressed, so the tap must have started
							// in the gap; for example with panel at X 0, W 200 and panel2.X 280, a
							// press between 201 and 279 qualifies.
							if (CCanvas.pxLast > CCanvas.panel.X + CCanvas.panel.W && CCanvas.pxLast < CCanvas.panel2.X)
							{
								if (CCanvas.panel.isDetail)
								{
									CCanvas.panel.closeDetail();
								}
								else
								{
									CCanvas.panel.hide();
								}
							}
						}
					}
				}
				else
				{
					CCanvas.panel.updateKey();
					// With a single panel, a release anywhere right of it closes its detail view
					// first, or else hides it; nothing closes while InfoDlg is shown.
					if (CCanvas.isPointer(CCanvas.panel.X + CCanvas.panel.W, CCanvas.panel.Y, CCanvas.w - CCanvas.panel.W, CCanvas.panel.H) && CCanvas.isPointerJustRelease && !InfoDlg.isShow)
					{
						if (CCanvas.panel.isDetail)
						{
							CCanvas.panel.closeDetail();
						}
						else
						{
							CCanvas.panel.hide();
						}
					}
				}
			}
			if (CCanvas.curScr != null && ChatPopupNR.currChatPopup != null)
			{
				ChatPopupNR.currChatPopup.update();
				// The chat popup keeps animating under an open menu but takes keys only while the
				// menu is hidden.
				if (!CCanvas.menu.showMenu)
				{
					ChatPopupNR.currChatPopup.updateKey();
				}
			}
			InfoDlg.update();
			this.input();
			CCanvas.curScr.update();
			// Cleared after the screen's update so the release flag set by keyReleasedz lasts
			// exactly one frame.
			CCanvas.keyHasJustRelease = false;
			// Countdown: tNotify is incremented before the comparison; with tToWait = 3, mNotify
			// fires on the third update after lockNotify is set, and the lock is then released.
			if (CCanvas.lockNotify)
			{
				CCanvas.tNotify++;
				if (CCanvas.tNotify == CCanvas.tToWait)
				{
					CCanvas.tNotify = 0;
					CCanvas.lockNotify = false;
					mSystem.mNotify();
				}
			}
			// Each connection flag is turned into a GameLogicHandler call on this loop and then
			// cleared, so every event is handled once per setting.
			if (MessageHandler.isLoadingDataWhenConnecOK)
			{
				GameLogicHandler.gI().onConnectOK();
				MessageHandler.isLoadingDataWhenConnecOK = false;
			}
			if (MessageHandler.isLoadingDataWhenConnecFail)
			{
				GameLogicHandler.gI().onConnectFail();
				MessageHandler.isLoadingDataWhenConnecFail = false;
			}
			if (MessageHandler.isLoadingDataWhenDisconnected)
			{
				GameLogicHandler.gI().onDisconnect();
				MessageHandler.isLoadingDataWhenDisconnected = false;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Paints only the first InfoPopup in the list and stops there.
	/// </summary>
	public static void paintInfoPopup(mGraphics g)
	{
		for (int i = 0; i < CCanvas.currentPopup.size(); i++)
		{
			if (CCanvas.currentPopup.elementAt(i) is InfoPopup)
			{
				((Popup)CCanvas.currentPopup.elementAt(i)).paint(g);
				return;
			}
		}
	}

	/// <summary>
	/// Draw order: current screen, panels with the info popup, chat popup, InfoDlg, then the dialog
	/// or else the menu, the age notice, other popups, and finally the keyboard and debug layer on
	/// top.
	/// </summary>
	public void paint(mGraphics gx)
	{
		g = gx;
		int keyboardShift = VKeyboard.shiftY();
		// The scene is shifted up while the virtual keyboard is open; the shift is undone before
		// VKeyboard.paint so the keyboard itself is drawn unshifted.
		if (keyboardShift > 0)
		{
			g.translate(0, -keyboardShift);
		}
		try
		{
			// An exception in the screen's paint is swallowed so the overlays are still drawn.
			CCanvas.curScr.paint(g);
		}
		catch (Exception)
		{
		}
		if (CCanvas.panel.isShow)
		{
			CCanvas.panel.paint(g);
			if (CCanvas.panel2 != null && CCanvas.panel2.isShow)
			{
				CCanvas.panel2.paint(g);
			}
			CCanvas.paintInfoPopup(g);
		}
		if (ChatPopupNR.currChatPopup != null)
		{
			ChatPopupNR.currChatPopup.paint(g);
		}
		InfoDlg.paint(g);
		if (CCanvas.currentDialog != null)
		{
			CCanvas.currentDialog.paint(g);
		}
		else if (CCanvas.menu.showMenu)
		{
			CCanvas.menu.paintMenu(g);
		}
		// Widens the clip so overlays drawn afterwards are not cut by a clip left by earlier
		// painting.
		g.setClip(0, 0, 1000, 1000);
		if (CCanvas.curScr == CCanvas.serverScreen)
		{if(open3Hour==true){
				g.drawImage(CCanvas.img12, 5, 7, 0);
			}}
		else if (CCanvas.curScr == CCanvas.gameScrRPG)
		{
			
			
				if(open3Hour==true){
					if (CCanvas.panel == null || (CCanvas.panel != null && !CCanvas.panel.isShow))
				{
					g.drawImage(CCanvas.img12, 2, CCanvas.h - 70, 0);
					mFont.tahoma_7_white.drawString(g, "Dành cho người chơi trên 12 tuổi.", 23, CCanvas.h - 70, 0);
					mFont.tahoma_7_white.drawString(g, "Chơi quá 180 phút mỗi ngày ", 23, CCanvas.h - 60, 0);
					mFont.tahoma_7_white.drawString(g, "sẽ hại sức khỏe.", 23, CCanvas.h - 50, 0);


				}
				}
			}
		// On screens other than gameScr and gameScrRPG, popups are painted here; the exact type
		// check leaves InfoPopup to paintInfoPopup, which runs only while the panel is shown.
		if (CCanvas.curScr != CCanvas.gameScr && CCanvas.curScr != CCanvas.gameScrRPG)
		{
			for (int i = 0; i < CCanvas.currentPopup.size(); i++)
			{
				if(((Popup)CCanvas.currentPopup.elementAt(i)).GetType() != typeof(InfoPopup))
				((Popup)CCanvas.currentPopup.elementAt(i)).paint(g);
			}
		}
		if (keyboardShift > 0)
		{
			g.translate(0, keyboardShift);
		}
		VKeyboard.paint(g);
		CRes.paintOnScreenDebug(g);
	}

	/// <summary>
	/// Records the press time for isHoldPress and keeps a text code for text entry before mapping
	/// the key into the slot arrays.
	/// </summary>
	public void keyPressedz(int keyCode)
	{
		CCanvas.keyHasJustRelease = false;
		CCanvas.lastTimePress = mSystem.currentTimeMillis();
		if ((keyCode >= 48 && keyCode <= 57) || (keyCode >= 65 && keyCode <= 122) || keyCode == 10 || keyCode == 8 || keyCode == 13 || keyCode == 32 || keyCode == 31)
		{
			CCanvas.keyAsciiPress = keyCode;
		}
		this.mapKeyPress(keyCode);
	}

	/// <summary>
	/// An open dialog consumes the key and the screen never sees it. Otherwise the screen gets the
	/// raw code first, and the code is then mapped into a slot; for example -1 and -38 both set
	/// slot 2.
	/// </summary>
	public void mapKeyPress(int keyCode)
	{
		CRes.outz("key code = " + keyCode);
		if (CCanvas.currentDialog != null)
		{
			CCanvas.currentDialog.keyPress(keyCode);
			CCanvas.keyAsciiPress = 0;
			return;
		}
		CCanvas.curScr.keyPressed(keyCode);
		bool numberPadMove = CCanvas.curScr == GameScr.instance && CCanvas.isMoveNumberPad;
		switch (keyCode)
		{
		case -21:
		case -6:
			CCanvas.keyHold[12] = true;
			CCanvas.keyPressed[12] = true;
			break;
		case -22:
		case -7:
			CCanvas.keyHold[13] = true;
			CCanvas.keyPressed[13] = true;
			break;
		case -5:
		case 10:
			CCanvas.keyHold[5] = true;
			CCanvas.keyPressed[5] = true;
			break;
		case -38:
		case -1:
			CCanvas.keyHold[2] = true;
			CCanvas.keyPressed[2] = true;
			break;
		case -39:
		case -2:
			CCanvas.keyHold[8] = true;
			CCanvas.keyPressed[8] = true;
			break;
		case -3:
			CCanvas.keyHold[4] = true;
			CCanvas.keyPressed[4] = true;
			break;
		case -4:
			CCanvas.keyHold[6] = true;
			CCanvas.keyPressed[6] = true;
			break;
		case 35:
			CCanvas.keyHold[11] = true;
			CCanvas.keyPressed[11] = true;
			break;
		case 42:
			CCanvas.keyHold[10] = true;
			CCanvas.keyPressed[10] = true;
			break;
		case 48:
			CCanvas.keyHold[0] = true;
			CCanvas.keyPressed[0] = true;
			break;
		case 55:
			CCanvas.keyHold[7] = true;
			CCanvas.keyPressed[7] = true;
			break;
		case 57:
			CCanvas.keyHold[9] = true;
			CCanvas.keyPressed[9] = true;
			break;
		// Digits 1-6 and 8 map to keyCode - 48 (for example 52 goes to slot 4) only in number-pad
		// move mode, while 0, 7 and 9 are always mapped.
		case 49:
		case 50:
		case 51:
		case 52:
		case 53:
		case 54:
		case 56:
			if (numberPadMove)
			{
				CCanvas.keyHold[keyCode - 48] = true;
				CCanvas.keyPressed[keyCode - 48] = true;
			}
			break;
		}
    }

	public void keyReleasedz(int keyCode)
	{
		CCanvas.keyHasJustRelease = true;
		CCanvas.keyAsciiPress = 0;
		this.mapKeyRelease(keyCode);
	}

	/// <summary>
	/// Releases are mapped even while a dialog is open, so held keys never stay stuck. The four
	/// direction codes only clear keyHold and never set keyReleased.
	/// </summary>
	public void mapKeyRelease(int keyCode)
	{
		bool numberPadMove = CCanvas.curScr == GameScr.instance && CCanvas.isMoveNumberPad;
		switch (keyCode)
		{
		case -21:
		case -6:
			CCanvas.keyHold[12] = false;
			CCanvas.keyReleased[12] = true;
			break;
		case -22:
		case -7:
			CCanvas.keyHold[13] = false;
			CCanvas.keyReleased[13] = true;
			break;
		case -5:
		case 10:
			CCanvas.keyHold[5] = false;
			CCanvas.keyReleased[5] = true;
			break;
		case -38:
		case -1:
			CCanvas.keyHold[2] = false;
			break;
		case -39:
		case -2:
			CCanvas.keyHold[8] = false;
			break;
		case -3:
			CCanvas.keyHold[4] = false;
			break;
		case -4:
			CCanvas.keyHold[6] = false;
			break;
		case 35:
			CCanvas.keyHold[11] = false;
			CCanvas.keyReleased[11] = true;
			break;
		case 42:
			CCanvas.keyHold[10] = false;
			CCanvas.keyReleased[10] = true;
			break;
		case 48:
			CCanvas.keyHold[0] = false;
			CCanvas.keyReleased[0] = true;
			break;
		case 55:
			CCanvas.keyHold[7] = false;
			CCanvas.keyReleased[7] = true;
			break;
		case 57:
			CCanvas.keyHold[9] = false;
			CCanvas.keyReleased[9] = true;
			break;
		case 49:
		case 50:
		case 51:
		case 52:
		case 53:
		case 54:
		case 56:
			if (numberPadMove)
			{
				CCanvas.keyHold[keyCode - 48] = false;
				CCanvas.keyReleased[keyCode - 48] = true;
			}
			break;
		}
	}

	public static void saveData(string name, sbyte[] data)
	{
		Rms.saveRMS(name, data);
	}

	public static sbyte[] loadData(string name)
	{
		return Rms.loadRMS(name);
	}

	/// <summary>
	/// Writes through CRes.saveRMSInt, while loadVersion reads back through Rms.loadRMSInt.
	/// </summary>
	public static void saveVersion(string name, sbyte version)
	{
		CRes.saveRMSInt(name, version);
	}

	public static int loadVersion(string name)
	{
		return Rms.loadRMSInt(name);
	}

	/// <summary>
	/// Treats img as a vertical strip of square frames whose side equals the image width and copies
	/// frame pos; for example width 16 and pos 2 copies rows 32 to 47 into a new 16x16 image with
	/// alpha.
	/// </summary>
	public static Image cutImage(Image img, int pos)
	{
		int width = img.getWidth();
		int[] pixels = new int[width * width];
		img.getRGB(ref pixels, 0, width, 0, pos * width, width, width);
		return Image.createRGBImage(pixels, width, width, true);
	}

	/// <summary>
	/// Bounds are inclusive on both ends, so x = 10, w = 20 accepts px from 10 to 30. It requires
	/// the pointer to be down or a click still pending.
	/// </summary>
	public static bool isPointer(int x, int y, int w, int h)
	{
		return (CCanvas.isPointerDown || CCanvas.isPointerClick) && (CCanvas.px >= x && CCanvas.px <= x + w && CCanvas.py >= y && CCanvas.py <= y + h);
	}

	/// <summary>
	/// Same test, but on the position where the current press started.
	/// </summary>
	public static bool isPointerLast(int x, int y, int w, int h)
	{
		return (CCanvas.isPointerDown || CCanvas.isPointerClick) && (CCanvas.pxLast >= x && CCanvas.pxLast <= x + w && CCanvas.pyLast >= y && CCanvas.pyLast <= y + h);
	}

	public void pointerMouse(int x, int y)
	{
		CCanvas.pxMouse = x;
		CCanvas.pyMouse = y;
	}

	/// <summary>
	/// Moving 10 px or more from the press point on either axis cancels the pending click, except
	/// while the panel is shown. Each drag position is also written into the arrPos ring.
	/// </summary>
	public void pointerDragged(int x, int y)
	{
		if (!CCanvas.panel.isShow)
		{
			if (CRes.abs(x - CCanvas.pxLast) >= 10 || CRes.abs(y - CCanvas.pyLast) >= 10)
			{
				CCanvas.isPointerClick = false;
			}
		}
		CCanvas.px = x;
		CCanvas.py = y;
		CCanvas.curPos++;
		if (CCanvas.curPos > 3)
		{
			CCanvas.curPos = 0;
		}
		CCanvas.arrPos[CCanvas.curPos] = new Position(x, y);
	}

	/// <summary>
	/// True once 800 ms have passed since the last key press; releases do not update the time.
	/// </summary>
	public static bool isHoldPress()
	{
		return mSystem.currentTimeMillis() - CCanvas.lastTimePress >= 800L;
	}

	/// <summary>
	/// A press resets the first, last and current positions to the same point and marks a click as
	/// pending.
	/// </summary>
	public void pointerPressed(int x, int y)
	{
		CCanvas.isPointerJustRelease = false;
		CCanvas.isPointerJustDown = true;
		CCanvas.isPointerDown = true;
		CCanvas.isPointerClick = true;
		CCanvas.pxFirst = x;
		CCanvas.pyFirst = y;
		CCanvas.pxLast = x;
		CCanvas.pyLast = y;
		CCanvas.px = x;
		CCanvas.py = y;
	}

	/// <summary>
	/// isPointerClick is left as it is, so a press followed by a release without a 10 px drag still
	/// counts as a click.
	/// </summary>
	public void pointerReleased(int x, int y)
	{
		CCanvas.isPointerDown = false;
		CCanvas.isPointerJustRelease = true;
		CScreen.keyTouch = -1;
		CCanvas.px = x;
		CCanvas.py = y;
	}

	/// <summary>
	/// Unlike isPointer, this also matches on the frame of a release.
	/// </summary>
	public static bool isPointerHoldIn(int x, int y, int w, int h)
	{
		return (CCanvas.isPointerDown || CCanvas.isPointerJustRelease) && (CCanvas.px >= x && CCanvas.px <= x + w && CCanvas.py >= y && CCanvas.py <= y + h);
	}

	public static bool isMouseFocus(int x, int y, int w, int h)
	{
		return CCanvas.pxMouse >= x && CCanvas.pxMouse <= x + w && CCanvas.pyMouse >= y && CCanvas.pyMouse <= y + h;
	}

	/// <summary>
	/// The OK command uses action 1000, which perform handles by closing the dialog.
	/// </summary>
	public static void startOKDlg(string info)
	{
		ChatPopupNR.currChatPopup = null;
		CCanvas.msgdlg.setInfo(info, null, new Command("OK", CCanvas.instance, 1000, null), null);
		CCanvas.currentDialog = CCanvas.msgdlg;
		Music.play(Music.POPUP, 10f);
	}

	public static void startOKDlg(string info, Command cmd)
	{
		ChatPopupNR.currChatPopup = null;
		// The please-wait text becomes a wait dialog without buttons, unless the panel is shown.
		if (info.Equals(L.pleaseWait()) && !CCanvas.panel.isShow)
		{
			CCanvas.startWaitDlgWithoutCancel(info);
			return;
		}
		// Overwrites the caller's command caption; startOKDlg2 is the variant that keeps it.
		cmd.caption = "OK";
		CCanvas.msgdlg.setInfo(info, null, cmd, null);
		CCanvas.currentDialog = CCanvas.msgdlg;
		Music.play(Music.POPUP, 10f);
	}

	public static void startOKDlg2(string info, Command cmd)
	{
		ChatPopupNR.currChatPopup = null;
		if (info.Equals(L.pleaseWait()) && !CCanvas.panel.isShow)
		{
			CCanvas.startWaitDlgWithoutCancel(info);
			return;
		}
		CCanvas.msgdlg.setInfo(info, null, cmd, null);
		CCanvas.currentDialog = CCanvas.msgdlg;
		Music.play(Music.POPUP, 10f);
	}

	/// <summary>
	/// Stores the type so the later 9001, 9002 and 9003 actions pick the matching texts and title.
	/// It resets the step counter to 0 and opens a three-item menu with actions 9001, 9002 and
	/// 9004.
	/// </summary>
	public static void doNapThe(sbyte type)
	{
		CCanvas.iHuongdan = 0;
		CCanvas.typeNapThe = type;
		ChatPopupNR.addChatPopup("Nạp " + ((CCanvas.typeNapThe == 0) ? "vàng" : "ngọc") + " từ thẻ cào", 100000, 35, 1);
		MyVector vMenu = new MyVector("menu");
		vMenu.addElement(new Command("Hướng dẫn", CCanvas.instance, 9001, null));
		vMenu.addElement(new Command("Nạp thẻ", CCanvas.instance, 9002, null));
		vMenu.addElement(new Command(L.close(), CCanvas.instance, 9004, null));
		CCanvas.menu.startAt(vMenu, 0);
		if (InfoDlg.isShow)
		{
			InfoDlg.hide();
		}
		if (CCanvas.panel.isDetail)
		{
			CCanvas.panel.closeDetail();
		}
	}

	public static void startYesNoDlg(string info, int iYes, object pYes, int iNo, object pNo)
	{
		ChatPopupNR.currChatPopup = null;
		// The middle command has an empty caption but carries the same action and argument as yes.
		CCanvas.msgdlg.setInfo(info, new Command(L.yes(), CCanvas.instance, iYes, pYes), new Command(string.Empty, CCanvas.instance, iYes, pYes), new Command(L.no(), CCanvas.instance, iNo, pNo));
		CCanvas.currentDialog = CCanvas.msgdlg;
		if (CCanvas.menu.showMenu)
		{
			CCanvas.menu.showMenu = false;
		}
		Music.play(Music.POPUP, 10f);
	}

	public static void startYesNoDlg(string info, Command cmdYes, Command cmdNo)
	{
		ChatPopupNR.currChatPopup = null;
		CCanvas.msgdlg.setInfo(info, cmdYes, null, cmdNo);
		CCanvas.currentDialog = CCanvas.msgdlg;
		if (CCanvas.menu.showMenu)
		{
			CCanvas.menu.showMenu = false;
		}
		Music.play(Music.POPUP, 10f);
	}

	public static void startWaitDlg(string info)
	{
		ChatPopupNR.currChatPopup = null;
		CCanvas.startWaitDlgWithoutCancel(info);
	}

	/// <summary>
	/// Returns a plus r.nextInt(b - a); for example a = 5, b = 10 passes 5 to nextInt.
	/// </summary>
	public static int random(int a, int b)
	{
		return a + CCanvas.r.nextInt(b - a);
	}

	/// <summary>
	/// A dialog with no commands and isWait set; startTick marks the frame it opened.
	/// </summary>
	public static void startWaitDlgWithoutCancel(string info)
	{
		ChatPopupNR.currChatPopup = null;
		CCanvas.startTick = CCanvas.gameTick;
		CCanvas.msgdlg.setInfo(info, null, null, null);
		CCanvas.msgdlg.isWait = true;
		CCanvas.currentDialog = CCanvas.msgdlg;
	}

	public static void startWaitFirstTime(string info)
	{
		ChatPopupNR.currChatPopup = null;
		CCanvas.startWaitDlgWithoutCancel(info);
		CCanvas.isWaitingData = true;
	}

	public static void endDlg()
	{
		CCanvas.currentDialog = null;
	}

	public void stopGame()
	{
		CCanvas.isRunning = false;
		if (CCanvas.gameScr != null)
		{
			GameService.gI().leaveBoard();
		}
	}

	/// <summary>
	/// Also zeroes the RPG screen's lastSingleClick so an earlier tap cannot pair with the next
	/// one.
	/// </summary>
	public static void clearAllPointerEvent()
	{
		CCanvas.isPointerClick = false;
		CCanvas.isPointerDown = false;
		CCanvas.isPointerJustDown = false;
		CCanvas.isPointerJustRelease = false;
		if (CCanvas.gameScrRPG != null)
		{
			CCanvas.gameScrRPG.lastSingleClick = 0L;
		}
	}

	/// <summary>
	/// Clears only the press slots and the release flag; keyReleased and keyHold are left
	/// untouched.
	/// </summary>
	public static void clearKeyPressed()
	{
		for (int i = 0; i < CCanvas.keyPressed.Length; i++)
		{
			CCanvas.keyPressed[i] = false;
		}
		CCanvas.isPointerJustRelease = false;
	}

	public static void clearKeyHold()
	{
		for (int i = 0; i < CCanvas.keyHold.Length; i++)
		{
			CCanvas.keyHold[i] = false;
		}
	}

	/// <summary>
	/// Ids are checked one after another, not as an else chain: 1000, 1001 and 8882 close the
	/// dialog, 8885 exits, 9001 to 9004 drive the card flow and 88820/88821 drive the NPC menu.
	/// </summary>
	public void perform(int idAction, object p)
	{
		if (idAction == 1000)
		{
			CCanvas.currentDialog = null;
		}
		if (idAction == 1001)
		{
			CCanvas.currentDialog = null;
		}
		if (idAction == 8882)
		{
			CCanvas.endDlg();
		}
		if (idAction == 8885)
		{
			MyMidlet.instance.exit();
		}
		if (idAction == 101023)
		{
			if (CCanvas.curScr == CCanvas.gameScr)
			{
				CCanvas.gameScr.exitGiuaChung();
				CCanvas.endDlg();
			}
			else
			{
				Music.sTopSoundBG(0);
				Main.numberQuit = 0;
			}
		}
		if (idAction == 9001)
		{
			string[] array = (CCanvas.typeNapThe == 0) ? CCanvas.huongdan1 : CCanvas.huongdan2;
			if (array != null)
			{
				if (CCanvas.iHuongdan < array.Length)
				{
					// Steps through the text array one dialog at a time; with three entries, steps
					// 0 and 1 show CONTINUE bound to 9001 and step 2 shows OK bound to 1000, which
					// closes the dialog.
					CCanvas.startOKDlg2(array[CCanvas.iHuongdan], new Command((CCanvas.iHuongdan == array.Length - 1) ? L.ok() : L.CONTINUE(), this, (CCanvas.iHuongdan == array.Length - 1) ? 1000 : 9001, null));
					CCanvas.iHuongdan++;
				}
				ChatPopupNR.currChatPopup = null;
			}
		}
		if (idAction == 9002)
		{
			CCanvas.inputDlg = new InputDlg();
			CCanvas.inputDlg.setPayment((CCanvas.typeNapThe == 0) ? CCanvas.paymentTitle1 : CCanvas.paymentTitle2, new Command("Nạp " + ((CCanvas.typeNapThe == 0) ? "vàng" : "ngọc"), this, 9003, null), new Command(L.close(), this, 1000, null));
			CCanvas.inputDlg.show();
			ChatPopupNR.currChatPopup = null;
		}
		if (idAction == 9003)
		{
			// Focus moves to the first empty field; the request is sent only when both fields have
			// text, with tfInput2's text passed first.
			if (CCanvas.inputDlg.tfInput.getText().Equals(string.Empty))
			{
				CCanvas.inputDlg.tfInput.isFocus = true;
				CCanvas.inputDlg.tfInput2.isFocus = false;
			}
			else if (CCanvas.inputDlg.tfInput2.getText().Equals(string.Empty))
			{
				CCanvas.inputDlg.tfInput2.isFocus = true;
				CCanvas.inputDlg.tfInput.isFocus = false;
			}
			else
			{
				CCanvas.currentDialog = null;
				GameService.gI().doPayment(CCanvas.inputDlg.tfInput2.getText(), CCanvas.inputDlg.tfInput.getText(), CCanvas.typeNapThe);
			}
			ChatPopupNR.currChatPopup = null;
		}
		if (idAction == 9004)
		{
			ChatPopupNR.currChatPopup = null;
		}
		if (idAction == 88820)
		{
			// p is a string array: when it has more than one entry, entries from index 1 become
			// sub-commands 88821 carrying the outer index; with one entry the choice is sent at
			// once with sub-index 0.
			string[] menuSelect = (string[])p;
			if (PM.getMyPlayer2().npcFocus == null)
			{
				return;
			}
			// Captured before startAt replaces the menu, since menuSelectedItem then refers to the
			// sub-menu.
			int selectedItem = CCanvas.menu.menuSelectedItem;
			if (menuSelect.Length > 1)
			{
				MyVector vSub = new MyVector("vSub");
				for (int j = 0; j < menuSelect.Length - 1; j++)
				{
					vSub.addElement(new Command(menuSelect[j + 1], CCanvas.instance, 88821, selectedItem));
				}
				CCanvas.menu.startAt(vSub, 3);
			}
			else
			{
				ChatPopupNR.addChatPopup(string.Empty, 100000, 35, 1);
				GameService.gI().menu(PM.getMyPlayer2().npcFocus.template.npcTemplateId, selectedItem, 0);
			}
		}
		if (idAction == 88821)
		{
			// p is the outer index saved by 88820, and menuSelectedItem is now the sub-menu
			// choice.
			int index = (int)p;
			ChatPopupNR.addChatPopup(string.Empty, 100000, 35, 1);
			GameService.gI().menu(PM.getMyPlayer2().npcFocus.template.npcTemplateId, index, CCanvas.menu.menuSelectedItem);
		}
	}

	/// <summary>
	/// Shows one busy frame per call; for example waitTick 7 picks frame 2 of five. The wrap at
	/// 1000 is a multiple of five, so the cycle continues without a jump.
	/// </summary>
	public static void paintShukiren(int x, int y, mGraphics g)
	{
		int busyFrame = CCanvas.waitTick % CCanvas.imgBusy.Length;
		CCanvas.waitTick++;
		if (CCanvas.waitTick == 1000)
		{
			CCanvas.waitTick = 0;
		}
		g.drawImage(CCanvas.imgBusy[busyFrame], x, y, 3);
	}

	public static bool isPaint(int x, int y)
	{
		// True when the point lies in the camera's view, extended 30 px below its bottom edge.
		return x >= Camera.x && x <= Camera.x + BackgroundNew.gW && y >= Camera.y && y <= Camera.y + BackgroundNew.gH + 30;
	}

	public static void checkBackButton()
	{
		// Yes sends 8885, which exits, and no sends 8882, which closes the dialog.
		CCanvas.startYesNoDlg(L.wantExit(), new Command(L.yes(), CCanvas.instance, 8885, null), new Command(L.no(), CCanvas.instance, 8882, null));
	}
}
