/*
 * Keeps the battle's players in the static slot array p, with curP naming the slot whose turn it
 * is and curUpdateP the slot being processed; a second array, p2, is driven by the update2, paint2
 * and other …2 methods. initPlayer fills slots from per-slot server arrays. Each tick, update runs
 * every player, packs the positions of players flagged to report into npXsend, npYsend and
 * npNumSend, and sends the shoot and hole results once BM.allSendENDSHOOT is set and nobody is
 * falling. setNextPlayer resets the incoming player and the turn banner, while paint and
 * drawTargetDot draw players and edge markers. init must run before initPlayer, update or
 * getXYResult, because it allocates the arrays they write.
 */
using System;
using System.Linq;
using UnityEngine;

	public class PM
	{
		public void init()
		{
			// Sizes each buffer by MAX_PLAYER (100), so getXYResult, which loops over p.Length,
			// stays in range only while p has at most that many slots.
			PM.npXsend = new int[PM.MAX_PLAYER];
			PM.npYsend = new int[PM.MAX_PLAYER];
			PM.npNumSend = new int[PM.MAX_PLAYER];
			PM.xPResult = new short[PM.MAX_PLAYER];
			PM.yPResult = new short[PM.MAX_PLAYER];
		}

		/// <summary>
		/// Empties every slot but keeps the array's length, so later lookups scan the same number
		/// of null entries.
		/// </summary>
		public static void clearPlayer()
		{
			for (int i = 0; i < PM.p.Length; i++)
			{
				PM.p[i] = null;
			}
			PrepareScr.currLevel = 0;
		}

		/// <summary>
		/// Reads only the first 8 slots, and reads the argument arrays only for occupied slots. A
		/// slot whose maxHP entry is 0 is emptied rather than set up. Even slots get team colour 0
		/// and 2 as init's fourth argument; odd slots get colour 1 and 0. Clearing yourTurnShown
		/// makes the next local turn show the first banner again.
		/// </summary>
		public void initPlayer(short[] pX, short[] pY, short[] maxHP, short[] currHP, short[] maxMove)
		{
			this.yourTurnShown = false;
			this.playerCount = 0;
			this.allCount = 0;
			int slotCount = 8;
			for (int i = 0; i < slotCount; i++)
			{
				if (PM.p[i] != null && maxHP[i] == 0)
				{
					PM.p[i] = null;
				}
				if (PM.p[i] != null && maxHP[i] != 0)
				{
					// A player is passed with isCom true whenever its IDDB differs from the local
					// account's IDDB.
					bool isCom = MyMidlet.myInfo.IDDB != PM.p[i].IDDB;
					PM.p[i].init((int)pX[i], (int)pY[i], isCom, (i % 2 == 0) ? 2 : 0, (int)maxHP[i], (int)maxMove[i]);
					PM.p[i].hp = (int)currHP[i];
					// Integer steps: hp 60 of maxhp 200 gives 60*100/200 = 30, then 30*25/100 = 7.
					PM.p[i].hpRectW = PM.p[i].hp * 100 / PM.p[i].maxhp * 25 / 100;
					CRes.outz("o day gan hp = " + PM.p[i].hp.ToString() + "---------------------------------------------------------------");
					PM.p[i].index = (sbyte)i;
					PM.p[i].teamColor = (sbyte)((i % 2 == 0) ? 0 : 1);
					PM.p[i].isRunSpeed = false;
					CRes.outz(string.Concat(new string[]
					{
						"px thu ",
						i.ToString(),
						" = ",
						PM.p[i].x.ToString(),
						" px next= ",
						PM.p[i].nextx.ToString(),
						" iscom= ",
						isCom.ToString(),
						"-----------------------------------------------------------------------------------"
					}));
					this.playerCount++;
				}
			}
			CRes.outz("PLAYER COUNT= " + this.playerCount.ToString());
			// allCount starts as the living player count, and initBoss later adds the boss count
			// to it.
			this.allCount = this.playerCount;
			// Resets the first 8 send entries, with positions set to -1 and each slot number
			// pointing at itself.
			for (int i = 0; i < slotCount; i++)
			{
				PM.npXsend[i] = -1;
				PM.npYsend[i] = -1;
				PM.npNumSend[i] = i;
			}
		}

		/// <summary>
		/// Returns the first matching name, or an empty string when no slot has that IDDB.
		/// </summary>
		public string getPlayerNameFromID(int id)
		{
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null && PM.p[i].IDDB == id)
				{
					return PM.p[i].name;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Adds the number of pending bossInfos entries to allCount and then empties that list, so
		/// a second call adds nothing until the list is refilled.
		/// </summary>
		public void initBoss(short[] bX, short[] bY)
		{
			CRes.outz("HERE 6");
			this.allCount += CCanvas.prepareScr.bossInfos.size();
			CRes.outz("HERE 7");
			CCanvas.prepareScr.bossInfos.removeAllElements();
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null)
				{
					CRes.outz("i player= " + i.ToString());
				}
			}
		}

		/// <summary>
		/// Empty slots get -1 in both arrays. Positions are cast to short, so values outside the
		/// short range wrap.
		/// </summary>
		public static void getXYResult()
		{
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null)
				{
					PM.xPResult[i] = (short)PM.p[i].x;
					PM.yPResult[i] = (short)PM.p[i].y;
				}
				else
				{
					PM.xPResult[i] = -1;
					PM.yPResult[i] = -1;
				}
			}
		}

		/// <summary>
		/// Returns the array position of the first player with that IDDB, or -1.
		/// </summary>
		public static int getIndexByIDDB(int iddb)
		{
			for (int i = 0; i < PM.p.Length; i++)
			{
				CPlayer cplayer = PM.p[i];
				if (cplayer != null && cplayer.IDDB == iddb)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns null for an empty slot, but curP must be a valid slot index.
		/// </summary>
		public static CPlayer getCurPlayer()
		{
			if (PM.p[(int)PM.curP] != null)
			{
				return PM.p[(int)PM.curP];
			}
			return null;
		}

		/// <summary>
		/// Indexes p directly, so unlike getPlayerByIndex an out-of-range myIndex throws instead of
		/// yielding null.
		/// </summary>
		public static CPlayer getMyPlayer()
		{
			return PM.p[(int)GameScr.myIndex];
		}

		/// <summary>
		/// Any exception in the lookup, such as a negative or too-large index or a null p, yields
		/// null.
		/// </summary>
		public static CPlayer getPlayerByIndex(int index)
		{
			CPlayer result;
			try
			{
				result = PM.p[index];
			}
			catch (Exception)
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Same as getPlayerByIndex but for p2.
		/// </summary>
		public static CPlayer getPlayerByIndex2(int index)
		{
			CPlayer result;
			try
			{
				result = PM.p2[index];
			}
			catch (Exception)
			{
				result = null;
			}
			return result;
		}

		public static CPlayer getPlayerByIDDB(int IDDB)
		{
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null && PM.p[i].IDDB == IDDB)
				{
					return PM.p[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Matches the player's stored index field, not its array position. initPlayer sets that
		/// field to the slot number, but addPlayer leaves it as it was.
		/// </summary>
		public static CPlayer findPlayerByIndex(int index)
		{
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null && (int)PM.p[i].index == index)
				{
					return PM.p[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Forwards input only to the local player, whose slot must be occupied.
		/// </summary>
		public void input()
		{
			PM.p[(int)GameScr.myIndex].input();
		}

		/// <summary>
		/// Steps only on even game ticks. tKC runs 1 to 9 and then wraps to 0, which also zeroes
		/// deltaYKC. Over one 10-step cycle deltaYKC goes 1,2,3,4,5,4,3,2,1,1, since the wrap step
		/// itself counts as tKC 0 and adds one.
		/// </summary>
		public void flyAnimation()
		{
			if (CCanvas.gameTick % 2 == 0)
			{
				PM.tKC++;
				if (PM.tKC == 10)
				{
					PM.deltaYKC = 0;
					PM.tKC = 0;
				}
				if (PM.tKC <= 5)
				{
					PM.deltaYKC++;
					return;
				}
				PM.deltaYKC--;
			}
		}

		/// <summary>
		/// curUpdateP is set before each call so that isMyPlayerUpdate can tell which slot is
		/// running.
		/// </summary>
		public void updateFrame()
		{
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null)
				{
					PM.curUpdateP = i;
					PM.p[i].updateFrameStand();
				}
			}
		}

		/// <summary>
		/// While the turn timer runs and no splash is up, nextTurnTimer counts down once per call,
		/// and nhun cycles 0 to 5 on even ticks to bob the turn hand that paint draws.
		/// </summary>
		public void update()
		{
			if (this.nextTurnTimer > 0 && !CCanvas.gameScr.isSplash)
			{
				this.nextTurnTimer--;
				if (CCanvas.gameTick % 2 == 0)
				{
					PM.nhun++;
					if (PM.nhun > 5)
					{
						PM.nhun = 0;
					}
				}
			}
			// sendCount packs the players flagged to report into the front of the send arrays; entries
			// past sendCount keep their earlier values.
			sbyte sendCount = 0;
			bool anyFalling = false;
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null)
				{
					PM.curUpdateP = i;
					// curUpdateP is set first so the player's own update can ask isMyPlayerUpdate.
					PM.p[i].update();
					if (PM.p[i].isAllowSendPosAfterShoot)
					{
						PM.npNumSend[(int)sendCount] = i;
						PM.npXsend[(int)sendCount] = PM.p[i].x;
						PM.npYsend[(int)sendCount] = PM.p[i].y;
						sendCount += 1;
					}
					// A falling player in state 5 does not hold back the shot result.
					if (PM.p[i].falling && PM.p[i].state != 5)
					{
						anyFalling = true;
					}
				}
			}
			this.flyAnimation();
			// Results go out only after every shot has ended and no player is still falling;
			// clearing allSendENDSHOOT makes this happen once per shot. Slot curP must be occupied
			// here.
			if (BM.allSendENDSHOOT && !anyFalling)
			{
				GameService.gI().shootResult();
				CPlayer.isShooting = false;
				PM.getCurPlayer().shootFrame = false;
				BM.allSendENDSHOOT = false;
				GameService.gI().holeInfo(MM.vHoleInfo);
			}
		}

		/// <summary>
		/// Takes the first empty slot among the first MAX_PLAYER slots. If none is free, p1 is
		/// dropped and not counted.
		/// </summary>
		public void addPlayer(CPlayer p1)
		{
			for (int i = 0; i < PM.MAX_PLAYER; i++)
			{
				if (PM.p[i] == null)
				{
					PM.p[i] = p1;
					this.playerCount++;
					return;
				}
			}
		}

		/// <summary>
		/// Unlike update, nhun advances on every even tick here, whatever nextTurnTimer holds.
		/// </summary>
		public void update2()
		{
			if (CCanvas.gameTick % 2 == 0)
			{
				PM.nhun++;
				if (PM.nhun > 5)
				{
					PM.nhun = 0;
				}
			}
			for (int i = 0; i < PM.p2.Length; i++)
			{
				if (PM.p2[i] != null)
				{
					PM.curUpdateP = i;
					PM.p2[i].update2();
				}
			}
		}

		/// <summary>
		/// Level and clan icons sit 17 pixels left and right of the player's x when GameScr.iconOn
		/// is set.
		/// </summary>
		public void paint2(mGraphics g)
		{
			for (int i = 0; i < PM.p2.Length; i++)
			{
				if (PM.p2[i] != null)
				{
					PM.p2[i].paint2(g);
					if (GameScr.iconOn)
					{
						PM.p2[i].paintLevel(g, PM.p2[i].x - 17, PM.p2[i].y - 67);
						PM.p2[i].paintClanIcon(g, PM.p2[i].x + 17, PM.p2[i].y - 62);
					}
				}
			}
		}

		public static int getIndexByIDDB2(int iddb)
		{
			for (int i = 0; i < PM.p2.Length; i++)
			{
				CPlayer cplayer = PM.p2[i];
				if (cplayer != null && cplayer.IDDB == iddb)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Uses GameScrRPG.myIndex and returns null when it runs past the end of p2.
		/// </summary>
		public static CPlayer getMyPlayer2()
		{
			if ((int)Assets.src.rpg.GameScrRPG.myIndex >= PM.p2.Length)
			{
				return null;
			}
			return PM.p2[(int)Assets.src.rpg.GameScrRPG.myIndex];
		}

		public static CPlayer getPlayerByIDDB2(int IDDB)
		{
			for (int i = 0; i < PM.p2.Length; i++)
			{
				if (PM.p2[i] != null && PM.p2[i].IDDB == IDDB)
				{
					return PM.p2[i];
				}
			}
			return null;
		}

		/// <summary>
		/// An empty or invalid slot counts as not on land; otherwise the map is asked about the
		/// player's current x and y.
		/// </summary>
		public static bool isLand(sbyte index)
		{
			CPlayer playerByIndex = PM.getPlayerByIndex((int)index);
			return playerByIndex != null && GameScr.mm.isLand(playerByIndex.x, playerByIndex.y);
		}

		/// <summary>
		/// Uses three passes, so everything paintBiaMo draws lies under every player body and the
		/// crosshair lies on top. A player is drawn when its x is within 75 of the visible screen
		/// width. With GameScr.cantSee set, only the local player is drawn.
		/// </summary>
		public void paint(mGraphics g)
		{
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null && PM.p[i].x + 75 > Camera.x && PM.p[i].x - 75 < Camera.x + CScreen.w && (!GameScr.cantSee || i == GameScr.myIndex))
				{
					PM.p[i].paintBiaMo(g);
				}
			}
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null)
				{
					if (PM.p[i].x + 75 > Camera.x && PM.p[i].x - 75 < Camera.x + CScreen.w)
					{
						if (GameScr.cantSee)
						{
							if (i == GameScr.myIndex)
							{
								PM.p[i].paint(g);
								if (GameScr.iconOn)
								{
									PM.p[i].paintLevel(g, PM.p[i].x - 17, PM.p[i].y - 67);
								}
							}
						}
						else
						{
							PM.p[i].paint(g);
							if (GameScr.iconOn)
							{
								PM.p[i].paintLevel(g, PM.p[i].x - 17, PM.p[i].y - 67);
							}
						}
					}
					// The turn hand is drawn while nextTurnTimer is positive, even for an
					// off-screen player, and nhun raises it by 0 to 5.
					if ((int)PM.p[i].index == (int)PM.curP && !CCanvas.gameScr.isSplash && this.nextTurnTimer > 0)
					{
						g.drawImage(GameScr.imgHandThang, PM.p[i].x, PM.p[i].y - 71 + PM.nhun, 3, false);
					}
				}
			}
			for (int i = 0; i < PM.p.Length; i++)
			{
				// The crosshair appears only for the local player during their own turn, and not
				// in state 8.
				if (PM.p[i] != null && GameScr.pm.isYourTurn() && GameScr.myIndex == PM.p[i].index && PM.p[i].state != 8)
				{
					PM.p[i].paintCrosshair(g);
				}
			}
		}

		/// <summary>
		/// Each call advances c through f, so dot frames come from source rows 0, 9, 18 and 9.
		/// Players hidden, invisible or in state 5 get no marker. A marker is drawn only when the
		/// player lies outside the margins, with its position clamped to the edge. For example, x =
		/// Camera.x-100 at mid-height clamps to Camera.x+5, and since the strict test x &gt;
		/// Camera.x+5 then fails, the marker shows at the left edge.
		/// </summary>
		public void drawTargetDot(mGraphics g)
		{
			this.c++;
			if (this.c > this.f.Length - 1)
			{
				this.c = 0;
			}
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null && PM.p[i].state != 5 && !PM.p[i].isInvisible)
				{
					bool drawMarker = true;
					int markerX = PM.p[i].x;
					int markerY = PM.p[i].y - CPlayer.pH / 2;
					if (markerX < Camera.x + 5)
					{
						markerX = Camera.x + 5;
					}
					else if (markerX > Camera.x + CScreen.w - 10)
					{
						markerX = Camera.x + CScreen.w - 10;
					}
					else if (markerY > Camera.y + 20 && markerY < Camera.y + CScreen.h - 30)
					{
						drawMarker = false;
					}
					if (markerY < Camera.y + 20)
					{
						markerY = Camera.y + 20;
					}
					else if (markerY > Camera.y + CScreen.h - 30)
					{
						markerY = Camera.y + CScreen.h - 30;
					}
					else if (markerX > Camera.x + 5 && markerX < Camera.x + CScreen.w - 10)
					{
						drawMarker = false;
					}
					if (drawMarker)
					{
						g.drawRegion(PM.dot, 0, 9 * this.f[this.c], 9, 9, 0, markerX, markerY, 3, false);
					}
				}
			}
		}

		public bool isYourTurn()
		{
			return PM.curP == GameScr.myIndex;
		}

		public bool isMyPlayerUpdate()
		{
			return PM.curUpdateP == (int)GameScr.myIndex;
		}

		/// <summary>
		/// nextTurnTimer and isStopFire are reset before the early returns. When GameScr.res is
		/// non-empty or the slot is empty, curP stays unchanged.
		/// </summary>
		public void setNextPlayer(sbyte whoNext, int X, int Y)
		{
			CPlayer.isStopFire = false;
			this.nextTurnTimer = 100;
			CRes.outz(string.Concat(new string[]
			{
				"SET NEXT PLAYER ",
				whoNext.ToString(),
				"X= ",
				X.ToString(),
				" Y= ",
				Y.ToString(),
				"------------------------------------"
			}));
			if (GameScr.res != string.Empty)
			{
				return;
			}
			if (PM.p[(int)whoNext] == null)
			{
				return;
			}
			PM.p[(int)whoNext].active = true;
			// The unconditional state reset below sets state to 0 in every case, so this check
			// decides only whether updateFrameAngle runs.
			if (PM.p[(int)whoNext].state != 8)
			{
				PM.p[(int)whoNext].state = 0;
				PM.p[(int)whoNext].updateFrameAngle();
			}
			PM.p[(int)whoNext].movePoint = 0f;
			PM.p[(int)whoNext].itemUsed = -1;
			PM.p[(int)whoNext].isSecondPower = false;
			PM.p[(int)whoNext].isHoldFire = false;
			PM.p[(int)whoNext].state = 0;
			PM.p[(int)whoNext].force = 0f;
			PM.p[(int)whoNext].force_2 = 0f;
			PM.p[(int)whoNext].isSecondPower = false;
			// The player snaps to the server-given position for the new turn.
			PM.p[(int)whoNext].x = X;
			PM.p[(int)whoNext].y = Y;
			PM.p[(int)whoNext].updateAngry(PM.p[(int)whoNext].currAngry);
			if (CCanvas.isTouch)
			{
				PM.p[(int)whoNext].isMoveAvenger = false;
			}
			else
			{
				PM.p[(int)whoNext].isMoveAvenger = true;
			}
			if (PM.p[(int)GameScr.myIndex] != null)
			{
				PM.p[(int)GameScr.myIndex].isUsedItem = false;
			}
			if (PM.p[(int)whoNext].isUsedItem)
			{
				PM.p[(int)whoNext].isUsedItem = false;
			}
			// Players in state 5 keep isAllowSendPosAfterShoot, so update keeps reporting them.
			// The local player sends its position once, and chophepGuiUpdateXY stops later turns
			// from sending it again.
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null)
				{
					PM.p[i].shootFrame = false;
					if (PM.p[i].state != 5)
					{
						PM.p[i].isAllowSendPosAfterShoot = false;
					}
					BM.nBum = 0;
					if ((int)((sbyte)i) == (int)GameScr.myIndex && !PM.p[i].chophepGuiUpdateXY)
					{
						GameService.gI().requiredUpdateXY((short)PM.p[i].x, (short)PM.p[i].y);
						PM.p[i].chophepGuiUpdateXY = true;
					}
				}
			}
			GameScr.time.resetTime();
			// A repeated local turn shows yourTurn2 after yourTurn has been shown once; initPlayer
			// clears yourTurnShown.
			if (PM.curP == whoNext && (int)PM.curP == (int)GameScr.myIndex)
			{
				if (this.yourTurnShown)
				{
					CCanvas.gameScr.strYourTurn = L.yourTurn2();
				}
				else
				{
					CCanvas.gameScr.strYourTurn = L.yourTurn();
					this.yourTurnShown = true;
				}
				CCanvas.gameScr.isOpenUTurn = true;
				PM.curP = whoNext;
			}
			else
			{
				// curP changes first so isYourTurn sees the new owner. This branch shows the first
				// banner without setting yourTurnShown.
				PM.curP = whoNext;
				if (GameScr.pm.isYourTurn())
				{
					CCanvas.gameScr.strYourTurn = L.yourTurn();
					CCanvas.gameScr.isOpenUTurn = true;
				}
			}
			// The camera follows the incoming player.
			GameScr.cam.setPlayerMode(whoNext);
			if (GameScr.pm.isYourTurn())
			{
				// On the local player's turn, items are enabled and that player's special and
				// cannon flags are cleared.
				GameScr.isPlayItem = true;
				PM.p[(int)whoNext].isHawlSpecial = false;
				PM.p[(int)whoNext].isUltronSpecial = false;
				PM.p[(int)whoNext].isThorSpecial = false;
				PM.p[(int)whoNext].isLokiSpecial = false;
				PM.p[(int)whoNext].isCannonReady = false;
				PM.p[(int)whoNext].isCannonArmed = false;
				PM.p[(int)whoNext].isXeGioReady = false;
				PM.p[(int)whoNext].isThorHammer = false;
			}
			else
			{
				GameScr.isPlayItem = false;
			}
			CRes.outz("Next Player");
			if (CCanvas.menu.showMenu)
			{
				CCanvas.menu.showMenu = false;
			}
		}

		/// <summary>
		/// Sets a target with tMove 0 so the player's own update moves it there. For the local
		/// player, the target is also passed to resetLastUpdateXY.
		/// </summary>
		public void movePlayer(int whoMove, short x, short y)
		{
			CRes.outz(string.Concat(new string[]
			{
				"LAST X= ",
				PM.p[whoMove].x.ToString(),
				"nexx=  ",
				x.ToString(),
				" Last y= ",
				PM.p[whoMove].y.ToString(),
				"next y= ",
				y.ToString()
			}));
			PM.p[whoMove].nextx = (int)x;
			PM.p[whoMove].nexty = (int)y;
			PM.p[whoMove].isMove = true;
			PM.p[whoMove].tMove = 0;
			if (whoMove == (int)GameScr.myIndex)
			{
				PM.p[whoMove].resetLastUpdateXY((int)x, (int)y);
			}
		}

		/// <summary>
		/// Same as movePlayer but acts on p2.
		/// </summary>
		public void movePlayer2(int whoMove, short x, short y)
		{
			PM.p2[whoMove].nextx = (int)x;
			PM.p2[whoMove].nexty = (int)y;
			PM.p2[whoMove].isMove = true;
			PM.p2[whoMove].tMove = 0;
			if (whoMove == (int)GameScr.myIndex)
			{
				PM.p2[whoMove].resetLastUpdateXY((int)x, (int)y);
			}
		}

		public void flyTo(int whoFly, short xF, short yF)
		{
			PM.p[whoFly].flyToPoint((int)xF, (int)yF);
		}

		/// <summary>
		/// Moves without animation, setting the current, next and last positions to the same point.
		/// </summary>
		public void updatePlayerXY(int whoUpdateXY, short x, short y)
		{
			PM.p[whoUpdateXY].x = (int)x;
			PM.p[whoUpdateXY].y = (int)y;
			PM.p[whoUpdateXY].nextx = (int)x;
			PM.p[whoUpdateXY].lastx = x;
			PM.p[whoUpdateXY].nexty = (int)y;
			PM.p[whoUpdateXY].lasty = y;
			if (whoUpdateXY == (int)GameScr.myIndex)
			{
				PM.p[whoUpdateXY].resetLastUpdateXY((int)x, (int)y);
			}
		}

		/// <summary>
		/// Every player is deactivated, and setWin runs only for living players (hp &gt; 0) whose
		/// team matches teamWin through the TEAM_GREEN or TEAM_YELLOW comparison.
		/// </summary>
		public void setPlayerAfterSetWin(bool teamWin)
		{
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null)
				{
					PM.p[i].active = false;
					if (PM.p[i].hp > 0)
					{
						if (PM.p[i].team == CPlayer.TEAM_GREEN && teamWin == CPlayer.TEAM_GREEN)
						{
							PM.p[i].setWin();
						}
						else if (PM.p[i].team == CPlayer.TEAM_YELLOW && teamWin == CPlayer.TEAM_YELLOW)
						{
							PM.p[i].setWin();
						}
						if ((int)((sbyte)i) == (int)GameScr.myIndex)
						{
							CRes.outz("After Set Win");
						}
					}
				}
			}
		}

		/// <summary>
		/// Deactivates every player and calls setWin for none.
		/// </summary>
		public void setPlayerAfterDraw()
		{
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null)
				{
					PM.p[i].active = false;
					if ((int)((sbyte)i) == (int)GameScr.myIndex)
					{
						CRes.outz("After Draw");
					}
				}
			}
		}

		/// <summary>
		/// Length of the arrays that init allocates.
		/// </summary>
		public static int MAX_PLAYER = 100;

		/// <summary>
		/// Loaded during static initialisation; frames are 9 by 9 and stacked vertically, chosen
		/// through f.
		/// </summary>
		public static Image dot = CCanvas.loadImage("/gui2/target.png");

		public static int NUMB_PLAYER;

		/// <summary>
		/// Main battle slots, indexed by curP, GameScr.myIndex and server slot numbers.
		/// </summary>
		public static CPlayer[] p;

		/// <summary>
		/// Separate slot array used by the …2 methods.
		/// </summary>
		public static CPlayer[] p2;

		/// <summary>
		/// Only the first sendCount entries are refreshed by each update.
		/// </summary>
		public static int[] npXsend;

		public static int[] npYsend;

		public static int[] npNumSend;

		/// <summary>
		/// Slot whose turn it is; setNextPlayer changes it.
		/// </summary>
		public static sbyte curP;

		public static int curUpdateP;

		/// <summary>
		/// Ping-pong frame order for the target dot.
		/// </summary>
		private int[] f = new int[]
		{
			0,
			1,
			2,
			1
		};

		public static short[] xPResult;

		public static short[] yPResult;

		/// <summary>
		/// Counted up by initPlayer and addPlayer.
		/// </summary>
		public int playerCount;

		public int allCount;

		private int planeX;

		private int planeY;

		public static int tKC;

		public static int deltaYKC;

		private int c;

		/// <summary>
		/// Set to 100 at each turn change and counted down in update; while it is positive, the
		/// turn hand is shown.
		/// </summary>
		public int nextTurnTimer;

		/// <summary>
		/// Vertical bob of 0 to 5 for the turn hand.
		/// </summary>
		public static int nhun;

		/// <summary>
		/// Lets a repeated local turn use the second banner text.
		/// </summary>
		private bool yourTurnShown;
	}
