/*
 * Runs a character-creation screen. The constructor builds a new CPlayer.myPlayer with a random
 * hair, outfit and gun, and the user cycles those three rows by tapping them or by moving a
 * highlight with keys and firing the center command. Every change follows the same steps: advance
 * itemIndex for the row with wrap-around, write the matching part ids onto myPlayer, and rebuild
 * point, the stat table that paint shows for the chosen outfit plus the gun's bonus. perform sends
 * the trimmed name and six part ids to GameService.createChar on command 1000, and on 2000 closes
 * the session and returns to LoginScr, in some cases asking first.
 */
using System;

public class CreateCharScr : CScreen, IActionListener
{
	public CreateCharScr()
	{
		wBox = 176;
		hBox = 176;
		// Subtraction binds tighter than the shift, so this halves the free width: a 240-wide
		// screen gives (240 - 176) >> 1 = 32.
		xBox = (CScreen.w - wBox >> 1);
		yBox = (CScreen.h - hBox >> 1);
		yBox -= 6;
		// Replaces the static player with a fresh one; randomItem writes its head, body, weapon,
		// leg, wing and hat, so this must come before that call.
		CPlayer.myPlayer = new CPlayer();
		CPlayer.myPlayer.look = 0;
		randomItem();
		CPlayer.myPlayer.x = xBox + 43;
		CPlayer.myPlayer.y = yBox + 110;
		this.tfChar = new TField();
		this.tfChar.x = xBox + 16;
		this.tfChar.y = yBox + 10;
		this.tfChar.width = 138;
		this.tfChar.height = CScreen.ITEM_HEIGHT + 2;
		this.tfChar.setIputType(TField.INPUT_TYPE_ANY);
		this.tfChar.name = "Tên nhân vật";
		this.tfChar.strInfo = "Tên nhân vật";
		this.tfChar.isFocus = true;
		// -1 means the name field has focus; 0 to nItem - 1 is the highlighted row (hair, outfit,
		// gun).
		this.selected = -1;
		this.left = (this.cmdCreate = new Command("Bắt đầu", this, 1000, null));
		this.cmdCreate.x = CCanvas.w / 2 - 38;
		// The start button goes 3 px under the box if its 24 px height fits, else it is pinned to
		// the bottom: with h = 320 and yBox = 66, 66 + 176 + 3 + 24 = 269 fits, so y = 245.
		if (yBox + hBox + 3 + 24 <= CScreen.h)
		{
			this.cmdCreate.y = yBox + hBox + 3;
		}
		else
		{
			this.cmdCreate.y = CScreen.h - 24;
		}
		this.left = this.cmdCreate;
		// Without touch, this center command (1001) is what cycles the highlighted row in perform.
		if (!CCanvas.isTouch)
		{
			this.center = new Command(string.Empty, this, 1001, null);
		}
		// A fresh table replaces the one randomItem built, so the gun bonus added below is counted
		// once, not twice.
		this.point = new int[][]
		{
			new int[6]
			{
				400,
				0,
				0,
				0,
				0,
				0
			},
			new int[6]
			{
				0,
				20,
				0,
				0,
				0,
				0
			},
			new int[6]
			{
				0,
				0,
				20,
				0,
				0,
				0
			},
			new int[6]
			{
				0,
				0,
				0,
				40,
				0,
				0
			},
			new int[6]
			{
				0,
				0,
				0,
				0,
				40,
				0
			}
		};
		// Only the chosen outfit's row is shown; the gun adds its damage to column 2 and its speed
		// to column 5: outfit 3 with gun 0 gives point[3][2] = 0 + 280 and point[3][5] = 280.
		point[itemIndex[1]][2] += gunDame[itemIndex[2]];
		point[itemIndex[1]][5] += gunSpeed[itemIndex[2]];
	}

	/// <summary>
	/// Type 0 sets head, 1 body and 2 weapon, matching the three row indexes; any other type
	/// changes nothing.
	/// </summary>
	public void setClothesForCharacter(short idItem, int type)
	{
		CRes.outz("set clothes " + idItem);
		if (type == 0)
		{
			CPlayer.myPlayer.head = idItem;
		}
		if (type == 1)
		{
			CPlayer.myPlayer.body = idItem;
		}
		if (type == 2)
		{
			CPlayer.myPlayer.wp = idItem;
		}
	}

	public override void show()
	{
		Panel.load();
		// On touch the right command is a back button (2000) at the top-left; otherwise it is the
		// field's clear command.
		if (CCanvas.isTouch)
		{
			this.right = new Command(L.back(), this, 2000, null);
			this.right.img = Command.back;
			this.right.x = 5;
			this.right.y = 5;
		}
		else
		{
			this.right = this.tfChar.cmdClear;
		}
		base.show();
	}

	public override void keyPressed(int keyCode)
	{
		// Keys reach the name field only while it has focus; base.keyPressed still receives every
		// key.
		if (this.selected == -1)
		{
			this.tfChar.keyPressed(keyCode);
			if (!CCanvas.isTouch)
			{
				this.right = this.tfChar.cmdClear;
			}
			else
			{
				this.right = null;
			}
		}
		base.keyPressed(keyCode);
	}

	public override void update()
	{
		CPlayer.myPlayer.action();
		this.tfChar.update();
		if (CCanvas.isTouch)
		{
			// A click inside the field focuses it on smartphones and otherwise calls
			// doChangeToTextBox; the click flag is cleared so the click is handled once.
			if (CCanvas.isPointer(this.tfChar.x, this.tfChar.y, this.tfChar.width, this.tfChar.height) && CCanvas.isPointerClick)
			{
				if (mSystem.isSmartPhone)
				{
					this.tfChar.isFocus = true;
				}
				else
				{
					this.tfChar.doChangeToTextBox(false);
				}
				CCanvas.isPointerClick = false;
			}
			// On release the highlight is cleared and the rows are hit-tested: each is 76 x 24 at
			// x = xBox + wBox - 92, starting at yBox + 40 and 28 px apart, the same geometry paint
			// uses, so both must change together.
			if (CCanvas.isPointerJustRelease)
			{
				this.selected = -1;
				int rowY = yBox + 40;
				for (int i = 0; i < nItem; i++)
				{
					if (CCanvas.isPointer(xBox + wBox - 92, rowY, 76, 24))
					{
						CCanvas.clearAllPointerEvent();
						// Advances this row's choice and wraps past the end: on the gun row, with
						// three entries, index 2 becomes 3 and resets to 0.
						this.itemIndex[i]++;
						if (this.itemIndex[i] > this.itemArray[i].Length - 1)
						{
							this.itemIndex[i] = 0;
						}
						int index = this.itemIndex[i];
						int idItem = this.itemArray[i][index];
						CRes.outz("index= " + index);
						this.setClothesForCharacter((short)idItem, i);
						// The outfit row also sets leg, wing and hat from itemArray rows 4, 3 and
						// 5 at the same index, so those rows must be as long as row 1.
						if (i == 1)
						{
							int partId = this.itemArray[4][index];
							CPlayer.myPlayer.leg = (short)partId;
							partId = this.itemArray[3][index];
							CPlayer.myPlayer.wing = (short)partId;
							partId = this.itemArray[5][index];
							CPlayer.myPlayer.hat = (short)partId;
						}
						this.point = new int[][]
						{
							new int[6]
							{
								400,
								0,
								0,
								0,
								0,
								0
							},
							new int[6]
							{
								0,
								20,
								0,
								0,
								0,
								0
							},
							new int[6]
							{
								0,
								0,
								20,
								0,
								0,
								0
							},
							new int[6]
							{
								0,
								0,
								0,
								40,
								0,
								0
							},
							new int[6]
							{
								0,
								0,
								0,
								0,
								40,
								0
							}
						};
						this.point[this.itemIndex[1]][2] += this.gunDame[this.itemIndex[2]];
						this.point[this.itemIndex[1]][5] += this.gunSpeed[this.itemIndex[2]];
						// Returning here skips base.update for this frame.
						return;
					}
					else
					{
						rowY += 28;
					}
				}
			}
			else if (CCanvas.isPointerDown)
			{
				int pressY = yBox + 40;
				for (int j = 0; j < nItem; j++)
				{
					if (CCanvas.isPointer(xBox + wBox - 92, pressY, 76, 24))
					{
						this.selected = j;
						return;
					}
					pressY += 28;
				}
				this.selected = -1;
			}
		}
		else
		{
			// Key index 2 moves the highlight back and 8 forward, wrapping through -1 (the name
			// field): with nItem = 3, back from -1 gives 2 and forward from 2 gives -1.
			if (CCanvas.keyPressed[2])
			{
				CCanvas.clearKeyPressed();
				this.selected--;
				if (this.selected < -1)
				{
					this.selected = nItem - 1;
				}
				// Focus on the field shows its clear command; a highlighted row shows a back
				// command (2000) instead and unfocuses the field.
				if (this.selected == -1)
				{
					this.tfChar.isFocus = true;
					this.right = this.tfChar.cmdClear;
				}
				else
				{
					this.right = new Command(L.back(), this, 2000, null);
					this.tfChar.isFocus = false;
				}
			}
			if (CCanvas.keyPressed[8])
			{
				CCanvas.clearKeyPressed();
				this.selected++;
				if (this.selected > nItem - 1)
				{
					this.selected = -1;
				}
				if (this.selected == -1)
				{
					this.tfChar.isFocus = true;
					this.right = this.tfChar.cmdClear;
				}
				else
				{
					this.right = new Command(L.back(), this, 2000, null);
					this.tfChar.isFocus = false;
				}
			}
		}
		base.update();
	}

	private void randomItem()
	{
		// Start indexes are drawn using the strItem lengths but used in itemArray, whose rows 0 to
		// 2 have the same lengths (5, 5, 3); those must stay equal.
		this.itemIndex[0] = CRes.random(0, CreateCharScr.strItem[0].Length);
		this.itemIndex[1] = CRes.random(0, CreateCharScr.strItem[1].Length);
		this.itemIndex[2] = CRes.random(0, CreateCharScr.strItem[2].Length);
		for (int i = 0; i < 3; i++)
		{
			int index = this.itemIndex[i];
			int idItem = this.itemArray[i][index];
			this.setClothesForCharacter((short)idItem, i);
			if (i == 1)
			{
				int partId = this.itemArray[4][index];
				CPlayer.myPlayer.leg = (short)partId;
				partId = this.itemArray[3][index];
				CPlayer.myPlayer.wing = (short)partId;
				partId = this.itemArray[5][index];
				CPlayer.myPlayer.hat = (short)partId;
			}
		}
		this.point = new int[][]
		{
			new int[6]
			{
				400,
				0,
				0,
				0,
				0,
				0
			},
			new int[6]
			{
				0,
				20,
				0,
				0,
				0,
				0
			},
			new int[6]
			{
				0,
				0,
				20,
				0,
				0,
				0
			},
			new int[6]
			{
				0,
				0,
				0,
				40,
				0,
				0
			},
			new int[6]
			{
				0,
				0,
				0,
				0,
				40,
				0
			}
		};
		this.point[this.itemIndex[1]][2] += this.gunDame[this.itemIndex[2]];
		this.point[this.itemIndex[1]][5] += this.gunSpeed[this.itemIndex[2]];
	}

	public override void paint(mGraphics g)
	{
		BackgroundNew.paintBGGameScr(g);
		// Undoes any translation left by the background so the box and player coordinates are
		// absolute.
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		CScreen.paintBorderRect(g, xBox, yBox, wBox, hBox);
		g.drawImage(CPlayer.bong, CPlayer.myPlayer.x, CPlayer.myPlayer.y, 3, false);
		CPlayer.myPlayer.paintPlayer3(g, CPlayer.myPlayer.x, CPlayer.myPlayer.y);
		mFont.tahoma_7b_dark.drawString(g, "Số đạn: " + this.gunNum[this.itemIndex[2]], CPlayer.myPlayer.x, CPlayer.myPlayer.y - 60, 2);
		if (this.curItemLevel != 0)
		{
			mFont.tahoma_7b_dark.drawString(g, "Cấp " + (this.curItemLevel + 1), CPlayer.myPlayer.x, CPlayer.myPlayer.y - 60, 2);
		}
		// Same row geometry as the hit tests in update; the highlighted row uses the btn1 images.
		int rowY = yBox + 40;
		for (int i = 0; i < nItem; i++)
		{
			if (this.selected == i)
			{
				Command.paintOngMau(CScreen.btn1left, CScreen.btn1mid, CScreen.btn1right, xBox + wBox - 92, rowY, 76, g);
			}
			else
			{
				Command.paintOngMau(CScreen.btn0left, CScreen.btn0mid, CScreen.btn0right, xBox + wBox - 92, rowY, 76, g);
			}
			int index = this.itemIndex[i];
			mFont.tahoma_7b_dark.drawString(g, CreateCharScr.strItem[i][index], xBox + wBox - 54, rowY + 6, 2);
			rowY += 28;
		}
		// Stat icons come in rows of three: x steps by 53, and after j == 2 it returns to xBox +
		// 15 and moves down 24. Each value comes from the outfit's row in point, which has six
		// columns, so imgUpgrade may hold at most six images.
		int statX = xBox + 15;
		for (int j = 0; j < Panel.imgUpgrade.Length; j++)
		{
			g.drawImage(Panel.imgUpgrade[j], statX, rowY, 0, false);
			int bodyIndex = this.itemIndex[1];
			mFont.tahoma_7b_dark.drawString(g, this.point[bodyIndex][j]+string.Empty, statX + 25, rowY + 6, 0);
			if (j == 2)
			{
				statX = xBox + 15;
				rowY += 24;
			}
			else
			{
				statX += 53;
			}
		}
		this.tfChar.paint(g);
		base.paint(g);
	}

	public void perform(int idAction, object p1)
	{
		CRes.outz("action = " + idAction);
		// 10020 (the dialog's no) only closes the dialog; 10019 (yes) closes the session and
		// returns to the login screen.
		if (idAction == 10020)
		{
			CCanvas.endDlg();
		}
		if (idAction == 10019)
		{
			Session_ME.gI().close();
			CCanvas.endDlg();
			LoginScr.gI().show();
		}
		if (idAction == 2000)
		{
			// When LoginScr.isLogin2 is set, leaving asks for confirmation, except on iPhone where
			// 10019 runs at once; otherwise the session closes with no prompt.
			if (LoginScr.gI().isLogin2)
			{
				if (mSystem.isIphone)
				{
					this.perform(10019, null);
					return;
				}
				CCanvas.startYesNoDlg(L.note(), new Command(L.yes(), this, 10019, null), new Command(L.no(), this, 10020, null));
				return;
			}
			else
			{
				Session_ME.gI().close();
				LoginScr.gI().show();
			}
		}
		if (idAction == 1000)
		{
			CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
			// The trimmed name is sent with the six parts in the order head, leg, body, wing,
			// weapon, hat.
			string charName = this.tfChar.getText().Trim();
			GameService.gI().createChar(charName, CPlayer.myPlayer.head, CPlayer.myPlayer.leg, CPlayer.myPlayer.body, CPlayer.myPlayer.wing, CPlayer.myPlayer.wp, CPlayer.myPlayer.hat);
		}
		// The center command cycles the highlighted row exactly as a tap does in update; it does
		// nothing while the name field has focus.
		if (idAction == 1001 && this.selected != -1)
		{
			CRes.outz("select=" + this.selected);
			this.itemIndex[this.selected]++;
			if (this.itemIndex[this.selected] > this.itemArray[this.selected].Length - 1)
			{
				this.itemIndex[this.selected] = 0;
			}
			int index = this.itemIndex[this.selected];
			int idItem = this.itemArray[this.selected][index];
			this.setClothesForCharacter((short)idItem, this.selected);
			if (this.selected == 1)
			{
				int partId = this.itemArray[4][index];
				CPlayer.myPlayer.leg = (short)partId;
				partId = this.itemArray[3][index];
				CPlayer.myPlayer.wing = (short)partId;
				partId = this.itemArray[5][index];
				CPlayer.myPlayer.hat = (short)partId;
			}
			this.point = new int[][]
			{
				new int[6]
				{
					400,
					0,
					0,
					0,
					0,
					0
				},
				new int[6]
				{
					0,
					20,
					0,
					0,
					0,
					0
				},
				new int[6]
				{
					0,
					0,
					20,
					0,
					0,
					0
				},
				new int[6]
				{
					0,
					0,
					0,
					40,
					0,
					0
				},
				new int[6]
				{
					0,
					0,
					0,
					0,
					40,
					0
				}
			};
			this.point[this.itemIndex[1]][2] += this.gunDame[this.itemIndex[2]];
			this.point[this.itemIndex[1]][5] += this.gunSpeed[this.itemIndex[2]];
		}
	}

	private int xBox;

	private int yBox;

	private int wBox;

	private int hBox;

	private TField tfChar;

	private Command cmdCreate;

	private int selected;

	private int curItemLevel;

	/// <summary>
	/// Current choice per selectable row, indexing strItem[i] and itemArray[i]; itemIndex[2] also
	/// indexes gunDame, gunSpeed and gunNum.
	/// </summary>
	private int[] itemIndex = new int[3];

	/// <summary>
	/// Number of selectable rows; it must not exceed the three entries of itemIndex and strItem.
	/// </summary>
	public static int nItem = 3;

	public static string[][] strItem = new string[][]
	{
		new string[]
		{
			"Tóc xanh",
			"Tóc đen",
			"Tóc cam",
			"Tóc lá cây",
			"Tóc xanh dạ"
		},
		new string[]
		{
			"SWAT",
			"SAS",
			"SEAL",
			"DELTA",
			"CYBER"
		},
		new string[]
		{
			"AT",
			"K98",
			"MG42"
		}
	};

	/// <summary>
	/// Rows 0 to 2 hold the head, body and weapon ids for each choice; rows 3, 4 and 5 hold the
	/// wing, leg and hat ids picked by the outfit index.
	/// </summary>
	private int[][] itemArray = new int[][]
	{
		new int[5]
		{
			0,
			6,
			11,
			16,
			21
		},
		new int[5]
		{
			8,
			2,
			17,
			22,
			12
		},
		new int[3]
		{
			57,
			27,
			54
		},
		new int[5]
		{
			10,
			4,
			20,
			25,
			15
		},
		new int[5]
		{
			7,
			1,
			18,
			23,
			13
		},
		new int[5]
		{
			9,
			3,
			19,
			24,
			14
		}
	};

	private int[] idTemplateLeg = new int[]
	{
		10,
		15,
		20,
		25,
		30
	};

	private int[] idTemPlateBody = new int[]
	{
		35,
		40,
		45,
		50,
		55
	};

	private int[] idTemplateBalo = new int[]
	{
		85,
		90,
		95,
		100,
		105
	};

	private int[] idTemplateSung = new int[]
	{
		110,
		120,
		130,
		140,
		150,
		160,
		190,
		200
	};

	/// <summary>
	/// Per-gun bonuses indexed by itemIndex[2]: damage goes to stat column 2 and gunSpeed to column
	/// 5, so both lengths must match strItem[2].
	/// </summary>
	private int[] gunDame = new int[]
	{
		280,
		125,
		70
	};

	private int[] gunSpeed = new int[]
	{
		280,
		250,
		350
	};

	private int[] gunNum = new int[]
	{
		1,
		2,
		3
	};

	/// <summary>
	/// One row per outfit and one column per shown stat; only the diagonal has a base value, so
	/// each outfit starts with a single stat before the gun bonus is added.
	/// </summary>
	private int[][] point = new int[][]
	{
		new int[6]
		{
			400,
			0,
			0,
			0,
			0,
			0
		},
		new int[6]
		{
			0,
			20,
			0,
			0,
			0,
			0
		},
		new int[6]
		{
			0,
			0,
			20,
			0,
			0,
			0
		},
		new int[6]
		{
			0,
			0,
			0,
			40,
			0,
			0
		},
		new int[6]
		{
			0,
			0,
			0,
			0,
			40,
			0
		}
	};

	private int[] point2 = new int[6];
}
