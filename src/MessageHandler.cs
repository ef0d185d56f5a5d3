/*
 * Turns each server message into client state. onMessage switches on the signed command byte,
 * reads that command's fields from msg.reader() in a fixed order, and then either writes them into
 * static screens, panels and player tables or passes them to gameLogicHandler. Every read consumes
 * bytes, so each branch must read exactly the fields the server wrote, in the same order; one
 * missing or extra read shifts every later field. Any exception ends the current message and is
 * logged with its command number. Dialog commands created by the handlers come back through
 * perform, and setGameLogicHandler must run before any message that calls gameLogicHandler.
 */
using System;
using Assets.src.e;
using UnityEngine;

/// <summary>
/// The single instance is reached through gI. It has two roles: it receives connection events, and
/// it is the listener that dialog and menu Commands built in onMessage point at, using action ids
/// 1001 to 1007 (handled in perform). Apart from gameLogicHandler, the class keeps all its state in
/// static fields, so every caller shares it.
/// </summary>
public class MessageHandler : IActionListener, IMessageHandler
{
    /// <summary>
    /// Receives parsed results for login, chat, friends, kicks, rankings, invites and similar
    /// commands. Only setGameLogicHandler assigns it, so it stays null until that call. Before
    /// then, any case that calls it throws into the outer catch of onMessage and that message is
    /// dropped after being logged.
    /// </summary>
    public IGameLogicHandler gameLogicHandler;

    /// <summary>
    /// Backing field for gI. It is created on the first gI call and never cleared inside this
    /// class.
    /// </summary>
    protected static MessageHandler instance;

    public static bool isStopReadMessage;

    /// <summary>
    /// Raised by onConnectOK. Nothing in this class lowers it again, so whoever reads it is
    /// responsible for resetting it.
    /// </summary>
    public static bool isLoadingDataWhenConnecOK;

    /// <summary>
    /// Raised by onConnectionFail and, like the other two connection flags, never cleared here.
    /// </summary>
    public static bool isLoadingDataWhenConnecFail;

    /// <summary>
    /// Raised by onDisconnected and never cleared within this class.
    /// </summary>
    public static bool isLoadingDataWhenDisconnected;

    /// <summary>
    /// Holds mSystem.currentTimeMillis() as captured while the login-success message (command 3) is
    /// parsed. That is the only place in this file that writes it.
    /// </summary>
    public static long currt;

    /// <summary>
    /// Set to true when a match starts (command 20). The first next-turn message (command 24)
    /// clears it, and if the game screen is current at that moment it also closes the open dialog.
    /// Later turns leave dialogs alone because the flag is then false.
    /// </summary>
    public static bool nextTurnFlag = false;

    public static bool lag = false;

    public static object LOCK = new object();

    public static int dem = 0;

    public static bool isDemo;

    /// <summary>
    /// Creates the instance lazily on the first call and returns that same object on every later
    /// call.
    /// </summary>
    public static MessageHandler gI()
    {
        if (instance == null)
        {
            instance = new MessageHandler();
        }

        return instance;
    }

    /// <summary>
    /// Connection callback. It logs the event and raises isLoadingDataWhenConnecOK. Any follow-up
    /// work belongs to code that reads the flag, not to this method.
    /// </summary>
    public void onConnectOK()
    {
        CRes.outz("connect ok");
        isLoadingDataWhenConnecOK = true;
    }

    /// <summary>
    /// Failure callback. It logs the event and raises isLoadingDataWhenConnecFail. It does not
    /// change any other state.
    /// </summary>
    public void onConnectionFail()
    {
        CRes.outz("connect fail");
        isLoadingDataWhenConnecFail = true;
    }

    /// <summary>
    /// Disconnect callback. It logs the event and raises isLoadingDataWhenDisconnected. Reconnect
    /// handling is not started from here.
    /// </summary>
    public void onDisconnected()
    {
        CRes.outz("connect onDisconnected");
        isLoadingDataWhenDisconnected = true;
    }

    /// <summary>
    /// Rebuilds the item option table and the item template store from a stream. The layout is: a
    /// version byte, an option count byte, then a name string and a type byte per option, then a
    /// short item count, then nine fields per item. It is fed either a live payload (command -32)
    /// or the bytes cached under dataItem (command -30), so both sources must share this exact
    /// layout, starting at the version byte.
    /// </summary>
    private void createItem(myReader d)
    {
        // The version is saved as vcItem before anything else is parsed. Command -30 later
        // compares the server's vItem against this stored value to decide whether to request items
        // again.
        GameScr.vcItem = d.readByte();
        Rms.saveRMSInt("vcItem", GameScr.vcItem);
        // Empties the template store first. Otherwise templates from an older data set would
        // remain next to the newly added ones whenever the new set is smaller.
        ItemTemplates.itemTemplates.clear();
        // The option count is a signed byte, so the stream can describe at most 127 options. A
        // byte above 127 arrives negative, and allocating the array would then throw.
        GameScr.iOptionTemplates = new ItemOptionTemplate[d.readByte()];
        for (int j = 0; j < GameScr.iOptionTemplates.Length; j++)
        {
            GameScr.iOptionTemplates[j] = new ItemOptionTemplate();
            // An option's id is its position in the stream, not a value read from it. The third
            // option read therefore always gets id 2.
            GameScr.iOptionTemplates[j].id = j;
            GameScr.iOptionTemplates[j].name = d.readUTF();
            GameScr.iOptionTemplates[j].type = d.readByte();
        }

        // The item count is a short, so up to 32767 templates can follow. Each template id below
        // is the loop index cast to short.
        int nItem = d.readShort();
        CRes.outz("nItem template= " + nItem);
        for (int i = 0; i < nItem; i++)
        {
            // C# evaluates arguments left to right, so these reads happen in stream order: two
            // bytes, two strings, two bytes, then two shorts. The template id comes from the loop
            // index, and the last argument is always false.
            ItemTemplates.add(new ItemTemplate((short)i, d.readByte(), d.readByte(), d.readUTF(), d.readUTF(), d.readByte(), d.readByte(), d.readShort(), d.readShort(), false));
        }
    }

    /// <summary>
    /// Parses one clan message record and stores it through ClanMessage.addMessage at the given
    /// index. Command -106 passes 0 for a single new message; command -108 passes -1 for each
    /// record of the initial list. The method also sets GameScr.isNewClanMessage, which ends true
    /// only for certain record types and only while the game screen is current without the clan
    /// panel (type 21) shown. Exceptions are caught here rather than reaching onMessage's handler.
    /// </summary>
    public void readClanMsg(Message msg, int index)
    {
        try
        {
            Assets.src.player.ClanMessage clanMessage = new Assets.src.player.ClanMessage();
            // The type byte decides what follows the common fields. Type 0 carries chat text and a
            // colour; type 1 carries received and cap counts plus a last flag; type 2 carries
            // nothing more. Any other type has no tail and is stored with only the common fields.
            sbyte clanType = (clanMessage.type = msg.reader().readByte());
            clanMessage.id = msg.reader().readInt();
            clanMessage.playerId = msg.reader().readInt();
            clanMessage.playerName = msg.reader().readUTF();
            clanMessage.role = msg.reader().readByte();
            // The client adds a fixed offset of 1000000000 to the int read from the wire. For
            // example, a raw value of 500 is stored as 1000000500.
            clanMessage.time = msg.reader().readInt() + 1000000000;
            bool isLast = false;
            // The new-message flag is cleared first, so every record starts as not new. Only the
            // type branches below raise it again.
            GameScr.isNewClanMessage = false;
            if (clanType == 0)
            {
                string str = msg.reader().readUTF();
                CRes.outz("str chat " + str);
                GameScr.isNewClanMessage = true;
                // Text wider than the panel width minus 60 is wrapped into lines at the panel
                // width minus 10. With a WIDTH_PANEL of 200, text over 140 pixels wide is split
                // into 190-pixel lines. Shorter text becomes a one-element array.
                if (mFont.tahoma_7.getWidth(str) > Panel.WIDTH_PANEL - 60)
                {
                    clanMessage.chat = mFont.tahoma_7.splitFontArray(str, Panel.WIDTH_PANEL - 10);
                }
                else
                {
                    clanMessage.chat = new string[1] { str };
                }

                // The colour byte follows the text. It is read only for type 0, so the other types
                // must not carry it.
                clanMessage.color = msg.reader().readByte();
            }
            else if (clanType == 1)
            {
                // Type 1 is a request record: received count, cap, then a byte that equals 1 on
                // the last record of a batch.
                clanMessage.recieve = msg.reader().readByte();
                clanMessage.maxCap = msg.reader().readByte();
                // Only a record whose last byte is 1 raises the new-message flag. The same isLast
                // value is passed to addMessage at the end.
                isLast = msg.reader().readByte() == 1;
                if (isLast)
                {
                    GameScr.isNewClanMessage = true;
                }

                // Requests from other players get a donate option while the received count is
                // below the cap. For example, 3 of 5 keeps the option and 5 of 5 sets it to null.
                // The player's own requests are not given an option here.
                if (clanMessage.playerId != CPlayer.myPlayer.IDDB)
                {
                    if (clanMessage.recieve < clanMessage.maxCap)
                    {
                        clanMessage.option = new string[1] { L.donate() };
                    }
                    else
                    {
                        clanMessage.option = null;
                    }
                }

                // The open request view is updated only when panel.cp is non-null. The counts are
                // stored on the record either way.
                if (CCanvas.panel.cp != null)
                {
                    CCanvas.panel.updateRequest(clanMessage.recieve, clanMessage.maxCap);
                }
            }
            else if (clanType == 2 && CPlayer.myPlayer.role == 0)
            {
                // Type 2 offers cancel and receive options only to a player whose role is 0. For
                // any other role, the record is stored without options and is not flagged as new.
                GameScr.isNewClanMessage = true;
                clanMessage.option = new string[2]
                {
                L.cancel(),
                L.receive_upper()
                };
            }

            // For every record type, the new-message flag is dropped when the game screen is not
            // current, or when the clan panel (type 21) is already on show. The flag therefore
            // ends true only when the game screen is current and the clan panel is not showing.
            if (CCanvas.curScr != GameScr.instance)
            {
                GameScr.isNewClanMessage = false;
            }
            else if (CCanvas.panel.isShow && CCanvas.panel.type == 21)
            {
                GameScr.isNewClanMessage = false;
            }

            // The record is stored last, after all of its fields have been read, so addMessage
            // never sees a partly filled record.
            Assets.src.player.ClanMessage.addMessage(clanMessage, index, isLast);
        }
        catch (Exception e)
        {
            // The exception is discarded without logging. A failed record is simply not stored,
            // and the reader position is wherever the failure happened.
            e.StackTrace.ToString();
        }
    }

    /// <summary>
    /// Central dispatcher. Nothing is read before the switch, so every case starts at the first
    /// payload byte. Commands without a case are logged by number and otherwise ignored. Many cases
    /// touch CCanvas.panel, CCanvas.gameScr or CCanvas.prepareScr directly, so they require those
    /// objects to exist when the message arrives.
    /// </summary>
    public void onMessage(Message msg)
    {
        try
        {
            CRes.outz("------nhan cmd: " + msg.command);
            sbyte cmd = msg.command;
            switch (cmd)
            {
                case -89:
                    {
                        // Sets open3Hour to true only when the single byte equals 1; any other
                        // value sets it to false.
                        CCanvas.open3Hour = msg.reader().readByte() == 1;
                        break;
                    }
                case 43:
                    {
                        // Closes the current dialog. The registration screen is built only once,
                        // from the type byte of the first such message; later messages reuse that
                        // screen, so their type byte is read but not passed on.
                        CCanvas.endDlg();
                        sbyte type = msg.reader().readByte();
                        if (CCanvas.registerScr == null)
                        {
                            CCanvas.registerScr = new Assets.src.screen.RegisterScreen(type);
                        }

                        CCanvas.registerScr.show();
                        break;
                    }
                case -68:
                    {
                        // Boss action message: a byte with the acting slot, then an action byte.
                        // Actions 0 and 2 cast the entry at that slot to BigBoss, so it must be
                        // one; otherwise the cast throws and the message is dropped. Action 1
                        // needs no cast, and action 3 only updates GameScr.yToSea.
                        sbyte index = msg.reader().readByte();
                        sbyte cAction = msg.reader().readByte();
                        CRes.outz("type boss= " + cAction);
                        switch (cAction)
                        {
                            case 0:
                                {
                                    // Action 0 puts an existing boss into state 20, makes it jump
                                    // and points the camera at it. The landing list is read
                                    // afterwards even when the slot is empty.
                                    if (PM.p[index] != null)
                                    {
                                        PM.p[index].state = 20;
                                        ((Assets.src.player.BigBoss)PM.p[index]).jump();
                                        GameScr.cam.setPlayerMode(index);
                                    }

                                    // mWait is called before any landing data is read. The rest of
                                    // this payload is therefore parsed only after that call
                                    // returns.
                                    mSystem.mWait();
                                    // nb impact groups follow. Each group holds a flag byte, an
                                    // impact point and a list of players moved by that impact.
                                    sbyte nb = msg.reader().readByte();
                                    CRes.outz("n=" + nb);
                                    for (int b = 0; b < nb; b++)
                                    {
                                        sbyte fly2 = msg.reader().readByte();
                                        short x5 = msg.reader().readShort();
                                        short y5 = msg.reader().readShort();
                                        GameScr.cam.setTargetPointMode(x5, y5);
                                        // GameScr.waitting is called for the first impact only;
                                        // later impacts just add their effect and shake.
                                        if (b == 0)
                                        {
                                            GameScr.waitting();
                                        }

                                        EffecMn.addEff(new Effect(29, x5, y5, 3, 1, 1));
                                        Camera.shaking = 2;
                                        short[] xs = new short[1] { x5 };
                                        short[] ys = new short[1] { y5 };
                                        // A non-zero flag also fires a bullet of type 61, owned by
                                        // the boss slot, at the impact point. Zero means effect
                                        // and shake only.
                                        if (fly2 != 0)
                                        {
                                            GameScr.bm.bullets.addElement(new Bullet(61, xs, ys, index));
                                        }

                                        // Each moved player sets x, x2 and xToNow to the same
                                        // value, and y and yToNow to the same value, so the player
                                        // stands at the new point with no pending target
                                        // elsewhere.
                                        sbyte np7 = msg.reader().readByte();
                                        for (int l = 0; l < np7; l++)
                                        {
                                            sbyte playerIndex = msg.reader().readByte();
                                            short x6 = msg.reader().readShort();
                                            short y6 = msg.reader().readShort();
                                            // The index and both coordinates are read before the
                                            // null check. An empty slot still consumes its five
                                            // bytes, which keeps the stream aligned for the next
                                            // entry.
                                            if (PM.p[playerIndex] != null)
                                            {
                                                PM.p[playerIndex].xToNow = x6;
                                                PM.p[playerIndex].x2 = x6;
                                                PM.p[playerIndex].x = x6;
                                                PM.p[playerIndex].yToNow = y6;
                                                PM.p[playerIndex].y = y6;
                                            }
                                        }
                                    }

                                    break;
                                }
                            case 1:
                                {
                                    // Action 1 turns the boss toward the target's x and sets state
                                    // 21, but only if both slots are filled. The wait call runs
                                    // either way.
                                    sbyte targetIndex = msg.reader().readByte();
                                    if (PM.p[index] != null && PM.p[targetIndex] != null)
                                    {
                                        PM.p[index].changeDirection(PM.p[targetIndex].x);
                                        PM.p[index].state = 21;
                                    }

                                    mSystem.mWait();
                                    break;
                                }
                            case 2:
                                {
                                    // Action 2 reads a saved point, a victim index and a throw
                                    // point, all before any check. The throw point is written onto
                                    // the boss even when the victim slot is empty.
                                    short xSave23 = msg.reader().readShort();
                                    short ySave2 = msg.reader().readShort();
                                    sbyte victims2 = msg.reader().readByte();
                                    short x7 = msg.reader().readShort();
                                    short y7 = msg.reader().readShort();
                                    ((Assets.src.player.BigBoss)PM.p[index]).xTha = x7;
                                    ((Assets.src.player.BigBoss)PM.p[index]).yTha = y7;
                                    if (PM.p[victims2] != null)
                                    {
                                        CRes.outz("!!!!!!!!!!! " + x7 + " " + PM.p[victims2].x + " " + y7 + " " + PM.p[victims2].y);
                                        ((Assets.src.player.BigBoss)PM.p[index]).dAngle = CRes.angle(x7 - PM.p[victims2].x, y7 - PM.p[victims2].y);
                                        // dAngle has just been computed from the throw point minus
                                        // the victim's position. The boss then faces and moves
                                        // toward the victim's current position, enters state 22,
                                        // and stores the saved point and the victim index.
                                        PM.p[index].changeDirection(PM.p[victims2].x);
                                        PM.p[index].xToNow = PM.p[victims2].x;
                                        PM.p[index].yToNow = PM.p[victims2].y;
                                        PM.p[index].state = 22;
                                        ((Assets.src.player.BigBoss)PM.p[index]).xSave = xSave23;
                                        ((Assets.src.player.BigBoss)PM.p[index]).ySave = ySave2;
                                        ((Assets.src.player.BigBoss)PM.p[index]).chairVictim = victims2;
                                    }

                                    // waitting1000 runs whether or not the victim was found.
                                    GameScr.waitting1000();
                                    break;
                                }
                            case 3:
                                {
                                    // Action 3 carries a single short, written to GameScr.yToSea.
                                    GameScr.yToSea = msg.reader().readShort();
                                    break;
                                }
                        }

                        break;
                    }
                case -121:
                    {
                        // Opens the inventory. If the screen is wider than two panels and
                        // ModMenu.hanhTrangMoiOn() is false, the inventory and equipment appear in
                        // two side-by-side panels. Otherwise a single panel shows both.
                        InfoDlg.hide();
                        if (CCanvas.w > 2 * Panel.WIDTH_PANEL && !ModMenu.hanhTrangMoiOn())
                        {
                            CCanvas.panel.setTypeInventory();
                            CCanvas.panel.show();
                            // A new Panel is created every time for the second position, replacing
                            // any earlier panel2 object.
                            CCanvas.panel2 = new Panel();
                            CCanvas.panel2.setTypeMyEquip();
                            CCanvas.panel2.show();
                        }
                        else
                        {
                            CCanvas.panel.setTypeInventoryWithMyEquip();
                            CCanvas.panel.show();
                        }

                        break;
                    }
                case -119:
                    {
                        // Count of clan status items. A count of zero leaves the previous
                        // clansStatus array unchanged, so stale entries remain.
                        sbyte statusCount = msg.reader().readByte();
                        CRes.outz("using = " + statusCount);
                        if (statusCount != 0)
                        {
                            CCanvas.panel.clansStatus = new Item[statusCount];
                            for (int v4 = 0; v4 < statusCount; v4++)
                            {
                                short id7 = msg.reader().readShort();
                                CCanvas.panel.clansStatus[v4] = new Item();
                                // Templates are looked up by the id converted to a string key; for
                                // example, id 7 looks up "7".
                                CCanvas.panel.clansStatus[v4].template = ItemTemplates.get(id7 + "");
                                sbyte lentagion = msg.reader().readByte();
                                CRes.outz("option size= " + lentagion);
                                if (lentagion != 0)
                                {
                                    CCanvas.panel.clansStatus[v4].itemOption = new ItemOption[lentagion];
                                    for (int j4 = 0; j4 < CCanvas.panel.clansStatus[v4].itemOption.Length; j4++)
                                    {
                                        sbyte id8 = msg.reader().readByte();
                                        // Each option is a signed byte id followed by an unsigned
                                        // short value from 0 to 65535. Id -1 marks an empty option
                                        // slot: its value is read but the array entry stays null.
                                        int param4 = msg.reader().readUnsignedShort();
                                        if (id8 != -1)
                                        {
                                            CCanvas.panel.clansStatus[v4].itemOption[j4] = new ItemOption(id8, param4);
                                            // compare is recomputed after each option is added, so
                                            // the last computation reflects the full option set of
                                            // the item.
                                            CCanvas.panel.clansStatus[v4].compare = CCanvas.panel.getCompare(CCanvas.panel.clansStatus[v4]);
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
                case -118:
                    {
                        // Clan shop page: the current and maximum page come first, then an item
                        // list that replaces clansShop outright.
                        CCanvas.panel.currShopPage = msg.reader().readByte();
                        CCanvas.panel.maxShopPage = msg.reader().readByte();
                        sbyte size3 = msg.reader().readByte();
                        CRes.outz("size= " + size3 + " max= " + CCanvas.panel.maxShopPage);
                        CCanvas.panel.clansShop = new Item[size3];
                        for (int n5 = 0; n5 < size3; n5++)
                        {
                            short id9 = msg.reader().readShort();
                            CCanvas.panel.clansShop[n5] = new Item();
                            CCanvas.panel.clansShop[n5].template = ItemTemplates.get(id9 + "");
                            CCanvas.panel.clansShop[n5].buyCoin = msg.reader().readInt();
                            CCanvas.panel.clansShop[n5].buyGold = msg.reader().readInt();
                            // Coin and gold prices are stored both as ints and as formatted
                            // strings, built once here so drawing code does not need to format
                            // them again.
                            CCanvas.panel.clansShop[n5].strbuyCoin = NinjaUtil.getMoneys(CCanvas.panel.clansShop[n5].buyCoin);
                            CCanvas.panel.clansShop[n5].strbuyGold = NinjaUtil.getMoneys(CCanvas.panel.clansShop[n5].buyGold);
                            CRes.outz("xu = " + CCanvas.panel.clansShop[n5].buyCoin + " luong= " + CCanvas.panel.clansShop[n5].buyGold);
                            sbyte lent = msg.reader().readByte();
                            CRes.outz("option size= " + lent);
                            if (lent != 0)
                            {
                                CCanvas.panel.clansShop[n5].itemOption = new ItemOption[lent];
                                for (int h3 = 0; h3 < CCanvas.panel.clansShop[n5].itemOption.Length; h3++)
                                {
                                    sbyte id10 = msg.reader().readByte();
                                    int param3 = msg.reader().readUnsignedShort();
                                    if (id10 != -1)
                                    {
                                        CCanvas.panel.clansShop[n5].itemOption[h3] = new ItemOption(id10, param3);
                                        CCanvas.panel.clansShop[n5].compare = CCanvas.panel.getCompare(CCanvas.panel.clansShop[n5]);
                                    }
                                }
                            }
                        }

                        // The shop list is rebuilt and both scroll values are zeroed only when tab
                        // 2 is the current tab. Otherwise the new data just waits in clansShop.
                        if (CCanvas.panel.currentTabIndex == 2)
                        {
                            CCanvas.panel.setTabShopClans();
                            CCanvas.panel.cmtoY = (CCanvas.panel.cmy = 0);
                        }

                        // The info dialog is hidden after the data is stored, whichever tab is
                        // current.
                        InfoDlg.hide();
                        break;
                    }
                case 2:
                    {
                        // Command 2 carries no payload. During a logout, it returns to the login
                        // screen and stops. Otherwise it closes the session, clears reconnect
                        // state and starts a fresh connection through LoginScr.connect.
                        if (GameLogicHandler.isLoggingOut)
                        {
                            GameLogicHandler.gI().backToLogin();
                            break;
                        }

                        Session_ME.gI().close();
                        Session_ME.gI().clearReconnect();
                        LoginScr.connect();
                        break;
                    }
                case -111:
                    {
                        // Clan invite: sender name, clan id and role are passed to
                        // gameScr.clanInvite. CCanvas.gameScr must therefore exist when this
                        // message arrives.
                        string name8 = msg.reader().readUTF();
                        int clanId = msg.reader().readInt();
                        int role = msg.reader().readInt();
                        CCanvas.gameScr.clanInvite(name8, clanId, role);
                        break;
                    }
                case -106:
                    {
                        // One new clan message is inserted at index 0. The clan tab is rebuilt
                        // only while the panel is in message mode on panel type 21.
                        InfoDlg.hide();
                        readClanMsg(msg, 0);
                        if (CCanvas.panel.isMessage && CCanvas.panel.type == 21)
                        {
                            CCanvas.panel.initTabClans();
                        }

                        break;
                    }
                case -108:
                    {
                        CRes.outz("MY CLAN INFO");
                        InfoDlg.hide();
                        bool banghoi = false;
                        // A clan id of -1 clears the player's clan. The panel gets two tab titles,
                        // clan messages and both member lists are emptied, and the case breaks
                        // before reading anything else.
                        int clanID3 = msg.reader().readInt();
                        CRes.outz("clanId= " + clanID3);
                        if (clanID3 == -1)
                        {
                            // Two title pairs replace the four used for a clan member. tabName[21]
                            // is pointed at the same array, so both references show the same
                            // titles.
                            CCanvas.panel.banghoi = new string[2][]
                            {
                            new string[2] { "Biệt", "đội" },
                            new string[2] { "Top", "đội" }
                            };
                            CCanvas.panel.tabName[21] = CCanvas.panel.banghoi;
                            banghoi = true;
                            CPlayer.myPlayer.clan = null;
                            Assets.src.player.ClanMessage.vMessage.removeAllElements();
                            if (CCanvas.panel.member != null)
                            {
                                CCanvas.panel.member.removeAllElements();
                            }

                            if (CCanvas.panel.myMember != null)
                            {
                                CCanvas.panel.myMember.removeAllElements();
                            }

                            // In this branch, the clan panel is re-laid out only when the menu
                            // screen is current.
                            if (CCanvas.curScr == MenuScr.gI())
                            {
                                CCanvas.panel.setTypeClan();
                            }

                            break;
                        }

                        // For a clan member, tabIcon is cleared and four title pairs are
                        // installed. Command -103 creates a new TabClanIcon when it finds tabIcon
                        // null.
                        CCanvas.panel.tabIcon = null;
                        CCanvas.panel.banghoi = new string[4][]
                        {
                        new string[2] { "Biệt", "đội" },
                        new string[2] { "Top", "đội" },
                        new string[2] { "Cửa", "hàng" },
                        new string[2] { "Trạng", "thái" }
                        };
                        CCanvas.panel.tabName[21] = CCanvas.panel.banghoi;
                        // An existing Clan object is reused and overwritten field by field; a new
                        // one is created only when the player had none.
                        if (CPlayer.myPlayer.clan == null)
                        {
                            CPlayer.myPlayer.clan = new Clan();
                        }

                        CPlayer.myPlayer.clan.ID = clanID3;
                        CPlayer.myPlayer.clan.name = msg.reader().readUTF();
                        CPlayer.myPlayer.clan.slogan = msg.reader().readUTF();
                        CPlayer.myPlayer.clan.imgID = msg.reader().readShort();
                        CPlayer.myPlayer.clan.powerPoint = msg.reader().readUTF();
                        CPlayer.myPlayer.clan.leaderName = msg.reader().readUTF();
                        // Member counts are unsigned bytes (0 to 255). currMember also sets how
                        // many member records the loop below reads.
                        CPlayer.myPlayer.clan.currMember = msg.reader().readUnsignedByte();
                        CRes.outz("curr Member= " + CPlayer.myPlayer.clan.currMember + "--------------------");
                        CPlayer.myPlayer.clan.maxMember = msg.reader().readUnsignedByte();
                        CPlayer.myPlayer.role = msg.reader().readByte();
                        // myMember is replaced, not extended, so this message is a full snapshot
                        // of the roster.
                        CCanvas.panel.myMember = new MyVector("GameCanvas.panel.myMember ");
                        for (int j6 = 0; j6 < CPlayer.myPlayer.clan.currMember; j6++)
                        {
                            Assets.src.player.Member mem = new Assets.src.player.Member();
                            // Member record layout, also used by commands -107 and -105: int id,
                            // three appearance shorts, name, role byte, power text, three ints,
                            // and an int converted by NinjaUtil.getDate into the join time.
                            mem.ID = msg.reader().readInt();
                            mem.head = msg.reader().readShort();
                            mem.leg = msg.reader().readShort();
                            mem.body = msg.reader().readShort();
                            mem.name = msg.reader().readUTF();
                            mem.role = msg.reader().readByte();
                            mem.powerPoint = msg.reader().readUTF();
                            mem.donate = msg.reader().readInt();
                            mem.receive_donate = msg.reader().readInt();
                            mem.clanPoint = msg.reader().readInt();
                            mem.joinTime = NinjaUtil.getDate(msg.reader().readInt());
                            CCanvas.panel.myMember.addElement(mem);
                        }

                        // Next comes an unsigned count of clan messages. Each is parsed by
                        // readClanMsg with index -1.
                        int nclanMessgae = msg.reader().readUnsignedByte();
                        for (int abc = 0; abc < nclanMessgae; abc++)
                        {
                            readClanMsg(msg, -1);
                        }

                        // The clan level byte follows the messages. This read lands correctly only
                        // if readClanMsg consumed each message exactly.
                        CPlayer.myPlayer.clan.level = msg.reader().readByte();
                        // The clan tabs are rebuilt only while search, member view or message mode
                        // is active.
                        if (CCanvas.panel.isSearchClan || CCanvas.panel.isViewMember || CCanvas.panel.isMessage)
                        {
                            CCanvas.panel.setTabClans();
                        }

                        if (banghoi)
                        {
                            CCanvas.panel.setTypeClan();
                        }

                        break;
                    }
                case -107:
                    {
                        // Roster update. Action 0 adds a member, action 1 removes one by id,
                        // action 2 replaces one in place. The actions are tested with separate
                        // ifs, but each message carries only one action byte.
                        sbyte action = msg.reader().readByte();
                        CRes.outz("clan update action = " + action);
                        if (action == 0)
                        {
                            Assets.src.player.Member info = new Assets.src.player.Member();
                            info.ID = msg.reader().readInt();
                            info.head = msg.reader().readShort();
                            info.leg = msg.reader().readShort();
                            info.body = msg.reader().readShort();
                            info.name = msg.reader().readUTF();
                            info.role = msg.reader().readByte();
                            info.powerPoint = msg.reader().readUTF();
                            info.donate = msg.reader().readInt();
                            info.receive_donate = msg.reader().readInt();
                            info.clanPoint = msg.reader().readInt();
                            info.joinTime = NinjaUtil.getDate(msg.reader().readInt());
                            // The list is created if it is still missing, so an add can arrive
                            // before any full roster.
                            if (CCanvas.panel.myMember == null)
                            {
                                CCanvas.panel.myMember = new MyVector("ameCanvas.panel.myMember");
                            }

                            bool exist = false;
                            int i7;
                            // Finding an existing id ends onMessage through return, leaving the
                            // list unchanged; no other part of the message is processed.
                            for (i7 = 0; i7 < CCanvas.panel.myMember.size(); i7++)
                            {
                                if (((Assets.src.player.Member)CCanvas.panel.myMember.elementAt(i7)).ID == info.ID)
                                {
                                    exist = true;
                                    return;
                                }
                            }

                            if (!exist)
                            {
                                CCanvas.panel.myMember.addElement(info);
                                // The clan tab is rebuilt only when a member was actually added.
                                CCanvas.panel.initTabClans();
                            }
                        }

                        if (action == 1)
                        {
                            // Removal scans for the id and removes only the first match.
                            // currentListLength is decremented and the tab rebuilt whether or not
                            // a match was found.
                            int ID = msg.reader().readInt();
                            for (int i8 = 0; i8 < CCanvas.panel.myMember.size(); i8++)
                            {
                                Assets.src.player.Member member2 = (Assets.src.player.Member)CCanvas.panel.myMember.elementAt(i8);
                                if (ID == member2.ID)
                                {
                                    CCanvas.panel.myMember.removeElementAt(i8);
                                    break;
                                }
                            }

                            CCanvas.panel.currentListLength--;
                            CCanvas.panel.initTabClans();
                        }

                        if (action == 2)
                        {
                            Assets.src.player.Member info2 = new Assets.src.player.Member();
                            info2.ID = msg.reader().readInt();
                            info2.head = msg.reader().readShort();
                            info2.leg = msg.reader().readShort();
                            info2.body = msg.reader().readShort();
                            info2.name = msg.reader().readUTF();
                            info2.role = msg.reader().readByte();
                            info2.powerPoint = msg.reader().readUTF();
                            info2.donate = msg.reader().readInt();
                            info2.receive_donate = msg.reader().readInt();
                            info2.clanPoint = msg.reader().readInt();
                            info2.joinTime = NinjaUtil.getDate(msg.reader().readInt());
                            // Replacement keeps the member's position: the old entry is removed
                            // and the new one is inserted at the same index k4. For example, a
                            // match at index 2 is replaced at index 2.
                            for (int k4 = 0; k4 < CCanvas.panel.myMember.size(); k4++)
                            {
                                Assets.src.player.Member member = (Assets.src.player.Member)CCanvas.panel.myMember.elementAt(k4);
                                CRes.outz("my ID= " + CPlayer.myPlayer.IDDB + " memID= " + info2.ID);
                                if (member.ID == info2.ID)
                                {
                                    // If the updated member is the local player, the new role is
                                    // copied to CPlayer.myPlayer. Role checks such as the one for
                                    // clan type 2 messages in readClanMsg then use it.
                                    if (CPlayer.myPlayer.IDDB == info2.ID)
                                    {
                                        CPlayer.myPlayer.role = info2.role;
                                        CRes.outz("server tra ve role= " + CPlayer.myPlayer.role);
                                    }

                                    Assets.src.player.Member tmp = info2;
                                    CCanvas.panel.myMember.removeElement(member);
                                    CCanvas.panel.myMember.insertElementAt(tmp, k4);
                                    break;
                                }
                            }
                        }

                        break;
                    }
                case -105:
                    {
                        InfoDlg.hide();
                        // Member list of a clan. If the id is the player's own clan, myMember is
                        // rebuilt; otherwise member is. The same test is repeated for every record
                        // to choose the list.
                        int clanID2 = msg.reader().readInt();
                        if (CPlayer.myPlayer.clan != null && CPlayer.myPlayer.clan.ID == clanID2)
                        {
                            CCanvas.panel.myMember = new MyVector(".panel.member");
                        }
                        else
                        {
                            CCanvas.panel.member = new MyVector(".panel.member");
                        }

                        sbyte nmem = msg.reader().readByte();
                        CRes.outz("member lent====================================" + nmem);
                        for (int n = 0; n < nmem; n++)
                        {
                            Assets.src.player.Member member = new Assets.src.player.Member();
                            member.ID = msg.reader().readInt();
                            member.head = msg.reader().readShort();
                            member.leg = msg.reader().readShort();
                            member.body = msg.reader().readShort();
                            member.name = msg.reader().readUTF();
                            member.role = msg.reader().readByte();
                            member.powerPoint = msg.reader().readUTF();
                            member.donate = msg.reader().readInt();
                            member.receive_donate = msg.reader().readInt();
                            member.clanPoint = msg.reader().readInt();
                            member.joinTime = NinjaUtil.getDate(msg.reader().readInt());
                            if (CPlayer.myPlayer.clan != null && CPlayer.myPlayer.clan.ID == clanID2)
                            {
                                CCanvas.panel.myMember.addElement(member);
                            }
                            else
                            {
                                CCanvas.panel.member.addElement(member);
                            }
                        }

                        // The panel changes view only for another clan. On tab 0 it shows that
                        // clan's members; on tab 1 it shows the top-clan member view.
                        if (CPlayer.myPlayer.clan == null || CPlayer.myPlayer.clan.ID != clanID2)
                        {
                            if (CCanvas.panel.currentTabIndex == 0)
                            {
                                CCanvas.panel.isViewMember = true;
                                CCanvas.panel.isSearchClan = false;
                                CCanvas.panel.isMessage = false;
                                // The list length counts two rows beyond the members, so 5 members
                                // give 7.
                                CCanvas.panel.currentListLength = CCanvas.panel.member.size() + 2;
                                CCanvas.panel.initTabClansMemberForClanless();
                            }
                            else if (CCanvas.panel.currentTabIndex == 1)
                            {
                                CCanvas.panel.topClanMember = true;
                                CCanvas.panel.setTabClansTopClanMember();
                            }
                        }

                        break;
                    }
                case -113:
                    {
                        InfoDlg.hide();
                        // Clan search results. A count of zero stores the not-found report text
                        // and sets clans to null.
                        sbyte size2 = msg.reader().readByte();
                        CRes.outz("clan = " + size2);
                        if (size2 == 0)
                        {
                            CCanvas.panel.clanReport = L.cannot_find_clan();
                            CCanvas.panel.clans = null;
                        }
                        else
                        {
                            CCanvas.panel.clans = new Clan[size2];
                            CRes.outz("clan search lent= " + CCanvas.panel.clans.Length);
                            for (int k3 = 0; k3 < CCanvas.panel.clans.Length; k3++)
                            {
                                CCanvas.panel.clans[k3] = new Clan();
                                CCanvas.panel.clans[k3].ID = msg.reader().readInt();
                                CCanvas.panel.clans[k3].name = msg.reader().readUTF();
                                CCanvas.panel.clans[k3].slogan = msg.reader().readUTF();
                                CCanvas.panel.clans[k3].imgID = msg.reader().readShort();
                                CCanvas.panel.clans[k3].powerPoint = msg.reader().readUTF();
                                CCanvas.panel.clans[k3].leaderName = msg.reader().readUTF();
                                CCanvas.panel.clans[k3].currMember = msg.reader().readUnsignedByte();
                                CCanvas.panel.clans[k3].maxMember = msg.reader().readUnsignedByte();
                                // The date is kept as the raw int here; it is not converted with
                                // getDate as member join times are.
                                CCanvas.panel.clans[k3].date = msg.reader().readInt();
                            }
                        }

                        // The three view flags are set so that only search mode is on, which makes
                        // the following check true.
                        CCanvas.panel.isSearchClan = true;
                        CCanvas.panel.isViewMember = false;
                        CCanvas.panel.isMessage = false;
                        if (CCanvas.panel.isSearchClan)
                        {
                            CCanvas.panel.initTabClans();
                        }

                        break;
                    }
                case -117:
                    {
                        // Top clans. A count of zero leaves the previous topClans array unchanged.
                        sbyte size = msg.reader().readByte();
                        if (size != 0)
                        {
                            CCanvas.panel.topClans = new Clan[size];
                            for (int j5 = 0; j5 < size; j5++)
                            {
                                CCanvas.panel.topClans[j5] = new Clan();
                                CCanvas.panel.topClans[j5].rank = msg.reader().readInt();
                                CCanvas.panel.topClans[j5].ID = msg.reader().readInt();
                                CCanvas.panel.topClans[j5].name = msg.reader().readUTF();
                                CCanvas.panel.topClans[j5].slogan = msg.reader().readUTF();
                                CRes.outz("slogan = >" + CCanvas.panel.topClans[j5].slogan + "<");
                                // Slogans of 80 characters or more get a one-line display copy,
                                // taken as the first line from splitting the text at width 80.
                                // Shorter slogans leave sloganSplit at whatever a new Clan starts
                                // with.
                                if (CCanvas.panel.topClans[j5].slogan != null && !CCanvas.panel.topClans[j5].slogan.Equals(string.Empty) && CCanvas.panel.topClans[j5].slogan.Length >= 80)
                                {
                                    CRes.outz("vo day");
                                    CCanvas.panel.topClans[j5].sloganSplit = mFont.tahoma_7.splitFontArray(CCanvas.panel.topClans[j5].slogan, 80)[0];
                                }

                                CCanvas.panel.topClans[j5].imgID = msg.reader().readShort();
                                // Here the member counts are signed bytes, whereas commands -108
                                // and -113 read the same fields as unsigned. The field order also
                                // differs from those commands.
                                CCanvas.panel.topClans[j5].currMember = msg.reader().readByte();
                                CCanvas.panel.topClans[j5].maxMember = msg.reader().readByte();
                                CCanvas.panel.topClans[j5].powerPoint = msg.reader().readUTF();
                                CCanvas.panel.topClans[j5].date = msg.reader().readInt();
                                CCanvas.panel.topClans[j5].leaderName = msg.reader().readUTF();
                                CCanvas.panel.topClans[j5].level = msg.reader().readUnsignedByte();
                                CCanvas.panel.topClans[j5].percent = msg.reader().readByte();
                            }
                        }

                        break;
                    }
                case -103:
                    {
                        InfoDlg.hide();
                        // Actions 1 and 3 deliver one page of clan icons. Action 4 updates the
                        // icon and slogan of the player's own clan.
                        sbyte cAction = msg.reader().readByte();
                        CRes.outz("cAction= " + cAction);
                        if (cAction == 1 || cAction == 3)
                        {
                            CCanvas.endDlg();
                            // The icon list is emptied before the page is read, so only the
                            // current page is kept.
                            Assets.src.player.ClanImage.vClanImage.removeAllElements();
                            Assets.src.player.TabClanIcon.currPage = msg.reader().readByte();
                            Assets.src.player.TabClanIcon.maxPage = msg.reader().readByte();
                            int size = msg.reader().readUnsignedByte();
                            for (int i6 = 0; i6 < size; i6++)
                            {
                                Assets.src.player.ClanImage clanImage = new Assets.src.player.ClanImage();
                                clanImage.idImage = msg.reader().readShort();
                                CRes.outz("id icon = " + clanImage.idImage);
                                clanImage.name = msg.reader().readUTF();
                                // A negative icon id replaces the received name with
                                // TabClanIcon.clanName at the entry's position plus one; the third
                                // entry, for example, uses clanName[3].
                                if (clanImage.idImage < 0)
                                {
                                    clanImage.name = Assets.src.player.TabClanIcon.clanName[i6 + 1];
                                }

                                clanImage.xu = msg.reader().readInt();
                                clanImage.luong = msg.reader().readInt();
                                // Unknown ids are added as new images. Known ids only have their
                                // name and both prices refreshed on the stored entry.
                                if (!Assets.src.player.ClanImage.isExistClanImage(clanImage.idImage))
                                {
                                    Assets.src.player.ClanImage.addClanImage(clanImage);
                                    continue;
                                }

                                // getClanImage takes the id cast to sbyte, so ids outside -128 to
                                // 127 wrap; for example, 130 becomes -126.
                                Assets.src.player.ClanImage.getClanImage((sbyte)clanImage.idImage).name = clanImage.name;
                                Assets.src.player.ClanImage.getClanImage((sbyte)clanImage.idImage).xu = clanImage.xu;
                                Assets.src.player.ClanImage.getClanImage((sbyte)clanImage.idImage).luong = clanImage.luong;
                            }

                            if (CCanvas.panel.tabIcon == null)
                            {
                                CCanvas.panel.tabIcon = new Assets.src.player.TabClanIcon();
                            }

                            // show(false) is called on every page; changeIcon runs only for a
                            // player who is in a clan.
                            CCanvas.panel.tabIcon.show(false);
                            if (CPlayer.myPlayer.clan != null)
                            {
                                CCanvas.panel.changeIcon();
                            }
                        }

                        if (cAction == 4)
                        {
                            // Action 4 writes into CPlayer.myPlayer.clan without checking for
                            // null, so this action requires the player to be in a clan.
                            CPlayer.myPlayer.clan.imgID = msg.reader().readShort();
                            CPlayer.myPlayer.clan.slogan = msg.reader().readUTF();
                            CRes.outz("change slogan " + CPlayer.myPlayer.clan.slogan);
                        }

                        break;
                    }
                case -114:
                    {
                        CRes.outz("UPDATE CLAND ID ");
                        // Clan change for a player id. If that player is found, it gets a new Clan
                        // with the id and icon read next. A second id and icon are then read for
                        // the local player's clan whenever one exists.
                        int ID = msg.reader().readInt();
                        if (PM.getPlayerByIDDB(ID) != null)
                        {
                            PM.getPlayerByIDDB(ID).clan = new Clan();
                            PM.getPlayerByIDDB(ID).clanID = msg.reader().readInt();
                            PM.getPlayerByIDDB(ID).clan.imgID = msg.reader().readShort();
                        }

                        if (CPlayer.myPlayer.clan != null)
                        {
                            CPlayer.myPlayer.clan.ID = msg.reader().readInt();
                            CPlayer.myPlayer.clan.imgID = msg.reader().readShort();
                        }

                        break;
                    }
                case -66:
                    {
                        // Result byte for the items in arrItemGhepNgoc. A value of 1 takes the
                        // first path; anything else takes the second. Both paths only lower
                        // quantities and clear slots that run out.
                        if (msg.reader().readByte() == 1)
                        {
                            int de = 0;
                            // First path: every item whose template type is not 12 loses one. The
                            // first type-12 item loses five, and any later type-12 item loses one.
                            // Slots at zero or below become null. Example: a type-12 stack of 7
                            // drops to 2; a second type-12 stack of 1 drops to 0 and is cleared.
                            for (int j2 = 0; j2 < CPlayer.arrItemGhepNgoc.Length; j2++)
                            {
                                Item item3 = CPlayer.arrItemGhepNgoc[j2];
                                if (item3 != null)
                                {
                                    if (item3.template.type != 12)
                                    {
                                        item3.quantity--;
                                        CRes.outz("so luong bao hiem = " + item3.quantity);
                                        if (item3.quantity <= 0)
                                        {
                                            CRes.outz("vi tri thu " + j2 + " = null");
                                            CPlayer.arrItemGhepNgoc[j2] = null;
                                        }

                                        continue;
                                    }

                                    de++;
                                    if (de == 1)
                                    {
                                        item3.quantity -= 5;
                                        if (item3.quantity <= 0)
                                        {
                                            CPlayer.arrItemGhepNgoc[j2] = null;
                                        }

                                        continue;
                                    }

                                    item3.quantity--;
                                    if (item3.quantity <= 0)
                                    {
                                        CPlayer.arrItemGhepNgoc[j2] = null;
                                    }
                                }
                            }

                            break;
                        }

                        // Second path: first check whether any slot holds an item of template type
                        // 15.
                        bool find = false;
                        int p;
                        for (p = 0; p < CPlayer.arrItemGhepNgoc.Length; p++)
                        {
                            Item item4 = CPlayer.arrItemGhepNgoc[p];
                            if (item4 != null && item4.template.type == 15)
                            {
                                find = true;
                                break;
                            }
                        }

                        // Every item not of type 12 loses one. Type-12 items lose one only when no
                        // type-15 item was found. Here a slot is cleared only when the result is
                        // exactly 0. Example: with a type-15 item present, a type-12 stack of 3
                        // stays at 3.
                        for (p = 0; p < CPlayer.arrItemGhepNgoc.Length; p++)
                        {
                            Item item5 = CPlayer.arrItemGhepNgoc[p];
                            if (item5 == null)
                            {
                                continue;
                            }

                            if (item5.template.type != 12)
                            {
                                item5.quantity--;
                                if (item5.quantity == 0)
                                {
                                    CPlayer.arrItemGhepNgoc[p] = null;
                                }

                                continue;
                            }

                            if (!find)
                            {
                                item5.quantity--;
                                if (item5.quantity == 0)
                                {
                                    CPlayer.arrItemGhepNgoc[p] = null;
                                }
                            }
                        }

                        break;
                    }
                case -59:
                    {
                        // Updates MyMidlet.myInfo, creating it if missing. Action 0 reads two
                        // strings; action 1 reads a byte and hides the info dialog; action 2 reads
                        // the local player's unsigned power; action 3 reads an id and a power for
                        // another player. Actions 2 and 3 then rerun PrepareScr.calcBalance.
                        sbyte cAction4 = msg.reader().readByte();
                        if (MyMidlet.myInfo == null)
                        {
                            MyMidlet.myInfo = new CPlayer();
                        }

                        switch (cAction4)
                        {
                            case 0:
                                {
                                    MyMidlet.myInfo.KD = msg.reader().readUTF();
                                    MyMidlet.myInfo.KDA = msg.reader().readUTF();
                                    break;
                                }
                            case 1:
                                InfoDlg.hide();
                                MyMidlet.myInfo.avenger = msg.reader().readByte();
                                break;
                            case 2:
                                MyMidlet.myInfo.power = msg.reader().readUnsignedByte();
                                PrepareScr.calcBalance();
                                break;
                            case 3:
                                {
                                    int id4 = msg.reader().readInt();
                                    int power = msg.reader().readUnsignedByte();
                                    // The power byte is read before the lookup, so an unknown id
                                    // still leaves the stream aligned.
                                    if (PM.getPlayerByIDDB(id4) != null)
                                    {
                                        PM.getPlayerByIDDB(id4).power = power;
                                    }

                                    PrepareScr.calcBalance();
                                    break;
                                }
                        }

                        break;
                    }
                case -58:
                    {
                        // The user name sent by the server is saved under userAo and immediately
                        // used to log in, with an empty password and a final argument of 1, behind
                        // a wait dialog that cannot be cancelled. Command -71 clears this key on
                        // success.
                        LoginScr.gI().isLogin2 = true;
                        string guestUser = msg.reader().readUTF();
                        Rms.saveRMSString("userAo", guestUser);
                        GameService.gI().login(guestUser, string.Empty, MyMidlet.version, 1);
                        CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
                        break;
                    }
                case -60:
                    {
                        // Big data pack. Action 0 compares versions and decides whether a download
                        // is needed, action 1 starts a download, and action 2 delivers one file of
                        // it.
                        sbyte cAction5 = msg.reader().readByte();
                        switch (cAction5)
                        {
                            case 0:
                                {
                                    GameScr.vBig = msg.reader().readByte();
                                    // A data pack shipped in the build needs no download. Asked of Resources: CCanvas.loadImage
                                    // gives missing art a blank placeholder, never null.
                                    if (Resources.Load(CCanvas.cutPng(Main.res + "/x" + mGraphics.zoomLevel + "/Big0.png")) != null)
                                    {
                                        Rms.saveRMSInt("vcBig", GameScr.vBig);
                                    }

                                    // dataSize is a display string, read after the optional save
                                    // above.
                                    CCanvas.serverScreen.dataSize = msg.reader().readUTF();
                                    // The cached version is reloaded after that optional save. A
                                    // build that ships Big0.png therefore counts as up to date
                                    // whatever version was cached before.
                                    GameScr.vcBig = Rms.loadRMSInt("vcBig");
                                    CRes.outz("vBig= " + GameScr.vBig + " @@ " + CCanvas.serverScreen.dataSize + " @@ vcBig=" + GameScr.vcBig);
                                    // No download happens when the versions match or when
                                    // zoomLevel is 1. Example: vBig 5 against vcBig 4 at zoom 2
                                    // calls show2 and leaves loadScreen false.
                                    if (GameScr.vBig == GameScr.vcBig || mGraphics.zoomLevel == 1)
                                    {
                                        SmallImage.loadBigRMS();
                                        ServerListScreen.loadScreen = true;
                                        // The server screen is shown only when the login screen is
                                        // not current; loadScreen is set to true either way.
                                        if (CCanvas.curScr != LoginScr.gI())
                                        {
                                            CCanvas.serverScreen.show();
                                        }
                                    }
                                    else
                                    {
                                        ServerListScreen.loadScreen = false;
                                        CCanvas.serverScreen.show2();
                                    }

                                    break;
                                }
                            case 1:
                                {
                                    ServerListScreen.strWait = L.download();
                                    // Action 1 stores the version to save once the download
                                    // completes, and the number of files to expect, in nBig.
                                    GameScr.vcBig = msg.reader().readByte();
                                    ServerListScreen.nBig = msg.reader().readShort();
                                    break;
                                }
                            case 2:
                                {
                                    // Files that arrive while isGetData is false are skipped
                                    // without reading their bytes.
                                    if (!ServerListScreen.isGetData)
                                    {
                                        break;
                                    }

                                    string nameImage = msg.reader().readUTF();
                                    int lent = msg.reader().readInt();
                                    // The name becomes an RMS key, so it must be a single plain
                                    // file name. The declared length must be zero or more and no
                                    // larger than the bytes left in the payload. Otherwise the
                                    // file is logged and dropped without counting toward progress.
                                    if (!isPlainFileName(nameImage) || lent < 0 || lent > msg.reader().available())
                                    {
                                        CRes.outz("BIG IMAGE invalid " + nameImage + " " + lent);
                                        break;
                                    }

                                    sbyte[] data = new sbyte[lent];
                                    msg.reader().read(ref data, 0, lent);
                                    Rms.saveRMS(nameImage, data);
                                    // demPercent counts stored files, and percent is an integer
                                    // share of nBig. For example, 3 of 12 files gives 3 * 100 / 12
                                    // = 25.
                                    ServerListScreen.demPercent++;
                                    ServerListScreen.percent = ServerListScreen.demPercent * 100 / ServerListScreen.nBig;
                                    ServerListScreen.p = ServerListScreen.percent;
                                    // After the last expected file, the new version is saved,
                                    // images and the background are reloaded, and the server
                                    // screen is shown. The count must equal nBig exactly for this
                                    // to run.
                                    if (ServerListScreen.demPercent == ServerListScreen.nBig)
                                    {
                                        Rms.saveRMSInt("vcBig", GameScr.vcBig);
                                        ServerListScreen.bigOk = true;
                                        SmallImage.loadBigRMS();
                                        ServerListScreen.loadScreen = true;
                                        BackgroundNew.loadBG(0);
                                        CCanvas.serverScreen.show();
                                    }

                                    CRes.outz("BIG IMAGE");
                                    break;
                                }
                        }

                        break;
                    }
                case -57:
                    {
                        // Leaderboards. First come numc tab titles, then numc player lists.
                        // tabName[18] and arrayTopPlayer are both sized by numc, so tab s and list
                        // s always correspond.
                        sbyte numc = msg.reader().readByte();
                        CRes.outz("nTop Name= " + numc);
                        CPlayer.arrayTopPlayer = new CPlayer[numc][];
                        CCanvas.panel.tabName[18] = new string[numc][];
                        for (int v3 = 0; v3 < numc; v3++)
                        {
                            CCanvas.panel.tabName[18][v3] = new string[2];
                            CCanvas.panel.tabName[18][v3][0] = msg.reader().readUTF();
                            // The second line of each tab title is left empty.
                            CCanvas.panel.tabName[18][v3][1] = string.Empty;
                        }

                        for (int s = 0; s < numc; s++)
                        {
                            sbyte size2 = msg.reader().readByte();
                            CRes.outz("i= " + s + " top size= " + size2);
                            CPlayer.arrayTopPlayer[s] = new CPlayer[size2];
                            for (int l2 = 0; l2 < size2; l2++)
                            {
                                CPlayer.arrayTopPlayer[s][l2] = new CPlayer();
                                // Per-player layout: rank, id, name, six appearance shorts, exp,
                                // status, a rank value string and a clan icon. The level string is
                                // derived from exp immediately after exp is read.
                                CPlayer.arrayTopPlayer[s][l2].rank = msg.reader().readInt();
                                CPlayer.arrayTopPlayer[s][l2].IDDB = msg.reader().readInt();
                                CPlayer.arrayTopPlayer[s][l2].name = msg.reader().readUTF();
                                CPlayer.arrayTopPlayer[s][l2].head = msg.reader().readShort();
                                CPlayer.arrayTopPlayer[s][l2].hat = msg.reader().readShort();
                                CPlayer.arrayTopPlayer[s][l2].body = msg.reader().readShort();
                                CPlayer.arrayTopPlayer[s][l2].leg = msg.reader().readShort();
                                CPlayer.arrayTopPlayer[s][l2].wing = msg.reader().readShort();
                                CPlayer.arrayTopPlayer[s][l2].wp = msg.reader().readShort();
                                CPlayer.arrayTopPlayer[s][l2].exp = msg.reader().readInt();
                                CPlayer.arrayTopPlayer[s][l2].getStringLevel();
                                CPlayer.arrayTopPlayer[s][l2].status = msg.reader().readByte();
                                CPlayer.arrayTopPlayer[s][l2].rankValue = msg.reader().readUTF();
                                CPlayer.arrayTopPlayer[s][l2].clan = new Clan();
                                CPlayer.arrayTopPlayer[s][l2].clan.imgID = msg.reader().readShort();
                            }
                        }

                        CRes.outz("doc het");
                        InfoDlg.hide();
                        CCanvas.panel.setTypeTop();
                        CCanvas.panel.show();
                        break;
                    }
                case -92:
                    {
                        CRes.outz("LAY LAI CUC DATTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTT");
                        // Action 1 clears MM.vHoleInfo. Action 0 replaces the aMap arrays of the
                        // listed maps. Both checks run, but only one matches a given action byte.
                        sbyte cAction3 = msg.reader().readByte();
                        if (cAction3 == 1)
                        {
                            MM.vHoleInfo.removeAllElements();
                        }

                        if (cAction3 == 0)
                        {
                            sbyte mapCount = msg.reader().readByte();
                            for (int n = 0; n < mapCount; n++)
                            {
                                short mapID = msg.reader().readShort();
                                // The map id is used directly as the position in MM.maps. An int
                                // count follows, then that many ints, and changed is set once the
                                // array is filled.
                                int lent = msg.reader().readInt();
                                ((CMap)MM.maps.elementAt(mapID)).aMap = new int[lent];
                                for (int j = 0; j < lent; j++)
                                {
                                    ((CMap)MM.maps.elementAt(mapID)).aMap[j] = msg.reader().readInt();
                                }

                                ((CMap)MM.maps.elementAt(mapID)).changed = true;
                            }
                        }

                        break;
                    }
                case -30:
                    {
                        // Start-up version check. Cached versions for data, items and maps are
                        // loaded and the server's versions read. Each set is then either requested
                        // again or rebuilt from its RMS copy. On a cache hit the flag
                        // isLoadMapData, isLoadData or isLoadItem is set here; otherwise commands
                        // -38, -31 and -32 set it later.
                        GameScr.vcData = Rms.loadRMSInt("vcData");
                        GameScr.vcItem = Rms.loadRMSInt("vcItem");
                        GameScr.vcMap = Rms.loadRMSInt("vcMap");
                        GameScr.vData = msg.reader().readByte();
                        GameScr.vItem = msg.reader().readByte();
                        GameScr.vMap = msg.reader().readByte();
                        CRes.outz("server load vMap= " + GameScr.vMap + " vItem= " + GameScr.vItem + " vData= " + GameScr.vData);
                        CRes.outz("***************************************: Server " + GameScr.vData);
                        // Map example: vMap 7 with vcMap 7 loads dataMap from storage. With vcMap
                        // 6, a request is sent and the map flag waits for command -38.
                        if (GameScr.vMap != GameScr.vcMap)
                        {
                            GameService.gI().requestMapData();
                        }
                        else
                        {
                            MM.readDataMap(new DataInputStream(Rms.loadRMS("dataMap")).r);
                            GameScr.isLoadMapData = true;
                        }

                        if (GameScr.vData != GameScr.vcData)
                        {
                            GameService.gI().requestData();
                        }
                        else
                        {
                            // These readers receive null here, whereas command -31 passes them the
                            // arrays it has just received and saved.
                            CCanvas.readPart(null);
                            SmallImage.readImage(null);
                            CCanvas.readFileLevel(null);
                            GameScr.isLoadData = true;
                        }

                        if (GameScr.vItem != GameScr.vcItem)
                        {
                            GameService.gI().requesItem();
                        }
                        else
                        {
                            // The cached item bytes go through createItem, the same parser command
                            // -32 uses on the live payload.
                            DataInputStream d3 = new DataInputStream(Rms.loadRMS("dataItem"));
                            createItem(d3.r);
                            GameScr.isLoadItem = true;
                        }

                        break;
                    }
                case -38:
                    {
                        // Map data. The version byte is saved first; then the byte array is saved,
                        // and it is parsed back from storage rather than from the array already in
                        // hand.
                        Rms.saveRMSInt("vcMap", msg.reader().readByte());
                        sbyte[] mapByteData = NinjaUtil.readByteArray(msg.reader());
                        Rms.saveRMS("dataMap", mapByteData);
                        MM.readDataMap(new DataInputStream(Rms.loadRMS("dataMap")).r);
                        GameScr.isLoadMapData = true;
                        break;
                    }
                case -31:
                    {
                        CRes.outz("doc data");
                        // Data pack: a version byte, then the image, part and level arrays, in
                        // that order. Each array is saved under its own key before parsing, so
                        // command -30 can rebuild from storage next time.
                        Rms.saveRMSInt("vcData", msg.reader().readByte());
                        sbyte[] img = NinjaUtil.readByteArray(msg.reader());
                        sbyte[] part = NinjaUtil.readByteArray(msg.reader());
                        sbyte[] level = NinjaUtil.readByteArray(msg.reader());
                        CRes.outz("doc het");
                        Rms.saveRMS("dataImage", img);
                        Rms.saveRMS("dataPart", part);
                        Rms.saveRMS("dataLevel", level);
                        SmallImage.readImage(img);
                        CCanvas.readPart(part);
                        CCanvas.readFileLevel(level);
                        GameScr.isLoadData = true;
                        break;
                    }
                case -32:
                    {
                        CRes.outz("doc item option");
                        // createItem consumes the payload, then reset repositions the reader and
                        // every byte still available is saved as dataItem. Command -30 later
                        // passes those saved bytes to createItem, so they must begin at the
                        // version byte.
                        createItem(msg.reader());
                        msg.reader().reset();
                        sbyte[] datai = new sbyte[msg.reader().available()];
                        msg.reader().readFully(ref datai);
                        Rms.saveRMS("dataItem", datai);
                        GameScr.isLoadItem = true;
                        break;
                    }
                case -112:
                    {
                        CRes.outz("REIEVE eff data");
                        // Effect data: an id, a byte array for the effect definition, then a byte
                        // array for its image. The entry returned for that id is updated in place.
                        short id6 = msg.reader().readShort();
                        sbyte[] data3 = CRes.readByteArray(msg);
                        EffectData eff = Effect.getEffDataById(id6);
                        eff.readData(data3);
                        sbyte[] imgData = CRes.readByteArray(msg);
                        eff.img = Image.createImage(imgData, 0, imgData.Length);
                        break;
                    }
                case -34:
                    {
                        // Equipped items. The local player is created if missing. isAvenger, cf,
                        // wp and state are reset before the action is checked, so a message with a
                        // non-zero action still resets them.
                        sbyte cAction7 = msg.reader().readByte();
                        CRes.outz("cAction= " + cAction7);
                        if (CPlayer.myPlayer == null)
                        {
                            CPlayer.myPlayer = new CPlayer();
                        }

                        CPlayer.myPlayer.isAvenger = 0;
                        CPlayer.myPlayer.cf = 0;
                        CPlayer.myPlayer.wp = -1;
                        CPlayer.myPlayer.state = 0;
                        if (cAction7 == 0)
                        {
                            // The slot count is an unsigned byte, and arrItemBody is replaced with
                            // an array of that size.
                            int length = msg.reader().readUnsignedByte();
                            CRes.outz("num body = " + length);
                            CPlayer.arrItemBody = new Item[length];
                            for (int c = 0; c < length; c++)
                            {
                                short id16 = msg.reader().readShort();
                                CRes.outz("template id= " + id16 + " i= " + c);
                                // An id of -1 marks an empty slot. Nothing more is read for it,
                                // and the matching appearance field is set to -1 further down.
                                if (id16 != -1)
                                {
                                    CPlayer.arrItemBody[c] = new Item();
                                    CPlayer.arrItemBody[c].template = ItemTemplates.get(id16 + "");
                                    if (CPlayer.arrItemBody[c].template.type == 20)
                                    {
                                    }

                                    // Item record layout, shared by the bag, box, backpack, chest
                                    // and trade readers: a quantity byte, an HP byte, two strings,
                                    // then a byte count of options.
                                    CPlayer.arrItemBody[c].quantity = msg.reader().readByte();
                                    CPlayer.arrItemBody[c].HP = msg.reader().readByte();
                                    CPlayer.arrItemBody[c].info = msg.reader().readUTF();
                                    CPlayer.arrItemBody[c].content = msg.reader().readUTF();
                                    // Gem state is reset before the options are read, because
                                    // socket options rebuild it.
                                    CPlayer.arrItemBody[c].gems = new MyVector(string.Empty);
                                    CPlayer.arrItemBody[c].gemEffects = null;
                                    CPlayer.arrItemBody[c].nSocket = 0;
                                    CPlayer.arrItemBody[c].isSocketing = false;
                                    sbyte numitem = msg.reader().readByte();
                                    if (numitem != 0)
                                    {
                                        CPlayer.arrItemBody[c].itemOption = new ItemOption[numitem];
                                        for (int i = 0; i < CPlayer.arrItemBody[c].itemOption.Length; i++)
                                        {
                                            sbyte id17 = msg.reader().readByte();
                                            int param8 = msg.reader().readUnsignedShort();
                                            if (id17 != -1)
                                            {
                                                CPlayer.arrItemBody[c].itemOption[i] = new ItemOption(id17, param8);
                                            }

                                            // Option 16 counts one socket. When its value is
                                            // non-zero, the value is a template id whose icon is
                                            // added to gems and whose effect is attached. Option
                                            // 17 sets the item level from its value.
                                            if (id17 == 16)
                                            {
                                                CPlayer.arrItemBody[c].nSocket++;
                                                if (param8 != 0)
                                                {
                                                    ItemTemplate t = ItemTemplates.get(param8 + "");
                                                    if (t != null)
                                                    {
                                                        CPlayer.arrItemBody[c].gems.addElement(t.iconID + "");
                                                        CPlayer.arrItemBody[c].addGemEffect(t);
                                                    }
                                                }
                                            }

                                            if (id17 == 17)
                                            {
                                                CPlayer.arrItemBody[c].level = param8;
                                            }
                                        }
                                    }

                                    // The slot position decides which appearance field the
                                    // template's part feeds: 0 head, 1 leg, 2 body, 3 hat, 4 wing,
                                    // 5 weapon. Each value is copied to PM.getMyPlayer2() when
                                    // that returns a player.
                                    if (c == 0)
                                    {
                                        CPlayer.myPlayer.head = CPlayer.arrItemBody[0].template.part;
                                        if (PM.getMyPlayer2() != null)
                                        {
                                            PM.getMyPlayer2().head = CPlayer.myPlayer.head;
                                        }
                                    }

                                    if (c == 1)
                                    {
                                        CPlayer.myPlayer.leg = CPlayer.arrItemBody[1].template.part;
                                        if (PM.getMyPlayer2() != null)
                                        {
                                            PM.getMyPlayer2().leg = CPlayer.myPlayer.leg;
                                        }
                                    }

                                    if (c == 2)
                                    {
                                        CPlayer.myPlayer.body = CPlayer.arrItemBody[2].template.part;
                                        if (PM.getMyPlayer2() != null)
                                        {
                                            PM.getMyPlayer2().body = CPlayer.myPlayer.body;
                                        }
                                    }

                                    if (c == 3)
                                    {
                                        CPlayer.myPlayer.hat = CPlayer.arrItemBody[3].template.part;
                                        if (PM.getMyPlayer2() != null)
                                        {
                                            PM.getMyPlayer2().hat = CPlayer.myPlayer.hat;
                                        }
                                    }

                                    if (c == 4)
                                    {
                                        CPlayer.myPlayer.wing = CPlayer.arrItemBody[4].template.part;
                                        if (PM.getMyPlayer2() != null)
                                        {
                                            PM.getMyPlayer2().wing = CPlayer.myPlayer.wing;
                                        }
                                    }

                                    // Slots beyond 5 set no appearance field.
                                    if (c != 5)
                                    {
                                        continue;
                                    }

                                    // A slot-5 template id from 391 to 397 sets the weapon to -1
                                    // instead of using the template part. For example, id 395
                                    // gives -1, while id 398 uses its part.
                                    if (CPlayer.arrItemBody[5].template.id >= 391 && CPlayer.arrItemBody[5].template.id <= 397)
                                    {
                                        CPlayer.myPlayer.wp = -1;
                                        if (PM.getMyPlayer2() != null)
                                        {
                                            PM.getMyPlayer2().wp = -1;
                                        }
                                    }
                                    else
                                    {
                                        CPlayer.myPlayer.wp = CPlayer.arrItemBody[5].template.part;
                                        if (PM.getMyPlayer2() != null)
                                        {
                                            PM.getMyPlayer2().wp = CPlayer.myPlayer.wp;
                                        }
                                    }

                                    continue;
                                }

                                // Empty slots 0 to 5 set the same fields to -1, on the player and
                                // on its copy.
                                if (c == 0)
                                {
                                    CPlayer.myPlayer.head = -1;
                                    if (PM.getMyPlayer2() != null)
                                    {
                                        PM.getMyPlayer2().head = -1;
                                    }
                                }

                                if (c == 1)
                                {
                                    CPlayer.myPlayer.leg = -1;
                                    if (PM.getMyPlayer2() != null)
                                    {
                                        PM.getMyPlayer2().leg = -1;
                                    }
                                }

                                if (c == 2)
                                {
                                    CPlayer.myPlayer.body = -1;
                                    if (PM.getMyPlayer2() != null)
                                    {
                                        PM.getMyPlayer2().body = -1;
                                    }
                                }

                                if (c == 3)
                                {
                                    CPlayer.myPlayer.hat = -1;
                                    if (PM.getMyPlayer2() != null)
                                    {
                                        PM.getMyPlayer2().hat = -1;
                                    }
                                }

                                if (c == 4)
                                {
                                    CPlayer.myPlayer.wing = -1;
                                    if (PM.getMyPlayer2() != null)
                                    {
                                        PM.getMyPlayer2().wing = -1;
                                    }
                                }

                                if (c == 5)
                                {
                                    CPlayer.myPlayer.wp = -1;
                                    if (PM.getMyPlayer2() != null)
                                    {
                                        PM.getMyPlayer2().wp = -1;
                                    }
                                }
                            }

                            // The dialog is hidden only after a full rebuild (action 0).
                            InfoDlg.hide();
                        }

                        break;
                    }
                case -35:
                    {
                        // Bag contents. Action 0 rebuilds the whole bag; action 2 sets the
                        // quantity of one slot.
                        sbyte cAction2 = msg.reader().readByte();
                        CRes.outz("cAction= " + cAction2);
                        if (cAction2 == 0)
                        {
                            int numc = msg.reader().readUnsignedByte();
                            // The bag is always allocated with 20 slots, whatever count is read.
                            // Records are placed at their position in the stream.
                            CPlayer.arrItemBag = new Item[20];
                            CRes.outz("numC=" + numc);
                            for (int b = 0; b < numc; b++)
                            {
                                short id12 = msg.reader().readShort();
                                if (id12 != -1)
                                {
                                    CPlayer.arrItemBag[b] = new Item();
                                    CPlayer.arrItemBag[b].template = ItemTemplates.get(id12 + "");
                                    CPlayer.arrItemBag[b].quantity = msg.reader().readByte();
                                    CRes.outz("item quaitly= " + CPlayer.arrItemBag[b].quantity);
                                    CPlayer.arrItemBag[b].HP = msg.reader().readByte();
                                    CPlayer.arrItemBag[b].info = msg.reader().readUTF();
                                    CPlayer.arrItemBag[b].content = msg.reader().readUTF();
                                    // indexUI records the slot number the item arrived in.
                                    CPlayer.arrItemBag[b].indexUI = b;
                                    CPlayer.arrItemBag[b].gems = new MyVector(string.Empty);
                                    CPlayer.arrItemBag[b].gemEffects = null;
                                    CPlayer.arrItemBag[b].nSocket = 0;
                                    CPlayer.arrItemBag[b].isSocketing = false;
                                    sbyte lent = msg.reader().readByte();
                                    if (lent != 0)
                                    {
                                        CPlayer.arrItemBag[b].itemOption = new ItemOption[lent];
                                        for (int c = 0; c < CPlayer.arrItemBag[b].itemOption.Length; c++)
                                        {
                                            sbyte id13 = msg.reader().readByte();
                                            int param5 = msg.reader().readUnsignedShort();
                                            if (id13 != -1)
                                            {
                                                CPlayer.arrItemBag[b].itemOption[c] = new ItemOption(id13, param5);
                                            }

                                            // Option 15 marks the item as socketing. Its value is
                                            // split as value / 24 into daySocket and value % 24
                                            // into hourSocket, so 50 gives 2 and 2.
                                            if (id13 == 15)
                                            {
                                                CPlayer.arrItemBag[b].isSocketing = true;
                                                CPlayer.arrItemBag[b].daySocket = param5 / 24;
                                                CPlayer.arrItemBag[b].hourSocket = param5 % 24;
                                            }

                                            if (id13 == 16)
                                            {
                                                CPlayer.arrItemBag[b].nSocket++;
                                                if (param5 != 0)
                                                {
                                                    ItemTemplate gemTemplate = ItemTemplates.get(param5 + "");
                                                    if (gemTemplate != null)
                                                    {
                                                        CPlayer.arrItemBag[b].gems.addElement(gemTemplate.iconID + "");
                                                        CPlayer.arrItemBag[b].addGemEffect(gemTemplate);
                                                    }
                                                }
                                            }

                                            if (id13 == 17)
                                            {
                                                CPlayer.arrItemBag[b].level = param5;
                                            }
                                        }

                                        // compare is computed once per item after all its options,
                                        // and only for items that have options.
                                        CPlayer.arrItemBag[b].compare = CCanvas.panel.getCompare(CPlayer.arrItemBag[b]);
                                    }

                                    if (CPlayer.arrItemBag[b].template.type == 20)
                                    {
                                    }
                                }
                            }

                            // isInBalo flags are recomputed: all are cleared, then set on each bag
                            // slot that some arrItemBalo entry points to through indexInBag.
                            // Command -42 repeats this same pass.
                            for (int i = 0; i < CPlayer.arrItemBag.Length; i++)
                            {
                                if (CPlayer.arrItemBag[i] != null)
                                {
                                    CPlayer.arrItemBag[i].isInBalo = false;
                                }
                            }

                            for (int i = 0; i < CPlayer.arrItemBalo.Length; i++)
                            {
                                if (CPlayer.arrItemBalo[i] == null)
                                {
                                    continue;
                                }

                                for (int j = 0; j < CPlayer.arrItemBag.Length; j++)
                                {
                                    if (CPlayer.arrItemBag[j] != null && CPlayer.arrItemBalo[i].indexInBag == j)
                                    {
                                        CPlayer.arrItemBag[j].isInBalo = true;
                                    }
                                }
                            }

                            // Every arrItemGhepNgoc slot is cleared whenever the bag is rebuilt.
                            for (int j = 0; j < CPlayer.arrItemGhepNgoc.Length; j++)
                            {
                                CPlayer.arrItemGhepNgoc[j] = null;
                            }

                            InfoDlg.hide();
                        }

                        if (cAction2 == 2)
                        {
                            // Action 2 overwrites the quantity of slot indexRemove, and a new
                            // quantity of 0 empties the slot. The old quantity is read and
                            // discarded.
                            sbyte indexRemove = msg.reader().readByte();
                            sbyte numb = msg.reader().readByte();
                            _ = CPlayer.arrItemBag[indexRemove].quantity;
                            CPlayer.arrItemBag[indexRemove].quantity = numb;
                            if (CPlayer.arrItemBag[indexRemove].quantity == 0)
                            {
                                CPlayer.arrItemBag[indexRemove] = null;
                            }

                            InfoDlg.hide();
                        }

                        break;
                    }
                case -36:
                    {
                        // Box contents. Action 0 replaces arrItemBox with the unsigned slot count,
                        // and records use the shared item layout with no bag bookkeeping.
                        sbyte cAction6 = msg.reader().readByte();
                        CRes.outz("d Action= " + cAction6);
                        if (cAction6 == 0)
                        {
                            int numb = msg.reader().readUnsignedByte();
                            CRes.outz("num box = " + numb);
                            CPlayer.arrItemBox = new Item[numb];
                            for (int i = 0; i < numb; i++)
                            {
                                short id9 = msg.reader().readShort();
                                if (id9 != -1)
                                {
                                    CPlayer.arrItemBox[i] = new Item();
                                    CPlayer.arrItemBox[i].template = ItemTemplates.get(id9 + "");
                                    if (CPlayer.arrItemBox[i].template.type == 20)
                                    {
                                    }

                                    CPlayer.arrItemBox[i].quantity = msg.reader().readByte();
                                    CPlayer.arrItemBox[i].HP = msg.reader().readByte();
                                    CPlayer.arrItemBox[i].info = msg.reader().readUTF();
                                    CPlayer.arrItemBox[i].content = msg.reader().readUTF();
                                    CPlayer.arrItemBox[i].gems = new MyVector(string.Empty);
                                    CPlayer.arrItemBox[i].gemEffects = null;
                                    CPlayer.arrItemBox[i].nSocket = 0;
                                    CPlayer.arrItemBox[i].isSocketing = false;
                                    sbyte lent3 = msg.reader().readByte();
                                    if (lent3 != 0)
                                    {
                                        CPlayer.arrItemBox[i].itemOption = new ItemOption[lent3];
                                        for (int j4 = 0; j4 < CPlayer.arrItemBox[i].itemOption.Length; j4++)
                                        {
                                            sbyte id10 = msg.reader().readByte();
                                            int param4 = msg.reader().readUnsignedShort();
                                            if (id10 != -1)
                                            {
                                                CPlayer.arrItemBox[i].itemOption[j4] = new ItemOption(id10, param4);
                                            }

                                            if (id10 == 16)
                                            {
                                                CPlayer.arrItemBox[i].nSocket++;
                                                if (param4 != 0)
                                                {
                                                    ItemTemplate gemTemplate = ItemTemplates.get(param4 + "");
                                                    if (gemTemplate != null)
                                                    {
                                                        CPlayer.arrItemBox[i].gems.addElement(gemTemplate.iconID + "");
                                                        CPlayer.arrItemBox[i].addGemEffect(gemTemplate);
                                                    }
                                                }
                                            }

                                            if (id10 == 17)
                                            {
                                                CPlayer.arrItemBox[i].level = param4;
                                            }
                                        }
                                    }
                                }
                            }

                            InfoDlg.hide();
                        }

                        break;
                    }
                case -42:
                    {
                        // Backpack. Action 0 rebuilds arrItemBalo and idItemBalo at the same size,
                        // stores each item's icon id, and reads a trailing indexInBag byte that
                        // links the entry to a bag slot.
                        sbyte cAction8 = msg.reader().readByte();
                        if (cAction8 == 0)
                        {
                            int baloSize = msg.reader().readUnsignedByte();
                            CPlayer.arrItemBalo = new Item[baloSize];
                            CPlayer.idItemBalo = new int[baloSize];
                            for (int i = 0; i < baloSize; i++)
                            {
                                short id3 = msg.reader().readShort();
                                if (id3 != -1)
                                {
                                    CPlayer.arrItemBalo[i] = new Item();
                                    CPlayer.arrItemBalo[i].template = ItemTemplates.get(id3 + "");
                                    // idItemBalo holds icon ids by slot; command -45 overwrites
                                    // one of them.
                                    CPlayer.idItemBalo[i] = CPlayer.arrItemBalo[i].template.iconID;
                                    if (CPlayer.arrItemBalo[i].template.type == 20)
                                    {
                                    }

                                    CPlayer.arrItemBalo[i].quantity = msg.reader().readByte();
                                    CPlayer.arrItemBalo[i].HP = msg.reader().readByte();
                                    CPlayer.arrItemBalo[i].info = msg.reader().readUTF();
                                    CPlayer.arrItemBalo[i].content = msg.reader().readUTF();
                                    CPlayer.arrItemBalo[i].gems = new MyVector(string.Empty);
                                    CPlayer.arrItemBalo[i].gemEffects = null;
                                    CPlayer.arrItemBalo[i].nSocket = 0;
                                    CPlayer.arrItemBalo[i].isSocketing = false;
                                    sbyte lent2 = msg.reader().readByte();
                                    if (lent2 != 0)
                                    {
                                        CPlayer.arrItemBalo[i].itemOption = new ItemOption[lent2];
                                        for (int j3 = 0; j3 < CPlayer.arrItemBalo[i].itemOption.Length; j3++)
                                        {
                                            sbyte id4 = msg.reader().readByte();
                                            int param3 = msg.reader().readUnsignedShort();
                                            if (id4 != -1)
                                            {
                                                CPlayer.arrItemBalo[i].itemOption[j3] = new ItemOption(id4, param3);
                                            }

                                            if (id4 == 16)
                                            {
                                                CPlayer.arrItemBalo[i].nSocket++;
                                                if (param3 != 0)
                                                {
                                                    ItemTemplate gemTemplate = ItemTemplates.get(param3 + "");
                                                    if (gemTemplate != null)
                                                    {
                                                        CPlayer.arrItemBalo[i].gems.addElement(gemTemplate.iconID + "");
                                                        CPlayer.arrItemBalo[i].addGemEffect(gemTemplate);
                                                    }
                                                }
                                            }

                                            if (id4 == 17)
                                            {
                                                CPlayer.arrItemBalo[i].level = param3;
                                            }
                                        }
                                    }

                                    // indexInBag is the last field of a backpack record and comes
                                    // after the option list.
                                    CPlayer.arrItemBalo[i].indexInBag = msg.reader().readByte();
                                }
                            }

                            for (int i = 0; i < CPlayer.arrItemBag.Length; i++)
                            {
                                if (CPlayer.arrItemBag[i] != null)
                                {
                                    CPlayer.arrItemBag[i].isInBalo = false;
                                }
                            }

                            for (int i = 0; i < CPlayer.arrItemBalo.Length; i++)
                            {
                                if (CPlayer.arrItemBalo[i] == null)
                                {
                                    continue;
                                }

                                for (int j = 0; j < CPlayer.arrItemBag.Length; j++)
                                {
                                    if (CPlayer.arrItemBag[j] != null && CPlayer.arrItemBalo[i].indexInBag == j)
                                    {
                                        CPlayer.arrItemBag[j].isInBalo = true;
                                    }
                                }
                            }

                            // && binds tighter than ||. The dialog is hidden either on the menu
                            // screen with a shown panel that is not type 8, or on the prepare
                            // screen with a panel that is not type 8.
                            if (CCanvas.curScr == MenuScr.gI() && CCanvas.panel.isShow && CCanvas.panel.type != 8 || CCanvas.curScr == CCanvas.prepareScr && CCanvas.panel.type != 8)
                            {
                                InfoDlg.hide();
                            }

                            // initPlayItem runs after the backpack and the bag flags are set.
                            GameScr.initPlayItem();
                        }

                        break;
                    }
                case -45:
                    {
                        // Gun change. The player's weapon changes, and the icon of the currently
                        // selected backpack slot, GameScr.curItemSelec, is replaced by the short
                        // that follows.
                        sbyte playerIndex = msg.reader().readByte();
                        short gun = msg.reader().readShort();
                        PM.p[playerIndex].changeGun(gun);
                        CPlayer.idItemBalo[GameScr.curItemSelec] = msg.reader().readShort();
                        CRes.outz("change gun index= " + playerIndex + " gun= " + PM.p[playerIndex].wp + " index chang =" + GameScr.curItemSelec + " icon id= " + CPlayer.idItemBalo[GameScr.curItemSelec]);
                        break;
                    }
                case 4:
                    {
                        // Login failure. An action byte is read and ignored, then the text is
                        // passed to onLoginFail.
                        sbyte cAction = msg.reader().readByte();
                        string sms3 = msg.reader().readUTF();
                        gameLogicHandler.onLoginFail(sms3);
                        break;
                    }
                case 3:
                    {
                        // Login success. A ranking request is sent first. A new MyMidlet.myInfo is
                        // then filled, and its name and id are copied to CPlayer.myPlayer, which
                        // must already exist.
                        GameService.gI().bangxephang(-1, -1);
                        CRes.outz("TOI DAY");
                        currt = mSystem.currentTimeMillis();
                        MyMidlet.myInfo = new CPlayer();
                        CPlayer info2 = MyMidlet.myInfo;
                        info2.IDDB = msg.reader().readInt();
                        info2.name = msg.reader().readUTF();
                        CPlayer.myPlayer.name = info2.name;
                        CPlayer.myPlayer.IDDB = info2.IDDB;
                        CRes.outz("IDDB= " + info2.IDDB);
                        info2.xu = msg.reader().readInt();
                        info2.luong = msg.reader().readInt();
                        info2.exp = msg.reader().readInt();
                        info2.getStringLevel();
                        info2.cup = msg.reader().readInt();
                        info2.clanID = msg.reader().readShort();
                        // Three ints are read and discarded only to keep the following fields
                        // aligned.
                        msg.reader().readInt();
                        msg.reader().readInt();
                        msg.reader().readInt();
                        info2.strXu = NinjaUtil.getMoneys(info2.xu);
                        info2.strLuong = NinjaUtil.getMoneys(info2.luong);
                        MenuScr.getIdMenu(0);
                        // The table is created only if it does not exist yet, sized PM.MAX_PLAYER.
                        if (PM.p == null)
                        {
                            PM.p = new CPlayer[PM.MAX_PLAYER];
                        }

                        // One more byte is skipped before the two hammer bytes. onLoginSuccess
                        // runs last, after every field is stored.
                        msg.reader().readByte();
                        MyMidlet.trainingSuccess = true;
                        CPlayer.busyHammer = msg.reader().readByte();
                        CPlayer.nHammer = msg.reader().readByte();
                        gameLogicHandler.onLoginSuccess();
                        break;
                    }
                case -53:
                    {
                        // Replaces SmallImage.newSmallVersion with a list of version bytes whose
                        // length is a short.
                        short length = msg.reader().readShort();
                        SmallImage.newSmallVersion = new sbyte[length];
                        for (int i = 0; i < length; i++)
                        {
                            SmallImage.newSmallVersion[i] = msg.reader().readByte();
                        }

                        break;
                    }
                case -28:
                    {
                        // Room list, or a password prompt when the action byte is 1. The list is
                        // read until the payload runs out, not by a count.
                        MyVector rooms2 = new MyVector("rommList2");
                        sbyte cAction = msg.reader().readByte();
                        PrepareScr.exitFromPrepareScr = false;
                        if (cAction == 1)
                        {
                            // The prompt's two commands call perform with ids 1006 (send password)
                            // and 1007 (cancel) on this handler.
                            CCanvas.inputDlg.setInfo("Nhập mật khẩu của phòng", new Command(string.Empty, this, 1006, null), new Command(string.Empty, this, 1007, null), TField.INPUT_TYPE_ANY);
                            CCanvas.inputDlg.show();
                            CCanvas.inputDlg.tfInput.doChangeToTextBox(changeTo: false);
                        }
                        else
                        {
                            // lv starts at -1 and increases at each header record, so each room
                            // carries the number of the header above it. Rooms before the first
                            // header keep -1.
                            sbyte lv = -1;
                            sbyte boardLv = -1;
                            // A search entry is always placed first in the list.
                            RoomInfo searchRoom = new RoomInfo();
                            searchRoom.name = "Tìm khu vực";
                            rooms2.addElement(searchRoom);
                            while (msg.reader().available() > 0)
                            {
                                RoomInfo roomInfo = new RoomInfo();
                                roomInfo.id = msg.reader().readByte();
                                CRes.outz("id = " + roomInfo.id);
                                // Records with id -1 are headers and carry only a name. Unless the
                                // name is "~", the header is listed and followed by a create entry
                                // with boardID -1.
                                if (roomInfo.id != -1)
                                {
                                    roomInfo.boardID = msg.reader().readByte();
                                    roomInfo.mapID = msg.reader().readByte();
                                    // playerMax is built as text from two bytes read left to
                                    // right; 3 then 8 gives "3/8".
                                    roomInfo.playerMax = msg.reader().readByte() + "/" + msg.reader().readByte();
                                    roomInfo.money = msg.reader().readInt();
                                    CRes.outz("money room= " + roomInfo.money);
                                    // Map id 100 gets a fixed label instead of a map lookup. On
                                    // screens 200 wide or narrower, the map part is dropped.
                                    // Example: id 3, board 5 gives "P3-5 " followed by the map
                                    // name in parentheses.
                                    string mapname = ((roomInfo.mapID != 100) ? MM.getMapFileByID(roomInfo.mapID).mapName : "Ngẫu nhiên");
                                    roomInfo.name = "P" + roomInfo.id + "-" + roomInfo.boardID + " " + ((CCanvas.w <= 200) ? string.Empty : ("(" + mapname + ")"));
                                    roomInfo.lv = lv;
                                    rooms2.addElement(roomInfo);
                                    continue;
                                }

                                roomInfo.name = msg.reader().readUTF();
                                boardLv++;
                                lv++;
                                if (!roomInfo.name.Equals("~"))
                                {
                                    rooms2.addElement(roomInfo);
                                    RoomInfo addRoom = new RoomInfo();
                                    addRoom.name = "Tạo khu vực";
                                    addRoom.lv = lv;
                                    addRoom.boardID = -1;
                                    rooms2.addElement(addRoom);
                                }
                            }

                            CCanvas.panel.roomList = rooms2;
                            CCanvas.panel.setTypeRoomlist();
                            CCanvas.panel.show();
                            // Any existing game screen is unloaded and cleared when the room list
                            // opens.
                            if (CCanvas.gameScr != null)
                            {
                                CCanvas.gameScr.unload();
                                CCanvas.gameScr.clearObject();
                            }

                            InfoDlg.hide();
                        }

                        break;
                    }
                case -41:
                    {
                        CRes.outz("RECIEVE ICON");
                        // Small icon image, stored in SmallImage.imgNew[idic] if that entry
                        // exists. createImage returns null on a decode failure. The catch covers
                        // failures while reading, and then puts a 1x1 placeholder image in the
                        // entry.
                        int idic = msg.reader().readShort();
                        sbyte[] icdata = null;
                        try
                        {
                            icdata = CRes.readByteArray(msg);
                            if (SmallImage.imgNew != null && SmallImage.imgNew[idic] != null)
                            {
                                SmallImage.imgNew[idic].img = createImage(icdata);
                            }
                        }
                        catch (Exception)
                        {
                            icdata = null;
                            if (SmallImage.imgNew != null && SmallImage.imgNew[idic] != null)
                            {
                                SmallImage.imgNew[idic].img = Image.createRGBImage(new int[1] { 8912896 }, 1, 1, true);
                            }
                        }

                        // Raw bytes are cached only at a zoom above 1 and only when reading
                        // succeeded. The key is the zoom, "Small" and the id; zoom 2 with id 45
                        // gives "2Small45".
                        if (icdata != null && mGraphics.zoomLevel > 1)
                        {
                            Rms.saveRMS(mGraphics.zoomLevel + "Small" + idic, icdata);
                        }

                        break;
                    }
                case -90:
                    {
                        // Appearance update. The six parts and the avenger byte always go to
                        // CPlayer.myPlayer. They go to PM.getMyPlayer2() only when its IDDB
                        // matches the id read.
                        int IDDB = msg.reader().readInt();
                        short head = msg.reader().readShort();
                        short leg = msg.reader().readShort();
                        short body = msg.reader().readShort();
                        short hat = msg.reader().readShort();
                        short wing = msg.reader().readShort();
                        short wp = msg.reader().readShort();
                        CPlayer.myPlayer.head = head;
                        CPlayer.myPlayer.leg = leg;
                        CPlayer.myPlayer.body = body;
                        CPlayer.myPlayer.hat = hat;
                        CPlayer.myPlayer.wing = wing;
                        CPlayer.myPlayer.wp = wp;
                        CPlayer.myPlayer.isAvenger = msg.reader().readByte();
                        // Flying avenger forms get runSpeed 2.
                        if (CPlayer.myPlayer.isFlyAvenger())
                        {
                            CPlayer.myPlayer.runSpeed = 2;
                        }

                        if (PM.getMyPlayer2() != null && IDDB == PM.getMyPlayer2().IDDB)
                        {
                            PM.getMyPlayer2().head = head;
                            PM.getMyPlayer2().leg = leg;
                            PM.getMyPlayer2().body = body;
                            PM.getMyPlayer2().hat = hat;
                            PM.getMyPlayer2().wing = wing;
                            PM.getMyPlayer2().wp = wp;
                            PM.getMyPlayer2().isAvenger = CPlayer.myPlayer.isAvenger;
                            // A non-flying form starts falling. A flying form stops falling, and
                            // nexty and lasty are pinned to the current y.
                            if (!CPlayer.myPlayer.isFlyAvenger())
                            {
                                CPlayer.myPlayer.falling = true;
                                PM.getMyPlayer2().falling = true;
                            }
                            else
                            {
                                CPlayer.myPlayer.falling = false;
                                PM.getMyPlayer2().falling = false;
                                PM.getMyPlayer2().nexty = PM.getMyPlayer2().y;
                                PM.getMyPlayer2().lasty = (short)PM.getMyPlayer2().y;
                            }
                        }

                        break;
                    }
                case 8:
                    {
                        CRes.outz("JOINT BOARD SUCCESS");
                        // A player joined at this slot; a new CPlayer replaces whatever occupied
                        // it.
                        sbyte index = msg.reader().readByte();
                        CRes.outz("join index= " + index);
                        PM.p[index] = new CPlayer();
                        // Odd slots join team 1 and even slots team 0, so slot 3 is team 1 and
                        // slot 4 is team 0. Command -63 uses the same rule for non-boss players.
                        if (index % 2 != 0)
                        {
                            PM.p[index].teamColor = 1;
                        }
                        else
                        {
                            PM.p[index].teamColor = 0;
                        }

                        PM.p[index].IDDB = msg.reader().readInt();
                        PM.p[index].name = msg.reader().readUTF();
                        PM.p[index].clanID = msg.reader().readShort();
                        PM.p[index].exp = msg.reader().readInt();
                        PM.p[index].getStringLevel();
                        PM.p[index].head = msg.reader().readShort();
                        PM.p[index].leg = msg.reader().readShort();
                        PM.p[index].body = msg.reader().readShort();
                        PM.p[index].hat = msg.reader().readShort();
                        PM.p[index].wing = msg.reader().readShort();
                        PM.p[index].wp = msg.reader().readShort();
                        PM.p[index].isAvenger = msg.reader().readByte();
                        if (PM.p[index].isFlyAvenger())
                        {
                            PM.p[index].runSpeed = 2;
                        }

                        CRes.outz("joint id= " + PM.p[index].IDDB + ", name=" + PM.p[index].name + ", exp=" + PM.p[index].exp + " head= " + PM.p[index].head + " leg= " + PM.p[index].leg + " body=" + PM.p[index].body + " hat= " + PM.p[index].hat + " wp= " + PM.p[index].wp);
                        // When the joiner is the local player, the small image cache is unloaded,
                        // the slot is stored in GameScr.myIndex and myInfo.index, and power is
                        // copied from myInfo.
                        if (PM.p[index].IDDB == MyMidlet.myInfo.IDDB)
                        {
                            SmallImage.unload();
                            GameScr.myIndex = index;
                            MyMidlet.myInfo.index = index;
                            PM.p[index].power = MyMidlet.myInfo.power;
                        }

                        // Board-wide fields follow every join: owner id, current room and zone.
                        CCanvas.prepareScr.setOwner(msg.reader().readInt());
                        CCanvas.prepareScr.currRoom = msg.reader().readByte();
                        CCanvas.prepareScr.currZone = msg.reader().readByte();
                        CRes.outz("UPDATE CLAND ID ");
                        int id7 = msg.reader().readInt();
                        // A clan id of -1 means no icon follows. Otherwise a clan icon short is
                        // read and a Clan is attached.
                        if (id7 != -1)
                        {
                            PM.p[index].clan = new Clan();
                            PM.p[index].clanID = id7;
                            PM.p[index].clan.imgID = msg.reader().readShort();
                        }

                        PM.p[index].pointSeat = msg.reader().readByte();
                        CCanvas.prepareScr.addInfo(PM.p[index].name + " vừa vào bàn.");
                        break;
                    }
                case 14:
                    {
                        // A player left, and the new owner's id follows. If the leaver is the
                        // local player, every slot is cleared.
                        int idLeave = msg.reader().readInt();
                        CRes.outz("ID leave" + idLeave);
                        int idnew = msg.reader().readInt();
                        CCanvas.prepareScr.playerLeave(idLeave);
                        CCanvas.prepareScr.setOwner(idnew);
                        if (idLeave == MyMidlet.myInfo.IDDB)
                        {
                            for (int j = 0; j < PM.p.Length; j++)
                            {
                                PM.p[j] = null;
                            }
                        }
                        else
                        {
                            // During a match, the leaver's slot is set to state 5, except at
                            // currLevel 7, where the slot is removed.
                            if (CCanvas.curScr == CCanvas.gameScr)
                            {
                                for (int j = 0; j < PM.p.Length; j++)
                                {
                                    CPlayer p = PM.p[j];
                                    if (p != null && idLeave == p.IDDB)
                                    {
                                        if (PrepareScr.currLevel != 7)
                                        {
                                            PM.p[j].state = 5;
                                            break;
                                        }

                                        PM.p[j] = null;
                                        break;
                                    }
                                }
                            }

                            // When GameScr.pm.isYourTurn() is false, the camera is returned to
                            // PM.curP.
                            if (PrepareScr.currLevel != 7 && CCanvas.curScr == GameScr.instance && !GameScr.pm.isYourTurn())
                            {
                                GameScr.cam.setPlayerMode(PM.curP);
                            }
                        }

                        // calcBalance and mNotifyAll run for every leave message, whoever left.
                        PrepareScr.calcBalance();
                        mSystem.mNotifyAll();
                        CRes.outz("<< LeaveBoard ID : " + idLeave);
                        break;
                    }
                case 16:
                    {
                        // Ready state of one player, passed to gameLogicHandler.
                        int idReady = msg.reader().readInt();
                        bool statusReady = msg.reader().readBoolean();
                        gameLogicHandler.onSomeOneReady(idReady, statusReady);
                        break;
                    }
                case 19:
                    {
                        // A leading short is skipped; the bet money and PrepareScr.currLevel
                        // follow.
                        msg.reader().readShort();
                        int money = msg.reader().readInt();
                        PrepareScr.currLevel = msg.reader().readByte();
                        CCanvas.prepareScr.setMoney(money);
                        CRes.outz("NHAN M - DAT TIEN CUOC: " + money);
                        break;
                    }
                case 9:
                    {
                        int idChat = msg.reader().readInt();
                        string sms2 = msg.reader().readUTF();
                        // Board chat is ignored on the menu screen, but both fields are read
                        // either way.
                        if (CCanvas.curScr != MenuScr.gI())
                        {
                            gameLogicHandler.onChatFromBoard(sms2, idChat);
                        }

                        break;
                    }
                case 11:
                    {
                        // A leading short is skipped before the kicked id and message text.
                        msg.reader().readShort();
                        int idBan = msg.reader().readInt();
                        string sms6 = msg.reader().readUTF();
                        gameLogicHandler.onKicked(idBan, sms6);
                        CRes.outz("NHAN M KICK id: " + idBan);
                        break;
                    }
                case 29:
                    {
                        // Friend list. Each record is read into a CPlayer, and the full list is
                        // passed to onFriendList.
                        MyVector tmp = new MyVector();
                        sbyte size2 = msg.reader().readByte();
                        for (int i3 = 0; i3 < size2; i3++)
                        {
                            CPlayer player = new CPlayer();
                            player.IDDB = msg.reader().readInt();
                            player.name = msg.reader().readUTF();
                            player.head = msg.reader().readShort();
                            player.hat = msg.reader().readShort();
                            player.body = msg.reader().readShort();
                            player.leg = msg.reader().readShort();
                            player.wing = msg.reader().readShort();
                            player.wp = msg.reader().readShort();
                            player.exp = msg.reader().readInt();
                            player.getStringLevel();
                            player.status = msg.reader().readByte();
                            player.clan = new Clan();
                            player.clan.imgID = msg.reader().readShort();
                            tmp.addElement(player);
                        }

                        gameLogicHandler.onFriendList(tmp);
                        InfoDlg.hide();
                        break;
                    }
                case 36:
                    {
                        // Search results are read until the payload runs out; each one is only an
                        // id and a name.
                        MyVector searchList = new MyVector();
                        while (msg.reader().available() > 0)
                        {
                            PlayerInfo player = new PlayerInfo();
                            player.IDDB = msg.reader().readInt();
                            player.name = msg.reader().readUTF();
                            searchList.addElement(player);
                        }

                        gameLogicHandler.onSearchResult(searchList);
                        break;
                    }
                case 32:
                    {
                        sbyte statusAdd = msg.reader().readByte();
                        gameLogicHandler.onAddFriendResult(statusAdd);
                        break;
                    }
                case 33:
                    {
                        sbyte statusDel = msg.reader().readByte();
                        gameLogicHandler.onDelFriendResult(statusDel);
                        break;
                    }
                case 5:
                    {
                        CRes.outz("CHAT TO");
                        MsgInfo sms = new MsgInfo();
                        sms.fromID = msg.reader().readInt();
                        sms.fromName = msg.reader().readUTF();
                        sms.message = msg.reader().readUTF();
                        gameLogicHandler.onChatFrom(sms);
                        break;
                    }
                case 45:
                    {
                        string sms7 = msg.reader().readUTF();
                        gameLogicHandler.onServerMessage(sms7);
                        break;
                    }
                case 48:
                    {
                        string info = msg.reader().readUTF();
                        string url = msg.reader().readUTF();
                        gameLogicHandler.onVersion(info, url);
                        break;
                    }
                case 47:
                    {
                        string responseText = msg.reader().readUTF();
                        gameLogicHandler.onAdminCommandResponse(responseText);
                        break;
                    }
                case 52:
                    {
                        // Bonus coins. For the local player the third int becomes the new xu
                        // total, and the middle int is passed to activeMoney2Fly on the game
                        // screen.
                        int iDDB = msg.reader().readInt();
                        CRes.outz(iDDB + " whoBonus");
                        int index = msg.reader().readInt();
                        int xuTong = msg.reader().readInt();
                        if (iDDB == MyMidlet.myInfo.IDDB)
                        {
                            MyMidlet.myInfo.xu = xuTong;
                            MyMidlet.myInfo.strXu = NinjaUtil.getMoneys(xuTong);
                        }

                        if (CCanvas.curScr == CCanvas.gameScr)
                        {
                            CCanvas.gameScr.activeMoney2Fly(index, iDDB);
                        }

                        CRes.outz("<< BonusMoney ID " + iDDB + " Money " + index);
                        break;
                    }
                case 10:
                    {
                        // An empty text means there is no error to report; the info dialog is
                        // hidden in both cases.
                        string s = msg.reader().readUTF();
                        if (!s.Equals(string.Empty))
                        {
                            gameLogicHandler.onSetMoneyError(s);
                        }

                        if (InfoDlg.isShow)
                        {
                            InfoDlg.hide();
                        }

                        break;
                    }
                case 20:
                    {
                        // Match start. nMustGet counts bullet images still missing: it is zeroed
                        // here, increased for each request below, and decreased by commands 0 and
                        // -40.
                        BulletForGun.nMustGet = 0;
                        CRes.outz("START ARMY");
                        sbyte mapId = msg.reader().readByte();
                        CRes.outz("MAP ID= " + mapId);
                        sbyte numberPlayer = msg.reader().readByte();
                        // Positions are read for a fixed eight slots, whatever numberPlayer says.
                        sbyte maxPlayer = 8;
                        short[] x = new short[maxPlayer];
                        short[] y = new short[maxPlayer];
                        short[] xTha = new short[maxPlayer];
                        short[] yTha = new short[maxPlayer];
                        short[] force = new short[maxPlayer];
                        for (int i2 = 0; i2 < maxPlayer; i2++)
                        {
                            x[i2] = msg.reader().readShort();
                            // An x of -1 marks an empty slot; nothing more is read for it and y is
                            // set to -1. For a filled slot, yTha is read only at currLevel 5;
                            // otherwise it copies xTha, so xTha 12 gives yTha 12.
                            if (x[i2] != -1)
                            {
                                y[i2] = msg.reader().readShort();
                                xTha[i2] = msg.reader().readShort();
                                if (PrepareScr.currLevel == 5)
                                {
                                    yTha[i2] = msg.reader().readShort();
                                }
                                else
                                {
                                    yTha[i2] = xTha[i2];
                                }

                                force[i2] = msg.reader().readShort();
                            }
                            else
                            {
                                y[i2] = -1;
                            }
                        }

                        sbyte numBullet = msg.reader().readByte();
                        sbyte gunCount = msg.reader().readByte();
                        CRes.outz("co tong cong " + gunCount + " loai sung");
                        // For each gun id, ids -1 and 132 first lose their cached images, so those
                        // are always fetched again. Any id without a cached image is requested and
                        // counted in nMustGet.
                        for (int i = 0; i < gunCount; i++)
                        {
                            short gunId = msg.reader().readShort();
                            CRes.outz("gun ID+ " + gunId);
                            if (gunId == -1 || gunId == 132)
                            {
                                for (int k = BulletForGun.vBulls.size() - 1; k >= 0; k--)
                                {
                                    if (((BulletForGun)BulletForGun.vBulls.elementAt(k)).gunID == gunId)
                                    {
                                        BulletForGun.vBulls.removeElementAt(k);
                                    }
                                }
                            }

                            if (!BulletForGun.isExistBull(gunId))
                            {
                                GameService.gI().getBull(gunId);
                                BulletForGun.nMustGet++;
                            }
                        }

                        // The game screen is created if needed before initGame receives the
                        // eight-slot arrays.
                        if (CCanvas.gameScr == null)
                        {
                            CCanvas.gameScr = new GameScr();
                        }

                        CCanvas.gameScr.initGame(mapId, numberPlayer, x, y, xTha, yTha, force, 0, numBullet);
                        CCanvas.menu.showMenu = false;
                        BM.removeTornado();
                        // nextTurnFlag lets the first command 24 close the start-up dialog.
                        nextTurnFlag = true;
                        break;
                    }
                case -40:
                case 0:
                    {
                        // Bullet image: gun id, type, a short length and that many bytes. When the
                        // last outstanding image arrives and the game screen is not yet current,
                        // the client reports readiness with startGameOk and shows a wait dialog.
                        short gunId = msg.reader().readShort();
                        sbyte type = msg.reader().readByte();
                        CRes.outz("get bull image id= " + gunId);
                        short lent = msg.reader().readShort();
                        CRes.outz("lent image= " + lent);
                        sbyte[] data = new sbyte[lent];
                        msg.reader().read(ref data, 0, lent);
                        Image img = Image.createImage(data, 0, lent);
                        BulletForGun gun = new BulletForGun(gunId, img, type);
                        BulletForGun.vBulls.addElement(gun);
                        // With three requests from command 20, nMustGet goes 3, 2, 1, 0, and only
                        // the third image triggers startGameOk.
                        BulletForGun.nMustGet--;
                        if (BulletForGun.nMustGet == 0 && CCanvas.curScr != CCanvas.gameScr)
                        {
                            GameService.gI().startGameOk();
                            InfoDlg.showWait();
                        }

                        break;
                    }
                case -67:
                    // No payload: shows the game screen and hides the panel and the info dialog.
                    CCanvas.gameScr.show();
                    CCanvas.panel.hide();
                    InfoDlg.hide();
                    break;
                case 93:
                    {
                        // Move to a point. A BigBoss of type 2 is retargeted only if the point
                        // changed. Forms with isAvenger 0 or 9 go through GameScr.pm.flyTo. Other
                        // forms of remote players are retargeted directly, while the local
                        // player's other forms are left unchanged.
                        sbyte playerIndex = msg.reader().readByte();
                        short x2 = msg.reader().readShort();
                        short y2 = msg.reader().readShort();
                        CRes.outz("FLY  x= " + x2 + " y= " + y2 + " ?? " + PM.p[playerIndex].x + " , " + PM.p[playerIndex].y);
                        if (PM.p[playerIndex].GetType() == typeof(Assets.src.player.BigBoss) && PM.p[playerIndex].type == 2)
                        {
                            if (PM.p[playerIndex].xToNow != x2 || PM.p[playerIndex].yToNow != y2)
                            {
                                PM.p[playerIndex].xToNow = x2;
                                PM.p[playerIndex].yToNow = y2;
                                PM.p[playerIndex].state = 1;
                                GameScr.waitting1000();
                            }
                        }
                        else
                        {
                            if (PM.p[playerIndex].isAvenger == 0 || PM.p[playerIndex].isAvenger == 9)
                            {
                                GameScr.pm.flyTo(playerIndex, x2, y2);
                            }
                            else if (playerIndex != MyMidlet.myInfo.index)
                            {
                                if (PM.p[playerIndex].xToNow != x2 || PM.p[playerIndex].yToNow != y2)
                                {
                                    PM.p[playerIndex].state = 1;
                                    PM.p[playerIndex].xToNow = x2;
                                    PM.p[playerIndex].yToNow = y2;
                                }
                            }
                        }

                        // The camera follows the mover. The wait is called only on the game
                        // screen, for forms 0 or 9, and only when the target still differs from
                        // the point after the updates above.
                        GameScr.cam.setPlayerMode(playerIndex);
                        if (CCanvas.curScr == CCanvas.gameScr && (PM.p[playerIndex].isAvenger == 0 || PM.p[playerIndex].isAvenger == 9) && (PM.p[playerIndex].xToNow != x2 || PM.p[playerIndex].yToNow != y2))
                        {
                            mSystem.mWait();
                        }

                        break;
                    }
                case 21:
                    {
                        // The target is set first; movePlayer runs only if the player is not
                        // already there. The wait is skipped for the local player and for players
                        // marked isRunSpeed.
                        sbyte playerIndex = msg.reader().readByte();
                        short x4 = msg.reader().readShort();
                        short y5 = msg.reader().readShort();
                        PM.p[playerIndex].xToNow = x4;
                        PM.p[playerIndex].yToNow = y5;
                        if (PM.p[playerIndex].x != x4 || PM.p[playerIndex].y != y5)
                        {
                            GameScr.pm.movePlayer(playerIndex, x4, y5);
                            if (playerIndex != GameScr.myIndex && !PM.p[playerIndex].isRunSpeed)
                            {
                                mSystem.mWait();
                            }
                        }

                        break;
                    }
                case -64:
                    {
                        // Same as command 21, except that it marks the player isRunSpeed and
                        // always waits after starting a move.
                        sbyte playerIndex = msg.reader().readByte();
                        short x3 = msg.reader().readShort();
                        short y3 = msg.reader().readShort();
                        PM.p[playerIndex].xToNow = x3;
                        PM.p[playerIndex].yToNow = y3;
                        PM.p[playerIndex].isRunSpeed = true;
                        if (PM.p[playerIndex].x != x3 || PM.p[playerIndex].y != y3)
                        {
                            GameScr.pm.movePlayer(playerIndex, x3, y3);
                            mSystem.mWait();
                        }

                        break;
                    }
                case 53:
                    {
                        CRes.outz("UPDATE XY");
                        // Direct position correction through GameScr.pm.updatePlayerXY, with no
                        // movement or wait.
                        sbyte playerIndex = msg.reader().readByte();
                        short x = msg.reader().readShort();
                        short y = msg.reader().readShort();
                        GameScr.pm.updatePlayerXY(playerIndex, x, y);
                        break;
                    }
                case 22:
                case 84:
                    {
                        // Shot. The header holds shot type, critical, shooter, bullet type, wind,
                        // force and xTha. Extra bytes then depend on the bullet type: 17 and 19
                        // add one byte; 14 and 40 add angle and force into BM; 44, 45 and 47 add
                        // an angle.
                        InfoDlg.hide();
                        sbyte type = msg.reader().readByte();
                        CRes.outz("TYPE SHOOT= " + type);
                        sbyte critical = msg.reader().readByte();
                        CRes.outz("FIRE ARMY critical= " + critical);
                        sbyte player = msg.reader().readByte();
                        sbyte bullType = msg.reader().readByte();
                        CRes.outz("BULLET TYPE= " + bullType);
                        short wind = msg.reader().readShort();
                        short force = msg.reader().readShort();
                        short xTha = msg.reader().readShort();
                        sbyte min = 0;
                        if (bullType == 17 || bullType == 19)
                        {
                            min = msg.reader().readByte();
                        }

                        if (bullType == 14 || bullType == 40)
                        {
                            BM.angle = msg.reader().readByte();
                            BM.force = msg.reader().readByte();
                        }

                        if (bullType == 44 || bullType == 45 || bullType == 47)
                        {
                            BM.angle = msg.reader().readByte();
                            CRes.outz("ANGLE= " + BM.angle);
                        }

                        // nBull paths follow, and BM.nOrbit is set to that count.
                        sbyte gun = msg.reader().readByte();
                        sbyte nBull = msg.reader().readByte();
                        BM.nOrbit = nBull;
                        CRes.outz("NBULL= " + nBull);
                        short[][] x = new short[nBull][];
                        short[][] y = new short[nBull][];
                        short[][] xBullet = new short[nBull][];
                        short[][] yBullet = new short[nBull][];
                        for (int i = 0; i < nBull; i++)
                        {
                            short lent = msg.reader().readShort();
                            CRes.outz("LENT= " + lent);
                            short[] tmpx = new short[lent];
                            short[] tmpy = new short[lent];
                            short[] xPaint = new short[lent];
                            short[] yPaint = new short[lent];
                            // Shot type 0 sends the first point as absolute shorts and each later
                            // point as signed byte steps from the previous one. For example, start
                            // (100, 200) with steps (3, -2) and (4, -1) gives (103, 198) and then
                            // (107, 197).
                            if (type == 0)
                            {
                                for (int j = 0; j < lent; j++)
                                {
                                    if (j == 0)
                                    {
                                        tmpx[j] = msg.reader().readShort();
                                        tmpy[j] = msg.reader().readShort();
                                        xPaint[j] = tmpx[j];
                                        yPaint[j] = tmpy[j];
                                    }
                                    else
                                    {
                                        // For bullet type 49, the final point is absolute rather
                                        // than a step and is followed by two laser offset bytes. A
                                        // high frame rate halves them, so 7 becomes 3. The break
                                        // leaves the point loop, which is correct because this is
                                        // the last point.
                                        if (j == lent - 1 && bullType == 49)
                                        {
                                            try
                                            {
                                                xPaint[j] = msg.reader().readShort();
                                                yPaint[j] = msg.reader().readShort();
                                                if (bullType == 49)
                                                {
                                                    Bullet.dXLaser = msg.reader().readByte();
                                                    Bullet.dYLaser = msg.reader().readByte();
                                                    if (CScreen.isUseHighFrameRate())
                                                    {
                                                        Bullet.dXLaser /= 2;
                                                        Bullet.dYLaser /= 2;
                                                    }
                                                }

                                                break;
                                            }
                                            catch (Exception)
                                            {
                                                CRes.outz("error");
                                                break;
                                            }
                                        }

                                        // tmpx and tmpy keep the raw steps; only xPaint and yPaint
                                        // are passed on.
                                        tmpx[j] = msg.reader().readByte();
                                        tmpy[j] = msg.reader().readByte();
                                        xPaint[j] = (short)(xPaint[j - 1] + tmpx[j]);
                                        yPaint[j] = (short)(yPaint[j - 1] + tmpy[j]);
                                    }

                                    if (bullType == 17)
                                    {
                                        CRes.outz("xPaint= " + xPaint[j] + "yPaint= " + yPaint[j]);
                                    }
                                }
                            }

                            // Shot type 1 sends every point as absolute shorts.
                            if (type == 1)
                            {
                                for (int j = 0; j < lent; j++)
                                {
                                    xPaint[j] = msg.reader().readShort();
                                    yPaint[j] = msg.reader().readShort();
                                }
                            }

                            x[i] = xPaint;
                            y[i] = yPaint;
                            // Bullet type 48 adds a list of hit points for each path in xBullet
                            // and yBullet. For other types those entries stay null.
                            if (bullType == 48)
                            {
                                sbyte lench = msg.reader().readByte();
                                short[] x2 = new short[lench];
                                short[] y2 = new short[lench];
                                for (int k = 0; k < lench; k++)
                                {
                                    x2[k] = msg.reader().readShort();
                                    y2[k] = msg.reader().readShort();
                                    CRes.outz("xHit= " + x2[k]);
                                }

                                xBullet[i] = x2;
                                yBullet[i] = y2;
                            }
                        }

                        // A trailing byte of 1 or 2 is followed by one point. Any other value
                        // leaves xsuper and ysuper at -1.
                        sbyte nSuper = msg.reader().readByte();
                        CRes.outz("type sieu cao= " + nSuper);
                        int xsuper = -1;
                        int ysuper = -1;
                        if (nSuper == 1 || nSuper == 2)
                        {
                            xsuper = msg.reader().readShort();
                            ysuper = msg.reader().readShort();
                            CRes.outz("xsuper= " + xsuper + " ysuper= " + ysuper);
                        }

                        // Every byte is read before the null check, so a missing shooter does not
                        // shift later messages.
                        if (PM.p[player] != null)
                        {
                            PM.p[player].shoot(critical, player, wind, force, bullType, x, y, gun, min, xTha, xBullet, yBullet, xsuper, ysuper);
                            if (CCanvas.curScr == CCanvas.gameScr)
                            {
                                mSystem.mWait();
                            }
                        }

                        break;
                    }
                case 51:
                    {
                        // HP update: index, unsigned HP, a pixel byte and a death status.
                        sbyte player2 = msg.reader().readByte();
                        CRes.outz("who update HP= " + player2);
                        int hp = msg.reader().readUnsignedShort();
                        sbyte px = msg.reader().readByte();
                        sbyte statusDie = msg.reader().readByte();
                        if (PM.p[player2] != null)
                        {
                            PM.p[player2].updateHP(hp, px);
                            // A change from status 2 to 0 adds a fixed chat line under that
                            // player's name.
                            if (PM.p[player2].stateDie == 2 && statusDie == 0)
                            {
                                GameScr.chatList.addElement(PM.p[player2].name + ": Cám ơn đồng đội đã cứu mình!");
                            }

                            PM.p[player2].stateDie = statusDie;
                            // Status 2 starts the death effect at clip 0 with dyDie 25. Status 3
                            // removes the slot unless it holds the local player.
                            switch (statusDie)
                            {
                                case 2:
                                    PM.p[player2].dieEffect = true;
                                    PM.p[player2].clipDie = 0;
                                    PM.p[player2].dyDie = 25;
                                    break;
                                case 3:
                                    if (PM.p[player2] != PM.getMyPlayer())
                                    {
                                        PM.p[player2] = null;
                                    }

                                    break;
                            }

                            CRes.outz("Nhan Message: UPDATE HP: " + player2 + " nextHP: " + hp + " pixel= " + px);
                        }

                        break;
                    }
                case 83:
                    // Return to menu. A game screen is ensured and its objects cleared, then
                    // mNotify is called.
                    MenuScr.gI().show();
                    if (CCanvas.gameScr == null)
                    {
                        CCanvas.gameScr = new GameScr();
                    }

                    CCanvas.gameScr.clearObject();
                    mSystem.mNotify();
                    break;
                case 24:
                    {
                        CRes.outz("NEXT TURN");
                        sbyte ii = msg.reader().readByte();
                        int x = msg.reader().readShort();
                        int y = msg.reader().readShort();
                        // The local player's force and held input are cleared before the next
                        // player is set, so input from the last turn does not carry over.
                        CPlayer.isShooting = false;
                        if (PM.getMyPlayer() != null)
                        {
                            PM.getMyPlayer().force = 0f;
                            PM.getMyPlayer().force_2 = 0f;
                            CCanvas.clearAllPointerEvent();
                            CCanvas.clearKeyHold();
                            CCanvas.clearKeyPressed();
                        }

                        Music.play(Music.NEXT_TURN, 2f);
                        GameScr.pm.setNextPlayer(ii, x, y);
                        // A list of n player indexes with speeds follows and replaces
                        // nexPlayerIndex and currSpeed.
                        sbyte n = msg.reader().readByte();
                        GameScr.nexPlayerIndex = new int[n];
                        GameScr.currSpeed = new int[n];
                        for (int i = 0; i < n; i++)
                        {
                            GameScr.nexPlayerIndex[i] = msg.reader().readByte();
                            GameScr.currSpeed[i] = msg.reader().readShort();
                        }

                        // The turn timer is set and the bullet count reset for every turn.
                        GameScr.time.seconds = msg.reader().readByte();
                        GameScr.bm.nBull = 0;
                        if (nextTurnFlag)
                        {
                            nextTurnFlag = false;
                            if (CCanvas.curScr == CCanvas.gameScr)
                            {
                                CCanvas.endDlg();
                            }
                        }

                        if (GameScr.trainingMode)
                        {
                            Hint.nextTurn = true;
                        }

                        break;
                    }
                case 25:
                    {
                        sbyte arrow = msg.reader().readByte();
                        sbyte wind = msg.reader().readByte();
                        // Wind arrow and strength go straight to GameScr.changeWind.
                        GameScr.changeWind(arrow, wind);
                        CRes.outz("Nhan Message: CHANGE WIND: " + arrow + " : " + wind);
                        break;
                    }
                case 26:
                    {
                        sbyte index = msg.reader().readByte();
                        sbyte typeItem = msg.reader().readByte();
                        short arg = msg.reader().readShort();
                        CRes.outz("USED ITEM = " + typeItem);
                        // The player at this slot uses item typeItem, with true, 0 and the short
                        // argument passed along.
                        PM.p[index].UseItem(typeItem, true, 0, arg);
                        break;
                    }
                case 71:
                    {
                        // Team change is passed on, and the balance is recomputed afterwards.
                        int id = msg.reader().readInt();
                        sbyte b = msg.reader().readByte();
                        gameLogicHandler.onChangeTeam(id, b);
                        PrepareScr.calcBalance();
                        break;
                    }
                case 50:
                    {
                        // Match result: winning team, two ints, a map id, and a list of ids whose
                        // count is a signed byte. A count of zero or less leaves the list empty.
                        sbyte winTeam = msg.reader().readByte();
                        int dats = msg.reader().readInt();
                        int moneyBonus = msg.reader().readInt();
                        short mapId = msg.reader().readShort();
                        short[] ids = new short[0];
                        sbyte size = msg.reader().readByte();
                        if (size > 0)
                        {
                            ids = new short[size];
                            for (int i = 0; i < ids.Length; i++)
                            {
                                ids[i] = msg.reader().readShort();
                            }
                        }

                        CPlayer.isShooting = false;
                        // mNotifyAll is called both before and after setWin.
                        mSystem.mNotifyAll();
                        CCanvas.gameScr.setWin(winTeam, dats, moneyBonus, mapId, ids);
                        CCanvas.prepareScr.resetReady();
                        // readyDelay is set to 5 after the ready states are reset.
                        CCanvas.prepareScr.readyDelay = 5;
                        CRes.outz("<< team Win " + winTeam + " moneyBonus " + moneyBonus);
                        mSystem.mNotifyAll();
                        break;
                    }
                case 72:
                    {
                        // Purchase result. The byte pairs and two ints are read only to move past
                        // them, then the dialog is hidden.
                        sbyte itemCount = msg.reader().readByte();
                        CRes.outz("nITEM BUY= " + itemCount);
                        sbyte[] listId2 = new sbyte[itemCount];
                        sbyte[] listIdx = new sbyte[itemCount];
                        for (int i = 0; i < itemCount; i++)
                        {
                            listId2[i] = msg.reader().readByte();
                            listIdx[i] = msg.reader().readByte();
                        }

                        msg.reader().readInt();
                        msg.reader().readInt();
                        InfoDlg.hide();
                        break;
                    }
                case -51:
                    // Chat shown with index -1.
                    CCanvas.gameScr.showChat(-1, msg.reader().readUTF());
                    break;
                case 63:
                    {
                        // Three strings are read and only logged.
                        string text = msg.reader().readUTF();
                        string data2 = msg.reader().readUTF();
                        string to = msg.reader().readUTF();
                        CRes.outz("text: " + text + "    data: " + data2 + "    to: " + to);
                        break;
                    }
                case 75:
                    // Map change, applied only outside the game screen or in training mode.
                    if (CCanvas.curScr != CCanvas.gameScr || GameScr.trainingMode)
                    {
                        sbyte id14 = msg.reader().readByte();
                        CRes.outz("Map ID = " + id14);
                        PrepareScr.curMap = id14;
                        // Map images and maps are dropped and mSystem.gcc is called before
                        // createMap.
                        MM.mapImages.removeAllElements();
                        MM.maps.removeAllElements();
                        mSystem.gcc();
                        GameScr.mm.createMap(id14);
                    }

                    break;
                case 76:
                    {
                        // Board info: room, board id, board name and currLevel, in that order.
                        PrepareScr.currentRoom = msg.reader().readByte();
                        sbyte id11 = msg.reader().readByte();
                        string name4 = msg.reader().readUTF();
                        PrepareScr.currLevel = msg.reader().readByte();
                        CRes.outz("boardID= " + id11 + " boardName= " + name4);
                        Panel.setBoardName(id11, name4);
                        break;
                    }
                case 78:
                    // A leading boolean chooses between an invite list (true) and one incoming
                    // invite (false).
                    if (msg.reader().readBoolean())
                    {
                        sbyte numb = msg.reader().readByte();
                        MyVector _players = new MyVector();
                        for (int i = 0; i < numb; i++)
                        {
                            PlayerInfo info2 = new PlayerInfo();
                            info2.name = msg.reader().readUTF();
                            info2.IDDB = msg.reader().readInt();
                            info2.gun = msg.reader().readByte();
                            info2.xu = msg.reader().readInt();
                            info2.level2 = msg.reader().readUnsignedByte();
                            info2.level2Percen = msg.reader().readUnsignedByte();
                            // Five equipment shorts are stored in the row for the player's gun
                            // byte.
                            for (int j2 = 0; j2 < 5; j2++)
                            {
                                info2.equipID[info2.gun][j2] = msg.reader().readShort();
                            }

                            info2.getQuanHam();
                            info2.getMyEquip();
                            info2.isReady = true;
                            _players.addElement(info2);
                        }

                        CCanvas.endDlg();
                        GameLogicHandler.gI().onInviteList(_players);
                    }
                    else
                    {
                        CRes.outz("Someone invite ");
                        string name2 = msg.reader().readUTF();
                        sbyte room = msg.reader().readByte();
                        sbyte board = msg.reader().readByte();
                        string boardName = msg.reader().readUTF();
                        InviteInfo info = new InviteInfo();
                        info.roomInvite = room;
                        info.boardInvite = board;
                        info.boarNameInvite = boardName;
                        // The yes button carries an InviteInfo to perform id 1002, which joins
                        // that room and board; no goes to id 1001.
                        CCanvas.startYesNoDlg(name2, new Command(L.yes(), this, 1002, info), new Command(L.no(), this, 1001, null));
                    }

                    break;
                case 86:
                    {
                        // The name, address and size byte go to onURL.
                        string name5 = msg.reader().readUTF();
                        string url = msg.reader().readUTF();
                        sbyte size = msg.reader().readByte();
                        gameLogicHandler.onURL(name5, url, size);
                        CRes.outz("B= " + url);
                        break;
                    }
                case 87:
                    {
                        // Only the local name is updated.
                        string name3 = msg.reader().readUTF();
                        CRes.outz("myName= " + name3);
                        MyMidlet.myInfo.name = name3;
                        break;
                    }
                case 89:
                    {
                        // Builds a boss-flagged CPlayer and places it directly at the slot read.
                        // Action 5 calls setGift1 and action 6 setGift2, with flip true when the
                        // byte is 0.
                        CPlayer player3 = new CPlayer();
                        player3.index = msg.reader().readByte();
                        sbyte cAction4 = msg.reader().readByte();
                        player3.head = msg.reader().readShort();
                        player3.x = msg.reader().readShort();
                        player3.y = msg.reader().readShort();
                        bool flip = msg.reader().readByte() == 0;
                        CRes.outz("GIFT x= " + player3.x + " gift Y= " + player3.y + "------------------------- index= " + player3.index);
                        bool checkIDDBMe = MyMidlet.myInfo.IDDB != player3.IDDB;
                        player3.init(player3.x, player3.y, checkIDDBMe, player3.look, player3.maxhp, 1000);
                        player3.isBoss = true;
                        PM.p[player3.index] = player3;
                        if (cAction4 == 5)
                        {
                            player3.setGift1(flip);
                        }

                        if (cAction4 == 6)
                        {
                            player3.setGift2(flip);
                        }

                        break;
                    }
                case 92:
                    {
                        // Replaces MM.undestroyTile with a list whose count is a short.
                        short tileCount = msg.reader().readShort();
                        MM.undestroyTile = new short[tileCount];
                        for (int i = 0; i < tileCount; i++)
                        {
                            MM.undestroyTile[i] = msg.reader().readShort();
                        }

                        break;
                    }
                case 95:
                    {
                        CRes.outz("CAPTURE");
                        // Capture of target by the player at this slot; the wait is called only on
                        // the game screen.
                        sbyte playerIndex = msg.reader().readByte();
                        sbyte target = msg.reader().readByte();
                        PM.p[playerIndex].capture(target);
                        if (CCanvas.curScr == CCanvas.gameScr)
                        {
                            mSystem.mWait();
                        }

                        break;
                    }
                case 96:
                    {
                        // Marks the target poisoned, with its effect, and sets the attacker's look
                        // to SDOWN.
                        sbyte playerIndex = msg.reader().readByte();
                        sbyte target = msg.reader().readByte();
                        PM.p[target].isPoison = true;
                        PM.p[target].poisonEff = true;
                        PM.p[playerIndex].sLook = CPlayer.SDOWN;
                        if (CCanvas.curScr == CCanvas.gameScr)
                        {
                            mSystem.mWait();
                        }

                        break;
                    }
                case 97:
                    {
                        // Exp gain: a short gain, the new total, then a skipped byte. The
                        // animation runs only on the game screen, for a non-zero gain, when the
                        // local slot is filled.
                        int addExp = msg.reader().readShort();
                        MyMidlet.myInfo.exp = msg.reader().readInt();
                        MyMidlet.myInfo.getStringLevel();
                        CRes.outz("expAdd= " + addExp);
                        msg.reader().readByte();
                        if (CCanvas.curScr == CCanvas.gameScr && addExp != 0 && PM.p[GameScr.myIndex] != null)
                        {
                            PM.p[GameScr.myIndex].updateExp(addExp);
                        }

                        break;
                    }
                case -46:
                    // Stat page, handled only when the first byte is 0: points, six tisoPoint
                    // bytes, six ability shorts and six abilityPercent values.
                    if (msg.reader().readByte() == 0)
                    {
                        MyMidlet.myInfo.point = msg.reader().readShort();
                        for (int i = 0; i < 6; i++)
                        {
                            CCanvas.panel.tisoPoint[i] = msg.reader().readByte();
                        }

                        for (int i = 0; i < 6; i++)
                        {
                            CCanvas.panel.ability[i] = msg.reader().readShort();
                            // The percent values are read once, after the sixth ability. Each is
                            // read only if at least two bytes remain, otherwise 0, so shorter
                            // payloads are accepted.
                            if (i == 5)
                            {
                                for (int j = 0; j < 6; j++)
                                {
                                    CCanvas.panel.abilityPercent[j] = ((msg.reader().available() >= 2) ? msg.reader().readShort() : ((short)0));
                                }
                            }
                        }

                        InfoDlg.hide();
                        // If MyInfoDlg is waiting, the data goes there; otherwise the level panel
                        // is set and shown.
                        if (MyInfoDlg.waiting)
                        {
                            MyInfoDlg.onData();
                        }
                        else
                        {
                            CCanvas.panel.setTypeLevel();
                            if (!CCanvas.panel.isShow)
                            {
                                CCanvas.panel.show();
                            }
                        }
                    }

                    break;
                case 100:
                    {
                        // Lucky effect for this slot, followed by GameScr.waitting.
                        sbyte id15 = msg.reader().readByte();
                        CRes.outz("Lucky " + id15);
                        PM.p[id15].lucky();
                        GameScr.waitting();
                        break;
                    }
                case -43:
                    {
                        // Shop page for one tab; typeBuy 4 is mapped to tab 0.
                        InfoDlg.isShow = false;
                        sbyte typeBuy = msg.reader().readByte();
                        if (typeBuy == 4)
                        {
                            typeBuy = 0;
                        }

                        CRes.outz("t Indxe= " + typeBuy);
                        Panel.currPageShop[typeBuy] = msg.reader().readByte();
                        Panel.maxPageShop[typeBuy] = msg.reader().readByte();
                        int len = msg.reader().readUnsignedByte();
                        CRes.outz("max page= " + Panel.maxPageShop[typeBuy] + " curr page= " + Panel.currPageShop[typeBuy] + " item lent= " + len);
                        // Only this tab's array is replaced; the other tabs keep their items.
                        CPlayer.arrItemShop[typeBuy] = new Item[len];
                        for (int i = 0; i < len; i++)
                        {
                            short id9 = msg.reader().readShort();
                            CPlayer.arrItemShop[typeBuy][i] = new Item();
                            // Every position gets an Item, even for id -1. An entry with -1 has no
                            // template and reads no further bytes.
                            if (id9 != -1)
                            {
                                CPlayer.arrItemShop[typeBuy][i] = new Item();
                                CPlayer.arrItemShop[typeBuy][i].template = ItemTemplates.get(id9 + "");
                                CPlayer.arrItemShop[typeBuy][i].buyCoin = msg.reader().readInt();
                                CPlayer.arrItemShop[typeBuy][i].buyGold = msg.reader().readInt();
                                CPlayer.arrItemShop[typeBuy][i].strbuyCoin = NinjaUtil.getMoneys(CPlayer.arrItemShop[typeBuy][i].buyCoin);
                                CPlayer.arrItemShop[typeBuy][i].strbuyGold = NinjaUtil.getMoneys(CPlayer.arrItemShop[typeBuy][i].buyGold);
                                sbyte size = msg.reader().readByte();
                                // Here a size of -1 means no options, and 0 gives an empty option
                                // array; the other lists in this file test for 0 instead.
                                if (size != -1)
                                {
                                    CPlayer.arrItemShop[typeBuy][i].itemOption = new ItemOption[size];
                                    for (int j = 0; j < CPlayer.arrItemShop[typeBuy][i].itemOption.Length; j++)
                                    {
                                        sbyte id10 = msg.reader().readByte();
                                        int param6 = msg.reader().readUnsignedShort();
                                        if (id10 != -1)
                                        {
                                            CPlayer.arrItemShop[typeBuy][i].itemOption[j] = new ItemOption(id10, param6);
                                            CPlayer.arrItemShop[typeBuy][i].compare = CCanvas.panel.getCompare(CPlayer.arrItemShop[typeBuy][i]);
                                        }
                                    }
                                }
                            }
                        }

                        CCanvas.panel.setTabShop();
                        CCanvas.panel.cmtoY = (CCanvas.panel.cmy = 0);
                        break;
                    }
                case 103:
                    {
                        // Full shop layout: panel mode, tab count, then for each tab an index
                        // byte, a name, a page count and its item list.
                        InfoDlg.hide();
                        CRes.outz("SHOP EQUIP");
                        bool pn = false;
                        if (CCanvas.w > 2 * Panel.WIDTH_PANEL)
                        {
                            pn = true;
                        }

                        sbyte typew = msg.reader().readByte();
                        int lent = msg.reader().readUnsignedByte();
                        CRes.outz("num TS= " + lent);
                        CPlayer.arrItemShop = new Item[lent][];
                        // On narrow screens, one extra last tab is added for the inventory. With 3
                        // tabs, the name array holds 4 and the last entry is fixed text.
                        Panel.shopTabName = new string[lent + (!pn ? 1 : 0)][];
                        for (int o = 0; o < Panel.shopTabName.Length; o++)
                        {
                            Panel.shopTabName[o] = new string[2];
                        }

                        if (!pn)
                        {
                            Panel.shopTabName[lent] = new string[2] { "Hành", "Trang" };
                        }

                        Panel.maxPageShop = new int[lent];
                        Panel.currPageShop = new int[lent];
                        CCanvas.panel.currIndexShop = new int[lent];
                        for (int i = 0; i < lent; i++)
                        {
                            CCanvas.panel.currIndexShop[i] = msg.reader().readByte();
                            string tabName = msg.reader().readUTF();
                            int lentShop = msg.reader().readByte();
                            Panel.maxPageShop[i] = lentShop;
                            CRes.outz("max page= " + lentShop);
                            Panel.currPageShop[i] = 0;
                            CRes.outz("tName= " + tabName);
                            // A tab name is split at the newline into two title lines. A name
                            // without a newline fills line one and leaves line two empty. Three or
                            // more parts keep the prepared empty pair.
                            string[] splitTabName = CRes.split(tabName, "\n", 0);
                            if (splitTabName.Length == 2)
                            {
                                Panel.shopTabName[i] = splitTabName;
                            }

                            if (splitTabName.Length == 1)
                            {
                                Panel.shopTabName[i][0] = splitTabName[0];
                                Panel.shopTabName[i][1] = string.Empty;
                            }

                            int length = msg.reader().readUnsignedByte();
                            CRes.outz("so luong item= " + length);
                            CPlayer.arrItemShop[i] = new Item[length];
                            for (int k = 0; k < length; k++)
                            {
                                short id8 = msg.reader().readShort();
                                CRes.outz("shop template id= " + id8);
                                // Unlike command -43, an id of -1 leaves the slot null, but the
                                // option byte is still read.
                                if (id8 != -1)
                                {
                                    CPlayer.arrItemShop[i][k] = new Item();
                                    CPlayer.arrItemShop[i][k].template = ItemTemplates.get(id8 + "");
                                    CPlayer.arrItemShop[i][k].buyCoin = msg.reader().readInt();
                                    CPlayer.arrItemShop[i][k].buyGold = msg.reader().readInt();
                                    CPlayer.arrItemShop[i][k].strbuyCoin = NinjaUtil.getMoneys(CPlayer.arrItemShop[i][k].buyCoin);
                                    CPlayer.arrItemShop[i][k].strbuyGold = NinjaUtil.getMoneys(CPlayer.arrItemShop[i][k].buyGold);
                                }

                                sbyte idOption = msg.reader().readByte();
                                CRes.outz("option size= " + idOption);
                                if (idOption != 0)
                                {
                                    CPlayer.arrItemShop[i][k].itemOption = new ItemOption[idOption];
                                    for (int j = 0; j < CPlayer.arrItemShop[i][k].itemOption.Length; j++)
                                    {
                                        sbyte id10 = msg.reader().readByte();
                                        int param2 = msg.reader().readUnsignedShort();
                                        if (id10 != -1)
                                        {
                                            CPlayer.arrItemShop[i][k].itemOption[j] = new ItemOption(id10, param2);
                                            CPlayer.arrItemShop[i][k].compare = CCanvas.panel.getCompare(CPlayer.arrItemShop[i][k]);
                                        }
                                    }
                                }
                            }
                        }

                        // Wide screens get a second panel for the player's equipment, with a
                        // single empty title.
                        if (pn)
                        {
                            CCanvas.panel2 = new Panel();
                            CCanvas.panel2.tabName[7] = new string[1][]
                            {
                            new string[1] { string.Empty }
                            };
                            CCanvas.panel2.setTypeMyEquip();
                            CCanvas.panel2.show();
                        }

                        // Tab name sets 0 and 1 both point at the same shopTabName array.
                        CCanvas.panel.tabName[0] = (CCanvas.panel.tabName[1] = Panel.shopTabName);
                        CCanvas.panel.setTypeShop(typew);
                        CCanvas.panel.show();
                        break;
                    }
                case 105:
                    {
                        // Money update. The amounts are shown on the game screen, stored with
                        // formatted copies, and followed by the two hammer bytes.
                        int xu = msg.reader().readInt();
                        int luong = msg.reader().readInt();
                        CRes.outz("xu= " + xu + " luong= " + luong);
                        if (CCanvas.curScr == CCanvas.gameScr)
                        {
                            CCanvas.gameScr.showUpdateMoney(xu, luong);
                        }

                        MyMidlet.myInfo.xu = xu;
                        MyMidlet.myInfo.luong = luong;
                        MyMidlet.myInfo.strXu = NinjaUtil.getMoneys(xu);
                        MyMidlet.myInfo.strLuong = NinjaUtil.getMoneys(luong);
                        CPlayer.busyHammer = msg.reader().readByte();
                        CPlayer.nHammer = msg.reader().readByte();
                        break;
                    }
                case 106:
                    {
                        // Eye smoke on a player, with the fire byte read before the index.
                        sbyte fire = msg.reader().readByte();
                        sbyte playerIndex = msg.reader().readByte();
                        CCanvas.gameScr.checkEyeSmoke(playerIndex, fire);
                        break;
                    }
                case 107:
                    {
                        // Freeze state on a player, with the type byte read before the index.
                        sbyte freezeType = msg.reader().readByte();
                        sbyte playerIndex = msg.reader().readByte();
                        CCanvas.gameScr.checkFreeze(playerIndex, freezeType);
                        break;
                    }
                case 108:
                    {
                        // Position check for one player.
                        sbyte player = msg.reader().readByte();
                        CCanvas.gameScr.checkPostion(player);
                        break;
                    }
                case 109:
                    {
                        CRes.outz("DAT BOM HEN GIO");
                        // Time bomb events, keyed by a sub-action from 0 to 4 and a bomb id: 0
                        // places a bomb, 1 explodes, 2 sets a percentage, 3 removes, 4 sets turns.
                        int id7 = msg.reader().readByte();
                        sbyte idBom = msg.reader().readByte();
                        if (id7 == 0)
                        {
                            int x = msg.reader().readInt();
                            int y = msg.reader().readInt();
                            sbyte turn2 = msg.reader().readByte();
                            CRes.outz("bomb x= " + x + " bomb y= " + y);
                            TimeBomb b = new TimeBomb(idBom, x, y, turn2);
                            CCanvas.gameScr.addTimeBomb(b);
                        }

                        if (id7 == 1)
                        {
                            CRes.outz("BOM EXPLORE id=" + idBom);
                            sbyte size = msg.reader().readByte();
                            // A size byte of 0 explodes this bomb; 1 explodes all of them.
                            if (size == 0)
                            {
                                CCanvas.gameScr.explodeTimeBomb(idBom);
                            }

                            if (size == 1)
                            {
                                CCanvas.gameScr.explodeAll(idBom);
                            }

                            // The camera target comes from the bomb list after the explode call.
                            // If no bomb with that id remains in GameScr.timeBombs, the camera
                            // goes to (0, 0).
                            int x2 = 0;
                            int y2 = 0;
                            for (int i = 0; i < GameScr.timeBombs.size(); i++)
                            {
                                TimeBomb bomb = (TimeBomb)GameScr.timeBombs.elementAt(i);
                                if (bomb.id == idBom)
                                {
                                    x2 = bomb.x;
                                    y2 = bomb.y;
                                    break;
                                }
                            }

                            GameScr.cam.setTargetPointMode(x2, y2);
                            mSystem.mWait();
                        }

                        if (id7 == 2)
                        {
                            sbyte p = msg.reader().readByte();
                            for (int j = 0; j < GameScr.timeBombs.size(); j++)
                            {
                                TimeBomb bomb = (TimeBomb)GameScr.timeBombs.elementAt(j);
                                if (bomb.id == idBom)
                                {
                                    bomb.percentRemove = p;
                                    CRes.outz("perCent= " + p);
                                    break;
                                }
                            }
                        }

                        if (id7 == 3)
                        {
                            for (int k = 0; k < GameScr.timeBombs.size(); k++)
                            {
                                TimeBomb bomb = (TimeBomb)GameScr.timeBombs.elementAt(k);
                                if (bomb.id == idBom)
                                {
                                    GameScr.timeBombs.removeElementAt(k);
                                    break;
                                }
                            }
                        }

                        if (id7 == 4)
                        {
                            for (int l = 0; l < GameScr.timeBombs.size(); l++)
                            {
                                TimeBomb bomb = (TimeBomb)GameScr.timeBombs.elementAt(l);
                                if (bomb.id == idBom)
                                {
                                    // Sub-action 4 reads its turn byte only when the bomb is
                                    // found.
                                    bomb.turn = msg.reader().readByte();
                                    break;
                                }
                            }
                        }

                        break;
                    }
                case 113:
                    {
                        // Anger value for one player, applied only if the slot is filled.
                        sbyte player = msg.reader().readByte();
                        sbyte angry = msg.reader().readByte();
                        CRes.outz("angry= " + angry);
                        if (PM.p[player] != null)
                        {
                            PM.p[player].updateAngry(angry);
                        }

                        break;
                    }
                case 119:
                    {
                        // Chest. Type 0 starts the chest view; type 1 reads nine results.
                        sbyte type = msg.reader().readByte();
                        InfoDlg.hide();
                        if (CCanvas.panel.isShow)
                        {
                            CCanvas.panel.hide();
                        }

                        if (type == 0)
                        {
                            CCanvas.gameScrRPG.initChest();
                        }

                        if (type == 1)
                        {
                            Item[] items = new Item[9];
                            for (int i = 0; i < 9; i++)
                            {
                                short id2 = msg.reader().readShort();
                                sbyte quantity = msg.reader().readByte();
                                if (id2 != -1)
                                {
                                    items[i] = new Item();
                                    items[i].template = ItemTemplates.get(id2 + "");
                                    items[i].quantity = quantity;
                                }

                                sbyte lent2 = msg.reader().readByte();
                                if (lent2 != 0)
                                {
                                    items[i].itemOption = new ItemOption[lent2];
                                    for (int j = 0; j < items[i].itemOption.Length; j++)
                                    {
                                        sbyte id10 = msg.reader().readByte();
                                        int param2 = msg.reader().readUnsignedShort();
                                        if (id10 != -1)
                                        {
                                            items[i].itemOption[j] = new ItemOption(id10, param2);
                                        }

                                        if (id10 == 16)
                                        {
                                            items[i].nSocket++;
                                            if (param2 != 0)
                                            {
                                                ItemTemplate gemTemplate = ItemTemplates.get(param2 + "");
                                                if (gemTemplate != null)
                                                {
                                                    items[i].gems.addElement(gemTemplate.iconID + "");
                                                    items[i].addGemEffect(gemTemplate);
                                                }
                                            }
                                        }

                                        if (id10 == 17)
                                        {
                                            items[i].level = param2;
                                        }
                                    }
                                }
                            }

                            // The first result is swapped into the position the player chose,
                            // focusChest. With focusChest 4, items[0] and items[4] change places
                            // before resultChest.
                            Item o = items[0];
                            items[0] = items[CCanvas.gameScrRPG.focusChest];
                            items[CCanvas.gameScrRPG.focusChest] = o;
                            CCanvas.gameScrRPG.resultChest(items);
                        }

                        break;
                    }
                case -71:
                    {
                        // Registration result. False shows the text in an OK dialog. True closes
                        // the session, clears the saved userAo name and logs in again.
                        bool isRes = msg.reader().readBoolean();
                        CRes.outz("isRes= " + isRes);
                        if (!isRes)
                        {
                            CCanvas.startOKDlg(msg.reader().readUTF());
                        }
                        else
                        {
                            Session_ME.gI().close();
                            Rms.saveRMSString("userAo", string.Empty);
                            CCanvas.endDlg();
                            LoginScr.gI().doLogin();
                        }

                        break;
                    }
                case 123:
                    {
                        CRes.outz("CHAT TO TEAM");
                        MsgInfo sms8 = new MsgInfo();
                        // Team chat is shown as a private chat, with a label appended to the
                        // sender's name.
                        sms8.fromName = msg.reader().readUTF() + " " + L.chatAll();
                        sms8.message = msg.reader().readUTF();
                        gameLogicHandler.onChatFrom(sms8);
                        break;
                    }
                case 124:
                    {
                        sbyte player = msg.reader().readByte();
                        sbyte attacker2 = msg.reader().readByte();
                        // Ghost hit. The player is then turned according to the attacker's x
                        // compared with its own.
                        PM.p[player].ghostHit(attacker2);
                        PM.p[player].checkGhostLook(PM.p[attacker2].x, PM.p[player].x);
                        if (CCanvas.curScr == CCanvas.gameScr)
                        {
                            mSystem.mWait();
                        }

                        break;
                    }
                case 125:
                    // One byte is read and ignored.
                    msg.reader().readByte();
                    break;
                case 126:
                    {
                        // Map image pieces. They are skipped without reading once the player has
                        // left the prepare screen.
                        if (PrepareScr.exitFromPrepareScr)
                        {
                            break;
                        }

                        int id6 = msg.reader().readShort();
                        short lent3 = msg.reader().readShort();
                        CRes.outz("Get material Icon " + id6 + " lent= " + lent3);
                        sbyte[] data2 = new sbyte[lent3];
                        msg.reader().read(ref data2, 0, lent3);
                        Image img = null;
                        try
                        {
                            img = Image.createImage(data2, 0, lent3);
                        }
                        catch (Exception)
                        {
                            img = null;
                        }

                        // A failed decode calls skipImage in place of addImage.
                        if (img != null)
                        {
                            GameScr.mm.addImage(id6, img);
                        }
                        else
                        {
                            CRes.outz("Anh map loi id=" + id6);
                            GameScr.mm.skipImage();
                        }

                        img = null;
                        break;
                    }
                case 80:
                    {
                        sbyte playerIndex = msg.reader().readByte();
                        // Invisibility check for one player.
                        CCanvas.gameScr.checkInvisible2(playerIndex);
                        break;
                    }
                case 59:
                    {
                        sbyte playerIndex = msg.reader().readByte();
                        // Vampire check for one player.
                        CCanvas.gameScr.checkVampire(playerIndex);
                        break;
                    }
                case -6:
                    // Random map choice, applied outside the game screen: a wait dialog is shown,
                    // loaded maps are dropped, and the chosen map is built.
                    if (CCanvas.curScr != CCanvas.gameScr)
                    {
                        CRes.outz("RANDOM MAP");
                        sbyte id5 = msg.reader().readByte();
                        CRes.outz("tMID= " + id5);
                        CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
                        MM.maps.removeAllElements();
                        if (CCanvas.curScr == CCanvas.gameScr)
                        {
                            CCanvas.curScr = CCanvas.prepareScr;
                        }

                        GameScr.mm.createMap(id5);
                        mSystem.gcc();
                    }

                    break;
                case -10:
                    // Eight item counts into GameScr.num, one byte each.
                    for (int i = 0; i < 8; i++)
                    {
                        GameScr.num[i] = msg.reader().readByte();
                        CRes.outz("item num= " + GameScr.num[i]);
                    }

                    break;
                case -12:
                    {
                        CRes.outz("nhan shop biet doi");
                        CCanvas.endDlg();
                        // Clan shop list: each entry's fields are read into a ClanItem, and the
                        // list is shown in the panel.
                        sbyte numBD = msg.reader().readByte();
                        CRes.outz("nCL+ " + numBD);
                        MyVector shopBietdois = new MyVector();
                        for (int i = 0; i < numBD; i++)
                        {
                            ClanItem cl = new ClanItem();
                            cl.id = msg.reader().readByte();
                            cl.name = msg.reader().readUTF();
                            CRes.outz("name= " + cl.name);
                            cl.xu = msg.reader().readInt();
                            cl.luong = msg.reader().readInt();
                            cl.expDate = msg.reader().readByte();
                            cl.levelRequire = msg.reader().readByte();
                            shopBietdois.addElement(cl);
                        }

                        CCanvas.panel.setTypeShopBietDoi(shopBietdois);
                        CCanvas.panel.show();
                        break;
                    }
                case -14:
                    {
                        CRes.outz("BANG THANH TICH");
                        // Rankings. Type -1 loads menu titles into subMenuString[2] in lower case.
                        // Other types read player rows until the payload runs out and pass the
                        // negated type on, so 3 becomes -3.
                        sbyte type = msg.reader().readByte();
                        CRes.outz("TypE= " + type);
                        if (type == -1)
                        {
                            sbyte length = msg.reader().readByte();
                            MenuScr.subMenuString[2] = new string[length];
                            for (int i = 0; i < length; i++)
                            {
                                MenuScr.subMenuString[2][i] = msg.reader().readUTF().ToLower();
                            }
                        }
                        else
                        {
                            sbyte b = msg.reader().readByte();
                            string s = msg.reader().readUTF();
                            MyVector players = new MyVector();
                            while (msg.reader().available() > 0)
                            {
                                PlayerInfo info = new PlayerInfo();
                                info.IDDB = msg.reader().readInt();
                                info.name = msg.reader().readUTF();
                                info.gun = msg.reader().readByte();
                                info.clanID = msg.reader().readShort();
                                info.level2 = msg.reader().readUnsignedByte();
                                info.level2Percen = msg.reader().readByte();
                                info.getQuanHam();
                                info.STT = msg.reader().readUnsignedByte();
                                for (int j = 0; j < 5; j++)
                                {
                                    info.equipID[info.gun][j] = msg.reader().readShort();
                                }

                                info.aa = msg.reader().readUTF();
                                info.isReady = true;
                                info.getMyEquip();
                                players.addElement(info);
                            }

                            gameLogicHandler.onXepHanglist((sbyte)(-type), b, players, s);
                        }

                        break;
                    }
                case -19:
                    {
                        CRes.outz("Change room name");
                        // Room names. The panel entry index is id + player count + 1, so id 2 with
                        // 3 players targets entry 6.
                        sbyte sizeRoom = msg.reader().readByte();
                        for (int j = 0; j < sizeRoom; j++)
                        {
                            sbyte id4 = msg.reader().readByte();
                            string name = msg.reader().readUTF();
                            sbyte numberPlayer = msg.reader().readByte();
                            CCanvas.panel.changeName(id4 + numberPlayer + 1, name);
                        }

                        break;
                    }
                case -23:
                    {
                        // Missions are read until the payload runs out, then shown in the panel.
                        CRes.outz("MISSION");
                        CCanvas.endDlg();
                        MyVector mis = new MyVector();
                        while (msg.reader().available() > 0)
                        {
                            Mission info = new Mission();
                            info.id = msg.reader().readByte();
                            info.level = msg.reader().readByte();
                            info.name = msg.reader().readUTF();
                            info.reward = msg.reader().readUTF();
                            info.require = msg.reader().readInt();
                            info.have = msg.reader().readInt();
                            info.isComplete = msg.reader().readBoolean();
                            CRes.outz("id = " + info.id + " level= " + info.level + " name= " + info.name + " require=" + info.require + " have= " + info.have + " reward= " + info.reward);
                            mis.addElement(info);
                        }

                        CCanvas.panel.vMission = mis;
                        CCanvas.panel.setTypeMission();
                        CCanvas.panel.show();
                        break;
                    }
                case -24:
                    {
                        // A byte is skipped and the cup count stored.
                        msg.reader().readByte();
                        int cup = msg.reader().readInt();
                        CRes.outz("curr CUP= " + cup);
                        MyMidlet.myInfo.cup = cup;
                        break;
                    }
                case -25:
                    {
                        // Yes/no prompt whose yes button carries the id as text. perform 1003
                        // parses it back and sends get_more_day(1, id).
                        int id16 = msg.reader().readInt();
                        string sms10 = msg.reader().readUTF();
                        string t = id16 + string.Empty;
                        CCanvas.startYesNoDlg(sms10, new Command(L.yes(), this, 1003, t), new Command(L.no(), this, 1001, null));
                        break;
                    }
                case -26:
                    {
                        // Provider and agent are stored in MyMidlet and saved to storage.
                        string agent = msg.reader().readUTF();
                        sbyte provider = msg.reader().readByte();
                        CRes.outz("agent= " + agent + " provider= " + provider);
                        MyMidlet.PROVIDER = provider;
                        CRes.saveRMSInt("provider", provider);
                        MyMidlet.AGENT = agent;
                        CRes.saveRMS_String("agent", agent);
                        break;
                    }
                case -99:
                    // Opens a fresh character creation screen.
                    CCanvas.endDlg();
                    CCanvas.initCharScreen = new CreateCharScr();
                    CCanvas.initCharScreen.show();
                    break;
                case -47:
                    {
                        // Popup text plus a menu of sz choices. Each choice carries an Item whose
                        // itemId is its position, and perform 1004 sends that position back.
                        ChatPopupNR.addChatPopup(msg.reader().readUTF(), 100000, 35, 1);
                        sbyte sz = msg.reader().readByte();
                        CRes.outz("size=" + sz);
                        MyVector command = new MyVector();
                        for (int c = 0; c < sz; c++)
                        {
                            Item it = new Item();
                            it.itemId = c;
                            command.addElement(new Command(msg.reader().readUTF(), this, 1004, it));
                        }

                        CCanvas.menu.startAt(command, 0);
                        if (InfoDlg.isShow)
                        {
                            InfoDlg.hide();
                        }

                        if (CCanvas.panel.isDetail)
                        {
                            CCanvas.panel.closeDetail();
                        }

                        break;
                    }
                case -70:
                    {
                        // Popup with only a close button (0), or with an action button and close
                        // (1). These commands go to ChatPopupNR.currChatPopup, not to this
                        // handler.
                        CRes.outz("BIG MESSAGE .......................................");
                        CCanvas.endDlg();
                        ChatPopupNR.addChatPopup(msg.reader().readUTF(), 100000, 35, 1);
                        sbyte objID = msg.reader().readByte();
                        if (objID == 0)
                        {
                            MyVector command = new MyVector();
                            command.addElement(new Command(L.close(), ChatPopupNR.currChatPopup, 1001, null));
                            CCanvas.menu.startAt(command, 0);
                        }

                        if (objID == 1)
                        {
                            string data = msg.reader().readUTF();
                            string textButton = msg.reader().readUTF();
                            MyVector command = new MyVector();
                            command.addElement(new Command(textButton, ChatPopupNR.currChatPopup, 1000, data));
                            command.addElement(new Command(L.close(), ChatPopupNR.currChatPopup, 1001, null));
                            CCanvas.menu.startAt(command, 0);
                        }

                        break;
                    }
                case -62:
                    {
                        // Two guide texts are split into lines at newlines, with a title after
                        // each. isPayment is set.
                        string huongDan2 = msg.reader().readUTF();
                        CCanvas.iHuongdan = 0;
                        CCanvas.huongdan2 = mFont.split(huongDan2, "\n");
                        CCanvas.paymentTitle2 = msg.reader().readUTF();
                        string huongDan1 = msg.reader().readUTF();
                        CCanvas.huongdan1 = mFont.split(huongDan1, "\n");
                        CCanvas.paymentTitle1 = msg.reader().readUTF();
                        CCanvas.isPayment = true;
                        // The shop submenu gets four entries, two of them fixed text.
                        MenuScr.subMenuString[MenuScr.MENU_CUAHANG] = new string[4] { L.shop(), L.trangbi(), "Nạp vàng", "Nạp ngọc" };
                        break;
                    }
                case -63:
                    {
                        // Adds a player or boss at slot id14. Ids -54 to -57 create BigBoss kinds
                        // 1 to 4; any other id creates a plain CPlayer.
                        InfoDlg.hide();
                        msg.reader().readByte();
                        sbyte id14 = msg.reader().readByte();
                        int iDDB = msg.reader().readInt();
                        CPlayer bo;
                        switch (iDDB)
                        {
                            case -54:
                                bo = new Assets.src.player.BigBoss(1);
                                break;
                            case -55:
                                bo = new Assets.src.player.BigBoss(2);
                                break;
                            case -56:
                                bo = new Assets.src.player.BigBoss(3);
                                break;
                            case -57:
                                bo = new Assets.src.player.BigBoss(4);
                                break;
                            default:
                                bo = new CPlayer();
                                break;
                        }

                        bo.index = id14;
                        bo.IDDB = iDDB;
                        bo.name = msg.reader().readUTF();
                        bo.head = msg.reader().readShort();
                        bo.leg = msg.reader().readShort();
                        bo.body = msg.reader().readShort();
                        bo.hat = msg.reader().readShort();
                        bo.wing = msg.reader().readShort();
                        bo.wp = msg.reader().readShort();
                        bo.x = msg.reader().readShort();
                        bo.y = msg.reader().readShort();
                        bo.maxhp = msg.reader().readShort();
                        sbyte bossType = msg.reader().readByte();
                        CRes.outz("BOSS TYPE=================================" + bossType + " hp = " + bo.maxhp);
                        bool checkIDDBMe = true;
                        bo.init(bo.x, bo.y, checkIDDBMe, bo.look, bo.maxhp, 1000);
                        // Negative ids are bosses on team 2; others get the odd/even slot team.
                        if (bo.IDDB < 0)
                        {
                            bo.isBoss = true;
                            bo.teamColor = 2;
                        }
                        else
                        {
                            bo.teamColor = (sbyte)((bo.index % 2 != 0) ? 1 : 0);
                        }

                        PM.p[bo.index] = bo;
                        // Boss type 0 comes with an airplane 30 left of and 150 above the boss, a
                        // splash entry from 108 above, and a camera wait. Types 3 and 4 set
                        // balloon modes. Type 10 reads an avenger byte and an owner index.
                        if (bossType == 0)
                        {
                            Airplane air = new Airplane(0, bo.y);
                            air.speed = 0;
                            air.x = bo.x - 30;
                            air.y = bo.y - 150;
                            if (CCanvas.gameScr == null)
                            {
                                CCanvas.gameScr = new GameScr();
                            }

                            CCanvas.gameScr.airplanes.addElement(air);
                            Music.play(Music.HELICOPTER, 10f);
                            bo.ySplash = bo.y;
                            bo.isSplash = true;
                            bo.init2(bo.x, bo.y - 108);
                            if (GameScr.cam != null)
                            {
                                GameScr.cam.setTargetPointMode(bo.x, bo.y);
                                GameScr.waitting();
                            }

                            CCanvas.tToWait = 100;
                        }

                        if (bossType == 3)
                        {
                            bo.setBaloonBoss();
                        }

                        if (bossType == 4)
                        {
                            bo.setBaloonGun();
                        }

                        if (bossType == 10)
                        {
                            bo.isAvenger = msg.reader().readByte();
                            bo.indexOwner = msg.reader().readByte();
                            // An owned copy takes its owner's team. When the owner has isLokiCopy
                            // set and its team differs from the local player's, the copy takes the
                            // owner's pLoki team instead.
                            if (bo.indexOwner != -1)
                            {
                                if (PM.p[bo.indexOwner].isLokiCopy)
                                {
                                    if (PM.getMyPlayer().teamColor == PM.p[bo.indexOwner].teamColor)
                                    {
                                        bo.teamColor = PM.p[bo.indexOwner].teamColor;
                                    }
                                    else
                                    {
                                        bo.teamColor = PM.p[bo.indexOwner].pLoki.teamColor;
                                    }
                                }
                                else
                                {
                                    bo.teamColor = PM.p[bo.indexOwner].teamColor;
                                }

                                // Owned copies get runSpeed 3.
                                bo.runSpeed = 3;
                            }
                        }

                        break;
                    }
                case 121:
                    // Two strings configure mSystem before createAdmob.
                    mSystem.publicID = msg.reader().readUTF();
                    mSystem.strAdmob = msg.reader().readUTF();
                    mSystem.createAdmob();
                    break;
                case 122:
                    {
                        // Login delay. A wait dialog is opened and closed within the same handler,
                        // and the wait time and start times are stored in LoginScr.
                        CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
                        short wait = msg.reader().readShort();
                        CRes.outz("second login = " + wait);
                        LoginScr.timeLogin = wait;
                        LoginScr.currTimeLogin = (LoginScr.lastTimeLogin = mSystem.currentTimeMillis());
                        CCanvas.endDlg();
                        break;
                    }
                case -91:
                    {
                        sbyte cAction2 = msg.reader().readByte();
                        InfoDlg.hide();
                        if (cAction2 == 0)
                        {
                            sbyte index = msg.reader().readByte();
                            sbyte index2 = msg.reader().readByte();
                            // Sub-action 0: the player at index takes the look, HP and name of
                            // index2, and its own look is kept in pLoki. The HP bar is scaled to
                            // 25, so hp 300 of 1200 gives 300 * 25 / 1200 = 6.
                            if (PM.p[index2] != null && PM.p[index] != null)
                            {
                                PM.p[index].isLokiCopy = true;
                                PM.p[index].pLoki = new CPlayer();
                                PM.p[index].pLoki.head = PM.p[index].head;
                                PM.p[index].pLoki.leg = PM.p[index].leg;
                                PM.p[index].pLoki.body = PM.p[index].body;
                                PM.p[index].pLoki.wp = PM.p[index].wp;
                                PM.p[index].pLoki.hat = PM.p[index].hat;
                                PM.p[index].pLoki.wing = PM.p[index].wing;
                                PM.p[index].pLoki.isAvenger = PM.p[index].isAvenger;
                                PM.p[index].pLoki.maxhp = PM.p[index].maxhp;
                                PM.p[index].pLoki.name = PM.p[index2].name;
                                // pLoki's team is the player's own when that matches the local
                                // player's team; otherwise it is the copied player's team.
                                if (PM.getMyPlayer().teamColor == PM.p[index].teamColor)
                                {
                                    PM.p[index].pLoki.teamColor = PM.p[index].teamColor;
                                }
                                else
                                {
                                    PM.p[index].pLoki.teamColor = PM.p[index2].teamColor;
                                }

                                PM.p[index].head = PM.p[index2].head;
                                PM.p[index].leg = PM.p[index2].leg;
                                PM.p[index].body = PM.p[index2].body;
                                PM.p[index].wp = PM.p[index2].wp;
                                PM.p[index].hat = PM.p[index2].hat;
                                PM.p[index].wing = PM.p[index2].wing;
                                PM.p[index].isAvenger = PM.p[index2].isAvenger;
                                PM.p[index].hp = PM.p[index2].hp;
                                PM.p[index].maxhp = PM.p[index2].maxhp;
                                PM.p[index].hpRectW = PM.p[index2].hp * 25 / PM.p[index2].maxhp;
                            }

                            new Explosion(PM.p[index].x, PM.p[index].y, 9);
                        }

                        if (cAction2 == 1)
                        {
                            // Sub-actions 1, 2, 3, 7, 10 and 11 arm a skill on the local player
                            // and open a menu with fire command 1019 plus one or two skill
                            // commands, all aimed at CCanvas.gameScr.
                            PM.p[GameScr.myIndex].isHawlSpecial = true;
                            MyVector specialMenu = new MyVector(string.Empty);
                            specialMenu.addElement(new Command("Bắn", CCanvas.gameScr, 1019, null));
                            specialMenu.addElement(new Command("Chọn mục tiêu", CCanvas.gameScr, 15002, PM.p[GameScr.myIndex]));
                            CCanvas.menu.startAt(specialMenu, 0);
                        }

                        if (cAction2 == 2)
                        {
                            PM.p[GameScr.myIndex].isUltronSpecial = true;
                            MyVector specialMenu = new MyVector(string.Empty);
                            specialMenu.addElement(new Command("Bắn", CCanvas.gameScr, 1019, null));
                            specialMenu.addElement(new Command("Nhân bản", CCanvas.gameScr, 15004, PM.p[GameScr.myIndex]));
                            CCanvas.menu.startAt(specialMenu, 0);
                        }

                        if (cAction2 == 3)
                        {
                            PM.p[GameScr.myIndex].isThorSpecial = true;
                            MyVector specialMenu = new MyVector(string.Empty);
                            specialMenu.addElement(new Command("Bắn", CCanvas.gameScr, 1019, null));
                            specialMenu.addElement(new Command("Sấm sét", CCanvas.gameScr, 15005, PM.p[GameScr.myIndex]));
                            CCanvas.menu.startAt(specialMenu, 0);
                        }

                        if (cAction2 == 4)
                        {
                            // Sub-action 4 makes holes. With trap 10, trap / 3 is 3, so the rock
                            // calls use random(7), random(6) and random(5), paired with
                            // random(-11, -8), random(-11, -7) and random(-11, -7).
                            int trap = 10;
                            msg.reader().readByte();
                            sbyte bulletType = msg.reader().readByte();
                            sbyte holeCount = msg.reader().readByte();
                            // More than one hole shakes the camera at strength 4.
                            if (holeCount > 1)
                            {
                                Camera.shaking = 4;
                            }

                            short[] x = new short[holeCount];
                            short[] y = new short[holeCount];
                            for (int i = 0; i < holeCount; i++)
                            {
                                x[i] = msg.reader().readShort();
                                y[i] = msg.reader().readShort();
                                new Explosion((int)x[i], Camera.y, (int)x[i], (int)y[i], 17);
                                new Explosion((int)x[i], (int)y[i], 9);
                                GameScr.mm.makeHole(x[i], y[i], bulletType);
                                GameScr.sm.addRock(x[i], y[i], CRes.random(4 + trap / 3), CRes.random(-8 - trap / 3, -5 - trap / 3), 3);
                                GameScr.sm.addRock(x[i], y[i], CRes.random(3 + trap / 3), CRes.random(-8 - trap / 3, -4 - trap / 3), 3);
                                GameScr.sm.addRock(x[i], y[i], CRes.random(2 + trap / 3), CRes.random(-8 - trap / 3, -4 - trap / 3), 3);
                            }
                        }

                        if (cAction2 == 7)
                        {
                            PM.p[GameScr.myIndex].isXeGioReady = true;
                            MyVector specialMenu = new MyVector(string.Empty);
                            specialMenu.addElement(new Command("Bắn", CCanvas.gameScr, 1019, null));
                            specialMenu.addElement(new Command("Xé gió ← trái", CCanvas.gameScr, 15006, PM.p[GameScr.myIndex]));
                            specialMenu.addElement(new Command("Xé gió → phải", CCanvas.gameScr, 15007, PM.p[GameScr.myIndex]));
                            CCanvas.menu.startAt(specialMenu, 0);
                        }

                        if (cAction2 == 8)
                        {
                            int slashSubType = msg.reader().readByte();
                            int slashDir     = msg.reader().readByte();
                            int slashCount   = msg.reader().readByte();
                            // A negative count becomes an empty list, so slashXs never gets a
                            // negative length.
                            int[] slashXs = new int[slashCount > 0 ? slashCount : 0];
                            for (int sk = 0; sk < slashXs.Length; sk++) slashXs[sk] = msg.reader().readByte();
                            SlashFx.spawn(slashSubType, slashDir, slashXs);
                        }

                        if (cAction2 == 9)
                        {
                            PM.p[GameScr.myIndex].isThorSpecial = false;
                        }

                        if (cAction2 == 10)
                        {
                            PM.p[GameScr.myIndex].isThorSpecial = true;
                            PM.p[GameScr.myIndex].isThorHammer = true;
                            MyVector specialMenu = new MyVector(string.Empty);
                            specialMenu.addElement(new Command("Bắn", CCanvas.gameScr, 1019, null));
                            specialMenu.addElement(new Command("Búa sét", CCanvas.gameScr, 15005, PM.p[GameScr.myIndex]));
                            CCanvas.menu.startAt(specialMenu, 0);
                        }

                        if (cAction2 == 11)
                        {
                            PM.p[GameScr.myIndex].isCannonArmed = false;
                            PM.p[GameScr.myIndex].isCannonReady = true;
                            MyVector specialMenu = new MyVector(string.Empty);
                            specialMenu.addElement(new Command("Bắn", CCanvas.gameScr, 1019, null));
                            specialMenu.addElement(new Command("Pháo năng lượng", CCanvas.gameScr, 15008, PM.p[GameScr.myIndex]));
                            CCanvas.menu.startAt(specialMenu, 0);
                        }

                        if (cAction2 == 12)
                        {
                            int ccSuper = msg.reader().readByte();
                            int ccBase  = msg.reader().readShort();
                            int ccCount = msg.reader().readByte();
                            int[] ccXs = new int[ccCount > 0 ? ccCount : 0];
                            for (int ck = 0; ck < ccXs.Length; ck++) ccXs[ck] = msg.reader().readByte();
                            int ccSx = -1, ccSy = -1;
                            // The super point is optional: it is read only when at least four
                            // bytes remain, otherwise it stays at -1, -1.
                            if (msg.reader().available() >= 4) {
                                ccSx = msg.reader().readShort();
                                ccSy = msg.reader().readShort();
                            }
                            SkillFx.spawnCannon(ccSuper, ccBase, ccXs, ccSx, ccSy);
                        }

                        if (cAction2 == 5)
                        {
                            // Sub-action 5 opens the disguise menu only if at least one living,
                            // non-boss player on another team, with IDDB at least -1000000,
                            // exists.
                            int enemy = 0;
                            for (int i = 0; i < PM.p.Length; i++)
                            {
                                if (PM.p[i] != null)
                                {
                                    CPlayer p = PM.p[GameScr.myIndex];
                                    if (PM.p[i].IDDB != p.IDDB && PM.p[i].IDDB >= -1000000 && PM.p[i].stateDie == 0 && !PM.p[i].isBoss && PM.p[i].hp > 0 && PM.p[i].teamColor != p.teamColor)
                                    {
                                        enemy++;
                                    }
                                }
                            }

                            if (enemy == 0)
                            {
                                break;
                            }

                            PM.p[GameScr.myIndex].isLokiSpecial = true;
                            MyVector command = new MyVector(string.Empty);
                            command.addElement(new Command("Bắn", CCanvas.gameScr, 1019, null));
                            command.addElement(new Command("Giả dạng", CCanvas.gameScr, 15000, PM.p[GameScr.myIndex]));
                            CCanvas.menu.startAt(command, 0);
                        }

                        break;
                    }
                case 88:
                    // Achievements. The list is replaced first, so a non-zero lead byte leaves it
                    // empty.
                    CCanvas.panel.vAchievement = new MyVector();
                    if (msg.reader().readByte() == 0)
                    {
                        sbyte size = msg.reader().readByte();
                        for (int j = 0; j < size; j++)
                        {
                            Assets.src.model.Achievement info = new Assets.src.model.Achievement();
                            info.id = msg.reader().readByte();
                            info.name = msg.reader().readUTF();
                            info.description = msg.reader().readUTF();
                            info.des = mFont.tahoma_7_grey.splitFontArray(info.description, Panel.WIDTH_PANEL - 10);
                            info.received = msg.reader().readByte();
                            info.current = msg.reader().readInt();
                            info.max = msg.reader().readInt();
                            // percent is current * 100 / max, clamped to 0..100; 150 of 100 gives
                            // 100. A max of 0 throws, and the message is dropped.
                            info.percent = info.current * 100 / info.max;
                            if (info.percent > 100)
                            {
                                info.percent = 100;
                            }

                            if (info.percent < 0)
                            {
                                info.percent = 0;
                            }

                            info.money = msg.reader().readInt();
                            info.star = msg.reader().readByte();
                            // The stored star value is the received byte plus one.
                            info.star++;
                            CCanvas.panel.vAchievement.addElement(info);
                        }
                    }

                    // The panel is switched to achievements only if it is not already shown.
                    if (!CCanvas.panel.isShow)
                    {
                        CCanvas.panel.setTypeAchievement();
                        CCanvas.panel.show();
                    }

                    InfoDlg.hide();
                    break;
                    case -126:
                {
                    // Profile of one player, read in the same field order as friend list records
                    // and shown in the player info panel.
                    CPlayer cpl = new CPlayer();
                    cpl.IDDB = msg.reader().readInt();
                    cpl.name = msg.reader().readUTF();
                    cpl.head = msg.reader().readShort();
                    cpl.hat = msg.reader().readShort();
                    cpl.body = msg.reader().readShort();
                    cpl.leg = msg.reader().readShort();
                    cpl.wing = msg.reader().readShort();
                    cpl.wp = msg.reader().readShort();
                    cpl.exp = msg.reader().readInt();
                    cpl.getStringLevel();
                    cpl.status = msg.reader().readByte();
                    cpl.clan = new Clan();
                    cpl.clan.imgID = msg.reader().readShort();
                    CCanvas.panel.setTypePlayerInfo(cpl);
                    CCanvas.panel.show();
                    InfoDlg.hide();
                    break;
                }
                case -98:
                    {
                        CPlayer pl = null;
                        // Second game mode, working on PM.p2. A sub-type byte selects the action.
                        int type2 = msg.reader().readByte();
                        switch (type2)
                        {
                            case 0:
                                {
                                    sbyte joinIndex = msg.reader().readByte();
                                    CRes.outz("join index= " + joinIndex);
                                    // Sub-type 0: a join. Any other slot holding the same IDDB is
                                    // cleared first, so one player never occupies two slots.
                                    PM.p2[joinIndex] = new CPlayer();
                                    PM.p2[joinIndex].IDDB = msg.reader().readInt();
                                    for (int j = 0; j < PM.p2.Length; j++)
                                    {
                                        if (j != joinIndex && PM.p2[j] != null && PM.p2[j].IDDB == PM.p2[joinIndex].IDDB)
                                        {
                                            PM.p2[j] = null;
                                        }
                                    }

                                    PM.p2[joinIndex].name = msg.reader().readUTF();
                                    PM.p2[joinIndex].clanID = msg.reader().readShort();
                                    PM.p2[joinIndex].exp = msg.reader().readInt();
                                    PM.p2[joinIndex].getStringLevel();
                                    PM.p2[joinIndex].head = msg.reader().readShort();
                                    PM.p2[joinIndex].leg = msg.reader().readShort();
                                    PM.p2[joinIndex].body = msg.reader().readShort();
                                    PM.p2[joinIndex].hat = msg.reader().readShort();
                                    PM.p2[joinIndex].wing = msg.reader().readShort();
                                    PM.p2[joinIndex].wp = msg.reader().readShort();
                                    PM.p2[joinIndex].index = joinIndex;
                                    PM.p2[joinIndex].isAvenger = msg.reader().readByte();
                                    if (PM.p2[joinIndex].isFlyAvenger())
                                    {
                                        PM.p2[joinIndex].isMoveAvenger = true;
                                        PM.p2[joinIndex].runSpeed = 2;
                                        PM.p2[joinIndex].falling = false;
                                    }
                                    else
                                    {
                                        PM.p2[joinIndex].falling = true;
                                    }

                                    CRes.outz("joint id= " + PM.p2[joinIndex].IDDB + ", name=" + PM.p2[joinIndex].name + ", exp=" + PM.p2[joinIndex].exp + " head= " + PM.p2[joinIndex].head + " leg= " + PM.p2[joinIndex].leg + " body=" + PM.p2[joinIndex].body + " hat= " + PM.p2[joinIndex].hat + " wp= " + PM.p2[joinIndex].wp + " ??? isAvenger " + PM.p2[joinIndex].isAvenger);
                                    // For the local player: small images are unloaded, the index
                                    // is stored, a target is searched and loaded maps are dropped.
                                    if (PM.p2[joinIndex].IDDB == MyMidlet.myInfo.IDDB)
                                    {
                                        SmallImage.unload();
                                        PM.p2[joinIndex].isMe = true;
                                        Assets.src.rpg.GameScrRPG.myIndex = joinIndex;
                                        MyMidlet.myInfo.index = joinIndex;
                                        PM.p2[joinIndex].power = MyMidlet.myInfo.power;
                                        PM.p2[joinIndex].target = CCanvas.gameScrRPG.searchNearTarget();
                                        MM.maps.removeAllElements();
                                    }

                                    PM.p2[joinIndex].isReady = msg.reader().readByte() == 1;
                                    Assets.src.rpg.GameScrRPG.zone = msg.reader().readByte();
                                    CRes.outz("UPDATE CLAND ID ");
                                    int idClan2 = msg.reader().readInt();
                                    if (idClan2 != -1)
                                    {
                                        PM.p2[joinIndex].clan = new Clan();
                                        PM.p2[joinIndex].clanID = idClan2;
                                        PM.p2[joinIndex].clan.imgID = msg.reader().readShort();
                                    }

                                    PM.p2[joinIndex].pointSeat = msg.reader().readByte();
                                    short x4 = msg.reader().readShort();
                                    short y2 = msg.reader().readShort();
                                    CCanvas.prepareScr.addInfo(PM.p2[joinIndex].name + " vừa vào bàn point = " + PM.p2[joinIndex].pointSeat);
                                    if (PM.p2[joinIndex].isMe)
                                    {
                                        CCanvas.gameScrRPG.initGame();
                                    }

                                    PM.p2[joinIndex].isCom = MyMidlet.myInfo.IDDB != PM.p2[joinIndex].IDDB;
                                    if (PM.p2[joinIndex].isFlyAvenger())
                                    {
                                        PM.p2[joinIndex].init2(x4, y2);
                                        PM.p2[joinIndex].falling = false;
                                    }
                                    else
                                    {
                                        int y4;
                                        // A walker is dropped onto ground: y steps down from the
                                        // sent y until tileTypeAtPixel has bit 4 set, giving up
                                        // past 1000. Example: sent y 200 with ground at 236 places
                                        // the player at 236, and for the local player that spot is
                                        // sent back with moveRPG.
                                        for (y4 = y2; (Assets.src.rpg.GameScrRPG.map.tileTypeAtPixel(x4, y4) & 4) != 4; y4++)
                                        {
                                            if (y4 > 1000)
                                            {
                                                break;
                                            }
                                        }

                                        if (y4 > 1000)
                                        {
                                            PM.p2[joinIndex].init2(x4, y2);
                                        }
                                        else
                                        {
                                            PM.p2[joinIndex].init2(x4, y4);
                                            if (PM.p2[joinIndex].isMe)
                                            {
                                                GameService.gI().moveRPG(x4, y4);
                                            }

                                            PM.p2[joinIndex].state = 0;
                                            PM.p2[joinIndex].falling = false;
                                        }
                                    }

                                    if (PM.p2[joinIndex].isMe)
                                    {
                                        GameScr.initImage();
                                        CCanvas.gameScrRPG.show();
                                    }

                                    break;
                                }
                            case 2:
                                {
                                    sbyte playerIndex = msg.reader().readByte();
                                    // The local player's own echo is ignored before the
                                    // coordinates are read.
                                    if (PM.p2[playerIndex] == PM.getMyPlayer2())
                                    {
                                        break;
                                    }

                                    short x = msg.reader().readShort();
                                    short y = msg.reader().readShort();
                                    PM.p2[playerIndex].xToNow = x;
                                    PM.p2[playerIndex].yToNow = y;
                                    if (PM.p2[playerIndex].x != x || PM.p2[playerIndex].y != y)
                                    {
                                        if (PM.p2[playerIndex].isFlyAvenger())
                                        {
                                            PM.p2[playerIndex].state = 1;
                                            PM.p2[playerIndex].xToNow = x;
                                            PM.p2[playerIndex].yToNow = y;
                                        }
                                        else
                                        {
                                            Assets.src.rpg.GameScrRPG.pm.movePlayer2(playerIndex, x, y);
                                        }
                                    }

                                    break;
                                }
                            case 3:
                                {
                                    sbyte player2 = msg.reader().readByte();
                                    string text = msg.reader().readUTF();
                                    CCanvas.gameScrRPG.showChat(player2, text);
                                    break;
                                }
                            case 1:
                                {
                                    sbyte id = msg.reader().readByte();
                                    if (PM.p2[id] == null)
                                    {
                                        break;
                                    }

                                    // If the local player leaves, every p2 slot, the map, map
                                    // items, NPCs and small images are cleared, and the waiting
                                    // screen is shown if this screen was current.
                                    if (PM.p2[id].isMe)
                                    {
                                        if (CCanvas.curScr == CCanvas.gameScrRPG)
                                        {
                                            Assets.src.screen.WaitingScr.gI().show();
                                        }

                                        for (int j3 = 0; j3 < PM.p2.Length; j3++)
                                        {
                                            if (PM.p2[j3] != null)
                                            {
                                                PM.p2[j3] = null;
                                            }
                                        }

                                        if (Assets.src.rpg.GameScrRPG.map != null)
                                        {
                                            Assets.src.rpg.GameScrRPG.map.unload();
                                        }

                                        if (Assets.src.rpg.GameScrRPG.mapItem != null)
                                        {
                                            Assets.src.rpg.GameScrRPG.mapItem.unload();
                                        }

                                        Assets.src.rpg.GameScrRPG.vNpc.removeAllElements();
                                        SmallImage.unload();
                                        break;
                                    }

                                    PM.p2[id] = null;
                                    break;
                                }
                            case 4:
                                {
                                    sbyte player = msg.reader().readByte();
                                    if (PM.p2[player] == null)
                                    {
                                        break;
                                    }

                                    CCanvas.gameScrRPG.perform(2, PM.p2[player]);
                                    break;
                                }
                            case 7:
                                {
                                    InfoDlg.hide();
                                    // Zone list with four bytes per zone. A read failure is
                                    // discarded, and the zone panel is shown with whatever was
                                    // read.
                                    try
                                    {
                                        Panel.zones = new int[msg.reader().readByte()];
                                        Panel.pts = new int[Panel.zones.Length];
                                        Panel.numPlayer = new int[Panel.zones.Length];
                                        Panel.maxPlayer = new int[Panel.zones.Length];
                                        for (int j = 0; j < Panel.zones.Length; j++)
                                        {
                                            Panel.zones[j] = msg.reader().readByte();
                                            Panel.pts[j] = msg.reader().readByte();
                                            Panel.numPlayer[j] = msg.reader().readByte();
                                            Panel.maxPlayer[j] = msg.reader().readByte();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ((object)ex.StackTrace).ToString();
                                    }

                                    CCanvas.panel.setTypeZone();
                                    CCanvas.panel.show();
                                    break;
                                }
                            case 9:
                                {
                                    // Trade. Action 0 starts one; 1 opens the trade panel for a
                                    // known player; 2 removes an own item by indexUI; 6 receives
                                    // the other side's locked offer; 7 closes the panel.
                                    sbyte cAction = msg.reader().readByte();
                                    CRes.outz("server gui ve giao dich action = " + cAction);
                                    if (cAction == 0)
                                    {
                                        int othidDB = msg.reader().readInt();
                                        CCanvas.gameScrRPG.giaodich(othidDB);
                                    }

                                    if (cAction == 1)
                                    {
                                        int iddd = msg.reader().readInt();
                                        CPlayer oth = PM.getPlayerByIDDB2(iddd);
                                        if (oth == null)
                                        {
                                            break;
                                        }

                                        CCanvas.panel.setTypeGiaoDich(oth);
                                        CCanvas.panel.show();
                                        GameService.gI().getPlayerMenu(iddd);
                                    }

                                    if (cAction == 2)
                                    {
                                        sbyte indexUI = msg.reader().readByte();
                                        for (int j = 0; j < CCanvas.panel.vMyGD.size(); j++)
                                        {
                                            Item item = (Item)CCanvas.panel.vMyGD.elementAt(j);
                                            if (item.indexUI == indexUI)
                                            {
                                                CCanvas.panel.vMyGD.removeElement(item);
                                                break;
                                            }
                                        }
                                    }

                                    // Action 6: the other side has locked. Their items and money
                                    // go to the second panel when it exists, otherwise to the main
                                    // one.
                                    if (cAction == 6)
                                    {
                                        CCanvas.panel.isFriendLock = true;
                                        if (CCanvas.panel2 != null)
                                        {
                                            CCanvas.panel2.isFriendLock = true;
                                        }

                                        CCanvas.panel.vFriendGD.removeAllElements();
                                        if (CCanvas.panel2 != null)
                                        {
                                            CCanvas.panel2.vFriendGD.removeAllElements();
                                        }

                                        int dong = msg.reader().readInt();
                                        int numc = msg.reader().readUnsignedByte();
                                        CRes.outz("numC=" + numc);
                                        for (int j = 0; j < numc; j++)
                                        {
                                            short id = msg.reader().readShort();
                                            if (id != -1)
                                            {
                                                Item item = new Item();
                                                item.template = ItemTemplates.get(id + "");
                                                item.quantity = msg.reader().readByte();
                                                CRes.outz("item quaitly= " + item.quantity);
                                                item.HP = msg.reader().readByte();
                                                item.info = msg.reader().readUTF();
                                                item.content = msg.reader().readUTF();
                                                item.indexUI = j;
                                                item.gems = new MyVector(string.Empty);
                                                item.gemEffects = null;
                                                item.nSocket = 0;
                                                item.isSocketing = false;
                                                sbyte lent = msg.reader().readByte();
                                                if (lent != 0)
                                                {
                                                    item.itemOption = new ItemOption[lent];
                                                    for (int k = 0; k < item.itemOption.Length; k++)
                                                    {
                                                        sbyte id2 = msg.reader().readByte();
                                                        int param3 = msg.reader().readUnsignedShort();
                                                        if (id2 != -1)
                                                        {
                                                            item.itemOption[k] = new ItemOption(id2, param3);
                                                        }

                                                        if (id2 == 15)
                                                        {
                                                            item.isSocketing = true;
                                                            item.daySocket = param3 / 24;
                                                            item.hourSocket = param3 % 24;
                                                        }

                                                        if (id2 == 16)
                                                        {
                                                            item.nSocket++;
                                                            if (param3 != 0)
                                                            {
                                                                ItemTemplate gemTemplate = ItemTemplates.get(param3 + "");
                                                                if (gemTemplate != null)
                                                                {
                                                                    item.gems.addElement(gemTemplate.iconID + "");
                                                                    item.addGemEffect(gemTemplate);
                                                                }
                                                            }
                                                        }

                                                        if (id2 == 17)
                                                        {
                                                            item.level = param3;
                                                        }
                                                    }

                                                    item.compare = CCanvas.panel.getCompare(item);
                                                }

                                                _ = item.template.type;
                                                if (CCanvas.panel2 != null)
                                                {
                                                    CCanvas.panel2.vFriendGD.addElement(item);
                                                }
                                                else
                                                {
                                                    CCanvas.panel.vFriendGD.addElement(item);
                                                }
                                            }
                                        }

                                        // Bag flags and arrItemGhepNgoc are cleared after the
                                        // offer is read.
                                        for (int j = 0; j < CPlayer.arrItemBag.Length; j++)
                                        {
                                            if (CPlayer.arrItemBag[j] != null)
                                            {
                                                CPlayer.arrItemBag[j].isInBalo = false;
                                            }
                                        }

                                        for (int j = 0; j < CPlayer.arrItemGhepNgoc.Length; j++)
                                        {
                                            CPlayer.arrItemGhepNgoc[j] = null;
                                        }

                                        InfoDlg.hide();
                                        if (CCanvas.panel2 != null)
                                        {
                                            CCanvas.panel2.setTabGiaoDich(false);
                                            CCanvas.panel2.friendMoneyGD = dong;
                                        }
                                        else
                                        {
                                            CCanvas.panel.friendMoneyGD = dong;
                                            if (CCanvas.panel.currentTabIndex == 2)
                                            {
                                                CCanvas.panel.setTabGiaoDich(false);
                                            }
                                        }
                                    }

                                    // Only action 7 continues to close the panel; every other
                                    // action stops here.
                                    if (cAction != 7)
                                    {
                                        break;
                                    }

                                    InfoDlg.hide();
                                    if (CCanvas.panel.isShow)
                                    {
                                        CCanvas.panel.hide();
                                    }

                                    break;
                                }
                            case 10:
                                {
                                    // The NPC list replaces vNpc; template 6 is read but not
                                    // added.
                                    Assets.src.rpg.GameScrRPG.vNpc.removeAllElements();
                                    int npcCount = msg.reader().readByte();
                                    CRes.outz("NPC size= " + npcCount);
                                    for (int j = 0; j < npcCount; j++)
                                    {
                                        sbyte id3 = msg.reader().readByte();
                                        short hp = msg.reader().readShort();
                                        short maxhp = msg.reader().readShort();
                                        sbyte templateID = msg.reader().readByte();
                                        CRes.outz("template = " + templateID);
                                        short mspeed = msg.reader().readShort();
                                        short x = msg.reader().readShort();
                                        short y = msg.reader().readShort();
                                        short npcArg = msg.reader().readShort();
                                        if (templateID != 6)
                                        {
                                            Assets.src.rpg.Npc npc = new Assets.src.rpg.Npc(j, id3, hp, maxhp, templateID, mspeed, x, y, npcArg);
                                            Assets.src.rpg.GameScrRPG.vNpc.addElement(npc);
                                        }
                                    }

                                    break;
                                }
                            case 12:
                                {
                                    // NPC dialog. Text and options are read only for the NPC with
                                    // this template that is also getMyPlayer2's npcFocus. The menu
                                    // starts with a fixed command 19 and opens only if no menu is
                                    // already shown.
                                    int idNpc = msg.reader().readByte();
                                    CRes.outz("npc id= " + idNpc);
                                    for (int j = 0; j < Assets.src.rpg.GameScrRPG.vNpc.size(); j++)
                                    {
                                        Assets.src.rpg.Npc npc2 = (Assets.src.rpg.Npc)Assets.src.rpg.GameScrRPG.vNpc.elementAt(j);
                                        if (npc2.templateId != idNpc || !npc2.Equals(PM.getMyPlayer2().npcFocus))
                                        {
                                            continue;
                                        }

                                        string sayCmd = msg.reader().readUTF();
                                        int optionCount = msg.reader().readByte();
                                        MyVector npcMenu = new MyVector("menu");
                                        npcMenu.addElement(new Command("Chiến đấu", CCanvas.gameScrRPG, 19, null));
                                        for (int k = 0; k < optionCount; k++)
                                        {
                                            npcMenu.addElement(new Command(msg.reader().readUTF(), CCanvas.gameScrRPG, 8, null));
                                        }

                                        if (CCanvas.menu.showMenu)
                                        {
                                            break;
                                        }

                                        CCanvas.menu.startAt(npcMenu, 0);
                                        ChatPopupNR.addChatPopup(npc2.avatar, sayCmd, 100000, npc2.x, npc2.y - 50);
                                        if (CPlayer.keyChatNPC)
                                        {
                                            CPlayer.keyChatNPC = false;
                                            CCanvas.menu.menuSelectedItem = 0;
                                        }

                                        break;
                                    }

                                    break;
                                }
                            case 13:
                                {
                                    sbyte id4 = msg.reader().readByte();
                                    if (PM.p2[id4] != null)
                                    {
                                        PM.p2[id4].isReady = msg.reader().readByte() == 1;
                                    }

                                    break;
                                }
                            case 14:
                                {
                                    // Filters. Action 0 sets map filter flags, and action 3 sets
                                    // money filter flags; each opens its panel type if needed.
                                    sbyte action2 = msg.reader().readByte();
                                    if (action2 == 0)
                                    {
                                        int sizeFilter = msg.reader().readByte();
                                        for (int j = 0; j < MM.mapFiles.size(); j++)
                                        {
                                            ((MapFile)MM.mapFiles.elementAt(j)).isCheckFilter = false;
                                        }

                                        for (int j = 0; j < sizeFilter; j++)
                                        {
                                            sbyte idMap = msg.reader().readByte();
                                            for (int m = 0; m < MM.mapFiles.size(); m++)
                                            {
                                                MapFile map = (MapFile)MM.mapFiles.elementAt(m);
                                                if (map.mapID == idMap)
                                                {
                                                    map.isCheckFilter = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (CCanvas.panel.type != 26)
                                        {
                                            CCanvas.panel.setTypeMapFilter();
                                        }

                                        if (!CCanvas.panel.isShow)
                                        {
                                            CCanvas.panel.show();
                                        }
                                    }

                                    if (action2 != 3)
                                    {
                                        break;
                                    }

                                    sbyte size6 = msg.reader().readByte();
                                    // Money filter flags are cleared over the length of strMoney,
                                    // then set for each id received.
                                    for (int j = 0; j < Panel.strMoney.Length; j++)
                                    {
                                        CCanvas.panel.isCheckMoneyFilter[j] = false;
                                    }

                                    for (int j = 0; j < size6; j++)
                                    {
                                        sbyte id7 = msg.reader().readByte();
                                        CCanvas.panel.isCheckMoneyFilter[id7] = true;
                                    }

                                    if (CCanvas.panel.type != 27)
                                    {
                                        CCanvas.panel.setTypeMoneyFilter();
                                    }

                                    if (CCanvas.panel.isShow)
                                    {
                                        break;
                                    }

                                    CCanvas.panel.show();
                                    break;
                                }
                            case 15:
                                {
                                    // Sub-type 15 updates a p2 slot in place, creating it only if
                                    // it is empty, in the same field order as a join but without
                                    // position or clan fields.
                                    sbyte joinIndex = msg.reader().readByte();
                                    CRes.outz("join index= " + joinIndex);
                                    if (PM.p2[joinIndex] == null)
                                    {
                                        PM.p2[joinIndex] = new CPlayer();
                                    }

                                    PM.p2[joinIndex].IDDB = msg.reader().readInt();
                                    PM.p2[joinIndex].name = msg.reader().readUTF();
                                    PM.p2[joinIndex].clanID = msg.reader().readShort();
                                    PM.p2[joinIndex].exp = msg.reader().readInt();
                                    PM.p2[joinIndex].getStringLevel();
                                    PM.p2[joinIndex].head = msg.reader().readShort();
                                    PM.p2[joinIndex].leg = msg.reader().readShort();
                                    PM.p2[joinIndex].body = msg.reader().readShort();
                                    PM.p2[joinIndex].hat = msg.reader().readShort();
                                    PM.p2[joinIndex].wing = msg.reader().readShort();
                                    PM.p2[joinIndex].wp = msg.reader().readShort();
                                    PM.p2[joinIndex].index = joinIndex;
                                    PM.p2[joinIndex].isAvenger = msg.reader().readByte();
                                    if (PM.p2[joinIndex].isFlyAvenger())
                                    {
                                        PM.p2[joinIndex].isMoveAvenger = true;
                                        PM.p2[joinIndex].runSpeed = 2;
                                        PM.p2[joinIndex].falling = false;
                                    }
                                    else
                                    {
                                        PM.p2[joinIndex].falling = true;
                                    }

                                    CRes.outz("joint id= " + PM.p2[joinIndex].IDDB + ", name=" + PM.p2[joinIndex].name + ", exp=" + PM.p2[joinIndex].exp + " head= " + PM.p2[joinIndex].head + " leg= " + PM.p2[joinIndex].leg + " body=" + PM.p2[joinIndex].body + " hat= " + PM.p2[joinIndex].hat + " wp= " + PM.p2[joinIndex].wp + " ??? isAvenger " + PM.p2[joinIndex].isAvenger);
                                    if (PM.p2[joinIndex].IDDB == MyMidlet.myInfo.IDDB)
                                    {
                                        PM.p2[joinIndex].isMe = true;
                                        Assets.src.rpg.GameScrRPG.myIndex = joinIndex;
                                        MyMidlet.myInfo.index = joinIndex;
                                        PM.p2[joinIndex].power = MyMidlet.myInfo.power;
                                        PM.getMyPlayer2().target = CCanvas.gameScrRPG.searchNearTarget();
                                    }

                                    PM.p2[joinIndex].pointSeat = msg.reader().readByte();
                                    PM.p2[joinIndex].isCom = MyMidlet.myInfo.IDDB != PM.p2[joinIndex].IDDB;
                                    if (PM.p2[joinIndex].isFlyAvenger())
                                    {
                                        PM.getMyPlayer2().nexty = PM.getMyPlayer2().y;
                                        PM.getMyPlayer2().lasty = (short)PM.getMyPlayer2().y;
                                        PM.p2[joinIndex].falling = false;
                                    }
                                    else
                                    {
                                        PM.p2[joinIndex].falling = true;
                                    }

                                    break;
                                }
                        }

                        break;
                    }
            }
        }
        catch (Exception ex)
        {
            // Any failure ends this message. The log line carries the command so a broken layout
            // can be traced to its case.
            Cout.LogTryCatch("Loi tai cmd: " + msg.command + "    " + ((object)ex.StackTrace).ToString());
        }
    }

    /// <summary>
    /// Accepts a name only if it is non-empty, is not "." or "..", contains no slash of either
    /// kind, and has no character listed by Path.GetInvalidFileNameChars. "big1.png" passes, while
    /// "../x" and "a/b" fail.
    /// </summary>
    private static bool isPlainFileName(string name)
    {
        return !string.IsNullOrEmpty(name) && name != "." && name != ".." && name.IndexOf('/') < 0 && name.IndexOf('\\') < 0 && name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
    }

    /// <summary>
    /// Decodes bytes into an Image. On failure it logs and returns null, so callers must accept
    /// null.
    /// </summary>
    private Image createImage(sbyte[] arr)
    {
        try
        {
            return Image.createImage(arr, 0, arr.Length);
        }
        catch (Exception ex)
        {
            Cout.LogTryCatch("createImage: " + ex.StackTrace);
        }

        return null;
    }

    /// <summary>
    /// Must be called before any message that uses gameLogicHandler arrives.
    /// </summary>
    public void setGameLogicHandler(IGameLogicHandler gameLogicHandler)
    {
        this.gameLogicHandler = gameLogicHandler;
    }

    /// <summary>
    /// Actions for Commands built in onMessage: 1001 closes the dialog, 1002 joins an invited
    /// board, 1003 sends get_more_day, 1004 sends an NPC menu choice, 1006 joins with the typed
    /// password, 1007 cancels. 1000 only casts its argument, and 1005 clears the popup.
    /// </summary>
    public void perform(int idAction, object p)
    {
        if (idAction == 1000)
        {
            _ = (mySMS)p;
        }

        if (idAction == 1001)
        {
            CCanvas.endDlg();
        }

        if (idAction == 1002)
        {
            // The room is stored and the board name set before the join request goes out.
            InviteInfo info = (InviteInfo)p;
            PrepareScr.currentRoom = info.roomInvite;
            Panel.setBoardName(info.boardInvite, info.boarNameInvite);
            GameService.gI().joinBoard(info.roomInvite, info.boardInvite, string.Empty);
        }

        if (idAction == 1003)
        {
            // int.Parse reverses the string conversion made in command -25.
            int id = int.Parse((string)p);
            GameService.gI().get_more_day(1, id);
        }

        if (idAction == 1004)
        {
            // itemId was the choice's position; it is cast back to sbyte for sendNPCMenu.
            GameService.gI().sendNPCMenu((sbyte)((Item)p).itemId);
            ChatPopupNR.currChatPopup = null;
        }

        if (idAction == 1005)
        {
            ChatPopupNR.currChatPopup = null;
        }

        if (idAction == 1006)
        {
            // The password is trimmed before sending. The input dialog is then replaced by a wait
            // dialog.
            GameService.gI().joinRoomWithPass(CCanvas.inputDlg.tfInput.getText().Trim());
            CCanvas.endDlg();
            CCanvas.startOKDlg(L.pleaseWait());
        }

        if (idAction == 1007)
        {
            InfoDlg.hide();
            CCanvas.endDlg();
        }
    }
}
