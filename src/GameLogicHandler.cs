/*
 * Receives server and connection callbacks through IGameLogicHandler and turns them into UI work
 * on CCanvas screens, dialogs and panels, and also acts as the IActionListener that handles the
 * numeric command IDs those dialogs fire back. Many callbacks are empty; the active ones show
 * dialogs, update the prepare screen or panel lists, store or clear saved credentials, or ask
 * GameService for more data. Commands built in one callback, for example with ID 1002 or 1005, are
 * resolved later in perform on the same shared instance returned by gI. isLoggingOut is set by
 * requestLogout and cleared by backToLogin.
 */
using System;
using UnityEngine;

public class GameLogicHandler: IActionListener, IGameLogicHandler
{
	/// <summary>
	/// Returns the single static instance created by the field initializer at the bottom, so
	/// Commands built with this or instance reach the same perform method.
	/// </summary>
	public static GameLogicHandler gI()
	{
		return instance;
	}

	/// <summary>
	/// Connection outcomes are forwarded unchanged to mSystem.
	/// </summary>
	public void onConnectFail()
	{
		mSystem.onConnectFail();
	}

	public void onConnectOK()
	{
		mSystem.onConnectOK();
	}

	public void onDisconnect()
	{
		mSystem.onDisconnect();
	}

	public void onLoginFail(string reason)
	{
		mSystem.onLoginFail(reason);
	}
    public static bool isTryGetIPFromWap;
    public void onLoginSuccess()
    {
        // Only remember equal to 1 keeps the typed username and password under armyUser and
        // armyPass; any other value overwrites both keys with empty strings, clearing previously
        // saved values.
        if (LoginScr.remember == 1)
        {
            CRes.saveRMS_String("armyUser", LoginScr.gI().tU.getText());
            CRes.saveRMS_String("armyPass", LoginScr.gI().tP.getText());
        }
        else
        {
            CRes.saveRMS_String("armyUser", string.Empty);
            CRes.saveRMS_String("armyPass", string.Empty);
        }
        // The wait dialog is started only once training has succeeded.
        if (MyMidlet.trainingSuccess)
        {
            CCanvas.startWaitFirstTime(L.pleaseWait());
        }
    }

	public void onRoomList(MyVector roomList)
	{
	}

	public void onBoardList(sbyte roomID, MyVector boardList)
	{
	}

	public void onJoinGameSuccess(int ownerID, int money, MyVector players, sbyte map)
	{
	}

	public void onJoinGameFail(string reason)
	{
		// The OK command carries ID 1000, which perform handles by requesting the room list again.
		CCanvas.msgdlg.setInfo(reason, null, new Command("OK", this, 1000, null), null);
		CCanvas.msgdlg.show();
	}

	public void onSomeOneJoinBoard(int seat, PlayerInfo joinPersonInfo)
	{
	}

	public void onSomeOneLeaveBoard(int leave, int newOwner)
	{
	}

	public void onSomeOneReady(int id, bool isReady)
	{
        // InfoDlg is hidden only when the change concerns the local player, matched by IDDB, but
        // the ready mark is updated for every player.
        if (id == MyMidlet.myInfo.IDDB)
        {
            InfoDlg.hide();
        }
        CCanvas.prepareScr.setReady(id, isReady);
    }

	public void onOwnerSetMoney(int money3)
	{
	}

    public void onChatFromBoard(string text, int fromID)
    {
        // Board chat goes to the prepare screen unless PrepareScr.currLevel is 7; if neither the
        // prepare nor the game screen is showing, the message is dropped.
        if (CCanvas.prepareScr.isShowing())
        {
            if (PrepareScr.currLevel != 7)
            {
                CCanvas.prepareScr.showChat(fromID, text, 90);
            }
        }
        else if (CCanvas.gameScr.isShowing())
        {
            CCanvas.gameScr.showChat(fromID, text);
        }
    }

	public void onKicked(int kicked, string reason)
	{
        // The kicked player is removed from the prepare screen first in every case. Outside level
        // 7 a kicked local player gets an OK dialog whose ID 1005 makes perform leave to the menu
        // or exit the game; at level 7 the local player is sent straight to MenuScr with no
        // dialog, and only while the prepare screen is current. A kicked other player found
        // through PM has its entry reset.
        CCanvas.prepareScr.playerLeave(kicked);
        if (PrepareScr.currLevel != 7)
        {
            if (kicked == MyMidlet.myInfo.IDDB)
            {
                CCanvas.startOKDlg(reason, new Command("OK", instance, 1005, null));
            }
            else if (PM.getPlayerByIDDB(kicked) != null)
            {
                PM.getPlayerByIDDB(kicked).IDDB = -1;
                PM.getPlayerByIDDB(kicked).name = string.Empty;
            }
        }
        else if (kicked == MyMidlet.myInfo.IDDB)
        {
            if (CCanvas.curScr == CCanvas.prepareScr)
            {
                MenuScr.gI().show();
                // The room list is requested only for players whose currLv is 2 or more.
                if (MyMidlet.myInfo.currLv >= 2)
                {
                    GameService.gI().requestRoomList();
                }
            }
        }
        else if (PM.getPlayerByIDDB(kicked) != null)
        {
            PM.getPlayerByIDDB(kicked).IDDB = -1;
            PM.getPlayerByIDDB(kicked).name = string.Empty;
        }
    }

	public void onStartGame(sbyte boardID6, sbyte roomID6, MyVector myCards, int whoMoveFirst, sbyte interval)
	{
	}

	public void onMove(sbyte roomID7, sbyte boardID7, int whoMove, sbyte[] movedCards, int nextMove)
	{
	}

	public void onForceLose(sbyte roomID8, sbyte boardID8, int whoLose)
	{
	}

	public void onMoveAndWin(sbyte roomID9, sbyte boardID9, int whoWin, sbyte x1, sbyte y1)
	{
	}

	public void onOpponentWantDraw(sbyte roomID10, sbyte boardID10)
	{
	}

	public void onGameDraw(sbyte roomID11, sbyte boardID11)
	{
	}

	public void onDenyDraw(sbyte roomID12, sbyte boardID12)
	{
	}

	public void onWantLose(sbyte roomID13, sbyte boardID13, int whoLose2)
	{
	}

	public void onRichestList(int page, MyVector richestList)
	{
	}

	public void onStrongestList(int page, MyVector strongestList)
	{
	}

	public void onXepHanglist(sbyte type, sbyte page, MyVector v, string title)
	{
        // The arguments are ignored; the panel is switched to its top-player type and shown.
        CCanvas.panel.setTypeTopPlayer();
        CCanvas.panel.show();
	}

	public void onRegisterInfo(string username, bool available, string smsPrefix, string smsTo)
	{
	}

	public void onRegisterInfo2(string content, bool available, string smsTo)
	{
        // Only an unavailable name produces a dialog; an available one produces no visible
        // reaction here.
        if (!available)
        {
            CCanvas.startOKDlg(L.ExistsNick());
        }
    }

	public void onChargeMoneySms(string content, string sendTo)
	{
	}

    public void onFriendList(MyVector friendList)
    {
        CCanvas.panel.setTypeFriend(friendList);
        CCanvas.panel.show();
    }

	public void onInviteList(MyVector inviteList)
	{
		CCanvas.prepareScr.onInviteList(inviteList);
	}

    public void onSearchResult(MyVector searchList)
    {
        // An empty result shows the not-found dialog. Otherwise each entry whose name equals the
        // input text exactly and case-sensitively starts a wait dialog and an addFriend request,
        // so two matching entries send two requests and no match does nothing.
        if (searchList.size() > 0)
        {
            for (int i = 0; i < searchList.size(); i++)
            {
                PlayerInfo player = (PlayerInfo)searchList.elementAt(i);
                if (player.name.Equals(CCanvas.inputDlg.tfInput.getText()))
                {
                    CCanvas.startWaitDlg(L.them() + " " + player.name + " " + L.vao());
                    GameService.gI().addFriend(player.IDDB);
                }
            }
        }
        else
        {
            CCanvas.startOKDlg(L.notFindID());
        }
    }

	public void onAddFriendResult(int addResult)
	{
	}

	public void onDelFriendResult(int delResult)
	{
        // After the confirmation dialog, GameService.friend is called with 2 and the returned
        // delResult.
        CCanvas.startOKDlg(L.deleteFriendSc());
        GameService.gI().friend(2, delResult);
    }

	public void onMatchResult(MyVector matchResult)
	{
	}

	public void onChatFrom(MsgInfo chat)
	{
        // A fromID of -1 marks a server notice: it is shown as "name: message" in the info popup
        // and never stored in the mail list.
        if (chat.fromID == -1)
        {
            onServerInfo(chat.fromName + ": " + chat.message);
            return;
        }
        // The first message creates a placeholder entry with fromID -9999 at index 0. Each new
        // chat is inserted at index 1 so the placeholder stays on top, and the list is capped at
        // 20 by dropping the last element: with 20 entries an insert makes 21 and the last one is
        // removed, leaving 20.
        if (CCanvas.panel.listMail.size() == 0)
        {
            MsgInfo worldChatEntry = new MsgInfo();
            worldChatEntry.fromID = -9999;
            worldChatEntry.fromName = "Chat thế giới";
            worldChatEntry.message = string.Empty;
            CCanvas.panel.listMail.addElement(worldChatEntry);
        }
        CCanvas.panel.listMail.insertElementAt(chat, 1);
        if (CCanvas.panel.listMail.size() > 20)
        {
            CCanvas.panel.listMail.removeElementAt(CCanvas.panel.listMail.size() - 1);
        }
        CCanvas.panel.nMail++;
        // The mail tab is rebuilt only while the panel is shown with type 6; the nMail counter
        // rises either way.
        if (CCanvas.panel.isShow && CCanvas.panel.type == 6)
        {
            CCanvas.panel.setTabMail();
        }
    }

	public void onMyUserData(UserData userData)
	{
	}

	public void onAvatar(AvatarInfo avi)
	{
	}

	public void onPing()
	{
	}

	public void onAvatarList(MyVector avs)
	{
	}

	public void onBuyAvtarSuccess(short id)
	{
	}

    public void onMoneyInfo(MyVector mni)
    {
        CCanvas.panel.setTypeMoney();
        CCanvas.panel.show();
    }

	public void onServerInfo(string info)
	{
		CCanvas.infoPopup.setInfo(info);
		CCanvas.infoPopup.show();
	}

	public void onServerMessage(string msg)
	{
        CCanvas.startOKDlg(msg);
	}

	public void onVersion(string info, string url)
	{
		// The first two commands both use ID 1002 with the url, so choosing either opens the link
		// and then calls notifyDestroyed; close uses 1003, which only ends the dialog.
		CCanvas.msgdlg.setInfo(info, new Command("Download", this, 1002, url), new Command(string.Empty, this, 1002, url), new Command(L.close(), this, 1003, null));
		CCanvas.msgdlg.show();
	}

	public void onURL(string info, string url, sbyte Auto)
	{
		// The @username placeholder is replaced only when the local player's name is known.
		if (MyMidlet.myInfo != null && MyMidlet.myInfo.name != null)
		{
			url = NinjaUtil.replace(url, "@username", MyMidlet.myInfo.name);
		}
		// Auto 0 on a BB device passes null as the first command, leaving a single open command;
		// otherwise Auto 0 and Auto 1 build the same dialog. Auto 2 fills the dialog but calls
		// endDlg instead of show, and any other value does nothing.
		if (Auto == 0)
		{
			if (CCanvas.isBB)
			{
				CCanvas.msgdlg.setInfo(info, null, new Command(L.exit(), instance, 1002, url), new Command(L.no(), instance, 1003, null));
				CCanvas.msgdlg.show();
				return;
			}
			CCanvas.msgdlg.setInfo(info, new Command(L.exit(), instance, 1002, url), new Command(string.Empty, instance, 1002, url), new Command(L.no(), instance, 1003, null));
			CCanvas.msgdlg.show();
			return;
		}
		else
		{
			if (Auto == 1)
			{
				CCanvas.msgdlg.setInfo(info, new Command(L.exit(), instance, 1002, url), new Command(string.Empty, instance, 1002, url), new Command(L.no(), instance, 1003, null));
				CCanvas.msgdlg.show();
				return;
			}
			if (Auto == 2)
			{
				CCanvas.msgdlg.setInfo(info, new Command(L.exit(), instance, 1002, url), new Command(string.Empty, instance, 1002, url), new Command(L.no(), instance, 1003, null));
				CCanvas.endDlg();
				return;
			}
			return;
		}
	}

	public void onAdminCommandResponse(string responseText)
	{
	}

	public void onSomeOneFinish(sbyte roomID10, sbyte boardID10, int whoFinish, sbyte finishPosition, int dMoney, int dExp)
	{
	}

	public void onStopGame(sbyte roomID11, sbyte boardID11, int whoShowCards, sbyte[] cardsShow)
	{
	}

	public void onMoveError(sbyte boardID19, sbyte roomID19, string info)
	{
	}

	public void onSetMoneyError(string error)
	{
        CCanvas.startOKDlg(error);
	}

	public void onFireArmy(sbyte whoFire, sbyte type, short x, short y, short angle, sbyte force)
	{
	}

	public void onMoveArmy(sbyte whoMove, short x, short y)
	{
	}

	public void onUpdateXY(sbyte whoUpdateXY, short x, short y)
	{
	}

	public void onStartArmy(sbyte MapID, sbyte timeInterval, short[] playerX, short[] playerY)
	{
	}

	public void onUpdateHP(sbyte whoUpdateHP, short nextHP)
	{
	}

	public void onNextTurn(sbyte whoNext)
	{
	}

	public void onWind(sbyte wind)
	{
	}

	public void onUseItem(int whoUse, sbyte item)
	{
	}

	public void onChooseGun(int userID1, sbyte itemGun)
	{
	}

    public void onMapChanged(sbyte newMap)
    {
        CCanvas.endDlg();
        CCanvas.prepareScr.onMapChanged(newMap);
    }

	public void onChangeTeam(int playerID, sbyte seat)
	{
        InfoDlg.hide();
        CCanvas.prepareScr.onChangeTeam(playerID, seat);
    }

	public void onBonusMoney(int whoBonus, int moneyBonus, int newMoney)
	{
	}

	public void onClanMemberList(sbyte page, MyVector memberList)
	{
	}

	public void onGetImage(short id, Image img)
	{
        if (CCanvas.curScr == CCanvas.prepareScr)
        {
            CCanvas.prepareScr.getPlayerIcon(id, img);
        }
    }

	public void perform(int idAction, object p)
	{
		// Each ID is tested with its own if rather than else-if, but since idAction is a single
		// value at most one block runs. A value of 5000 exits the app when isLogin2 is set and
		// otherwise just closes the dialog.
		if (idAction == 5000)
		{
			if (LoginScr.gI().isLogin2)
			{
				MyMidlet.instance.exit();
			}
			else
			{
				CCanvas.endDlg();
			}
		}
		if (idAction == 1000)
		{
			GameService.gI().requestRoomList();
		}
		if (idAction == 1001)
		{
			CCanvas.endDlg();
		}
		// ID 1002 opens the url and then destroys the app; a thrown exception is only logged.
		if (idAction == 1002)
		{
			string url = (string)p;
			try
			{
				MyMidlet.instance.platformRequest(url);
				MyMidlet.instance.notifyDestroyed();
			}
			catch (Exception)
			{
				Cout.LogTryCatch("gameLogic handler 1002");
			}
		}
		if (idAction == 1003)
		{
			CCanvas.endDlg();
		}
		// ID 1004 opens the url without destroying the app and closes the dialog even when the
		// request throws.
		if (idAction == 1004)
		{
			string url = (string)p;
			try
			{
				MyMidlet.instance.platformRequest(url);
			}
			catch (Exception)
			{
				Cout.LogTryCatch("gameLogic handler 1004");
			}
			CCanvas.endDlg();
		}
		if (idAction == 1005)
		{
			CCanvas.endDlg();
			if (CCanvas.curScr == CCanvas.prepareScr)
			{
				MenuScr.gI().show();
				if (MyMidlet.myInfo.currLv >= 2)
				{
					GameService.gI().requestRoomList();
				}
			}
			else if (CCanvas.curScr == CCanvas.gameScr)
			{
				CCanvas.gameScr.doExitWhenKicked();
				if (MyMidlet.myInfo.currLv >= 2)
				{
					GameService.gI().requestRoomList();
				}
			}
		}
		// With exactly one server name the app exits; otherwise the server list screen is created
		// on first use and shown.
		if (idAction == 2000)
		{
			if (ServerListScreen.nameServer != null && ServerListScreen.nameServer.Length == 1)
			{
				MyMidlet.instance.exit();
				return;
			}
			if (CCanvas.serverScreen == null)
			{
				CCanvas.serverScreen = new ServerListScreen();
			}
			CCanvas.serverScreen.show();
			CCanvas.endDlg();
		}
		// Every ID other than 2001 returns here; only 2001 reaches backToLogin.
		if (idAction != 2001)
		{
			return;
		}
		backToLogin();
	}

	public static bool isLoggingOut;

	public void requestLogout()
	{
		// The flag is raised before the logout request is sent and is cleared again in
		// backToLogin.
		isLoggingOut = true;
		GameService.gI().logout();
	}

	public void backToLogin()
	{
		isLoggingOut = false;
		CCanvas.endDlg();
        // A new session is created before LoginScr.connect, then isLogin2 is reset and the login
        // screen shown. panel is hidden without a null check, while panel2 is checked for null
        // first.
        Session_ME.gI().newSession();
        LoginScr.connect();
		LoginScr.gI().isLogin2 = false;
		LoginScr.gI().show();
		if (CCanvas.panel.isShow)
		{
			CCanvas.panel.hide();
		}
		if (CCanvas.panel2 != null && CCanvas.panel2.isShow)
		{
			CCanvas.panel2.hide();
		}
	}

	public static GameLogicHandler instance = new GameLogicHandler();
}
