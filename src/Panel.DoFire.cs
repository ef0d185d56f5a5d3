/*
 * Handlers that run when an entry in one of the panel's lists is chosen. Most return early when
 * `selected` is -1, which means nothing is chosen. They then build a fresh `command` vector of
 * Command objects, each holding a caption, a listener (this panel or a game screen) and an integer
 * action id, and sometimes an argument object. Once the vector is filled, they call a detail
 * builder (`initPopupDetail`, `addMyEquipDetail`, `addShopItem` and others) to open the popup,
 * passing markup text whose lines start with `|a|b|` prefixes or are `--`. Some handlers act at
 * once through `perform` or a GameService request instead.
 */
using UnityEngine;

public partial class Panel : IActionListener
{
    private void doFireMap()
	{
		if (selected != -1)
		{
			// The vector holds one command, so `ch` = 54 + 33 + ITEM_HEIGHT and `deltaHmax` = ch -
			// ITEM_HEIGHT + 1 = 88 whatever ITEM_HEIGHT is; with ITEM_HEIGHT 20, ch is 107.
			command = new MyVector("cmd do fire map");
			command.addElement(new Command(L.ok(), this, 1092, null));
			des1 = null;
			// Must run after the command is added, because it sizes `splitCommand` from
			// `command.size()`.
			splitCommandName();
			ch = 54 + (command.size() > 0 ? 33 : 0) + ITEM_HEIGHT;
			deltaH = 0;
			deltaHmax = ch - (ITEM_HEIGHT - 1);
		}
	}

	/// <summary>
	/// Builds no popup; a chosen row is passed straight to `perform` with action 1200, as the money
	/// filter does with 1201.
	/// </summary>
	private void doFireMapFilter()
	{
		if (selected != -1)
		{
			perform(1200, null);
		}
	}

	private void doFireMoneyFilter()
	{
		if (selected != -1)
		{
			perform(1201, null);
		}
	}

	private void addMapFile(MapFile map)
	{
		// Two markup lines: the map name, then its size, so mapW 30 and mapH 20 give "30m x20m".
		initPopupDetail("|0|1|" + map.mapName + "\n|4|1|" + map.mapW + "m x" + map.mapH + "m", null);
	}

	private void doFireClanMember()
	{
		if (selected != -1)
		{
			// `currMem` is stored before the detail is built, so later actions read the same
			// member.
			currMem = getCurrTopClanMember();
			command = new MyVector("cmd do fire clan member");
			command.addElement(new Command(L.close(), this, 8000, null));
			addClanMemberDetail(currMem);
		}
	}

	private void doFireMission()
	{
		if (selected != -1)
		{
			command = new MyVector("cmd do fire mission");
			Mission mission = (Mission)vMission.elementAt(selected);
			// The reward command (1077, carrying the Mission) appears only for an unfinished
			// mission whose progress has reached its goal, e.g. have 5 and require 5; have 4 gives
			// just the close command.
			if (!mission.isComplete && mission.have >= mission.require)
			{
				command.addElement(new Command(L.receiveGem(), this, 1077, mission));
			}
			command.addElement(new Command(L.close(), this, 8000, null));
			initPopupDetail(string.Empty, null);
		}
	}

	private void doFireMoney()
	{
		if (selected != -1)
		{
			command = new MyVector("command fire money");
			// Row 3 gets a different caption, but both captions use the same action id 1084.
			if (selected == 3)
			{
				command.addElement(new Command("Đổi", this, 1084, null));
			}
			else
			{
				command.addElement(new Command("Nạp tiền", this, 1084, null));
			}
			initPopupDetail(string.Empty, null);
		}
	}

	private void addClanMoreDetail(Clan clan)
	{
		// Builds the popup text from the clan name, leader, member count as current/max, founding
		// date from `NinjaUtil.getDate` and slogan, with the slogan after a `--` separator line.
		initPopupDetail("|0|1|" + clan.name + "\n|4|0|" + L.clan_leader() + ": " + clan.leaderName + "\n|4|0|" + L.member() + ": " + clan.currMember + "/" + clan.maxMember + "\n|4|0|" + L.clan_birthday() + NinjaUtil.getDate(clan.date) + "\n--\n|3|" + clan.slogan, null);
	}

	private void doFireLevel()
	{
		if (selected == -1 || selected >= currentListLength)
		{
			return;
		}
		// With no points left, a dialog is shown and no popup is built.
		if (pointLeft <= 0)
		{
			CCanvas.startOKDlg("Bạn hãy tiếp tục chiến đấu để có thêm điểm tiềm năng.");
			return;
		}
		command = new MyVector("cmd dofire level");
		if (pointLeft > 0)
		{
			command.addElement(new Command("Tăng", this, 1060, null));
		}
		// `selectedShop` is 0 without touch input and -1 with it; `doFireShop` uses the same rule.
		if (!CCanvas.isTouch)
		{
			selectedShop = 0;
		}
		else
		{
			selectedShop = -1;
		}
		if (pointLeft > 0)
		{
			initPopupDetail(string.Empty, null);
		}
	}

	private void doFireRoomlist()
	{
		// The training flags and detail scroll are reset before the selection check, so they are
		// cleared even when nothing is chosen.
		GameScr.trainingMode = false;
		MenuScr.isTraining = false;
		isDetail = false;
		// Keeps the scroll target `cmtoY` from going past `cmyLim`.
		if (cmtoY > cmyLim)
		{
			cmtoY = cmyLim;
		}
		deltaH = (deltaHmax = 0);
		if (selected == -1)
		{
			return;
		}
		// Row 0 is not a room; it triggers action 1094.
		if (selected == 0)
		{
			perform(1094, null);
			return;
		}
		RoomInfo roomInfo = (RoomInfo)roomList.elementAt(selected);
		// Rooms with id -1 are ignored. A boardID of -1 asks the server for an empty room at the
		// room's level; otherwise the known board is joined with an empty string as the last
		// argument. In both cases the room id and level are recorded in PrepareScr and a wait
		// dialog is shown.
		if (roomInfo.id != -1)
		{
			if (roomInfo.boardID == -1)
			{
				GameService.gI().requestEmptyRoom(1, roomInfo.lv, null);
			}
			boardName2 = L.area() + " " + roomInfo.boardID;
			PrepareScr.currentRoom = roomInfo.id;
			PrepareScr.currLevel = roomInfo.lv;
			if (roomInfo.boardID != -1)
			{
				GameService.gI().joinBoard(roomInfo.id, roomInfo.boardID, string.Empty);
			}
			InfoDlg.showWait();
		}
	}

	private void doFireFriend()
	{
		if (selected != -1)
		{
			command = new MyVector("cmd do fire friend");
			CPlayer cPlayer = (CPlayer)vFriend.elementAt(selected);
			// Both commands carry the chosen CPlayer as their argument, so the actions know which
			// friend they apply to.
			command.addElement(new Command("Chat", this, 1073, cPlayer));
			command.addElement(new Command(L.deleteFriend(), this, 1070, cPlayer));
			CPlayer friend = (CPlayer)vFriend.elementAt(selected);
			initPopupDetail("|1|" + friend.stringLevel, null);
		}
	}

	private void doFirePlayerInfo()
	{
		if (plInfo != null)
		{
			command = new MyVector("cmd do fire player info");
			command.addElement(new Command("Chat", this, 1073, plInfo));
			initPopupDetail("|1|" + plInfo.stringLevel, null);
		}
	}

	private void doFireTop()
	{
		if (selected != -1)
		{
			command = new MyVector("cmd do fire top player");
			// Top players are looked up per tab, so the same row index gives a different player on
			// another tab.
			CPlayer cPlayer = CPlayer.arrayTopPlayer[currentTabIndex][selected];
			command.addElement(new Command("Tán gẫu", this, 1073, cPlayer));
			command.addElement(new Command(L.makeFriend(), this, 1037, cPlayer));
			initPopupDetail(string.Empty, null);
		}
	}

	private void doFireTopPlayer()
	{
		if (selected != -1)
		{
			command = new MyVector("cmd do fire top player");
			// Unlike `doFireTop`, these commands carry a null argument.
			command.addElement(new Command("Tán gẫu", this, 1073, null));
			command.addElement(new Command(L.more(), this, 1071, null));
			initPopupDetail(string.Empty, null);
		}
	}

	private void doFireInventory()
	{
		if (selected != -1 && selected < currentListLength)
		{
			// Empty box slots open nothing.
			if (CPlayer.arrItemBox[selected] != null)
			{
				command = new MyVector("cmd do fire inventory");
				command.addElement(new Command("Lấy ra", this, 1053, null));
				addMyEquipDetail(CPlayer.arrItemBox[selected]);
			}
		}
	}

	private void doFireBalo()
	{
		if (selected != -1 && selected < currentListLength)
		{
			if (CPlayer.arrItemBalo[selected] != null)
			{
				command = new MyVector("cmd do fire balo");
				// During a game the backpack item can be used (1057); elsewhere it can only be
				// removed (1056).
				if (CCanvas.curScr is GameScr)
				{
					command.addElement(new Command("Sử dụng", this, 1057, null));
				}
				else
				{
					command.addElement(new Command("Xóa", this, 1056, null));
				}
				addMyEquipDetail(CPlayer.arrItemBalo[selected]);
			}
		}
	}

	private void doKhamNam()
	{
		if (selected != -1 && selected < currentListLength)
		{
			if (CPlayer.arrItemKhamNam[selected] != null)
			{
				command = new MyVector(string.Empty);
				// In mode 1 on the TYPE_KHAMNAM panel the slot offers commands 3004 and 3003, with
				// 3003 carrying the slot's item; otherwise it offers 1098 and 1099.
				if (khamMode == 1 && type == TYPE_KHAMNAM)
				{
					command.addElement(new Command("Đục lỗ", this, 3004, null));
					command.addElement(new Command("Hủy bỏ", this, 3003, CPlayer.arrItemKhamNam[selected]));
				}
				else
				{
					command.addElement(new Command("Đính ngọc", this, 1098, null));
					command.addElement(new Command("Hủy đính", this, 1099, null));
				}
				addMyEquipDetail(CPlayer.arrItemKhamNam[selected]);
			}
		}
	}

	private void doFireRPG()
	{
		if (selected != -1 && selected < currentListLength)
		{
			// Each row index of this fixed menu maps to one action; indices above 9 do nothing.
			switch (selected)
			{
				case 0:
					setTypeMail();
					break;

				case 1:
					MyInfoDlg.open();
					break;

				case 2:
					GameScr.iconOn = !GameScr.iconOn;
					isDetail = false;
					if (cmtoY > cmyLim)
					{
						cmtoY = cmyLim;
					}
					deltaH = (deltaHmax = 0);
					hide();
					break;

				case 3:
					GameService.gI().openUIZone();
					break;

				case 4:
					GameService.gI().requestMapFilter();
					break;

				case 5:
					GameService.gI().requestMoneyFilter();
					break;

				case 6:
					// A stored value of 1 means low graphics is on, so the caption offers the
					// opposite setting.
					bool lowGraphic =  Rms.loadRMSInt("graphic") == 1;
					MyVector menuItems = new MyVector("menu rpg");
					menuItems.addElement(new Command((!lowGraphic) ? "Đồ họa thấp" : "Đồ họa cao", CCanvas.gameScrRPG, 28, null));
					// Java clients get no sound entry, so the submenu has two items there instead
					// of three.
					if (mSystem.clientType != mSystem.JAVA)
					{
						menuItems.addElement(new Command((!mSystem.disableSound) ? "Bật âm thanh" : "Tắt âm thanh", CCanvas.gameScrRPG, 27, null));
					}
					menuItems.addElement(new Command("Diễn đàn", CCanvas.gameScrRPG, 26, null));
					CCanvas.menu.startAt(menuItems, 0);
					closeDetail();
					break;

				case 7:
					closeDetail();
					hide();
					GameLogicHandler.gI().requestLogout();
					break;

				case 8:
					GameScr.isDrawChat = !GameScr.isDrawChat;
					// The stored "drawchat" value is inverted: 1 is saved when chat drawing is now
					// off and 0 when it is on.
					CRes.saveRMSInt("drawchat", (!GameScr.isDrawChat) ? 1 : 0);
					closeDetail();
					hide();
					break;
                    
                case 9:
					Main.exit();
					break;
			}
		}
	}

	private void doFireFunction()
	{
		if (selected == -1 || selected >= currentListLength)
		{
			return;
		}
		// With four function names the menu has four rows. Otherwise a fifth row, a
		// character-specific action, comes first and shifts the rest down by one, so row 1 here
		// matches row 0 there (action 1003).
		if (strFunction.Length == 4)
		{
			switch (selected)
			{
				case 0:
					CCanvas.gameScr.perform(1003, null);
					isDetail = false;
					if (cmtoY > cmyLim)
					{
						cmtoY = cmyLim;
					}
					deltaH = (deltaHmax = 0);
					hide();
					break;

				case 1:
					CPlayer.hasDrag = !CPlayer.hasDrag;
					// "drag" is stored inverted, like "drawchat": 1 means dragging is now off.
					CRes.saveRMSInt("drag", (!CPlayer.hasDrag) ? 1 : 0);
					isDetail = false;
					if (cmtoY > cmyLim)
					{
						cmtoY = cmyLim;
					}
					deltaH = (deltaHmax = 0);
					hide();
					break;

				case 2:
					GameScr.isDrawChat = !GameScr.isDrawChat;
					CRes.saveRMSInt("drawchat", (!GameScr.isDrawChat) ? 1 : 0);
					closeDetail();
					hide();
					break;

				case 3:
					CCanvas.gameScr.perform(1005, null);
					isDetail = false;
					if (cmtoY > cmyLim)
					{
						cmtoY = cmyLim;
					}
					deltaH = (deltaHmax = 0);
					hide();
					break;
			}
		}
		else
		{
			switch (selected)
			{
				case 0:
					// Only the first set character flag fires an action; if none is set, nothing
					// is performed but the panel still hides.
					if (isLoki)
					{
						CCanvas.gameScr.perform(15000, PM.getMyPlayer());
					}
					else if (isHawk)
					{
						CCanvas.gameScr.perform(15002, PM.getMyPlayer());
					}
					else if (isUltron)
					{
						CCanvas.gameScr.perform(15004, PM.getMyPlayer());
					}
					else if (isThor)
					{
						CCanvas.gameScr.perform(15005, PM.getMyPlayer());
					}
					isDetail = false;
					if (cmtoY > cmyLim)
					{
						cmtoY = cmyLim;
					}
					deltaH = (deltaHmax = 0);
					hide();
					break;

				case 1:
					CCanvas.gameScr.perform(1003, null);
					isDetail = false;
					if (cmtoY > cmyLim)
					{
						cmtoY = cmyLim;
					}
					deltaH = (deltaHmax = 0);
					hide();
					break;

				case 2:
					CPlayer.hasDrag = !CPlayer.hasDrag;
					CRes.saveRMSInt("drag", (!CPlayer.hasDrag) ? 1 : 0);
					isDetail = false;
					if (cmtoY > cmyLim)
					{
						cmtoY = cmyLim;
					}
					deltaH = (deltaHmax = 0);
					hide();
					break;

				case 3:
					GameScr.isDrawChat = !GameScr.isDrawChat;
					CRes.saveRMSInt("drawchat", (!GameScr.isDrawChat) ? 1 : 0);
					closeDetail();
					hide();
					break;

				case 4:
					CCanvas.gameScr.perform(1005, null);
					isDetail = false;
					if (cmtoY > cmyLim)
					{
						cmtoY = cmyLim;
					}
					deltaH = (deltaHmax = 0);
					hide();
					break;
			}
		}
	}

	public void doFireMail()
	{
		if (selected == -1)
		{
			return;
		}
		MsgInfo msgInfo = (MsgInfo)listMail.elementAt(selected);
		command = new MyVector("cmd do fire mail");
		// Row 0 only gets a chat command (1035). Other rows get delete, delete all and reply, plus
		// add friend unless the sender is exactly "ADMIN".
		if (selected > 0)
		{
			command.addElement(new Command(L.delete(), this, 1030, null));
			command.addElement(new Command(L.deleteAll(), this, 1031, null));
			command.addElement(new Command(L.newMess(), this, 1032, msgInfo));
			if (!msgInfo.fromName.Equals("ADMIN"))
			{
				command.addElement(new Command(L.addFriend(), this, 1033, msgInfo));
			}
		}
		else
		{
			command.addElement(new Command("Chat", this, 1035, null));
		}
		// The mail is marked read before its detail opens.
		msgInfo.isRead = true;
		addMailDetail(msgInfo);
	}

	private void splitCommandName()
	{
		// Builds one row per command, each holding the caption wrapped by the tahoma_7 font at
		// width 36. The loop's local `command` hides the field, so the vector is reached through
		// `this.command`.
		splitCommand = new string[command.size()][];
		for (int i = 0; i < command.size(); i++)
		{
			Command command = (Command)this.command.elementAt(i);
			splitCommand[i] = mFont.tahoma_7.splitFontArray(command.caption, 36);
		}
	}

	private void doFireShop()
	{
		if (selected == -1 || selected >= currentListLength)
		{
			return;
		}
		command = new MyVector("cmd do fire shop");
		currItem = CPlayer.arrItemShop[currentTabIndex][selected];
		
		// When an item has both a coin and a gold price, two buy commands (1101, 1102) are
		// offered. Otherwise shop type 1 offers quantities 1, 10 and 50 (1020–1022), while type 0
		// offers a single buy (1020). For example, buyCoin 100 with buyGold 0 gives the quantity
		// buys.
		if (typeShop == 1 && currItem != null)
		{
			if (currItem.buyCoin > 0 && currItem.buyGold > 0)
			{
				command.addElement(new Command(L.buy() + " " + L.xu(), this, 1101, currItem));
				command.addElement(new Command(L.buy() + " " + L.luong(), this, 1102, currItem));
			}
			else
			{
				command.addElement(new Command(L.buy() + " 1", this, 1020, currItem));
				command.addElement(new Command(L.buy() + " 10", this, 1021, currItem));
				command.addElement(new Command(L.buy() + " 50", this, 1022, currItem));
			}
		}

		if (typeShop == 0)
		{
			if (currItem.buyCoin > 0 && currItem.buyGold > 0)
			{
				command.addElement(new Command(L.buy() + " " + L.xu(), this, 1101, currItem));
				command.addElement(new Command(L.buy() + " " + L.luong(), this, 1102, currItem));
			}
			else
			{
				command.addElement(new Command(L.buy(), this, 1020, currItem));
			}
		}
		if (currItem != null)
		{
			addShopItem(currItem);
		}
		if (!CCanvas.isTouch)
		{
			selectedShop = 0;
		}
		else
		{
			selectedShop = -1;
		}
	}

	public void doFireBietDoi()
	{
		if (selected != -1)
		{
			command = new MyVector("cmd do fire biet doi");
			ClanItem clanItem = (ClanItem)shopBietDoi.elementAt(selected);
			// The coin price wins when both are set. If both are -1, no buy command is added but
			// the detail still opens.
			if (clanItem.xu != -1)
			{
				command.addElement(new Command(L.buy(), this, 1090, clanItem));
			}
			else if (clanItem.luong != -1)
			{
				command.addElement(new Command(L.buy(), this, 1091, clanItem));
			}
			addBietDoiItem(clanItem);
		}
	}

	public void doFireMyEquip()
	{
		if (selected == -1 || selected >= currentListLength)
		{
			return;
		}
		// Rows 0–6 are body slots; rows from 7 index the bag with an offset of 7, so row 9 is
		// arrItemBag[2].
		if (selected < 7)
		{
			if (CPlayer.arrItemBody[selected] != null)
			{
				command = new MyVector("cmd o fire my equip");
				command.addElement(new Command("Tháo ra", this, 1050, null));
				command.addElement(new Command("Sử dụng", this, 1093, null));
				addBodyDetail(CPlayer.arrItemBody[selected]);
			}
		}
		else
		{
			if (CPlayer.arrItemBag[selected - 7] == null)
			{
				return;
			}
			command = new MyVector("cmd do fire my equip");
			// In socket mode on the TYPE_KHAMNAM panel, only one of three commands is offered:
			// cancel for a set-up item (3003), insert the hammer for the DUC_LO_BUA template
			// (3002), or punch a hole (3001) for template types up to 5 with fewer than 3 sockets.
			if (CCanvas.panel != null 
			    && CCanvas.panel.type == TYPE_KHAMNAM
			    && khamMode == 1)
			{
				Item item = CPlayer.arrItemBag[selected - 7];
				if (item.isKhamNam)
				{
					command.addElement(new Command("Hủy bỏ", this, 3003, item));
				}
				else if (item.template.id == DUC_LO_BUA) //duc lo
				{
					command.addElement(new Command("Bỏ búa vào", this, 3002, item));
				}
				else if (item.template.type <= 5 && item.nSocket < 3)
				{
					command.addElement(new Command("Đục lỗ", this, 3001, item));
				}
			}
			else
			{
				if (CCanvas.panel != null && (CCanvas.panel.type == TYPE_KHAMNAM || CCanvas.panel.type == TYPE_KHAMNAM_WITH_EQUIP))
				{
					Item item = CPlayer.arrItemBag[selected - 7];
					if (!item.isKhamNam)
					{
						if (item.template.type != 12)
						{
							command.addElement(new Command("Trang bị", this, 1051, null));
						}
						if (item.template.type == 12 || item.template.type == 14 || item.template.type == 15)
						{
							command.addElement(new Command("Nhập ngọc", this, 2000, item));
						}
						else
						{
							command.addElement(new Command("Sử dụng", this, 1059, null));
						}
					}
					
					// Compared by reference against the four set-up slots; an item already placed
					// in any slot is offered the unset command (1100) with itself as the argument.
					if (item == CPlayer.arrItemKhamNam[0])
					{
					    command.addElement(new Command("Hủy đính", this, 1100, item));
					}
					else if (item == CPlayer.arrItemKhamNam[1])
					{
					    command.addElement(new Command("Hủy đính", this, 1100, item));
					}
					else if (item == CPlayer.arrItemKhamNam[2])
					{
						command.addElement(new Command("Hủy đính", this, 1100, item));
					}
					else if (item == CPlayer.arrItemKhamNam[3])
					{
						command.addElement(new Command("Hủy đính", this, 1100, item));
					}
					else if (!item.isSocketing && item.template.type != 10)
					{
						if (!item.isKhamNam)
						{
							// Needs a free socket (nSocket minus gems already placed) unless the
							// item's template type is 12, which is offered the command
							// regardless.
							if (item.nSocket - item.gems.size() > 0 || item.template.type == 12)
							{
								command.addElement(new Command("Đính ngọc", this, 1097, CPlayer.arrItemBag[selected - 7]));
							}
						}
						else
						{
							command.addElement(new Command("Đóng", this, 2001, null));
						}
					}
				}
				else if (CCanvas.panel != null && CCanvas.panel.type == TYPE_GIAODICH)
				{
					command.addElement(new Command(L.use_for_trade, this, 7000, CPlayer.arrItemBag[selected - 7]));
				}
				else
				{
					Item item = CPlayer.arrItemBag[selected - 7];
					if (item.template.type == 10)
					{
						// A slot is offered when the item is not already in the backpack, or when
						// it is template 220 or 221, and fewer than two copies of that id are
						// there. Other ids make `calculateMaxHealingItem` return -1, which always
						// passes.
						if ((!item.isInBalo || item.template.id == 220 || item.template.id == 221) && calculateMaxHealingItem(item.template.id) < 2)
						{
							command.addElement(new Command("Cất vào balô", this, 1054, null));
						}
					}
					else if (item.template.type == 5)
					{
						command.addElement(new Command("Trang bị", this, 1051, null));
						if ((!item.isInBalo || item.template.id == 220 || item.template.id == 221) && calculateMaxHealingItem(item.template.id) < 2)
						{
							command.addElement(new Command("Cất vào balô", this, 1054, null));
						}
					}
					else
					{
						command.addElement(new Command("Trang bị", this, 1051, null));
					}
					command.addElement(new Command("Cất vào rương", this, 1052, null));
					// Panel types 0 and 1 offer selling (1058); other panel types offer use
					// (1059).
					if (CCanvas.panel.type == 1 || CCanvas.panel.type == 0)
					{
						command.addElement(new Command("Bán", this, 1058, null));
					}
					else
					{
						command.addElement(new Command("Sử dụng", this, 1059, null));
					}
				}
			}
			addMyEquipDetail(CPlayer.arrItemBag[selected - 7]);
		}
	}

	/// <summary>
	/// Counts backpack items with template 220 or 221 and returns the count for the id asked about;
	/// any other id gives -1. A backpack holding two of id 220 returns 2, which blocks another
	/// "store in backpack" command.
	/// </summary>
	private int calculateMaxHealingItem(int id)
	{
		if (id != 220 && id != 221)
		{
			return -1;
		}

		int countMana = 0;
		int countHealth = 0;
		for (int i = 0; i < CPlayer.arrItemBalo.Length; i++)
		{
			if (CPlayer.arrItemBalo[i] != null)
			{
				if (CPlayer.arrItemBalo[i].template.id == 220)
				{
					countMana++;
				}

				if (CPlayer.arrItemBalo[i].template.id == 221)
				{
					countHealth++;
				}
			}
		}

		switch (id)
		{
			case 220:
				return countMana;
			case 221:
				return countHealth;
		}

		return -1;
	}
    
	private void doFireItem()
	{
		if (selected != -1)
		{
			// The buy command and an empty popup are set up, `isTouchItem` is cleared, and then
			// action 1000 runs at once.
			command = new MyVector("cmd do  fire item");
			command.addElement(new Command(L.buy(), this, 1001, null));
			initPopupDetail(string.Empty, null);
			CCanvas.prepareScr.isTouchItem = false;
			perform(1000, null);
		}
	}

	public Item getCurI()
	{
		if (selected == -1)
		{
			return null;
		}
		// Only -1 is checked here; the caller must keep `selected` inside the current tab's array.
		return CPlayer.arrItemShop[currentTabIndex][selected];
	}

	public void addShopItem(Item item)
	{
		string str = string.Empty;
		string text = string.Empty;
		if (item.itemOption != null)
		{
			// Options flagged `isCompareOption` are removed and the copy is written back to
			// `item.itemOption`, so the removal stays on the item before `compareWithBodyItem`
			// runs.
			ItemOption[] ownOptions = copyItemOptionArray(item.itemOption);
			for (int i = 0; i < item.itemOption.Length; i++)
			{
				if (item.itemOption[i].isCompareOption)
				{
					ownOptions = deleteOneOption(ownOptions, item.itemOption[i]);
				}
			}
			item.itemOption = copyItemOptionArray(ownOptions);
			bool compared = compareWithBodyItem(item);
			for (int j = 0; j < item.itemOption.Length; j++)
			{
				// Options with template id 15, 16 or 17 are never listed.
				if (item.itemOption[j].optionTemplate.id != 15
				    && item.itemOption[j].optionTemplate.id != 16
				    && item.itemOption[j].optionTemplate.id != 17)
				{
					if (!compared)
					{
						str = item.itemOption[j].getOptionString();
						if (!str.Equals(string.Empty))
						{
							if (j != 0)
							{
								text += "\n";
							}
							text = text + "|0|0|" + str;
						}
					}
					else
					{
						// When compared, a nonzero `num` is shown after the option text, so num 5
						// gives "text (+5)" and num -3 gives "text (-3)". Compare options use
						// their own string.
						str = ((!item.itemOption[j].isCompareOption) ? ((item.itemOption[j].num != 0) ? (item.itemOption[j].getOptionString() + " (" + ((item.itemOption[j].num <= 0) ? string.Empty : "+") + item.itemOption[j].num + ")") : item.itemOption[j].getOptionString()) : item.itemOption[j].getOptionStringForCompare());
						if (!str.Equals(string.Empty))
						{
							if (j != 0)
							{
								text += "\n";
							}
							// The line prefix follows `num`: positive gives `|1|0|`, negative
							// gives `|7|0|`, zero gives `|0|0|`.
							text = ((item.itemOption[j].num <= 0) ? ((item.itemOption[j].num >= 0) ? (text + "|0|0|" + str) : (text + "|7|0|" + str)) : (text + "|1|0|" + str));
						}
					}
				}
			}
		}
		// The level requirement always follows the options, then a `--` separator line and the
		// description; the item itself is passed to the popup.
		text = text + "\n|0|0|Cấp độ yêu cầu: " + item.template.strRequire;
		text += "\n--";
		text = text + "\n|3|" + item.template.description;
		initPopupDetail(text, item);
	}

	public void addBietDoiItem(ClanItem item)
	{
		string str = string.Empty;
		// Four lines: the name, the duration in hours, a `--` separator line and the level
		// requirement; the popup gets no item.
		str = str + "|0|1|" + item.name;
		str = str + "\n|0|1|Thời gian: " + item.expDate + " giờ";
		str = str + "\n--";
		str = str + "\n|3|Cấp độ yêu cầu: " + item.levelRequire;
		initPopupDetail(str, null);
	}

}
