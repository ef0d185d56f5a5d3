/*
 * Opens each kind of panel, builds the popups shown under a selected row, and carries out the
 * panel's buttons. A setType* method sets type, calls setType with a position, then sets
 * currentListLength for the active tab and usually setCmy. Buttons are Commands that carry an
 * idAction and an argument p, and perform dispatches on that id. Text input goes through
 * openInput: its OK command comes back to perform under its own id, and perform reads the trimmed
 * text. Detail popups fill des1 and command through initPopupDetail. Items placed in the socketing
 * and gem-combining slots are kept in CPlayer's static arrays and flagged isKhamNam.
 */
using Assets.src.e;
using Assets.src.model;
using Assets.src.player;

/// <summary>
/// The half of Panel that opens each panel (setType*, the clan tabs), builds the detail popups and
/// acts on the panel's buttons (perform).
/// </summary>
public partial class Panel : IActionListener
{
	private static string[] strNapTien = new string[2] { "Nạp vàng từ thẻ cào", "Nạp ngọc từ thẻ cào" };

	private static string[] strFunctionRPG = new string[10] { "Tin nhắn", "Thông tin cá nhân", "Ẩn/hiện biểu tượng", "Chọn khu vực", "Chọn chiến trường", "Chọn tiền cược", "Cài đặt", "Đăng xuất", "Ẩn/hiện chat", "Thoát" };

	/// <summary>
	/// The ids come from Commands built in this class and elsewhere in Panel; p is the object the
	/// Command was made with, and each case casts p to the type its caller passed. Selecting a row
	/// does not change the id, so the same case serves several list rows through the current value
	/// of selected.
	/// </summary>
	public void perform(int idAction, object p)
	{
		switch (idAction)
		{
		case 1003:
		case 1101:
			buyItem((p as Item) ?? getCurI(), 0, 1);
			break;
		case 1004:
		case 1102:
			buyItem((p as Item) ?? getCurI(), 1, 1);
			break;
		case 1020:
		case 1021:
		case 1022:
			// 1020 buys one, 1021 buys ten and 1022 buys fifty. Money -1 lets buyItem choose the
			// currency.
			buyItem((Item)p, -1, (idAction != 1020) ? ((idAction != 1021) ? 50 : 10) : 1);
			break;
		case 1009:
			hide();
			break;
		case 1030:
			// The mail is removed only when selected is between 1 and size - 1. The tab is rebuilt
			// in every case.
			if (selected > 0 && selected < listMail.size())
			{
				listMail.removeElementAt(selected);
			}
			setTabMail();
			break;
		case 1031:
			listMail.removeAllElements();
			setTabMail();
			break;
		case 1032:
			openInput(L.reply() + " " + ((MsgInfo)p).fromName, 1076, p);
			break;
		case 1033:
			GameService.gI().friend(1, ((MsgInfo)p).fromID);
			closeDetail();
			break;
		case 1034:
			// inputText trims the text, so an input of only spaces counts as empty and nothing is
			// sent; the dialog still closes.
			if (!inputText().Equals(string.Empty))
			{
				GameService.gI().chatTeam(inputText());
			}
			CCanvas.endDlg();
			break;
		case 1035:
			openInput(L.chatAll(), 1034, null);
			break;
		case 1037:
			if (getPlayer(p) != null)
			{
				GameService.gI().friend(1, getPlayer(p).IDDB);
			}
			closeDetail();
			break;
		case 1050:
			moveItem(BODY_BAG, selected);
			break;
		case 1051:
			// Bag rows come after seven rows, so selected - 7 is the bag index: row 9 is bag slot
			// 2. Body and box moves use selected as it is.
			moveItem(BAG_BODY, selected - 7);
			break;
		case 1052:
			moveItem(BAG_BOX, selected - 7);
			break;
		case 1053:
			moveItem(BOX_BAG, selected);
			break;
		case 1054:
			moveItem(BAG_BALO, selected - 7);
			break;
		case 1056:
			moveItem(DELETE, selected);
			break;
		case 1057:
			// Using a backpack item in battle is the match's own item request.
			GameService.gI().useItem((sbyte)selected);
			closeDetail();
			hide();
			break;
		case 1058:
			GameService.gI().sellItemInBag((sbyte)(selected - 7));
			closeDetail();
			break;
		case 1059:
			GameService.gI().useItemInBag((sbyte)(selected - 7));
			closeDetail();
			break;
		case 1093:
			GameService.gI().useItemInBody((sbyte)selected);
			closeDetail();
			break;
		case 1060:
			// One point is sent per press. pointLeft and curPointAdd, which setTypeLevel reset,
			// keep count locally so the panel can show the added points before any reply arrives.
			if (pointLeft > 0 && selected >= 0 && selected < curPointAdd.Length)
			{
				GameService.gI().addPoint((sbyte)selected);
				pointLeft--;
				curPointAdd[selected]++;
			}
			// When the last point is spent the popup closes by itself.
			if (pointLeft <= 0)
			{
				closeDetail();
			}
			break;
		case 1070:
			// Yes carries the player on to 1074, which deletes the friend; No goes to 4005, which
			// only ends the dialog.
			CCanvas.startYesNoDlg(L.deleteFriend() + " " + ((CPlayer)p).name + "?", new Command(L.yes(), this, 1074, p), new Command(L.no(), this, 4005, null));
			break;
		case 1074:
			CCanvas.endDlg();
			closeDetail();
			GameService.gI().deleteFriend(((CPlayer)p).IDDB);
			break;
		case 1071:
			if (getPlayer(p) != null)
			{
				GameService.gI().viewPlayerInfo(getPlayer(p).IDDB);
			}
			break;
		case 1073:
			if (getPlayer(p) != null)
			{
				openInput(L.sendMess() + " " + getPlayer(p).name, 1075, getPlayer(p));
			}
			break;
		case 1075:
			if (!inputText().Equals(string.Empty))
			{
				GameService.gI().chatTo(((CPlayer)p).IDDB, inputText());
			}
			CCanvas.endDlg();
			break;
		case 1076:
			if (!inputText().Equals(string.Empty))
			{
				GameService.gI().chatTo(((MsgInfo)p).fromID, inputText());
				((MsgInfo)p).isReply = true;
			}
			CCanvas.endDlg();
			break;
		case 1077:
			GameService.gI().mission(1, (sbyte)((Mission)p).id);
			closeDetail();
			break;
		case 1084:
			// Row 1 sends 1 and any other row sends 0.
			CCanvas.doNapThe((sbyte)((selected != 1) ? 0 : 1));
			break;
		case 1090:
		case 1091:
			// 1090 sends 0 and 1091 sends 1, with the clan item's id; 6000 and 6001 below do the
			// same with an item's template id.
			GameService.gI().getShopBietDoi(1, (sbyte)((idAction != 1090) ? 1 : 0), ((ClanItem)p).id);
			closeDetail();
			break;
		case 6000:
		case 6001:
			GameService.gI().getShopBietDoi(1, (sbyte)((idAction != 6000) ? 1 : 0), (sbyte)((Item)p).template.id);
			closeDetail();
			break;
		case 1092:
			if (selected != -1)
			{
				// getMapFile turns the visible row into the map list's index; it differs from the
				// row at level 4.
				GameService.gI().selectMap(getMapFile(selected).mapID);
				closeDetail();
				hide();
			}
			break;
		case 1094:
			openInput(cmdFindRoom.caption.Replace("\n", " "), 1095, null);
			break;
		case 1095:
			if (!inputText().Equals(string.Empty))
			{
				GameService.gI().requestEmptyRoom(2, -1, inputText());
				InfoDlg.showWait();
			}
			CCanvas.endDlg();
			break;
		case 1097:
			{
				// A gem goes to the first free gem slot, anything else to the item slot.
				Item item = (Item)p;
				// Only with TYPE_KHAMNAM_WITH_EQUIP does a gem move past filled slots. For
				// example, with four slots and slots 1 and 2 filled, it lands in slot 3. The loop
				// stops at the last slot, so a full last slot is replaced, and putKhamNam first
				// releases the item that was in it.
				int slot = ((item.template.type != 12) ? 0 : 1);
				while (slot > 0 && slot < CPlayer.arrItemKhamNam.Length - 1 && CPlayer.arrItemKhamNam[slot] != null && CCanvas.panel.type == TYPE_KHAMNAM_WITH_EQUIP)
				{
					slot++;
				}
				putKhamNam(slot, item);
				break;
			}
		case 1098:
			// Slot 0 must hold the equipment and slot 1 at least one gem.
			if (CPlayer.arrItemKhamNam[0] == null || CPlayer.arrItemKhamNam[1] == null)
			{
				CCanvas.startOKDlg("Bỏ đủ 2 món rồi chọn ô trang bị -> Đính ngọc.");
				break;
			}
			// Gem slots 1 to 3 are sent by their UI index, with -1 for an empty slot.
			GameService.gI().khamNam(CPlayer.arrItemKhamNam[0].indexUI, khamIndex(1), khamIndex(2), khamIndex(3));
			clearKhamNam();
			closeDetail();
			break;
		case 1099:
			removeKhamNam(selected);
			break;
		case 1100:
		case 3003:
			for (int j = 0; j < CPlayer.arrItemKhamNam.Length; j++)
			{
				// 1100 frees the slot that holds item p. 3003 with a null p frees the selected
				// slot.
				if (CPlayer.arrItemKhamNam[j] == p || (idAction == 3003 && p == null && j == selected))
				{
					removeKhamNam(j);
				}
			}
			break;
		case 2000:
			{
				Item ghepItem = (Item)p;
				// Type 12 goes to slot 0, type 14 to slot 1, and any other type to slot 2.
				int slot2 = (ghepItem.template.type != 12) ? ((ghepItem.template.type != 14) ? 2 : 1) : 0;
				// The item being replaced loses its flag, so it stops being marked as placed.
				if (CPlayer.arrItemGhepNgoc[slot2] != null)
				{
					CPlayer.arrItemGhepNgoc[slot2].isKhamNam = false;
				}
				ghepItem.isKhamNam = true;
				CPlayer.arrItemGhepNgoc[slot2] = ghepItem;
				closeDetail();
				break;
			}
		case 2001:
		case 8000:
			closeDetail();
			break;
		case 2002:
			// Slot 0 must be filled; the whole array, empty slots included, is sent.
			if (CPlayer.arrItemGhepNgoc[0] == null)
			{
				CCanvas.startOKDlg("Ô ngọc (cần 5 viên cùng loại)");
				break;
			}
			GameService.gI().ghepNgoc(CPlayer.arrItemGhepNgoc);
			InfoDlg.showWait();
			closeDetail();
			break;
		case 2003:
			if (selected >= 0 && selected < CPlayer.arrItemGhepNgoc.Length && CPlayer.arrItemGhepNgoc[selected] != null)
			{
				CPlayer.arrItemGhepNgoc[selected].isKhamNam = false;
				CPlayer.arrItemGhepNgoc[selected] = null;
			}
			closeDetail();
			break;
		case 3001:
			putKhamNam(0, (Item)p);
			break;
		case 3002:
			putKhamNam(1, (Item)p);
			break;
		case 3004:
			if (CPlayer.arrItemKhamNam[0] != null)
			{
				GameService.gI().tienSi(1, CPlayer.arrItemKhamNam[0].indexUI);
				InfoDlg.showWait();
				clearKhamNam();
			}
			closeDetail();
			break;
		case 4001:
			GameService.gI().clanMember(((Clan)p).ID);
			InfoDlg.showWait();
			closeDetail();
			break;
		case 4002:
			GameService.gI().clanMessage(2, null, ((Clan)p).ID);
			closeDetail();
			break;
		case 4003:
		case 4004:
		case 4011:
			// 4003 sends 1, 4004 sends -1 and 4011 sends 2.
			GameService.gI().clanRemote(((Member)p).ID, (sbyte)((idAction == 4003) ? 1 : ((idAction != 4004) ? 2 : (-1))));
			closeDetail();
			break;
		case 4005:
		case 7005:
			CCanvas.endDlg();
			break;
		case 4006:
			if (!inputText().Equals(string.Empty))
			{
				GameService.gI().searchClan(inputText());
				InfoDlg.showWait();
			}
			CCanvas.endDlg();
			break;
		case 4007:
			// The new clan's name stays in the input dialog: the icon picker reads it from there.
			if (!inputText().Equals(string.Empty))
			{
				changeIcon();
				GameService.gI().getClan(1, -1, null, 0);
			}
			CCanvas.endDlg();
			break;
		case 4008:
			if (!inputText().Equals(string.Empty))
			{
				GameService.gI().clanMessage(0, inputText(), -1);
			}
			CCanvas.endDlg();
			break;
		case 4009:
			if (!inputText().Equals(string.Empty))
			{
				// The slogan is stored locally as soon as it is sent, without waiting for a reply.
				GameService.gI().getClan(4, (short)CPlayer.myPlayer.clan.imgID, inputText(), 0);
				CPlayer.myPlayer.clan.slogan = inputText();
			}
			CCanvas.endDlg();
			break;
		case 4010:
			CCanvas.endDlg();
			GameService.gI().leaveClan();
			hide();
			break;
		case 7000:
			{
				Item tradeItem = (Item)p;
				// A locked trade takes no more items, and an item already offered is not sent
				// again.
				if (!CCanvas.panel.isLock && !CCanvas.panel.vMyGD.contains(tradeItem))
				{
					GameService.gI().giaodich(4, -1, (sbyte)tradeItem.indexUI, -1);
					CCanvas.panel.vMyGD.addElement(tradeItem);
				}
				closeDetail();
				break;
			}
		case 7002:
			CCanvas.endDlg();
			isAccept = true;
			GameService.gI().giaodich(6, -1, -1, -1);
			break;
		case 7003:
			{
				int money;
				// Only a whole number of 0 or more is offered; text such as "abc" or "-5" is
				// dropped and the dialog still closes.
				if (int.TryParse(inputText(), out money) && money >= 0)
				{
					moneyGD = money;
					GameService.gI().giaodich(2, -1, 0, money);
				}
				CCanvas.endDlg();
				break;
			}
		case 7004:
			CCanvas.endDlg();
			if (currItem != null)
			{
				// This runs the trade offer of 7000 for the item whose popup was open.
				perform(7000, currItem);
			}
			break;
		case 1200:
			if (selected >= 0 && selected < MM.mapFiles.size())
			{
				MapFile mapFile = (MapFile)MM.mapFiles.elementAt(selected);
				// The flag is flipped locally and its new state is sent with the map's id.
				mapFile.isCheckFilter = !mapFile.isCheckFilter;
				GameService.gI().chooseMapFilter(mapFile.isCheckFilter, mapFile.mapID);
			}
			break;
		case 1201:
			if (selected >= 0 && selected < isCheckMoneyFilter.Length)
			{
				isCheckMoneyFilter[selected] = !isCheckMoneyFilter[selected];
				GameService.gI().chooseMoneyFilter(isCheckMoneyFilter[selected], (sbyte)selected);
			}
			break;
		case 70001:
			// While btnCannotPress is set, the achievement button does nothing.
			if (!btnCannotPress)
			{
				GameService.gI().nhanAchievement(((Achievement)p).id);
				InfoDlg.showWait();
				closeDetail();
			}
			break;
		}
	}

	/// <summary>
	/// The shop type from the 103 reply picks the request: 0 (equipment) buys by the item's id
	/// with the money type, 1 (items) buys a count of the item, any other the odd items.
	/// money -1 takes xu when the item has a xu price, otherwise luong.
	/// </summary>
	private void buyItem(Item item, int money, int num)
	{
		// Without an item or its template nothing is sent and the popup stays open.
		if (item == null || item.template == null)
		{
			return;
		}
		if (money == -1)
		{
			// An item with a positive buyCoin is bought with money 0, any other item with money 1.
			money = ((item.buyCoin <= 0) ? 1 : 0);
		}
		if (typeShop == 0)
		{
			GameService.gI().buy_sell_Equip(0, null, item.template.id, (sbyte)money);
			InfoDlg.showWait();
		}
		else if (typeShop == 1)
		{
			GameService.gI().requestBuyItem((sbyte)money, item.template.id, (sbyte)num);
		}
		else
		{
			GameService.gI().getShopLinhtinh(1, (sbyte)money, (sbyte)item.template.id, (sbyte)num);
			InfoDlg.showWait();
		}
		closeDetail();
	}

	private void moveItem(sbyte moveType, int index)
	{
		// The move is sent by type and row index. The wait box stays up until the server answers.
		GameService.gI().moveItem(moveType, (sbyte)index);
		InfoDlg.showWait();
		closeDetail();
	}

	private string inputText()
	{
		return CCanvas.inputDlg.tfInput.getText().Trim();
	}

	private void openInput(string info, int idAction, object p)
	{
		CCanvas.inputDlg.tfInput.isFocus = true;
		// The close button always carries id 7005, which only ends the dialog.
		CCanvas.inputDlg.setInfo(info, new Command(L.ok(), this, idAction, p), new Command(L.close(), this, 7005, null), TField.INPUT_TYPE_ANY);
		CCanvas.inputDlg.show();
		// On touch devices at zoom above 1, the field switches to a text box.
		if (CCanvas.isTouch && mGraphics.zoomLevel > 1)
		{
			CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
		}
	}

	/// <summary>
	/// The player a chat or friend button means: its own argument, else the selected row of the
	/// friend or top list.
	/// </summary>
	private CPlayer getPlayer(object p)
	{
		if (p is CPlayer)
		{
			return (CPlayer)p;
		}
		// In the top list, the rows of the current tab are the players of arrayTopPlayer for that
		// tab.
		if (type == TYPE_TOP && selected >= 0 && selected < CPlayer.arrayTopPlayer[currentTabIndex].Length)
		{
			return CPlayer.arrayTopPlayer[currentTabIndex][selected];
		}
		// Any other panel with vFriend set falls back to the friend list, so getPlayer can return
		// null when nothing is selected.
		if (vFriend != null && selected >= 0 && selected < vFriend.size())
		{
			return (CPlayer)vFriend.elementAt(selected);
		}
		return null;
	}

	private MapFile getMapFile(int index)
	{
		// Maps whose name starts with "Boss" are counted.
		int bossCount = 0;
		for (int i = 0; i < MM.mapFiles.size(); i++)
		{
			if (((MapFile)MM.mapFiles.elementAt(i)).mapName.StartsWith("Boss"))
			{
				bossCount++;
			}
		}
		// At level 4 the row counts from position size - bossCount. For example, with 10 maps of
		// which 3 are Boss maps, row 1 gives element 8. At other levels the row is the index
		// itself.
		return (MapFile)MM.mapFiles.elementAt((PrepareScr.currLevel == 4) ? (MM.mapFiles.size() - bossCount + index) : index);
	}

	private int khamIndex(int slot)
	{
		// An empty slot gives -1, the value the server receives for "no gem".
		return (CPlayer.arrItemKhamNam[slot] != null) ? CPlayer.arrItemKhamNam[slot].indexUI : (-1);
	}

	private void putKhamNam(int slot, Item item)
	{
		// The slot is emptied first, so an item already there loses its isKhamNam flag.
		removeKhamNam(slot);
		item.isKhamNam = true;
		// iInBag keeps the item's bag position while it sits in a slot.
		item.iInBag = item.indexUI;
		CPlayer.arrItemKhamNam[slot] = item;
		closeDetail();
	}

	private void removeKhamNam(int slot)
	{
		// An index outside the array or an empty slot changes nothing, but the popup still closes.
		if (slot >= 0 && slot < CPlayer.arrItemKhamNam.Length && CPlayer.arrItemKhamNam[slot] != null)
		{
			CPlayer.arrItemKhamNam[slot].isKhamNam = false;
			CPlayer.arrItemKhamNam[slot] = null;
		}
		closeDetail();
	}

	private void clearKhamNam()
	{
		for (int i = 0; i < CPlayer.arrItemKhamNam.Length; i++)
		{
			removeKhamNam(i);
		}
	}

	public void setTypeShop(int typeShop)
	{
		this.typeShop = (sbyte)typeShop;
		type = TYPE_SHOP;
		setType(0);
		// After setType(0), the saved tab index can exceed the new tab count; it goes back to 0.
		if (currentTabIndex >= currentTabName.Length)
		{
			currentTabIndex = 0;
		}
		setTabShop();
	}

	public void setTypeShopBietDoi(MyVector vShop)
	{
		type = TYPE_BIETDOI;
		setType(0);
		setTabShopBietDoi(vShop);
	}

	public void setTypeInventory()
	{
		type = TYPE_MY_INVENTORY;
		setType(0);
		setTabInventory();
	}

	public void setTypeInventoryWithMyEquip()
	{
		type = TYPE_MY_INVENTORY_WITH_EQUIP;
		setType(0);
		setTabInventoryWithMyEquip();
	}

	/// <summary>
	/// The equipment list alone, without tabs; as the second panel it stands on the right.
	/// </summary>
	public void setTypeMyEquip()
	{
		type = TYPE_MY_EQUIP;
		// As panel2 the panel uses position 1, and in any other case position 0.
		setType((this != CCanvas.panel2) ? 0 : 1);
		setPosNoTab();
		setTabMyEquip();
	}

	public void setTypeBalo()
	{
		type = TYPE_BALO;
		setType(0);
		// The array is rebuilt on every call, so its drag caption follows the current
		// CPlayer.hasDrag.
		strFunction = new string[4] { "Ẩn/hiện biểu tượng", CPlayer.hasDrag ? "Tắt kéo ngắm" : "Bật kéo ngắm", "Ẩn/hiện chat", "Thoát" };
		// Tab 0 lists the backpack items and the other tab lists the function rows.
		currentListLength = ((currentTabIndex != 0) ? strFunction.Length : CPlayer.arrItemBalo.Length);
		setCmy();
	}

	public void setTypeKhamNam()
	{
		type = TYPE_KHAMNAM;
		// khamMode 1 shows tab_duc_lo, and any other mode kham_nam1.
		tabName[type] = ((khamMode != 1) ? kham_nam1 : tab_duc_lo);
		setType(0);
		if (currentTabIndex >= currentTabName.Length)
		{
			currentTabIndex = 0;
		}
		// Tab 0 has the socketing rows and the other tab the gem-combining rows.
		currentListLength = ((currentTabIndex != 0) ? ghepListLength() : khamListLength());
		setCmy();
	}

	public void setTypeKhamNamWithMyEquip()
	{
		type = TYPE_KHAMNAM_WITH_EQUIP;
		setType(0);
		// Tab 1 is the gem-combining list; the other tab shows socketing with the worn equipment.
		if (currentTabIndex == 1)
		{
			currentListLength = ghepListLength();
			setCmy();
		}
		else
		{
			setTabKhamNamWithMyEquip();
		}
	}

	public void setTypeMail()
	{
		type = TYPE_MAIL;
		setType(0);
		setTabMail();
	}

	public void setTypeFriend(MyVector friends)
	{
		vFriend = friends;
		type = TYPE_FRIEND;
		setType(0);
		currentListLength = vFriend.size();
		setCmy();
	}

	/// <summary>
	/// The ranking panel lists the players of vFriend, which its caller leaves as it is.
	/// </summary>
	public void setTypeTopPlayer()
	{
		if (vFriend == null)
		{
			vFriend = new MyVector("vFriend");
		}
		type = TYPE_TOP_PLAYER;
		setType(0);
		currentListLength = vFriend.size();
		setCmy();
	}

	public void setTypeTop()
	{
		type = TYPE_TOP;
		setType(0);
		if (currentTabIndex >= currentTabName.Length)
		{
			currentTabIndex = 0;
		}
		setTabTop();
	}

	public void setTabTop()
	{
		currentListLength = CPlayer.arrayTopPlayer[currentTabIndex].Length;
		setCmy();
	}

	public void setTypeLevel()
	{
		type = TYPE_LEVEL;
		setType(0);
		// load() fills ability before it is copied, so currAbility is a snapshot of the stats as
		// they were when the panel opened.
		load();
		pointLeft = MyMidlet.myInfo.point;
		currAbility = new int[ability.Length];
		for (int i = 0; i < ability.Length; i++)
		{
			currAbility[i] = ability[i];
		}
		// There is one counter per ability, all starting at 0; perform case 1060 increments them.
		curPointAdd = new int[strAbility.Length];
		currentListLength = strAbility.Length;
		setTabLevel();
	}

	public void setTypeMission()
	{
		type = TYPE_MISSION;
		setType(0);
		currentListLength = vMission.size();
		setCmy();
	}

	public void setTypeMoney()
	{
		type = TYPE_MONEY;
		setType(0);
		currentListLength = strNapTien.Length;
		setCmy();
	}

	public void setTypeMapFilter()
	{
		type = TYPE_MAP_FILTER;
		setType(0);
		currentListLength = MM.mapFiles.size();
		setCmy();
	}

	public void setTypeMoneyFilter()
	{
		type = TYPE_MONEY_FILTER;
		setType(0);
		currentListLength = strMoney.Length;
		setCmy();
	}

	public void setTypeRoomlist()
	{
		type = TYPE_ROOMLIST;
		setType(0);
		currentListLength = roomList.size();
		setCmy();
		GameService.gI().changeRoomName();
	}

	public void setTypeRPG()
	{
		type = TYPE_RPG;
		setType(0);
		strFunction = strFunctionRPG;
		// Tab 0 shows the worn equipment and needs no list length here.
		if (currentTabIndex == 0)
		{
			setTabMyEquip();
			return;
		}
		// Tab 1 lists the backpack, tab 2 the box, and any later tab the function rows.
		currentListLength = ((currentTabIndex != 1) ? ((currentTabIndex != 2) ? strFunction.Length : CPlayer.arrItemBox.Length) : CPlayer.arrItemBalo.Length);
		setCmy();
	}

	public void setTypePlayerInfo(CPlayer pl)
	{
		plInfo = pl;
		type = TYPE_PLAYER_INFO;
		setType(0);
		// The panel has a single row and opens its detail popup at once on row 0.
		currentListLength = 1;
		setCmy();
		isDetail = true;
		selected = 0;
		doFirePlayerInfo();
	}

	/// <summary>
	/// Room names from the -19 reply: index is the row of the room list.
	/// </summary>
	public void changeName(int index, string name)
	{
		if (roomList != null && index >= 0 && index < roomList.size())
		{
			((RoomInfo)roomList.elementAt(index)).name = name;
		}
	}

	public static void setBoardName(int boardID, string name)
	{
		// boardName2 joins the localized area word and the board number, for example "<area> 5".
		boardName = name;
		boardName2 = L.area() + " " + boardID;
	}

	/// <summary>
	/// Opens the clan panel on its last tab and asks the server for the lists its tabs show.
	/// </summary>
	public void setTypeClan()
	{
		type = TYPE_CLANS;
		if (tabName[type] == null)
		{
			tabName[type] = new string[2][]
			{
				new string[2] { "Biệt", "đội" },
				new string[2] { "Top", "đội" }
			};
		}
		// The lists are requested only when the panel is not already shown, so calling this again
		// while it is open sends nothing. Shop and status are asked for only by a player in a
		// clan.
		if (!isShow)
		{
			GameService.gI().clanRequest();
			GameService.gI().topClan();
			if (CPlayer.myPlayer.clan != null)
			{
				GameService.gI().shopClan(0);
				GameService.gI().clanStatus();
			}
		}
		isViewMember = false;
		// A clan member starts on the messages and a player without a clan on search.
		isMessage = CPlayer.myPlayer.clan != null;
		isSearchClan = !isMessage;
		member = null;
		topClanMember = false;
		setType(0);
		if (currentTabIndex >= currentTabName.Length)
		{
			currentTabIndex = 0;
		}
		// Tab 0 is the clan list, tab 1 the top clans, tab 2 the clan shop and tab 3 the clan
		// status.
		if (currentTabIndex == 0)
		{
			setTabClans();
		}
		if (currentTabIndex == 1)
		{
			setTabTopClans();
		}
		if (currentTabIndex == 2)
		{
			setTabShopClans();
		}
		if (currentTabIndex == 3)
		{
			setTabClansStatus();
		}
	}

	public void setTabClans()
	{
		initTabClans();
		setCmy();
	}

	/// <summary>
	/// Rebuilds the first clan tab from the lists the clan replies left: row 0 the options, row 1
	/// the header, then the clans found, the members or the clan's messages.
	/// </summary>
	public void initTabClans()
	{
		if (type != TYPE_CLANS)
		{
			return;
		}
		// A clan reply can change the tabs (a player without a clan has two).
		if (currentTabName != tabName[type])
		{
			// setType resets the tab index and scroll, so they are saved and put back. The index
			// goes back to 0 when the new tab set is shorter.
			int index = currentTabIndex;
			int x = cmx;
			int toX = cmtoX;
			setType(position);
			currentTabIndex = ((index >= currentTabName.Length) ? 0 : index);
			cmx = x;
			cmtoX = toX;
		}
		if (currentTabIndex != 0)
		{
			return;
		}
		if (myMember == null)
		{
			myMember = new MyVector("myMember");
		}
		int n;
		if (CPlayer.myPlayer.clan == null)
		{
			clansOption = new string[2][]
			{
				new string[2] { "Tìm", "đội" },
				new string[2] { "Tạo", "đội" }
			};
			isMessage = false;
			if (!isViewMember)
			{
				isSearchClan = true;
			}
			// Without a clan, the rows are the members of a viewed clan or the clans found by the
			// search.
			n = (isViewMember ? ((member != null) ? member.size() : 0) : ((clans != null) ? clans.Length : 0));
			clanInfo = (isViewMember ? L.member() : L.clan_list());
			// The "not in a clan" text is set only when there are no search results and no other
			// report.
			if (clans == null && clanReport.Equals(string.Empty))
			{
				clanReport = L.not_join_clan();
			}
		}
		else
		{
			// Role 0 gets a fourth option, the slogan. doFireClanOption matches each option by its
			// first word.
			clansOption = ((CPlayer.myPlayer.role != 0) ? new string[3][]
			{
				new string[2] { "Tin", "nhắn" },
				new string[2] { "Thành", "viên" },
				new string[2] { "Rời", "đội" }
			} : new string[4][]
			{
				new string[2] { "Tin", "nhắn" },
				new string[2] { "Thành", "viên" },
				new string[2] { "Khẩu", "hiệu" },
				new string[2] { "Rời", "đội" }
			});
			isSearchClan = false;
			isMessage = !isViewMember;
			// When viewing members without a fetched list, the player's own clan members in
			// myMember are shown.
			n = (isViewMember ? ((member != null) ? member.size() : myMember.size()) : ClanMessage.vMessage.size());
			clanInfo = (isViewMember ? (L.member() + " " + CPlayer.myPlayer.clan.currMember + "/" + CPlayer.myPlayer.clan.maxMember) : L.msg());
			clanReport = string.Empty;
		}
		// The two extra rows are the option row and the header. For example, 5 clans give 7 rows,
		// and cmyLim becomes 7 * ITEM_HEIGHT - hScroll, kept at 0 or more.
		currentListLength = n + 2;
		cmyLim = currentListLength * ITEM_HEIGHT - hScroll;
		if (cmyLim < 0)
		{
			cmyLim = 0;
		}
	}

	public void initTabClansMemberForClanless()
	{
		setTabClans();
	}

	public void setTabTopClans()
	{
		topClanMember = false;
		currentListLength = ((topClans != null) ? topClans.Length : 0);
		setCmy();
	}

	public void setTabClansTopClanMember()
	{
		currentListLength = ((member != null) ? member.size() : 0);
		setCmy();
	}

	public void setTabClansStatus()
	{
		currentListLength = ((clansStatus != null) ? clansStatus.Length : 0);
		setCmy();
	}

	public Clan getCurrTopClan()
	{
		if (topClans == null || selected < 0 || selected >= topClans.Length)
		{
			return null;
		}
		return topClans[selected];
	}

	public Member getCurrTopClanMember()
	{
		// These are the rows doFireClanOption uses: a fetched member list when there is one,
		// otherwise myMember.
		MyVector list = ((member != null) ? member : myMember);
		if (list == null || selected < 0 || selected >= list.size())
		{
			return null;
		}
		return (Member)list.elementAt(selected);
	}

	/// <summary>
	/// A tap in the first clan tab: on row 0 it runs the option under the finger, on a clan its
	/// detail, on a member its detail, on a message the message's option under the finger.
	/// </summary>
	private void doFireClanOption()
	{
		if (selected == -1 || selected >= currentListLength)
		{
			return;
		}
		if (selected == 0)
		{
			closeDetail();
			// cSelected is the option under the finger in row 0. With no valid option nothing
			// happens.
			if (clansOption == null || cSelected < 0 || cSelected >= clansOption.Length)
			{
				return;
			}
			string option = clansOption[cSelected][0];
			if (option.Equals("Tìm"))
			{
				openInput(L.input_clan_name(), 4006, null);
			}
			else if (option.Equals("Tạo"))
			{
				openInput(L.input_clan_name_to_create(), 4007, null);
			}
			else if (option.Equals("Tin"))
			{
				openInput(L.chat_clan(), 4008, null);
			}
			else if (option.Equals("Khẩu"))
			{
				openInput(L.input_clan_slogan(), 4009, null);
			}
			else if (option.Equals("Rời"))
			{
				CCanvas.startYesNoDlg(L.areYouSure(), new Command(L.yes(), this, 4010, null), new Command(L.no(), this, 4005, null));
			}
			else
			{
				// The one option not matched above, the members option, shows the own clan's
				// members and asks the server for them.
				isViewMember = true;
				member = null;
				setTabClans();
				GameService.gI().clanMember(CPlayer.myPlayer.clan.ID);
			}
			return;
		}
		if (selected == 1)
		{
			closeDetail();
			return;
		}
		command = new MyVector("cmd clan");
		// List rows start at 2, so row 2 is clans[0].
		if (isSearchClan && clans != null && selected - 2 < clans.Length)
		{
			currClan = clans[selected - 2];
			command.addElement(new Command(L.request_join_clan(), this, 4002, currClan));
			command.addElement(new Command(L.view_clan_member(), this, 4001, currClan));
			addClanMoreDetail(currClan);
		}
		else if (isViewMember)
		{
			MyVector list = ((member != null) ? member : myMember);
			currMem = (Member)list.elementAt(selected - 2);
			// A role-0 player managing the own clan's list, not his own row, can promote or demote
			// and kick. A member with role 1 is offered 4011, any other 4003.
			if (member == null && CPlayer.myPlayer.role == 0 && currMem.ID != CPlayer.myPlayer.IDDB)
			{
				command.addElement(new Command((currMem.role != 1) ? L.create_clan_co_leader() : L.disable_clan_mastership(), this, (currMem.role != 1) ? 4003 : 4011, currMem));
				command.addElement(new Command(L.kick_clan_mem(), this, 4004, currMem));
			}
			addClanMemberDetail(currMem);
		}
		else
		{
			closeDetail();
			ClanMessage mess = getCurrMessage();
			if (mess == null || mess.option == null || cSelected < 0 || cSelected >= mess.option.Length)
			{
				return;
			}
			// A type 2 message answers a join request with the chosen option index; any other type
			// is a donation.
			if (mess.type == 2)
			{
				GameService.gI().joinClan(mess.id, (sbyte)cSelected);
			}
			else
			{
				GameService.gI().clanDonate(mess.id);
			}
		}
	}

	/// <summary>
	/// Lays out the popup under the selected row: text lines ("|colour|align|text", "\n" between
	/// lines, "--" a divider) wrapped to the popup, the item's sockets, then the command buttons.
	/// </summary>
	private void initPopupDetail(string text, Item item)
	{
		MyVector lines = new MyVector("des1");
		if (text != null && !text.Equals(string.Empty))
		{
			string[] rows = text.Split('\n');
			for (int i = 0; i < rows.Length; i++)
			{
				string prefix = string.Empty;
				string body = rows[i];
				if (body.StartsWith("|"))
				{
					string[] parts = body.Split('|');
					if (parts.Length >= 3)
					{
						// For "|0|1|Name" the split gives four parts, so the prefix is "|0|1|" and
						// the body "Name". For "|3|text" there are three parts, so the prefix is
						// "|3|". Each wrapped piece gets the same prefix back.
						prefix = "|" + parts[1] + "|" + ((parts.Length != 4) ? string.Empty : (parts[2] + "|"));
						body = parts[parts.Length - 1];
					}
				}
				// Dividers and blank lines keep their place and are not wrapped.
				if (body.StartsWith("--") || body.Equals(string.Empty))
				{
					lines.addElement(prefix + body);
					continue;
				}
				// Wrapping leaves 20 pixels of margin inside sayWidth.
				string[] wrapped = mFont.tahoma_7.splitFontArray(body, sayWidth - 20);
				for (int j = 0; j < wrapped.Length; j++)
				{
					lines.addElement(prefix + wrapped[j]);
				}
			}
		}
		des1 = new string[lines.size()];
		for (int k = 0; k < des1.Length; k++)
		{
			des1[k] = (string)lines.elementAt(k);
		}
		if (command == null)
		{
			command = new MyVector("cmd");
		}
		splitCommandName();
		flagSocket = item != null && item.nSocket > 0;
		// The popup height is one row, 12 per text line and 8, plus 30 for a command row and 10
		// for sockets. For example, 3 lines with commands and no sockets give ITEM_HEIGHT + 74.
		ch = ITEM_HEIGHT + des1.Length * 12 + 8 + ((command.size() <= 0) ? 0 : 30) + (flagSocket ? 10 : 0);
		deltaH = 0;
		deltaHmax = ch - (ITEM_HEIGHT - 1);
		// On touch no button starts highlighted; with keys the first one does.
		indexCommand = ((!CCanvas.isTouch) ? 0 : (-1));
	}

	/// <summary>
	/// A bag, box, backpack or gem-slot item: its options against the worn item, as in the shop.
	/// </summary>
	private void addMyEquipDetail(Item item)
	{
		currItem = item;
		addShopItem(item);
	}

	/// <summary>
	/// A worn item: its own options, without comparison.
	/// </summary>
	private void addBodyDetail(Item item)
	{
		currItem = item;
		string text = "|0|0|Độ bền: " + item.HP + "%";
		if (item.itemOption != null)
		{
			for (int i = 0; i < item.itemOption.Length; i++)
			{
				// Compare options added by compareWithBodyItem, and options with an empty text,
				// are left out.
				if (item.itemOption[i] != null && !item.itemOption[i].isCompareOption && !item.itemOption[i].getOptionString().Equals(string.Empty))
				{
					text = text + "\n|0|0|" + item.itemOption[i].getOptionString();
				}
			}
		}
		text += "\n--";
		text = text + "\n|3|" + item.template.description;
		initPopupDetail(text, item);
	}

	private void addMailDetail(MsgInfo msg)
	{
		// A mail from id -9999 shows no text.
		initPopupDetail((msg.fromID != -9999) ? ("|0|0|" + msg.message) : string.Empty, null);
	}

	private void addClanDetail(Clan clan)
	{
		initPopupDetail("|0|1|" + clan.name + "\n|4|0|" + L.clan_leader() + ": " + clan.leaderName + "\n|4|0|" + L.member() + ": " + clan.currMember + "/" + clan.maxMember + "\n|4|0|" + L.power_point() + ": " + clan.powerPoint + "\n--\n|3|" + clan.slogan, null);
	}

	private void addClanMemberDetail(Member mem)
	{
		if (mem == null)
		{
			return;
		}
		initPopupDetail("|0|1|" + mem.name + "\n|4|0|" + Member.getRole(mem.role) + "\n|4|0|" + L.power_point() + ": " + mem.powerPoint + "\n|4|0|" + L.clan_point() + ": " + mem.clanPoint + "\n|4|0|" + L.donate() + ": " + mem.donate + "\n|4|0|" + L.join_date() + ": " + mem.joinTime, null);
	}

	/// <summary>
	/// Compares with the worn item of the same kind: sets each option's num to its difference and
	/// adds, as compare options, the worn item's options this one lacks. False when nothing of the
	/// kind is worn.
	/// </summary>
	private bool compareWithBodyItem(Item item)
	{
		Item body = getBodyItem(item);
		// False also when the worn item is this item itself.
		if (body == null || body == item || body.itemOption == null)
		{
			return false;
		}
		for (int i = 0; i < item.itemOption.Length; i++)
		{
			if (item.itemOption[i] != null)
			{
				// An option the worn item lacks counts as 0 there. For example, attack 10 against
				// worn attack 7 gives num 3.
				item.itemOption[i].num = item.itemOption[i].param - getParam(body, item.itemOption[i].optionTemplate.id);
			}
		}
		for (int j = 0; j < body.itemOption.Length; j++)
		{
			ItemOption option = body.itemOption[j];
			// If the worn item has defence 5 and this one none, a compare option of defence with
			// num -5 is appended. The item's option array is replaced and grows by one for each
			// such option.
			if (option != null && !option.isCompareOption && getOption(item, option.optionTemplate.id) == null)
			{
				ItemOption compare = new ItemOption(option.optionTemplate.id, 0);
				compare.num = -option.param;
				compare.isCompareOption = true;
				ItemOption[] withCompare = new ItemOption[item.itemOption.Length + 1];
				copyItemOptionArray(item.itemOption).CopyTo(withCompare, 0);
				withCompare[item.itemOption.Length] = compare;
				item.itemOption = withCompare;
			}
		}
		return true;
	}

	/// <summary>
	/// 1 when the item's options add up to more than the worn item's of the same kind, -1 when less,
	/// 0 when equal or nothing of the kind is worn.
	/// </summary>
	public int getCompare(Item item)
	{
		Item body = getBodyItem(item);
		if (body == null || item.itemOption == null)
		{
			return 0;
		}
		int sum = 0;
		for (int i = 0; i < item.itemOption.Length; i++)
		{
			if (item.itemOption[i] != null && !item.itemOption[i].isCompareOption)
			{
				// Only this item's own options count; worn options it lacks are not subtracted. So
				// attack 10 against worn attack 7 and defence 5 still sums to 3 and gives 1.
				sum += item.itemOption[i].param - getParam(body, item.itemOption[i].optionTemplate.id);
			}
		}
		return (sum <= 0) ? ((sum >= 0) ? 0 : (-1)) : 1;
	}

	private Item getBodyItem(Item item)
	{
		if (item == null || item.template == null || CPlayer.arrItemBody == null)
		{
			return null;
		}
		for (int i = 0; i < CPlayer.arrItemBody.Length; i++)
		{
			// The first worn item with the same template type is taken.
			if (CPlayer.arrItemBody[i] != null && CPlayer.arrItemBody[i].template != null && CPlayer.arrItemBody[i].template.type == item.template.type)
			{
				return CPlayer.arrItemBody[i];
			}
		}
		return null;
	}

	private ItemOption getOption(Item item, int id)
	{
		for (int i = 0; i < item.itemOption.Length; i++)
		{
			// Compare options are skipped, so a lookup finds only the item's real options.
			if (item.itemOption[i] != null && !item.itemOption[i].isCompareOption && item.itemOption[i].optionTemplate.id == id)
			{
				return item.itemOption[i];
			}
		}
		return null;
	}

	private int getParam(Item item, int id)
	{
		if (item.itemOption == null || getOption(item, id) == null)
		{
			return 0;
		}
		// A missing option counts as 0.
		return getOption(item, id).param;
	}

	private ItemOption[] copyItemOptionArray(ItemOption[] options)
	{
		// Only the array is new; both arrays hold the same option objects.
		ItemOption[] copy = new ItemOption[options.Length];
		for (int i = 0; i < options.Length; i++)
		{
			copy[i] = options[i];
		}
		return copy;
	}

	private ItemOption[] deleteOneOption(ItemOption[] options, ItemOption option)
	{
		int n = 0;
		for (int i = 0; i < options.Length; i++)
		{
			// The match is by reference, and every occurrence is dropped: one pass counts the kept
			// options, the second fills the smaller array.
			if (options[i] != option)
			{
				n++;
			}
		}
		ItemOption[] kept = new ItemOption[n];
		n = 0;
		for (int j = 0; j < options.Length; j++)
		{
			if (options[j] != option)
			{
				kept[n++] = options[j];
			}
		}
		return kept;
	}

	/// <summary>
	/// The information box drawn over the panel, outside the scrolled list.
	/// </summary>
	private void paintDetail(mGraphics g)
	{
		// Only while isInfomation is set is anything drawn.
		if (isInfomation)
		{
			paintInfomation(g);
		}
	}
}
