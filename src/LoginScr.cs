/*
 * The login screen is a lazily created singleton with two text fields, one for the user and one
 * for the password, prefilled from stored strings. update switches the center and left soft keys
 * between login mode (OK and forgot password) and register mode (register and back), and also runs
 * a per-second relogin countdown. input moves focus between the fields by key or pointer. Commands
 * and dialogs call back into perform with numeric action ids, which lead to login, registration,
 * password recovery, server selection and stored-data deletion. doLogin sends either the typed
 * credentials or a stored "userAo" account, and isLogin2 records which one was used.
 */
using System;
using System.Security.Cryptography;

public class LoginScr : CScreen, IActionListener {
    /// <summary>
    /// Shown by paint as the download percentage while isWait is set.
    /// </summary>
    public static int currTime = 0;

    public static int maxTime = 15;

    public TField tU;

    public TField tP;

    /// <summary>
    /// Vertical scroll offset: paint translates by -cmy and update clamps it to at most 0; the
    /// constructor uses -1500 to place plY, then resets it to 0.
    /// </summary>
    public int cmy = -1500;

    /// <summary>
    /// Focus state used by focusUpdate: 0 is the user field, 1 the password field, 2 neither. The
    /// arrow-key handling in input only cycles between 0 and 1.
    /// </summary>
    private int focus;

    /// <summary>
    /// Offset that resetTF uses to push both fields off-screen.
    /// </summary>
    private int xC;

    /// <summary>
    /// Field width: 160 on screens at least 200 wide, otherwise 140.
    /// </summary>
    private int wC;

    private int yL;

    private int defYL;

    public static Image lgGame;

    public static Image stone;

    public int plX;

    public int plY;

    public int lY;

    public int lX;

    /// <summary>
    /// Resting y for the logo; Effect clamps lY here on each bounce.
    /// </summary>
    public int logoDes;

    public int lineX;

    public int lineY;

    public static bool isWait;

    public bool isDemo;

    public bool isPlane;

    public bool isCloud;

    public bool isForward;

    public bool isMenu;

    public int demoStat;

    public static Image imgVMB;

    public static Image missile = Bullet.rocket2;

    public static int startTimeOut;

    /// <summary>
    /// Recomputed in every paint so that the login panel is centered horizontally.
    /// </summary>
    private int xLog;

    /// <summary>
    /// Fixed at construction as half the canvas height minus 30; the panel, fields and touch
    /// commands are all placed relative to it.
    /// </summary>
    private int yLog;

    public int[] xB = new int[] {
        CCanvas.w + 15,
        CCanvas.w + 15
    };

    public int[] yB = new int[2];

    public static Image imgCheck;

    public Command cmdRes;

    public Command cmdBackFromRegister;

    public int keyTouch = -1;

    /// <summary>
    /// Created by gI on first call; perform compares the current screen against it.
    /// </summary>
    public static LoginScr instance;

    private Command cmdSignIn;

    private Command cmdMenu;

    private Command cmdForward;

    private Command cmdRemember;

    private Command cmdYes;

    private Command cmdNo;

    private Command cmdSelect;

    private Command cmdOK;

    private Command cmdForgetPass;

    /// <summary>
    /// The default of 50 lasts only until the constructor loads the stored "sound" value through
    /// initDemoData.
    /// </summary>
    public static int volume = 50;

    /// <summary>
    /// Drawn right-aligned at the top right of the login panel on every paint.
    /// </summary>
    public static string serverName = string.Empty;

    /// <summary>
    /// When non-empty, action 1006 dials this number; otherwise action 1006 asks the server for
    /// service 5.
    /// </summary>
    private string numSupport = string.Empty;

    /// <summary>
    /// True when login uses the stored "userAo" account instead of the typed credentials.
    /// </summary>
    public bool isLogin2;

    /// <summary>
    /// Register mode flag; update reads it every frame to choose between the register/back and
    /// OK/forgot-password soft keys.
    /// </summary>
    private bool isRes;

    private int dyLogo;

    private int dyT;

    private int deltaX;

    private int tX;

    private bool activeFall;

    private bool explore;

    private bool logoII;

    private int speed;

    private int tII;

    /// <summary>
    /// Rebound speed for the next bounce in Effect; it drops by 4 on each bounce.
    /// </summary>
    private int ty = 17;

    /// <summary>
    /// Countdown in seconds. While it is positive, update decrements it once per elapsed second,
    /// and at zero it closes the session and calls doLogin again.
    /// </summary>
    public static short timeLogin;

    public static long lastTimeLogin;

    public static long currTimeLogin;

    public static bool isLoadData = false;

    public static bool isLoadDataOk;

    private int finishDemo;

    /// <summary>
    /// Set to 1 by the constructor.
    /// </summary>
    public static int remember = 0;

    public LoginScr() {
        // Loads the stored volume before the rest of the screen is built.
        initDemoData();
        isDemo = false;
        // Makes sure the shared smoke manager and explosion list exist; the smoke and explosion
        // created here sit at -100, -100, outside the visible area.
        if (GameScr.sm == null) {
            GameScr.sm = new SmokeManager();
        }
        GameScr.sm.addSmoke(-100f, -100f, 19);
        GameScr.exs = new MyVector("GameScr.exs");
        new Explosion(-100, -100, 0);
        this.yLog = CCanvas.hh - 30;
        this.plX = -100;
        // Derived from the initial cmy: -1500 + 60 = -1440, so lY starts at -1320 and yB[0] at
        // -1359, before cmy is reset to 0 further down.
        this.plY = this.cmy + 60;
        this.lX = -100;
        this.lY = this.plY + 120;
        this.yB[0] = this.lY - 39;
        this.yB[1] = -1450;
        this.defYL = CCanvas.hh - 80;
        MM.mapHeight = CCanvas.h;
        // Example: on a 240-wide screen wC = 160 and xC = ((240 - 160) >> 1) + 29 = 69.
        this.wC = (CCanvas.w >= 200) ? 160 : 140;
        this.xC = ((CCanvas.w - this.wC) >> 1) + 29;
        this.cmdBackFromRegister = new Command(L.cancel(), this, 10021, null);
        this.cmdRes = new Command(L.reg(), this, 1002, null);
        this.tU = new TField();
        // These starting y values are overwritten on every paint from yLog.
        this.tU.y = CCanvas.hh - CScreen.ITEM_HEIGHT - 9;
        this.tU.width = this.wC;
        this.tU.height = CScreen.ITEM_HEIGHT + 2;
        this.tU.isFocus = true;
        this.tU.setIputType(TField.INPUT_TYPE_ANY);
        // iPhone App Store builds label the user field with the id string; all other builds label
        // it email/phone.
        if ((mSystem.isIphone && mSystem.isAppStore)) {
            this.tU.name = L.id();
        } else {
            this.tU.name = L.email() + "/" + L.phone();
        }

        this.tP = new TField();
        this.tP.y = CCanvas.hh - 4;
        this.tP.width = this.wC;
        this.tP.height = CScreen.ITEM_HEIGHT + 2;
        this.tP.isFocus = false;
        this.tP.setIputType(TField.INPUT_TYPE_PASSWORD);
        this.tP.name = L.pass();
        this.tU.strInfo = L.id();
        this.tP.strInfo = L.pass();

        // Prefills the fields from the keys that action 2008 writes when OK is pressed.
        this.tU.setText(CRes.loadRMS_String("armyUser"));
        this.tP.setText(CRes.loadRMS_String("armyPass"));
        remember = 1;
        // Places the fields off-screen and focuses the user field; paint later sets their real x.
        this.resetTF();
        this.logoDes = (CCanvas.w >= 200) ? (yLog - 30) : (this.tU.y - 20);
        this.focus = 0;

        this.cmdSignIn = new Command(L.signIn(), this, 1000, null);
        this.cmdMenu = new Command("Menu", this, 1001, null);
        // On touch screens, sign-in and menu sit on either side of the center with an 8-pixel gap,
        // and they get a y only when the screen is at least 200 high.
        if (CCanvas.isTouch) {
            this.cmdSignIn.x = CCanvas.w / 2 + 8;
            this.cmdMenu.x = CCanvas.w / 2 - 8 - cmdW;

            if (CScreen.h >= 200) {
                this.cmdSignIn.y = yLog + 110;
                this.cmdMenu.y = yLog + 110;
            }

            this.cmdBackFromRegister.x = CCanvas.w / 2 + 3;
            this.cmdBackFromRegister.y = yLog + 110;

            this.cmdRes.x = CCanvas.w / 2 - 84;
            this.cmdRes.y = cmdMenu.y;
        }
        this.cmdForward = new Command(L.forward(), this, 1009, null);
        if (!CCanvas.isTouch && mGraphics.zoomLevel == 1) {
            this.center = new Command(L.select(), this, 1010, null);
        }

        this.cmdRemember = new Command(L.remember(), this, 1011, null);
        this.cmdYes = new Command(L.soundOn(), this, 1012, null);
        this.cmdNo = new Command(L.soundOff(), this, 1013, null);
        this.isDemo = false;
        this.isMenu = true;
        this.lY = this.logoDes + 2;
        this.logoII = true;
        this.cmy = 0;
        // On key-only devices the right soft key clears the user field, which starts out focused.
        if (!CCanvas.isTouch) {
            this.right = this.tU.cmdClear;
        } else {
            this.right = null;
        }
        // OK and forgot password take their y from cmdSignIn, so on touch screens they share its
        // row.
        cmdOK = new Command(L.ok(), this, 2008, null);
        cmdOK.x = CCanvas.w / 2 - 84;
        cmdOK.y = cmdSignIn.y;
        cmdForgetPass = new Command(L.forgotPass(), this, 1003, null);
        cmdForgetPass.x = CCanvas.w / 2 + 3;
        cmdForgetPass.y = cmdSignIn.y;
        // Starting soft keys for login mode; update reassigns center and left on every frame
        // according to isRes.
        this.center = cmdOK;
        this.left = cmdForgetPass;

        // Final starting logo y, which replaces the logoDes + 2 set above.
        this.lY = (CCanvas.w >= 200) ? (yLog - 30) : (this.tU.y - 30);
        // Starts in stored-account mode when a non-empty "userAo" string is saved.
        if (Rms.loadRMSString("userAo") != null && !Rms.loadRMSString("userAo").Equals(string.Empty)) {
            this.isLogin2 = true;
        } else {
            this.isLogin2 = false;
        }
    }

    public static void loadImage() {
        LoginScr.imgCheck = CCanvas.loadImage("/gui/remember.png");
    }

    /// <summary>
    /// Builds the screen on the first call, then keeps returning that same object.
    /// </summary>
    public static LoginScr gI() {
        if (instance == null) {
            instance = new LoginScr();
        }
        return instance;
    }

    /// <summary>
    /// Resets the text fields before showing, so the screen always reappears with the user field
    /// focused.
    /// </summary>
    public override void show() {
        CCanvas.splashScr = null;
        resetTF();
        base.show();
    }

    public string getUrlUpdateGame() {
        return "http://wap.update.example?info=checkupdate&game=3&version=" + MyMidlet.version + "&provider=" + MyMidlet.PROVIDER;
    }

    /// <summary>
    /// Opens the session to the configured IP and port only when it is not already connected, so
    /// callers can invoke it before each request without reconnecting.
    /// </summary>
    public static void connect() {
        if (!Session_ME.gI().isConnected()) {
            Session_ME.gI().connect(MyMidlet.IP, MyMidlet.PORT);
        }
    }

    /// <summary>
    /// Goes through perform action 1014, which connects if needed, shows a wait dialog and sends
    /// the request.
    /// </summary>
    protected void doForgetPass(string user) {
        this.perform(1014, user);
    }

    private void initDemoData() {
        demoStat = 0;
        volume = Rms.loadRMSInt("sound");
    }

    /// <summary>
    /// Checks, in this order, that the user is not blank, that the password is not blank, and that
    /// the user has at least 5 characters, stopping at the first failure with an OK dialog. For
    /// example, "abcd" with a password passes both blank checks but fails on length 4 &lt; 5. On
    /// success it shows a confirmation dialog whose Accept sends action 4000 back to perform, which
    /// calls doRegister(string).
    /// </summary>
    protected void doRegister() {
        if (tU.getText().Equals(string.Empty))  {
            CCanvas.startOKDlg(L.userBlank());
            return;
        }

        char[] chs = this.tU.getText().ToCharArray();
        if (tP.getText().Equals(string.Empty))  {
            CCanvas.startOKDlg(L.passwordBlank());
            return;
        }

        if (chs.Length < 5) {
            CCanvas.startOKDlg(L.accTooShort());
            return;
        }

        CCanvas.msgdlg.setInfo(L.plsCheckAcc() + L.id() + ": " + tU.getText() + "\n" + L.password() + ": " + tP.getText(), new Command(L.ACCEPT(), this, 4000, null), null,
                new Command(L.NO(), CCanvas.instance, 8882, null));
        CCanvas.currentDialog = CCanvas.msgdlg;
    }

    /// <summary>
    /// Sends the user, the password and the stored "userAo" value to the server, then saves the
    /// user and password under "user" and "pass" right away, without waiting for the server's
    /// reply.
    /// </summary>
    protected void doRegister(string user) {
        CCanvas.startWaitDlg(L.connecting());
        LoginScr.connect();
        CCanvas.startWaitDlg(L.pleaseWait());
        GameService.gI().requestRegister(user, tP.getText(), Rms.loadRMSString("userAo"));
        Rms.saveRMSString("user", user);
        Rms.saveRMSString("pass", tP.getText());
    }

    /// <summary>
    /// A typed user name takes precedence; only an empty user field falls back to the stored
    /// "userAo" account. Both values are lowercased and trimmed before use.
    /// </summary>
    public void doLogin() {
        CRes.outz("user ao= " + Rms.loadRMSString("userAo"));
        string user = tU.getText().ToLower().Trim();
        string pass = tP.getText().ToLower().Trim();
        if (user != null && !user.Equals(string.Empty)) {
            isLogin2 = false;
        } else if (Rms.loadRMSString("userAo") != null &&
                !Rms.loadRMSString("userAo").Equals(string.Empty)) {
            isLogin2 = true;
        } else {
            isLogin2 = false;
        }
        // In stored-account mode the password becomes the fixed non-empty "a", so the
        // empty-password branch below is not taken.
        if (isLogin2) {
            user = Rms.loadRMSString("userAo");
            pass = "a";
        }
        CRes.outz("user = " + user);
        // Quietly does nothing when the user is empty or no version is available.
        if (user == null || pass == null ||
                MyMidlet.version == null || user.Equals(string.Empty)) {
            return;
        }
        // With a user but no password, focus moves to the password field and nothing is sent.
        if (pass.Equals(string.Empty)) {
            focus = 1;
            this.tU.isFocus = false;
            this.tP.isFocus = true;
            if (!CCanvas.isTouch) {
                right = this.tP.cmdClear;
            }
            return;
        } else {
            LoginScr.connect();
            GameService.gI().login(user, pass,
                    MyMidlet.version, (sbyte)(isLogin2 ? 1 : 0));
            CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
            focus = 0;
            // Skipped in stored-account mode, where actRegisterLeft would call doLogin again.
            if (!isLogin2) {
                actRegisterLeft();
            }
            return;
        }
    }

    public static string getIMEI() {
        return mSystem.getIMEI();
    }

    /// <summary>
    /// In stored-account mode this logs in; otherwise it leaves register mode and refocuses the
    /// user field.
    /// </summary>
    public void actRegisterLeft() {
        if (isLogin2) {
            doLogin();
            return;
        }
        isRes = false;
        this.tP.isFocus = false;
        this.tU.isFocus = true;
    }

    /// <summary>
    /// Bounces the logo: dyT grows by 3 on each call and moves lY. When lY passes logoDes it is
    /// clamped there and the speed becomes -ty, with ty shrinking by 4 each time, so the rebounds
    /// are 17, 13, 9, 5, 1. Once ty is negative the rebound points downward and lY stays at
    /// logoDes.
    /// </summary>
    public void Effect() {
        this.dyT = this.dyT + 3;
        this.lY = this.lY + this.dyT;
        if (this.lY > this.logoDes) {
            this.lY = this.logoDes;
            this.dyT = -(this.ty);
            this.ty = this.ty - 4;
        }
    }

    public override void update() {
        // lastTimeLogin advances only after 1000 ms have passed, so the count follows elapsed
        // seconds rather than frames; the wait dialog is restarted on every frame while the count
        // runs.
        if (timeLogin > 0) {
            CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
            currTimeLogin = mSystem.currentTimeMillis();
            if ((currTimeLogin - lastTimeLogin) >= 1000) {
                timeLogin--;
                if (timeLogin == 0) {
                    Session_ME.gI().close();
                    // Retries through the singleton with whatever the fields hold at that moment.
                    LoginScr.gI().doLogin();
                }
                lastTimeLogin = currTimeLogin;
            }
        }
        // Once game data has finished loading, this notifies the server, clears the three load
        // flags and ends the frame early, skipping the field updates and base.update.
        if (GameScr.isLoadingDone()) {
            isLoadDataOk = true;
            GameService.gI().loadDataOk();
            GameScr.isLoadData = false;
            GameScr.isLoadItem = false;
            GameScr.isLoadMapData = false;
            return;
        }

        if (cmy > 0) {
            cmy = 0;
        }
        this.speed = isForward ? 15 : 0;
        // In stored-account mode outside registration the carets are hidden, but both fields still
        // update.
        if (isLogin2 && !isRes) {
            this.tU.isPaintCarret = false;
            this.tP.isPaintCarret = false;
            tU.update();
            tP.update();
        } else {
            tU.update();
            tP.update();
        }

        if (TouchScreenKeyboard.visible) {
            mGraphics.addYWhenOpenKeyBoard = 0;
        }
        // Whatever the input type, register mode shows register and back, while login mode shows
        // OK and forgot password.
        if (CCanvas.isTouch) {
            if (isRes) {
                center = cmdRes;
                left = cmdBackFromRegister;
            } else {
                center = cmdOK;
                left = cmdForgetPass;
            }
        } else {
            if (isRes) {
                center = this.cmdRes;
                left = this.cmdBackFromRegister;
            } else {
                center = this.cmdOK;
                left = this.cmdForgetPass;
            }
        }
        base.update();
    }

    /// <summary>
    /// A key goes only to the focused field, and then to the base screen for command handling.
    /// </summary>
    public override void keyPressed(int keyCode) {
        if (this.tU.isFocus) {
            this.tU.keyPressed(keyCode);
        } else if (this.tP.isFocus) {
            this.tP.keyPressed(keyCode);
        }
        base.keyPressed(keyCode);
    }

    /// <summary>
    /// Draws the game background when the server list flag is set; otherwise it fills the screen
    /// with black.
    /// </summary>
    public void paintBackG(mGraphics g) {
        if (ServerListScreen.loadScreen) {
            BackgroundNew.paintBGGameScr(g);
        } else {
            g.setColor(0);
            g.fillRect(0, 0, CScreen.w, CScreen.h, false);
        }
    }

    /// <summary>
    /// The panel is 180 wide, or 160 below 200 pixels, and 105 high. It is skipped while any dialog
    /// is open, and the logo and fields also need BIG_PROVIDER to be 0. The version and server name
    /// are drawn in every case.
    /// </summary>
    public void paintMenuLogin(mGraphics g) {
        paintBackG(g);
        int wBackGround = 105;
        int dxx = CCanvas.w < 200 ? 160 : 180;
        if (CCanvas.currentDialog == null) {
            paintBorderRect(g, this.xLog, this.yLog - 10, dxx, wBackGround);
            if (MyMidlet.BIG_PROVIDER == 0) {
                g.drawImage(GameScr.logoGame, CCanvas.w / 2, lY, 3, false);
                this.tU.paint(g);
                this.tP.paint(g);
            }
        }

        mFont.tahoma_7b_white.drawString(g, serverName, CCanvas.w - 5, 5, 1);
        mFont.tahoma_7b_white.drawString(g, MyMidlet.version, 5, 5, 0);
    }

    public override void paint(mGraphics g) {
        int wc = 4; // so cho hien thi
        int wBackGround = wc * 32 + 23 + 33;

        // Example: four columns give 4 * 32 + 23 + 33 = 184; a screen that is at most 184 wide
        // falls back to three columns, 152 wide.
        if (wBackGround >= CCanvas.w) {
            wc = wc - 1;
            wBackGround = wc * 32 + 23 + 33;
        }

        // On a 240-wide screen: 240 / 2 - 184 / 2 = 28.
        xLog = CCanvas.w / 2 - wBackGround / 2;
        int ylog = this.yLog;

        // The fields are re-placed on every frame, which overrides resetTF and the constructor
        // positions: the user field 20 and the password field 55 below yLog.
        tU.x = xLog + 10;
        tU.y = ylog + 20;
        tP.x = xLog + 10;
        tP.y = ylog + 55;
        Camera.x++;
        g.translate(0, -cmy);
        this.paintMenuLogin(g);

        // While waiting, the message dialog text is refreshed on every frame with the current
        // percentage.
        if (LoginScr.isWait) {
            CCanvas.msgdlg.setInfo(L.download() + " " + LoginScr.currTime + "%", null, null, null);
        }
        // The translation is undone before base.paint, so the base screen's drawing is not shifted
        // by cmy.
        CCanvas.resetTrans(g);
        base.paint(g);
    }

    /// <summary>
    /// Makes the fields' focus flags match focus; any other value leaves them unchanged.
    /// </summary>
    public void focusUpdate() {
        if (focus == 0) {
            this.tU.isFocus = true;
            this.tP.isFocus = false;
        }
        if (focus == 1) {
            this.tU.isFocus = false;
            this.tP.isFocus = true;
        }
        if (focus == 2) {
            this.tU.isFocus = false;
            this.tP.isFocus = false;
        }
    }

    public override void input() {
        // On key-only devices the right soft key clears whichever field is focused, and the user
        // field takes precedence.
        if (!CCanvas.isTouch) {
            if (tU.isFocus) {
                right = tU.cmdClear;
            } else {
                right = tP.cmdClear;
            }
        }
        // Key indices 2 and 8 step focus down and up, wrapping between 0 and 1.
        if (this.isMenu) {
            if (CCanvas.keyPressed[2]) {
                this.focus--;
                if (this.focus < 0) {
                    this.focus = 1;
                }
            }
            if (CCanvas.keyPressed[8]) {
                this.focus++;
                if (this.focus > 1) {
                    this.focus = 0;
                }
            }
        }
        // In demo mode key 13 starts forward; outside demo, an active isForward returns early,
        // which skips the rest of the input including base.input and clearKey.
        if (isDemo) {
            if (CCanvas.keyPressed[13]) {
                isForward = true;
                CScreen.clearKey();
            }
        } else {
            if (isForward)
            {
                return;
            }
        }
        // The new focus is applied to the fields only when typing is allowed, that is, outside
        // stored-account mode or while registering.
        if (CCanvas.keyPressed[2] || CCanvas.keyPressed[8]) {
            CCanvas.clearKeyPressed();
            if (!isLogin2 || isRes) {
                if (this.focus == 1)
                {
                    tU.isFocus = false;
                    tP.isFocus = true;
                    if (!CCanvas.isTouch) right = tP.cmdClear;
                    else right = null;
                }
                else if (this.focus == 0)
                {
                    tU.isFocus = true;
                    tP.isFocus = false;
                    if (!CCanvas.isTouch) right = tP.cmdClear;
                    else right = null;
                }
                else
                {
                    tU.isFocus = false;
                    tP.isFocus = false;
                }
            }
        }

        // On pointer release, a hit inside either field's rectangle focuses that field.
        if (CCanvas.isPointerJustRelease) {
            if (CCanvas.isPointerHoldIn(tU.x, tU.y, tU.width, tU.height))
            {
                focus = 0;
                focusUpdate();
            } else if (CCanvas.isPointerHoldIn(tP.x, tP.y, tP.width, tP.height))
            {
                focus = 1;
                focusUpdate();
            }
        }
        // On PC, key 5 triggers the right soft key's command.
        if (Main.isPC && CCanvas.keyPressed[5] && right != null) {
            right.performAction();
        }
        base.input();
        // Keys are cleared at the end so that each press is handled in one frame only.
        CScreen.clearKey();
    }

    /// <summary>
    /// Parks the user field to the left of the screen and the password field to the right, and
    /// focuses the user field.
    /// </summary>
    public void resetTF() {
        tU.x = -xC;
        tP.x = CCanvas.w + xC;
        tU.isFocus = true;
        tP.isFocus = false;
    }

    /// <summary>
    /// Closes any dialog and enters register mode with the user field focused.
    /// </summary>
    public void actRegister() {
        CCanvas.endDlg();
        isRes = true;
        this.tP.isFocus = false;
        this.tU.isFocus = true;
    }

    /// <summary>
    /// The account menu depends on the mode: stored-account mode offers change account (3000) and
    /// register (3001), and typed mode offers change account (3003) and change password (3002).
    /// </summary>
    public void backToRegister() {
        if (isLogin2) {
            MyVector mvmove = new MyVector("do show menu account");
            mvmove.addElement(new Command(L.changeAcc(), this, 3000, null));
            mvmove.addElement(new Command(L.reg(), this, 3001, null));
            CCanvas.menu.startAt(mvmove, 0);
        } else {
            MyVector mvmove = new MyVector("do show menu account 2");
            mvmove.addElement(new Command(L.changeAcc(), this, 3003, null));
            mvmove.addElement(new Command(L.changePass(), this, 3002, null));
            CCanvas.menu.startAt(mvmove, 0);
        }
    }

    /// <summary>
    /// Each id is tested with its own if, so one call runs only the block whose id matches. p is
    /// read only by 1014, which expects a string.
    /// </summary>
    public void perform(int idAction, object p) {
        if (idAction == 10020) {
            CCanvas.endDlg();
        }
        // Confirming the account change closes the session, leaves register mode and shows the
        // screen again.
        if (idAction == 10019) {
            CCanvas.endDlg();
            Session_ME.gI().close();
            isRes = false;
            tP.isFocus = false;
            tU.isFocus = true;
            this.show();
        }
        // Logs in with the stored "userAo" account and an empty password; when none is stored it
        // calls login2 with an empty string.
        if (idAction == 2002) {
            LoginScr.connect();
            CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
            string user = Rms.loadRMSString("userAo");
            if (user == null || user.Equals(string.Empty)) {
                GameService.gI().login2(string.Empty);
            } else {
                LoginScr.gI().isLogin2 = true;
                GameService.gI().login(user, string.Empty, MyMidlet.version, (sbyte)1);
                CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
            }
        }
        if (idAction == 2001) {
            CCanvas.endDlg();
        }
        if (idAction == 1000) {
            if (MyMidlet.BIG_PROVIDER == 0) {
                this.doLogin();
            }
        }
        if (idAction == 1002) {
            this.doRegister();
        }
        // On the login screen this asks for a phone or email through the input dialog, whose
        // accept returns 1004. Elsewhere it uses the current player's name directly.
        if (idAction == 1003) {
            if (CCanvas.curScr == LoginScr.instance) {
                CCanvas.inputDlg.setInfo(L.phone() + "/" + L.email(), new Command(string.Empty, this, 1004, null), new Command(L.close(), this, 1005, null), TField.INPUT_TYPE_ANY);
                CCanvas.inputDlg.show();
                CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
            } else {
                this.doForgetPass(MyMidlet.myInfo.name);
            }
        }
        if (idAction == 1004) {
            string usernameForget = CCanvas.inputDlg.tfInput.getText();
            // Empty input is ignored and the dialog stays open.
            if (usernameForget.Equals(string.Empty)) {
                return;
            } else {
                this.doForgetPass(usernameForget);
            }
        }
        if (idAction == 1005) {
            CCanvas.endDlg();
        }
        // Dials the support number when one is known, logging any exception; otherwise it connects
        // if needed and requests service 5.
        if (idAction == 1006) {
            if (!numSupport.Equals(string.Empty)) {
                try {
                    MyMidlet.instance.platformRequest("tel:" + numSupport);
                } catch (Exception e) {
                    Cout.LogTryCatch("perform  idAction == 1006: " + e.StackTrace);
                }
            } else {
                if (!Session_ME.connected) {
                    CCanvas.startWaitDlg(L.connecting());
                    LoginScr.connect();
                } else {
                    CCanvas.startWaitDlg(L.pleaseWait());
                }
                GameService.gI().requestService(5, null);
            }
        }
        if (idAction == 1007) {
            Rms.delRMS();
        }
        if (idAction == 1008) {
            if (ServerListScreen.loadScreen) {
                CCanvas.serverScreen.show();
            } else {
                CCanvas.serverScreen.show2();
            }
        }
        // OK saves the trimmed fields under the keys the constructor reads back, then opens the
        // same server screen variant as 1008.
        if (idAction == 2008) {
            Rms.saveRMSString("armyUser", tU.getText().Trim());
            Rms.saveRMSString("armyPass", tP.getText().Trim());
            if (ServerListScreen.loadScreen) {
                CCanvas.serverScreen.show();
            } else {
                CCanvas.serverScreen.show2();
            }
        }
        if (idAction == 1001) {
            MyVector menu = new MyVector();
            menu.addElement(new Command(L.reg(), this, 1002, null));
            menu.addElement(new Command(L.xoadulieu(), this, 1007, null));
            // Server choice is offered only when more than one server name exists.
            if (ServerListScreen.nameServer.Length > 1) {
                menu.addElement(new Command(L.chonmaychu(), this, 1008, null));
            }
            CCanvas.menu.startAt(menu, 0);
        }
        if (idAction == 1009) {
            isForward = true;
        }
        // p must be the user name string; the cast fails for anything else.
        if (idAction == 1014) {
            string user = (string)p;
            if (!Session_ME.connected) {
                LoginScr.connect();
            }
            CCanvas.startWaitDlg(L.pleaseWait());
            GameService.gI().forgetPass(user);
        }
        if (idAction == 1015) {
            CCanvas.startOKDlg(L.usingPhone2());
        }
        // Moves focus to the password field and closes the dialog.
        if (idAction == 1016) {
            focus = 1;
            tU.isFocus = false;
            tP.isFocus = true;
            if (!CCanvas.isTouch) right = tP.cmdClear;
            else right = null;
            CCanvas.endDlg();
        }
        // Like 1016, but it also clears the password field.
        if (idAction == 1018) {
            CCanvas.endDlg();
            focus = 1;
            tP.setText(string.Empty);
            tU.isFocus = false;
            tP.isFocus = true;
            if (!CCanvas.isTouch) right = tP.cmdClear;
            else right = null;
        }
        if (idAction == 1019) {
            CCanvas.endDlg();
            focus = 1;
            tU.isFocus = false;
            tP.isFocus = true;
            if (!CCanvas.isTouch) right = tP.cmdClear;
            else right = null;
        }
        if (idAction == 8882) {
            CCanvas.endDlg();
        }
        // Registration was confirmed in the dialog built by doRegister().
        if (idAction == 4000) {
            doRegister(tU.getText());
        }
        if (idAction == 10021) {
            this.actRegisterLeft();
        }
        // Asks yes or no; yes leads to 10019 and no to 10020.
        if (idAction == 3000) {
            CCanvas.startYesNoDlg(L.note(), new Command(L.yes(), this, 10019, null), new Command(L.no(), this, 10020, null));
        }
        // Closes the session and reopens the screen in register mode.
        if (idAction == 3001) {
            Session_ME.gI().close();
            actRegister();
            show();
        }
        if (idAction == 3002) {
            MenuScr.gI().doChangePass();
        }
        // Shows the screen, then closes the session.
        if (idAction == 3003) {
            show();
            Session_ME.gI().close();
        }
    }
}
