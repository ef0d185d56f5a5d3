/*
 * Turns game actions into request messages for the server, with one public method for each kind of
 * request. Callers reach the single shared object through gI(), which creates it on first use.
 * setSession has to be called before any sending method, because those methods use the stored
 * session directly. A typical method builds a Message from a signed command code, writes its
 * arguments through msg.writer() in a fixed order that forms the wire layout, sends it and then
 * calls cleanup. Several command codes are shared by more than one method, and a leading action or
 * sub-action byte tells them apart.
 */
using System;
using System.Collections.Generic;

public class GameService
{
    /// <summary>
    /// Connection that every sending method passes its Message to. It stays null until setSession
    /// runs, and replacing it sends all later requests over the new connection.
    /// </summary>
    private ISession session;

    /// <summary>
    /// Holds the object that gI() hands out. Because it is static, all callers share one object.
    /// Because it is protected, a subclass can read or assign it.
    /// </summary>
    protected static GameService instance;

    /// <summary>
    /// Stores the connection that later requests go out on. The change applies from the next
    /// sending call onward and does not touch messages that were already sent.
    /// </summary>
    public void setSession(ISession gi)
    {
        session = gi;
    }

    /// <summary>
    /// Returns the shared object and creates it only when instance is still null. Every later call
    /// returns that same object, so a session set through one caller is used by all callers.
    /// </summary>
    public static GameService gI()
    {
        if (instance == null)
        {
            instance = new GameService();
        }

        return instance;
    }

    /// <summary>
    /// Sends command -110 with the member id as an int, then the role as a single byte. The Message
    /// is created, written and sent inside the try block, and the finally block releases it whether
    /// or not the send throws.
    /// </summary>
    public void clanRemote(int id, sbyte role)
    {
        CRes.outz("REMOTE CLAN id = " + id + " role= " + role);
        Message msg = null;
        try
        {
            msg = new Message(-110);

            msg.writer().writeInt(id);
            msg.writer().writeByte(role);

            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }


    /// <summary>
    /// Sends command -105 with only the id as an int. The overload clanMember(sbyte, short) further
    /// down uses the same command with a page byte and a short id, so the two bodies have different
    /// layouts.
    /// </summary>
    public void clanMember(int id)
    {
        CRes.outz("MEMBER CLAN " + id);
        Message msg = null;
        try
        {
            msg = new Message(-105);
            msg.writer().writeInt(id);

            session.sendMessage(msg);

        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Asks for an icon with command -41 and writes the id with writeShort. The log line runs
    /// before the Message is built.
    /// </summary>
    public void requestIcon(int id)
    {
        Message msg = null;
        try
        {
            CRes.outz("REQUEST ICON " + id);
            msg = new Message(-41);
            msg.writer().writeShort(id);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sends command -66 with exactly seven short slots taken from item[0] to item[6]. A null slot
    /// is written as -1, and a filled slot is written as its template id. The array needs at least
    /// seven entries, because item[i] is read before anything is sent.
    /// </summary>
    public void ghepNgoc(Item[] item)
    {
        Message msg = new Message(-66);

        try
        {
            // The count of seven is fixed and does not follow item.Length. For example, slots {a,
            // null, b} followed by four nulls go out as a's id, -1, b's id, then -1 four times.
            for (int i = 0; i < 7; i++)
            {
                if (item[i] != null)
                {
                    msg.writer().writeShort(item[i].template.id);
                }
                else
                {
                    msg.writer().writeShort(-1);
                }
            }
            session.sendMessage(msg);
            msg.cleanup();

        }
        catch (System.IO.IOException e)
        {
        }
        finally
        {
            msg.cleanup();
        }
        CRes.outz("SendM_Ghep hoc");
    }

    /// <summary>
    /// Sends command 1 with username, password and version as strings, then the login type as a
    /// byte. The send sits inside the try block, so an IOException while writing skips the send,
    /// and only the log line after the try runs.
    /// </summary>
    public void login(string username, string pass, string version, sbyte type)
    {
        Message msg = new Message(1);

        try
        {
            msg.writer().writeUTF(username);
            msg.writer().writeUTF(pass);
            msg.writer().writeUTF(version);
            msg.writer().writeByte(type);
            session.sendMessage(msg);
            msg.cleanup();

        }
        catch (System.IO.IOException e)
        {
        }
        CRes.outz("SendM_LOGIN");
    }

    /// <summary>
    /// Sends command -58 with the user name followed by a constant byte of 1. Callers cannot change
    /// that second field.
    /// </summary>
    public void login2(string user)
    {
        CRes.outz("Login 2 user= " + user);
        Message msg = null;
        try
        {
            msg = new Message(-58);
            msg.writer().writeUTF(user);
            msg.writer().writeByte(1);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Shorthand for requestEmptyRoom with type 0. With that type only the type byte is written, so
    /// the level and id arguments play no part.
    /// </summary>
    public void requestRoomList()
    {
        requestEmptyRoom(0, -1, null);
    }

    /// <summary>
    /// Sends command -28, whose body starts with the type byte. Any further fields depend on that
    /// type. The send, the wait dialog and cleanup come after the try block, so they run once
    /// writing finishes.
    /// </summary>
    public void requestEmptyRoom(sbyte type, sbyte level, string id)
    {
        CRes.outz("request empty room");
        Message msg = new Message((sbyte)(-28));
        try
        {
            /*
		     * 0: next room
		     * 1: room by level
		     * 2: room by ID
		     */
            msg.writer().writeByte(type);
            // Type 1 appends the level byte, type 2 appends the id string, and any other type
            // sends the type byte alone. For example, (1, 5, null) sends 1 then 5, and (2, -1,
            // "abc") sends 2 then "abc".
            if (type == 1)
            {
                msg.writer().writeByte(level);
            } else if (type == 2)
            {
                msg.writer().writeUTF(id);
            }

        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        InfoDlg.showWait();
        msg.cleanup();
    }

    public void top(sbyte action)
    {
        Message msg = new Message(-57);
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("SendM TOP: " + action);
    }
    /*
	 * request join Board with the room version
	 *
	 * @param id of room version
	 */

    public void requestBoardList(sbyte id)
    {
        // Sends command 7 with the room id as its only byte, then logs it. joinBoard, leaveBoard
        // and ready use commands 8, 15 and 16.
        Message msg = new Message(7);
        try
        {
            msg.writer().writeByte(id);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("SendM RequestBoardList BID: " + id);
    }
    public void trainingID(sbyte id)
    {
        // Sends command -29 with the single id byte.
        Message msg = new Message(-29);
        try
        {
            msg.writer().writeByte(id);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("SendM RequestBoardList BID: " + id);
    }
    /*
	 * request join Board with the roomId and board ID
	 *
	 * @param id of room version
	 * @param boardID: id of board, -1 if anyBoard
	 * @param pass: password, if have
	 */

    public void joinBoard(sbyte roomID, sbyte boardID, string pass)
    {
        // Writes the room byte, the board byte and the password string, in that order, under
        // command 8. The password field is always present, so the layout does not depend on
        // whether the board has a password.
        Message msg = new Message(8);
        try
        {
            msg.writer().writeByte(roomID);
            msg.writer().writeByte(boardID);
            msg.writer().writeUTF(pass);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
    }
    /*
	 * Đổi tên vàn chơi trên boardInfo
	 */

    public void setBoardName(string boardName)
    {
        // Sends command 54 with the new board name as its only field.
        Message msg = new Message(54);
        try
        {
            msg.writer().writeUTF(boardName);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 73 with the mode byte. The log treats 0 as team mode and any other value as
    /// free mode, so a mode of 1 logs FREE_MODE.
    /// </summary>
    public void changeMODE(sbyte MODE_TYPE)
    {
        Message msg = new Message(73);

        try
        {
            msg.writer().writeByte(MODE_TYPE);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("GUI M - CHANGE_MODE: " + (MODE_TYPE == 0 ? "TEAM_MODE" : "FREE_MODE"));
    }

    /// <summary>
    /// Sends the empty command 15, then calls mSystem.mNotify once the send returns. Among the
    /// board requests here, only leaveBoard makes that call.
    /// </summary>
    public void leaveBoard()
    {
        Message msg = new Message(15);
        session.sendMessage(msg);
        msg.cleanup();
        mSystem.mNotify();
        CRes.outz("GUI MESSAGE: LEAVE BOARD");
    }

    /**
	 * ready or unready
	 *
	 * @param isReady
	 */
    public void ready(bool isReady)
    {
        Message msg = new Message(16);
        try
        {
            // The flag is the only field of command 16: true marks the player ready and false
            // cancels it.
            msg.writer().writeBool(isReady);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 19 with the amount as an int, after logging it.
    /// </summary>
    public void setMoney(int money)
    {
        CRes.outz("set money " + money);
        Message msg = new Message(19);
        try
        {
            msg.writer().writeInt(money);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    public void setPassword(string pass)
    {
        /*
		 * GUI password cho server
		 */
        Message msg = new Message(18);

        try
        {
            // Command 18 carries only the password string. When a password goes with a join,
            // joinBoard sends it under command 8 instead.
            msg.writer().writeUTF(pass);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 9 with the chat text as its only field. chatTo uses command 5 and puts a
    /// recipient id first, and chatTeam uses command 123.
    /// </summary>
    public void chatToBoard(string text)
    {
        Message msg = new Message(9);
        try
        {
            msg.writer().writeUTF(text);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 11 with the id of the player to remove, written as an int.
    /// </summary>
    public void kick(int kickID)
    {
        Message msg = new Message(11);
        try
        {
            msg.writer().writeInt(kickID);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("SendM Kick: ID" + kickID);
    }

    public void joinAnyBoard(sbyte select)
    {
        /*
		 * select: 1 NEXT ROOM, 0 ANY ROOM
		 */
        Message msg = new Message(28);
        try
        {
            // Command 28 carries the select byte as its only field.
            msg.writer().writeByte(select);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /**
	 * requestCheckFall
	 *
	 * @param id
	 * @param isLand
	 */
    public void checkFall(sbyte id, bool isLand)
    {

        // Sends command 80 with the id byte first and then the landed flag as a bool.
        Message msg = new Message(80);
        try
        {
            msg.writer().writeByte(id);
            msg.writer().writeBool(isLand);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 31 with the page. The int is passed to writeByte, so the field is byte-sized.
    /// </summary>
    public void requestRichest(int page)
    {
        Message msg = new Message(31);
        try
        {
            msg.writer().writeByte(page);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Uses the same layout as requestRichest under command 30: a single page field written with
    /// writeByte.
    /// </summary>
    public void requestStrongest(int page)
    {
        CRes.outz("request list : page= " + page);
        Message msg = new Message(30);
        try
        {
            msg.writer().writeByte(page);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command -71 with string fields only. The whole body is built and sent inside the try
    /// block, so an IOException while writing means nothing is sent.
    /// </summary>
    public void requestRegister(string username, string pass, string usernameAo)
    {
        CRes.outz("Request Register " + usernameAo);
        try
        {
            Message msg = new Message(-71);
            msg.writer().writeUTF(username);
            msg.writer().writeUTF(pass);
            msg.writer().writeUTF(usernameAo);
            if (usernameAo != null && !usernameAo.Equals(string.Empty))
            {
                msg.writer().writeUTF(usernameAo);
            }
            else
            {
                msg.writer().writeUTF(string.Empty);
            }
            session.sendMessage(msg);
            msg.cleanup();
        }
        catch (System.IO.IOException e)
        {

        }
    }

    /// <summary>
    /// Sends command 29 with the action byte. Only actions 1 and 2 append the id as an int. For
    /// example, friend(1, 42) sends 1 then 42, while friend(0, 42) sends only 0. This catch block
    /// handles any Exception, not only IOException.
    /// </summary>
    public void friend(sbyte action, int id)
    {
        CRes.outz("FRIEND");
        Message msg = new Message(29);
        try
        {
            msg.writer().writeByte(action);
            if (action == 1 || action == 2)
            {
                msg.writer().writeInt(id);
            }
        }
        catch (Exception e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /**
	 * search friend
	 *
	 * @param text
	 */
    public void searchFriend(string text)
    {
        // Sends command 36 with the search text as its only field.
        Message msg = new Message(36);
        try
        {
            msg.writer().writeUTF(text);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 32 with the friend's id as an int. deleteFriend uses the same one-field layout
    /// under command 33.
    /// </summary>
    public void addFriend(int id)
    {
        Message msg = new Message(32);
        try
        {
            msg.writer().writeInt(id);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Same layout as addFriend, under command 33.
    /// </summary>
    public void deleteFriend(int id)
    {
        Message msg = new Message(33);
        try
        {
            msg.writer().writeInt(id);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 38 with the avatar id written as a short.
    /// </summary>
    public void requestAvatar(short avatar)
    {
        Message msg = new Message(38);
        try
        {
            msg.writer().writeShort(avatar);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 5 with the recipient id as an int before the text. The order is part of the
    /// layout.
    /// </summary>
    public void chatTo(int iddb, string text)
    {
        Message msg = new Message(5);
        try
        {
            msg.writer().writeInt(iddb);
            msg.writer().writeUTF(text);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 40 with an empty body.
    /// </summary>
    public void requestUserData()
    {
        Message msg = new Message(40);
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends the empty command -102. The log casts -102 to sbyte, which prints the same value.
    /// </summary>
    public void ping()
    {
        CRes.outz("SEND PING " + (sbyte)-102);
        Message msg = new Message(-102);
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 39 with an empty body.
    /// </summary>
    public void requestAvatarShop()
    {
        Message msg = new Message(39);
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 41 with five fields from userData in a fixed order: fullname, the gender byte,
    /// the birth year as an int, address and idnumber. userData must be non-null, because its
    /// fields are read before anything is sent.
    /// </summary>
    public void updateDateProfile(UserData userData)
    {
        Message msg = new Message(41);
        try
        {
            msg.writer().writeUTF(userData.fullname);
            msg.writer().writeByte(userData.gender);
            msg.writer().writeInt(userData.birthYear);
            msg.writer().writeUTF(userData.address);
            msg.writer().writeUTF(userData.idnumber);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 43 with the avatar id as a short.
    /// </summary>
    public void buyAvatar(short id)
    {
        Message msg = new Message(43);
        try
        {
            msg.writer().writeShort(id);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends command 58 with the provider byte, after logging it.
    /// </summary>
    public void setProvider(sbyte provider)
    {
        CRes.outz("gui provider= " + provider);
        Message msg = new Message(58);
        try
        {
            msg.writer().writeByte(provider);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends command -62 with the serial string, then the code string, then the type byte. The log
    /// chooses between two texts depending on whether type is 0.
    /// </summary>
    public void doPayment(string seri, string mathe, sbyte type)
    {
        Message msg = new Message(-62);
        try
        {
            msg.writer().writeUTF(seri);
            msg.writer().writeUTF(mathe);
            msg.writer().writeByte(type);
            //- type: type of payment: vàng (0) - kim cương (1)
            CRes.outz((type == 0) ? "Nap vang" : "Nap ngoc");
        }
        catch (System.IO.IOException e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 83 with an empty body.
    /// </summary>
    public void training()
    {
        CRes.outz("send Training");
        Message msg = new Message(83);
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 77 with the three strings in argument order.
    /// </summary>
    public void doLoadCard(string text, string text2, string link)
    {
        Message msg = new Message(77);
        try
        {
            msg.writer().writeUTF(text);
            msg.writer().writeUTF(text2);
            msg.writer().writeUTF(link);
        }
        catch (System.IO.IOException e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /**
	 * send message dev
	 *
	 * @param cmd command
	 */
    public void sendAdminCommand(string cmd)
    {
        /*
		 * Get Coin Effect
		 * Get Money Effect.
		 * skip turn, fly,
		 * add Exp, SetVip lv.
		 * add hp, exp.
		 */
        Message msg = new Message(47);
        try
        {
            // Command 47 carries only the command text, written as given.
            msg.writer().writeUTF(cmd);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends the empty command 20. startGameOk sends its own separate command, -67.
    /// </summary>
    public void startGame()
    {
        CRes.outz("gui start game");
        Message msg = new Message(20);
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 75 with the map id byte. selectMap also sends a map byte, but under command
    /// 70.
    /// </summary>
    public void mapSelect(sbyte mapID)
    {
        Message msg = new Message(75);
        CRes.outz("gui map " + mapID);
        try
        {
            msg.writer().writeByte(mapID);
        }
        catch (System.IO.IOException e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command -6 with an empty body.
    /// </summary>
    public void trainingMap()
    {
        Message msg = new Message(-6);
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 79 with the count n, then n pairs of ints taken from the first n entries of x
    /// and y. For example, n = 2 writes 2, x[0], y[0], x[1], y[1]. A count of zero or below writes
    /// the count and no pairs.
    /// </summary>
    public void check_cross(sbyte n, int[] x, int[] y)
    {
        Message msg = new Message(79);
        try
        {
            msg.writer().writeByte(n);
            // Both arrays need at least n entries, because the loop reads x[j] and y[j] for every
            // j below n.
            for (int j = 0; j < n; j++)
            {
                CRes.outz("x= " + x[j]);
                msg.writer().writeInt(x[j]);
                msg.writer().writeInt(y[j]);
            }
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /**
	 * move to x, y
	 *
	 * @param x location move to
	 * @param y location move to
	 */
    public void move(short x, short y)
    {
        /*
		 * x: location move to
		 * y: location move to
		 */
        Message msg = new Message(21);
        try
        {
            // Command 21 carries the target as two shorts, x first. requiredUpdateXY uses the same
            // two-short layout under command 53.
            msg.writer().writeShort(x);
            msg.writer().writeShort(y);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("GUI MOVE: x=" + x + " y=" + y);
    }

    /// <summary>
    /// Sends a shot under command 84 with the bullet type, x, y and angle, then the first force,
    /// then a second force only when Bullet.isDoubleBull(type) is true, then the shot count.
    /// Because force_2 is optional, where the shot count sits depends on the bullet type.
    /// </summary>
    public void waitForFIRETraining(sbyte type, short x, short y,
			short angle, sbyte force, sbyte force_2, sbyte numShoot)
    {
        Message msg = new Message(84);
        try
        {
            msg.writer().writeByte(type); // type of bullet
            msg.writer().writeShort(x);
            msg.writer().writeShort(y);
            msg.writer().writeShort(angle);
            msg.writer().writeByte(force);
            // For a type that isDoubleBull accepts, the body ends force, force_2, numShoot. For
            // any other type it ends force, numShoot.
            if (Bullet.isDoubleBull(type))
            {
                msg.writer().writeByte(force_2);
            }
            msg.writer().writeByte(numShoot);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("SendWait_Fire bull: " + type + " nShoot: " + numShoot
            + " force2= " + force_2);
    }

    /// <summary>
    /// Sends a shot under command 22 with exactly the field layout of waitForFIRETraining. The rule
    /// that the optional second force shifts the shot count applies here too.
    /// </summary>
    public void waitForFIRE(sbyte type, short x, short y, short angle,
			sbyte force, sbyte force_2, sbyte numShoot)
    {
        /*
		 * type
		 * ink chai: 0
		 * ngua: 1
		 * Bot nuoc: 2
		 * Mot: 7
		 * Tt: 8
		 * TL: 3
		 * Du: 4
		 * BM: 5
		 * DC: 15
		 * TD: 13
		 * SimBom: 25
		 * SAO THAIL: 26
		 * Chop: 11
		 * XK: 17
		 * Hp dat: 10
		 * Dai bang: 14
		 * Bom tu: 19
		 * BM Tung: 20
		 * Hoa mai: 43
		 * Mua: 47
		 * Mua Noel: 48
		 */
        Message msg = new Message(22);
        try
        {
            msg.writer().writeByte(type); // type of bullet
            msg.writer().writeShort(x);
            msg.writer().writeShort(y);
            msg.writer().writeShort(angle);
            msg.writer().writeByte(force);
            if (Bullet.isDoubleBull(type))
            {
                msg.writer().writeByte(force_2);
            }
            msg.writer().writeByte(numShoot);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("SendWait_Fire bull: " + type + " nShoot: " + numShoot
            + " force2= " + force_2 + " X= " + x + " Y= " + y + " angle= "
            + angle);
    }

    /// <summary>
    /// Sends the empty command 23 only when GameScr.trainingMode is off. In training mode the call
    /// builds nothing, sends nothing and logs nothing.
    /// </summary>
    public void shootResult()
    {
        if (!GameScr.trainingMode)
        {
            /*
            * ds nguoi choi
            * PlayerId
            * angel sung
            * neu là mua sao or bom tự thì thêm 4 byte xRan, yRan, các hat mua
            *
            */
            CRes.outz("SHOOT RESULT");
            Message msg = new Message(23);
            session.sendMessage(msg);
            msg.cleanup();
        }
    }

    /// <summary>
    /// Reports a position with command 53 only when both checks pass: training mode is off and
    /// CPlayer.isShooting is false. Otherwise no Message is built.
    /// </summary>
    public void requiredUpdateXY(short x, short y)
    {
        if (!GameScr.trainingMode)
        {
            if (CPlayer.isShooting == false)
            {
                Message msg = new Message(53);
                try
                {
                    msg.writer().writeShort(x);
                    msg.writer().writeShort(y);
                }
                catch (Exception e)
                {
                    e.StackTrace.ToString();
                }
                session.sendMessage(msg);
                msg.cleanup();
            }
        }
    }

    /// <summary>
    /// Sends command 78 with the list flag as a bool, followed by the id as an int. Both fields are
    /// always written.
    /// </summary>
    public void inviteFriend(bool isList, int id)
    {
        Message msg = new Message(78);
        try
        {
            msg.writer().writeBool(isList);
            msg.writer().writeInt(id);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Like shootResult, sends command 49 only outside training mode, and logs only when it
    /// actually sends.
    /// </summary>
    public void skipTurn()
    {
        if (!GameScr.trainingMode)
        {
            Message msg = new Message(49);
            session.sendMessage(msg);
            msg.cleanup();
            CRes.outz("Send SkipTurn");
        }
    }

    /// <summary>
    /// Sends command 26 with just the item byte. useItemInBag and useItemInBody also send command
    /// 26 but add a trailing byte of 1 or 0, so the three requests differ in body length and that
    /// last byte.
    /// </summary>
    public void useItem(sbyte item)
    {
        // byte itemID
        Message msg = new Message(26);
        try
        {
            msg.writer().writeByte(item);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("SendM UseITEM " + item);
    }

    /// <summary>
    /// Sends command 69 with the new gun byte, then logs it.
    /// </summary>
    public void changeGun(sbyte newGun)
    {
        /*
		 * Byte gun
		 */
        Message msg = new Message(69);
        try
        {
            msg.writer().writeByte(newGun);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("SendM chooseGun " + newGun);
    }

    /// <summary>
    /// Sends command 70 with the map byte. mapSelect sends its map byte under command 75.
    /// </summary>
    public void selectMap(sbyte map)
    {
        Message msg = new Message(70);
        try
        {
            msg.writer().writeByte(map);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
        msg.cleanup();
        CRes.outz("SendM ChangeMap " + map);
    }

    /// <summary>
    /// Sends command 71 with an empty body.
    /// </summary>
    public void changeTeam()
    {
        Message msg = new Message(71);
        session.sendMessage(msg);
        msg.cleanup();
    }
    /// <summary>
    /// Sends the empty command -4. signOut sends the same empty command.
    /// </summary>
    public void disconnect()
    {
        Message msg = new Message(-4);
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command 56 with max passed to writeByte.
    /// </summary>
    public void setMaxPlayer(int max)
    {
        Message msg = new Message(56);
        try
        {
            msg.writer().writeByte(max);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends command 81 with the old password string before the new one.
    /// </summary>
    public void requestChangePass(string oldPass, string newPass)
    {
        Message msg = new Message(81);
        try
        {
            msg.writer().writeUTF(oldPass);
            msg.writer().writeUTF(newPass);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
    }

    /**
	 * request for buy Item
	 *
	 * @param type
	 * @param id
	 * @param numBuy
	 */
    public void requestBuyItem(sbyte type, short id, sbyte numBuy)
    {
        CRes.outz("Buy Item id" + id);
        // Command 72 carries the type byte, the id as a short and the count byte, in that order.
        // The wait dialog opens after the send.
        Message msg = new Message(72);
        try
        {
            msg.writer().writeByte(type);
            msg.writer().writeShort(id);
            msg.writer().writeByte(numBuy);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
        InfoDlg.showWait();
    }

    /**
	 * Mua súng
	 *
	 * @param gunID
	 * @param type: 0 mua normal, 1 là mua locked
	 */
    public void buyGun(sbyte gunID, sbyte type)
    {
        // Command 74 carries the gun id byte, then the purchase type byte described above.
        Message msg = new Message(74);
        try
        {
            msg.writer().writeByte(gunID);
            msg.writer().writeByte(type);
        }
        catch (Exception e)
        {
        }
        session.sendMessage(msg);
        CRes.outz("SendM BuyGun " + gunID);
    }

    /**
	 * requireService
	 *
	 * @param service @param arg
	 */
    public void requestService(sbyte service, string arg)
    {
        // A null arg becomes an empty string before writing, so the string field is written even
        // when the caller passes nothing.
        if (arg == null)
        {
            arg = string.Empty;
        }
        /*
		 * service ID: ADD_GIFT, UPGRADE, DOWNGRADE, X2, X3
		 */
        Message msg = new Message(85);
        try
        {
            // Under command 85, the service id byte comes first and the argument string second.
            msg.writer().writeByte(service);
            msg.writer().writeUTF(arg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    public void forgetPass(string arg)
    {
        // Uses the same null-to-empty rule as requestService, so command -61 always carries one
        // string.
        if (arg == null)
        {
            arg = string.Empty;
        }
        Message msg = new Message(-61);
        try
        {
            msg.writer().writeUTF(arg);
        }
        catch (Exception e)
        {
            Cout.LogTryCatch("forgetPass: " + e);
        }
        session.sendMessage(msg);
    }

    public void zingConnect(string user, string key, sbyte bigProvider, string version)
    {
        // Sends command 87 with the user and key strings, then the provider through write instead
        // of writeByte, then the version string, in that order.
        Message msg = new Message(87);
        try
        {
            msg.writer().writeUTF(user);
            msg.writer().writeUTF(key);
            msg.writer().write(bigProvider);
            msg.writer().writeUTF(version);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /**
	 * send string to server
	 */
    public void getstring(string str)
    {
        Message msg = new Message(127);

        try
        {
            // Command 127 carries the given string as its only field, and the string is logged
            // before it is written.
            CRes.outz("string = " + str);
            msg.writer().writeUTF(str);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /**
	 * request provider and agent
	 */
    public void getProviderAgent()
    {
        CRes.outz("get provider and agent");
        // Sends command -26 with an empty body.
        Message msg = new Message(-26);
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends command -46 with a fixed leading byte of 1, then the index byte. charactorUpgrade uses
    /// the same command with a single byte of 0, so the first byte picks one of the two uses listed
    /// above.
    /// </summary>
    public void addPoint(sbyte index)
    {
        /*
	     * 0: add point
	     * 1: show point max
	     */
        Message msg = new Message(-46);
        try
        {
            msg.writer().writeByte(1);
            msg.writer().writeByte(index);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends command 102 with every entry of id as an int and no count in front. The body length is
    /// therefore the only thing that shows how many ids were sent, and an empty array sends an
    /// empty body.
    /// </summary>
    public void changeEquip(int[] id)
    {
        CRes.outz("CHANGE EQUIP");
        Message msg = new Message(102);
        try
        {
            for (int i = 0; i < id.Length; i++)
            {
                msg.writer().writeInt(id[i]);
                CRes.outz("qweqwdasdsad= " + id[i]);
            }
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /**
	 * request shop equip
	 */
    public void getShopEquip()
    {
        CRes.outz("request shop equip");
        // Sends command 103 with an empty body.
        Message msg = new Message(103);
        session.sendMessage(msg);
    }

    public void getShopItem()
    {
        CRes.outz("request shop equip");
        // Sends command -33 with an empty body.
        Message msg = new Message(-33);
        session.sendMessage(msg);
    }

    /**
	 * buy or delete item in Bag
	 *
	 * @param action 0: bán 1: mua 4: cho người chơi sử dụng tại vị trí index
	 * trongbag là index người chơi sử dụng được
	 * @param index
	 */
    public void buy_sell_Equip(sbyte action, int[] index, short ind, sbyte money)
    {
        // Command 104 starts with the action byte. Action 1 adds a count byte and then each index
        // as an int, action 0 adds ind as a short and money as a byte, and any other action, such
        // as 4, sends the action byte alone. For example, action 1 with {7, 9} sends 1, 2, 7, 9.
        Message msg = new Message(104);
        try
        {
            msg.writer().writeByte(action);
            // index is read only for action 1, so callers with other actions may pass any array.
            if (action == 1)
            {
                msg.writer().writeByte(index.Length);
                for (int i = 0; i < index.Length; i++)
                {
                    msg.writer().writeInt(index[i]);
                }
            }

            if (action == 0)
            {
                msg.writer().writeShort(ind);
                msg.writer().writeByte(money);
            }
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends command 110 with the money byte, then logs it.
    /// </summary>
    public void sendRulet(sbyte money)
    {
        Message msg = new Message(110);
        try
        {
            msg.writer().writeByte(money);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
        CRes.outz("SEND RULET");
    }

    /* req up nhanvat*/
    public void charactorUpgrade()
    {
        // Sends command -46 with a single byte of 0, the counterpart of addPoint's leading 1. The
        // wait dialog opens after the send.
        Message msg = new Message(-46);
        try
        {
            msg.writer().writeByte(0);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
        InfoDlg.showWait();
    }

    /// <summary>
    /// Sends command 99 with an empty body.
    /// </summary>
    public void charactorInfo()
    {
        Message msg = new Message(99);
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends command 114 describing the client: Main.clientType and mGraphics.zoomLevel as bytes,
    /// then MyMidlet.version as a string. All three are read from static state at the moment of the
    /// call.
    /// </summary>
    public void platform_request()
    {
        Message msg = new Message(114);
        try
        {
            msg.writer().writeByte(Main.clientType);
            msg.writer().writeByte(mGraphics.zoomLevel);
            msg.writer().writeUTF(MyMidlet.version);
            CRes.outz("----------------gui version " + MyMidlet.version + " ,zoomlevel=" + mGraphics.zoomLevel);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /**
     * @param action 0: Trang bị nv4: lấy vip item ra 5: remove item Vip
     */
    public void vip_equip(sbyte action, int dbKey)
    {
        CRes.outz("GUI + " + action);
        // Command -2 always carries the action byte and then dbKey as an int, whatever the action
        // is.
        Message msg = new Message(-2);
        try
        {
            msg.writer().writeByte(action);
            msg.writer().writeInt(dbKey);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /* get Clan List Req*/
    public void clanRequest()
    {
        // Sends command -108 with an empty body. clanInfo sends the same command with a short id,
        // so the two requests differ only in body length.
        Message msg = new Message(-108);
        session.sendMessage(msg);
    }

    /* get Top Clan*/
    public void topClan()
    {
        // Sends command -117 with an empty body.
        Message msg = new Message(-117);
        session.sendMessage(msg);
    }

    /*getClanICon*/
    public void getClanIcon(short id)
    {
        // An id of 0 or -1 returns at once, with no request and no callback.
        if ((id == 0) || (id == -1))
        {
            return; // khong co icon
        }

        Image img = null;
        // A cached icon in CCanvas.iconMn goes straight to GameLogicHandler.onGetImage, and no
        // message is sent. Only a cache miss reaches the request below.
        if (CCanvas.iconMn.isExist(id))
        {
            CRes.outz("tim thay icon");
            img = CCanvas.iconMn.getImage(id);
            GameLogicHandler.gI().onGetImage(id, img);
            return;
        }
        CRes.outz("request icon");
        // On a cache miss, sends command 115 with the icon id as a short.
        Message msg = new Message(115);
        try
        {
            msg.writer().writeShort(id);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /* get Clan Info*/
    public void clanInfo(short id)
    {
        CRes.outz("get Clan Info");
        // Same command as clanRequest, but carrying the clan id as a short.
        Message msg = new Message(-108);
        try
        {
            msg.writer().writeShort(id);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /* getClanMember Req*/
    public void clanMember(sbyte page, short id)
    {
        // Sends command -105 with the page byte before the short id. clanMember(int) sends the
        // same command with only an int id.
        CRes.outz("get Clan member");
        Message msg = new Message(-105);
        try
        {
            msg.writer().writeByte(page);
            msg.writer().writeShort(id);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    public void chatTeam(string mess)
    {
        // Command 123 carries the team message text as its only field.
        Message msg = new Message(123);

        try
        {
            msg.writer().writeUTF(mess);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends command 126 with the id as a short. Unlike getClanIcon, it does not check a cache
    /// first.
    /// </summary>
    public void getMaterialIcon(short id)
    {
        CRes.outz("get material icon " + id);
        Message msg = new Message(126);
        try
        {
            msg.writer().writeShort(id);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends command -18 with the id and action bytes. Only action 2 appends the level byte. For
    /// example, (3, 2, 5) sends 3, 2, 5, while (3, 1, 5) sends 3, 1.
    /// </summary>
    public void getFomula(sbyte id, sbyte action, sbyte level)
    {
        CRes.outz("get fomula");
        Message msg = new Message(-18);
        try
        {
            msg.writer().writeByte(id);
            msg.writer().writeByte(action);
            if (action == 2)
            {
                msg.writer().writeByte(level);
            }
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    public void imbue(sbyte type, sbyte itemCount, int[] id, sbyte[] nSelect)
    {
        Message msg = new Message(17);
        try
        {
            // Type 0 sends itemCount followed by itemCount pairs of an int id and a selection byte, so both
            // arrays need at least itemCount entries. Type 1 sends only the type byte. Any other type
            // sends an empty body.
            if (type == 0)
            {
                msg.writer().writeByte(type);
                msg.writer().writeByte(itemCount); // so Item
                CRes.outz("Num= " + itemCount);
                // For example, type 0 with itemCount 2, id {10, 11} and nSelect {1, 0} sends 0, 2,
                // 10, 1, 11, 0.
                for (int i = 0; i < itemCount; i++)
                {
                    msg.writer().writeInt(id[i]);
                    msg.writer().writeByte(nSelect[i]);
                    CRes.outz("ID= " + id[i]);
                }
            }
            if (type == 1)
            {
                msg.writer().writeByte(type);
            }
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends command -3 with the action byte. Only action 1 appends the money type, the id and the
    /// count, one byte each.
    /// </summary>
    public void getShopLinhtinh(sbyte action, sbyte typeMoney, sbyte id,
			sbyte num)
    {
        Message msg = new Message(-3);
        try
        {
            msg.writer().writeByte(action);
            if (action == 1)
            {
                msg.writer().writeByte(typeMoney);
                msg.writer().writeByte(id);
                msg.writer().writeByte(num);
            }
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /// <summary>
    /// Sends the same empty command -4 as disconnect.
    /// </summary>
    public void signOut()
    {
        Message msg = new Message(-4);
        session.sendMessage(msg);
    }

    public void changeRoomName()
    {
        // Sends command -19 with an empty body.
        Message msg = new Message(-19);
        session.sendMessage(msg);
    }

    /// <summary>
    /// Follows the getShopLinhtinh layout under command -12: the action byte, plus the money and id
    /// bytes for action 1 only.
    /// </summary>
    public void getShopBietDoi(sbyte action, sbyte money, sbyte id)
    {
        Message msg = new Message(-12);
        try
        {
            msg.writer().writeByte(action);
            if (action == 1)
            {
                msg.writer().writeByte(money);
                msg.writer().writeByte(id);
            }
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        session.sendMessage(msg);
    }

    /**
	 * request for Bảng xếp hạng
	 *
	 * @param type
	 * @param page
	 */
    public void bangxephang(sbyte type, int page)
    {
        CRes.outz("request list : page= " + page);
        // Command -14 carries the type byte, then the page passed to writeByte.
        Message msg = new Message(-14);
        try
        {
            msg.writer().writeByte(type);
            msg.writer().writeByte(page);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /**
	 * request Lucky Gift
	 */
    public void luckGift(sbyte id)
    {
        CRes.outz("Send Lucky Gift");
        // Command -17 carries the single id byte.
        Message msg = new Message(-17);
        try
        {
            msg.writer().writeByte(id);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /**
	 * request Mission
	 *
	 * @param type
	 * @param id: id mission
	 */
    public void mission(sbyte type, sbyte id)
    {
        CRes.outz("Get mission");
        // Command -23 carries the type byte. Only type 1 appends the mission id byte.
        Message msg = new Message(-23);
        try
        {
            msg.writer().writeByte(type);
            if (type == 1)
            {
                msg.writer().writeByte(id);
            }
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /**
	 * Input some money to finish mission
	 *
	 * @param type
	 * @param money
	 */
    public void inputMoney(sbyte type, int money)
    {
        CRes.outz("Gop tien " + type + " soluong= " + money);
        // Command -21 carries the type byte, then the amount as an int.
        Message msg = new Message(-21);
        try
        {
            msg.writer().writeByte(type);
            msg.writer().writeInt(money);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /**
	 * get more day for item time
	 *
	 * @param action
	 * @param id
	 */
    public void get_more_day(sbyte action, int id)
    {
        CRes.outz("Gia han");
        // Command -25 carries the action byte, then the item id as an int.
        Message msg = new Message(-25);
        try
        {
            msg.writer().writeByte(action);
            msg.writer().writeInt(id);
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    /**
	 * request detail of effects
	 *
	 * @param id
	 */
    public void getEffData(short id)
    {
        // Sends command -112 with the effect id as a short. The Message is built and sent inside
        // the try block and released in finally.
        CRes.outz("gui eff id");
        Message msg = null;
        try
        {
            msg = new Message(-112);
            msg.writer().writeShort(id);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /**
	 * requires Data
	 */
    public void requestData()
    {
        CRes.outz("REQUEST DATA");
        // Sends an empty command -31. requestBig, requestBackground, requesItem and requestMapData
        // also send empty requests, using -60, -55, -32 and -38, and loadDataOk sends -37.
        Message msg = new Message(-31);
        session.sendMessage(msg);
        msg.cleanup();
    }

    public void requestBig()
    {
        CRes.outz("REQUEST BIG");
        Message msg = new Message(-60);
        session.sendMessage(msg);
        msg.cleanup();
    }

    public void requestBackground()
    {
        CRes.outz("REQUEST BACK GROUND");
        Message msg = new Message(-55);
        session.sendMessage(msg);
        msg.cleanup();
    }

    public void requesItem()
    {
        CRes.outz("REQUEST ITEM");
        Message msg = new Message(-32);
        session.sendMessage(msg);
        msg.cleanup();
    }

    public void loadDataOk()
    {
        CRes.outz("loadDataOk");
        Message msg = new Message(-37);
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command -44 with the type and id bytes. getItem uses the same two-byte layout under
    /// -47, and sendNPCMenu also uses -47 but with a single index byte.
    /// </summary>
    public void moveItem(sbyte type, sbyte id)
    {
        CRes.outz("get +" + type + " id= " + id);
        Message msg = null;
        try
        {
            /*
			 * -5: Weapon
			 * -6: Body
			 * -7: Leg
			 */
            msg = new Message(-44);
            msg.writer().writeByte(type);
            msg.writer().writeByte(id);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {

            msg.cleanup();
        }
    }

    public void getItem(sbyte type, sbyte id)
    {
        CRes.outz("get +" + type + " id= " + id);
        Message msg = null;
        try
        {
            /*
			 * -5: Weapon
			 * -6: Body
			 * -7: Leg
			 */
            msg = new Message(-47);
            msg.writer().writeByte(type);
            msg.writer().writeByte(id);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sends command -40 with the bullet id as a short.
    /// </summary>
    public void getBull(short id)
    {
        CRes.outz("GET BULL ID " + id);
        Message msg = null;
        try
        {
            msg = new Message(-40);
            msg.writer().writeShort(id);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /**
	 * ok request to start game
	 */
    public void startGameOk()
    {
        Message msg = null;
        try
        {
            // Sends command -67 with an empty body. It is created inside the try block so that
            // finally releases it after the send.
            msg = new Message(-67);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /**
	 * request Map Geo Data
	 */
    public void requestMapData()
    {
        CRes.outz("REQUEST DATA");
        Message msg = new Message(-38);
        session.sendMessage(msg);
        msg.cleanup();
    }

    /// <summary>
    /// Sends command -99 with the name string, then six shorts in argument order, t1 to t6. This is
    /// the same order the log line below labels.
    /// </summary>
    public void createChar(string name, short t1, short t2, short t3,
			short t4, short t5, short t6)
    {
        CRes.outz("CREATE CHAR");
        Message msg = new Message(-99);
        try
        {
            msg.writer().writeUTF(name);
            msg.writer().writeShort(t1);
            msg.writer().writeShort(t2);
            msg.writer().writeShort(t3);
            msg.writer().writeShort(t4);
            msg.writer().writeShort(t5);
            msg.writer().writeShort(t6);
            CRes.outz("name= " + name + " head" + t1 + " leg " + t2 + " body"
                + t3 + " wing" + t4 + "weapon " + t5 + " balo " + t6);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /*
	 * index: 0-weapon, 1-body, 2-leg, page numbaer current tab
	 */
    public void requestTab(sbyte index, sbyte page)
    {
        // Command -43 carries the tab index byte, then the page byte. Both the send and the wait
        // dialog sit inside the try block, so the dialog opens only when the send returns
        // normally.
        CRes.outz("request tab " + index + " page= " + page);
        Message msg = new Message(-43);
        try
        {
            msg.writer().writeByte(index);
            msg.writer().writeByte(page);
            session.sendMessage(msg);
            InfoDlg.showWait();
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /*
	 * gui menu giao tiep
	 */
    public void sendNPCMenu(sbyte index)
    {
        // Command -47 carries one index byte, and the wait dialog opens after the send.
        CRes.outz(">> Gui menu giao tiep");
        Message msg = new Message(-47);
        try
        {
            msg.writer().writeByte(index);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        InfoDlg.showWait();
        msg.cleanup();
    }

    public void sellItemInBag(sbyte index)
    {
        // Command -48 carries the bag index, and the wait dialog opens after the send.
        CRes.outz(">> ban item tai vi tri " + index);
        Message msg = new Message(-48);
        try
        {
            msg.writer().writeByte(index); // gửi index trong bag
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        InfoDlg.showWait();
        msg.cleanup();
    }

    /// <summary>
    /// Shares command 26 with useItem and useItemInBody. Here the trailing byte is 1, so the body
    /// is two bytes long.
    /// </summary>
    public void useItemInBag(sbyte index)
    {
        CRes.outz(">> su dung item trong BAG tai vi tri " + index);
        Message msg = new Message(26);
        try
        {
            msg.writer().writeByte(index); // gửi index trong bag
            msg.writer().writeByte(1); // 1 để chỉ là thao tác trong bag
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        InfoDlg.showWait();
        msg.cleanup();
    }

    /// <summary>
    /// Same two-byte layout as useItemInBag, but with a trailing byte of 0.
    /// </summary>
    public void useItemInBody(sbyte index)
    {
        CRes.outz(">> su dung item trong BODY tai vi tri " + index);
        Message msg = new Message(26);
        try
        {
            msg.writer().writeByte(index); // gửi index trong body
            msg.writer().writeByte(0); // 0 để chỉ là thao tác trong body
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        InfoDlg.showWait();
        msg.cleanup();
    }

    /// <summary>
    /// Uses requestEmptyRoom's command -28 with a fixed type byte of 3, followed by the password
    /// string. requestEmptyRoom itself never writes a string after type 3.
    /// </summary>
    public void joinRoomWithPass(string pass)
    {
        Message msg = new Message(-28);
        try
        {
            msg.writer().writeByte(3);
            msg.writer().writeUTF(pass);
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        InfoDlg.showWait();
        msg.cleanup();
    }

    /**
     * GUI thong tin kham nam ID AO in Bag ( index trong bag)
     * @param idItem
     * @param idNgoc1
     * @param idNgoc2
     * @param idNgoc3
     */
    public void khamNam(int idItem, int idNgoc1, int idNgoc2, int idNgoc3)
    {
        // Command -65 starts with the item byte. Each of the three later ids is written only when
        // it is not -1, so the body is one to four bytes and a skipped id moves later ones
        // forward. For example, (5, 2, -1, 7) sends 5, 2, 7, the same bytes as (5, 2, 7, -1).
        Message msg = new Message(-65);
        try
        {
            msg.writer().writeByte(idItem); // gui id ao
            if (idNgoc1 != -1)
            {
                msg.writer().writeByte(idNgoc1); //gui id ngoc 1
            }
            if (idNgoc2 != -1)
            {
                msg.writer().writeByte(idNgoc2); // gui id ngoc 2
            }
            if (idNgoc3 != -1)
            {
                msg.writer().writeByte(idNgoc3); // gui id ngoc 3
            }
        }
        catch (System.IO.IOException e)
        {
        }
        session.sendMessage(msg);
        InfoDlg.showWait();
        msg.cleanup();
    }

    /// <summary>
    /// Command -92 carries a count byte from holeInfo.size(), then for each element its map id, x
    /// and y as shorts and the hole type as a byte. Every element has to be an
    /// Assets.src.map.HoleInfo, because each one is cast. A failed cast is not an IOException, so
    /// it leaves the method before the send.
    /// </summary>
    public void holeInfo(MyVector holeInfo)
    {
        Message msg = new Message(-92);
        try
        {
            CRes.outz("so lo duc " + holeInfo.size());
            msg.writer().writeByte(holeInfo.size());
            for (int i = 0; i < holeInfo.size(); i++)
            {
                Assets.src.map.HoleInfo hole = (Assets.src.map.HoleInfo)holeInfo.elementAt(i);
                msg.writer().writeShort(hole.mapID);
                msg.writer().writeShort(hole.x);
                msg.writer().writeShort(hole.y);
                msg.writer().writeByte(hole.holeType);
                CRes.outz("da gui hole map " + hole.mapID + " x= " + hole.x + " y= " + hole.y + " type= " + hole.holeType);
            }
        }
        catch (System.IO.IOException e)
        {

        }
        session.sendMessage(msg);
        msg.cleanup();
    }

    public void clanImage(sbyte iD)
    {
    }

    /// <summary>
    /// Command -106 starts with the type byte. Type 0 appends the text, type 2 appends the clan id
    /// as an int, and any other type sends the type byte alone.
    /// </summary>
    public void clanMessage(int type, string text, int clanID)
    {
        Message msg = null;
        try
        {
            CRes.outz("CLAN MESSAGE type= " + type);
            msg = new Message(-106);
            msg.writer().writeByte(type);
            if (type == 0)
            {
                msg.writer().writeUTF(text);
            }
            if (type == 2)
            {
                msg.writer().writeInt(clanID);
            }
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    public void leaveClan()
    {
        CRes.outz("LEAVE CLAN");
        Message msg = null;
        try
        {
            // Sends command -109 with an empty body.
            msg = new Message(-109);

            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Command -103 starts with the action byte. Actions 2 and 4 append id as a short and then
    /// text, and every other action appends the page byte instead. For example, (2, 12, "hi", 0)
    /// sends 2, 12, "hi", while (1, 12, "hi", 3) sends 1, 3.
    /// </summary>
    public void getClan(sbyte action, short id, string text, sbyte page)
    {
        CRes.outz("get clan + " + id);
        Message msg = null;
        try
        {
            msg = new Message(-103);
            msg.writer().writeByte(action);
            if ((action == 2) || (action == 4))
            {
                msg.writer().writeShort(id);
                msg.writer().writeUTF(text);
                CRes.outz("SEND SLOGAN= " + text);
            }
            else
            {
                msg.writer().writeByte(page);
            }
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Command -113 carries the search text as its only field.
    /// </summary>
    public void searchClan(string text)
    {
        CRes.outz("send SEARCH CLAN " + text);
        Message msg = null;
        try
        {
            msg = new Message(-113);
            msg.writer().writeUTF(text);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Command -104 carries the clan id as an int, before the action byte.
    /// </summary>
    public void joinClan(int id, sbyte action)
    {
        CRes.outz("JOIN CLAN " + id);
        Message msg = null;
        try
        {
            msg = new Message(-104);
            msg.writer().writeInt(id);
            msg.writer().writeByte(action);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    public void clanDonate(int id)
    {
    }

    /// <summary>
    /// Command -111 starts with the action byte. Action 0 appends the player id, actions 1 and 2
    /// append the clan id and then the code, and any other action sends the action byte alone.
    /// </summary>
    public void clanInvite(sbyte action, int playerID, int clanID, int code)
    {
        CRes.outz("invite action = " + action + "layerid= " + playerID
            + " clanID= " + clanID + " code= " + code);
        Message msg = null;
        try
        {
            msg = new Message(-111);
            msg.writer().writeByte(action);
            if (action == 0)
            {
                msg.writer().writeInt(playerID);
            }
            if ((action == 1) || (action == 2))
            {
                msg.writer().writeInt(clanID);
                msg.writer().writeInt(code);
            }
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sends the empty command 2, which is separate from the -4 that disconnect and signOut send.
    /// </summary>
    public void logout()
    {
        CRes.outz("LOGOUT");
        Message msg = null;
        try
        {
            msg = new Message(2);

            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Command -118 carries the page byte.
    /// </summary>
    public void shopClan(sbyte page)
    {
        CRes.outz("shop clan page " + page);
        Message msg = null;
        try
        {
            msg = new Message(-118);
            msg.writer().writeByte(page);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    public void clanStatus()
    {
        // Sends command -119 with an empty body.
        Message msg = new Message(-119);
        session.sendMessage(msg);
    }

    /*
	 * send Check AD status
	 */
    public void checkAd(sbyte status)
    {
        Message msg = null;
        try
        {
            // Command 121 carries only the status byte.
            msg = new Message(121);
            msg.writer().writeByte(status); // status: 0: show ad, ad dang chay; 1: request end, request end dang chay;
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Command -91 carries the action byte, then the index byte.
    /// </summary>
    public void focusSkill(sbyte action, sbyte index)
    {
        Message msg = null;
        try
        {
            msg = new Message(-91);
            msg.writer().writeByte(action);
            msg.writer().writeByte(index);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /*
	 * get achievement data
	 */
    public void viewAchievement()
    {
        Message msg = null;
        try
        {
            // Command 88 with sub-action 0 and nothing after it. nhanAchievement uses command 88
            // with sub-action 1 followed by the id.
            msg = new Message(88);
            msg.writer().writeByte(0);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /*
	 * receive reward achievement
	 */
    public void nhanAchievement(sbyte id)
    {
        Message msg = null;
        try
        {
            // Sub-action 1 of command 88, followed by the achievement id byte.
            msg = new Message(88);
            msg.writer().writeByte(1);
            msg.writer().writeByte(id);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Command -98 groups many requests behind a leading sub-action byte. Here it is 0. leaveRPG
    /// uses 1, moveRPG 2, chatRPG 3, invite 4, invite_ok 5, openUIZone 7, requestChangeZone 8,
    /// giaodich 9, openMenu 11, menu and confirmMenu 12, tienSi 13, giftCode and the filter
    /// requests 14, and repairAllItem 16.
    /// </summary>
    public void joinRPG()
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(0);
            // canh bao vao RPG
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 2, followed by x and y. The int arguments go through writeShort.
    /// </summary>
    public void moveRPG(int x, int y)
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(2);
            // di chuyen
            msg.writer().writeShort(x);
            msg.writer().writeShort(y);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 3, followed by the chat text.
    /// </summary>
    public void chatRPG(string text)
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(3);
            // chat
            msg.writer().writeUTF(text);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 4 with the chair byte. invite_ok sends sub-action 5 with nothing after it.
    /// </summary>
    public void invite(sbyte chair)
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(4);
            msg.writer().writeByte(chair);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    public void invite_ok()
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(5);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 1 with no further fields.
    /// </summary>
    public void leaveRPG()
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(1);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    public void getPlayerMenu(int playerID)
    {
    }

    /// <summary>
    /// Sub-action 9, then the action byte, then fields that depend on the action. Actions 0 and 1
    /// add the player id, action 2 adds the index byte and the amount as an int, action 4 adds the
    /// bag index, and other actions add nothing. For example, (2, 0, 1, 500) sends 9, 2, 1, 500.
    /// </summary>
    public void giaodich(sbyte action, int playerID, sbyte index, int amount)
    {
        CRes.outz("giao dich action = " + action);
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(9);
            msg.writer().writeByte(action);
            if ((action == 0) || (action == 1))
            {
                msg.writer().writeInt(playerID);
            }
            if (action == 2)
            {
                CRes.outz("gui len indxe =" + index + " num= " + amount);
                msg.writer().writeByte(index);
                //- index neu la tien  : 0 : xu - 1 : luong - 2: hp
                msg.writer().writeInt(amount);
            }
            if (action == 4)
            {
                msg.writer().writeByte(index); // - index : thi index trong bag cua user trao doi
            }
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 7 with no further fields.
    /// </summary>
    public void openUIZone()
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(7);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    public void requestChangeZone(int zoneId, int indexUI)
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(8);
            // zoneId is passed to writeByte after sub-action 8.
            msg.writer().writeByte(zoneId);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 14, followed by the code string.
    /// </summary>
    public void giftCode(string code)
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(14); // gift code
            msg.writer().writeUTF(code); // gui code
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 13, then the action byte. The index byte follows only for actions other than 0.
    /// </summary>
    public void tienSi(int action, int index)
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(13); // tien sy

            msg.writer().writeByte(action);
            if (action != 0)
            {
                msg.writer().writeByte(index);
            }
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 11, followed by the NPC id as a short.
    /// </summary>
    public void openMenu(int npcId)
    {
        CRes.outz("npc id" + npcId);
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(11);
            msg.writer().writeShort(npcId);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 12, followed by the npc, menu and option ids as one byte each. confirmMenu also
    /// sends sub-action 12, but with a single selection byte.
    /// </summary>
    public void menu(int npcId, int menuId, int optionId)
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(12);
            msg.writer().writeByte(npcId);
            msg.writer().writeByte(menuId);
            msg.writer().writeByte(optionId);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    public void confirmMenu(sbyte select)
    {
        CRes.outz("confirme menu=" + select);
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(12); // menu
            msg.writer().writeByte(select); // confirm menu
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 14 with selector 0. chooseMapFilter sends selector 1 when chon is true and 2
    /// otherwise, then the chosen index.
    /// </summary>
    public void requestMapFilter()
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(14);
            // map filter
            msg.writer().writeByte(0);

            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    public void chooseMapFilter(bool chon, sbyte select)
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(14);
            // map filter
            msg.writer().writeByte(chon ? 1 : 2);

            msg.writer().writeByte(select);

            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 14 with selector 3. chooseMoneyFilter sends 4 when chon is true and 5 when it is
    /// false, then the chosen index.
    /// </summary>
    public void requestMoneyFilter()
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(14);
            msg.writer().writeByte(3);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    public void chooseMoneyFilter(bool chon, sbyte select)
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(14);
            msg.writer().writeByte((chon == false) ? 5 : 4);
            msg.writer().writeByte(select);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Command -126 carries the player id as an int.
    /// </summary>
    public void viewPlayerInfo(int IDDB)
    {
        Message msg = null;
        try
        {
            msg = new Message(-126);
            msg.writer().writeInt(IDDB);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sub-action 16 with no further fields.
    /// </summary>
    public void repairAllItem()
    {
        Message msg = null;
        try
        {
            msg = new Message(-98);
            msg.writer().writeByte(16);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Command 43 carries nine strings in parameter order, day first and name last.
    /// </summary>
    public void charInfo(string day, string month, string year, string address, string cmnd, string dayCmnd, string noiCapCmnd, string sdt, string name)
    {
        Message msg = null;
        try
        {
            msg = new Message(43);
            msg.writer().writeUTF(day);
            msg.writer().writeUTF(month);
            msg.writer().writeUTF(year);
            msg.writer().writeUTF(address);
            msg.writer().writeUTF(cmnd);
            msg.writer().writeUTF(dayCmnd);
            msg.writer().writeUTF(noiCapCmnd);
            msg.writer().writeUTF(sdt);
            msg.writer().writeUTF(name);

            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

    /// <summary>
    /// Sends command 119 with an empty body.
    /// </summary>
    public void openChest()
    {
        Message msg = null;
        try
        {
            msg = new Message(119);
            session.sendMessage(msg);
        }
        catch (Exception e)
        {
            e.StackTrace.ToString();
        }
        finally
        {
            msg.cleanup();
        }
    }

}
