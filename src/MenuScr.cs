/*
 * Runs the main menu that follows login. The menu has a root list, a first-level submenu under
 * each root entry, and second-level lists for play modes and settings. getIdMenu fills the static
 * string tables and the root MENU_* indices. activeCroll sizes menuX for a level, sets the
 * selection and scroll target, and hands the strings to menuPopUp. input moves select with keys 2
 * and 8. perform sends soft commands and dialog buttons to doFire/getMenuLevel, which act on the
 * entry chosen at the current level. update eases the scroll position, and paint draws the
 * background, the player info panel and the popup. Level, root selection and table contents are
 * static, so they are shared by every instance and survive a new gI().
 */
using System;

using Assets.src.screen;

public class MenuScr : CScreen, IActionListener
{
    public const sbyte MENU_CHOINHANH = 6;
    public const sbyte MENU_XEPHANG = 2;

    /// <summary>
    /// Positions 0–5 in the list getIdMenu builds for the MENU_BATDAU root entry. getMenuLevel
    /// switches on the same literal numbers, so reordering that list means changing both places.
    /// </summary>
    public const sbyte MENU_CHIENDAU = 0;
    public const sbyte MENU_RPG = 1;
    public const sbyte MENU_LEVEL = 2;
    public const sbyte MENU_TRANGBI = 3;
    public const sbyte MENU_KHAMNAM = 4;
    public const sbyte MENU_LUYENTAP = 5;

    /// <summary>
    /// Positions in subMenuString[6], the second level under MENU_BATDAU. At that level, 0 requests
    /// an empty room and 1–5 are passed straight to doPlayNow as the mode; 5 marks a boss room.
    /// </summary>
    public const sbyte MENU_DENKHUVUC = 0;
    public const sbyte MENU_1VS1 = 1;
    public const sbyte MENU_2VS2 = 2;
    public const sbyte MENU_3VS3 = 3;
    public const sbyte MENU_4VS4 = 4;
    public const sbyte MENU_DAUTRUM = 5;

    /// <summary>
    /// Case labels for the list under MENU_THONGTIN, matching the order getIdMenu writes into
    /// subMenuString[MENU_THONGTIN].
    /// </summary>
    public const sbyte MENU_BANBE = 0;
    public const sbyte MENU_TINNHAN = 1;
    public const sbyte MENU_BANXEPHANG = 2;
    public const sbyte MENU_BANGHOI = 3;
    public const sbyte MENU_ACHIEVEMENT = 4;
    /// <summary>
    /// Shop positions. MENU_CUAHANG_BIETDOI and MENU_NAP_VANG share the value 2. Entries 2 and 3
    /// only act when the shop list has four entries.
    /// </summary>
    public const sbyte MENU_CUAHANG_ITEM = 0;
    public const sbyte MENU_RUONG_DO = 1;
    public const sbyte MENU_CUAHANG_BIETDOI = 2;
    public const sbyte MENU_NAP_VANG = 2;
    public const sbyte MENU_NAP_NGOC = 3;
    public const sbyte MENU_QUAYSO = 4;
    /// <summary>
    /// Case labels for the list under MENU_CHUCNANG. On clients whose list has a single entry,
    /// getMenuLevel returns early for any index above 0.
    /// </summary>
    public const sbyte MENU_DIENDAN = 0;
    public const sbyte MENU_CAUHINH = 1;
    public const sbyte MENU_NHANNGOC = 2;
    /// <summary>
    /// MENU_HINHANH 0 and MENU_SOUND 1 line up with the graphics and sound entries of
    /// subMenuString[8], which the second-level switch in getMenuLevel handles as cases 0 and 1.
    /// </summary>
    public const sbyte MENU_SOUND = 1;
    public const sbyte MENU_HINHANH = 0;
    public const sbyte MENU_GAMEKHAC = 1;
    public const sbyte MENU_ABOUT = 2;
    public const sbyte TOPCAOTHU = 0;
    public const sbyte TOP_DAIGIAXU = 1;
    public const sbyte TOP_DAIGIALUONG = 2;
    public const sbyte TOP_CAOTHUTUAN = 3;
    public const sbyte TOP_XUTUAN = 4;

    /// <summary>
    /// For the first level, indexed by the root MENU_* value. Slots 6 and 8 hold the second-level
    /// lists for MENU_BATDAU and MENU_CHUCNANG. Slots that getIdMenu does not write may stay null.
    /// </summary>
    public static string[][] subMenuString = new string[9][];

    /// <summary>
    /// Holds one empty entry until getIdMenu replaces it, so a root built before login has a single
    /// row.
    /// </summary>
    public static string[] menuString = new string[]{
        ""
    };

    public static string suKienStr = "SỰ KIỆN";

    public static string linkWapStr = "wap.portal.example";

    public static MyVector menuCroll = new MyVector("menuScroll");
    /// <summary>
    /// vi trí cắn hiển thị
    /// </summary>
    public int select;
    /// <summary>
    /// Root positions assigned by getIdMenu. An entry set to -1 can never equal select, so that
    /// root action is unreachable.
    /// </summary>
    public static sbyte MENU_BATDAU;
    public static sbyte MENU_CUAHANG;
    public static sbyte MENU_THONGTIN;
    public static sbyte MENU_SUKIEN;
    public static sbyte MENU_CHUCNANG;
    public static sbyte MENU_QUANGCAO;
    public static sbyte MENU_TAIKHOAN;
    public static sbyte MENU_DANGKI;
    /// <summary>
    /// Opened by the cteam command in perform.
    /// </summary>
    public static string linkTeam;
    int yB;
    int hB;
    /// <summary>
    /// chiều cao lớn nhất của nền menu
    /// </summary>
    int hBMax;

    public static Image imgStone,
                         kd, kda, avenger, imgPow;
    public MenuPopUp menuPopUp = new MenuPopUp();
    /// <summary>
    /// Menu depth compared with CScreen.MENU_ROOT, MENU_FIRST and MENU_SECOND. getMenuLevel also
    /// has a branch for the literal 3.
    /// </summary>
    public int curMenuLevel;
    /// <summary>
    /// Root index whose submenu is open. activeCroll reads it at the second level to pick slot 6 or
    /// 8, and cBACK uses it to restore the root highlight.
    /// </summary>
    public static int curMenuSelect;
    public static int curSubMenuSelect;
    public static bool viewInfo = false;
    public static string gameContent;
    public static string gameLink;

    /// <summary>
    /// One entry per row of the current list, each set to half the screen width. Its Length serves
    /// as the row count for key wrapping, scroll limits and nItemShow.
    /// </summary>
    public static int[] menuX;
    Command cmdExit = null;
    Command cmdExitGame = null;
    /// <summary>
    /// Row height in pixels: 32 on touch devices, 20 otherwise.
    /// </summary>
    private int dis = 0;

    private int yMenu = 0;
    private int nselect = 12;
    private int nItemShow;
    public static MenuScr instance;
    private int dyUp;
    private bool levelUp = false;
    private int time;
    Position transText1 = new Position(0, 1);
    private int dem = 0;
    /// <summary>
    /// State for the three-dialog password change. Index 0 is the old password, 1 the new one and 2
    /// the retyped one. name holds the matching prompt for each step.
    /// </summary>
    private string[] passwords = new string[3];
    private string[] name = new string[] { L.oldPass(), L.newPass(), L.retypeNewPass() };
    private int dyDown = 20;
    private static int sound = 0;

    /// <summary>
    /// cmtoY is the scroll target. moveCamera eases cmy toward it, using cmdy as a 4-bit fractional
    /// carry. cmyLim is the list overflow computed in activeCroll.
    /// </summary>
    public int cmtoY, cmy, cmdy, cmvy, cmyLim, xL;

    private int hMenu;
    private int X;
    private int Y;
    private int W;
    private int H;
    private int pa;
    private bool trans;

    public static int dem2 = 0;

    public static bool isTraining;

    public static bool IS_TEST_POS = false;
    /// <summary>
    /// Sizes the screen, starts at the root with nothing selected, builds the soft commands and
    /// picks the row height.
    /// </summary>
    public MenuScr()
    {
        CScreen.w = CCanvas.w;
        CScreen.h = CCanvas.h;
        curMenuLevel = 0;
        curMenuSelect = 0;
        curSubMenuSelect = 0;
        activeCroll(curMenuLevel, curMenuSelect);
        createIAction();
        menuScroll = true;
        if (CCanvas.isTouch)
            dis = 32;
        else dis = 20;
        // On IP_JB and IP_APPSTORE clients the functions list has one entry. getMenuLevel relies
        // on that length to refuse index 1.
        if (mSystem.clientType == mSystem.IP_JB || mSystem.clientType == mSystem.IP_APPSTORE)
        {
            subMenuString[MENU_CHUCNANG] = new string[] { "Diễn đàn" };
        }
        else
            subMenuString[MENU_CHUCNANG] = new string[] { "Diễn đàn", L.option() };
    }

    /// <summary>
    /// Builds the root menu after login (S→C 3): the root list, the MENU_* index of each root entry
    /// (-1 for one that is not in the list) and the submenus by root index. Slot 2 is left to the
    /// ranking names of S→C -14, slots 6 and 8 hold the second levels of play and functions. type 0 is
    /// a logged-in account (account entry); any other offers registration instead.
    /// </summary>
    public static void getIdMenu(int type)
    {
        MENU_BATDAU = 0;
        MENU_CUAHANG = 1;
        MENU_SUKIEN = 2;
        MENU_THONGTIN = 3;
        MENU_CHUCNANG = 4;
        // With type 0 the account entry takes root position 5 and registration gets -1; any other
        // type swaps them. So exactly one of the two can match select 5.
        MENU_TAIKHOAN = (sbyte)(type == 0 ? 5 : -1);
        MENU_DANGKI = (sbyte)(type == 0 ? -1 : 5);
        // -1 keeps MENU_QUANGCAO from matching any root position.
        MENU_QUANGCAO = -1;
        menuString = new string[] { L.startGame(), L.CUAHANG(), L.eventz(), L.information(), L.function(), type == 0 ? L.account() : L.reg() };
        subMenuString[MENU_BATDAU] = new string[] { L.playnow(), L.area(), L.NANGCAP(), L.trangbi(), "Khảm nạm", L.training() };
        // A shop list that already has four entries is kept. A null list or one of any other
        // length is replaced by the two-entry default, which disables entries 2 and 3 in
        // getMenuLevel.
        if (subMenuString[MENU_CUAHANG] == null || subMenuString[MENU_CUAHANG].Length != 4)
            subMenuString[MENU_CUAHANG] = new string[] { L.shop(), L.trangbi() };
        subMenuString[MENU_THONGTIN] = new string[] { L.FRIEND(), L.MESS(), L.topScore(), L.BIETDOI(), L.achievement() };
        if (mSystem.clientType == mSystem.IP_JB || mSystem.clientType == mSystem.IP_APPSTORE)
            subMenuString[MENU_CHUCNANG] = new string[] { L.advertise() };
        else
            subMenuString[MENU_CHUCNANG] = new string[] { L.advertise(), L.option() };
        // The index of each entry here is the mode value getMenuLevel passes to doPlayNow; index 0
        // goes to an empty-room request instead.
        subMenuString[6] = new string[] { L.toArea(), "1 vs 1", "2 vs 2", "3 vs 3", "4 vs 4", L.bossbattle() };
        subMenuString[8] = new string[] { L.graphicQuality(), L.amthanh() };
    }

    public static void loadImage()
    {
        imgStone = CCanvas.loadImage("/gui2/stone.png");
    }

    /// <summary>
    /// Loads only images that are still null, so show can call this on every visit without
    /// reloading.
    /// </summary>
    public static void load()
    {
        if (kd == null) kd = CCanvas.loadImage("/kd.png");
        if (kda == null) kda = CCanvas.loadImage("/kda.png");
        if (avenger == null)
            avenger = CCanvas.loadImage("/gui2/avenger.png");
        if (imgPow == null)
            imgPow = CCanvas.loadImage("/item/2.png");
    }

    /// <summary>
    /// Clears three of the four images that load sets. imgPow stays loaded, and the next load call
    /// reloads only the cleared ones.
    /// </summary>
    public void unload()
    {
        kd = null;
        kda = null;
        avenger = null;
    }

    /// <summary>
    /// Asks the platform to open a fixed web page. Any exception is swallowed, so the menu stays
    /// usable.
    /// </summary>
    public void goToGame()
    {
        try
        {
            MyMidlet.instance.platformRequest("http://forum.example/");
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Opens the link and then ends the application. Both calls share one try, so a failing
    /// platformRequest skips notifyDestroyed.
    /// </summary>
    private void doGoToTeam(string link)
    {
        try
        {
            MyMidlet.instance.platformRequest(link);
            MyMidlet.instance.notifyDestroyed();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Moves pos.x one step in direction pos.y and reverses at the ends, then returns the same
    /// object it mutated. With limit 10, x=5 and y=1, x becomes 6 and y flips to -1. x then falls
    /// until -11, where |x| &gt; 10 flips y back to 1.
    /// </summary>
    public Position transTextLimit(Position pos, int limit)
    {
        pos.x += pos.y;
        if (pos.y == -1 && Math.abs(pos.x) > limit)
        {
            pos.y *= -1;
        }
        if (pos.y == 1 && pos.x > 5)
        {
            pos.y *= -1;
        }
        return pos;
    }
    /// <summary>
    /// Computes how many rows fit and the background height. Example on a key device with hh=120
    /// and dis=20: (120-20)/20 gives 5 rows, and 5*20+35 gives 135, under the 154 cap. The row
    /// count never exceeds menuX.Length.
    /// </summary>
    public void getRectHeight()
    {
        yMenu = 0;
        yB = yMenu - 25;
        nItemShow = (CCanvas.hh - 20) / dis;
        if (CCanvas.isTouch)
            nItemShow = (CCanvas.h - yMenu - CScreen.cmdH - 10) / dis;
        if (nItemShow >= menuX.Length) nItemShow = menuX.Length;
        int listHeight = nItemShow * dis + 35;
        hBMax = listHeight;

        if (hBMax > (CCanvas.isTouch ? CCanvas.h - CScreen.cmdH + 15 - yMenu : 154))
            hBMax = (CCanvas.isTouch ? CCanvas.h - CScreen.cmdH + 15 - yMenu : 154);
    }
    /// <summary>
    /// Lazily creates the shared instance on the first call.
    /// </summary>
    public static MenuScr gI()
    {
        if (instance == null)
            instance = new MenuScr();
        return instance;
    }

    /// <summary>
    /// show screen :)
    /// </summary>
    public override void show()
    {
        // Clears every slot of PM.p2 before the menu is reused.
        for (int i = 0; i < PM.p2.Length; i++)
        {
            if (PM.p2[i] != null)
            {
                PM.p2[i] = null;
            }
        }
        Music.playContinue(Music.BATTLE);
        Camera.y = 0;
        Camera.x = 0;
        curMenuLevel = 0;
        curMenuSelect = 0;
        curSubMenuSelect = 0;
        Panel.unload();
        load();
        // Drops the cached login screen. The next gI() call supplies the one whose text fields are
        // then deactivated, so they stop taking input.
        LoginScr.instance = null;
        if (LoginScr.gI() != null)
        {
            if (LoginScr.gI().tU.editText != null)
                LoginScr.gI().tU.editText.active = false;
            if (LoginScr.gI().tP.editText != null)
                LoginScr.gI().tP.editText.active = false;
        }
        GameScr.chatList.removeAllElements();
        CPlayer.myPlayer.look = 2;
        LoginScr.isLoadData = true;
        isTraining = false;
        PM.clearPlayer();
        // Ends on the waiting screen while the RPG join request is sent.
        WaitingScr.gI().show();
        GameService.gI().joinRPG();
    }

    /// <summary>
    /// Rebuilds the menu for a level. It sizes menuX from the level's string list, records the
    /// level, and for root and first level resets the selection and the right soft command. It then
    /// computes the scroll limit and pushes the strings into menuPopUp. For MENU_ROOT and
    /// MENU_FIRST, select is the root index; at MENU_SECOND it is only used when the open root
    /// entry is neither MENU_BATDAU nor MENU_CHUCNANG.
    /// </summary>
    public void activeCroll(int level, int select)
    {
        switch (level)
        {
            case CScreen.MENU_ROOT:
                menuX = new int[menuString.Length];
                break;

            case CScreen.MENU_FIRST:
                menuX = new int[subMenuString[select].Length];
                break;

            case CScreen.MENU_SECOND:
                // The second level picks its list from the open root entry, not from the select
                // argument.
                if (curMenuSelect == MENU_BATDAU)
                {
                    menuX = new int[subMenuString[6].Length];
                }
                else if (curMenuSelect == MENU_CHUCNANG)
                {
                    menuX = new int[subMenuString[8].Length];
                }
                else
                    menuX = new int[subMenuString[select].Length];
                break;
        }
        // Set after menuX is sized and before the popup branches below read it.
        curMenuLevel = level;
        for (int j = 0; j < menuX.Length; j++)
        {
            menuX[j] = CCanvas.w / 2;
        }
        // There is no case for MENU_SECOND, so select, the popup selection and the right command
        // keep their first-level values.
        switch (level)
        {
            case MENU_ROOT:
                this.select = select;
                activeCMTOY(select, menuX.Length);
                if (!CCanvas.isTouch)
                {
                    right = cmdExitGame;
                }
                break;
            case CScreen.MENU_FIRST:
                MenuScr.curMenuSelect = select;
                this.select = 0;
                menuPopUp.select[curMenuLevel] = 0;
                // The first level's scroll target is computed with two extra rows beyond the list
                // length.
                activeCMTOY(0, menuX.Length + 2);
                if (!CCanvas.isTouch)
                {
                    right = cmdExit;
                }
                break;
        }
        int touchMargin = CCanvas.isTouch ? 5 : 0;
        // Overflow of the list past the visible area. For example, 6 rows at 20 give 120 minus the
        // space left between the soft-command bar and a 30-pixel margin (35 on touch); a negative
        // result means the list fits.
        cmyLim = yMenu + menuX.Length * dis - (CCanvas.h - CScreen.cmdH - 30 - touchMargin);
        if (this.curMenuLevel == MENU_FIRST)
        {
            this.menuPopUp.addPopUp(curMenuLevel, subMenuString[MenuScr.curMenuSelect]);
        }
        if (this.curMenuLevel == MENU_ROOT)
        {
            this.menuPopUp.addPopUp(curMenuLevel, menuString);
        }
        if (this.curMenuLevel == MENU_SECOND)
        {
            if (curMenuSelect == MENU_BATDAU)
            {
                this.menuPopUp.addPopUp(curMenuLevel, subMenuString[6]);
            }
            else if (curMenuSelect == MENU_CHUCNANG)
            {
                this.menuPopUp.addPopUp(curMenuLevel, subMenuString[8]);
                this.getRectHeight();
                // Stored value 1 labels graphics as "Thấp", and any other value as "Cao". The same
                // key is toggled at the graphics case in getMenuLevel.
                bool mode = Rms.loadRMSInt("graphic") == 1;
                CRes.outz("last  grap= " + mode + "+++++++++++++++++++++++++++++++++++++++++++++++++++++");
                this.menuPopUp.info[2][0] = "Đồ họa: " + (!mode ? "Cao" : "Thấp");
                // Reloads the sound flag from storage so the label and mSystem.disableSound match
                // what the sound toggle last saved.
                mSystem.disableSound = Rms.loadRMSInt("dissound") == 1;
                this.menuPopUp.info[2][1] = (!mSystem.disableSound ? "Tắt" : "Bật") + " âm thanh";
            }
        }
    }
    /// <summary>
    /// khởi tạo phím lệnh left, center ,right command
    /// </summary>
    public void createIAction()
    {
        // Touch devices get no soft commands. cmdExit and cmdExitGame are still built because
        // activeCroll swaps them into right.
        cmdExit = new Command(L.back(), this, CCanvas.cBACK, null);
        cmdExitGame = new Command(L.exit(), this, CCanvas.cEXIT, null);
        if (!CCanvas.isTouch)
        {
            left = new Command(L.select(), this, CCanvas.cSELECT, null);
            center = new Command("", this, CCanvas.cSELECT, null);
            right = cmdExitGame;
        }
    }

    /// <summary>
    /// hàm thoát game
    /// </summary>
    protected void doExit()
    {
        // Yes sends cOkExit and No sends cNo, both handled in perform.
        CCanvas.msgdlg.setInfo(L.wantExit(), new Command(L.yes(),
            this, CCanvas.cOkExit, null),
            new Command("", this, CCanvas.cOkExit, null),
            new Command(L.no(), this, CCanvas.cNo, null));
        CCanvas.msgdlg.show();
    }

    /// <summary>
    /// Per frame: ease the list scroll, update the background, animate the player, update the
    /// popup, then run the base screen update.
    /// </summary>
    public override void update()
    {
        Camera.x++;
        moveCamera();
        updateMenuBG();
        CPlayer.myPlayer.action();
        this.menuPopUp.update();
        base.update();
    }

    /// <summary>
    /// Screens wider than two panel widths, with ModMenu.hanhTrangMoiOn() false, get inventory and
    /// equipment as two side-by-side panels. Otherwise a single combined panel is shown.
    /// </summary>
    public void doEquip()
    {
        if (CCanvas.w > 2 * Panel.WIDTH_PANEL && !ModMenu.hanhTrangMoiOn())
        {
            CCanvas.panel.setTypeInventory();
            CCanvas.panel.show();
            CCanvas.panel2 = new Panel();
            CCanvas.panel2.setTypeMyEquip();
            CCanvas.panel2.show();
        }
        else
        {
            CCanvas.panel.setTypeInventoryWithMyEquip();
            CCanvas.panel.show();
        }
    }

    /// <summary>
    /// Same split as doEquip by screen width, without the ModMenu check.
    /// </summary>
    public void doKhamnam()
    {
        if (CCanvas.w > 2 * Panel.WIDTH_PANEL)
        {
            CCanvas.panel.setTypeKhamNam();
            CCanvas.panel.show();
            CCanvas.panel2 = new Panel();
            CCanvas.panel2.setTypeMyEquip();
            CCanvas.panel2.show();
        }
        else
        {
            CCanvas.panel.setTypeKhamNamWithMyEquip();
            CCanvas.panel.show();
        }
    }

    public void doTopClan()
    {
        CCanvas.startOKDlg(L.pleaseWait());
        GameService.gI().topClan();
    }
    /// <summary>
    /// Players below level 2 have the map caches cleared and join mode 1 directly. Others open the
    /// play-mode second level. exitFromPrepareScr is cleared in both cases.
    /// </summary>
    public void playGame()
    {
        if (MyMidlet.myInfo.currLv < 2)
        {
            CRes.outz("CLEAR MAP");
            MM.maps.removeAllElements();
            MM.mapImages.removeAllElements();
            doPlayNow(1);
        }
        else

            activeCroll(CScreen.MENU_SECOND, select);
        PrepareScr.exitFromPrepareScr = false;
    }
    /// <summary>
    /// chọn vi trí
    /// </summary>
    public void getMenuLevel()
    {
        CRes.outz("currMenu= " + curMenuLevel + "select= " + select);
        // Four root entries open their submenu. The account entry returns to registration, and the
        // register entry closes the session before showing the login screen in register mode. Root
        // position 2 has no branch here.
        if (curMenuLevel == CScreen.MENU_ROOT)
        {
            if (select == MENU_BATDAU)
                activeCroll(CScreen.MENU_FIRST, select);
            else if (select == MENU_CUAHANG)
            {
                activeCroll(CScreen.MENU_FIRST, select);
            }
            else if (select == MENU_THONGTIN)
            {
                activeCroll(CScreen.MENU_FIRST, select);
            }
            else if (this.select == MENU_CHUCNANG)
            {
                activeCroll(CScreen.MENU_FIRST, select);
            }
            else if (this.select == MENU_TAIKHOAN)
            {
                LoginScr.gI().backToRegister();
            }
            else if (this.select == MENU_DANGKI)
            {
                Session_ME.gI().close();
                LoginScr.gI().actRegister();
                LoginScr.gI().show();
            }
        }
        else

            if (curMenuLevel == CScreen.MENU_FIRST)
            {
                if (curMenuSelect == MenuScr.MENU_BATDAU)
                {
                    switch (select)
                    {
                        case 0:
                            playGame();
                            break;
                        case 1:
                            // Joining the RPG waits for login data; until then only a notice is
                            // shown.
                            if (LoginScr.isLoadDataOk)
                            {
                                GameService.gI().joinRPG();
                            }
                            else
                            {
                                CCanvas.startOKDlg("Chưa tải dữ liệu xong!");
                            }
                            break;
                        case 2:
                            // viewInfo is set before the upgrade request is sent.
                            MenuScr.viewInfo = true;
                            GameService.gI().charactorUpgrade();
                            InfoDlg.showWait();
                            break;
                        case 3: doEquip();
                            break;
                        // Resets khamMode to 0 before the panel opens.
                        case 4: Panel.khamMode = 0; this.doKhamnam();
                            break;
                        case 5:
                            // Raises both training flags and clears chat before the training
                            // request. A wait dialog covers the reply.
                            PrepareScr.exitFromPrepareScr = false;
                            isTraining = true;
                            GameScr.trainingMode = true;
                            GameService.gI().training();
                            GameScr.chatList.removeAllElements();
                            CCanvas.startWaitDlg(L.pleaseWait());
                            break;
                    }
                }
                else
                    if (curMenuSelect == MenuScr.MENU_CUAHANG)
                    {
                        switch (select)
                        {
                            case 0: InfoDlg.showWait(); GameService.gI().getShopItem(); break;
                            case 1: InfoDlg.showWait(); GameService.gI().getShopEquip(); break;
                            case MENU_CUAHANG_BIETDOI:
                                // Entries 2 and 3 act only when the shop list has four entries;
                                // they charge with type 0 and 1.
                                if (subMenuString[MENU_CUAHANG].Length != 4) break;
                                this.doChargeMoney(0);
                                break;
                            case 3:
                                if (subMenuString[MENU_CUAHANG].Length != 4) break;
                                this.doChargeMoney(1);
                                break;
                        }
                    }
                    else
                        if (curMenuSelect == MenuScr.MENU_THONGTIN)
                        {
                            switch (select)
                            {
                                case MenuScr.MENU_BANGHOI: CCanvas.panel.setTypeClan(); CCanvas.panel.show(); break;
                                case MenuScr.MENU_BANBE: this.doShowFriend();
                                    break;
                                case MenuScr.MENU_TINNHAN: CCanvas.panel.setTypeMail(); CCanvas.panel.show(); break;
                                case MenuScr.MENU_BANXEPHANG: GameService.gI().top(-1); InfoDlg.showWait();
                                    break;
                                case MenuScr.MENU_ACHIEVEMENT: GameService.gI().viewAchievement(); InfoDlg.showWait(); break;
                            }
                        }
                        else if (curMenuSelect == MenuScr.MENU_CHUCNANG)
                        {
                            // On single-entry clients any index above 0 returns here, which also
                            // skips getRectHeight at the end.
                            if (subMenuString[MenuScr.MENU_CHUCNANG].Length == 1 && select > 0) return;
                            switch (select)
                            {

                                case MenuScr.MENU_DIENDAN:
                                    goToGame();
                                    break;
                                case MenuScr.MENU_CAUHINH:
                                    // Opens the second level, which uses slot 8 because
                                    // curMenuSelect is MENU_CHUCNANG.
                                    this.activeCroll(CScreen.MENU_SECOND, this.select);
                                    break;
                                case MenuScr.MENU_NHANNGOC:
                                    // The ad is shown only once loadAdOk is set. Its OK button
                                    // sends 999, which hides it in perform.
                                    if (mSystem.loadAdOk)
                                    {
                                        CCanvas.startOKDlg(mSystem.strAdmob, new Command(L.ok(), this, 999, null));
                                        mSystem.showQuangCao(true);
                                    }
                                    else
                                    {
                                        CCanvas.startOKDlg("Vui lòng thử lại sau 5 giây");
                                    }
                                    break;
                            }
                        }
            }
            else
                if (curMenuLevel == CScreen.MENU_SECOND)
                {
                    if (curMenuSelect == MenuScr.MENU_BATDAU)
                    {
                        // Index 0 asks for an empty room. Indices 1–5 call doPlayNow with the
                        // index as the mode, and training mode is turned off.
                        PM.clearPlayer();
                        if (select == 0)
                        {
                            MM.mapImages.removeAllElements();
                            GameService.gI().requestEmptyRoom(0, -1, null);
                            InfoDlg.showWait();

                        }
                        else
                        {
                            MM.mapImages.removeAllElements();
                            doPlayNow((sbyte)select);
                        }
                        GameScr.trainingMode = false;

                    }
                    else
                        if (curMenuSelect == MenuScr.MENU_CHUCNANG)
                        {
                            switch (select)
                            {
                                case 0:
                                    {
                                        // Flips the stored graphics value. Switching to 1 also
                                        // stores "effect" as 1. The restart prompt's OK sends
                                        // 9999, which exits the application.
                                        bool mode = Rms.loadRMSInt("graphic") == 1;
                                        mode = !mode;
                                        menuPopUp.info[2][0] = "Đồ họa: " + (!mode ? "Cao" : "Thấp");
                                        if (mode) CRes.saveRMSInt("effect", 1);
                                        CRes.saveRMSInt("graphic", mode ? 1 : 0);
                                        CCanvas.startOKDlg("Vui lòng khởi động lại game để thay đổi cấu hình", new Command(L.ok(), this, 9999, null));
                                        break;
                                    }
                                case 1:
                                    {
                                        // Flips the sound flag, saves it and stops all music when
                                        // sound becomes disabled.
                                        mSystem.disableSound = !mSystem.disableSound;
                                        menuPopUp.info[2][1] = (!mSystem.disableSound ? "Tắt" : "Bật") + " âm thanh";
                                        CRes.saveRMSInt("dissound", mSystem.disableSound ? 1 : 0);
                                        if (mSystem.disableSound)
                                            Music.stopAll();
                                        break;
                                    }
                            }
                        }
                }
                else
                    if (curMenuLevel == 3)
                    {
                        // At level 3 with root 0, the row index minus 1 becomes the mode, so row 1
                        // plays mode 0.
                        if (curMenuSelect == 0)
                            doPlayNow((sbyte)(select - 1));
                        GameScr.trainingMode = false;
                    }
        // Recomputes the visible rows after every action that does not return early.
        this.getRectHeight();
    }

    /// <summary>
    /// hàm left cơ bản
    /// </summary>
    protected void doFire()
    {
        CRes.outz("do fire");
        getMenuLevel();
    }

    /// <summary>
    /// hiển thị bảng xếp hạng
    /// </summary>
    /// <param name="type"></param>
    private void doShowLeaderBoard(sbyte type)
    {
        CCanvas.startWaitDlg(L.pleaseWait());
        GameService.gI().requestStrongest(0);
    }

    private void doGoToWap(string link)
    {
        try
        {
            MyMidlet.instance.platformRequest(link);
            MyMidlet.instance.notifyDestroyed();
        }
        catch (Exception)
        {
        }
    }

    public void doChargeMoney(sbyte type)
    {
        CCanvas.doNapThe(type);
    }

    public void doRequestRoomList()
    {
        GameService.gI().requestRoomList();
        CCanvas.startWaitDlg(L.pleaseWait());
    }
    /// <summary>
    /// mặc định gửi
    /// </summary>
    public void doPlayNow(sbyte select)
    {
        // Any value other than 5 clears the boss flag, so an earlier boss choice does not carry
        // over.
        if (select == 5)
        {
            PrepareScr.isBossRoom = true;
        }
        else
        {
            PrepareScr.isBossRoom = false;
        }
        GameService.gI().joinAnyBoard(select);
        WaitingScr.gI().show();
    }

    #region xep hang - ban be - tin nhan - ban hang

    public void doShowFriend()
    {
        GameService.gI().friend(0, -1);
        InfoDlg.showWait();
    }

    private void doViewMessage()
    {
    }

    /// <summary>
    /// First of three password dialogs: 1007 takes the old password, 1008 the new one and 1011 the
    /// retyped one. 1009 and 1012 close the dialog.
    /// </summary>
    public void doChangePass()
    {
        CCanvas.inputDlg = new InputDlg();
        CCanvas.inputDlg.setInfo(name[0], new Command("", this, 1007,null),
            new Command(L.close(), this, 1012, null), TField.INPUT_TYPE_PASSWORD);
        CCanvas.inputDlg.show();
        CCanvas.inputDlg.tfInput.doChangeToTextBox(true);
    }

    #endregion



    /// <summary>
    /// Eases cmy toward cmtoY with 4-bit fixed-point steps. From cmy 0 to 40, cmvy is 160 and cmy
    /// moves 10, leaving 0 as carry. Next the gap of 30 gives 120, so cmy moves 7 to 17 and carry 8
    /// remains.
    /// </summary>
    public void moveCamera()
    {
        if (cmy != cmtoY)
        {
            cmvy = cmtoY - cmy << 2;
            cmdy += cmvy;
            cmy += cmdy >> 4;
            cmdy &= 0xf;
        }
    }

    public static void paintLevelPercen(mGraphics g, int x, int y)
    {
        // Draws a 50-pixel background and clips the fill to half the value, so a perCent of 60
        // shows 30 pixels. resetTrans clears the clip afterwards.
        int wBar = MyMidlet.myInfo.perCent;
        GameScr.paintOngMau(GameScr.frBack0, GameScr.frBack1, GameScr.frBack2, x, y, 50, g);
        g.setClip(x, y, wBar >> 1, 7);
        GameScr.paintOngMau(GameScr.frBarPow20, GameScr.frBarPow21, GameScr.frBarPow22, x, y, g);
        CCanvas.resetTrans(g);
    }

    public static void paintLevelPercen2(mGraphics g, int x, int y)
    {
        // Same bar as paintLevelPercen, filled from the player's avenger value with other frames.
        int wBar2 = MyMidlet.myInfo.avenger;
        GameScr.paintOngMau(GameScr.frBack0, GameScr.frBack1, GameScr.frBack2, x, y, 50, g);
        g.setClip(x, y, wBar2 >> 1, 7);
        GameScr.paintOngMau(GameScr.frBarPow0, GameScr.frBarPow1, GameScr.frBarPow2, x, y, g);
        CCanvas.resetTrans(g);
    }

    public static void updateMenuBG()
    {
        GameScr.sm.update();
    }
    public static void paintMenuBG(mGraphics g)
    {
        BackgroundNew.paintBGGameScr(g);
        // Returns the translation to the origin after the background. Tall screens (h > 220) draw
        // the info popup here; shorter ones draw it at the end of paint, over the menu.
        g.translate(-g.getTranslateX(), -g.getTranslateY());
        if (!CCanvas.panel.isShow)
        {
            if (CCanvas.h > 220)
                CCanvas.paintInfoPopup(g);
        }
    }

    public void paintInfo(mGraphics g)
    {
        // The panel sits 90 pixels from the right edge, or 82 on screens narrower than 200. gUp is
        // taken from the popup's first y, so the panel moves with the menu and rows below step by
        // 17.
        int dxInfo = CCanvas.w - 90;
        if (CCanvas.w < 200)
            dxInfo = CCanvas.w - 82;
        CPlayer pl = MyMidlet.myInfo;
        int gUp = menuPopUp.y[0] - 63;
        CScreen.paintBorderRect(g, dxInfo, gUp + 20, 80, 149);
        mFont.tahoma_7b_white.drawString(g, MyMidlet.myInfo.name,
            dxInfo + 40, gUp + 26, 2);
        mFont.tahoma_7_white.drawString(g, pl.stringLevel,
            dxInfo + 50, gUp + 40,
        2);
        SmallImage.drawSmallImage(g, pl.imgLevel, dxInfo + 5, gUp + 45, 0, 0, false);
        paintLevelPercen(g, dxInfo + 25, gUp + 55);
        g.drawImage(avenger, dxInfo + 4, gUp + 61, 0, false);
        paintLevelPercen2(g, dxInfo + 25, gUp + 68);
        mFont f = mFont.tahoma_7_yellow;
        mFont f2 = mFont.tahoma_7_grey;
        int dy = gUp + 81;
        g.drawRegion(imgPow, 0, 0, 16, 16, 0, dxInfo + 6, dy, 0, false);
        f.drawString(g, pl.power + "", dxInfo + 27, dy + 2, 0, f2);
        dy += 17;
        g.drawImage(kda, dxInfo + 6, dy, 0, false);
        f.drawString(g, pl.KDA + "", dxInfo + 27, dy + 2, 0, f2);
        dy += 17;
        g.drawImage(Panel.coin, dxInfo + 6, dy, 0, false);
        f.drawString(g, MyMidlet.myInfo.strXu, dxInfo + 27, dy + 2, 0, f2);
        dy += 17;
        g.drawImage(Panel.gold, dxInfo + 6, dy, 0, false);
        f.drawString(g, MyMidlet.myInfo.strLuong, dxInfo + 27, dy + 2, 0, f2);
        dy += 17;
        g.drawImage(Panel.bua0, dxInfo + 6, dy, 0, false);
        f.drawString(g, CPlayer.busyHammer + "" + "/" + CPlayer.nHammer, dxInfo + 27, dy + 2, 0, f2);
      
        // Tall or narrow screens stand the player under the panel; other screens place it near the
        // centre.
        if (CCanvas.h > 220 || CCanvas.w <= 220)
        {
            CPlayer.myPlayer.x = dxInfo + 40;
            CPlayer.myPlayer.y = gUp + 180;
        }
        else
        {
            CPlayer.myPlayer.x = CCanvas.hw + 8;
            CPlayer.myPlayer.y = CCanvas.hh + 10;
        }
        // The stone is drawn under the player only while not flying the avenger.
        if (!CPlayer.myPlayer.isFlyAvenger())
        {
            g.drawImage(imgStone, CPlayer.myPlayer.x, CPlayer.myPlayer.y + 29, mGraphics.TOP | mGraphics.HCENTER, false);
        }
        CPlayer.myPlayer.paintPlayer3(g, CPlayer.myPlayer.x, CPlayer.myPlayer.y + 29);
        CPlayer.myPlayer.paintClanIcon(g, CPlayer.myPlayer.x + 24, CPlayer.myPlayer.y + 3);

    }
    public override void paint(mGraphics g)
    {
        paintMenuBG(g);

        // While a dialog is open only the background is painted.
        if (CCanvas.currentDialog == null)
        {
            paintInfo(g);
            base.paint(g);
            // Unread mail shows a badge in the top-right corner while no panel is open.
            if (CCanvas.panel.nMail > 0 && !CCanvas.panel.isShow)
            {
                g.drawImage(PrepareScr.iconChat, CCanvas.w - 5, 5, mGraphics.TOP | mGraphics.RIGHT, false);
                mFont.tahoma_7b_white.drawString(g, CCanvas.panel.nMail + "", CCanvas.w - 28, 7, 1, mFont.tahoma_7b_dark);
            }
            if (!CCanvas.panel.isShow)
            {
                this.menuPopUp.paint(g);
            }
            if (CCanvas.h <= 220)
            {
                CCanvas.paintInfoPopup(g);
            }
        }
    }

    public override void input()
    {
        // An open panel swallows all keys.
        if (CCanvas.panel.isShow)
        {
            CScreen.clearKey();
            return;
        }
        base.input();
        bool change = false;
        if (CCanvas.keyPressed[2])
        {
            CCanvas.keyPressed[2] = false;
            change = true;
            // Key 2 moves up and key 8 moves down, wrapping at the ends. With 6 rows, going up
            // from 0 gives 5 and going down from 5 gives 0.
            select = select - 1 >= 0 ? select - 1 : menuX.Length - 1;
            menuPopUp.select[curMenuLevel] = select;
        }
        else if (CCanvas.keyPressed[8])
        {
            change = true;
            CCanvas.keyPressed[8] = false;
            select = select + 1 <= menuX.Length - 1 ? select + 1 : 0;
            menuPopUp.select[curMenuLevel] = select;
        }
        if (change)
        {
            activeCMTOY(select, menuX.Length);
        }
        if (CCanvas.isTouch)
        {
            menuPopUp.updateMenuKey();
            // On touch devices a click in the 30x30 top-right corner opens mail.
            if (CCanvas.panel.listMail.size() >= 0 && !CCanvas.panel.isShow
                && CCanvas.isPointer(CCanvas.w - 30, 0, 30, 30) && CCanvas.isPointerClick)
            {
                CCanvas.isPointerClick = false;
                CCanvas.panel.setTypeMail();
                CCanvas.panel.show();
            }
        }
        clearKey();
    }

    /// <summary>
    /// Sets the scroll target to the selected row's offset, adding 10 on touch devices for rows
    /// after the first. It clamps the target to the list overflow and then to 0. With dis 20, 5
    /// visible rows and 8 rows, the maximum is 60, so row 6 (offset 120) scrolls to 60. A list
    /// shorter than the view clamps to 0.
    /// </summary>
    private void activeCMTOY(int select, int nselect)
    {
        this.cmtoY = select * dis - hMenu / 2;
        if (CCanvas.isTouch && select != 0)
            this.cmtoY += 10;
        int visibleHeight = this.nItemShow * dis;
        if (this.cmtoY > nselect * dis - visibleHeight)
        {
            this.cmtoY = nselect * dis - visibleHeight;
        }
        if (this.cmtoY < 0)
        {
            this.cmtoY = 0;
        }
    }

    /// <summary>
    /// Each id is tested by its own if, with no else, so the handlers are independent.
    /// </summary>
    public void perform(int idAction, object p)
    {
        if (idAction == CCanvas.cBACK)
        {
            // Going back resets the popup selection at the current level. Because activeCroll sets
            // select from curMenuSelect at the root, the entry just left stays highlighted.
            this.menuPopUp.select[curMenuLevel] = 0;
            int parentLevel = curMenuLevel - 1;
            if (parentLevel < 0) parentLevel = 0;
            activeCroll(parentLevel, curMenuSelect);
        }
        if (idAction == CCanvas.cEXIT) this.doExit();
        if (idAction == CCanvas.cSELECT) this.doFire();
        if (idAction == CCanvas.cOkExit)
        {
            // Clears the dialog, flags a manual exit and returns to the login screen.
            CCanvas.currentDialog = null;
            CCanvas.exitByHand = true;
            LoginScr.gI().show();
        }
        if (idAction == CCanvas.cNo)
        {
            CCanvas.endDlg();
        }
        if (idAction == CCanvas.cteam)
        {
            this.doGoToTeam(linkTeam);
        }if (idAction == CCanvas.cWAP)
        {
            this.doGoToWap(linkWapStr);
        }
        if (idAction == 1008)
        {
            // An empty field shows a warning whose button (1010) only clears the dialog, and the
            // step is not advanced.
            if (CCanvas.inputDlg.tfInput.getText().Equals(""))
            {
                CCanvas.startOKDlg(L.plNewPass(), new Command("", this, 1010, null));
                return;
            }
            passwords[1] = CCanvas.inputDlg.tfInput.getText();
            CCanvas.inputDlg = new InputDlg();
            CCanvas.inputDlg.setInfo(name[2], new Command("", this, 1011,null),
                new Command(L.close(), this, 1012, null), TField.INPUT_TYPE_PASSWORD);
            CCanvas.inputDlg.show();
            CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
        }
        if (idAction == 1009) CCanvas.endDlg();
        if (idAction == 1010)
        {
            CCanvas.currentDialog = null;
        }
        if (idAction == 1007)
        {
            if (CCanvas.inputDlg.tfInput.getText().Equals(""))
            {
                CCanvas.startOKDlg(L.plOldPass(), new Command("", this, 1010, null));
                return;
            }
            // Resets the three prompts before the new-password dialog opens.
            name[0] = L.oldPass();
            name[1] = L.newPass();
            name[2] = L.retypeNewPass();
            passwords[0] = CCanvas.inputDlg.tfInput.getText();
            CCanvas.inputDlg = new InputDlg();
            CCanvas.inputDlg.setInfo(name[1], new Command("", this, 1008,null),
                new Command(L.close(), this, 1009, null), TField.INPUT_TYPE_PASSWORD);
            CCanvas.inputDlg.show();
            CCanvas.inputDlg.tfInput.doChangeToTextBox(true);
        }
        if (idAction == 1011)
        {
            if (CCanvas.inputDlg.tfInput.getText().Equals(""))
            {
                CCanvas.startOKDlg(L.plRetypeNewPass(), new Command("", this, 1010, null));
                return;
            }
            passwords[2] = CCanvas.inputDlg.tfInput.getText();
            // The request is sent only when the retyped password matches the new one; otherwise a
            // mismatch notice is shown.
            if (passwords[2].Equals(passwords[1]))
            {
                GameService.gI().requestChangePass(passwords[0], passwords[1]);
                CCanvas.endDlg();
                CCanvas.startOKDlg(L.pleaseWait());
            }
            else
            {
                CCanvas.startOKDlg(L.newPassNotMath());
            }
        }
        if (idAction == 1012) CCanvas.endDlg();
        // Sent by the restart prompt after a graphics change.
        if (idAction == 9999) MyMidlet.instance.exit();
        if (idAction == 999)
        {
            mSystem.showQuangCao(false);
            CCanvas.endDlg();
        }
    }
}
