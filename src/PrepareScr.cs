/*
 * Runs the pre-battle waiting room screen. show, update and paint keep the item bar, the team
 * totals, the seat positions, the info lines and the soft keys in step with PM.p. Every soft key
 * and menu entry goes through perform by action number. A case there either sends a GameService
 * request or opens a further menu or input dialog, and that dialog's OK comes back into perform
 * under another number. Server replies arrive through the public setters, which change PM.p or the
 * room fields and mostly call setCommand, so the centre key follows owner and ready state.
 */
using System;

/// <summary>
/// The waiting room before a battle. Seats 0..7 of PM.p: even seats are one team, odd seats the
/// other. The owner starts the battle and sets the room up; the others get ready.
/// </summary>
public class PrepareScr : CScreen, IActionListener
{
	public static sbyte curMap;

	public static sbyte currLevel;

	public static sbyte currentRoom;

	public static bool isBossRoom;

	public static bool exitFromPrepareScr;

	/// <summary>
	/// Number of item slots drawn and touchable on the item bar; show replaces it with the backpack
	/// length whenever that is above zero.
	/// </summary>
	public static sbyte numCurItemSlot = 4;

	public static Image iconChat;

	/// <summary>
	/// Sum of the players' power on each team, worked out by calcBalance.
	/// </summary>
	public static int[] teamPower = new int[2];

	public sbyte currRoom;

	public sbyte currZone;

	/// <summary>
	/// Seconds left before the ready key works again: update lowers it once per elapsed second, and
	/// case 2 of perform does nothing while it is above zero.
	/// </summary>
	public int readyDelay;

	public bool isChooseItem;

	public bool isTouchItem;

	public MyVector bossInfos = new MyVector();

	/// <summary>
	/// IDDB of the room owner, compared with the local player's IDDB by isOwner; it starts at -1
	/// until setOwner is called.
	/// </summary>
	public int ownerID = -1;

	public int money;

	public MyVector infos = new MyVector();

	/// <summary>
	/// Frames left before the oldest info line is dropped; addInfo resets it to 100 and update then
	/// removes one line every 100 frames until none remain.
	/// </summary>
	private int infoDelay;

	private long lastSecond;

	private Command cmdMenu;

	private Command cmdReady;

	private Command cmdStart;

	private Command cmdLeave;

	/// <summary>
	/// Clan images received through getPlayerIcon, matched in paintSeat against each seated
	/// player's clan.imgID.
	/// </summary>
	private MyVector clanIcons = new MyVector();

	public PrepareScr()
	{
		// The numbers 1 to 4 are the perform cases these soft keys trigger.
		this.cmdMenu = new Command("Menu", this, 4, null);
		this.cmdReady = new Command(L.ready(), this, 2, null);
		this.cmdStart = new Command(L.startGame(), this, 1, null);
		this.cmdLeave = new Command(L.leaveBattle(), this, 3, null);
	}

	public static void loadImage()
	{
		PrepareScr.iconChat = CCanvas.loadImage("/gui/iconchat.png");
	}

	/// <summary>
	/// Play keys (soft keys, arrows, fire, digits, * and #) are not taken as the start of a chat.
	/// </summary>
	public static bool keyForPlay(int keyCode)
	{
		// For example 'a' (97) returns false and so opens the chat input, while '5' (53) or '#'
		// (35) returns true and is left to play.
		return keyCode < 32 || keyCode == 35 || keyCode == 42 || (keyCode >= 48 && keyCode <= 57);
	}

	public static bool isBossMap()
	{
		// Level 4 counts as a boss room even when isBossRoom is false; the answer picks both the
		// map list of case 7 and the request case 16 sends.
		return PrepareScr.isBossRoom || PrepareScr.currLevel == 4;
	}

	/// <summary>
	/// Both totals are zeroed first, so PM.p null leaves 0 - 0. Seat i adds to team i % 2, and a
	/// player with IDDB -1 counts as empty; powers 100 at seat 0, 80 at seat 1 and 50 at seat 2
	/// give {150, 80}.
	/// </summary>
	public static void calcBalance()
	{
		PrepareScr.teamPower[0] = 0;
		PrepareScr.teamPower[1] = 0;
		if (PM.p == null)
		{
			return;
		}
		for (int i = 0; i < 8; i++)
		{
			if (PM.p[i] != null && PM.p[i].IDDB != -1)
			{
				PrepareScr.teamPower[i % 2] += PM.p[i].power;
			}
		}
	}

	public override void show()
	{
		// An empty backpack keeps the previous slot count rather than a zero-width bar.
		if (CPlayer.arrItemBalo.Length > 0)
		{
			PrepareScr.numCurItemSlot = (sbyte)CPlayer.arrItemBalo.Length;
		}
		this.isChooseItem = false;
		this.isTouchItem = false;
		// The room list a room was joined from closes, as the battle screen closes the panel (-67).
		if (CCanvas.panel.isShow)
		{
			CCanvas.panel.hide();
		}
		// Within this class the team totals are recomputed only here, so seat changes show in the
		// header after the next show.
		PrepareScr.calcBalance();
		this.setCommand();
		base.show();
	}

	public bool isOwner()
	{
		return this.ownerID == MyMidlet.myInfo.IDDB;
	}

	/// <summary>
	/// Left is always the menu and right always leave. The owner gets start in the centre; anyone
	/// else gets the ready key, captioned with the opposite of their current state, or ready when
	/// they are not found in PM.p.
	/// </summary>
	private void setCommand()
	{
		this.left = this.cmdMenu;
		this.right = this.cmdLeave;
		if (this.isOwner())
		{
			this.center = this.cmdStart;
			return;
		}
		CPlayer me = PM.getPlayerByIDDB(MyMidlet.myInfo.IDDB);
		this.cmdReady.caption = (me != null && me.isReady) ? L.noReady() : L.ready();
		this.center = this.cmdReady;
	}

	public void setOwner(int id)
	{
		this.ownerID = id;
		this.setCommand();
	}

	public void setReady(int id, bool isReady)
	{
		CPlayer p = PM.getPlayerByIDDB(id);
		if (p != null)
		{
			p.isReady = isReady;
		}
		// setCommand runs even for an unknown id, so the caption is refreshed from the local
		// player's state either way.
		this.setCommand();
	}

	public void resetReady()
	{
		// PM.p must be non-null here, as in every seat loop of this class except calcBalance.
		for (int i = 0; i < 8; i++)
		{
			if (PM.p[i] != null)
			{
				PM.p[i].isReady = false;
			}
		}
		this.setCommand();
	}

	public void setMoney(int money)
	{
		this.money = money;
		this.addInfo(L.totalstakes() + ": " + money + " " + L.xu());
	}

	/// <summary>
	/// At most the 3 newest lines are kept, and a fourth pushes out the oldest. Each add restarts
	/// the 100-frame timer, so a burst of messages stays until 100 frames after the last one.
	/// </summary>
	public void addInfo(string info)
	{
		this.infos.addElement(info);
		while (this.infos.size() > 3)
		{
			this.infos.removeElementAt(0);
		}
		this.infoDelay = 100;
	}

	public void showChat(int fromID, string text, int time)
	{
		CPlayer p = PM.getPlayerByIDDB(fromID);
		if (p != null)
		{
			// A chat from an id not found in PM.p is dropped, with no popup and no info line.
			new ChatPopup().show2(time, p, text);
			this.addInfo(p.name + ": " + text);
		}
	}

	/// <summary>
	/// A leaver's seat is emptied only here in the room outside level 7; in a battle the handlers
	/// still look the leaver up by IDDB.
	/// </summary>
	public void playerLeave(int id)
	{
		// Only the first seat with that IDDB is handled, and the info line is added even when the
		// seat is kept.
		for (int i = 0; i < 8; i++)
		{
			if (PM.p[i] != null && PM.p[i].IDDB == id)
			{
				this.addInfo(PM.p[i].name + " vừa rời bàn.");
				if (this.isShowing() && PrepareScr.currLevel != 7)
				{
					PM.p[i] = null;
				}
				return;
			}
		}
	}

	/// <summary>
	/// Moves the player to the seat and sets teamColor to seat % 2 to match the even/odd teams.
	/// Nothing happens if the player is unseated or already there. The target seat is overwritten,
	/// and for the local player myIndex and myInfo.index follow.
	/// </summary>
	public void onChangeTeam(int playerID, sbyte seat)
	{
		for (int i = 0; i < 8; i++)
		{
			CPlayer p = PM.p[i];
			if (p != null && p.IDDB == playerID && i != seat)
			{
				PM.p[i] = null;
				PM.p[seat] = p;
				p.index = seat;
				p.teamColor = (sbyte)(seat % 2);
				if (playerID == MyMidlet.myInfo.IDDB)
				{
					GameScr.myIndex = seat;
					MyMidlet.myInfo.index = seat;
				}
				return;
			}
		}
	}

	public void onMapChanged(sbyte newMap)
	{
		PrepareScr.curMap = newMap;
		this.createMap();
	}

	public void createMap()
	{
		// Earlier built maps are cleared before curMap is built.
		MM.maps.removeAllElements();
		GameScr.mm.createMap(PrepareScr.curMap);
	}

	public void getPlayerIcon(short id, Image img)
	{
		// A repeated id keeps the first cached image and ignores the new one.
		for (int i = 0; i < this.clanIcons.size(); i++)
		{
			if (((ImageIcon)this.clanIcons.elementAt(i)).id == id)
			{
				return;
			}
		}
		this.clanIcons.addElement(new ImageIcon(id, img));
	}

	public void onInviteList(MyVector inviteList)
	{
		MyVector menu = new MyVector();
		for (int i = 0; i < inviteList.size(); i++)
		{
			PlayerInfo info = (PlayerInfo)inviteList.elementAt(i);
			menu.addElement(new Command(info.name, this, 17, info));
		}
		// An empty invite list opens no menu.
		if (menu.size() > 0)
		{
			CCanvas.menu.startAt(menu, 0);
		}
	}

	/// <summary>
	/// Even seats sit at a quarter of the width and odd seats at three quarters; with w 320 that is
	/// x 80 and x 240.
	/// </summary>
	private int seatX(int i)
	{
		return (i % 2 == 0) ? (CCanvas.w / 4) : (CCanvas.w * 3 / 4);
	}

	/// <summary>
	/// Rows are 42 px apart from y 75: seats 0 and 1 at 75, seats 6 and 7 at 201.
	/// </summary>
	private int seatY(int i)
	{
		return 75 + i / 2 * 42;
	}

	private int itemY()
	{
		return CCanvas.h - cmdH - 30;
	}

	/// <summary>
	/// readyDelay counts wall-clock seconds via currentTimeMillis, while infoDelay counts calls to
	/// update.
	/// </summary>
	public override void update()
	{
		long now = mSystem.currentTimeMillis();
		if (now - this.lastSecond >= 1000)
		{
			this.lastSecond = now;
			if (this.readyDelay > 0)
			{
				this.readyDelay--;
			}
		}
		if (this.infoDelay > 0)
		{
			this.infoDelay--;
			if (this.infoDelay == 0 && this.infos.size() > 0)
			{
				this.infos.removeElementAt(0);
				this.infoDelay = 100;
			}
		}
		// Seated players stand at their seats, so a chat popup follows the right one.
		for (int i = 0; i < 8; i++)
		{
			if (PM.p[i] != null)
			{
				PM.p[i].x = this.seatX(i);
				PM.p[i].y = this.seatY(i);
			}
		}
	}

	/// <summary>
	/// The hit box covers n slots of 25 px centred on hw, 24 px tall around itemY; with n 4 and hw
	/// 160 it spans x 110 to 210. A release inside opens the backpack panel and returns before
	/// base.input, with isPointerJustRelease cleared so nothing else takes that release.
	/// </summary>
	public override void input()
	{
		int n = PrepareScr.numCurItemSlot;
		int x = CCanvas.hw - n * 25 / 2;
		if (CCanvas.isPointerHoldIn(x, this.itemY() - 12, n * 25, 24))
		{
			this.isTouchItem = true;
			if (CCanvas.isPointerJustRelease)
			{
				CCanvas.isPointerJustRelease = false;
				this.isTouchItem = false;
				this.isChooseItem = true;
				CCanvas.panel.setTypeBalo();
				CCanvas.panel.show();
				return;
			}
		}
		else
		{
			this.isTouchItem = false;
		}
		base.input();
	}

	public override void keyPressed(int keyCode)
	{
		// While no menu or dialog is open and the level is not 7, a non-play key opens the chat
		// input (case 14) and is forwarded, so it becomes the first character of the chat.
		if (!CCanvas.menu.showMenu && CCanvas.currentDialog == null && PrepareScr.currLevel != 7 && !PrepareScr.keyForPlay(keyCode))
		{
			this.perform(14, null);
			CCanvas.inputDlg.keyPress(keyCode);
		}
	}

	public override void paint(mGraphics g)
	{
		BackgroundNew.paintBGGameScr(g);
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		string title = L.ROOM() + " " + this.currRoom + "-" + this.currZone;
		// The second board name is used when the first is null or empty.
		string boardName = (Panel.boardName != null && Panel.boardName != string.Empty) ? Panel.boardName : Panel.boardName2;
		mFont.tahoma_7b_white.drawString(g, title + "  " + boardName, CCanvas.hw, 5, mFont.CENTER);
		MapFile mapFile = MM.getMapFileByID(PrepareScr.curMap);
		// A map id with no MapFile shows the random label and no icon.
		string mapName = (mapFile == null) ? L.random() : mapFile.mapName;
		if (mapFile != null)
		{
			SmallImage.drawSmallImage(g, mapFile.iconID, CCanvas.hw, 42, 0, 3, false);
		}
		mFont.tahoma_7_white.drawString(g, mapName, CCanvas.hw, 20, mFont.CENTER);
		mFont.tahoma_7_yellow.drawString(g, L.totalstakes() + ": " + this.money + " " + L.xu(), 5, 20, mFont.LEFT);
		mFont.tahoma_7_white.drawString(g, PrepareScr.teamPower[0] + " - " + PrepareScr.teamPower[1], CCanvas.w - 5, 20, mFont.RIGHT);
		for (int i = 0; i < 8; i++)
		{
			this.paintSeat(g, i);
		}
		int n = PrepareScr.numCurItemSlot;
		// The +12 moves from the bar's left edge to the middle of the first 25 px box, since
		// anchor 3 centres each image on its point.
		int x = CCanvas.hw - n * 25 / 2 + 12;
		for (int i = 0; i < n; i++)
		{
			g.drawImage((this.isTouchItem || this.isChooseItem) ? GameScr.box0 : GameScr.box1, x + i * 25, this.itemY(), 3, false);
			// Slots past the backpack length, or holding null, draw only the box.
			if (i < CPlayer.arrItemBalo.Length && CPlayer.arrItemBalo[i] != null)
			{
				SmallImage.drawSmallImage(g, CPlayer.idItemBalo[i], x + i * 25, this.itemY(), 0, 3, false);
			}
		}
		for (int i = 0; i < this.infos.size(); i++)
		{
			// The newest line sits lowest: line i is drawn (size - i) rows of 12 px above itemY -
			// 20.
			mFont.tahoma_7_white.drawString(g, (string)this.infos.elementAt(i), 5, this.itemY() - 20 - (this.infos.size() - i) * 12, mFont.LEFT);
		}
		// Only non-owners see the ready countdown.
		if (this.readyDelay > 0 && !this.isOwner())
		{
			mFont.tahoma_7b_yellow.drawString(g, L.ready() + " " + this.readyDelay, CCanvas.hw, this.itemY() - 30, mFont.CENTER);
		}
		base.paint(g);
	}

	private void paintSeat(mGraphics g, int i)
	{
		int x = this.seatX(i);
		int y = this.seatY(i);
		// Even and odd seats are filled with the two team colours.
		g.setColor((i % 2 == 0) ? 0x2e6fb5 : 0xb53a2e);
		g.fillRect(x - 60, y - 36, 120, 40, false);
		CPlayer p = PM.p[i];
		// Empty seats and seats whose player has IDDB -1 show only the coloured box.
		if (p == null || p.IDDB == -1)
		{
			return;
		}
		p.paintBody(g, x - 35, y);
		mFont font = (p.IDDB == MyMidlet.myInfo.IDDB) ? mFont.tahoma_7b_yellow : mFont.tahoma_7b_white;
		font.drawString(g, p.name, x - 15, y - 36, mFont.LEFT);
		mFont.tahoma_7_white.drawString(g, p.stringLevel, x - 15, y - 24, mFont.LEFT);
		Image icon = null;
		for (int j = 0; j < this.clanIcons.size(); j++)
		{
			ImageIcon ic = (ImageIcon)this.clanIcons.elementAt(j);
			if (p.clan != null && ic.id == p.clan.imgID)
			{
				icon = ic.img;
			}
		}
		// When no cached image matches the clan, the player paints its own clan icon.
		if (icon != null)
		{
			g.drawImage(icon, x + 52, y - 31, 3, false);
		}
		else
		{
			p.paintClanIcon(g, x + 52, y - 31);
		}
		// The owner label takes the place of the ready label.
		if (p.IDDB == this.ownerID)
		{
			mFont.tahoma_7b_yellow.drawString(g, L.boss(), x - 15, y - 12, mFont.LEFT);
		}
		else if (p.isReady)
		{
			mFont.tahoma_7b_green2.drawString(g, L.ready(), x - 15, y - 12, mFont.LEFT);
		}
	}

	private void showInput(string title, int action, int type)
	{
		// Every input dialog closes through action 100, and its OK runs the given action, whose
		// case reads tfInput.
		CCanvas.inputDlg.setInfo(title, new Command(L.ok(), this, action, null), new Command(L.close(), this, 100, null), type);
		CCanvas.inputDlg.show();
	}

	public void perform(int idAction, object p)
	{
		switch (idAction)
		{
		case 1:
			// Whether everyone is ready is the server's call: it answers 45 when not.
			GameService.gI().startGame();
			break;
		case 2:
		{
			// Nothing happens during readyDelay or when the local player is not seated. Becoming
			// ready needs xu of at least the stakes, while leaving the ready state has no such
			// check; the request asks for the opposite of the current state.
			CPlayer me = PM.getPlayerByIDDB(MyMidlet.myInfo.IDDB);
			if (this.readyDelay > 0 || me == null)
			{
				return;
			}
			if (!me.isReady && MyMidlet.myInfo.xu < this.money)
			{
				CCanvas.startOKDlg(L.cannotReady());
				return;
			}
			InfoDlg.showWait();
			GameService.gI().ready(!me.isReady);
			break;
		}
		case 3:
		{
			// A ready non-owner is refused leaving. Otherwise leaveBoard is sent and MenuScr shows
			// at once, without waiting for a reply.
			CPlayer me = PM.getPlayerByIDDB(MyMidlet.myInfo.IDDB);
			if (me != null && me.isReady && !this.isOwner())
			{
				CCanvas.startOKDlg(L.cannotLeave());
				return;
			}
			PrepareScr.exitFromPrepareScr = true;
			GameService.gI().leaveBoard();
			MenuScr.gI().show();
			break;
		}
		case 4:
		{
			// Change team, chat and invite are offered to everyone; the entries after them only to
			// the owner.
			MyVector menu = new MyVector();
			menu.addElement(new Command(L.changeTeam(), this, 5, null));
			menu.addElement(new Command("Chat", this, 14, null));
			menu.addElement(new Command(L.moichoi(), this, 6, null));
			if (this.isOwner())
			{
				menu.addElement(new Command(L.selectMap(), this, 7, null));
				menu.addElement(new Command(L.setMoney(), this, 8, null));
				menu.addElement(new Command(L.setPass(), this, 9, null));
				menu.addElement(new Command(L.setBoardName(), this, 10, null));
				menu.addElement(new Command(L.setPerson(), this, 11, null));
				menu.addElement(new Command("Chế độ", this, 12, null));
				menu.addElement(new Command("Kick", this, 13, null));
			}
			CCanvas.menu.startAt(menu, 0);
			break;
		}
		case 5:
			InfoDlg.showWait();
			GameService.gI().changeTeam();
			break;
		case 6:
			CCanvas.startWaitDlg(L.gettingList());
			GameService.gI().inviteFriend(true, 0);
			break;
		case 7:
		{
			// A boss room (level 4) offers only the boss maps, the others only the rest.
			MyVector menu = new MyVector();
			// The random entry is boxed as sbyte so the (sbyte) unboxing in case 16 matches.
			menu.addElement(new Command(L.random(), this, 16, (sbyte)100));
			for (int i = 0; i < MM.mapFiles.size(); i++)
			{
				MapFile mapFile = (MapFile)MM.mapFiles.elementAt(i);
				if (PrepareScr.isBossMap() == mapFile.mapName.StartsWith("Boss"))
				{
					menu.addElement(new Command(mapFile.mapName, this, 16, mapFile.mapID));
				}
			}
			CCanvas.menu.startAt(menu, 0);
			break;
		}
		case 8:
			this.showInput(L.setMoney(), 18, TField.INPUT_TYPE_NUMERIC);
			break;
		case 9:
			this.showInput(L.setPass(), 19, TField.INPUT_TYPE_ANY);
			break;
		case 10:
			this.showInput(L.setBoardName(), 20, TField.INPUT_TYPE_ANY);
			break;
		case 11:
		{
			MyVector menu = new MyVector();
			// Offers 2, 4, 6 and 8 players, each boxed as int to match the (int) unboxing in case
			// 21.
			for (int i = 2; i <= 8; i += 2)
			{
				menu.addElement(new Command(i + string.Empty, this, 21, i));
			}
			CCanvas.menu.startAt(menu, 0);
			break;
		}
		case 12:
		{
			MyVector menu = new MyVector();
			// The two mode values 0 and 1 are boxed as sbyte for case 22.
			menu.addElement(new Command(L.team(), this, 22, (sbyte)0));
			menu.addElement(new Command("Tự do", this, 22, (sbyte)1));
			CCanvas.menu.startAt(menu, 0);
			break;
		}
		case 13:
		{
			MyVector menu = new MyVector();
			for (int i = 0; i < 8; i++)
			{
				// The kick list leaves out empty seats and the local player; with no one else
				// seated, no menu opens.
				if (PM.p[i] != null && PM.p[i].IDDB != -1 && PM.p[i].IDDB != MyMidlet.myInfo.IDDB)
				{
					menu.addElement(new Command(PM.p[i].name, this, 23, PM.p[i]));
				}
			}
			if (menu.size() > 0)
			{
				CCanvas.menu.startAt(menu, 0);
			}
			break;
		}
		case 14:
			this.showInput("Chat", 15, TField.INPUT_TYPE_ANY);
			break;
		case 15:
		{
			// The dialog closes either way, but empty text is not sent.
			string chatText = CCanvas.inputDlg.tfInput.getText();
			CCanvas.endDlg();
			if (chatText != string.Empty)
			{
				GameService.gI().chatToBoard(chatText);
			}
			break;
		}
		case 16:
			// Boss rooms send the map choice as 75, the others as 70.
			if (PrepareScr.isBossMap())
			{
				GameService.gI().mapSelect((sbyte)p);
			}
			else
			{
				GameService.gI().selectMap((sbyte)p);
			}
			break;
		case 17:
		{
			PlayerInfo info = (PlayerInfo)p;
			GameService.gI().inviteFriend(false, info.IDDB);
			this.addInfo(L.invited() + " " + info.name);
			break;
		}
		case 18:
		{
			int m;
			// Non-numeric or negative input leaves the dialog open, and so does a value past the
			// int range such as 3000000000, since TryParse fails on it.
			if (int.TryParse(CCanvas.inputDlg.tfInput.getText(), out m) && m >= 0)
			{
				CCanvas.endDlg();
				GameService.gI().setMoney(m);
			}
			break;
		}
		case 19:
		{
			// The password is sent as typed, even when empty.
			string pass = CCanvas.inputDlg.tfInput.getText();
			CCanvas.endDlg();
			GameService.gI().setPassword(pass);
			this.addInfo(L.setPassed());
			break;
		}
		case 20:
		{
			string name = CCanvas.inputDlg.tfInput.getText();
			CCanvas.endDlg();
			// Panel.boardName is set locally as well, so paint shows the new name without waiting
			// for the server.
			if (name != string.Empty)
			{
				GameService.gI().setBoardName(name);
				Panel.boardName = name;
				this.addInfo(L.setBoardNamefinish());
			}
			break;
		}
		case 21:
			GameService.gI().setMaxPlayer((int)p);
			break;
		case 22:
			GameService.gI().changeMODE((sbyte)p);
			break;
		case 23:
		{
			CPlayer kicked = (CPlayer)p;
			// The kick is refused using the local ready flag of the chosen player.
			if (kicked.isReady)
			{
				CCanvas.startOKDlg(L.cannotKick());
				return;
			}
			GameService.gI().kick(kicked.IDDB);
			break;
		}
		case 100:
			CCanvas.endDlg();
			break;
		}
	}
}
