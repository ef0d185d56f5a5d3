/*
 * Runs a top-down RPG world screen. The constructor sets up the player table, the shot pool, the
 * camera and the chest frames, and initGame loads the background and the tile maps. Each frame,
 * update advances the NPCs in the static vNpc list, the shots, the players, the effects and the
 * camera, and then clamps the camera to the map. input routes touches and keys to mail, the panel,
 * chat, clicks on NPCs or players, camera dragging and a 3x3 chest grid. paint draws the world
 * under the camera translation and then the screen-space HUD on top. perform receives the numeric
 * command ids raised by dialogs and menus and turns them into server requests or screen changes.
 */
using Assets.src.screen;

namespace Assets.src.rpg
{
	/// <summary>
	/// Acts as both the screen and the action listener for every Command it creates, so each id
	/// passed to new Command here comes back through perform.
	/// </summary>
	public class GameScrRPG: CScreen, IActionListener
	{
		/// <summary>
		/// CMapRPG.initMapImage runs before any CMapRPG is created. In low-graphics mode mapItem is
		/// not loaded, and paint checks both the graphics flag and null before drawing it.
		/// </summary>
		public void initGame()
		{
			BackgroundNew.loadBG(18);
			GameScr.sm = new SmokeManager();
			this.iEnemy = 0;
			CMapRPG.initMapImage();
			GameScrRPG.map = new CMapRPG();
			GameScrRPG.map.loadMap("map1");
			if (!BackgroundNew.lowGraphic)
			{
				GameScrRPG.mapItem = new CMapRPG();
				GameScrRPG.mapItem.loadMap("itemmap1");
			}
		}

		/// <summary>
		/// Returns either a slot index into PM.p2 or an npcId, so callers must check whether
		/// charFocus or npcFocus was set to know which one it is. With no target and at least one
		/// NPC, charFocus is cleared first, which forces the NPC branch below.
		/// </summary>
		public int nextTarget(int curTarget)
		{
			if (PM.getMyPlayer2().target == -1 && GameScrRPG.vNpc.size() > 0)
			{
				PM.getMyPlayer2().charFocus = null;
			}
			if (PM.getMyPlayer2().charFocus != null)
			{
				// Resumes the scan just after the current player slot and skips the local player
				// and any player whose state is 5; if no later player qualifies, focus falls back
				// to the first NPC.
				for (int i = 0; i < 100; i++)
				{
					if (i > curTarget && PM.p2[i] != null && PM.p2[i] != PM.getMyPlayer2() && PM.p2[i].state != 5)
					{
						PM.getMyPlayer2().charFocus = PM.p2[i];
						PM.getMyPlayer2().npcFocus = null;
						return i;
					}
				}
				if (GameScrRPG.vNpc.size() > 0)
				{
					Npc npc = (Npc)GameScrRPG.vNpc.elementAt(0);
					PM.getMyPlayer2().npcFocus = npc;
					PM.getMyPlayer2().charFocus = null;
					return npc.npcId;
				}
			}
			else
			{
				// If curTarget matches no NPC, currentIndex stays 0, so the search continues after the
				// first NPC.
				int currentIndex = 0;
                // With no NPCs and no player focus, returns -1 and leaves both focuses unchanged.
                if (GameScrRPG.vNpc.size() == 0)
				{
					return -1;
				}
                // When there is no current target or only one NPC, the first NPC is always chosen,
                // so a lone NPC never hands focus to the players from this branch.
                if (curTarget == -1 || GameScrRPG.vNpc.size() == 1)
				{
					Npc npc2 = (Npc)GameScrRPG.vNpc.elementAt(0);
					PM.getMyPlayer2().npcFocus = npc2;
					PM.getMyPlayer2().charFocus = null;
					return npc2.npcId;
				}
                for (int j = 0; j < GameScrRPG.vNpc.size(); j++)
				{
                    if (((Npc)GameScrRPG.vNpc.elementAt(j)).npcId == curTarget)
					{
						currentIndex = j;
						break;
					}
				}
                // Example: NPC ids [7, 9, 12]. curTarget 9 gives index 1, and the else branch
                // returns 12. curTarget 12 gives index 2, the last one, so focus moves to the
                // first eligible player slot, or wraps back to NPC 7 if there is none.
                if (currentIndex == GameScrRPG.vNpc.size() - 1)
				{
					for (int k = 0; k < 100; k++)
					{
						if (PM.p2[k] != null && PM.p2[k] != PM.getMyPlayer2() && PM.p2[k].state != 5)
						{
							PM.getMyPlayer2().charFocus = PM.p2[k];
							PM.getMyPlayer2().npcFocus = null;
							return k;
						}
					}
                    if (GameScrRPG.vNpc.size() > 0)
					{
                        Npc npc3 = (Npc)GameScrRPG.vNpc.elementAt(0);
						PM.getMyPlayer2().npcFocus = npc3;
						PM.getMyPlayer2().charFocus = null;
						return npc3.npcId;
					}
				}
				else
				{
                    // Picks the NPC directly after currentIndex; this branch only runs when
                    // currentIndex is not the last one, so a later NPC always exists.
                    for (int l = 0; l < GameScrRPG.vNpc.size(); l++)
					{
						if (l > currentIndex)
						{
                            Npc npc4 = (Npc)GameScrRPG.vNpc.elementAt(l);
							PM.getMyPlayer2().npcFocus = npc4;
							PM.getMyPlayer2().charFocus = null;
							return npc4.npcId;
						}
					}
				}
			}
			// Reached when a player was focused but no later player qualified and the NPC list is
			// empty.
			return -1;
		}

		/// <summary>
		/// Focuses the NPC nearest to the local player by straight-line distance; on a tie the
		/// earlier NPC wins because only a strictly smaller distance replaces the best one.
		/// Example: player at (0,0) and NPCs at (30,40) and (6,8) give distances 50 and 10, so
		/// index 1 is chosen. Null entries in vNpc are skipped.
		/// </summary>
		public int searchNearTarget()
		{
			int npcCount = 0;
			int bestDistance = 0;
			int bestIndex = 0;
			CPlayer myPlayer = PM.getMyPlayer2();
			for (int i = 0; i < GameScrRPG.vNpc.size(); i++)
			{
                Npc npc = (Npc)GameScrRPG.vNpc.elementAt(i);
				if (npc != null)
				{
					// npcCount counts the non-null NPCs seen so far. The first one sets the starting
					// best distance.
					npcCount++;
					int distance = Math.abs(Math.Sqrt((myPlayer.x - npc.x) * (myPlayer.x - npc.x) + (myPlayer.y - npc.y) * (myPlayer.y - npc.y)));
					if (npcCount == 1)
					{
						bestDistance = distance;
						bestIndex = i;
					}
					else if (distance < bestDistance)
					{
						bestDistance = distance;
						bestIndex = i;
					}
				}
			}
			if (npcCount > 0)
			{
                PM.getMyPlayer2().npcFocus = (Npc)GameScrRPG.vNpc.elementAt(bestIndex);
				PM.getMyPlayer2().charFocus = null;
                return ((Npc)GameScrRPG.vNpc.elementAt(bestIndex)).npcId;
			}
			// With no non-null NPC, both focuses are cleared and -1 is returned.
			PM.getMyPlayer2().charFocus = null;
			PM.getMyPlayer2().npcFocus = null;
			return -1;
		}

		/// <summary>
		/// A shot always starts at the local player's current position and is aimed at the player
		/// stored in PM.p2[target], so target must be a player slot index.
		/// </summary>
		public void createShot(sbyte type, int x, int y, int target)
		{
			if (target == -1)
			{
				return;
			}
			// If every slot is taken, slot stays 0 and slot 0 is replaced.
			int slot = 0;
			for (int i = 0; i < this.shots.Length; i++)
			{
				if (this.shots[i] == null)
				{
					slot = i;
					break;
				}
			}
			this.shots[slot] = new ShotRPG();
			this.shots[slot].set(type, PM.getMyPlayer2().x, PM.getMyPlayer2().y, 0, PM.p2[target]);
		}

		public void createEnemyAt(int xTile, int yTile)
		{
		}

		/// <summary>
		/// Counts the non-null slots in PM.p2 and subtracts one, so an empty table gives -1.
		/// </summary>
		public int nEnemy()
		{
			int count = 0;
			for (int i = 0; i < PM.p2.Length; i++)
			{
				if (PM.p2[i] != null)
				{
					count++;
				}
			}
			return count - 1;
		}

		/// <summary>
		/// Checks run in priority order and each one returns early. Chest mode takes over input
		/// completely. Then come the pointer-release hotspots, then NPC and player clicks, then the
		/// player's own input, then touch dragging, click timing and keys.
		/// </summary>
		public override void input()
		{
			if (PM.getMyPlayer2() == null)
			{
				return;
			}
			if (this.isChestScreen)
			{
				this.inputChest();
				return;
			}
			// Each hotspot clears isPointerJustRelease, so checkClick later in the same frame does
			// not also count that release as a tap. The hotspots are the mail icon (top-right,
			// 30x30 at y 20, only when mail exists), the left strip (26x66, opens the RPG panel)
			// and the top-right 35x20 chat button.
			if (CCanvas.isPointerJustRelease)
			{
				if (CCanvas.panel.nMail > 0 && !CCanvas.panel.isShow && CCanvas.isPointer(CCanvas.w - 30, 20, 30, 30) && CCanvas.isPointerClick)
				{
					CCanvas.isPointerClick = false;
					CCanvas.panel.setTypeMail();
					CCanvas.panel.show();
					CCanvas.isPointerJustRelease = false;
					return;
				}
				if (CCanvas.isPointer(0, 0, 26, 66) && !CCanvas.panel.isShow)
				{
					CCanvas.panel.setTypeRPG();
					CCanvas.panel.show();
                    GameScrRPG.curFocus = 3;
					CCanvas.isPointerJustRelease = false;
					return;
				}
				if (CCanvas.isPointer(CScreen.w - 35, 0, 35, 20))
				{
					if (CCanvas.currentDialog == null)
					{
						CCanvas.inputDlg = new InputDlg();
						CCanvas.inputDlg.setInfo("Chat", new Command(L.ok(), this, 1, null), new Command(L.close(), this, 4, null), TField.INPUT_TYPE_ANY);
						CCanvas.inputDlg.show();
						if (CCanvas.isTouch && mGraphics.zoomLevel > 1)
						{
							CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
						}
						if (Main.isWindowsPhone)
						{
							CCanvas.inputDlg.tfInput.setFocusWithKb(true);
							CCanvas.inputDlg.tfInput.cmdDoneAction = new Command(L.ok(), this, 1, null);
						}
                        GameScrRPG.curFocus = 1;
					}
					CCanvas.isPointerJustRelease = false;
					return;
				}
			}
			// A click that lands on an NPC or another player clears isPointerClick, so the avenger
			// move-to-point further down does not also treat it as a ground tap.
			if (CCanvas.isPointerClick)
			{
				for (int i = 0; i < GameScrRPG.vNpc.size(); i++)
				{
                    if (((Npc)GameScrRPG.vNpc.elementAt(i)).isClickNPC(CCanvas.px + Camera.x, CCanvas.py + Camera.y))
					{
						CCanvas.isPointerClick = false;
						break;
					}
				}
				for (int j = 0; j < 100; j++)
				{
					if (PM.p2[j] != null && !PM.p2[j].isMe && PM.p2[j].isClickChar(CCanvas.px + Camera.x, CCanvas.py + Camera.y))
					{
						CCanvas.isPointerClick = false;
						break;
					}
				}
			}
			PM.getMyPlayer2().input2();
            // curFocus 4, 5 and 6 stop input here, which skips camera dragging, click timing and
            // the panel key for this frame.
            if (GameScrRPG.curFocus == 5 || GameScrRPG.curFocus == 6 || GameScrRPG.curFocus == 4)
			{
				return;
			}
			if (CCanvas.isTouch)
			{
                // Dragging is disabled while the player is holding the angle or fire controls.
                if (PM.getMyPlayer2().isHoldAngle || PM.getMyPlayer2().isHoldFire)
				{
					return;
				}
				if (CCanvas.isPointerJustDown)
				{
					CCanvas.isPointerJustDown = false;
					this.ptDownTime = 0;
					this.ptLastDownX = (this.ptFirstDownX = CCanvas.px);
					this.ptLastDownY = (this.ptFirstDownY = CCanvas.py);
				}
				// Dragging moves the camera against the finger: a finger move of +10 px in x
				// changes Camera.dx2 by -10. It also switches the camera to mode 9 and restarts
				// the idle counter.
				if (CCanvas.isPointerDown)
				{
					int dx = CCanvas.px - this.ptLastDownX;
					int dy = CCanvas.py - this.ptLastDownY;
					this.iFreeMode = 0;
					Camera.mode = 9;
					this.ptLastDownX = CCanvas.px;
					this.ptLastDownY = CCanvas.py;
					this.ptDownTime++;
					Camera.dx2 -= dx;
					Camera.dy2 -= dy;
				}
				// Once the pointer is lifted in mode 9, 26 frames without touch (iFreeMode above
				// 25) return the camera to following the player.
				if (Camera.mode == 9 && !CCanvas.isPointerDown)
				{
					this.iFreeMode++;
					if (this.iFreeMode > 25)
					{
						this.iFreeMode = 0;
						Camera.setPlayerModeRPG();
					}
				}
				// The tap point is converted to world coordinates by adding the camera offset. The
				// release is consumed even when the player is frozen and does not move.
				if (PM.getMyPlayer2().isFlyAvenger() && CCanvas.isPointerJustRelease && CCanvas.isPointerClick)
				{
					if (!PM.getMyPlayer2().isFreeze)
					{
						PM.getMyPlayer2().xToNow = CCanvas.px + Camera.x;
						PM.getMyPlayer2().yToNow = CCanvas.py + Camera.y;
						PM.getMyPlayer2().isPointAvenger = true;
						PM.getMyPlayer2().state = 1;
						PM.getMyPlayer2().isMoveAvenger = true;
						Camera.setPlayerModeRPG();
					}
					CCanvas.isPointerJustRelease = false;
				}
			}
			this.checkClick();
			if (CCanvas.keyPressed[12])
			{
				CCanvas.panel.setTypeRPG();
				CCanvas.panel.show();
				CScreen.clearKey();
				return;
			}
			base.input();
		}

		/// <summary>
		/// Separates single taps from double taps with a 300 ms window. A release records its time
		/// and the camera position. A second release within 300 ms runs checkDoubleClick. If 300 ms
		/// pass with no second release, the pending tap is dropped and the single-click path runs
		/// unless it is disabled.
		/// </summary>
		private void checkClick()
		{
			if (CCanvas.currentDialog != null || PM.getMyPlayer2() == null)
			{
				return;
			}
			long now = mSystem.currentTimeMillis();
			if (this.lastSingleClick != 0L && now - this.lastSingleClick > 300L)
			{
				this.lastSingleClick = 0L;
				CCanvas.isPointerJustDown = false;
				if (!this.disableSingleClick)
				{
					this.checkSingleClick();
					CCanvas.isPointerClick = false;
				}
			}
			if (CCanvas.isPointerJustRelease)
			{
				// lastSingleClick is 0 when no tap is pending, so now - 0 is large and a first
				// release always goes to the else branch. Example: releases at 1000 and 1200 ms
				// form a double click. With only the first release, the first call after 1300 ms
				// takes the single-click path.
				if (now - this.lastSingleClick < 300L)
				{
					this.lastSingleClick = 0L;
					this.checkDoubleClick();
				}
				else
				{
					this.lastSingleClick = now;
					this.lastClickCMX = Camera.x;
					this.lastClickCMY = Camera.y;
				}
				CCanvas.isPointerJustRelease = false;
			}
		}

		private void checkSingleClick()
		{
		}

		/// <summary>
		/// The hit test uses the camera position saved at the first tap, so camera motion between
		/// the two taps does not shift it. Each hit box is 20 px wide and 40 px tall above the
		/// character's feet. Every hit fires doFireRPG. NPCs are tested after players, so a tap
		/// that hits both ends with npcFocus set and target holding the npcId.
		/// </summary>
		private void checkDoubleClick()
		{
			int i = CCanvas.px + this.lastClickCMX;
			int j = CCanvas.py + this.lastClickCMY;
			for (int k = 0; k < PM.p2.Length; k++)
			{
				if (PM.p2[k] != null && CRes.inRect(i, j, PM.p2[k].x - 10, PM.p2[k].y - 40, 20, 40))
				{
					PM.getMyPlayer2().charFocus = PM.p2[k];
					PM.getMyPlayer2().npcFocus = null;
					PM.getMyPlayer2().target = k;
					PM.p2[k].doFireRPG();
				}
			}
			for (int l = 0; l < GameScrRPG.vNpc.size(); l++)
			{
                Npc npc = (Npc)GameScrRPG.vNpc.elementAt(l);
				if (npc != null && CRes.inRect(i, j, npc.x - 10, npc.y - 40, 20, 40))
				{
					PM.getMyPlayer2().charFocus = null;
					PM.getMyPlayer2().npcFocus = npc;
					PM.getMyPlayer2().target = npc.npcId;
					npc.doFireRPG();
				}
			}
		}

		public override void update()
		{
			// The background time of day is refreshed every 300 game ticks.
			if (CCanvas.gameTick % 300 == 0)
			{
				BackgroundNew.reloadTimeOfDay();
			}
			BackgroundNew.updateCloud2();
			BackgroundNew.updateFog();
			for (int i = 0; i < GameScrRPG.vNpc.size(); i++)
			{
                ((Npc)GameScrRPG.vNpc.elementAt(i)).update();
			}
            // The touch focus highlight clears itself after 11 updates; curFocus 4 is exempt and
            // stays highlighted.
            if (GameScrRPG.curFocus != -1 && GameScrRPG.curFocus != 4)
			{
				this.tFocus++;
				if (this.tFocus > 10)
				{
					this.tFocus = 0;
                    GameScrRPG.curFocus = -1;
				}
			}
			// The tap-destination marker blinks for 8 updates, during which isPointerMove stays
			// false, and then it is hidden.
			if (PM.getMyPlayer2().isPointAvenger)
			{
				PM.getMyPlayer2().isPointerMove = false;
				this.iFramePointer++;
				if (this.iFramePointer > 7)
				{
					this.iFramePointer = 0;
					PM.getMyPlayer2().isPointAvenger = false;
				}
			}
			GameScrRPG.updateChat();
			this.updateHeadUpDisplay();
			// nhun cycles through 0 to 5 and advances once every 2 ticks.
			if (CCanvas.gameTick % 2 == 0)
			{
				this.nhun++;
				if (this.nhun > 5)
				{
					this.nhun = 0;
				}
			}
			// Shots marked sleep are set to null here, which frees their slots for createShot.
			for (int j = 0; j < this.shots.Length; j++)
			{
				if (this.shots[j] != null)
				{
					if (this.shots[j].sleep)
					{
						this.shots[j] = null;
					}
					else
					{
						this.shots[j].update();
					}
				}
			}
			GameScrRPG.pm.update2();
			GameScr.sm.update();
			EffecMn.update();
			this.cam.update();
			// Keeps the view 24 px inside the map edges. Example: pxh 600 and screen h 320 give a
			// vertical range of 226 to 576, and Max keeps the lower bound at 0 or above on small
			// maps.
			Camera.restrict(24, CMapRPG.pxw - 24, System.Math.Max(0, CMapRPG.pxh - 24 - CScreen.h - 30), CMapRPG.pxh - 24);
		}

		/// <summary>
		/// coolDownTime rises by 5 per update and is clamped at 100, so starting from 0 it fills in
		/// 20 updates.
		/// </summary>
		private void updateHeadUpDisplay()
		{
			if (this.coolDownTime < 100)
			{
				this.coolDownTime += 5;
			}
			if (this.coolDownTime > 100)
			{
				this.coolDownTime = 100;
			}
		}

		private void paintHeadUpDisplay(mGraphics g)
		{
		}

		/// <summary>
		/// Draws the movement pad and fire button at the pad row, the function icon at the
		/// top-right and the list icon at the top-left.
		/// </summary>
		public void paintTouch(mGraphics g, int x, int y)
		{
			g.drawImageScale(GameScr.arrowKey, GameScr.padMoveX, GameScr.padTop(), 91, 44, 0, false);
			g.drawImageScale(GameScr.ban, GameScr.fireX(), GameScr.padTop(), 52, 44, 0, false);
			g.drawImage(GameScr.function, CScreen.w, 0, CRes.TOP_RIGHT, false);
			g.drawImage(GameScr.list1, 0, 0, 0, false);
		}

        /// <summary>
        /// Draws a 50 px background bar and then clips the filled bar to perCent &gt;&gt; 1 pixels.
        /// A value of 0 to 100 therefore maps to 0 to 50 px; for example, 64 gives 32 px.
        /// resetTrans removes the clip afterwards.
        /// </summary>
        public static void paintLevelPercen(mGraphics g, int x, int y)
		{
			int perCent = MyMidlet.myInfo.perCent;
			GameScr.paintOngMau(GameScr.frBack0, GameScr.frBack1, GameScr.frBack2, (float)x, (float)y, 50, g);
			g.setClip(x, y, perCent >> 1, 7);
			GameScr.paintOngMau(GameScr.frBarPow20, GameScr.frBarPow21, GameScr.frBarPow22, x, y, g);
			CCanvas.resetTrans(g);
		}

        /// <summary>
        /// Same bar layout as paintLevelPercen, but filled from the avenger value with different
        /// frames.
        /// </summary>
        public static void paintLevelPercen2(mGraphics g, int x, int y)
		{
			int avenger = MyMidlet.myInfo.avenger;
			GameScr.paintOngMau(GameScr.frBack0, GameScr.frBack1, GameScr.frBack2, (float)x, (float)y, 50, g);
			g.setClip(x, y, avenger >> 1, 7);
			GameScr.paintOngMau(GameScr.frBarPow0, GameScr.frBarPow1, GameScr.frBarPow2, x, y, g);
			CCanvas.resetTrans(g);
		}

		/// <summary>
		/// The two currency amounts sit on either side of the screen centre, one icon at hw - 50
		/// and the other at hw + 40, each string 22 px right of its icon.
		/// </summary>
		public void paintInfo(mGraphics g)
		{
			mFont mFont = mFont.tahoma_7_yellow;
			mFont mFont2 = mFont.tahoma_7_grey;
			int centerX = CCanvas.hw;
			int iconY = 2;
			g.drawImage(Panel.coin, centerX - 50, iconY, 0, false);
			mFont.drawString(g, MyMidlet.myInfo.strXu, centerX - 28, iconY + 2, 0, mFont2);
			iconY = 2;
			g.drawImage(Panel.gold, centerX + 40, iconY, 0, false);
			mFont.drawString(g, MyMidlet.myInfo.strLuong, centerX + 62, iconY + 2, 0, mFont2);
		}

		/// <summary>
		/// Non-touch devices get command 33, which opens the focused chest. Touch devices get
		/// command 32, which closes chest mode, because on touch a chest is opened by tapping its
		/// cell. With &gt;&gt; binding looser than -, the grid top is (h - 96) &gt;&gt; 1; for
		/// example, h 320 gives 112, which puts the button at 222.
		/// </summary>
		public void initChest()
		{
			if (!CCanvas.isTouch)
			{
				this.cmdChest = new Command("Mở", this, 33, null);
			}
			else
			{
				this.cmdChest = new Command("Đóng", this, 32, null);
			}
			this.cmdChest.isFocus = true;
			this.cmdChest.x = CCanvas.w / 2 - CScreen.cmdW / 2;
			int rows = 3;
			int cellSize = 32;
			int gridY = CScreen.h - cellSize * rows >> 1;
			this.cmdChest.y = gridY + 110;
			this.isChestScreen = true;
			this.lockInput = false;
			this.firstChest = false;
			this.delayChest = 0;
			// Fresh arrays reset every chest to state 0 (closed) at frame 0.
			this.isOpenChest = new int[9];
			this.frameOpenChest = new int[9];
			this.itemChest = new Item[9];
			if (CCanvas.isTouch)
			{
				// On touch no chest is highlighted until one is tapped; non-touch keeps the
				// previous focusChest.
				this.focusChest = -1;
			}
			// Makes cmdChest the screen's center command.
			center = this.cmdChest;
		}

		/// <summary>
		/// Copies the first nine entries, so t must hold at least nine. paintChest shows an item
		/// only once that chest reaches state 2.
		/// </summary>
		public void resultChest(Item[] t)
		{
			for (int i = 0; i < 9; i++)
			{
				this.itemChest[i] = t[i];
			}
		}

		private void inputChest()
		{
			// tRung counts the shake frames down to 0, one per call.
			this.tRung--;
			if (this.tRung < 0)
			{
				this.tRung = 0;
			}
			if (CCanvas.isTouch)
			{
				if (this.cmdChest != null && this.cmdChest.isPointerPressInside())
				{
					this.cmdChest.performAction();
				}
			}
			else
			{
				base.input();
			}
			// Once the first chest has finished opening, 31 calls later the remaining closed
			// chests start opening one per call, because delayChest stays pinned at 31.
			if (this.firstChest)
			{
				this.delayChest++;
				if (this.delayChest > 30)
				{
					this.delayChest = 31;
					for (int i = 0; i < 9; i++)
					{
						if (this.isOpenChest[i] == 0)
						{
							this.isOpenChest[i] = 1;
							break;
						}
					}
				}
			}
			// Chest states are 0 closed, 1 opening and 2 open. An opening chest advances one frame
			// per call. The sixth increment clamps the frame at 5 and marks the chest open, so the
			// animation takes 6 calls.
			for (int j = 0; j < 9; j++)
			{
				if (this.isOpenChest[j] == 1)
				{
					this.frameOpenChest[j]++;
					if (this.frameOpenChest[j] > 5)
					{
						this.frameOpenChest[j] = 5;
						this.isOpenChest[j] = 2;
						this.firstChest = true;
					}
				}
			}
			// The animation above keeps running while input is locked; only initChest sets
			// lockInput back to false.
			if (this.lockInput)
			{
				return;
			}
			// Keys 2 and 8 move focus by 3 (one row) and keys 4 and 6 by 1, all wrapping within 0
			// to 8. Example: focus 1 with key 2 gives -2, then 7; focus 8 with key 6 wraps to 0.
			if (CCanvas.keyPressed[2])
			{
				this.tRung = 50;
				this.focusChest -= 3;
				if (this.focusChest < 0)
				{
					this.focusChest += 9;
				}
				CCanvas.keyPressed[2] = false;
			}
			if (CCanvas.keyPressed[8])
			{
				this.tRung = 50;
				this.focusChest += 3;
				if (this.focusChest > 8)
				{
					this.focusChest -= 9;
				}
				CCanvas.keyPressed[8] = false;
			}
			if (CCanvas.keyPressed[4])
			{
				this.tRung = 50;
				this.focusChest--;
				if (this.focusChest < 0)
				{
					this.focusChest = 8;
				}
				CCanvas.keyPressed[4] = false;
			}
			if (CCanvas.keyPressed[6])
			{
				this.tRung = 50;
				this.focusChest++;
				if (this.focusChest > 8)
				{
					this.focusChest = 0;
				}
				CCanvas.keyPressed[6] = false;
			}
			// This grid geometry must match paintChest so that taps land on the drawn cells.
			int columns = 3;
			int rows = 3;
			int cellSize = 32;
			int cellX = CScreen.w - cellSize * columns >> 1;
			int gridY = CScreen.h - cellSize * rows >> 1;
			int gridX = cellX;
			for (int k = 0; k < rows; k++)
			{
				cellX = gridX;
				for (int l = 0; l < columns; l++)
				{
					if (CCanvas.isPointerJustRelease && CCanvas.isPointer(cellX, gridY + k * cellSize, cellSize, cellSize) && CCanvas.isPointerClick)
					{
						// Cell index is column + row * 3. A tap opens that chest, sends the open
						// request, shows a wait dialog and locks further chest input.
						this.focusChest = l + k * 3;
						this.isOpenChest[this.focusChest] = 1;
						CCanvas.isPointerClick = false;
						CCanvas.isPointerJustRelease = false;
						GameService.gI().openChest();
						InfoDlg.showWait();
						this.lockInput = true;
						return;
					}
					cellX += cellSize;
				}
			}
		}

		/// <summary>
		/// Draws a 106x106 border around the 96x96 grid, then each chest frame through
		/// FRAME_OPEN_CHEST.
		/// </summary>
		public void paintChest(mGraphics g)
		{
			int columns = 3;
			int rows = 3;
			int cellSize = 32;
			int cellX = CScreen.w - cellSize * columns >> 1;
			int gridY = CScreen.h - cellSize * rows >> 1;
			int gridX = cellX;
			CScreen.paintBorderRect2(g, cellX - 3, gridY + 1, 106, 106);
			for (int i = 0; i < rows; i++)
			{
				cellX = gridX;
				for (int j = 0; j < columns; j++)
				{
					int chestIndex = j + i * 3;
					int shakeX = 0;
					// A chest shakes while opening, or on non-touch while it is focused and tRung
					// is running; the x offset cycles 0, 1, -1 with gameTick % 3.
					if (this.isOpenChest[chestIndex] == 1 || (!CCanvas.isTouch && this.tRung > 0 && this.focusChest == chestIndex))
					{
                        shakeX = ((CCanvas.gameTick % 3 != 0) ? ((CCanvas.gameTick % 3 != 1) ? -1 : 1) : 0);
					}
					GameScrRPG.frChest.drawFrame(GameScrRPG.FRAME_OPEN_CHEST[this.frameOpenChest[chestIndex]], cellX + shakeX, gridY + i * cellSize, 0, 0, g, false);
					// The focus marker blinks: it is drawn on 2 of every 5 ticks (remainders 3 and
					// 4).
					if (chestIndex == this.focusChest && CCanvas.gameTick % 5 > 2)
					{
						g.drawImage(GameScr.focus, cellX + 1 + 15, gridY + i * cellSize + 5 + 15, 3, false);
					}
					// Items appear only on fully open chests, and the quantity label only when it
					// is above 1.
					if (this.isOpenChest[chestIndex] == 2)
					{
						Item item = this.itemChest[chestIndex];
						if (item != null)
						{
							SmallImage.drawSmallImage(g, item.template.iconID, cellX + 16, gridY + i * cellSize + 16, 0, 3, true);
							if (this.itemChest[chestIndex].quantity > 1)
							{
								mFont.smallFontYellow.drawString(g, this.itemChest[chestIndex].quantity + string.Empty, cellX + 22, gridY + i * cellSize + 30, 2, mFont.tahoma_7);
							}
						}
					}
					cellX += cellSize;
				}
			}
			this.cmdChest.paint(g);
		}

		/// <summary>
		/// Layers are drawn in this order: black fill and background, the info popup (unless the
		/// panel is open), then under the camera translation the tiles, item overlay, NPCs, shots,
		/// players, tap marker, other popups, effects and smoke. After that come the screen-space
		/// HUD and finally the chest grid, which sits on top.
		/// </summary>
		public override void paint(mGraphics g)
		{
			g.setColor(0);
			g.fillRect(0, 0, CScreen.w, CScreen.h, false);
			BackgroundNew.paintBGGameScr(g);
			if (!CCanvas.panel.isShow)
			{
				CCanvas.paintInfoPopup(g);
			}
			Camera.translate(g);
			if (GameScrRPG.map != null)
			{
				GameScrRPG.map.paintTilemap(g);
			}
			if (!BackgroundNew.lowGraphic && GameScrRPG.mapItem != null)
			{
				GameScrRPG.mapItem.paintMapItem(g);
			}
			if (GameScrRPG.vNpc.size() > 0)
			{
				for (int i = 0; i < GameScrRPG.vNpc.size(); i++)
				{
                    Npc npc = (Npc)GameScrRPG.vNpc.elementAt(i);
					if (npc != null)
					{
						npc.paint(g);
					}
				}
			}
			for (int j = 0; j < this.shots.Length; j++)
			{
				if (this.shots[j] != null)
				{
					this.shots[j].paint(g);
				}
			}
			GameScrRPG.pm.paint2(g);
			if (PM.getMyPlayer2() != null && PM.getMyPlayer2().isPointAvenger)
			{
				g.drawImage(GameScr.imgPointer[this.iFramePointer % 2], PM.getMyPlayer2().xToNow, PM.getMyPlayer2().yToNow, 3, false);
			}
			for (int k = 0; k < CCanvas.currentPopup.size(); k++)
			{
				// InfoPopup is skipped here because it is already painted before the camera
				// translation.
				if (CCanvas.currentPopup.elementAt(k) != InfoPopup.gI())
				{
					((Popup)CCanvas.currentPopup.elementAt(k)).paint(g);
				}
			}
			EffecMn.paintLayer3(g);
			GameScr.sm.paint(g);
			// Undoes the camera translation so the HUD below uses screen coordinates.
			g.translate(-g.getTranslateX(), -g.getTranslateY());
			g.setClip(0, 0, CScreen.w, CScreen.h);
			this.paintInfo(g);
			if (CCanvas.isTouch)
			{
				this.paintTouch(g, (CScreen.w >> 1) + 70, CScreen.h - 25);
			}
			else if (GameScrRPG.pm.isYourTurn())
			{
				g.drawRegion(GameScr.list1, 0, 0, 35, 20, 1, 0, CScreen.h - 20, 0, false);
			}
			// focusCoor holds coordinates only at indices 0 to 11; the last four entries are
			// empty.
			if (CCanvas.isTouch && GameScrRPG.curFocus != -1 && Camera.mode != 0)
			{
				g.drawImage(GameScr.focus, GameScr.focusCoor[GameScrRPG.curFocus][0], GameScr.focusCoor[GameScrRPG.curFocus][1], 3, false);
			}
			if (CCanvas.panel.nMail > 0 && !CCanvas.panel.isShow)
			{
				g.drawImage(PrepareScr.iconChat, CCanvas.w - 5, 25, mGraphics.TOP | mGraphics.RIGHT, false);
				mFont.tahoma_7b_white.drawString(g, CCanvas.panel.nMail + string.Empty, CCanvas.w - 28, 27, 1, mFont.tahoma_7b_dark);
			}
			if (this.isChestScreen)
			{
				this.paintChest(g);
			}
		}

		/// <summary>
		/// A bubble is shown only when fromID is not -1 and a player is found at that index.
		/// chatDelay restarts at 140 only if it has run out, and updateChat counts it down once per
		/// update.
		/// </summary>
		public void showChat(int fromID, string text)
		{
			if (fromID != -1)
			{
				CPlayer playerByIndex = PM.getPlayerByIndex2(fromID);
				if (playerByIndex != null)
				{
					ChatPopup chatPopup = new ChatPopup();
					chatPopup.show2(90, playerByIndex, text);
				}
			}
            if (GameScrRPG.chatDelay == 0)
			{
                GameScrRPG.chatDelay = GameScrRPG.MAX_CHAT_DELAY;
			}
		}

		public static void updateChat()
		{
            if (GameScrRPG.chatDelay > 0)
			{
                GameScrRPG.chatDelay--;
			}
		}

		/// <summary>
		/// Non-empty text is sent to the server, and the input dialog is closed in every case.
		/// </summary>
		public void doChat()
		{
			string text = CCanvas.inputDlg.tfInput.getText();
			if (!text.Equals(string.Empty))
			{
				GameService.gI().chatRPG(text);
			}
			if (text.Equals("dis"))
			{
				Session_ME.gI().close();
			}
			CCanvas.endDlg();
		}

		/// <summary>
		/// Outside menus, the panel and dialogs, pressing any key other than 10 that is not a play
		/// key opens the chat box and feeds it that key as the first character.
		/// </summary>
		public override void keyPressed(int keyCode)
		{
			if (!CCanvas.menu.showMenu && !CCanvas.panel.isShow && keyCode != 10 && CCanvas.currentDialog == null && Camera.mode != 0 && Camera.mode != 0 && CCanvas.currentDialog == null && !PrepareScr.keyForPlay(keyCode))
			{
				CCanvas.inputDlg.tfInput.isFocus = true;
				CCanvas.inputDlg.setInfo("Chat", new Command(L.ok(), this, 1, null), new Command(L.close(), this, 4, null), TField.INPUT_TYPE_ANY);
				CCanvas.inputDlg.show();
				CCanvas.inputDlg.keyPress(keyCode);
				if (CCanvas.isTouch && mGraphics.zoomLevel > 1)
				{
					CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
				}
			}
			base.keyPressed(keyCode);
		}

		public void show()
		{
			PrepareScr.exitFromPrepareScr = false;
			CCanvas.endDlg();
			// Places the player 40 px right of the screen centre when look is 2 and 40 px left of
			// it otherwise. On screens shorter than 200 px the player is also placed 40 px lower.
			if ((int)PM.getMyPlayer2().look == 2)
			{
				Camera.x = PM.getMyPlayer2().x - 40 - CCanvas.hw;
			}
			else
			{
				Camera.x = PM.getMyPlayer2().x + 40 - CCanvas.hw;
			}
			Camera.y = PM.getMyPlayer2().y - CCanvas.hh - ((CCanvas.h < 200) ? 40 : 0);
			Camera.setPlayerModeRPG();
			base.show();
			MM.unload();
			if (CCanvas.gameScr != null)
			{
				CCanvas.gameScr.clearObject();
				CCanvas.gameScr.unload();
			}
			SmallImage.unload();
		}

		/// <summary>
		/// Yes sends command 11114 with the player as its parameter, and No sends 4, which only
		/// closes the dialog.
		/// </summary>
		public void giaodich(int playerID)
		{
			CPlayer playerByIDDB = PM.getPlayerByIDDB2(playerID);
			if (playerByIDDB != null)
			{
				CCanvas.startYesNoDlg(playerByIDDB.name + L.want_to_trade, new Command(L.yes(), this, 11114, playerByIDDB), new Command(L.no(), this, 4, playerByIDDB));
			}
		}

		/// <summary>
		/// Lists bag items whose template type is 0 to 5. Mode 41 keeps items with fewer than 3
		/// sockets, and mode 44 keeps items that carry gems. Each entry raises command 45 (mode 41)
		/// or 46 (otherwise) with the item's bag index, which perform casts back to int.
		/// </summary>
		private void openTienSiPicker(int mode)
		{
			MyVector tienSiMenu = new MyVector("tien si");
			for (int i = 0; i < CPlayer.arrItemBag.Length; i++)
			{
				Item item = CPlayer.arrItemBag[i];
				if (item != null && item.template != null && item.template.type >= 0 && item.template.type <= 5)
				{
					int nSocket = item.nSocket;
					int gemCount = (item.gems == null) ? 0 : item.gems.size();
					if ((mode != 41 || nSocket < 3) && (mode != 44 || gemCount != 0))
					{
						tienSiMenu.addElement(new Command(string.Concat(new object[]
						{
							item.template.name,
							" (",
							gemCount,
							"/",
							nSocket,
							" ngọc/lỗ)"
						}), this, (mode == 41) ? 45 : 46, i));
					}
				}
			}
			if (tienSiMenu.size() == 0)
			{
				CCanvas.startOKDlg((mode == 41) ? "Không có trang bị nào còn có thể đục lỗ trong hành trang." : "Không có trang bị nào đang gắn ngọc trong hành trang.");
				return;
			}
			CCanvas.menu.startAt(tienSiMenu, 0);
		}

		/// <summary>
		/// Each id is checked in its own if, and only the block for the matching id runs. Most
		/// NPC-menu actions first clear ChatPopupNR.currChatPopup, and server requests usually pair
		/// with InfoDlg.showWait.
		/// </summary>
		public void perform(int idAction, object p)
		{
			if (idAction == 40)
			{
				ChatPopupNR.currChatPopup = null;
				InfoDlg.showWait();
				GameService.gI().tienSi(0, -1);
			}
			if (idAction == 44)
			{
				ChatPopupNR.currChatPopup = null;
				this.openTienSiPicker(idAction);
			}
			if (idAction == 41)
			{
				ChatPopupNR.currChatPopup = null;
				Panel.khamMode = 1;
				MenuScr.gI().doKhamnam();
			}
			if (idAction == 42 || idAction == 43)
			{
				ChatPopupNR.currChatPopup = null;
				Panel.khamMode = 0;
				MenuScr.gI().doKhamnam();
			}
			if (idAction == 50)
			{
				ChatPopupNR.currChatPopup = null;
				CCanvas.inputDlg.tfInput.isFocus = true;
				CCanvas.inputDlg.setInfo("Nhập gift code", new Command(L.ok(), this, 51, null), new Command(L.close(), this, 4, null), TField.INPUT_TYPE_ANY);
				CCanvas.inputDlg.show();
				if (CCanvas.isTouch && mGraphics.zoomLevel > 1)
				{
					CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
				}
			}
			if (idAction == 51)
			{
				string text = CCanvas.inputDlg.tfInput.getText().Trim();
				CCanvas.endDlg();
				if (!text.Equals(string.Empty))
				{
					InfoDlg.showWait();
					GameService.gI().giftCode(text);
				}
			}
			if (idAction == 45)
			{
				InfoDlg.showWait();
				GameService.gI().tienSi(1, (int)p);
			}
			if (idAction == 46)
			{
				InfoDlg.showWait();
				GameService.gI().tienSi(3, (int)p);
			}
			if (idAction == 1)
			{
				this.doChat();
			}
			if (idAction == 2)
			{
				CPlayer cPlayer = (CPlayer)p;
				// The challenge prompt appears only if the challenger is still in the player
				// table.
				if (PM.getIndexByIDDB2(cPlayer.IDDB) != -1)
				{
					CCanvas.startYesNoDlg("Người chơi " + cPlayer.name + " muốn thách đấu với bạn", new Command(L.yes(), this, 3, null), new Command(L.no(), this, 4, null));
				}
			}
			if (idAction == 3)
			{
				GameService.gI().invite_ok();
				CCanvas.endDlg();
			}
			if (idAction == 4)
			{
				CCanvas.endDlg();
			}
			if (idAction == 5)
			{
				CCanvas.panel.hide();
				CCanvas.endDlg();
			}
			if (idAction == 6)
			{
				CPlayer cPlayer2 = (CPlayer)p;
				if (cPlayer2 != null)
				{
					GameService.gI().giaodich(0, cPlayer2.IDDB, -1, -1);
				}
				CCanvas.endDlg();
			}
			if (idAction == 7)
			{
				int indexByIDDB = PM.getIndexByIDDB2(((CPlayer)p).IDDB);
				if (indexByIDDB != -1)
				{
					GameService.gI().invite((sbyte)indexByIDDB);
				}
				CCanvas.endDlg();
			}
			if (idAction == 11113)
			{
				CPlayer cPlayer3 = (CPlayer)p;
				if (cPlayer3 != null)
				{
					GameService.gI().giaodich(0, cPlayer3.IDDB, -1, -1);
				}
			}
			if (idAction == 11114)
			{
				CCanvas.endDlg();
				CPlayer cPlayer4 = (CPlayer)p;
				if (cPlayer4 == null)
				{
					return;
				}
				GameService.gI().giaodich(1, cPlayer4.IDDB, -1, -1);
			}
			if (idAction == 8)
			{
				// Menu entries are offset by one against the server's index; for example, selected
				// item 3 sends 2.
				GameService.gI().confirmMenu((sbyte)(CCanvas.menu.menuSelectedItem - 1));
				ChatPopupNR.currChatPopup = null;
			}
			if (idAction == 9)
			{
				CPlayer playerInfo = (CPlayer)p;
				GameService.gI().viewPlayerInfo(playerInfo.IDDB);
			}
			if (idAction == 10)
			{
				CPlayer cPlayer5 = (CPlayer)p;
				if (cPlayer5 != null)
				{
					GameService.gI().friend(1, cPlayer5.IDDB);
				}
				InfoDlg.showWait();
			}
			if (idAction == 11)
			{
				ChatPopupNR.currChatPopup = null;
				InfoDlg.showWait();
				GameService.gI().getShopItem();
			}
			if (idAction == 12)
			{
				ChatPopupNR.currChatPopup = null;
				InfoDlg.showWait();
				GameService.gI().getShopEquip();
			}
			if (idAction == 13)
			{
				ChatPopupNR.currChatPopup = null;
				if (MenuScr.subMenuString[(int)MenuScr.MENU_CUAHANG].Length == 4)
				{
					MenuScr.gI().doChargeMoney(0);
				}
			}
			if (idAction == 14)
			{
				ChatPopupNR.currChatPopup = null;
				if (MenuScr.subMenuString[(int)MenuScr.MENU_CUAHANG].Length == 4)
				{
					MenuScr.gI().doChargeMoney(1);
				}
			}
			if (idAction == 15)
			{
				ChatPopupNR.currChatPopup = null;
				CCanvas.panel.setTypeClan();
				CCanvas.panel.show();
			}
			if (idAction == 16)
			{
				ChatPopupNR.currChatPopup = null;
				MenuScr.gI().doShowFriend();
			}
			if (idAction == 17)
			{
				ChatPopupNR.currChatPopup = null;
				GameService.gI().top(-1);
				InfoDlg.showWait();
			}
			if (idAction == 18)
			{
				ChatPopupNR.currChatPopup = null;
				GameService.gI().viewAchievement();
				InfoDlg.showWait();
			}
			if (idAction == 19)
			{
				MyVector roomMenu = new MyVector("menu");
				roomMenu.addElement(new Command(L.emptyRoom(), this, 23, null));
				roomMenu.addElement(new Command("1 VS 1", this, 23, null));
				roomMenu.addElement(new Command("2 VS 2", this, 23, null));
				roomMenu.addElement(new Command("3 VS 3", this, 23, null));
				roomMenu.addElement(new Command("4 VS 4", this, 23, null));
				CCanvas.menu.startAt(roomMenu, 0);
			}
			if (idAction == 20)
			{
				ChatPopupNR.currChatPopup = null;
				// Play requests are refused when any equipped item is broken, or when the player
				// uses avenger and has no avenger energy left.
				if (GameScrRPG.checkItemBroken())
				{
					CCanvas.startOKDlg("Cần sửa trang bị trước khi chơi.");
				}
				else if (PM.getMyPlayer2().isAvenger != 0 && MyMidlet.myInfo.avenger <= 0)
				{
					CCanvas.startOKDlg("Năng lượng avenger đã cạn");
				}
				else
				{
					Assets.src.screen.WaitingScr.gI().show();
					PrepareScr.exitFromPrepareScr = false;
					MenuScr.isTraining = true;
					GameScr.trainingMode = true;
					GameScr.chatList.removeAllElements();
					CCanvas.startWaitDlg(L.pleaseWait());
					GameService.gI().training();
				}
			}
			if (idAction == 21)
			{
				ChatPopupNR.currChatPopup = null;
				MenuScr.viewInfo = true;
				GameService.gI().charactorUpgrade();
				InfoDlg.showWait();
			}
			if (idAction == 22)
			{
				ChatPopupNR.currChatPopup = null;
				Panel.khamMode = 0;
				MenuScr.gI().doKhamnam();
			}
			if (idAction == 23)
			{
				CCanvas.panel.hide();
				CCanvas.endDlg();
				ChatPopupNR.currChatPopup = null;
				if (GameScrRPG.checkItemBroken())
				{
					CCanvas.startOKDlg("Cần sửa trang bị trước khi chơi.");
				}
				else if (PM.getMyPlayer2().isAvenger != 0 && MyMidlet.myInfo.avenger <= 0)
				{
					CCanvas.startOKDlg("Năng lượng avenger đã cạn");
				}
				else
				{
					// All entries of the room menu from command 19 raise 23. Entry 0 requests an
					// empty room, and entry n plays n vs n; for example, "2 VS 2" at index 2 calls
					// doPlayNow(2).
					int menuSelectedItem = CCanvas.menu.menuSelectedItem;
					if (menuSelectedItem == 0)
					{
						MM.mapImages.removeAllElements();
						GameService.gI().requestEmptyRoom(0, -1, null);
						InfoDlg.showWait();
					}
					else
					{
						MM.maps.removeAllElements();
						MM.mapImages.removeAllElements();
						MenuScr.gI().doPlayNow((sbyte)menuSelectedItem);
					}
				}
			}
			if (idAction == 26)
			{
				MenuScr.gI().goToGame();
			}
			if (idAction == 27)
			{
				// Toggles sound and stores the new state under "dissound" as 1 or 0, stopping all
				// music when sound is turned off.
				mSystem.disableSound = !mSystem.disableSound;
				if (mSystem.disableSound)
				{
					Music.stopAll();
				}
				CRes.saveRMSInt("dissound", mSystem.disableSound ? 1 : 0);
			}
			if (idAction == 28)
			{
				// Toggles the stored graphic flag; switching to low graphics also stores "effect"
				// as 1. The OK button raises 29, which exits so the new setting takes effect on
				// restart.
				bool lowGraphic = Rms.loadRMSInt("graphic") == 1;
				lowGraphic = !lowGraphic;
				if (lowGraphic)
				{
					CRes.saveRMSInt("effect", 1);
				}
				CRes.saveRMSInt("graphic", lowGraphic ? 1 : 0);
				CCanvas.startOKDlg("Vui lòng khởi động lại game để thay đổi cấu hình", new Command(L.ok(), this, 29, null));
			}
			if (idAction == 29)
			{
				Main.exit();
			}
			if (idAction == 30)
			{
				ChatPopupNR.currChatPopup = null;
				GameService.gI().repairAllItem();
			}
			if (idAction == 31)
			{
				ChatPopupNR.currChatPopup = null;
				Session_ME.gI().close();
				LoginScr.gI().actRegister();
				LoginScr.gI().show();
			}
			if (idAction == 32)
			{
				this.isChestScreen = false;
				center = null;
			}
			if (idAction == 33)
			{
				// On non-touch, the open button is then replaced by a close button (command 32) at
				// the same position, and center is repointed to it.
				this.isOpenChest[this.focusChest] = 1;
				GameService.gI().openChest();
				InfoDlg.showWait();
				this.lockInput = true;
				if (!CCanvas.isTouch)
				{
					this.cmdChest = new Command("Đóng", this, 32, null);
					this.cmdChest.isFocus = true;
					this.cmdChest.x = CCanvas.w / 2 - CScreen.cmdW / 2;
					int rows = 3;
					int cellSize = 32;
					int gridY = CScreen.h - cellSize * rows >> 1;
					this.cmdChest.y = gridY + 110;
				}
				center = this.cmdChest;
			}
		}

		/// <summary>
		/// Returns true as soon as any equipped item has HP of 0 or below; empty body slots are
		/// ignored.
		/// </summary>
		public static bool checkItemBroken()
		{
			for (int i = 0; i < CPlayer.arrItemBody.Length; i++)
			{
				if (CPlayer.arrItemBody[i] != null && CPlayer.arrItemBody[i].HP <= 0)
				{
					return true;
				}
			}
			return false;
		}

		public static MyVector chatList = new MyVector("chatList");

		/// <summary>
		/// Shared NPC list that targeting, click handling, update and paint all index through
		/// elementAt.
		/// </summary>
		public static MyVector vNpc = new MyVector("vNpc");

		/// <summary>
		/// Fixed pool of 100 shots created by the constructor; a null slot is free.
		/// </summary>
		public ShotRPG[] shots;


        /// <summary>
        /// Targeting and click loops use the literal 100 rather than this constant.
        /// </summary>
        public const sbyte MAX_PLAYER = 100;

		/// <summary>
		/// Main tile map, painted under the NPCs and players.
		/// </summary>
		public static CMapRPG map;

		/// <summary>
		/// Item overlay map, left null in low-graphics mode.
		/// </summary>
		public static CMapRPG mapItem;

		private Camera cam;

        public static PM pm;

        /// <summary>
        /// Per-chest state: 0 closed, 1 opening, 2 open.
        /// </summary>
        private int[] isOpenChest = new int[9];

        /// <summary>
        /// Per-chest animation step, 0 to 5, used as an index into FRAME_OPEN_CHEST.
        /// </summary>
        private int[] frameOpenChest = new int[9];
        public GameScrRPG()
        {
            // Maps each of the six animation steps to one of three chest frames, each shown for
            // two steps.
            GameScrRPG.FRAME_OPEN_CHEST = new int[]
            {
			    0,
			    0,
			    1,
			    1,
			    2,
			    2
            };
            // The chest image and frame sheet are static and loaded only once, then reused by
            // later instances.
            if (GameScrRPG.imgChest == null)
            {
                GameScrRPG.imgChest = CCanvas.loadImage("/gui2/chest.png");
            }
            if (GameScrRPG.frChest == null)
            {
                GameScrRPG.frChest = new FrameImage(GameScrRPG.imgChest, 32, 32);
            }
            // Creating the screen replaces the static pm and allocates a new PM.p2 table, so any
            // players stored earlier are dropped.
            GameScrRPG.pm = new PM();
            GameScrRPG.pm.init();
            PM.p2 = new CPlayer[PM.MAX_PLAYER];
            this.shots = new ShotRPG[100];
            this.iEnemy = 0;
            Camera.mode = 1;
            this.cam = new Camera();
            Camera.setPlayerModeRPG();
            // tListStart depends on the input mode; both values derive from GameScr.hBalo.
            if (CCanvas.isTouch)
            {
                this.tList = 0;
                this.tListStart = -GameScr.hBalo + 22;
            }
            else
            {
                this.tList = 0;
                this.tListStart = CScreen.h - 26 + GameScr.hBalo + 4;
            }
            // Screen positions of the touch focus highlight, indexed by curFocus.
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
				    CScreen.w - 20,
				    CScreen.h - 53
			    },
			    new int[]
			    {
				    CScreen.w - 50,
				    CScreen.h - 40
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
        }

        /// <summary>
        /// Number of updates a chat cooldown lasts once showChat starts it.
        /// </summary>
        private static int MAX_CHAT_DELAY = 140;
        private static int chatDelay;

        public static sbyte zone;

        public static sbyte myIndex;

        public static Image imgChest;

        public static FrameImage frChest;

        private int iEnemy;

        /// <summary>
        /// Index into focusCoor of the highlighted touch control; -1 means none.
        /// </summary>
        public static int curFocus = -1;

        /// <summary>
        /// Updates since the pointer was released while the camera was in drag mode 9.
        /// </summary>
        private int iFreeMode;

        private int ptLastDownX;

        private int ptLastDownY;

        private int ptFirstDownX;

        private int ptFirstDownY;

        /// <summary>
        /// Number of updates the current drag has lasted.
        /// </summary>
        private int ptDownTime;

        /// <summary>
        /// Blink counter for the tap-destination marker, 0 to 7.
        /// </summary>
        private int iFramePointer;

        public static int padLift = 30;

        private int nhun;

        /// <summary>
        /// Time of the last unmatched release in milliseconds; 0 means no tap is pending.
        /// </summary>
        public long lastSingleClick;

        private bool disableSingleClick;

        private int lastClickCMX;

        private int lastClickCMY;

        /// <summary>
        /// Value from 0 to 100, filled by updateHeadUpDisplay.
        /// </summary>
        private int coolDownTime;

        /// <summary>
        /// While true, input and paint divert to the chest grid.
        /// </summary>
        public bool isChestScreen;

        /// <summary>
        /// Set after a chest is opened; blocks chest navigation and taps until initChest runs
        /// again.
        /// </summary>
        private bool lockInput;

        /// <summary>
        /// Set once any chest finishes opening; starts the delayed reveal of the others.
        /// </summary>
        private bool firstChest;

        /// <summary>
        /// Updates counted after firstChest, pinned at 31 once the delay has passed.
        /// </summary>
        private int delayChest;

        private Command cmdChest;

        private Item[] itemChest;

        /// <summary>
        /// Remaining shake frames after a navigation key, set to 50 and counted down in inputChest.
        /// </summary>
        private int tRung;

        private static int[] FRAME_OPEN_CHEST;

        /// <summary>
        /// Focused chest cell, 0 to 8, or -1 on touch before any tap.
        /// </summary>
        public int focusChest;

        /// <summary>
        /// Updates the current curFocus highlight has been shown.
        /// </summary>
        public int tFocus;

        private int tList;

        private int tListStart;

        private int hList;
    }
}
