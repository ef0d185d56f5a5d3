/// <summary>
/// Boss extends CPlayer and chooses both drawing and per-tick behaviour from its gun value, each
/// gun code standing for a different boss kind. The constructor sets per-kind flags such as isJump
/// and flyPlayer and, for gun 22, random web positions. paint routes to a kind-specific painter
/// plus the HP bar, falling back to base.paint; update runs base.update first and then advances
/// that kind's counters. Animation counters like t, tG, tg and tFire step once per paint or update
/// call, so frame speed follows call rate. Gun 17's update also moves living PM.p entries with guns
/// 18 to 21 to fixed offsets from itself, so those parts travel with it.
/// </summary>
public class Boss : CPlayer
{
    private static Image umbrella;
    private bool bombShoot;
    private bool isGift_1;
    private bool isGift_2;
    private bool down;
    private int yGift_1;
    private int dy;
    private int frameG;
    private int tG;
    /// <summary>
    /// Six web positions are filled only when gun is 22; paintSpider draws just the first three.
    /// </summary>
    private int[] xWeb = new int[6];
    private int[] yWeb = new int[6];
    private bool up = true;
    /// <summary>
    /// Starts 30 pixels below the map height so the gun 24 box rises into view from under the map
    /// in update.
    /// </summary>
    private int yGift_2 = MM.mapHeight + 30;
    /// <summary>
    /// Laser beam width in pixels; paintUFO swings it between 0 and 8.
    /// </summary>
    private int wLazer = 8;
    private int vy = 5;
    /// <summary>
    /// Upward step for the gun 14 jump; counting down from 18 to 1 lifts y by 18+17+...+1 = 171
    /// pixels before falling starts.
    /// </summary>
    private int dyRobot = 18;

    public static Image gift_1;
    public static Image bongbong;
    public static Image gift_2;
    public static Image gift_empty;

    private int fanFrame;
    /// <summary>
    /// Static, so every Boss shares it; gun 17's update copies PM.deltaYKC into it while not
    /// flying, and several painters add it as a vertical bob.
    /// </summary>
    private static int deltaYKC;
    private static int tKC;
    /// <summary>
    /// Target x read by checkFrameBalloonGun to choose frame and facing.
    /// </summary>
    public static int xTo;
    private int dxUFO;
    private int dyUFO;
    private int dtXUFO;
    private int dtYUFO;
    private bool changeSign;
    private int deltaY;
    private int tB;
    private int deltaX1;
    private int deltaY1;
    private int deltaX2;
    private int gFrame;
    private int tg;
    private int ghostLook;
    private int tBit;
    private int fireFrame;
    private int tFire;
    private int t;
    /// <summary>
    /// Static offset that grows by 2 each tick while gun 17 flies with bulletType 43, pushing the
    /// camera target further below the boss.
    /// </summary>
    public static int camY;
    /// <summary>
    /// Latch so the gift explosion fires once, on the first tick a gift boss is in state 5.
    /// </summary>
    public bool getGift;

    public Boss(int IDDB, sbyte index, int X, int Y, bool isCom, int look, sbyte gunType, int maxHp) : base()
    {
        // Sets the inherited gun, x and y from the constructor arguments before they are read.
        gun = gunType;
        x = X;
        y = Y;
        this.isCom = isCom;
        // Gun 11 spawns an explosion at its starting point.
        if (gun == 11)
            new Explosion(x, y, 1);
        if (gun == 13 || gun == 14)
            isJump = true;
        // These gun codes mark the boss as flying via the inherited flyPlayer flag.
        if (gun == 16 || gun == 17 || gun == 19 || gun == 18 || gun == 21 || gun == 20 || gun == 22 || gun == 24 || gun == 25 || gun == 26)
            flyPlayer = true;
        // Each web x starts at least 25 pixels past the previous one plus a random 0 to mapWidth/3
        // - 20; with mapWidth 300 each step is 25 to 105. Every y lies between 44 above y and y.
        if (gun == 22)
            for (int i = 0; i < 6; i++)
            {
                if (i == 0)
                {
                    xWeb[i] = 25 + CRes.random(0, MM.mapWidth / 3 - 20);
                    yWeb[i] = CRes.random(y - 44, y);
                }
                else
                {
                    xWeb[i] = (xWeb[i - 1] + 25) + CRes.random(0, MM.mapWidth / 3 - 20);
                    yWeb[i] = CRes.random(y - 44, y);
                }
            }
        // The explosion is placed at height yGift_1, which still holds its field default of 0 here
        // because update sets it later.
        if (gun == 23)
            new Explosion(x, yGift_1, 1);
        if (gun == 25 || gun == 26)
            new Explosion(x, y, 1);
    }

    public static void loadImage()
    {
        gift_1 = CCanvas.loadImage("/item/box.png");
        bongbong = CCanvas.loadImage("/item/bongbong.png");
        gift_2 = CCanvas.loadImage("/item/box2.png");
        gift_empty = CCanvas.loadImage("/item/boxEmpty.png");
    }

    public override void input()
    {
        base.input();
    }

    public void paintBigRobot(mGraphics g)
    {
    }

    public void paintKhiCau(mGraphics g)
    {
        g.drawImage(CPlayer.khicau, x, y + deltaYKC, 33, false);
        g.drawRegion(CPlayer.fan1, 0, fanFrame * 23, 4, 23, 0, x - 8, y - 18 + deltaYKC, 33, false);
        // fanFrame flips between 0 and 1 on every paint, so the small fan alternates between
        // source rows 0 and 23.
        if (fanFrame == 0)
            fanFrame = 1;
        else
        {
            if (fanFrame == 1)
                fanFrame = 0;
        }
        // The upper fans are drawn only on even ticks, which makes them blink.
        if (CCanvas.gameTick % 2 == 0)
        {
            g.drawImage(CPlayer.fan2, x + 10, y - 35 + deltaYKC, 33, false);
            g.drawImage(CPlayer.fan2, x + 34, y - 35 + deltaYKC, 33, false);
        }
        g.drawImage(CPlayer.front_fan, x - 5, y - 43 + deltaYKC, 33, false);
        g.drawRegion(CPlayer.fan1, 0, fanFrame * 23, 4, 23, 0, x, y - 46 + deltaYKC, 33, false);
        int[] xA = new int[3] { x, x - 30, x + 20 };
        int[] yA = new int[3] { y - 20, y - 35, y - 25 };
        // In state 5, three injured markers are drawn at fixed offsets around the body.
        if (state == 5)
        {
            for (int i = 0; i < 3; i++)
                g.drawRegion(CPlayer.injured, 0, i * 12, 14, 12, 0, xA[i], yA[i] + deltaYKC, 0, false);
        }
    }

    public void checkFrameBalloonGun()
    {
        // Within 50 pixels of xTo on either side, frame 1 is used; farther away, frame 0 is used
        // and look faces the target. Example: x 100 and xTo 160 gives frame 0 with look 0.
        if (xTo <= x + 50 && xTo >= x - 50)
            curFrame = 1;
        else if (xTo > x + 50)
        {
            curFrame = 0;
            look = 0;
        }
        else if (xTo < x - 50)
        {
            curFrame = 0;
            look = 2;
        }
    }

    public void paintFan1(mGraphics g)
    {
        int h = 0;
        // In state 5 the shared bob offset is dropped, so the part sits at its plain y.
        if (state != 5)
            h = deltaYKC;
        g.drawImage(CPlayer.back_fan, x, y + h, 33, false);
    }

    public void paintFan2(mGraphics g)
    {
    }

    public void paintEye(mGraphics g)
    {
    }

    public void paintGunKhiCau(mGraphics g)
    {
    }

    public void paintBombKhiCau(mGraphics g)
    {
        int h = 0;
        if (state != 5)
            h = deltaYKC;
        g.drawImage(CPlayer.bombKhiCau, x, y + h, 33, false);
    }

    public void paintUFO(mGraphics g)
    {
        // State picks the sprite row: 46 for state 8, 92 for state 5, otherwise 0.
        if (state == 8)
            g.drawRegion(CPlayer.imgUFO, 0, 46, 51, 46, 0, x + dxUFO, y + dyUFO, 33, false);
        else if (state == 5)
            g.drawRegion(CPlayer.imgUFO, 0, 92, 51, 46, 0, x + dxUFO, y + dyUFO, 33, false);
        else
            g.drawRegion(CPlayer.imgUFO, 0, 0, 51, 46, 0, x + dxUFO, y + dyUFO, 33, false);
        if (state == 5)
            return;
        // The flame alternates between two 11-pixel rows depending on whether gameTick is a
        // multiple of 3.
        if (CCanvas.gameTick % 3 == 0)
            g.drawRegion(CPlayer.imgUFOFire, 0, 0, 16, 11, 0, x + dxUFO, y + dyUFO - 5, 17, false);
        else
            g.drawRegion(CPlayer.imgUFOFire, 0, 11, 16, 11, 0, x + dxUFO, y + dyUFO - 5, 17, false);
        if (!isPointActive)
            return;
        g.setColor(149905);
        for (int wl = 0; wl < wLazer; wl++)
        {
            if (wl < wLazer / 2 + wLazer / 3 && wl > wLazer / 2 - wLazer / 3)
                g.setColor(16777215);
            else
                g.setColor(5880763);
            g.drawLineWp(x - wLazer / 2 + wl + dxUFO, y + dyUFO, x - wLazer / 2 + wl + dxUFO, yPoint, false);
        }
        // The width shrinks until 0, then grows back to 8, changing by one on every other paint.
        if (wLazer == 0)
            changeSign = true;
        if (wLazer == 8)
            changeSign = false;
        if (CCanvas.gameTick % 2 == 0)
        {
            if (!changeSign)
                wLazer--;
            else
                wLazer++;
        }
    }

    public void paintSpider(mGraphics g)
    {
        g.setColor(8026746);
        for (int i = 0; i < 3; i++)
            g.drawLineWp(0, capY + (i * 22) - 44, MM.mapWidth, capY + (i * 22) - 44, false);
        for (int i = 0; i < 3; i++)
            g.drawImage(CPlayer.web, xWeb[i], yWeb[i], 3, false);
        // sLook chooses the transform for two 41x22 halves taken from row fspider*22; left and
        // right stack them vertically, up and down place them side by side.
        if (sLook == CPlayer.SLEFT)
        {
            g.drawRegion(CPlayer.spider, 0, fspider * 22, 41, 22, 1, x + 1, y, 33, false);
            g.drawRegion(CPlayer.spider, 0, fspider * 22, 41, 22, 0, x, y - 22, 33, false);
        }
        if (sLook == CPlayer.SRIGHT)
        {
            g.drawRegion(CPlayer.spider, 0, fspider * 22, 41, 22, 3, x, y, 33, false);
            g.drawRegion(CPlayer.spider, 0, fspider * 22, 41, 22, 2, x, y - 22, 33, false);
        }
        if (sLook == CPlayer.SUP)
        {
            g.drawRegion(CPlayer.spider, 0, fspider * 22, 41, 22, 4, x, y, 40, false);
            g.drawRegion(CPlayer.spider, 0, fspider * 22, 41, 22, 5, x + 22, y, 40, false);
        }
        if (sLook == CPlayer.SDOWN)
        {
            g.drawRegion(CPlayer.spider, 0, fspider * 22, 41, 22, 6, x, y, 40, false);
            g.drawRegion(CPlayer.spider, 0, fspider * 22, 41, 22, 7, x + 22, y, 40, false);
        }
        // While capturing, a one-pixel line runs from capX down with height y - capY.
        if (isCapture)
        {
            g.setColor(5395026);
            g.fillRect(capX, capY - 41, 1, y - capY, false);
        }
    }

    public void paintBugRobot(mGraphics g)
    {
    }

    /// <summary>
    /// The bar is 25 pixels wide and h pixels above the body, following the UFO offsets. Its fill
    /// is green above 16, orange above 8, otherwise red, and hpRectW is clamped to 25 before
    /// filling; for example, 12 gives an orange bar 12 pixels long.
    /// </summary>
    private void paintBossHP(mGraphics g, int h)
    {
        if (state != 5 && hp > 0)
        {
            g.setColor(16777215);
            g.fillRect(x - 15 + dxUFO, y + 5 - h + dyUFO, 25, 4, false);
            if (hpRectW > 16)
                g.setColor(65280);
            else
            {
                if (hpRectW > 8)
                    g.setColor(16744512);
                else
                    g.setColor(16711680);
            }
            if (hpRectW > 25)
                hpRectW = 25;
            g.fillRect(x - 15 + dxUFO, y + 5 - h + dyUFO, hpRectW, 4, false);
            g.setColor(0);
            g.drawRect(x - 15 + dxUFO, y + 5 - h + dyUFO, 25, 4, false);
        }
    }

    public void paintGhost(mGraphics g, int type)
    {
        if (type == 0)
            g.drawRegion(CPlayer.ghost, 0, gFrame * 32, 35, 32, look, x, y, 33, false);
        else
            g.drawRegion(CPlayer.ghost2, 0, gFrame * 32, 35, 32, look, x, y, 33, false);
    }

    public override void paint(mGraphics g)
    {
        if (!isPaint)
            return;
        // Guns 13, 16, 17, 18, 19, 20, 21 and 22 return after their own painter, and gun 17 has no
        // HP bar. Gun 14 draws flames and then reaches base.paint through the final else.
        if (gun == 13)
        {
            paintBugRobot(g);
            paintBossHP(g, 50);
            painthpChange(g);
            return;
        }
        else if (gun == 16)
        {
            paintUFO(g);
            paintBossHP(g, 55);
            painthpChange(g);
            return;
        }
        else if (gun == 17)
        {
            paintKhiCau(g);
            return;
        }
        else if (gun == 18)
        {
            paintGunKhiCau(g);
            paintBossHP(g, -7);
            painthpChange(g);
            return;
        }
        else if (gun == 21)
        {
            paintEye(g);
            paintBossHP(g, 15);
            painthpChange(g);
            return;
        }
        else if (gun == 19)
        {
            paintBombKhiCau(g);
            paintBossHP(g, -7);
            painthpChange(g);
            return;
        }
        else if (gun == 20)
        {
            paintFan1(g);
            paintBossHP(g, 30);
            painthpChange(g);
            return;
        }
        else if (gun == 22)
        {
            paintSpider(g);
            paintBossHP(g, 48);
            painthpChange(g);
            return;
        }
        if (gun == 14 && (isFly || isBum))
        {
            // tFire cycles 0 to 9, giving flame frame 0 for values 0 to 5 and frame 1 for 6 to 9.
            tFire++;
            if (tFire == 10)
                tFire = 0;
            if (tFire <= 5)
                fireFrame = 0;
            else
                fireFrame = 1;
            g.drawRegion(CPlayer.imgfire, 0, 10 * fireFrame, 5, 10, 0, x - 5, y + 2, mGraphics.HCENTER | mGraphics.TOP, false);
            g.drawRegion(CPlayer.imgfire, 0, 10 * fireFrame, 5, 10, 0, x + 5, y + 2, mGraphics.HCENTER | mGraphics.TOP, false);
        }
        if (gun == 25)
        {
            paintGhost(g, 0);
            paintBossHP(g, 40);
            painthpChange(g);
            return;
        }
        // Gun 26 is handled here; gun 23 shows its box only while alive, and gun 24 also draws a
        // bubble over its box.
        if (gun == 26)
        {
            paintGhost(g, 1);
            paintBossHP(g, 40);
            painthpChange(g);
        }
        else if (gun == 23)
        {
            if (state != 5 && hp > 0)
                g.drawImage(gift_1, x, yGift_1, 33, false);
        }
        else if (gun == 24)
        {
            if (state != 5)
            {
                // tG cycles 0 to 9, so the bubble frame changes every five paints.
                tG++;
                if (tG == 10)
                    tG = 0;
                if (tG < 5)
                    frameG = 0;
                else
                    frameG = 1;
                g.drawImage(gift_2, x, yGift_2 - 8, 33, false);
                g.drawRegion(bongbong, 0, frameG * 35, 35, 35, 0, x, yGift_2, 33, false);
            }
        }
        else
            base.paint(g);
    }

    public void frameMoveCheck()
    {
        // t is shared with frameStandCheck and gun 22's update, so whichever runs advances the
        // same cycle.
        t++;
        if (t == 10)
            t = 0;
        if (t < 5)
            curFrame = 1;
        else
            curFrame = 2;
    }

    public void frameStandCheck()
    {
        // While bombShoot is set, the stand animation is pinned to frame 4 and t does not advance.
        if (bombShoot)
            curFrame = 4;
        else
        {
            t++;
            if (t == 10)
                t = 0;
            if (t < 5)
                curFrame = 0;
            else
                curFrame = 1;
        }
    }

    public override void update()
    {
        base.update();
        sbyte gunId = gun;
        switch (gunId)
        {
            case 23:
                {
                    // On level 7 with nextTurnFlag set, the box is snapped to its landing point at
                    // once and mNotify is called.
                    if (PrepareScr.currLevel == 7 && MessageHandler.nextTurnFlag)
                    {
                        yGift_1 = y;
                        isGift_1 = true;
                        mSystem.mNotify();
                    }
                    if (!isGift_1)
                    {
                        // The falling box accelerates, moving 1, 2, 3 and more pixels on
                        // successive ticks while the camera follows. Once it passes y, it is
                        // snapped there, the timer gains 2 seconds and notifications are locked.
                        dy++;
                        yGift_1 += dy;
                        GameScr.cam.setTargetPointMode(x, yGift_1);
                        if (yGift_1 > y)
                        {
                            isGift_1 = true;
                            yGift_1 = y;
                            GameScr.time.seconds += 2;
                            CCanvas.tNotify = 0;
                            CCanvas.lockNotify = true;
                        }
                    }
                    if (state == 5 && !getGift)
                    {
                        getGift = true;
                        new Explosion(x, y, 1);
                    }
                    break;
                }
            case 24:
                {
                    if (PrepareScr.currLevel == 7 && MessageHandler.nextTurnFlag)
                    {
                        yGift_2 = y;
                        isGift_2 = true;
                        mSystem.mNotify();
                    }
                    if (!isGift_2)
                    {
                        // The rising box moves 9 pixels per tick until it passes above y.
                        yGift_2 -= 9;
                        GameScr.cam.setTargetPointMode(x, yGift_2);
                        if (yGift_2 < y)
                        {
                            isGift_2 = true;
                            yGift_2 = y;
                            GameScr.time.seconds += 2;
                            CCanvas.tNotify = 0;
                            CCanvas.lockNotify = true;
                        }
                    }
                    else
                    {
                        // After arrival the box bobs, rising until above y - 3 and then sinking
                        // until below y + 3; up starts true so the first motion is upward.
                        if (up)
                            yGift_2--;
                        if (down)
                            yGift_2++;
                        if (yGift_2 < y - 3)
                        {
                            down = true;
                            up = false;
                        }
                        if (yGift_2 > y + 3)
                        {
                            down = false;
                            up = true;
                        }
                    }
                    if (state == 5 && !getGift)
                    {
                        getGift = true;
                        new Explosion(x, y, 1);
                    }
                    break;
                }
            case 14:
                {
                    // While isBum is set, y rises by dyRobot and dyRobot drops by one; at 0 it
                    // resets to 18 and falling starts.
                    if (isBum)
                    {
                        y -= dyRobot;
                        dyRobot--;
                        if (dyRobot == 0)
                        {
                            isBum = false;
                            dyRobot = 18;
                            falling = true;
                        }
                    }
                    break;
                }
            case 11:
            case 12:
                {
                    // Dead robots hold frame 3 and skip movement.
                    if (state == 5)
                    {
                        curFrame = 3;
                        break;
                    }
                    // A computer-controlled robot steps toward nextx. The early breaks skip the
                    // shoot-frame handling for that tick. Once x equals nextx, y snaps to nexty
                    // only in state 0 when not falling.
                    if (isCom && !isJump)
                    {
                        if (nextx < x && !falling)
                        {
                            move(2);
                            frameMoveCheck();
                            break;
                        }
                        if (nextx > x && !falling)
                        {
                            move(0);
                            frameMoveCheck();
                            break;
                        }
                        if (nextx == x && nexty != y && state == 0 && !falling)
                            y = nexty;
                    }
                    // Only gun 12 uses the bomb-throw frame.
                    if (shootFrame)
                    {
                        if (gun == 12)
                            bombShoot = true;
                    }
                    else
                        bombShoot = false;
                    frameStandCheck();
                    break;
                }
            case 13:
                {
                    if (state == 5)
                    {
                        frameleg_1 = 2;
                        framebd_1 = 1;
                        curFrame = 0;
                        break;
                    }
                    // The knock-back offsets relax toward 0, x by 2 per tick from below and y by 1
                    // per tick from above, and any overshoot is clamped to 0.
                    if (xBugBack < 0)
                        xBugBack += 2;
                    if (xBugBack > 0)
                        xBugBack = 0;
                    if (yBugBack > 0)
                        yBugBack--;
                    if (yBugBack < 0)
                        yBugBack = 0;
                    // Outside state 4, tB cycles every 10 ticks, with deltaY 1 for tB 5 to 9 and 0
                    // otherwise; state 4 holds both at 0.
                    if (state != 4)
                    {
                        tB++;
                        if (tB == 10)
                            tB = 0;
                        if (tB == 5)
                            deltaY = 1;
                        if (tB == 0)
                            deltaY = 0;
                    }
                    if (state == 4)
                    {
                        tB = 0;
                        deltaY = 0;
                    }
                    if (frameleg_1 != 0)
                    {
                        // Facing follows xBug only while frameleg_1 is nonzero.
                        if (x < xBug)
                            look = 0;
                        else
                            look = 2;
                    }
                    break;
                }
            case 17:
                {
                    // A dead gun 17 sinks one pixel per tick and, every fifth tick, adds an
                    // explosion within 50 pixels to either side and up to 40 above.
                    if (state == 5)
                    {
                        y++;
                        falling = false;
                        if (CCanvas.gameTick % 5 == 0)
                            new Explosion(CRes.random(x - 50, x + 50), CRes.random(y - 40, y), 0);
                    }
                    if (flyActive)
                    {
                        flyTo(10);
                        deltaYKC = 0;
                        if (bulletType == 43)
                        {
                            camY += 2;
                            GameScr.cam.setTargetPointMode(x, y + camY);
                        }
                    }
                    else
                    {
                        camY = 0;
                        deltaYKC = PM.deltaYKC;
                    }
                    // Living parts with guns 18, 19 and 20 are pinned to fixed offsets from this
                    // body; gun 21 is pinned even when dead.
                    int i = 0;
                    while (i < PM.p.Length)
                    {
                        if (PM.p[i] != null)
                        {
                            if (PM.p[i].state != 5)
                            {
                                if (PM.p[i].gun == 18)
                                {
                                    PM.p[i].x = x + 51;
                                    PM.p[i].y = y + 10;
                                }
                                if (PM.p[i].gun == 19)
                                {
                                    PM.p[i].x = x - 10;
                                    PM.p[i].y = y + 30;
                                }
                                if (PM.p[i].gun == 20)
                                {
                                    PM.p[i].x = x - 60;
                                    PM.p[i].y = y - 13;
                                }
                            }
                            if (PM.p[i].gun == 21)
                            {
                                PM.p[i].x = x + 53;
                                PM.p[i].y = y - 24;
                            }
                        }
                        i++;
                    }
                    break;
                }
            case 16:
                {
                    if (flyActive)
                    {
                        flyTo(10);
                        break;
                    }
                    // The hover runs only on even ticks. dxUFO gains 1 for 10 steps and then loses
                    // 1 for 10, while dyUFO loses 1 for 5 and then gains 1 for 5, so both return
                    // to 0 each cycle.
                    if (state != 4 && state != 5)
                    {
                        if (CCanvas.gameTick % 2 != 0)
                            break;
                        dtXUFO++;
                        if (dtXUFO == 20)
                            dtXUFO = 0;
                        if (dtXUFO < 10)
                            dxUFO++;
                        else
                            dxUFO--;
                        dtYUFO++;
                        if (dtYUFO == 10)
                            dtYUFO = 0;
                        if (dtYUFO < 5)
                            dyUFO--;
                        else
                            dyUFO++;
                    }
                    else
                    {
                        // States 4 and 5 clear the hover offset so the UFO sits at its real
                        // position.
                        dxUFO = 0;
                        dyUFO = 0;
                    }
                    break;
                }
            case 25:
            case 26:
                {
                    // Without ghostBit the ghost idles between frames 0 and 1. With it, tBit
                    // drives an attack: frame 2 at 5, then at 10 frame 3 hurts PM.p[playerHit]
                    // with direction 2 unless look is 2, and adds smoke; at 18 the attack ends and
                    // mNotify is called.
                    if (!ghostBit)
                    {
                        tg++;
                        if (tg == 10)
                            tg = 0;
                        if (tg < 5)
                            gFrame = 0;
                        else
                            gFrame = 1;
                        tBit = 0;
                    }
                    else
                    {
                        tBit++;
                        if (tBit == 5)
                            gFrame = 2;
                        if (tBit == 10)
                        {
                            gFrame = 3;
                            PM.p[playerHit].activeHurt((look != 2) ? 2 : 0);
                            GameScr.sm.addSmoke(PM.p[playerHit].x, PM.p[playerHit].y, 22);
                        }
                        if (tBit == 18)
                        {
                            ghostBit = false;
                            mSystem.mNotify();
                        }
                    }
                    if (flyActive)
                        flyTo(10);
                    break;
                }
            case 22:
                {
                    runSpeed = 5;
                    if (flyActive)
                    {
                        // While flying, t cycles 0 to 3 and gives leg frames 0, 0, 1, 1. Otherwise
                        // state 5 shows frame 3, state 8 frame 2, and any other state frame 0.
                        t++;
                        if (t == 4)
                            t = 0;
                        if (t < 2)
                            fspider = 0;
                        else
                            fspider = 1;
                    }
                    else if (state == 5)
                        fspider = 3;
                    else if (state == 8)
                        fspider = 2;
                    else
                        fspider = 0;
                    if (flyActive)
                        flyTo(8);
                    // capturePlayer runs on every tick while isCapture stays set.
                    if (isCapture)
                        capturePlayer();
                    break;
                }
        }
    }
}
