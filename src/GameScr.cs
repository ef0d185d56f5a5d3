/*
 * Runs the turn-based artillery match screen. Shared match state lives in statics: the player
 * manager pm, bullet manager bm, map mm, camera cam, explosion list exs, smoke, timer, wind, chat
 * lines and the result string res. initGame builds the managers and loads HUD images, and show
 * then drops the local player from a hovering helicopter. After that, update advances every
 * subsystem in a fixed order and paint draws the world in camera space and then the HUD in screen
 * space. input turns keys and touches into aiming, firing, camera panning and commands, which
 * perform handles by numeric id. unload and clearObject release the match before control passes to
 * a menu or preparation screen.
 */
using System;

public class GameScr : CScreen, IActionListener
{
	public const string PATH_GUI = "/gui/";

	public const string PATH_GUI2 = "/gui2/";

	public const string PATH_MAP = "/map/";

	public const string PATH_ITEM = "/item/";

	public const string PATH_PLAYER = "/player/";

	public const string PATH_EFFECT = "/effect/";

	public const string PATH_FONT = "/font/";

	private const int MAX_ITEM = 8;

	/// <summary>
	/// Registers this object as the static instance. cmdClose carries action 1016, which toggles
	/// camera mode in perform. cmdEndGame carries 1999, which runs doExit, and is centred by
	/// placing it 38 px left of the half width.
	/// </summary>
	public GameScr()
	{
		GameScr.instance = this;
		this.cmdClose = new Command(L.close(), this, 1016, null);
		this.cmdEndGame = new Command(L.ok(), this, 1999, null);
		this.cmdEndGame.x = CCanvas.hw - 38;
	}

	/// <summary>
	/// Each image loads only while its field is null, so repeated calls across matches reuse what
	/// is still held and reload only what unload cleared.
	/// </summary>
	public static void initImage()
	{
		// Touch devices get the move pad, fire button and function button; key devices get only
		// the menu button image.
		if (!CCanvas.isTouch)
		{
			if (GameScr.btnMenu == null)
			{
				GameScr.btnMenu = CCanvas.loadImage("/gui2/btnMenu.png");
			}
		}
		else
		{
			if (GameScr.arrowKey == null)
			{
				GameScr.arrowKey = CCanvas.loadImage("/gui2/move.png");
			}
			if (GameScr.ban == null)
			{
				GameScr.ban = CCanvas.loadImage("/gui2/shot.png");
			}
			if (GameScr.function == null)
			{
				GameScr.function = CCanvas.loadImage("/gui2/function.png");
			}
		}
		if (GameScr.crosshair == null)
		{
			GameScr.crosshair = CCanvas.loadImage("/gui2/zoom1.png");
		}
		if (GameScr.zoom2 == null)
		{
			GameScr.zoom2 = CCanvas.loadImage("/gui2/zoom2.png");
		}
		if (GameScr.zoom3 == null)
		{
			GameScr.zoom3 = CCanvas.loadImage("/gui2/zoom3.png");
		}
		if (GameScr.imgIcon == null)
		{
			GameScr.imgIcon = CCanvas.loadImage("/gui/icon.png");
		}
		if (GameScr.s_imgAngle == null)
		{
			GameScr.s_imgAngle = CCanvas.loadImage("/gui/angle.png");
		}
		if (GameScr.frBarHP0 == null)
		{
			GameScr.frBarHP0 = CCanvas.loadImage("/gui2/lineHP0.png");
		}
		if (GameScr.frBarHP1 == null)
		{
			GameScr.frBarHP1 = CCanvas.loadImage("/gui2/lineHP1.png");
		}
		if (GameScr.frBarHP2 == null)
		{
			GameScr.frBarHP2 = CCanvas.loadImage("/gui2/lineHP2.png");
		}
		if (GameScr.list1 == null)
		{
			GameScr.list1 = CCanvas.loadImage("/gui2/list1.png");
		}
		if (GameScr.imgBar == null)
		{
			GameScr.imgBar = CCanvas.loadImage("/gui2/bar.png");
		}
		if (GameScr.angle0 == null)
		{
			GameScr.angle0 = CCanvas.loadImage("/gui2/angle0.png");
		}
		if (GameScr.angle1 == null)
		{
			GameScr.angle1 = CCanvas.loadImage("/gui2/angle1.png");
		}
		if (GameScr.skill == null)
		{
			GameScr.skill = CCanvas.loadImage("/gui2/skill.png");
		}
		if (GameScr.skill2 == null)
		{
			GameScr.skill2 = CCanvas.loadImage("/gui2/skill2.png");
		}
		if (GameScr.skip == null)
		{
			GameScr.skip = CCanvas.loadImage("/gui2/skip.png");
		}
		if (GameScr.daythung == null)
		{
			GameScr.daythung = CCanvas.loadImage("/gui2/daythung.png");
		}
		if (GameScr.imgHandThang == null)
		{
			GameScr.imgHandThang = CCanvas.loadImage("/iconmenu.png");
		}
		if (GameScr.imgExp == null)
		{
			GameScr.imgExp = CCanvas.loadImage("/exp.png");
		}
		if (GameScr.wind0 == null)
		{
			GameScr.wind0 = CCanvas.loadImage("/gui2/wind0.png");
		}
		if (GameScr.wind2 == null)
		{
			GameScr.wind2 = CCanvas.loadImage("/gui2/wind2.png");
		}
		if (GameScr.kimGio == null)
		{
			GameScr.kimGio = CCanvas.loadImage("/gui2/wind3.png");
		}
		if (GameScr.imgWin == null)
		{
			GameScr.imgWin = CCanvas.loadImage("/gui2/w.png");
		}
		if (GameScr.imgLose == null)
		{
			GameScr.imgLose = CCanvas.loadImage("/gui2/l.png");
		}
		if (GameScr.imgDraw == null)
		{
			GameScr.imgDraw = CCanvas.loadImage("/gui2/d.png");
		}
		if (GameScr.imgTurn == null)
		{
			GameScr.imgTurn = CCanvas.loadImage("/gui2/turn.png");
		}
		if (GameScr.imgNuoc == null)
		{
			GameScr.imgNuoc = CCanvas.loadImage("/gui2/nuoc.png");
		}
		if (GameScr.imgMatNuoc == null)
		{
			GameScr.imgMatNuoc = CCanvas.loadImage("/gui2/matnuoc.png");
		}
		if (GameScr.imgFrMatNuoc == null)
		{
			// Cuts the water-surface image into 24x24 frames, so it must come after imgMatNuoc is
			// loaded. unload nulls both, so the next call rebuilds them together.
			GameScr.imgFrMatNuoc = new FrameImage(GameScr.imgMatNuoc, 24, 24);
		}
		// The flare and damage images are loaded only with full graphics; paint and drawSCORE draw
		// them only on their non-low-graphics paths.
		if (!BackgroundNew.lowGraphic)
		{
			if (GameScr.imgWinFlare == null)
			{
				GameScr.imgWinFlare = CCanvas.loadImage("/gui2/fl.png");
			}
			if (GameScr.imgDamage == null)
			{
				GameScr.imgDamage = CCanvas.loadImage("/gui2/damage.png");
			}
		}
		// The four pointer frames are loaded once: unload does not clear imgPointer, so they
		// persist across matches. The loop builds the names Small1135.png through Small1138.png.
		if (GameScr.imgPointer == null)
		{
			GameScr.imgPointer = new Image[4];
			for (int i = 0; i < 4; i++)
			{
				GameScr.imgPointer[i] = CCanvas.loadImage("/gui2/Small" + (1135 + i) + ".png");
			}
		}
	}

	/// <summary>
	/// Releases per-match state. The HUD images set to null here are reloaded by the next
	/// initImage. The touch pad images, list1, imgHandThang, imgPointer and everything from
	/// loadImage stay loaded.
	/// </summary>
	public void unload()
	{
		this.airplanes.removeAllElements();
		GameScr.imgNuoc = null;
		GameScr.imgMatNuoc = null;
		GameScr.imgFrMatNuoc = null;
		GameScr.crosshair = null;
		GameScr.zoom2 = null;
		GameScr.zoom3 = null;
		GameScr.imgIcon = null;
		GameScr.s_imgAngle = null;
		GameScr.frBarHP0 = null;
		GameScr.frBarHP1 = null;
		GameScr.frBarHP2 = null;
		GameScr.imgBar = null;
		GameScr.angle0 = null;
		GameScr.angle1 = null;
		GameScr.skill = null;
		GameScr.skill2 = null;
		GameScr.skip = null;
		GameScr.btnMenu = null;
		GameScr.daythung = null;
		GameScr.imgWin = null;
		GameScr.imgLose = null;
		GameScr.imgDraw = null;
		GameScr.imgExp = null;
		GameScr.wind0 = null;
		GameScr.wind2 = null;
		GameScr.kimGio = null;
		GameScr.imgWinFlare = null;
		GameScr.imgDamage = null;
		GameScr.imgTurn = null;
		GameScr.aniBack = null;
		GameScr.aniFront = null;
		// Empties the live bullet lists before the bullet, smoke and explosion statics are
		// unloaded, then requests collection.
		if (GameScr.bm != null)
		{
			GameScr.bm.bullets.removeAllElements();
		}
		if (BulletForGun.vBulls != null)
		{
			BulletForGun.vBulls.removeAllElements();
		}
		Bullet.unload();
		Smoke.unload();
		Explosion.unload();
		mSystem.gcc();
	}

	/// <summary>
	/// Loads the bar-piece images used by DrawPowerBar and DrawSecondPowerBar. Unlike initImage, it
	/// reloads them on every call.
	/// </summary>
	public static void loadImage()
	{
		GameScr.imgChat = CCanvas.loadImage("/gui/chat.png");
		GameScr.logoGame = CCanvas.loadImage("/gui/logoGame.png");
		GameScr.box0 = CCanvas.loadImage("/gui2/box0.png");
		GameScr.box1 = CCanvas.loadImage("/gui2/box1.png");
		GameScr.focus = CCanvas.loadImage("/gui2/focus.png");
		GameScr.frBarPow0 = CCanvas.loadImage("/gui2/lineColor20.png");
		GameScr.frBarPow1 = CCanvas.loadImage("/gui2/lineColor21.png");
		GameScr.frBarPow2 = CCanvas.loadImage("/gui2/lineColor22.png");
		GameScr.frBarPow20 = CCanvas.loadImage("/gui2/lineColor00.png");
		GameScr.frBarPow21 = CCanvas.loadImage("/gui2/lineColor01.png");
		GameScr.frBarPow22 = CCanvas.loadImage("/gui2/lineColor02.png");
		GameScr.frAngryBar0 = CCanvas.loadImage("/gui2/lineColor10.png");
		GameScr.frAngryBar1 = CCanvas.loadImage("/gui2/lineColor11.png");
		GameScr.frAngryBar2 = CCanvas.loadImage("/gui2/lineColor12.png");
		GameScr.frBack0 = CCanvas.loadImage("/gui2/lineBack0.png");
		GameScr.frBack1 = CCanvas.loadImage("/gui2/lineBack1.png");
		GameScr.frBack2 = CCanvas.loadImage("/gui2/lineBack2.png");
	}

	/// <summary>
	/// Drops references to the player, camera, bullet, explosion and timer managers and leaves mm
	/// in place. update and paint touch these managers, so they must not run again until initGame
	/// recreates them.
	/// </summary>
	public void notClearMap()
	{
		if (GameScr.pm != null)
		{
			GameScr.pm = null;
		}
		if (GameScr.cam != null)
		{
			GameScr.cam = null;
		}
		if (GameScr.bm != null)
		{
			GameScr.bm = null;
		}
		if (GameScr.exs != null)
		{
			GameScr.exs = null;
		}
		if (GameScr.time != null)
		{
			GameScr.time = null;
		}
	}

	/// <summary>
	/// Clears player slots from index 8 upward and lets any BigBoss in those slots release its
	/// resources first. Slots 0 to 7 are left untouched.
	/// </summary>
	public void clearObject()
	{
		for (int i = 8; i < PM.p.Length; i++)
		{
			if (PM.p[i] != null && PM.p[i].GetType() == typeof(Assets.src.player.BigBoss))
			{
				((Assets.src.player.BigBoss)PM.p[i]).unload();
			}
			PM.p[i] = null;
		}
	}

	/// <summary>
	/// Resets per-match flags and creates fresh managers. Each manager is constructed before it is
	/// configured: pm.init runs before initPlayer, and the timer exists before initTimeInterval. Of
	/// the map and team arguments only bgID is kept.
	/// </summary>
	public void initGame(sbyte MapID, sbyte timeInterval, short[] playerX, short[] playerY, short[] maxHP, short[] currHP, short[] maxMove, int team, int bgID)
	{
		GameScr.isPlayItem = false;
		this.tE = 0;
		GameScr.whiteEffect = false;
		GameScr.electricEffect = false;
		GameScr.electricEffect2 = false;
		GameScr.freezeEffect = false;
		GameScr.suicideEffect = false;
		GameScr.poisonEffect = false;
		// A yToSea of -1000 means "no rising sea"; updateSea and paintSea do nothing until it
		// changes. ySea starts at the map height, so water that is switched on later rises from
		// the bottom.
		GameScr.yToSea = -1000;
		GameScr.ySea = (short)MM.mapHeight;
		this.startTime = 0;
		this.airplanes.removeAllElements();
		GameScr.initImage();
		// Three x positions spaced 30 px around the screen centre.
		this.xGiftPos = new int[]
		{
			CCanvas.hw - 30,
			CCanvas.hw,
			CCanvas.hw + 30
		};
		this.isSplash = true;
		this.bgID = bgID;
		this.resetMenuItem();
		// Focus-marker positions indexed by curFocus. paint draws 8, 9 and 11 to 16 through their
		// own branches, so only indices 0 to 7 and 10 are read from here, and entries 12 to 15 are
		// empty. Entry 4 sits by the fire button, 5 and 6 on the move pad, 8 on skip and 9 on the
		// power button.
		GameScr.focusCoor = new int[][]
		{
			new int[]
			{
				CScreen.w - 58,
				12
			},
			new int[]
			{
				CScreen.w - 14,
				10
			},
			new int[]
			{
				CScreen.w - 16,
				12
			},
			new int[]
			{
				13,
				9
			},
			new int[]
			{
				CScreen.w - GameScr.padShotRight - 26,
				CScreen.h - GameScr.padLift - 22
			},
			new int[]
			{
				GameScr.padMoveX + 22,
				CScreen.h - GameScr.padLift - 22
			},
			new int[]
			{
				GameScr.padMoveX + 68,
				CScreen.h - GameScr.padLift - 22
			},
			new int[]
			{
				CScreen.w - 58,
				12
			},
			new int[]
			{
				GameScr.skipX() + 10,
				GameScr.skipY() + 10
			},
			new int[]
			{
				GameScr.powX() + 10,
				GameScr.powY() + 10
			},
			new int[]
			{
				CScreen.w - 17,
				12
			},
			new int[]
			{
				29,
				130
			},
			new int[0],
			new int[0],
			new int[0],
			new int[0]
		};
		CRes.outz("init game 1");
		GameScr.isDarkEffect = false;
		GameScr.s_iPlane_x = -1;
		GameScr.s_iPlane_y = -1;
		GameScr.s_iBombTargetX = -1;
		this.isMoneyFly = false;
		// An empty res means the match is still running; setWin fills it with the win, lose or
		// draw text, and much of input and paint branches on it.
		GameScr.res = string.Empty;
		GameScr.pm = new PM();
		GameScr.pm.init();
		CPlayer.isStopFire = false;
		GameScr.bm = new BM();
		GameScr.exs = new MyVector("exs");
		GameScr.sm = new SmokeManager();
		GameScr.timeBombs = new MyVector("timeBombs");
		GameScr.time = new CTime();
		GameScr.cam = new Camera();
		GameScr.time.initTimeInterval(timeInterval);
		GameScr.pm.initPlayer(playerX, playerY, maxHP, currHP, maxMove);
		CRes.outz("set cam xong");
		GameScr.cantSee = false;
		CRes.outz("init game 2");
		Bullet.webId = 200;
	}

	/// <summary>
	/// Handles input in a fixed order, and each matched gesture returns early. The order is:
	/// in-match item slots, the chat key, touch aiming, the skip and special buttons, the list and
	/// chat regions, free-camera mode, end-of-match confirm, bag selection, menu keys, player
	/// input, and finally drag panning.
	/// </summary>
	public override void input()
	{
		this.inputPlayItem();
		// Key 10 opens the chat dialog when no dialog is up, and is consumed either way.
		if (CCanvas.keyPressed[10])
		{
			if (CCanvas.currentDialog == null)
			{
				CCanvas.inputDlg = new InputDlg();
				CCanvas.inputDlg.setInfo("Chat", new Command(L.ok(), this, 1, null), new Command(L.close(), this, 2, null), TField.INPUT_TYPE_ANY);
				CCanvas.inputDlg.show();
				if (CCanvas.isTouch && mGraphics.zoomLevel > 1)
				{
					CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
				}
				GameScr.curFocus = 1;
			}
			CCanvas.keyPressed[10] = false;
			return;
		}
		// Once a result is showing, the only touch handled is the end-game button, which is live
		// only after training has succeeded.
		if (CCanvas.isTouch)
		{
			if (!GameScr.res.Equals(string.Empty) && GameScr.res != null)
			{
				if (MyMidlet.trainingSuccess && this.cmdEndGame != null && this.cmdEndGame.isPointerPressInside())
				{
					this.cmdEndGame.performAction();
				}
				return;
			}
			// A native text box that has just closed counts as a confirmed chat, so the text is
			// sent here.
			if (CCanvas.inputDlg.tfInput.justReturnFromTextBox)
			{
				CCanvas.inputDlg.tfInput.justReturnFromTextBox = false;
				this.doChat();
			}
			// While the finger is up, the drag aim point rests 30 px in front of the player, on
			// the side given by look.
			if (!CCanvas.isPointerDown && CPlayer.hasDrag)
			{
				CPlayer.xDrag = PM.getMyPlayer().x + ((PM.getMyPlayer().look != 0) ? 30 : -30);
				CPlayer.yDrag = PM.getMyPlayer().y;
			}
			// Lifting the finger in drag mode fires, then resets the aim point and clears the drag
			// focus.
			if (CCanvas.isPointerJustRelease)
			{
				PM.getCurPlayer().isHoldAngle = false;
				if (CPlayer.hasDrag)
				{
					PM.getCurPlayer().isHoldFire = false;
					PM.getCurPlayer().fire();
					CPlayer.xDrag = PM.getMyPlayer().x + ((PM.getMyPlayer().look != 0) ? 30 : -30);
					CPlayer.yDrag = PM.getMyPlayer().y;
					CPlayer.isDrag = false;
					GameScr.curFocus = -1;
				}
			}
			// Camera mode 0 is free camera; aiming is handled only outside it, and only on the
			// local player's turn.
			if (CCanvas.isPointerDown && Camera.mode != 0 && GameScr.pm.isYourTurn() && PM.getCurPlayer() != null)
			{
				if (CPlayer.hasDrag)
				{
					if (CPlayer.isDrag)
					{
						CPlayer.xDrag = Camera.wx(CCanvas.px);
						CPlayer.yDrag = Camera.wy(CCanvas.py);
						PM.getCurPlayer().holdFire2();
					}
					else
					{
						CPlayer.xDrag = PM.getMyPlayer().x + ((PM.getMyPlayer().look != 0) ? 30 : -30);
						CPlayer.yDrag = PM.getMyPlayer().y;
						CPlayer.isDrag = false;
						PM.getMyPlayer().isHoldAngle = false;
						PM.getMyPlayer().state = 2;
					}
					// The grab zone is a 25x25 square near the player: 18 px ahead when facing
					// right, or 42 px to the left when facing left, so it spans the same distance
					// in front. Touching it starts a drag and shows focus 16.
					if (CCanvas.isPointer(Camera.sx(PM.getMyPlayer().x + ((PM.getMyPlayer().look != 0) ? 18 : -42)), Camera.sy(PM.getMyPlayer().y - 15), 25, 25))
					{
						CPlayer.isDrag = true;
						PM.getMyPlayer().isHoldAngle = true;
						this.isHold = true;
						GameScr.curFocus = 16;
					}
				}
				else
				{
					// Without drag mode, two 15x15 handles sit at the player's two angle-arrow
					// tips. The first sets isHold (focus 14) and the second clears it (focus 15).
					// If both are touched, the second wins.
					if (CCanvas.isPointer(Camera.sx(PM.getCurPlayer().x + PM.getCurPlayer().dx2 - 7), Camera.sy(PM.getCurPlayer().y - PM.getCurPlayer().dy2 - 18), 15, 15))
					{
						GameScr.curFocus = 14;
						PM.getCurPlayer().isHoldAngle = true;
						this.isHold = true;
					}
					if (CCanvas.isPointer(Camera.sx(PM.getCurPlayer().x + PM.getCurPlayer().dx - 7), Camera.sy(PM.getCurPlayer().y - PM.getCurPlayer().dy - 18), 15, 15))
					{
						GameScr.curFocus = 15;
						PM.getCurPlayer().isHoldAngle = true;
						this.isHold = false;
					}
				}
				// While an angle handle is held, the angle follows the pointer and the rest of
				// input is skipped for this frame.
				if (PM.getCurPlayer().isHoldAngle)
				{
					if (this.isHold)
					{
						GameScr.curFocus = 14;
					}
					else
					{
						GameScr.curFocus = 15;
					}
					PM.getCurPlayer().moveAngle();
					return;
				}
			}
		}
		// On a click during the player's turn, the skip and special buttons are hit-tested as
		// 21x21 squares. Both branches use the same coordinates.
		if (CCanvas.isPointerClick && GameScr.pm.isYourTurn())
		{
			PM.getMyPlayer().inputAngle();
			int x;
			int curY;
			if (CPlayer.hasDrag)
			{
				x = GameScr.skipX();
				curY = GameScr.skipY();
			}
			else
			{
				x = GameScr.skipX();
				curY = GameScr.skipY();
			}
			if (CCanvas.isPointer(x, curY, 21, 21))
			{
				CCanvas.isPointerClick = false;
				// Skipping requires that this is not training, no bullet is in flight, the player
				// is active and neither power charge has started. doShowPauseMenu uses the same
				// test.
				if (GameScr.pm.isYourTurn() && !GameScr.trainingMode && !BM.active && PM.getMyPlayer().active && PM.getCurPlayer().force == 0f && PM.getCurPlayer().force_2 == 0f)
				{
					new Command(L.SKIP(), this, 1004, null).performAction();
					GameScr.curFocus = 8;
					CCanvas.isPointerClick = false;
					CCanvas.isPointerDown = false;
					return;
				}
			}
			if (GameScr.pm.isYourTurn() && !GameScr.trainingMode)
			{
				int x2;
				int curY2;
				if (CPlayer.hasDrag)
				{
					x2 = GameScr.powX();
					curY2 = GameScr.powY();
				}
				else
				{
					x2 = GameScr.powX();
					curY2 = GameScr.powY();
				}
				if (CCanvas.isPointer(x2, curY2, 21, 21))
				{
					CCanvas.isPointerClick = false;
					CRes.outz("trong khu vuc nay isUseItme=" + PM.getCurPlayer().isUsedItem.ToString());
					// The special move needs a full anger state, no item used this turn and both
					// power charges at zero.
					if (PM.getCurPlayer().isAngry && !PM.getCurPlayer().isUsedItem && PM.getCurPlayer().force == 0f && PM.getCurPlayer().force_2 == 0f)
					{
						new Command(L.SPECIAL(), this, 1002, null).performAction();
						GameScr.curFocus = 9;
						CCanvas.isPointerClick = false;
						CCanvas.isPointerDown = false;
						return;
					}
				}
			}
		}
		// On release, the top-left 26x66 strip opens the bag panel and the top-right 35x20 corner
		// opens chat.
		if (CCanvas.isPointerJustRelease)
		{
			if (CCanvas.isPointer(0, 0, 26, 66) && !CCanvas.panel.isShow)
			{
				this.doShowItemList();
				GameScr.curFocus = 3;
				CCanvas.isPointerClick = false;
				CCanvas.isPointerDown = false;
				return;
			}
			if (CCanvas.isPointer(CScreen.w - 35, 0, 35, 20))
			{
				if (CCanvas.currentDialog == null)
				{
					CCanvas.inputDlg = new InputDlg();
					CCanvas.inputDlg.setInfo("Chat", new Command(L.ok(), this, 1, null), new Command(L.close(), this, 2, null), TField.INPUT_TYPE_ANY);
					CCanvas.inputDlg.show();
					CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
					if (Main.isWindowsPhone)
					{
						CCanvas.inputDlg.tfInput.setFocusWithKb(true);
						CCanvas.inputDlg.tfInput.cmdDoneAction = new Command(L.ok(), this, 1, null);
					}
					GameScr.curFocus = 1;
				}
				CCanvas.isPointerJustRelease = false;
				return;
			}
		}
		// In free camera, held arrow keys set a 20 px scroll. The NX branch uses one-shot
		// direction flags with a 40 px step and clears each flag after use. Keys 5, 12 and 13
		// return the camera to the first live bullet or to the current player.
		if (Camera.mode == 0)
		{
			if (!CScreen.isNX)
			{
				if (CCanvas.keyHold[2])
				{
					Camera.dy2 = -20;
				}
				if (CCanvas.keyHold[8])
				{
					Camera.dy2 = 20;
				}
				if (CCanvas.keyHold[4])
				{
					Camera.dx2 = -20;
				}
				if (CCanvas.keyHold[6])
				{
					Camera.dx2 = 20;
				}
			}
			else
			{
				if (CScreen.keyUp)
				{
					Camera.dy2 = -40;
					CScreen.keyUp = false;
				}
				if (CScreen.keyDown)
				{
					Camera.dy2 = 40;
					CScreen.keyDown = false;
				}
				if (CScreen.keyLeft)
				{
					Camera.dx2 = -40;
					CScreen.keyLeft = false;
				}
				if (CScreen.keyRight)
				{
					Camera.dx2 = 40;
					CScreen.keyRight = false;
				}
			}
			if (CCanvas.keyPressed[5] || CCanvas.keyPressed[12] || CCanvas.keyPressed[13])
			{
				if (BM.active && GameScr.bm.bullets.size() > 0)
				{
					GameScr.cam.setBulletMode((Bullet)GameScr.bm.bullets.elementAt(0));
				}
				else
				{
					GameScr.cam.setPlayerMode(PM.curP);
				}
				CScreen.clearKey();
			}
			// Key 13 or a tap on the right soft command runs right. In free camera, perform 1016
			// sets that command to cmdClose.
			if (CCanvas.keyPressed[13] || CScreen.getCmdPointerLast(CCanvas.curScr.right))
			{
				CCanvas.keyPressed[13] = false;
				CScreen.keyTouch = -1;
				CCanvas.isPointerJustRelease = false;
				if (this.right != null)
				{
					this.right.performAction();
				}
			}
			return;
		}
		// After training and with a result shown, a confirm key leaves the match through doExit.
		if (MyMidlet.trainingSuccess && !GameScr.res.Equals(string.Empty) && (CCanvas.keyPressed[5] || CCanvas.keyPressed[12] || CCanvas.keyPressed[13]))
		{
			this.doExit();
			CScreen.clearKey();
			return;
		}
		// The bag is a two-column grid, so up and down step by 2 and left and right by 1 with
		// wrap-around. With 8 items, going down from index 6 gives 8, which is clamped to 7. Key
		// devices may step up to -1, which paint marks as the list header; touch stops at 0.
		if (this.isSelectItem)
		{
			int itemCount = CPlayer.arrItemBalo.Length;
			if (CCanvas.keyPressed[2] || CScreen.keyUp)
			{
				GameScr.curItemSelec -= 2;
				if (CCanvas.isTouch)
				{
					if (GameScr.curItemSelec < 0)
					{
						GameScr.curItemSelec = 0;
					}
				}
				else if (GameScr.curItemSelec < -1)
				{
					GameScr.curItemSelec = -1;
				}
				CScreen.clearKey();
			}
			if (CCanvas.keyPressed[8] || CScreen.keyDown)
			{
				if (GameScr.curItemSelec == -1)
				{
					GameScr.curItemSelec = 0;
				}
				else
				{
					GameScr.curItemSelec += 2;
					if (GameScr.curItemSelec > itemCount - 1)
					{
						GameScr.curItemSelec = itemCount - 1;
					}
				}
				CScreen.clearKey();
			}
			if (CCanvas.keyPressed[4] || CScreen.keyLeft)
			{
				GameScr.curItemSelec--;
				if (GameScr.curItemSelec < 0)
				{
					GameScr.curItemSelec = itemCount - 1;
				}
				CScreen.clearKey();
			}
			if (CCanvas.keyPressed[6] || CScreen.keyRight)
			{
				GameScr.curItemSelec++;
				if (GameScr.curItemSelec > itemCount - 1)
				{
					GameScr.curItemSelec = 0;
				}
				CScreen.clearKey();
			}
			if (CCanvas.keyPressed[13])
			{
				this.isSelectItem = false;
				GameScr.curItemSelec = 0;
				CScreen.clearKey();
			}
			return;
		}
		if (CCanvas.keyPressed[12])
		{
			this.doShowItemList();
			CScreen.clearKey();
			return;
		}
		if (CCanvas.keyPressed[13])
		{
			this.doShowPauseMenu();
			CScreen.clearKey();
		}
		// Player input runs first. Drag panning is skipped without touch, while the fire button or
		// move pad has focus (4, 5, 6), or while the local player holds the angle or fire.
		GameScr.pm.input();
		if (GameScr.curFocus == 5 || GameScr.curFocus == 6 || GameScr.curFocus == 4 || !CCanvas.isTouch || PM.getMyPlayer().isHoldAngle || PM.getMyPlayer().isHoldFire)
		{
			return;
		}
		if (CCanvas.isPointerJustDown)
		{
			CCanvas.isPointerJustDown = false;
			this.ptDownTime = 0;
			this.ptFirstDownX = (this.ptLastDownX = CCanvas.px);
			this.ptFirstDownY = (this.ptLastDownY = CCanvas.py);
		}
		// Panning moves the camera against the finger, scaled by zoom: a 30 px drag right at a
		// zoom factor of 1.5 subtracts 20 from dx2. The camera switches to mode 9 for the
		// duration.
		if (CCanvas.isPointerDown && PM.getMyPlayer() != null && !PM.getMyPlayer().isHoldFire)
		{
			int dragDx = CCanvas.px - this.ptLastDownX;
			int dragDy = CCanvas.py - this.ptLastDownY;
			this.iFreeMode = 0;
			Camera.mode = 9;
			this.ptLastDownX = CCanvas.px;
			this.ptLastDownY = CCanvas.py;
			this.ptDownTime++;
			Camera.dx2 -= (int)((float)dragDx / WideView.zs());
			Camera.dy2 -= (int)((float)dragDy / WideView.zs());
		}
		// After 25 frames in mode 9 with the finger up, the camera snaps back to following the
		// current player.
		if (Camera.mode == 9 && !CCanvas.isPointerDown)
		{
			this.iFreeMode++;
			if (this.iFreeMode > 25)
			{
				this.iFreeMode = 0;
				GameScr.cam.setPlayerMode(PM.curP);
			}
		}
		// A tap in fly mode sets a flight target while move points remain and the player is not
		// frozen. The target is clamped to x from 10 to mapWidth-10 and y from 0 to mapHeight-50.
		if (PM.getMyPlayer().isFlyAvenger() && CCanvas.isPointerJustRelease && CCanvas.isPointerClick)
		{
			if (GameScr.pm.isYourTurn() && PM.getMyPlayer().movePoint < PM.getMyPlayer().MAX_MOVE_POINT && !PM.getMyPlayer().isFreeze)
			{
				PM.getMyPlayer().xToNow = Camera.wx(CCanvas.px);
				PM.getMyPlayer().yToNow = Camera.wy(CCanvas.py);
				PM.getMyPlayer().isPointAvenger = true;
				PM.getMyPlayer().state = 1;
				PM.getMyPlayer().isMoveAvenger = true;
				if (PM.getMyPlayer().xToNow < 10)
				{
					PM.getMyPlayer().xToNow = 10;
				}
				if (PM.getMyPlayer().xToNow > MM.mapWidth - 10)
				{
					PM.getMyPlayer().xToNow = MM.mapWidth - 10;
				}
				if (PM.getMyPlayer().yToNow < 0)
				{
					PM.getMyPlayer().yToNow = 0;
				}
				if (PM.getMyPlayer().yToNow > MM.mapHeight - 50)
				{
					PM.getMyPlayer().yToNow = MM.mapHeight - 50;
				}
			}
			CCanvas.isPointerJustRelease = false;
		}
	}

	/// <summary>
	/// Sends non-empty text to the board and restarts chatWait from the current chat delay before
	/// closing the dialog.
	/// </summary>
	public void doChat()
	{
		string text = CCanvas.inputDlg.tfInput.getText();
		if (!text.Equals(string.Empty))
		{
			GameService.gI().chatToBoard(text);
		}
		this.chatWait = GameScr.chatDelay;
		if (text.Equals("dis"))
		{
			Session_ME.gI().close();
		}
		CCanvas.endDlg();
	}

	private void useItemInBalo(int index)
	{
		GameService.gI().useItem((sbyte)index);
	}

	/// <summary>
	/// Tiles the 33 px bar strip across the bottom in world coordinates. Using w/33+1 tiles covers
	/// the last partial tile: at w=320 that is 10 tiles, or 330 px.
	/// </summary>
	public void paintTabSoft(mGraphics g)
	{
		for (int i = 0; i < CScreen.w / 33 + 1; i++)
		{
			g.drawImage(GameScr.imgBar, Camera.x + i * 33, CScreen.h - 17 + Camera.y, 0, false);
		}
	}

	public void flyText(string text, int xFly, int yFly)
	{
		this.isFly = true;
		this.text = text;
		this.xFly = xFly;
		this.yFly = yFly;
	}

	/// <summary>
	/// On the player's turn, shows a menu with the camera toggle plus Special and Skip when their
	/// conditions hold. Otherwise it toggles the camera directly through 1016.
	/// </summary>
	private void doShowPauseMenu()
	{
		if (GameScr.pm.isYourTurn())
		{
			MyVector pauseMenu = new MyVector("vMenu");
			pauseMenu.addElement(new Command("Camera", this, 1016, null));
			if (PM.getCurPlayer().isAngry && !PM.getCurPlayer().isUsedItem && PM.getCurPlayer().force == 0f && PM.getCurPlayer().force_2 == 0f)
			{
				pauseMenu.addElement(new Command(L.SPECIAL(), this, 1002, null));
			}
			if (GameScr.pm.isYourTurn() && !GameScr.trainingMode && !BM.active && PM.getMyPlayer().active && PM.getCurPlayer().force == 0f && PM.getCurPlayer().force_2 == 0f)
			{
				pauseMenu.addElement(new Command(L.SKIP(), this, 1004, null));
			}
			CCanvas.menu.startAt(pauseMenu, 3);
			return;
		}
		this.perform(1016, null);
	}

	/// <summary>
	/// Registers the bomb so update and paint drive it, then pauses through waitting.
	/// </summary>
	public void addTimeBomb(TimeBomb bomb)
	{
		GameScr.timeBombs.addElement(bomb);
		GameScr.waitting();
	}

	/// <summary>
	/// Marks the first bomb with a matching id as exploding and digs a hole at its spot; the bomb
	/// stays in the list. waitting runs only when no bomb matched.
	/// </summary>
	public void explodeTimeBomb(int id)
	{
		for (int i = 0; i < GameScr.timeBombs.size(); i++)
		{
			TimeBomb timeBomb = (TimeBomb)GameScr.timeBombs.elementAt(i);
			if (timeBomb.id == id)
			{
				timeBomb.isExplore = true;
				GameScr.mm.makeHole(timeBomb.x, timeBomb.y, 57);
				return;
			}
		}
		GameScr.waitting();
	}

	/// <summary>
	/// Adds 2 s to the turn clock, sets a 20-tick wait and locks notifications. On the game screen
	/// it then blocks in mWait until an mNotify call elsewhere, such as the one at the end of
	/// explodeAll's flash, wakes it.
	/// </summary>
	public static void waitting()
	{
		GameScr.time.seconds += 2;
		CCanvas.tToWait = 20;
		CCanvas.tNotify = 0;
		CCanvas.lockNotify = true;
		if (CCanvas.curScr == CCanvas.gameScr)
		{
			mSystem.mWait();
		}
	}

	/// <summary>
	/// Same as waitting, except the canvas wait is 1000 ticks.
	/// </summary>
	public static void waitting1000()
	{
		GameScr.time.seconds += 2;
		CCanvas.tToWait = 1000;
		CCanvas.tNotify = 0;
		CCanvas.lockNotify = true;
		if (CCanvas.curScr == CCanvas.gameScr)
		{
			mSystem.mWait();
		}
	}

	/// <summary>
	/// Leaves mid-match only after training has succeeded. It shows the waiting screen, leaves the
	/// board and frees the match before showing the menu.
	/// </summary>
	public void exitGiuaChung()
	{
		if (MyMidlet.trainingSuccess)
		{
			MenuScr.isTraining = false;
			Assets.src.screen.WaitingScr.gI().show();
			GameService.gI().leaveBoard();
			this.unload();
			this.clearObject();
			MenuScr.gI().show();
		}
	}

	/// <summary>
	/// Frees the match before switching screens. Training goes back to the menu; otherwise the
	/// preparation screen's map is rebuilt, and any failure there is only logged so the screen is
	/// still shown. mNotify then wakes a thread blocked in waitting.
	/// </summary>
	public void doExit()
	{
		if (MyMidlet.trainingSuccess)
		{
			this.unload();
			this.clearObject();
			if (GameScr.trainingMode)
			{
				Assets.src.screen.WaitingScr.gI().show();
				GameService.gI().leaveBoard();
				GameScr.trainingMode = false;
				MenuScr.isTraining = false;
				MenuScr.gI().activeCroll(0, 0);
				MenuScr.gI().show();
			}
			else
			{
				try
				{
					CCanvas.prepareScr.createMap();
				}
				catch (Exception)
				{
					CRes.outz("doExit: createMap loi");
				}
				CCanvas.prepareScr.show();
			}
			mSystem.mNotify();
		}
		// Resets every remaining player's death state and appearance whether or not training
		// succeeded.
		for (int i = 0; i < PM.p.Length; i++)
		{
			if (PM.p[i] != null)
			{
				PM.p[i].stateDie = 0;
				PM.p[i].setLokiToDefault();
			}
		}
	}

	/// <summary>
	/// Same teardown as a normal exit but always returns to the menu. It does nothing before
	/// training succeeds.
	/// </summary>
	public void doExitWhenKicked()
	{
		if (!MyMidlet.trainingSuccess)
		{
			return;
		}
		for (int i = 0; i < PM.p.Length; i++)
		{
			if (PM.p[i] != null)
			{
				PM.p[i].setLokiToDefault();
			}
		}
		this.unload();
		this.clearObject();
		MenuScr.gI().activeCroll(0, 0);
		MenuScr.gI().show();
		mSystem.mNotify();
	}

	private void doShowItemList()
	{
		CCanvas.panel.setTypeBalo();
		CCanvas.panel.show();
	}

	/// <summary>
	/// Slides the bag list 10 px per frame toward hList when open and toward 0 when closed,
	/// snapping on the last step. With hList 130 it goes 0, 10, ..., 120, 130.
	/// </summary>
	private void updateItemList()
	{
		if (this.isSelectItem)
		{
			if (this.tList + 10 < this.hList)
			{
				this.tList += 10;
				return;
			}
			this.tList = this.hList;
			return;
		}
		else
		{
			if (this.tList - 10 > 0)
			{
				this.tList -= 10;
				return;
			}
			this.tList = 0;
			return;
		}
	}

	/// <summary>
	/// The turn banner slides in from -82 at 10 px per frame (-82, -72, ..., -2, then 8 clamped to
	/// 0). It holds for 50 frames, then slides back until xUTurn is below -82.
	/// </summary>
	public void updateYourTurn()
	{
		if (this.isOpenUTurn)
		{
			this.xUTurn += this.speedUTurn;
			if (this.xUTurn >= 0)
			{
				this.xUTurn = 0;
				this.tUTurn++;
				if (this.tUTurn > 50)
				{
					this.isOpenUTurn = false;
					this.tUTurn = 0;
					return;
				}
			}
		}
		else if (this.xUTurn >= -82)
		{
			this.xUTurn -= this.speedUTurn;
		}
	}

	/// <summary>
	/// Two fixed flags plus a third that alternates between two frames every 4 ticks, with the turn
	/// text centred 32 px into the banner.
	/// </summary>
	public void paintYourTurn(mGraphics g)
	{
		int flagY = this.yUTurn + 8;
		g.drawImage(InfoPopup.flag[1], this.xUTurn, flagY, 0, true);
		g.drawImage(InfoPopup.flag[1], this.xUTurn + 10, flagY, 0, true);
		if (CCanvas.gameTick % 8 < 4)
		{
			g.drawImage(InfoPopup.flag[2], this.xUTurn + 50, flagY + 1, 0, true);
		}
		else
		{
			g.drawImage(InfoPopup.flag[3], this.xUTurn + 50, flagY, 0, true);
		}
		mFont.tahoma_7.drawString(g, this.strYourTurn, this.xUTurn + 32, this.yUTurn + 17, 2);
	}

	/// <summary>
	/// Runs once per frame: sea, banner, clouds and fog, then the managers. The order matters
	/// because the splash phase can return early and skip everything after the airplane loop.
	/// </summary>
	public override void update()
	{
		this.updateSea();
		this.updateYourTurn();
		BackgroundNew.updateCloud2();
		BackgroundNew.updateFog();
		// nhun cycles 0 to 5, one step every 4 ticks, and wiggles the turn marker in paint.
		if (CCanvas.gameTick % 4 == 0)
		{
			this.nhun++;
			if (this.nhun > 5)
			{
				this.nhun = 0;
			}
		}
		// The tap marker for fly mode runs 8 frames, then turns itself off.
		if (PM.getMyPlayer() != null && PM.getMyPlayer().isPointAvenger)
		{
			PM.getMyPlayer().isPointerMove = false;
			this.iFramePointer++;
			if (this.iFramePointer > 7)
			{
				this.iFramePointer = 0;
				PM.getMyPlayer().isPointAvenger = false;
			}
		}
		if (this.startTime < 200)
		{
			this.startTime++;
		}
		this.updateScore();
		if (GameScr.aniBack != null)
		{
			GameScr.aniBack.update();
		}
		if (GameScr.aniFront != null)
		{
			GameScr.aniFront.update();
		}
		if (this.airplanes != null && this.airplanes.size() > 0)
		{
			for (int i = 0; i < this.airplanes.size(); i++)
			{
				Airplane airplane = (Airplane)this.airplanes.elementAt(i);
				airplane.update();
				// During the opening drop, the player falls 5 px per frame beside the helicopter
				// until within 5 px of ySplash. It then lands exactly there and isSplash clears.
				// Each splash frame updates only player frames and the camera before returning.
				if (this.isSplash)
				{
					GameScr.pm.updateFrame();
					if (PM.getMyPlayer().y + 5 < this.ySplash)
					{
						PM.getMyPlayer().y += 5;
					}
					else
					{
						PM.getMyPlayer().state = 0;
						PM.getMyPlayer().updateFrameAngle();
						PM.getMyPlayer().y = this.ySplash;
						this.isSplash = false;
					}
					PM.getMyPlayer().nexty = PM.getMyPlayer().y;
					PM.getMyPlayer().yToNow = PM.getMyPlayer().y;
					GameScr.cam.update();
					return;
				}
				// Planes more than 100 px left of the camera are dropped.
				if (airplane.x < Camera.x - 100)
				{
					this.airplanes.removeElement(airplane);
					airplane = null;
				}
			}
		}
		EffecMn.update();
		// A touch focus marker fades after 10 frames, except focus 4, which stays until replaced.
		if (GameScr.curFocus != -1 && GameScr.curFocus != 4)
		{
			this.tFocus++;
			if (this.tFocus > 10)
			{
				this.tFocus = 0;
				GameScr.curFocus = -1;
			}
		}
		// The wind needle offset is 12 px along the wind angle; shifting right by 10 divides by
		// 1024, so a cosine of 1024 gives winddx 12.
		this.winddx = 12 * CRes.cos(GameScr.windAngle) >> 10;
		this.winddy = 12 * CRes.sin(GameScr.windAngle) >> 10;
		this.updateItemList();
		if (GameScr.trainingMode)
		{
			this.hint.update();
		}
		if (this.chatWait > 0)
		{
			this.chatWait--;
		}
		GameScr.updateChat();
		GameScr.cam.update();
		GameScr.bm.update();
		GameScr.mm.update();
		mSystem.createMap();
		// Players are updated only after the landing; during the splash update has already
		// returned.
		if (!this.isSplash)
		{
			GameScr.pm.update();
		}
		GameScr.sm.update();
		for (int j = 0; j < GameScr.timeBombs.size(); j++)
		{
			TimeBomb timeBomb = (TimeBomb)GameScr.timeBombs.elementAt(j);
			if (timeBomb != null)
			{
				timeBomb.update();
			}
		}
		SkillFx.updateAll();
		for (int k = 0; k < GameScr.exs.size(); k++)
		{
			((Explosion)GameScr.exs.elementAt(k)).update();
		}
		GameScr.time.update();
		// tickCount wraps at 10000 and drives DrawArrow's bob.
		GameScr.tickCount++;
		if (GameScr.tickCount > 10000)
		{
			GameScr.tickCount = 0;
		}
		// The reward counter floats up 1 px per frame and resets once it passes y 50.
		if (this.isMoneyFly)
		{
			this.moneyY--;
			if (this.moneyY < 50)
			{
				this.isMoneyFly = false;
				this.moneyY = CScreen.h / 2 - 15;
			}
		}
		if (this.isMoney2Fly)
		{
			this.moneyY2--;
			if (this.moneyY2 < PM.p[this.whoGetMoney2].y + 100)
			{
				this.isMoney2Fly = false;
			}
		}
	}

	/// <summary>
	/// Moves the sea line a quarter of the remaining gap each frame: from 400 toward 300 it goes
	/// 375, 357, and so on. For a positive gap under 4 the shift yields 0, so the line stays put.
	/// </summary>
	private void updateSea()
	{
		if ((int)GameScr.yToSea == -1000)
		{
			return;
		}
		if ((int)GameScr.ySea != (int)GameScr.yToSea)
		{
			GameScr.dxx = (short)((int)GameScr.ySea - (int)GameScr.yToSea);
			GameScr.ySea -= (short)(GameScr.dxx >> 2);
		}
	}

	/// <summary>
	/// Tiles the surface in 24 px frames that alternate every 2 ticks, and fills below it with 24
	/// px water tiles, culled against the camera.
	/// </summary>
	private void paintSea(mGraphics g)
	{
		if ((int)GameScr.yToSea == -1000)
		{
			return;
		}
		for (int i = 0; i < MM.mapWidth; i += 24)
		{
			if (i > Camera.x - 24 && i < Camera.x + MM.mapWidth)
			{
				GameScr.imgFrMatNuoc.drawFrame((CCanvas.gameTick % 4 <= 1) ? 1 : 0, i, (int)GameScr.ySea - 12, 0, 0, g, false);
				for (int j = (int)GameScr.ySea + 12; j < MM.mapHeight; j += 24)
				{
					if (j > Camera.y - 24 && j < Camera.y + MM.mapHeight)
					{
						g.drawImage(GameScr.imgNuoc, i, j, 0, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Advances the scripted tutorial. Each step sets trainingStep to -1 while its dialog is up,
	/// and the dialog commands chain through perform: step 0 leads via 1009 and 1010 to step 1,
	/// step 1 via 1011, 1012 and 1013 to step 2, step 2 via 1014 to step 3, and step 3 via 1015
	/// ends training.
	/// </summary>
	private void updateTraining()
	{
		switch (GameScr.trainingStep)
		{
		case 0:
			if (!PM.p[0].falling)
			{
				GameScr.trainingStep = -1;
				CCanvas.startOKDlg(L.training1(), new Command(string.Empty, this, 1009, null));
				return;
			}
			break;
		case 1:
			if (PM.p[0].movePoint > 20f)
			{
				GameScr.trainingStep = -1;
				CCanvas.startOKDlg(L.trainin3(), new Command(string.Empty, this, 1011, null));
				return;
			}
			break;
		case 2:
			if (PM.p[1].y > 514)
			{
				GameScr.trainingStep = -1;
				CCanvas.startOKDlg(L.training6(), new Command(string.Empty, this, 1014, null));
				return;
			}
			break;
		case 3:
			if (PM.getMyPlayer().hp == 100 || PM.p[1].y > MM.mapHeight || PM.getMyPlayer().y > MM.mapHeight)
			{
				GameScr.trainingStep = -1;
				CCanvas.startOKDlg(L.training7(), new Command(string.Empty, this, 1015, null));
				return;
			}
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Shows a coin gain or loss as a chat line from the given player, with a plus sign only for
	/// positive amounts. Unknown or empty players are ignored.
	/// </summary>
	public void activeMoney2Fly(int money, int ID_of_whoget)
	{
		if (PM.p == null || PM.getIndexByIDDB(ID_of_whoget) < 0 || PM.p[PM.getIndexByIDDB(ID_of_whoget)] == null)
		{
			return;
		}
		if (money > 0)
		{
			this.showChat(ID_of_whoget, " +" + money.ToString() + L.xu());
		}
		else
		{
			this.showChat(ID_of_whoget, " " + money.ToString() + L.xu());
		}
	}

	/// <summary>
	/// isWin 2 is a draw, 1 a win and any other value a loss. The result text goes into res, which
	/// switches input and paint to end-of-match mode. The banner's resting height rises 10 px more
	/// when there are gifts, and 60 instead of 50 on screens under 200 px tall.
	/// </summary>
	public void setWin(sbyte isWin, int exp, int xu, short luong, short[] gift)
	{
		GameScr.isPlayItem = false;
		this.yWin = CCanvas.hh;
		this.yWinTop = CCanvas.hh - 50;
		if (CCanvas.h < 200)
		{
			this.yWinTop = CCanvas.hh - 60;
		}
		if (gift.Length != 0)
		{
			this.yWinTop -= 10;
		}
		this.tDelay = 0;
		GameScr.chatList.removeAllElements();
		this.exp = exp;
		this.xu = xu;
		this.luong = luong;
		this.gift = gift;
		this.moneyY = CScreen.h / 2;
		this.isMoneyFly = true;
		GameScr.time.stop();
		// A draw skips the team logic; win or loss is reported only while the local player's slot
		// is still filled.
		if (isWin == 2)
		{
			GameScr.res = L.RAW();
			GameScr.pm.setPlayerAfterDraw();
			Music.play(Music.LOSE, 10f);
		}
		else if (PM.p[(int)GameScr.myIndex] != null)
		{
			bool winningTeam = false;
			if (isWin == 1)
			{
				GameScr.res = L.WIN();
				winningTeam = ((PM.p[(int)GameScr.myIndex].team != CPlayer.TEAM_GREEN) ? CPlayer.TEAM_YELLOW : CPlayer.TEAM_GREEN);
				Music.play(Music.WIN, 10f);
			}
			else
			{
				GameScr.res = L.LOSE();
				winningTeam = ((PM.p[(int)GameScr.myIndex].team != CPlayer.TEAM_GREEN) ? CPlayer.TEAM_GREEN : CPlayer.TEAM_YELLOW);
				Music.play(Music.LOSE, 10f);
			}
			if (winningTeam == PM.p[(int)GameScr.myIndex].team)
			{
				GameScr.pm.setPlayerAfterSetWin(winningTeam);
			}
		}
		if (!CCanvas.isTouch)
		{
			this.cmdEndGame.isFocus = true;
		}
		this.hint.finish = true;
		// Before training has succeeded, the match ends by leaving the board at once. A win offers
		// action 1000, which finishes training; a loss offers 999, which restarts the training
		// match.
		if (!MyMidlet.trainingSuccess)
		{
			if (GameScr.res.Equals(L.WIN()))
			{
				GameService.gI().leaveBoard();
				CCanvas.startOKDlg("Xin chúc mừng, bạn đã hoàn thành phần chơi luyện tập", new Command(L.ok(), this, 1000, null));
			}
			else
			{
				GameService.gI().leaveBoard();
				CCanvas.startOKDlg("Bạn phải chiến thắng đối thủ mới có thể đi tiếp, vui lòng chơi lại", new Command(L.ok(), this, 999, null));
			}
			CScreen.clearKey();
		}
	}

	/// <summary>
	/// Returns seven fixed points around (x, y), as x and y arrays: two at the sides, one 35 up,
	/// three 70 up and one 85 up. number must be at least 7, because indices 0 to 6 are written.
	/// </summary>
	public static int[][] getPointAround(int x, int y, int number)
	{
		int[] xs = new int[number];
		int[] ys = new int[number];
		xs[6] = x - 10;
		ys[6] = y;
		xs[5] = x + 10;
		ys[5] = y;
		xs[4] = x;
		ys[4] = y - 35;
		xs[3] = x;
		ys[3] = y - 70;
		xs[2] = x - 30;
		ys[2] = y - 70;
		xs[1] = x + 30;
		ys[1] = y - 70;
		xs[0] = x;
		ys[0] = y - 85;
		return new int[][]
		{
			xs,
			ys
		};
	}

	/// <summary>
	/// typeSee 1 restores sight and any other value blinds the player. The screen-wide flag follows
	/// only when it is the local player, and paint then covers the map in white.
	/// </summary>
	public void checkEyeSmoke(sbyte whoCantSee, sbyte typeSee)
	{
		if (typeSee == 1)
		{
			PM.p[(int)whoCantSee].cantSee = false;
			if (whoCantSee == GameScr.myIndex)
			{
				GameScr.cantSee = false;
			}
		}
		else
		{
			PM.p[(int)whoCantSee].cantSee = true;
			CRes.outz(PM.p[(int)whoCantSee].name + " CAN NOT SEE");
			if (whoCantSee == GameScr.myIndex)
			{
				GameScr.cantSee = true;
			}
		}
		GameScr.waitting();
	}

	/// <summary>
	/// Clears the flag, points the camera at that player and pauses through waitting.
	/// </summary>
	public void checkInvisible2(sbyte whoInvisible)
	{
		PM.p[(int)whoInvisible].isInvisible = false;
		GameScr.cam.setPlayerMode((int)whoInvisible);
		GameScr.waitting();
	}

	public void checkVampire(sbyte whoVampire)
	{
		PM.p[(int)whoVampire].isVampire = false;
		GameScr.cam.setPlayerMode((int)whoVampire);
		GameScr.waitting();
	}

	/// <summary>
	/// type 1 unfreezes and any other value freezes. An empty slot is skipped, and in that case no
	/// wait happens either.
	/// </summary>
	public void checkFreeze(sbyte whoCantMove, sbyte type)
	{
		if (PM.p[(int)whoCantMove] != null)
		{
			if (type == 1)
			{
				PM.p[(int)whoCantMove].isFreeze = false;
			}
			else
			{
				PM.p[(int)whoCantMove].isFreeze = true;
			}
			GameScr.waitting();
		}
	}

	public void checkPostion(sbyte whoPoison)
	{
		PM.p[(int)whoPoison].isPoison = true;
		GameScr.waitting();
	}

	/// <summary>
	/// Draws the touch HUD: move pad, fire button (hidden in drag mode), both angle buttons with
	/// their pressed image for focus 12 or 13, and the skip and special buttons.
	/// </summary>
	public void paintTouch(mGraphics g, int x, int y)
	{
		if (GameScr.pm.isYourTurn())
		{
			g.drawImageScale(GameScr.arrowKey, GameScr.padMoveX, GameScr.padTop(), 91, 44, 0, false);
			if (!CPlayer.hasDrag)
			{
				g.drawImageScale(GameScr.ban, GameScr.fireX(), GameScr.padTop(), 52, 44, 0, false);
			}
			if (GameScr.curFocus == 12)
			{
				g.drawImage(GameScr.angle1, CCanvas.hw - 30, CScreen.h - 46, 0, false);
			}
			else
			{
				g.drawImage(GameScr.angle0, CCanvas.hw - 30, CScreen.h - 44, 0, false);
			}
			if (GameScr.curFocus == 13)
			{
				g.drawRegion(GameScr.angle1, 0, 0, 33, 33, 3, CCanvas.hw + 30, CScreen.h - 46, 0, false);
			}
			else
			{
				g.drawRegion(GameScr.angle0, 0, 0, 33, 33, 3, CCanvas.hw + 30, CScreen.h - 44, 0, false);
			}
			if (!GameScr.trainingMode)
			{
				if (CPlayer.hasDrag)
				{
					g.drawImage(GameScr.skip, GameScr.skipX(), GameScr.skipY(), 0, true);
					g.drawImage(GameScr.skill, GameScr.powX(), GameScr.powY(), 0, true);
					// A full anger gauge of 100 blinks the charged icon 7 ticks in 10. Below that,
					// its height is angryX*13/100 px, so 50 gives 6 px.
					if ((int)PM.getMyPlayer().angryX == 100)
					{
						if (CCanvas.gameTick % 10 > 2)
						{
							g.drawImage(GameScr.skill2, GameScr.powX(), GameScr.powY(), 0, true);
						}
					}
					else
					{
						int angryHeight = (int)PM.getMyPlayer().angryX * 13 / 100;
						g.drawRegion(GameScr.skill2, 0, 0, 21, angryHeight, 0, GameScr.powX(), GameScr.powY(), 0, false);
					}
				}
				else
				{
					g.drawImage(GameScr.skip, GameScr.skipX(), GameScr.skipY(), 0, true);
					g.drawImage(GameScr.skill, GameScr.powX(), GameScr.powY(), 0, true);
					if ((int)PM.getMyPlayer().angryX == 100)
					{
						if (CCanvas.gameTick % 10 > 2)
						{
							g.drawImage(GameScr.skill2, GameScr.powX(), GameScr.powY(), 0, true);
						}
					}
					else
					{
						int angryHeight2 = (int)PM.getMyPlayer().angryX * 13 / 100;
						g.drawRegion(GameScr.skill2, 0, 0, 21, angryHeight2, 0, GameScr.powX(), GameScr.powY(), 0, false);
					}
				}
			}
		}
		// In training, the function and list buttons appear only once the hint reaches objectives
		// 7 and 6.
		if (!GameScr.trainingMode || MyMidlet.trainingSuccess)
		{
			g.drawImage(GameScr.function, CScreen.w, 0, CRes.TOP_RIGHT, false);
		}
		if (GameScr.trainingMode && !MyMidlet.trainingSuccess && this.hint.curObjective > 6)
		{
			g.drawImage(GameScr.function, CScreen.w, 0, CRes.TOP_RIGHT, false);
		}
		if (!GameScr.trainingMode || MyMidlet.trainingSuccess)
		{
			g.drawImage(GameScr.list1, 0, 0, 0, false);
		}
		if (GameScr.trainingMode && !MyMidlet.trainingSuccess && this.hint.curObjective > 5)
		{
			g.drawImage(GameScr.list1, 0, 0, 0, false);
		}
	}

	/// <summary>
	/// Compacts the bag into playItem as the indices of non-null entries. A bag of [A, null, B]
	/// gives curMaxItem 2 and playItem [0, 2].
	/// </summary>
	public static void initPlayItem()
	{
		GameScr.curMaxItem = 0;
		for (int i = 0; i < CPlayer.arrItemBalo.Length; i++)
		{
			if (CPlayer.arrItemBalo[i] != null)
			{
				GameScr.curMaxItem++;
			}
		}
		GameScr.playItem = new int[GameScr.curMaxItem];
		int count = 0;
		int j;
		for (j = 0; j < CPlayer.arrItemBalo.Length; j++)
		{
			if (CPlayer.arrItemBalo[j] != null)
			{
				GameScr.playItem[count] = j;
				count++;
				if (count == GameScr.curMaxItem)
				{
					return;
				}
			}
		}
		for (j = count; j < GameScr.curMaxItem; j++)
		{
			GameScr.playItem[count] = -1;
		}
	}

	/// <summary>
	/// Key devices use keys 1, 3, 7, 9 and 11 for slots 0 to 4, matching the labels in KEY. A tap
	/// hit-tests the same row paintPlayItem draws. A used slot is set to -1 and the item row
	/// closes.
	/// </summary>
	private void inputPlayItem()
	{
		if (!GameScr.isPlayItem || GameScr.curMaxItem == 0)
		{
			return;
		}
		if (!CCanvas.isTouch)
		{
			if (CCanvas.keyPressed[1])
			{
				if (GameScr.playItem[0] != -1)
				{
					GameService.gI().useItem((sbyte)GameScr.playItem[0]);
				}
				CCanvas.keyPressed[1] = false;
			}
			if (GameScr.curMaxItem > 1 && CCanvas.keyPressed[3])
			{
				if (GameScr.playItem[1] != -1)
				{
					GameService.gI().useItem((sbyte)GameScr.playItem[1]);
				}
				CCanvas.keyPressed[3] = false;
			}
			if (GameScr.curMaxItem > 2 && CCanvas.keyPressed[7])
			{
				if (GameScr.playItem[2] != -1)
				{
					GameService.gI().useItem((sbyte)GameScr.playItem[2]);
				}
				CCanvas.keyPressed[7] = false;
			}
			if (GameScr.curMaxItem > 3 && CCanvas.keyPressed[9])
			{
				if (GameScr.playItem[3] != -1)
				{
					GameService.gI().useItem((sbyte)GameScr.playItem[3]);
				}
				CCanvas.keyPressed[9] = false;
			}
			if (GameScr.curMaxItem > 4 && CCanvas.keyPressed[11])
			{
				if (GameScr.playItem[4] != -1)
				{
					GameService.gI().useItem((sbyte)GameScr.playItem[4]);
				}
				CCanvas.keyPressed[11] = false;
			}
		}
		if (!CCanvas.isPointerJustRelease)
		{
			return;
		}
		for (int i = 0; i < GameScr.curMaxItem; i++)
		{
			if (GameScr.playItem[i] != -1)
			{
				// The row of 20 px icons with 10 px gaps is centred: at w 320 with 3 items,
				// (320-80)>>1 gives 120, so slots start at 120, 150 and 180, all at h-70.
				int itemX = (CCanvas.w - (GameScr.curMaxItem * 20 + (GameScr.curMaxItem - 1) * 10) >> 1) + i * 30;
				int itemY = CCanvas.h - 70;
				if (CCanvas.isPointer(itemX, itemY, 20, 20))
				{
					if (GameScr.playItem[i] != -1)
					{
						GameService.gI().useItem((sbyte)GameScr.playItem[i]);
					}
					GameScr.playItem[i] = -1;
					CCanvas.isPointerJustRelease = false;
					GameScr.isPlayItem = false;
					return;
				}
			}
		}
	}

	private void paintPlayItem(mGraphics g)
	{
		if (!GameScr.isPlayItem || GameScr.curMaxItem == 0)
		{
			return;
		}
		for (int i = 0; i < GameScr.curMaxItem; i++)
		{
			if (GameScr.playItem[i] != -1)
			{
				int startX = CCanvas.w - (GameScr.curMaxItem * 20 + (GameScr.curMaxItem - 1) * 10) >> 1;
				// Items of template type 5 are drawn clipped inside a box frame; the rest draw
				// bare.
				if (CPlayer.arrItemBalo[GameScr.playItem[i]].template.type == 5)
				{
					g.setClip(startX + i * 30, CCanvas.h - 70, 20, 20);
					g.drawImage(GameScr.box0, startX + i * 30, CCanvas.h - 70, 0, false);
					SmallImage.drawSmallImage(g, CPlayer.arrItemBalo[GameScr.playItem[i]].template.iconID, startX + i * 30 + 20, CCanvas.h - 70 + 10, 0, mGraphics.VCENTER | mGraphics.RIGHT, true);
					g.setClip(0, 0, CScreen.w, CScreen.h);
				}
				else
				{
					SmallImage.drawSmallImage(g, CPlayer.arrItemBalo[GameScr.playItem[i]].template.iconID, startX + i * 30, CCanvas.h - 70, 0, 0, true);
				}
				if (!CCanvas.isTouch)
				{
					g.setColor(16744448);
					g.fillRect(startX + i * 30 + 1, CCanvas.h - 70 + 23, 18, 12, false);
					mFont.tahoma_7_yellow.drawString(g, GameScr.KEY[i], startX + i * 30 + 10, CCanvas.h - 70 + 24, 2);
				}
			}
		}
	}

	/// <summary>
	/// Paints in layers. The background and back animation go in screen space, then the world after
	/// Camera.translate: map, players, popups, bombs, effects, bullets, explosions, fog and sea.
	/// The HUD follows once the translation is reset: timer, wind, power bars, turn list, chat and
	/// focus markers.
	/// </summary>
	public override void paint(mGraphics g)
	{
		WideView.exit(g);
		BackgroundNew.paintBGGameScr(g);
		if (PM.getMyPlayer() == null)
		{
			return;
		}
		if (GameScr.aniBack != null)
		{
			GameScr.aniBack.paint(g);
		}
		if (!CCanvas.panel.isShow)
		{
			CCanvas.paintInfoPopup(g);
		}
		WideView.enter(g);
		EffecMn.paintLayer0(g);
		Camera.translate(g);
		// During the full-map blast, the world shakes 3 px sideways.
		if (this.isExploreAll)
		{
			int shakeX = (CCanvas.gameTick % 3 != 0) ? -3 : 3;
			g.translate(shakeX, 0);
		}
		GameScr.mm.paint(g);
		// A blinded local player sees the map covered in white, though players and later layers
		// still draw over it.
		if (GameScr.cantSee)
		{
			g.setColor(16777215);
			g.fillRect(Camera.x, Camera.y, CScreen.w, CScreen.h, false);
		}
		if (this.airplanes != null && this.airplanes.size() > 0)
		{
			for (int i = 0; i < this.airplanes.size(); i++)
			{
				Airplane airplane = (Airplane)this.airplanes.elementAt(i);
				airplane.paint(g);
			}
		}
		GameScr.pm.paint(g);
		for (int j = 0; j < CCanvas.currentPopup.size(); j++)
		{
			if (!(CCanvas.currentPopup.elementAt(j) is InfoPopup))
			{
				((Popup)CCanvas.currentPopup.elementAt(j)).paint(g);
			}
		}
		if (GameScr.pm.isYourTurn() && PM.getMyPlayer().isPointAvenger)
		{
			g.drawImage(GameScr.imgPointer[this.iFramePointer % 2], PM.getMyPlayer().xToNow, PM.getMyPlayer().yToNow, 3, false);
		}
		for (int k = 0; k < GameScr.timeBombs.size(); k++)
		{
			TimeBomb timeBomb = (TimeBomb)GameScr.timeBombs.elementAt(k);
			if (timeBomb != null)
			{
				timeBomb.paint(g);
			}
		}
		EffecMn.paintLayer3(g);
		for (int l = 0; l < PM.p.Length; l++)
		{
			if (PM.p[l] != null && PM.p[l].isFreeze)
			{
				g.drawImage(Explosion.dongbang, PM.p[l].x, PM.p[l].y - 12, 3, false);
			}
		}
		GameScr.sm.paint(g);
		GameScr.bm.paint(g);
		// The blast radius grows by an accelerating step: 1, 3, 6, 10, and so on. Once it reaches
		// both the map width and xPower, tPower is set to -1 and counts down to -20 over 19
		// frames. The effect then ends and mNotify releases the waiting thread.
		if (this.isExploreAll)
		{
			this.dxPower++;
			if (this.tPower >= 0)
			{
				this.tPower += this.dxPower;
			}
			if (this.tPower < 0)
			{
				this.tPower--;
				if (this.tPower == -20)
				{
					this.isExploreAll = false;
					this.tPower = 0;
					this.dxPower = 0;
					mSystem.mNotify();
				}
			}
			else if ((this.xPower - this.tPower > 0 || this.tPower < MM.mapWidth) && this.tPower > 0)
			{
				g.setColor(16777215);
				// Full graphics on other client types draws an expanding white circle; otherwise
				// the whole screen is filled white.
				if (!BackgroundNew.lowGraphic && mSystem.clientType != mSystem.IP_JB && mSystem.clientType != mSystem.IP_APPSTORE)
				{
					g.fillArc2(this.xPower - this.tPower, this.yPower - this.tPower, 2 * this.tPower, 2 * this.tPower, 0, 360);
				}
				else
				{
					g.fillRect(0, 0, CCanvas.w, CCanvas.h, false);
				}
			}
			else
			{
				this.tPower = -1;
			}
		}
		if (GameScr.aniFront != null)
		{
			GameScr.aniFront.paint(g);
			g.setClip(0, 0, CScreen.w, CScreen.h);
			Camera.translate(g);
		}
		if (MM.isHaveWaterOrGlass)
		{
			GameScr.mm.paintWater(g);
		}
		for (int m = 0; m < GameScr.exs.size(); m++)
		{
			((Explosion)GameScr.exs.elementAt(m)).paint(g);
		}
		SkillFx.paintAll(g);
		BackgroundNew.paintFog(g);
		// The nuke flash widens by 60 px a frame. Once its offset passes w+100, seven type-7
		// explosions spawn at getPointAround's points around the nuke. The effects below share tE,
		// so two running together advance the same counter.
		if (GameScr.whiteEffect)
		{
			g.setColor(16777215);
			g.fillArc2(Camera.x + CCanvas.w / 2 - this.xE, Camera.y + CCanvas.w / 2 - this.xE, this.wE, this.wE, 0, 360);
			this.xE += 30;
			this.wE += 60;
			if (this.xE > CCanvas.w + 100)
			{
				this.xE = 0;
				this.wE = 0;
				int[][] pointAround = GameScr.getPointAround(GameScr.xNuke, GameScr.yNuke, 7);
				for (int n = 0; n < 7; n++)
				{
					new Explosion(pointAround[0][n], pointAround[1][n], 7);
				}
				GameScr.whiteEffect = false;
			}
		}
		// Adds an explosion every other frame: 5 for electricEffect over 10 frames, and 15 for
		// electricEffect2 over 30, which then wakes all waiting threads.
		if (GameScr.electricEffect)
		{
			this.tE++;
			if (this.tE % 2 == 0)
			{
				new Explosion(GameScr.xElectric + CRes.random(-20, 20), GameScr.yElectric + CRes.random(-20, 20), 8);
			}
			if (this.tE == 10)
			{
				this.tE = 0;
				GameScr.electricEffect = false;
			}
		}
		if (GameScr.electricEffect2)
		{
			this.tE++;
			if (this.tE % 2 == 0)
			{
				new Explosion(GameScr.xElectric + CRes.random(-50, 50), GameScr.yElectric + CRes.random(-50, 50), 8);
			}
			if (this.tE == 30)
			{
				this.tE = 0;
				GameScr.electricEffect2 = false;
				mSystem.mNotifyAll();
			}
		}
		if (GameScr.freezeEffect)
		{
			this.tE++;
			if (this.tE % 2 == 0)
			{
				new Explosion(GameScr.xFreeze + CRes.random(-50, 50), GameScr.yFreeze + CRes.random(-50, 50), 14);
			}
			if (this.tE == 30)
			{
				this.tE = 0;
				GameScr.freezeEffect = false;
			}
		}
		if (GameScr.suicideEffect)
		{
			this.tE++;
			if (this.tE % 2 == 0)
			{
				new Explosion(GameScr.xSuicide + CRes.random(-50, 50), GameScr.ySuicide + CRes.random(-50, 50), 0);
			}
			if (this.tE == 60)
			{
				this.tE = 0;
				GameScr.suicideEffect = false;
			}
		}
		if (GameScr.poisonEffect)
		{
			this.tE++;
			if (this.tE % 2 == 0)
			{
				new Explosion(GameScr.xPoison + CRes.random(-50, 50), GameScr.yPoison + CRes.random(-50, 50), 15);
			}
			if (this.tE == 60)
			{
				this.tE = 0;
				GameScr.poisonEffect = false;
			}
		}
		// While the camera shakes in mode 2 and the local player is in state 8, red damage edges
		// blink 3 ticks in 5. They are tiled in 256 px strips, with extra strips for screens over
		// 256 or 512 px.
		if (Camera.shaking == 2 && CCanvas.gameTick % 5 > 1 && PM.getMyPlayer().state == 8 && !BackgroundNew.lowGraphic)
		{
			g.drawImage(GameScr.imgDamage, Camera.x, Camera.y, 0, false);
			g.drawRegion(GameScr.imgDamage, 0, 0, 50, 256, 3, Camera.x + CCanvas.w - 50, Camera.y, 0, false);
			if (CCanvas.h > 256)
			{
				g.drawImage(GameScr.imgDamage, Camera.x, Camera.y + 256, 0, false);
				g.drawRegion(GameScr.imgDamage, 0, 0, 50, 256, 3, Camera.x + CCanvas.w - 50, Camera.y + 256, 0, false);
			}
			if (CCanvas.h > 512)
			{
				g.drawImage(GameScr.imgDamage, Camera.x, Camera.y + 512, 0, false);
				g.drawRegion(GameScr.imgDamage, 0, 0, 50, 256, 3, Camera.x + CCanvas.w - 50, Camera.y + 512, 0, false);
			}
			g.drawRegion(GameScr.imgDamage, 0, 0, 50, 256, 4, Camera.x, Camera.y + 50, 0, false);
			g.drawRegion(GameScr.imgDamage, 0, 0, 50, 256, 6, Camera.x, Camera.y + CCanvas.h, 0, false);
			if (CCanvas.w > 256)
			{
				g.drawRegion(GameScr.imgDamage, 0, 0, 50, 256, 4, Camera.x + 256, Camera.y + 50, 0, false);
				g.drawRegion(GameScr.imgDamage, 0, 0, 50, 256, 6, Camera.x + 256, Camera.y + CCanvas.h, 0, false);
			}
			if (CCanvas.w > 512)
			{
				g.drawRegion(GameScr.imgDamage, 0, 0, 50, 256, 4, Camera.x + 512, Camera.y + 50, 0, false);
				g.drawRegion(GameScr.imgDamage, 0, 0, 50, 256, 6, Camera.x + 512, Camera.y + CCanvas.h, 0, false);
			}
		}
		this.paintSea(g);
		WideView.exit(g);
		// On key devices in fly mode, one of two blinking hints shows, depending on whether a
		// target has been set.
		if (!CCanvas.menu.showMenu && PM.getMyPlayer() != null && PM.getMyPlayer().isFlyAvenger() && GameScr.pm.isYourTurn() && !CCanvas.isTouch)
		{
			if (PM.getMyPlayer().isMoveAvenger)
			{
				if (CCanvas.gameTick % 5 > 2)
				{
					mFont.tahoma_7b_yellow.drawString(g, "Bấm phím bắn để canh góc", Camera.x + CCanvas.hw, Camera.y + CCanvas.h - 32, 2);
				}
			}
			else if (CCanvas.gameTick % 5 > 2)
			{
				mFont.tahoma_7b_red.drawString(g, "Chế độ nhắm bắn được kích hoạt", Camera.x + CCanvas.hw, Camera.y + CCanvas.h - 32, 2);
			}
		}
		if (!GameScr.trainingMode)
		{
			GameScr.time.paint(g);
		}
		this.drawWIND_BAR(g);
		WideView.enter(g);
		GameScr.pm.drawTargetDot(g);
		WideView.exit(g);
		if (!CCanvas.menu.showMenu && CCanvas.currentDialog == null && !this.isSelectItem)
		{
			this.drawMenuCameraIcon(g);
		}
		// Aim bars show only while the match runs, outside free camera and with no menu up. On
		// touch they sit to the right of the move pad: at w 480 the centre is 255 px in and each
		// half is 155 px. Either half is at least 30 px.
		if ((GameScr.res.Equals(string.Empty) || GameScr.res == null) && Camera.mode != 0 && !CCanvas.menu.showMenu)
		{
			if (GameScr.pm.isYourTurn() && PM.getCurPlayer() != null)
			{
				this.paintTabSoft(g);
				float barX;
				float barSize;
				if (CCanvas.isTouch)
				{
					barX = (float)(Camera.x + 70 + (CScreen.w - 110 >> 1));
					barSize = CScreen.w - 170 >> 1;
				}
				else
				{
					barX = (float)(Camera.x + (CScreen.w >> 1));
					barSize = CScreen.w - 150 >> 1;
				}
				if (barSize < 30f)
				{
					barSize = 30f;
				}
				GameScr.DrawPowerBar(g, barX, (float)(Camera.y + CScreen.h - 25 + 5), PM.getMyPlayer().force, (int)PM.getMyPlayer().lastForcePoint, PM.getMyPlayer().movePoint, (int)barSize);
				if (PM.getMyPlayer().isDoublePower)
				{
					GameScr.DrawSecondPowerBar(g, barX, (float)(Camera.y + CScreen.h - 25 + 5), PM.getMyPlayer().force_2, (int)PM.getMyPlayer().lastForcePoint_2, PM.getMyPlayer().movePoint, (int)barSize);
				}
				GameScr.DrawAngleBar(g, (int)barX, Camera.y + CScreen.h - 25 + 8, PM.getMyPlayer().angle);
			}
			// Resets to screen space for the buttons.
			g.translate(-g.getTranslateX(), -g.getTranslateY());
			if (!this.isSplash)
			{
				if (CCanvas.isTouch)
				{
					this.paintTouch(g, (CScreen.w >> 1) + 70, CScreen.h - 25);
				}
				else
				{
					g.drawImage(GameScr.btnMenu, CScreen.w - 35, CScreen.h - 20, 0, false);
					if (GameScr.pm.isYourTurn())
					{
						g.drawRegion(GameScr.list1, 0, 0, 35, 20, 1, 0, CScreen.h - 20, 0, false);
						if (!GameScr.trainingMode)
						{
							g.drawImage(GameScr.skill, CScreen.w - 25, CScreen.h - 50, 0, false);
							if ((int)PM.getMyPlayer().angryX == 100)
							{
								if (CCanvas.gameTick % 10 > 2)
								{
									g.drawImage(GameScr.skill2, CScreen.w - 25, CScreen.h - 50, 0, false);
								}
							}
							else
							{
								int angryHeight = (int)PM.getMyPlayer().angryX * 13 / 100;
								g.drawRegion(GameScr.skill2, 0, 0, 21, angryHeight, 0, CScreen.w - 60, CScreen.h - 50, 0, false);
							}
						}
					}
				}
			}
		}
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		this.drawSCORE(g);
		this.paintYourTurn(g);
		int turnListY = 35;
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		// Lists the upcoming turn order at top right: names end at w-26 and speeds at w-5, in rows
		// 12 px apart from y 35. The first row gets a turn marker that wiggles with nhun. Team
		// colour 2 is red, 0 blue and others yellow.
		if (Camera.mode != 0 && (GameScr.res.Equals(string.Empty) || GameScr.res == null) && GameScr.nexPlayerIndex != null && GameScr.currSpeed != null)
		{
			for (int i = 0; i < GameScr.nexPlayerIndex.Length; i++)
			{
				CPlayer playerByIndex = PM.getPlayerByIndex(GameScr.nexPlayerIndex[i]);
				if (playerByIndex != null)
				{
					mFont nameFont;
					mFont shadowFont;
					if ((int)playerByIndex.teamColor == 2)
					{
						nameFont = mFont.tahoma_7_red;
						shadowFont = mFont.tahoma_7_grey;
					}
					else
					{
						nameFont = ((playerByIndex.teamColor != 0) ? mFont.tahoma_7_yellow : mFont.tahoma_7_blue1);
						shadowFont = ((playerByIndex.teamColor != 0) ? mFont.tahoma_7_grey : mFont.tahoma_7_grey);
					}
					mFont.tahoma_7b_white.getWidth(GameScr.currSpeed[i] + string.Empty);
					if (i == 0)
					{
						int nameWidth = mFont.tahoma_7b_white.getWidth(PM.getPlayerByIndex(GameScr.nexPlayerIndex[i]).name + ": ");
						g.drawImage(GameScr.imgTurn, CCanvas.w - 34 - nameWidth + this.nhun, i * 12 + turnListY - 2, 0, false);
					}
					nameFont.drawString(g, PM.getPlayerByIndex(GameScr.nexPlayerIndex[i]).name + ": ", CCanvas.w - 26, i * 12 + turnListY, 1, shadowFont);
					mFont.tahoma_7_white.drawString(g, GameScr.currSpeed[i] + string.Empty, CCanvas.w - 5, i * 12 + turnListY, 1, mFont.tahoma_7_grey);
				}
			}
		}
		if (Camera.mode != 0 && GameScr.trainingMode)
		{
			this.hint.paint(g);
		}
		g.setClip(0, 0, CCanvas.w, CCanvas.h);
		if (Camera.mode == 0)
		{
			this.drawWhenFreeCam(g);
		}
		// Shows the notice icon and three fixed lines of text at bottom left when open3Hour is set
		// and no panel is open.
		if (CCanvas.open3Hour && (CCanvas.panel == null || (CCanvas.panel != null && !CCanvas.panel.isShow)))
		{
			g.drawImage(CCanvas.img12, 2, CScreen.h - 70, 0, false);
			mFont.tahoma_7_white.drawString(g, "Dành cho người chơi trên 12 tuổi.", 23, CScreen.h - 70, 0);
			mFont.tahoma_7_white.drawString(g, "Chơi quá 180 phút mỗi ngày ", 23, CScreen.h - 60, 0);
			mFont.tahoma_7_white.drawString(g, "sẽ hại sức khỏe.", 23, CScreen.h - 50, 0);
		}
		this.paintPlayItem(g);
		GameScr.drawChat(g);
		// A selection of -1 places the focus on the bag list header.
		if (GameScr.curItemSelec == -1)
		{
			g.drawImage(GameScr.focus, 29, CScreen.h - this.hList - 9, 3, false);
		}
		// Touch focus markers sit in their positions. 12 and 13 mark the angle buttons, 14 and 15
		// the arrow tips, 16 the drag point, 11 the bag list, and 8 and 9 skip and special; all
		// other values read focusCoor.
		if (CCanvas.isTouch && GameScr.curFocus != -1 && Camera.mode != 0)
		{
			if (GameScr.curFocus == 12)
			{
				if (GameScr.pm.isYourTurn() && PM.getCurPlayer() != null)
				{
					g.drawImage(GameScr.focus, CCanvas.hw - 30 + 16, CCanvas.h - 46 + 16, 3, false);
				}
			}
			else if (GameScr.curFocus == 13)
			{
				if (GameScr.pm.isYourTurn() && PM.getCurPlayer() != null)
				{
					g.drawImage(GameScr.focus, CCanvas.hw + 30 + 16, CCanvas.h - 46 + 16, 3, false);
				}
			}
			else if (GameScr.curFocus == 14)
			{
				if (!CPlayer.hasDrag && GameScr.pm.isYourTurn() && PM.getCurPlayer() != null)
				{
					g.drawImage(GameScr.focus, Camera.sx(PM.getCurPlayer().x + PM.getCurPlayer().dx2), Camera.sy(PM.getCurPlayer().y - PM.getCurPlayer().dy2 - 11), 3, false);
				}
			}
			else if (GameScr.curFocus == 15)
			{
				if (!CPlayer.hasDrag && GameScr.pm.isYourTurn() && PM.getCurPlayer() != null)
				{
					g.drawImage(GameScr.focus, Camera.sx(PM.getCurPlayer().x + PM.getCurPlayer().dx), Camera.sy(PM.getCurPlayer().y - PM.getCurPlayer().dy - 11), 3, false);
				}
			}
			else if (GameScr.curFocus == 16)
			{
				if (GameScr.pm.isYourTurn() && PM.getCurPlayer() != null)
				{
					g.drawImage(GameScr.focus, CPlayer.xDrag, CPlayer.yDrag, 3, false);
				}
			}
			else if (GameScr.curFocus == 11)
			{
				g.drawImage(GameScr.focus, 29, this.tListStart + this.tList + GameScr.hBalo - 14, 3, false);
			}
			else if (GameScr.curFocus == 8)
			{
				int x;
				int curY;
				if (CPlayer.hasDrag)
				{
					x = CScreen.w - 15;
					curY = CScreen.h - 32;
				}
				else
				{
					x = CScreen.w - 20;
					curY = CScreen.h - 53;
				}
				g.drawImage(GameScr.focus, x, curY, 3, false);
			}
			else if (GameScr.curFocus == 9)
			{
				int x2;
				int curY2;
				if (CPlayer.hasDrag)
				{
					x2 = CScreen.w - 40;
					curY2 = CScreen.h - 30;
				}
				else
				{
					x2 = CScreen.w - 50;
					curY2 = CScreen.h - 40;
				}
				g.drawImage(GameScr.focus, x2, curY2, 3, false);
			}
			else
			{
				g.drawImage(GameScr.focus, GameScr.focusCoor[GameScr.curFocus][0], GameScr.focusCoor[GameScr.curFocus][1], 3, false);
			}
		}
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		g.setClip(0, 0, CScreen.w, CScreen.h);
		// Free camera shows the soft-command bar, which carries cmdClose on the right.
		if (Camera.mode == 0 && CCanvas.currentDialog == null && !CCanvas.menu.showMenu)
		{
			CCanvas.paintz.paintCmdBar(g, this.left, this.center, this.right);
		}
	}

	private void drawWhenFreeCam(mGraphics g)
	{
	}

	private void drawMenuCameraIcon(mGraphics g)
	{
		if (Camera.mode != 0 || CCanvas.isTouch)
		{
			return;
		}
		if (CCanvas.gameTick % 10 > 3)
		{
			mFont.tahoma_7b_white.drawString(g, L.cameraMode(), Camera.x + CScreen.w - 5, Camera.y + 6, 1);
		}
	}

	public override void keyPressed(int keyCode)
	{
		base.keyPressed(keyCode);
	}

	/// <summary>
	/// Derives wind angle and strength from the vector, negating y because screen y grows downward.
	/// windx 3 and windy 4 give a power of 5.
	/// </summary>
	public static void changeWind(int NextWindX, int NextWindY)
	{
		GameScr.windx = NextWindX;
		GameScr.windy = NextWindY;
		GameScr.windAngle = CRes.fixangle(CRes.angle(GameScr.windx, -GameScr.windy));
		GameScr.windPower = CRes.sqrt(GameScr.windx * GameScr.windx + GameScr.windy * GameScr.windy);
	}

	/// <summary>
	/// Draws the wind dial at the top centre, with the needle offset by winddx and winddy only when
	/// there is wind, plus power on the left and angle on the right.
	/// </summary>
	public void drawWIND_BAR(mGraphics g)
	{
		if ((GameScr.res.Equals(string.Empty) || GameScr.res == null) && GameScr.wind0 != null)
		{
			g.drawImage(GameScr.wind0, CCanvas.w / 2 + Camera.x, Camera.y + 19, 3, false);
			if (GameScr.windPower != 0)
			{
				g.drawImage(GameScr.kimGio, CCanvas.w / 2 + Camera.x + this.winddx, Camera.y + 21 + this.winddy, 3, false);
			}
			if (!this.b)
			{
				this.dem++;
			}
			else
			{
				this.dem--;
			}
			if (this.dem > 5)
			{
				this.b = true;
			}
			if (this.dem < 0)
			{
				this.b = false;
			}
			g.drawImage(GameScr.wind2, CCanvas.w / 2 + Camera.x, Camera.y + 21, 3, false);
			mFont.tahoma_7_yellow.drawString(g, GameScr.windPower + string.Empty, CCanvas.w / 2 - 28 + Camera.x, mFont.smallFontYellow.getHeight() / 2 + Camera.y - 3, 2);
			mFont.tahoma_7_red.drawString(g, GameScr.windAngle + string.Empty, CCanvas.w / 2 + 30 + Camera.x, mFont.smallFontYellow.getHeight() / 2 + Camera.y - 3, 2);
		}
	}

	public void showUpdateMoney(int xu, int luong)
	{
	}

	/// <summary>
	/// After a result, the flare spins 2° per frame. After a 10-frame delay the banner rises 4 px
	/// per frame until it reaches yWinTop: from hh 160 to a top of 110 it takes 13 steps and stops
	/// at 108.
	/// </summary>
	private void updateScore()
	{
		if (GameScr.res.Equals(string.Empty) || GameScr.res == null)
		{
			return;
		}
		this.flareAngle += 2;
		if (this.flareAngle > 360)
		{
			this.flareAngle = 0;
		}
		this.tDelay++;
		if (this.tDelay > 10)
		{
			this.tDelay = 11;
			if (this.yWin > this.yWinTop)
			{
				this.yWin -= 4;
			}
		}
	}

	/// <summary>
	/// Dims the screen behind the result, with black lines on every other row in low graphics or
	/// tiles otherwise. It draws the win, lose or draw banner, and shows the reward box only once
	/// the banner has arrived.
	/// </summary>
	public void drawSCORE(mGraphics g)
	{
		if (this.tShowMoney > 0 && this.strMoney != null && this.strMoney != string.Empty)
		{
			this.tShowMoney--;
			mFont.tahoma_7b_white.drawString(g, this.strMoney, 5, 30, 0);
		}
		if (GameScr.res.Equals(string.Empty) || GameScr.res == null)
		{
			return;
		}
		if (BackgroundNew.lowGraphic)
		{
			for (int i = 0; i < CCanvas.h; i += 2)
			{
				g.setColor(0);
				g.fillRect(0, i, CCanvas.w, 1, false);
			}
		}
		else
		{
			for (int j = 0; j < CCanvas.w; j += 24)
			{
				for (int k = 0; k < CCanvas.h; k += 24)
				{
					g.drawImage(GameScr.imgBlack, j, k, 0, false);
				}
			}
			if (mSystem.isSmartPhone)
			{
				mGraphics.rotateImage(GameScr.imgWinFlare, this.flareAngle, g, CCanvas.hw, this.yWin, true);
			}
			else
			{
				g.drawImage(GameScr.imgWinFlare, CCanvas.hw, this.yWin, 3, false);
			}
		}
		if (GameScr.res.Equals(L.WIN()))
		{
			g.drawImage(GameScr.imgWin, CCanvas.hw, this.yWin, 3, false);
		}
		else if (GameScr.res.Equals(L.LOSE()))
		{
			g.drawImage(GameScr.imgLose, CCanvas.hw, this.yWin, 3, false);
		}
		else
		{
			g.drawImage(GameScr.imgDraw, CCanvas.hw, this.yWin, 3, false);
		}
		if (this.yWin <= this.yWinTop)
		{
			this.paintInfo(g);
		}
	}

	/// <summary>
	/// Draws a 100 px wide reward box with rows 22 px apart for exp, coins and the second currency,
	/// plus a gift row that grows the box from 80 to 104 px. Positive amounts get a plus sign. The
	/// end-game button is placed 31 px below the last row.
	/// </summary>
	public void paintInfo(mGraphics g)
	{
		if (!MyMidlet.trainingSuccess)
		{
			return;
		}
		int boxX = CCanvas.hw - 50;
		int boxY = this.yWin + 50;
		if (CCanvas.h < 200)
		{
			boxY = this.yWin + 30;
		}
		int boxH = 80;
		if (this.gift.Length != 0)
		{
			boxH = 104;
		}
		CScreen.paintBorderRect(g, boxX, boxY, 100, boxH);
		int rowY = boxY + 10;
		mFont tahoma_7_yellow = mFont.tahoma_7_yellow;
		mFont grey = mFont.tahoma_7_grey;
		g.drawImage(GameScr.imgExp, boxX + 20, rowY, 0, false);
		tahoma_7_yellow.drawString(g, ((this.exp < 0) ? string.Empty : "+") + this.exp.ToString(), boxX + 50, rowY + 2, 0, grey);
		rowY += 22;
		g.drawImage(Panel.coin, boxX + 20, rowY, 0, false);
		tahoma_7_yellow.drawString(g, ((this.xu < 0) ? string.Empty : "+") + this.xu.ToString(), boxX + 50, rowY + 2, 0, grey);
		rowY += 22;
		g.drawImage(Panel.gold, boxX + 20, rowY, 0, false);
		tahoma_7_yellow.drawString(g, ((this.luong < 0) ? string.Empty : "+") + this.luong.ToString(), boxX + 50, rowY + 2, 0, grey);
		if (this.gift.Length != 0)
		{
			rowY += 22;
			// Gift icons are spaced 30 px apart and centred: at w 320 with 3 gifts the span is 60,
			// so they sit at 130, 160 and 190.
			int giftsWidth = 30 * (this.gift.Length - 1);
			int giftX = CCanvas.w - giftsWidth >> 1;
			for (int i = 0; i < this.gift.Length; i++)
			{
				SmallImage.drawSmallImage(g, (int)this.gift[i], giftX, rowY, 0, mGraphics.TOP | mGraphics.HCENTER, false);
				giftX += 30;
			}
		}
		this.cmdEndGame.y = rowY + 31;
		this.cmdEndGame.paint(g);
	}

	/// <summary>
	/// The list height is 25 px per two-item row plus 30: 7 items make 4 rows, giving 130. Touch
	/// keeps the list above the screen; key devices place it below the bottom edge.
	/// </summary>
	private void resetMenuItem()
	{
		this.isSelectItem = false;
		this.hList = 25 * (CPlayer.arrItemBalo.Length / 2 + CPlayer.arrItemBalo.Length % 2) + 30;
		if (CCanvas.isTouch)
		{
			this.tList = 0;
			this.tListStart = -GameScr.hBalo + 22;
			return;
		}
		GameScr.curItemSelec = 0;
		this.tList = 0;
		this.tListStart = CScreen.h - 26 + GameScr.hBalo + 4;
	}

	/// <summary>
	/// Prepares the screen each time it opens: clears pending input, resets every player's angle
	/// and facing, and forces training mode until training succeeds.
	/// </summary>
	public override void show()
	{
		CCanvas.inputDlg.tfInput.justReturnFromTextBox = false;
		if (CPlayer.hasDrag)
		{
			CPlayer.xDrag = PM.getMyPlayer().x + ((PM.getMyPlayer().look != 0) ? 30 : -30);
			CPlayer.yDrag = PM.getMyPlayer().y + 10;
			CPlayer.isDrag = false;
			GameScr.curFocus = -1;
		}
		CCanvas.clearAllPointerEvent();
		CScreen.clearKey();
		Music.stopAllz();
		this.hint = new Hint();
		InfoDlg.hide();
		this.resetMenuItem();
		PM.p[(int)GameScr.myIndex].initBull();
		for (int i = 0; i < PM.p.Length; i++)
		{
			CPlayer cPlayer = PM.p[i];
			if (cPlayer != null && cPlayer.IDDB != -1)
			{
				cPlayer.isFreeze = false;
				if (cPlayer.GetType() == typeof(Assets.src.player.BigBoss))
				{
					cPlayer.look = 0;
				}
				else
				{
					// BigBoss always faces 0; other players alternate by slot parity, with odd
					// slots facing 2.
					cPlayer.look = ((cPlayer.index % 2 != 0) ? 2 : 0);
				}
				cPlayer.angleReset();
				cPlayer.initAngle();
				cPlayer.updateFrameAngle();
				cPlayer.angleUpdate();
				if (i == (int)GameScr.myIndex)
				{
					cPlayer.resetEquip();
				}
				cPlayer.currAngle = (cPlayer.lastAngle = (cPlayer.pAngle = 0));
			}
		}
		CRes.outz("! training success= " + MyMidlet.trainingSuccess.ToString() + " ---------------------------------------------");
		if (!MyMidlet.trainingSuccess && !GameScr.trainingMode)
		{
			GameScr.trainingMode = true;
		}
		// The chat line lifetime is doubled at high frame rate to keep the same real time.
		GameScr.MAX_CHAT_DELAY = ((!CScreen.isUseHighFrameRate()) ? 80 : 160);
		SmallImage.unload();
		mSystem.gcc();
		base.show();
		CCanvas.endDlg();
		// Puts a stationary helicopter 30 px left of and 150 px above the player. ySplash keeps
		// the ground height before init2 lifts the player 108 px, and update then lowers the
		// player 5 px per frame back to ySplash.
		Airplane airplane = new Airplane(0, PM.getMyPlayer().y);
		airplane.speed = 0;
		this.ySplash = PM.getMyPlayer().y;
		airplane.x = PM.getMyPlayer().x - 30;
		airplane.y = PM.getMyPlayer().y - 150;
		this.airplanes.addElement(airplane);
		Music.play(Music.HELICOPTER, 10f);
		PM.getMyPlayer().init2(PM.getMyPlayer().x, PM.getMyPlayer().y - 108);
		GameScr.cam.setPlayerMode((int)GameScr.myIndex);
	}

	public static void paintOngMau(Image img0, Image img1, Image img2, int x, int y, mGraphics g)
	{
		GameScr.paintOngMau(img0, img1, img2, (float)x, (float)y, 50, g);
	}

	/// <summary>
	/// Builds a bar from a 15 px head, 15 px middle tiles from offset 15 up to size-30, a remainder
	/// piece and a 15 px tail. At size 50 that is head 0-15, tile 15-30, remainder 30-35 and tail
	/// 35-50. The background middle piece is 8 px tall, others 7.
	/// </summary>
	public static void paintOngMau(Image img0, Image img1, Image img2, float x, float y, int size, mGraphics g)
	{
		for (int i = 15; i <= size - 30; i += 15)
		{
			g.drawImage(img1, x + (float)i, y, 0, true);
		}
		int rest = size % 15;
		if (rest > 0)
		{
			if (img1 == GameScr.frBack1)
			{
				g.drawRegion(img1, 0, 0, rest, 8, 0, x + (float)size - 15f - (float)rest, y, 0, true);
			}
			else
			{
				g.drawRegion(img1, 0, 0, rest, 7, 0, x + (float)size - 15f - (float)rest, y, 0, true);
			}
		}
		g.drawImage(img0, x, y, 0, true);
		g.drawImage(img2, x + (float)size - 15f, y, 0, true);
	}

	/// <summary>
	/// percent is a filled width in pixels, not 0 to 100; each piece is cut to the part below it.
	/// At size 50 and percent 20, the head draws 15 px and the first tile 5 px, and nothing else.
	/// </summary>
	public static void paintOngMauPercent(Image img0, Image img1, Image img2, float x, float y, int size, int percent, mGraphics g)
	{
		int offset = 0;
		for (int i = 15; i <= size - 30; i += 15)
		{
			offset += 15;
			if (offset < percent)
			{
				int partWidth = (percent - offset <= 15) ? (percent - offset) : 15;
				g.drawRegion(img1, 0, 0, partWidth, 7, 0, x + (float)offset, y, 0, true);
			}
		}
		int rest = size % 15;
		if (rest > 0)
		{
			if (img1 == GameScr.frBack1)
			{
				offset = size - 15 - rest;
				if (offset < percent)
				{
					int restWidth = (percent - offset <= rest) ? (percent - offset) : rest;
					g.drawRegion(img1, 0, 0, restWidth, 8, 0, x + (float)offset, y, 0, true);
				}
			}
			else
			{
				offset = size - 15 - rest;
				if (offset < percent)
				{
					int restWidth2 = (percent - offset <= rest) ? (percent - offset) : rest;
					g.drawRegion(img1, 0, 0, restWidth2, 7, 0, x + (float)offset, y, 0, true);
				}
			}
		}
		offset = 0;
		if (offset < percent)
		{
			int headWidth = (percent - offset <= 15) ? (percent - offset) : 15;
			g.drawRegion(img0, 0, 0, headWidth, 7, 0, x + (float)offset, y, 0, true);
		}
		offset = size - 15;
		if (offset < percent)
		{
			int tailWidth = (percent - offset <= 15) ? (percent - offset) : 15;
			g.drawRegion(img2, 0, 0, tailWidth, 7, 0, x + (float)offset, y, 0, true);
		}
	}

	public static void paintOngMau2(Image img0, Image img2, int x, int y, mGraphics g)
	{
		g.drawImage(img0, x, y, 0, false);
		g.drawImage(img2, x + 25 - 15, y, 0, false);
	}

	/// <summary>
	/// The left bar fills with used move points: at MAX 100, movePoint 40 and size 100 it fills 60
	/// px. The right bar fills with power, 30 being full: power 15 fills 50 px. A thin mark at
	/// mark*size/30 shows the previous shot's power, and a mark of 0 or less draws none.
	/// </summary>
	public static void DrawPowerBar(mGraphics g, float x, float y, float power, int mark, float movePoint, int size)
	{
		GameScr.paintOngMau(GameScr.frBack0, GameScr.frBack1, GameScr.frBack2, x - 15f - (float)size, y + 8f, size, g);
		GameScr.paintOngMau(GameScr.frBack0, GameScr.frBack1, GameScr.frBack2, x + 15f, y + 8f, size, g);
		int percent = (int)((PM.getMyPlayer().MAX_MOVE_POINT - movePoint) * (float)size / PM.getMyPlayer().MAX_MOVE_POINT);
		GameScr.paintOngMauPercent(GameScr.frBarPow20, GameScr.frBarPow21, GameScr.frBarPow22, x - 15f - (float)size, y + 8f, size, percent, g);
		int percent2 = (int)(power * (float)size / 30f);
		GameScr.paintOngMauPercent(GameScr.frAngryBar0, GameScr.frAngryBar1, GameScr.frAngryBar2, x + 15f, y + 8f, size, percent2, g);
		MyVector vector = new MyVector();
		int color = 0;
		if (mark <= 0)
		{
			return;
		}
		if (Main.isWindowsPhone)
		{
			g.setColor(16482175);
			g.drawLineWp(x + (float)(mark * size / 30) + 15f, y + 8f, x + (float)(mark * size / 30) + 15f, y + 7f + 8f, false);
			return;
		}
		color = 16482175;
		mLine line = new mLine((int)(x + (float)(mark * size / 30) + 15f), (int)(y + 8f), (int)(x + (float)(mark * size / 30) + 15f), (int)(y + 7f + 8f), color);
		vector.addElement(line);
		g.drawlineGL(vector);
	}

	/// <summary>
	/// The second power bar overlays the right half in its own colour, with a mark using the same
	/// scale.
	/// </summary>
	public static void DrawSecondPowerBar(mGraphics g, float x, float y, float power, int mark, float movePoint, int size)
	{
		int percent = (int)(power * (float)size / 30f);
		GameScr.paintOngMauPercent(GameScr.frBarPow0, GameScr.frBarPow1, GameScr.frBarPow2, x + 15f, y + 8f, size, percent, g);
		MyVector vector = new MyVector();
		int color = 0;
		if (mark <= 0)
		{
			return;
		}
		if (Main.isWindowsPhone)
		{
			g.setColor(5567682);
			g.drawLineWp(x + (float)(mark * size / 30) + 15f, y + 8f, x + (float)(mark * size / 30) + 15f, y + 8f + 7f, false);
			return;
		}
		color = 5567682;
		mLine line = new mLine((int)(x + (float)(mark * size / 30) + 15f), (int)(y + 8f), (int)(x + (float)(mark * size / 30) + 15f), (int)(y + 8f + 7f), color);
		vector.addElement(line);
		g.drawlineGL(vector);
	}

	public static void DrawAngryBar(mGraphics g, int x, int y, int power)
	{
	}

	/// <summary>
	/// Shows the angle folded about 90, so 120 reads as 60.
	/// </summary>
	public static void DrawAngleBar(mGraphics g, int x, int y, int angle)
	{
		g.drawImage(GameScr.s_imgAngle, x, y + 3, mGraphics.TOP | mGraphics.HCENTER, false);
		mFont.smallFontYellow.drawString(g, string.Empty + ((angle < 90) ? angle : (180 - angle)).ToString(), x + 1, y + 3, 2);
	}

	/// <summary>
	/// Lays bag cells out in two columns 25 px apart, moving down a row after each odd index. Each
	/// cell is clipped to 24x24 around its centre, and the selected one uses the highlighted box.
	/// </summary>
	public static void DrawItem(mGraphics g, int x, int y)
	{
		int itemX = x;
		int itemY = y;
		for (int i = 0; i < CPlayer.arrItemBalo.Length; i++)
		{
			itemX = ((i % 2 != 1) ? x : (x + 25));
			g.setClip(itemX - 12, itemY - 12, 24, 24);
			if (GameScr.curItemSelec >= 0 && i == GameScr.curItemSelec)
			{
				g.drawImage(GameScr.box0, itemX, itemY, 3, false);
			}
			else
			{
				g.drawImage(GameScr.box1, itemX, itemY, 3, false);
			}
			if (CPlayer.arrItemBalo[i] != null)
			{
				SmallImage.drawSmallImage(g, CPlayer.idItemBalo[i], itemX, itemY, 0, 3, false);
			}
			if (i % 2 == 1)
			{
				itemY += 25;
			}
			g.setClip(0, 0, CCanvas.w, CCanvas.h);
		}
	}

	/// <summary>
	/// With isDynamic, the arrow bobs 2 px, switching every 2 ticks.
	/// </summary>
	public static void DrawArrow(mGraphics g, int x, int y, int color, bool isDynamic)
	{
		if (isDynamic)
		{
			y += 2 * (GameScr.tickCount / 2 % 2);
		}
		g.setColor(color);
		g.fillRect(x, y, 11, 2, false);
		g.fillTriangle(x, y + 3, x + 11, y + 3, x + 5, y + 9, false);
	}

	/// <summary>
	/// fromID -1 posts a system line. At level 7 the sender name comes from the player manager and
	/// no bubble is shown; otherwise the line and a chat bubble need the sender to be found. The
	/// expiry timer starts only if idle.
	/// </summary>
	public void showChat(int fromID, string text)
	{
		if (fromID != -1)
		{
			if (PrepareScr.currLevel != 7)
			{
				CPlayer playerByIDDB = PM.getPlayerByIDDB(fromID);
				if (playerByIDDB != null)
				{
					GameScr.chatList.addElement(playerByIDDB.name + ": " + text);
					new ChatPopup().show2(90, playerByIDDB, text);
				}
			}
			else
			{
				GameScr.chatList.addElement(GameScr.pm.getPlayerNameFromID(fromID) + ": " + text);
			}
		}
		else
		{
			GameScr.chatList.addElement(text);
		}
		if (GameScr.chatDelay == 0)
		{
			GameScr.chatDelay = GameScr.MAX_CHAT_DELAY;
		}
	}

	/// <summary>
	/// Every MAX_CHAT_DELAY frames the oldest line is removed and the timer restarts. It stops once
	/// it expires with nothing left.
	/// </summary>
	public static void updateChat()
	{
		if (GameScr.chatDelay > 0)
		{
			GameScr.chatDelay--;
			if (GameScr.chatDelay == 0 && GameScr.chatList.size() > 0)
			{
				GameScr.chatDelay = GameScr.MAX_CHAT_DELAY;
				GameScr.chatList.removeElementAt(0);
			}
		}
	}

	/// <summary>
	/// Stacks lines upward from the bottom, 15 px apart, with the oldest at the bottom; they sit 20
	/// px higher on touch.
	/// </summary>
	public static void drawChat(mGraphics g)
	{
		if (!GameScr.isDrawChat || GameScr.chatList.size() == 0)
		{
			return;
		}
		for (int i = 0; i < GameScr.chatList.size(); i++)
		{
			string text = (string)GameScr.chatList.elementAt(i);
			int padX = 3;
			if (CCanvas.open3Hour)
			{
				for (int j = padX; j < mFont.tahoma_7b_white.getWidth(text); j += 24)
				{
					g.drawRegion(GameScr.imgBlack, 0, 0, 24, 15, 0, j, CCanvas.h - (CCanvas.isTouch ? 60 : 40) - i * 15, 0, false);
				}
			}
			mFont.tahoma_7b_white.drawString(g, text, 3 + padX, CCanvas.h - (CCanvas.isTouch ? 60 : 40) - i * 15, 0);
		}
	}

	/// <summary>
	/// Handles command ids. Each id is tested in turn, so only 1999 and the early-out of 1005 stop
	/// the chain; the rest fall through harmlessly.
	/// </summary>
	public void perform(int idAction, object p)
	{
		// Clan invite answers: 12002 accepts with 1 and 12003 declines with 2.
		if (idAction == 12002)
		{
			CCanvas.endDlg();
			Assets.src.player.ClanObject clanObject = (Assets.src.player.ClanObject)p;
			GameService.gI().clanInvite(1, -1, clanObject.clanID, clanObject.code);
		}
		if (idAction == 12003)
		{
			Assets.src.player.ClanObject clanObject2 = (Assets.src.player.ClanObject)p;
			CCanvas.endDlg();
			GameService.gI().clanInvite(2, -1, clanObject2.clanID, clanObject2.code);
		}
		if (idAction != 1)
		{
			if (idAction == 1999)
			{
				this.doExit();
				CScreen.clearKey();
				return;
			}
		}
		else
		{
			this.doChat();
		}
		if (idAction == 2)
		{
			CCanvas.endDlg();
		}
		if (idAction == 1001 && GameScr.pm.isYourTurn())
		{
			this.isSelectItem = true;
		}
		// The special move is sent as item 100. Anger is zeroed and the used-item flags are set,
		// which hides Special until they reset.
		if (idAction == 1002)
		{
			GameService.gI().useItem(100);
			PM.getCurPlayer().isUsedItem = true;
			PM.getCurPlayer().itemUsed = 100;
			PM.getCurPlayer().angryX = 0;
			PM.getCurPlayer().currAngry = 0;
			PM.getCurPlayer().is2TurnItem = true;
		}
		if (idAction == 1003)
		{
			GameScr.iconOn = !GameScr.iconOn;
		}
		if (idAction == 1004)
		{
			GameScr.time.skipTurn();
		}
		if (idAction == 1006)
		{
			this.exitGiuaChung();
			CCanvas.endDlg();
		}
		if (idAction == 1007)
		{
			CCanvas.endDlg();
		}
		if (idAction == 1008)
		{
			this.exitGiuaChung();
			CCanvas.endDlg();
		}
		if (idAction == 1005)
		{
			if (!MyMidlet.trainingSuccess)
			{
				CCanvas.startOKDlg("Bạn phải chiến thắng đối thủ mới có thể ra khỏi khu vực tập luyện");
				return;
			}
			CCanvas.startYesNoDlg(L.wantExit(), new Command(L.yes(), this, 1008, null), new Command(L.no(), this, 1007, null));
		}
		if (idAction == 1010)
		{
			GameScr.trainingStep = 1;
			CCanvas.endDlg();
		}
		if (idAction == 1009)
		{
			CCanvas.startOKDlg(L.training2(), new Command(string.Empty, this, 1010, null));
		}
		if (idAction == 1011)
		{
			CCanvas.startOKDlg(L.training4(), new Command(string.Empty, this, 1012, null));
		}
		if (idAction == 1013)
		{
			GameScr.trainingStep = 2;
			CCanvas.endDlg();
		}
		if (idAction == 1012)
		{
			CCanvas.startOKDlg(L.training5(), new Command(string.Empty, this, 1013, null));
		}
		if (idAction == 1014)
		{
			GameScr.trainingStep = 3;
			CCanvas.endDlg();
		}
		if (idAction == 1015)
		{
			GameScr.trainingStep = 0;
			GameScr.trainingMode = false;
			CCanvas.endDlg();
			MenuScr.gI().show();
		}
		// Toggles between follow mode 1 and free camera 0 and shows cmdClose only in free camera.
		// From any other mode, such as panning mode 9, it goes to 1.
		if (idAction == 1016)
		{
			if (Camera.mode == 1)
			{
				Camera.mode = 0;
				this.right = this.cmdClose;
			}
			else
			{
				Camera.mode = 1;
				this.right = null;
			}
		}
		if (idAction == 1017)
		{
			CCanvas.inputDlg.setInfo("Background id", new Command(string.Empty, this, 1018, null), new Command(string.Empty, this, 1019, null), TField.INPUT_TYPE_ANY);
			CCanvas.inputDlg.show();
			CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
		}
		if (idAction == 1018)
		{
			BackgroundNew.loadBG(int.Parse(CCanvas.inputDlg.tfInput.getText()));
			CCanvas.endDlg();
		}
		if (idAction == 1019)
		{
			CCanvas.endDlg();
		}
		// Actions 2000 to 2005 cycle the local player's head, legs, body, hat, wing and weapon
		// through their lists, wrapping to 0. A head clears the hat and a hat clears the head.
		if (idAction == 2000)
		{
			PM.p[(int)GameScr.myIndex].head = CPlayer.heads[CPlayer.headIndex];
			PM.p[(int)GameScr.myIndex].hat = -1;
			CPlayer.headIndex++;
			if (CPlayer.headIndex > CPlayer.heads.Length - 1)
			{
				CPlayer.headIndex = 0;
			}
		}
		if (idAction == 2001)
		{
			PM.p[(int)GameScr.myIndex].leg = CPlayer.legs[CPlayer.legIndex];
			CPlayer.legIndex++;
			if (CPlayer.legIndex > CPlayer.legs.Length - 1)
			{
				CPlayer.legIndex = 0;
			}
		}
		if (idAction == 2002)
		{
			PM.p[(int)GameScr.myIndex].body = CPlayer.bodys[CPlayer.bodyIndex];
			CPlayer.bodyIndex++;
			if (CPlayer.bodyIndex > CPlayer.bodys.Length - 1)
			{
				CPlayer.bodyIndex = 0;
			}
		}
		if (idAction == 2003)
		{
			PM.p[(int)GameScr.myIndex].hat = CPlayer.hats[CPlayer.hatIndex];
			PM.p[(int)GameScr.myIndex].head = -1;
			CPlayer.hatIndex++;
			if (CPlayer.hatIndex > CPlayer.hats.Length - 1)
			{
				CPlayer.hatIndex = 0;
			}
		}
		if (idAction == 2004)
		{
			PM.p[(int)GameScr.myIndex].wing = CPlayer.wings[CPlayer.wingIndex];
			CPlayer.wingIndex++;
			if (CPlayer.wingIndex > CPlayer.wings.Length - 1)
			{
				CPlayer.wingIndex = 0;
			}
		}
		if (idAction == 2005)
		{
			PM.p[(int)GameScr.myIndex].wp = CPlayer.wps[CPlayer.wpsIndex];
			CPlayer.wpsIndex++;
			if (CPlayer.wpsIndex > CPlayer.wps.Length - 1)
			{
				CPlayer.wpsIndex = 0;
			}
		}
		// 999 rebuilds the current map and asks for a new training match.
		if (idAction == 999)
		{
			this.clearObject();
			GameScr.mm.createMap(PrepareScr.curMap);
			CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
			GameService.gI().training();
		}
		if (idAction == 1000)
		{
			Assets.src.screen.WaitingScr.gI().show();
			MyMidlet.trainingSuccess = true;
			MenuScr.isTraining = false;
			CCanvas.endDlg();
			MenuScr.gI().show();
			this.unload();
			this.clearObject();
		}
		// Builds a target menu of opponents. It skips the caster, bosses, dead or dying players,
		// IDs below -1000000 and the caster's own team colour.
		if (idAction == 15000)
		{
			MyVector targetMenu = new MyVector(string.Empty);
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null)
				{
					CPlayer cPlayer = (CPlayer)p;
					if (PM.p[i].IDDB != cPlayer.IDDB && PM.p[i].IDDB >= -1000000 && (int)PM.p[i].stateDie == 0 && !PM.p[i].isBoss && PM.p[i].hp > 0 && (int)PM.p[i].teamColor != (int)cPlayer.teamColor)
					{
						targetMenu.addElement(new Command(PM.p[i].name, CCanvas.gameScr, 15001, PM.p[i]));
					}
				}
			}
			CCanvas.menu.startAt(targetMenu, 0);
		}
		if (idAction == 15001)
		{
			CPlayer cPlayer2 = (CPlayer)p;
			int indexByIDDB = PM.getIndexByIDDB(cPlayer2.IDDB);
			GameService.gI().focusSkill(0, (sbyte)indexByIDDB);
			InfoDlg.showWait();
		}
		// Same menu as 15000 with a looser filter: living opponents whose death state is not 2,
		// bosses included.
		if (idAction == 15002)
		{
			MyVector targetMenu = new MyVector(string.Empty);
			for (int j = 0; j < PM.p.Length; j++)
			{
				if (PM.p[j] != null)
				{
					CPlayer cPlayer3 = (CPlayer)p;
					if (PM.p[j].IDDB != cPlayer3.IDDB && PM.p[j].hp > 0 && (int)PM.p[j].teamColor != (int)cPlayer3.teamColor && (int)PM.p[j].stateDie != 2)
					{
						targetMenu.addElement(new Command(PM.p[j].name, CCanvas.gameScr, 15003, PM.p[j]));
					}
				}
			}
			CCanvas.menu.startAt(targetMenu, 0);
		}
		if (idAction == 15003)
		{
			int indexByIDDB2 = PM.getIndexByIDDB(((CPlayer)p).IDDB);
			if (indexByIDDB2 != -1)
			{
				GameService.gI().focusSkill(1, (sbyte)indexByIDDB2);
			}
			InfoDlg.showWait();
		}
		if (idAction == 15004)
		{
			int indexByIDDB3 = PM.getIndexByIDDB(((CPlayer)p).IDDB);
			GameService.gI().focusSkill(2, (sbyte)indexByIDDB3);
			InfoDlg.showWait();
		}
		if (idAction == 15005)
		{
			CPlayer cPlayer4 = (CPlayer)p;
			int indexByIDDB4 = PM.getIndexByIDDB(cPlayer4.IDDB);
			// With the hammer flag set, the skill is sent as type 6 and the dialog closes;
			// otherwise it is sent as type 3 and waits.
			if (cPlayer4.isThorHammer)
			{
				GameService.gI().focusSkill(6, (sbyte)indexByIDDB4);
				CCanvas.endDlg();
			}
			else
			{
				GameService.gI().focusSkill(3, (sbyte)indexByIDDB4);
				InfoDlg.showWait();
			}
		}
		if (idAction == 15006 || idAction == 15007)
		{
			GameService.gI().focusSkill(4, (sbyte)((idAction != 15007) ? 0 : 1));
			InfoDlg.showWait();
		}
		// Arms the local player's cannon without sending anything.
		if (idAction == 15008)
		{
			CPlayer cPlayer5 = PM.p[(int)GameScr.myIndex];
			if (cPlayer5 != null)
			{
				cPlayer5.isCannonArmed = true;
				cPlayer5.isCannonReady = false;
			}
			CCanvas.endDlg();
		}
	}

	public void actionPerform(int idAction, object p)
	{
	}

	/// <summary>
	/// True only once data, items and map data have all loaded.
	/// </summary>
	public static bool isLoadingDone()
	{
		return GameScr.isLoadData && GameScr.isLoadItem && GameScr.isLoadMapData;
	}

	/// <summary>
	/// Wraps the clan id and code so the yes and no commands (12002 and 12003) can send them back.
	/// </summary>
	public void clanInvite(string strInvite, int clanID, int code)
	{
		Assets.src.player.ClanObject clanObject = new Assets.src.player.ClanObject();
		clanObject.code = code;
		clanObject.clanID = clanID;
		CCanvas.startYesNoDlg(strInvite, new Command(L.yes(), this, 12002, clanObject), new Command(L.no(), this, 12003, clanObject));
	}

	/// <summary>
	/// Starts the full-map blast once; a repeat call while it runs is ignored. The centre is the
	/// bomb with the given id, or (0, 0) if none matches.
	/// </summary>
	public void explodeAll(int bomID)
	{
		if (this.isExploreAll)
		{
			return;
		}
		this.isExploreAll = true;
		this.tPower = 0;
		this.dxPower = 0;
		int bombX = 0;
		int bombY = 0;
		for (int i = 0; i < GameScr.timeBombs.size(); i++)
		{
			TimeBomb timeBomb = (TimeBomb)GameScr.timeBombs.elementAt(i);
			if (timeBomb.id == bomID)
			{
				bombX = timeBomb.x;
				bombY = timeBomb.y;
				break;
			}
		}
		CRes.outz("ACTIVE SUPER POWER x= " + bombX.ToString() + " y= " + bombY.ToString());
		this.xPower = bombX;
		this.yPower = bombY;
	}

	/// <summary>
	/// Touch button layout hangs off the fire button. At w 480 and h 320, fireX is 383, skipX 370
	/// and powX 336, while padTop is 246, powY 249 and skipY 212.
	/// </summary>
	public static int powX()
	{
		return GameScr.fireX() - 47;
	}

	public static int skipX()
	{
		return GameScr.fireX() - 13;
	}

	public static int powY()
	{
		return GameScr.padTop() + 3;
	}

	public static int skipY()
	{
		return GameScr.padTop() - 34;
	}

	public static int padTop()
	{
		return CScreen.h - GameScr.padLift - 44;
	}

	public static int fireX()
	{
		return CScreen.w - GameScr.padShotRight - 52;
	}

	public MyVector vGift = new MyVector("vGift");

	/// <summary>
	/// Starts off-screen; setWin sets it to half the screen height for the reward float.
	/// </summary>
	private int moneyY = -100;

	public MyVector airplanes = new MyVector(string.Empty);

	public string text = string.Empty;

	public string strYourTurn = string.Empty;

	private int speedUTurn = 10;

	/// <summary>
	/// Banner x starts at -82, its hidden position.
	/// </summary>
	private int xUTurn = -82;

	private int yUTurn = 50;

	private int rightt = 1;

	private int up = 2;

	private int down = 3;

	public string strMoney = string.Empty;

	private static int WIDTH = 1000;

	public static int HEIGHT = 1000;

	public static GameScr instance;

	public static Image logoGame;

	public static Image box0;

	public static Image box1;

	public static Image imgChat;

	public static Image focus;

	public static Image crosshair;

	public static Image imgIcon;

	public static Image wind0;

	public static Image wind2;

	public static Image arrowKey;

	public static Image ban;

	public static Image function;

	public static Image list1;

	public static Image imgSoft;

	public static Image imgBar;

	public static Image zoom0;

	public static Image zoom2;

	public static Image zoom3;

	public static Image angle0;

	public static Image angle1;

	public static Image skill;

	public static Image skill2;

	public static Image skip;

	public static Image kimGio;

	public static Image btnMenu;

	public static Image daythung;

	public static Image imgHandThang;

	public static Image imgDamage;

	public static Image imgWin;

	public static Image imgLose;

	public static Image imgDraw;

	public static Image imgWinFlare;

	public static Image imgBlack;

	public static Image imgExp;

	public static Image imgTurn;

	public static Image imgNuoc;

	public static Image imgMatNuoc;

	/// <summary>
	/// Built from imgMatNuoc in 24x24 frames by initImage.
	/// </summary>
	public static FrameImage imgFrMatNuoc;

	public static Image[] imgPointer;

	/// <summary>
	/// Marker positions filled in initGame, indexed by curFocus.
	/// </summary>
	public static int[][] focusCoor;

	public static bool isLoadData = false;

	public static bool isLoadItem = false;

	public static bool isLoadMapData = false;

	public int tFocus;

	/// <summary>
	/// Offset used to place the bag list off-screen and to position its focus marker.
	/// </summary>
	public static int hBalo = 184;

	public static MyVector timeBombs = new MyVector("time bomb");

	/// <summary>
	/// Which touch control is highlighted; -1 means none. update clears it after 10 frames, except
	/// 4.
	/// </summary>
	public static int curFocus = -1;

	public static int tickCount = 0;

	public static sbyte ID_Turn = 0;

	public static bool isDarkEffect = false;

	public static int s_iPlane_x = -1;

	public static int s_iPlane_y = -1;

	public static int s_iBombTargetX = -1;

	/// <summary>
	/// Touch pad margins used by padTop, fireX and the move pad position.
	/// </summary>
	public static int padLift = 30;

	public static int padMoveX = 45;

	public static int padShotRight = 45;

	public static bool whiteEffect;

	public static bool electricEffect;

	public static bool electricEffect2;

	public static bool freezeEffect;

	public static bool suicideEffect;

	public static bool poisonEffect;

	public bool nukeEffect;

	public static ItemOptionTemplate[] iOptionTemplates;

	public int tN;

	public int tW;

	public int wE;

	public int xE;

	/// <summary>
	/// Shared frame counter for the electric, freeze, suicide and poison effects.
	/// </summary>
	public int tE;

	public static int xNuke;

	public static int yNuke;

	public static int yElectric;

	public static int xElectric;

	public static int xFreeze;

	public static int yFreeze;

	public static int xSuicide;

	public static int ySuicide;

	public static int xPoison;

	public static int yPoison;

	public static EffectCharPaint[] efs;

	public static MM mm;

	public static PM pm;

	public static Camera cam;

	public static BM bm;

	/// <summary>
	/// Empty while the match runs; holds the result text once setWin runs.
	/// </summary>
	public static string res = string.Empty;

	public static MyVector exs;

	public static SmokeManager sm;

	public static CTime time;

	public static int windx;

	public static int windy;

	private int teamSize;

	private int mapID;

	public static bool trainingMode;

	private Image pause;

	public static Image s_imgAngle;

	public static Image frBarHP0;

	public static Image frBarHP1;

	public static Image frBarPow0;

	public static Image frBarPow1;

	public static Image frBarPow2;

	public static Image frBarPow20;

	public static Image frBarPow21;

	public static Image frBarPow22;

	public static Image frAngryBar0;

	public static Image frAngryBar1;

	public static Image frAngryBar2;

	public static Image frBack0;

	public static Image frBack1;

	public static Image frBack2;

	public static Image frBarHP2;

	public static FrameImage s_frWind;

	public static sbyte room;

	public static sbyte board;

	private int exp;

	private short luong;

	private int xu;

	private int moneyBonus2;

	private int moneyY2;

	private bool isMoney2Fly;

	private int whoGetMoney2;

	private bool isMoneyFly;

	public bool isSelectItem;

	public static int curItemSelec = 0;

	public static sbyte myIndex;

	public static MyVector chatList = new MyVector("charList");

	/// <summary>
	/// Frames a chat line stays on screen; show sets it to 80 or 160.
	/// </summary>
	private static int MAX_CHAT_DELAY = 140;

	private static int chatDelay = 0;

	/// <summary>
	/// Key labels drawn under play-item slots 0 to 4 on key devices.
	/// </summary>
	private static string[] KEY = new string[]
	{
		"1",
		"3",
		"7",
		"9",
		"#",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	public static sbyte[] num = new sbyte[8];

	private Command cmdClose;

	private Command cmdEndGame;

	private int bgID;

	public bool isSplash;

	private int ySplash;

	public int startTime;

	private int chatWait = 0;

	private bool isChat;

	private bool isHold;

	private int ptLastDownX;

	private int ptLastDownY;

	private int ptFirstDownX;

	private int ptFirstDownY;

	private int ptDownTime;

	public int iFreeMode;

	public bool isFly;

	public int xFly;

	public int yFly;

	public int tFly;

	public static bool iconOn = false;

	public static int trainingStep = 0;

	public static bool isUpdateHP = false;

	private int tList = 0;

	private int tListStart = 0;

	private int hList = 0;

	private int winddx;

	private int winddy;

	/// <summary>
	/// These two images load when the type is first initialised, not in initImage.
	/// </summary>
	public static Image imgLbtn2 = CCanvas.loadImage("/gui2/btnl2.png");

	public static Image imgLbtnFocus2 = CCanvas.loadImage("/gui2/btnlf2.png");

	private int iFramePointer;

	private int nhun;

	public bool isOpenUTurn = false;

	private int tUTurn;

	public static short ySea = 0;

	/// <summary>
	/// -1000 switches the rising sea off.
	/// </summary>
	public static short yToSea = -1000;

	public static short dxx = 0;

	private int leftt = 0;

	public static bool cantSee;

	public sbyte whoCantSee;

	public static int[] nexPlayerIndex;

	public static int[] currSpeed;

	public static AnimateEffect aniBack;

	public static AnimateEffect aniFront;

	/// <summary>
	/// Bag indices for the in-match item row; -1 marks a used slot.
	/// </summary>
	private static int[] playItem;

	private static int curMaxItem;

	public static bool isPlayItem;

	/// <summary>
	/// Blast radius and its growth step; a negative tPower means the fade countdown.
	/// </summary>
	public int tPower;

	public int xPower;

	public int yPower;

	public int dxPower;

	public static int windAngle = 0;

	public static int windPower = 0;

	public int t1;

	public int t2;

	public int dem;

	private bool b;

	private int tShowMoney;

	private int flareAngle;

	private int yWin;

	private int yWinTop;

	private int tDelay;

	private int[] xGiftPos;

	private short[] gift;

	private Hint hint;

	public static int vData;

	public static int vcData;

	public static int vcItem;

	public static int vItem;

	public static int vMap;

	public static int vcMap;

	public static sbyte vMiniMap;

	public static int vcMiniMap;

	public static int vcBig;

	public static sbyte vBig;

	public static bool isNewClanMessage;

	public static bool isDrawChat = false;

	public sbyte whoNext;

	public int xNext;

	public int yNext;

	private bool isExploreAll;
}
