/*
 * Runs a large boss character on top of CPlayer: it loads one sprite sheet per boss type, chooses
 * frame sequences per type, and each update advances the current state's animation through the
 * shared tick counter dem and frame index cf. For type 2, states 22 to 25 form a chain. The boss
 * travels to a target point (22), then travels to xSave/ySave while holding player chairVictim
 * beside it (23), then plays the carry frames (24), then flies that player toward xTha/yTha and
 * finishes with an explosion (25). getData must run before paint or size use, since both read
 * data.
 */
using Assets.src.rpg;

namespace Assets.src.player
{
	internal class BigBoss : CPlayer
	{
		/// <summary>
		/// Type values; only 1 and 2 get their own frames and update branch, and getData falls back
		/// to effect 28 for any other.
		/// </summary>
		public const sbyte TURTLE = 1;

		public const sbyte DRAGON = 2;

		public const sbyte KYLAN = 3;

		public const sbyte PHOENIX = 4;

		/// <summary>
		/// Boss-only states: update handles 20 and 21 under type 1 and 22 to 25 under type 2,
		/// alongside states 0, 1, 4 and 8.
		/// </summary>
		public const sbyte PSTATE_JUMP_SKILL = 20;

		public const sbyte PSTATE_BITE = 21;

		public const sbyte PSTATE_GAP_THA1 = 22;

		public const sbyte PSTATE_GAP_THA2 = 23;

		public const sbyte PSTATE_GAP_THA3 = 24;

		public const sbyte PSTATE_GAP_THA4 = 25;

		/// <summary>
		/// Destination chairVictim is flown to in state 25; reaching it ends the chain.
		/// </summary>
		public int xTha;

		public int yTha;

		/// <summary>
		/// Second travel target, copied into xToNow/yToNow when state 22 turns into 23.
		/// </summary>
		public int xSave;

		public int ySave;

		/// <summary>
		/// Heading from the victim to xTha/yTha, recomputed every tick in state 25.
		/// </summary>
		public int dAngle;

		/// <summary>
		/// Index into PM.p of the held player; each use first checks that slot for null.
		/// </summary>
		public sbyte chairVictim;

		public EffectData data;

		/// <summary>
		/// Frame sequences into data; each entry is held for frameDelay ticks, so the 3-entry fBite
		/// lasts 9 ticks, or 18 at high frame rate.
		/// </summary>
		public int[] fBite;

		public int[] fShot;

		public int[] fShot2;

		public int[] fInjury;

		public int[] fCarry;

		/// <summary>
		/// Ticks spent in state 4 or 8; any other state resets it, and both states wait for it to
		/// pass 50.
		/// </summary>
		private int tFire;

		/// <summary>
		/// When set, the next landing spawns three explosions and shakes the camera, then clears
		/// it.
		/// </summary>
		private bool isSkill = true;

		public BigBoss(sbyte type)
		{
			this.type = type;
			this.getData(type);
			this.look = 2;
			this.lookAngle = 2;
			// Type 1 alone gets fBite and fShot2, and type 2 alone gets fCarry; other types get no
			// frame arrays here.
			switch (type)
			{
			case 1:
				this.feStand = new int[]
				{
					0,
					0,
					1,
					1
				};
				this.fMove = new int[]
				{
					1,
					1,
					2,
					2,
					3,
					3,
					2,
					2
				};
				this.fRun = new int[]
				{
					1,
					1,
					2,
					2,
					3,
					3,
					2,
					2
				};
				this.fBite = new int[]
				{
					5,
					6,
					7
				};
				this.fShot = new int[]
				{
					1,
					9,
					10
				};
				// Alternates frames 0 and 8 every two entries: 12 entries, or 36 ticks at the
				// normal delay.
				this.fShot2 = new int[]
				{
					0,
					0,
					8,
					8,
					0,
					0,
					8,
					8,
					0,
					0,
					8,
					8
				};
				this.fInjury = new int[]
				{
					1,
					1,
					11,
					11
				};
				break;
			case 2:
				this.feStand = new int[]
				{
					0,
					1,
					2,
					1
				};
				this.fMove = new int[]
				{
					0,
					1,
					2,
					1
				};
				this.fRun = new int[]
				{
					0,
					1,
					2,
					1
				};
				this.fShot = new int[]
				{
					3,
					3,
					4,
					4,
					5,
					5
				};
				this.fInjury = new int[]
				{
					0,
					0,
					7,
					7
				};
				this.fCarry = new int[]
				{
					0,
					0,
					1,
					1,
					2,
					2,
					5,
					5
				};
				break;
			}
			this.status = 0;
		}

		/// <summary>
		/// After this, paint draws nothing because it requires data to be non-null.
		/// </summary>
		public void unload()
		{
			this.data.img = null;
			this.data = null;
		}

		/// <summary>
		/// Reads sprite metadata from /effect/&lt;id&gt;/data and the image for the current zoom
		/// level, using id 28 for type 1 and 30 for type 2. For example, type 2 at zoom 2 loads
		/// /effect/30/x2.png. Load errors are caught, so w and h still come from the new
		/// EffectData.
		/// </summary>
		public void getData(sbyte type)
		{
			this.data = null;
			this.data = new EffectData();
			int effectId = 28;
			switch (type)
			{
			case 1:
				effectId = 28;
				break;
			case 2:
				effectId = 30;
				break;
			}
			string path = "/effect/" + effectId.ToString() + "/data";
			try
			{
				this.data.readData2(path);
				this.data.img = CCanvas.loadImage2("/effect/" + effectId.ToString() + "/x" + mGraphics.zoomLevel.ToString() + ".png");
			}
			catch (System.Exception)
			{
			}
			this.status = 0;
			this.w = this.data.width;
			this.h = this.data.height;
		}

		/// <summary>
		/// Loops fInjury: dem / frameDelay picks the entry. With delay 3 and 4 entries, dem 0..11
		/// maps to entries 0..3, and dem 12 wraps to 0 without setting cf that tick.
		/// </summary>
		public void updateFrameHurt()
		{
			int frameDelay;
			if (CScreen.isUseHighFrameRate())
			{
				frameDelay = 6;
			}
			else
			{
				frameDelay = 3;
			}
			this.dem++;
			if (this.dem >= this.fInjury.Length * frameDelay)
			{
				this.dem = 0;
			}
			else
			{
				this.cf = this.fInjury[this.dem / frameDelay];
			}
		}

		/// <summary>
		/// Same timing as updateFrameHurt, but it plays once and then returns to state 0.
		/// </summary>
		public void updateCharShot()
		{
			int frameDelay;
			if (CScreen.isUseHighFrameRate())
			{
				frameDelay = 6;
			}
			else
			{
				frameDelay = 3;
			}
			this.dem++;
			if (this.dem >= this.fShot.Length * frameDelay)
			{
				this.dem = 0;
				this.state = 0;
			}
			else
			{
				this.cf = this.fShot[this.dem / frameDelay];
			}
		}

		/// <summary>
		/// When fCarry ends, state 25 starts moving the victim toward xTha/yTha, and the camera
		/// follows the victim if it exists.
		/// </summary>
		public void updateCharCarry()
		{
			int frameDelay;
			if (CScreen.isUseHighFrameRate())
			{
				frameDelay = 6;
			}
			else
			{
				frameDelay = 3;
			}
			this.dem++;
			if (this.dem >= this.fCarry.Length * frameDelay)
			{
				this.dem = 0;
				this.state = 25;
				if (PM.p[(int)this.chairVictim] != null)
				{
					GameScr.cam.setPlayerMode(this.chairVictim);
				}
			}
			else
			{
				this.cf = this.fCarry[this.dem / frameDelay];
			}
		}

		public void updateCharShot2()
		{
			int frameDelay;
			if (CScreen.isUseHighFrameRate())
			{
				frameDelay = 6;
			}
			else
			{
				frameDelay = 3;
			}
			this.dem++;
			if (this.dem >= this.fShot2.Length * frameDelay)
			{
				this.dem = 0;
				this.state = 0;
			}
			else
			{
				this.cf = this.fShot2[this.dem / frameDelay];
			}
		}

		/// <summary>
		/// Plays once like updateCharShot, and also calls mSystem.mNotify on finishing.
		/// </summary>
		public void updateCharBite()
		{
			int frameDelay;
			if (CScreen.isUseHighFrameRate())
			{
				frameDelay = 6;
			}
			else
			{
				frameDelay = 3;
			}
			this.dem++;
			if (this.dem >= this.fBite.Length * frameDelay)
			{
				mSystem.mNotify();
				this.dem = 0;
				this.state = 0;
			}
			else
			{
				this.cf = this.fBite[this.dem / frameDelay];
			}
		}

		/// <summary>
		/// update decrements vJump before subtracting it from y, so the first falling tick lifts
		/// the boss 14, then 13, and so on, until fall lands it.
		/// </summary>
		public void jump()
		{
			this.vJump = 15;
			this.isSkill = true;
			this.falling = true;
		}

		public override void update()
		{
			this.updateDust();
			// Death effect: while dyDie counts down, dust appears every third tick, and clipDie
			// grows to 25 to reveal the grave image in paintBiaMo.
			if (this.dieEffect)
			{
				if (this.dyDie > 0)
				{
					if (this.dyDie % 3 == 0)
					{
						this.startDust(0, this.x - 6, this.y + 3);
						this.startDust(2, this.x + 6, this.y + 3);
					}
					this.dyDie--;
				}
				if (this.clipDie < 25)
				{
					this.clipDie++;
				}
			}
			this.updateHPChange();
			switch (this.type)
			{
			case 1:
				if (this.state == 4 || this.state == 8)
				{
					this.tFire++;
				}
				else
				{
					this.tFire = 0;
				}
				switch (this.state)
				{
				// State 4 shows frame 0 for its first 50 ticks, then plays fShot once.
				case 4:
					if (this.tFire > 50)
					{
						this.updateCharShot();
					}
					else
					{
						this.cf = 0;
					}
					break;
				// State 8 loops the injury frames until tFire passes 50, then drops to state 0.
				case 8:
					if (this.tFire > 50)
					{
						this.state = 0;
					}
					else
					{
						this.updateFrameHurt();
					}
					break;
				case 20:
					this.updateCharShot2();
					break;
				case 21:
					this.updateCharBite();
					break;
				default:
					this.cf = 0;
					break;
				}
				break;
			case 2:
				if (this.state == 4 || this.state == 8)
				{
					this.tFire++;
				}
				else
				{
					this.tFire = 0;
				}
				switch (this.state)
				{
				case 4:
					if (this.tFire > 50)
					{
						this.updateCharShot();
					}
					else
					{
						this.cf = 0;
					}
					break;
				case 8:
					if (this.tFire > 50)
					{
						this.state = 0;
					}
					else
					{
						this.updateFrameHurt();
					}
					break;
				// Pins the victim 15 px to the facing side (x + 15 when look is 2, x - 15
				// otherwise) and at y + 20, every tick.
				case 23:
					if (PM.p[(int)this.chairVictim] != null)
					{
						CPlayer victim = PM.p[(int)this.chairVictim];
						int holdX = (this.look != 2) ? (this.x - 15) : (this.x + 15);
						victim.x = holdX;
						victim.xToNow = holdX;
						victim.x2 = holdX;
						victim.yToNow = this.y + 20;
						victim.y = this.y + 20;
					}
					this.updateFrameStand();
					break;
				case 24:
					this.updateCharCarry();
					if (PM.p[(int)this.chairVictim] != null)
					{
						CPlayer victim = PM.p[(int)this.chairVictim];
						int holdX = (this.look != 2) ? (this.x - 15) : (this.x + 15);
						victim.x = holdX;
						victim.xToNow = holdX;
						victim.x2 = holdX;
						victim.yToNow = this.y + 20;
						victim.y = this.y + 20;
					}
					break;
				// Moves the victim along dAngle by 40 scaled through CRes cos/sin, which are
				// 1024-based, hence the >> 10. Each axis snaps to the target once within 40. For
				// example, a gap of 100 on x shrinks to about 60, then about 20, then snaps on the
				// third tick.
				case 25:
					if (PM.p[(int)this.chairVictim] != null)
					{
						int speed = 40;
						this.dAngle = CRes.angle(this.xTha - PM.p[(int)this.chairVictim].x, this.yTha - PM.p[(int)this.chairVictim].y);
						if (Math.abs(this.xTha - PM.p[(int)this.chairVictim].x) <= speed)
						{
							PM.p[(int)this.chairVictim].x = this.xTha;
						}
						else
						{
							PM.p[(int)this.chairVictim].x += (speed * CRes.cos(this.dAngle) >> 10);
						}
						if (Math.abs(this.yTha - PM.p[(int)this.chairVictim].y) <= speed)
						{
							PM.p[(int)this.chairVictim].y = this.yTha;
						}
						else
						{
							PM.p[(int)this.chairVictim].y += (speed * CRes.sin(this.dAngle) >> 10);
						}
						PM.p[(int)this.chairVictim].x2 = PM.p[(int)this.chairVictim].x;
						// On arrival, every position field (x, x2, xToNow, nextx, lastx and the y
						// ones) is set to the target so they all agree.
						if (this.xTha == PM.p[(int)this.chairVictim].x && this.yTha == PM.p[(int)this.chairVictim].y)
						{
							PM.p[(int)this.chairVictim].x = this.xTha;
							PM.p[(int)this.chairVictim].x2 = this.xTha;
							PM.p[(int)this.chairVictim].xToNow = this.xTha;
							PM.p[(int)this.chairVictim].nextx = this.xTha;
							PM.p[(int)this.chairVictim].lastx = (short)this.xTha;
							PM.p[(int)this.chairVictim].yToNow = this.yTha;
							PM.p[(int)this.chairVictim].y = this.yTha;
							PM.p[(int)this.chairVictim].nexty = this.yTha;
							PM.p[(int)this.chairVictim].lasty = (short)this.yTha;
							new Explosion(this.xTha, this.yTha, 7);
							mSystem.mNotify();
							this.state = 0;
						}
					}
					break;
				default:
					this.updateFrameStand();
					break;
				}
				break;
			}
			// x2 is the float position used for smooth flying; outside state 1 it just follows x.
			if (this.state != 1)
			{
				this.x2 = (float)this.x;
			}
			// Computer-controlled walking: the boss stands once it is exactly on nextx/nexty
			// (within 2 at run speed). Otherwise it walks toward nextx, and a pure vertical gap is
			// closed by setting y directly.
			if (this.isCom && !this.isFlyAvenger() && !this.flyPlayer && !this.isJump)
			{
				if ((CRes.abs(this.nextx - this.x) == 0 && !this.isRunSpeed) || (CRes.abs(this.x - this.nextx) <= 2 && this.isRunSpeed))
				{
					if ((CRes.abs(this.nexty - this.y) == 0 && !this.isRunSpeed) || (CRes.abs(this.nexty - this.y) <= 2 && this.isRunSpeed))
					{
						if (this.isMove || this.state == 1 || this.state == 0)
						{
							this.state = 0;
							this.updateFrameStand();
						}
					}
				}
				if (this.nextx < this.x && !this.falling)
				{
					this.move(2);
				}
				else if (this.nextx > this.x && !this.falling)
				{
					this.move(0);
				}
				if (this.nextx == this.x && this.nexty != this.y && this.state == 0 && !this.falling)
				{
					this.y = this.nexty;
				}
			}
			// activeFallbyEx starts a fall only once BM.active is false.
			if (this.activeFallbyEx && !BM.active)
			{
				this.falling = true;
				this.activeFallbyEx = false;
				this.isActiveFall = true;
			}
			if (this.vJump > 0)
			{
				this.vJump--;
			}
			if (this.falling)
			{
				this.y -= this.vJump;
				this.fall();
				if (!this.falling && this.isSkill)
				{
					new Explosion(this.x - 20, this.y + 10, 1);
					new Explosion(this.x, this.y + 10, 1);
					new Explosion(this.x + 20, this.y + 10, 1);
					Camera.shaking = 2;
					this.isSkill = false;
					mSystem.mNotify();
				}
			}
			if (!this.isUsedItem && this.index == GameScr.myIndex)
			{
				this.angleReset();
			}
			// The poison effect lasts 20 ticks and spawns a small explosion at a random nearby
			// spot every even game tick.
			if (this.poisonEff)
			{
				this.tPEff++;
				if (this.tPEff == 20)
				{
					this.tPEff = 0;
					this.poisonEff = false;
					CCanvas.lockNotify = true;
				}
				if (CCanvas.gameTick % 2 == 0)
				{
					new Explosion(CRes.random(this.x - 10, this.x + 10), CRes.random(this.y - 20, this.y + 2), 10);
				}
			}
			// The rest runs only while moving (state 1), flying, or travelling in state 22 or 23.
			if (this.state != 1 && !this.flyActive && this.state != PSTATE_GAP_THA1 && this.state != PSTATE_GAP_THA2)
			{
				return;
			}
			// Here it only detects arrival at xToNow/yToNow and returns to state 0.
			if (!this.isFlyAvenger())
			{
				if (((CRes.abs(this.x - this.xToNow) == 0 && !this.isRunSpeed) || (CRes.abs(this.x - this.xToNow) <= 2 && this.isRunSpeed)) && ((CRes.abs(this.y - this.yToNow) == 0 && !this.isRunSpeed) || (CRes.abs(this.y - this.yToNow) <= 2 && this.isRunSpeed)) && this.isMove)
				{
					this.isMove = false;
					this.state = 0;
					CRes.outz("DA TOI NOI DA TOI NOI DA TOI NOI x= " + this.x.ToString() + "y = " + this.y.ToString());
					mSystem.mNotify();
				}
			}
			else
			{
				// A non-computer boss is moved here only for the local touch player, and not when
				// curFocus is 5 or 6.
				if ((!CCanvas.isTouch || this.index != MyMidlet.myInfo.index || GameScr.curFocus == 5 || GameScr.curFocus == 6) && !this.isCom)
				{
					return;
				}
				// Steps 5 px per tick, or 12 in states 22/23. Moving up (y decreasing) also needs
				// movePoint below MAX_MOVE_POINT.
				float step = 5f;
				if (this.state == PSTATE_GAP_THA1 || this.state == PSTATE_GAP_THA2)
				{
					step = 12f;
				}
				this.isPoint = false;
				if (Math.abs((int)(this.xToNow - this.x2)) <= step)
				{
					this.x2 = (float)this.xToNow;
				}
				else if ((float)this.xToNow - this.x2 > step)
				{
					this.x2 += step;
					this.look = 0;
					this.isMoveAvenger = true;
				}
				else if ((float)this.xToNow - this.x2 < -step)
				{
					this.x2 -= step;
					this.look = 2;
					this.isMoveAvenger = true;
				}
				if (Math.abs(this.yToNow - this.y) <= step)
				{
					this.y = this.yToNow;
					this.nexty = this.y;
				}
				else if (this.yToNow - this.y > step)
				{
					this.y += (int)step;
					this.nexty = this.y;
					this.isMoveAvenger = true;
				}
				else if (this.movePoint < this.MAX_MOVE_POINT)
				{
					this.nexty = this.y;
					this.y -= (int)step;
					this.isMoveAvenger = true;
				}
				this.x = (int)this.x2;
				// On arrival, 22 becomes 23 with the new target xSave/ySave, and 23 becomes 24 and
				// starts the carry frames. 24 and 25 are left to their own timers, and any other
				// state notifies and drops to 0.
				if (this.x == this.xToNow && this.y == this.yToNow && !this.isFreeze)
				{
					this.xToNow = this.x;
					this.yToNow = this.y;
					CRes.outz(string.Concat(new string[]
					{
						"|||||||||||||||| send move ",
						this.flyActive.ToString(),
						" ",
						this.state.ToString()
					}));
					this.flyActive = false;
					if (CCanvas.isTouch)
					{
						this.isMoveAvenger = false;
					}
					switch (this.state)
					{
					case 22:
						this.state = 23;
						this.changeDirection(this.xSave);
						this.xToNow = this.xSave;
						this.yToNow = this.ySave;
						return;
					case 23:
						this.look = this.lookAngle;
						this.state = 24;
						this.dem = 0;
						this.cf = this.fCarry[0];
						return;
					case 24:
					case 25:
						return;
					}
					mSystem.mNotify();
					this.state = 0;
				}
			}
		}

		/// <summary>
		/// Drawn only when bossType is not 5 or 6, res is empty, state is not 5 and hp is positive.
		/// The bar sits 70 px above y (115 for type 2). Its width is hpRectW × 27 / 25 with a
		/// minimum of 2, so hpRectW 25 gives 27.
		/// </summary>
		private void painthp(mGraphics g)
		{
			if (this.bossType != 5 && this.bossType != 6 && GameScr.res.Equals(string.Empty) && this.state != 5 && this.hp > 0)
			{
				int offset = 70;
				if (this.type == 2)
				{
					offset += 45;
				}
				int barX = this.x - 16;
				int barY = this.y - 14 - offset;
				g.drawImage(GameScr.frBarHP0, barX, barY - 8, 0, true);
				int barWidth = this.hpRectW * 27 / 25;
				if (barWidth <= 1)
				{
					barWidth = 2;
				}
				g.drawRegion(GameScr.frBarHP1, 0, 0, barWidth, 10, 0, barX, barY - 8, 0, false);
				mFont.smallFontYellow.drawString(g, this.hp.ToString() + string.Empty, barX + 13, barY - 7, 2);
			}
		}

		public void paintName(mGraphics g)
		{
			int offset = 72;
			if (this.type == 2)
			{
				offset = 112;
			}
			mFont.tahoma_7_red.drawString(g, this.name, this.x, this.y - offset, 2, mFont.tahoma_7_grey);
		}

		/// <summary>
		/// While clipDie grows to 25, only its top rows of the 25 px grave image are drawn, with
		/// the bottom at y + 3, so it rises. Afterwards the whole image is drawn, shifted down by
		/// dyDie.
		/// </summary>
		public void paintBiaMo(mGraphics g)
		{
			if (this.stateDie == 2)
			{
				if (this.clipDie < 25)
				{
					g.drawRegion(CPlayer.imgBiaMo, 0, 0, 25, this.clipDie, 0, this.x - 12, this.y + 3 - this.clipDie, 0, false);
				}
				else
				{
					g.drawImage(CPlayer.imgBiaMo, this.x - 12, this.y + 3 + this.dyDie, mGraphics.BOTTOM | mGraphics.LEFT, false);
				}
			}
		}

		/// <summary>
		/// The HP bar and name are hidden only for an invisible enemy while res is empty; the
		/// sprite itself is drawn either way, mirrored when look is not 0.
		/// </summary>
		public override void paint(mGraphics g)
		{
			try
			{
				if (this.stateDie != 2 && this.data != null && this.isPaint)
				{
					if (!GameScr.res.Equals(string.Empty))
					{
						this.painthp(g);
						this.paintName(g);
					}
					else if (!this.isInvisible)
					{
						this.painthp(g);
						this.paintName(g);
					}
					else if (this.index == GameScr.myIndex || this.team == PM.getMyPlayer().team)
					{
						this.painthp(g);
						this.paintName(g);
					}
					this.data.paintFrame(g, this.cf, this.x, this.y, (this.look != 0) ? 1 : 0, 2);
					this.painthpChange(g);
					this.paintDust(g);
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Shows hp - hpGoc: green with "+" if positive, red otherwise, so hp 80 with hpGoc 100
		/// shows -20. Once hp equals nextHP, it hides after 31 more calls.
		/// </summary>
		private void painthpChange(mGraphics g)
		{
			if (!this.hpChangeVisible)
			{
				return;
			}
			g.setColor(16711680);
			int change = this.hp - this.hpGoc;
			mFont font = (change <= 0) ? mFont.tahoma_7b_red : mFont.tahoma_7b_green;
			if (change != 0)
			{
				int offset = 110;
				if (this.type == 2)
				{
					offset += 45;
				}
				string sign = (change <= 0 ? string.Empty : "+");
				font.drawString(g, (sign + change.ToString() + string.Empty), this.x, this.y - offset, mGraphics.VCENTER | mGraphics.HCENTER, mFont.tahoma_7b_dark);
			}
			if (this.hp == this.nextHP)
			{
				this.timer1++;
				if (this.timer1 > 30)
				{
					this.timer1 = 0;
					this.hpChangeVisible = false;
					this.hpText = string.Empty;
					CCanvas.lockNotify = true;
				}
			}
		}
	}
}
