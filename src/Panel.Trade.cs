/*
 * Draws and handles the achievement list, the zone list and the item-and-money trade inside the
 * shared Panel, plus the animated upgrade trail and the segmented bar these lists use. Each list
 * follows one pattern: a setType method resets the panel and sets currentListLength, a paint
 * method draws ITEM_HEIGHT rows inside the scroll clip shifted by cmy, and a doFire method acts on
 * the row in selected. Trade state lives in panel fields: own and partner item vectors, both money
 * amounts, and the lock and accept flags. setTypeGiaoDich clears that state, and doFireGiaoDich
 * moves it through money entry, locking and confirmation, sending requests through GameService.
 * Static tables at the end hold tab labels, the trail's colour ramps and dot sizes, map
 * coordinates and panel sizes.
 */
using Assets.src.player;
using Assets.src.model;
using Assets.src.rpg;

public partial class Panel : IActionListener
{
    private void paintUpgradeEffect(int x, int y, int w, int h, int upgrade, mGraphics g)
    {
        // An upgraded item gets a short trail of dots running round its icon, coloured by its
        // level: one ramp of colorBorder per two levels, the head brightest and largest.
        if (upgrade <= 0)
        {
            return;
        }
        // Levels 1–2 pick ramp 0, levels 3–4 pick ramp 1, and so on. Math.Min pins level 9 and
        // above to the last ramp, so a high level never indexes past colorBorder.
        int[] colors = colorBorder[System.Math.Min((upgrade - 1) / 2, colorBorder.Length - 1)];
        // Adding one full lap (4 × indexSize = 112 ticks) keeps tick at 112 or more for any
        // non-negative gameTick, so tick - i stays positive for every trailing dot. A negative
        // value would make the % in upgradeEffectX/Y negative and drop it into their last branch.
        int tick = CCanvas.gameTick % (indexSize * 4) + indexSize * 4;
        // Dot i sits i ticks behind the head, so each ramp colour becomes one dot, and size needs
        // at least as many entries as a ramp.
        for (int i = 0; i < colors.Length; i++)
        {
            g.setColor(colors[i]);
            // Path coordinates run from 0 to indexSize and are scaled into the w × h box centred
            // on (x, y). With w = 20, an X of 14 gives 14 × 20 / 28 = 10, which is the centre
            // column.
            g.fillRect(x - w / 2 + upgradeEffectX(tick - i, indexSize) * w / indexSize, y - h / 2 + upgradeEffectY(tick - i, indexSize) * h / indexSize, size[i], size[i], true);
        }
    }

    /// <summary>
    /// Vertical half of a clockwise lap round a square of side indexSize, with y growing downward.
    /// It is 0 along the top edge, rises along the right edge, stays at indexSize along the bottom
    /// and falls along the left. For indexSize 28 and tick 30, t = 30 lies on the right edge and
    /// gives 2.
    /// </summary>
    private int upgradeEffectY(int tick, int indexSize)
    {
        int t = tick % (indexSize * 4);
        if (0 <= t && t < indexSize)
        {
            return 0;
        }
        else if (indexSize <= t && t < indexSize * 2)
        {
            return t % indexSize;
        }
        else if (indexSize * 2 <= t && t < indexSize * 3)
        {
            return indexSize;
        }
        return indexSize - t % indexSize;
    }

    /// <summary>
    /// Horizontal half of the same lap: it rises along the top, stays at indexSize on the right,
    /// falls along the bottom and is 0 on the left. Paired with upgradeEffectY, each tick is one
    /// step with no jump at the corners. Tick 83 gives (1, 28) and tick 84 gives the bottom-left
    /// corner (0, 28).
    /// </summary>
    private int upgradeEffectX(int tick, int indexSize)
    {
        int t = tick % (indexSize * 4);
        if (0 <= t && t < indexSize)
        {
            return t % indexSize;
        }
        else if (indexSize <= t && t < indexSize * 2)
        {
            return indexSize;
        }
        else if (indexSize * 2 <= t && t < indexSize * 3)
        {
            return indexSize - t % indexSize;
        }
        return 0;
    }

    /// <summary>
    /// Opens the detail popup for the selected achievement with one receive command (action 70001),
    /// which carries the achievement. received 1 makes the button pressable and received 0 shows it
    /// disabled through btnCannotPress. Any other value opens nothing.
    /// </summary>
    void doFireAchievement()
    {
        CRes.outz("select= " + selected);
        // Guards elementAt against -1, the no-selection value, and against indices past the list.
        if (selected == -1 || selected >= currentListLength) return;
        Achievement a = (Achievement)vAchievement.elementAt(selected);
        if (a != null)
        {
            if (a.received == 1)
            {
                command = new MyVector("");
                command.addElement(new Command(L.receiveGem(), this, 70001, a));
                btnCannotPress = false;
                initPopupDetail("", null);
            }
            else if (a.received == 0)
            {
                btnCannotPress = true;
                command = new MyVector("");
                command.addElement(new Command(L.receiveGem(), this, 70001, a));
                initPopupDetail("", null);
            }
        }
    }

    /// <summary>
    /// Row height 50 fits what paintAchievement stacks in a row: the name at +1, the bar at +14 and
    /// description lines from +24, 12 apart.
    /// </summary>
    public void setTypeAchievement()
    {
        type = TYPE_ACHIEVEMENT;
        setType(0);
        ITEM_HEIGHT = 50;
        currentListLength = vAchievement.size();
        setCmy();
    }

    /// <summary>
    /// Draws the filled part of a bar size pixels wide from a 15-pixel left cap img0, 15-pixel
    /// middle tiles img1 and a 15-pixel right cap img2. percent is compared with pixel offsets, so
    /// it is a fill length in pixels, and it is a true percentage only when size is 100. A piece at
    /// offset t is drawn only if t &lt; percent, and it is cut to percent - t when the fill ends
    /// inside it. Example, size 100 and percent 50: cap 0–15, tiles at 15 and 30 full, the tile at
    /// 45 cut to 5 pixels, nothing after that.
    /// </summary>
    public void paintOngMau(Image img0, Image img1, Image img2, float x, float y, int size, int percent, mGraphics g)
    {
        int t = 0;

        // middle
        for (int i = 15; i <= size - 30; i += 15)
        {
            t += 15;
            if (t < percent)
            {
                int w = 15;
                if (percent - t <= 15)
                {
                    w = percent - t;
                }
                g.drawRegion(img1, 0, 0, w, 7, 0, x + t, y, 0, true);
            }
        }

        // middle next
        int left = size % 15;
        // When size is not a multiple of 15, the remainder (10 for size 100) becomes one narrower
        // tile just before the right cap, here 75–85, so tiles and cap meet with no gap. When size
        // divides by 15, the loop already ends where the cap starts.
        if (left > 0)
        {
            // Both branches draw the same tile; only the source height differs, 8 rows for
            // GameScr.frBack1 and 7 otherwise.
            if (img1 == GameScr.frBack1)
            {
                t = size - 15 - left;
                if (t < percent)
                {
                    int w = left;
                    if (percent - t <= left)
                    {
                        w = percent - t;
                    }
                    g.drawRegion(img1, 0, 0, w, 8, 0, x + t, y, 0, true);
                }
            }
            else
            {
                t = size - 15 - left;
                if (t < percent)
                {
                    int w = left;
                    if (percent - t <= left)
                    {
                        w = percent - t;
                    }
                    g.drawRegion(img1, 0, 0, w, 7, 0, x + t, y, 0, true);
                }
            }
        }
        // first
        t = 0;
        // With percent 0 or less nothing is drawn at all, since even the left cap needs 0 <
        // percent.
        if (t < percent)
        {
            int w = 15;
            if (percent - t <= 15)
            {
                w = percent - t;
            }
            g.drawRegion(img0, 0, 0, w, 7, 0, x + t, y, 0, true);
        }

        // end
        t = size - 15;
        // The right cap always starts 15 pixels before the end, and any percent at or above size
        // fills it completely.
        if (t < percent)
        {
            int w = 15;
            if (percent - t <= 15)
            {
                w = percent - t;
            }
            g.drawRegion(img2, 0, 0, w, 7, 0, x + t, y, 0, true);
        }
    }

    /// <summary>
    /// Draws a 100-pixel bar in two layers. The full background track comes first through
    /// GameScr.paintOngMau, then this class's overload lays the frBarPow pieces on top, filled
    /// percen pixels. Because size is 100, that is percen percent, and values above 100 fill the
    /// whole bar.
    /// </summary>
    public void paintLevelPercen(mGraphics g, int x, int y, int percen)
    {
        GameScr.paintOngMau(GameScr.frBack0, GameScr.frBack1, GameScr.frBack2, x, y, 100, g);
        paintOngMau(GameScr.frBarPow0, GameScr.frBarPow1, GameScr.frBarPow2, x, y, 100, percen, g);
    }

    /// <summary>
    /// Only rows that can meet the viewport are visited. With ITEM_HEIGHT 50, cmy 120 and hScroll
    /// 200 that is rows 2 to 6 (end 7 exclusive), clamped to the vector's size. The selected row
    /// grows to ch, and every later row moves down by deltaH to make room for its detail.
    /// </summary>
    void paintAchievement(mGraphics g)
    {
        // Paint background
        int start = cmy / ITEM_HEIGHT;
        int end = (cmy + hScroll) / ITEM_HEIGHT + 1;
        if (start < 0)
            start = 0;
        if (end > vAchievement.size())
            end = vAchievement.size();

        // Clipping to the scroll area and shifting by -cmy lets each row be placed at its absolute
        // list position, yScroll + i × ITEM_HEIGHT.
        g.setClip(xScroll, yScroll, wScroll, hScroll);
        g.translate(0, -cmy);
        for (int i = start; i < end; i++)
        {
            Achievement a = (Achievement)vAchievement.elementAt(i);

            int icX = xScroll;
            int icY = yScroll + i * ITEM_HEIGHT;
            int icW = 32;
            int icH = ITEM_HEIGHT - 1;

            int infoX = xScroll + icW;
            int infoY = yScroll + i * ITEM_HEIGHT;
            int infoW = wScroll - icW;
            int infoH = ITEM_HEIGHT - 1;

            mFont f = mFont.tahoma_7_grey;
            if (i == selected)
            {
                infoH = ch;
                f = mFont.tahoma_7_white;
                // The clip is widened to the row plus deltaH so the selected row's detail is not
                // cut off. It stays widened until the reset after paintDetail2.
                g.setClip(2 + X, infoY, wScroll, icH + deltaH);
            }

            if (i > selected)
            {
                icY += deltaH;
                infoY += deltaH;
            }

            // Ordinary rows get a light background and the selection a darker one, to go with the
            // white font chosen for it above.
            int backcolor = (i != selected) ? (177 << 16) + (223 << 8) + 242 : (96 << 8) + 149;
            g.setColor(backcolor);
            g.fillRect(2 + X, infoY, WIDTH_PANEL, infoH, true);

            // Draw star
            for (int s = 0; s < a.star; s++)
            {
                // Image, source x, source y, width, height, trans, dest x, dest y, anchor
                g.drawRegion(imgIcon, 0, 14, 12, 14, 0, icX + 9 + s * 10, icY + 10, 3, true);
            }

            // Write name
            (i == selected ? mFont.tahoma_7b_yellow : mFont.tahoma_7b_green2).drawString(g, a.name, xScroll + H_WIDTH_PANEL, infoY + 1, 2);

            // Write percen
            paintLevelPercen(g, xScroll + H_WIDTH_PANEL - 50, infoY + 14, a.percent);

            // The counter is centred on the scroll area, over the 100-pixel bar that starts 50
            // pixels left of the panel centre.
            mFont.tahoma_7_white.drawString(g, a.current + "/" + a.max, xScroll + (wScroll >> 1), infoY + 12, 2);

            // Write money
            f.drawString(g, a.money + "", infoX + infoW - 17, infoY + 5, 1);
            // The reward amount is right-aligned (anchor 1) so it ends just left of this gold
            // icon.
            g.drawImage(gold, infoX + infoW - 16, infoY + 1, 0, true);

            // Write description
            for (int dindex = 0; dindex < a.des.Length; dindex++)
            {
                f.drawString(g, "" + a.des[dindex], xScroll + H_WIDTH_PANEL, infoY + 24 + dindex * 12, 2);
            }

            if (i == selected)
            {
                paintDetail2(g, 2 + X, infoY + ITEM_HEIGHT - 1);

                // Rebuilds translation and clip from scratch in this order: origin, -cmx, the
                // panel offset X and Y, the scroll clip, then -cmy. Rows after the selection then
                // draw in the same frame as those before it, whatever paintDetail2 left behind.
                g.translate(-g.getTranslateX(), -g.getTranslateY());
                g.translate(-cmx, 0);
                g.translate(X, Y);
                g.setClip(-1000, -1000, 2000, 2000);
                g.setClip(xScroll, yScroll, wScroll, hScroll);
                g.translate(0, -cmy);
            }
        }
    }

    /// <summary>
    /// Creates the TabClanIcon once and reuses it afterwards, handing it the shared input dialog's
    /// current text before showing it.
    /// </summary>
    public void changeIcon()
    {
        if (tabIcon == null)
        {
            tabIcon = new TabClanIcon();
        }
        tabIcon.text = CCanvas.inputDlg.tfInput.getText();
        tabIcon.show(false);
    }

    /// <summary>
    /// Asks to move only when the chosen entry differs from the current zone, with a wait dialog up
    /// while the request is out. The panel is hidden either way. The request carries the list index
    /// selected, not the zone number zones[selected].
    /// </summary>
    void doFireZone()
    {
        // do selected mMap
        if (selected != -1 && selected < currentListLength)
        {
            // if is current map return
            if (zones[selected] != GameScrRPG.zone)
            {
                CCanvas.startWaitDlg(L.pleaseWait());
                GameService.gI().requestChangeZone(selected, -1);
            }

            // hide panel
            CCanvas.panel.hide();
        }
    }

    public void setTypeZone()
    {
        type = TYPE_ZONE;
        setType(0);
        setTabZone();
    }

    void setTabZone()
    {
        currentListLength = zones.Length;
        setCmy();
    }

    /// <summary>
    /// Walks pts and reads zones, numPlayer and maxPlayer at the same index, so these arrays run in
    /// parallel. Unlike the other lists, rows here are not shifted by deltaH.
    /// </summary>
    void paintZone(mGraphics g)
    {
        g.setColor(0xFF0000);
        g.setClip(xScroll, yScroll, wScroll, hScroll);
        g.translate(0, -cmy);
        for (int i = 0; i < pts.Length; i++)
        {
            // Draw item area
            int infoX = xScroll + 36;
            int infoY = yScroll + i * ITEM_HEIGHT;
            int infoW = wScroll - 36;
            int infoH = ITEM_HEIGHT - 1;
            int backcolor = (i != selected) ? (231 << 16) + (223 << 8) + 210 : (249 << 16) + (255 << 8) + 74;

            int icX = xScroll;
            int icY = yScroll + i * ITEM_HEIGHT;
            int icW = 34;
            int icH = ITEM_HEIGHT - 1;

            // Only rows whose scrolled top lies between one row above the viewport and its bottom
            // edge are painted. With yScroll 40, hScroll 200, ITEM_HEIGHT 30 and cmy 100, row 5
            // (top 190, scrolled 90) is drawn, while row 1 (top 70, scrolled -30) is not.
            if (infoY - cmy <= yScroll + hScroll && infoY - cmy >= yScroll - ITEM_HEIGHT)
            {
                g.setColor(backcolor);
                g.fillRect(infoX, infoY, infoW, infoH, true);

                // pts[i] chooses the number box's colour from zoneColor, and a value of 1 also
                // greys the zone number below.
                g.setColor(zoneColor[pts[i]]);
                g.fillRect(icX, icY, icW, icH, true);

                // Draw zone and players
                if (zones[i] != -1)
                {
                    // Reached only for real zones. A zone of -1 leaves the row as bare coloured
                    // boxes, with no number or player count.
                    if (pts[i] != 1)
                    {
                        mFont.tahoma_7_yellow.drawString(g, zones[i] + "", icX + icW / 2, infoY + 6, mFont.CENTER);
                    }
                    else
                    {
                        mFont.tahoma_7_grey.drawString(g, zones[i] + "", icX + icW / 2, infoY + 6, mFont.CENTER);
                    }
                    mFont.tahoma_7_green2.drawString(g, numPlayer[i] + "/" + maxPlayer[i], infoX + 5, infoY + 6, 0);
                }

                if (i == selected)
                {
                    paintDetail2(g, 2 + X, infoY + ITEM_HEIGHT - 1);

                    // Same reset as in paintAchievement, restoring the scroll frame for the
                    // remaining rows.
                    g.translate(-g.getTranslateX(), -g.getTranslateY());
                    g.translate(-cmx, 0);
                    g.translate(X, Y);
                    g.setClip(-1000, -1000, 2000, 2000);
                    g.setClip(xScroll, yScroll, wScroll, hScroll);
                    g.translate(0, -cmy);
                }
            }
        }
    }

    /// <summary>
    /// Three fixed rows follow the offered items: money, lock and done, in that order. Two items
    /// give five rows: 0–1 items, 2 money, 3 lock, 4 done. Touch starts with nothing selected; keys
    /// start on the first row.
    /// </summary>
    public void setTabGiaoDich(bool isMe)
    {
        currentListLength = isMe ? vMyGD.size() + 3 : vFriendGD.size() + 3;
        selected = CCanvas.isTouch ? -1 : 0;
        setCmy();
    }

    /// <summary>
    /// Clears both sides' offers, both amounts and all three flags before building the current tab,
    /// so a new trade starts with only the three fixed rows. Only the main panel is reset through
    /// setType(0). The tab labels come from boxGD, whose order fixes tab 0 as own equipment, 1 as
    /// own offer and 2 as the partner's offer.
    /// </summary>
    public void setTypeGiaoDich(CPlayer cGD)
    {
        type = TYPE_GIAODICH;
        tabName[type] = boxGD;

        isAccept = false;
        isLock = false;
        isFriendLock = false;
        vMyGD.removeAllElements();
        vFriendGD.removeAllElements();
        moneyGD = 0;
        friendMoneyGD = 0;

        if (this == CCanvas.panel) setType(0);
        if (currentTabIndex == 0)
        {
            setTabMyEquip();
        }
        if (currentTabIndex == 1)
        {
            setTabGiaoDich(true);
        }
        if (currentTabIndex == 2)
        {
            setTabGiaoDich(false);
        }
        charMenu = cGD;
    }

    /// <summary>
    /// Reuses the existing input dialog for a numeric quantity (confirm 7004, cancel 7005) and
    /// focuses its field. On touch screens zoomed above 1, the field is switched to a text box.
    /// </summary>
    public void putQuantily()
    {

        CCanvas.inputDlg.setInfo(L.input_quantity_to_trade, new Command(L.ok(), this, 7004, null), new Command(L.no(), this, 7005, null), TField.INPUT_TYPE_NUMERIC);
        CCanvas.inputDlg.tfInput.isFocus = true;
        CCanvas.inputDlg.show();
        if (CCanvas.isTouch && mGraphics.zoomLevel > 1)
        {
            CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
        }
    }

    /// <summary>
    /// Unlike putQuantily, this builds a fresh InputDlg, and only when no dialog is open, so a
    /// request while another dialog shows is ignored. Confirm is action 7003, and close shares
    /// 7005.
    /// </summary>
    public void putMoney()
    {
        if (CCanvas.currentDialog == null)
        {
            CCanvas.inputDlg = new InputDlg();
            CCanvas.inputDlg.setInfo(L.input_money_to_trade, new Command(L.ok(), this, 7003, null), new Command(L.close(), this, 7005, null), TField.INPUT_TYPE_NUMERIC);
            CCanvas.inputDlg.show(); if (CCanvas.isTouch && mGraphics.zoomLevel > 1)
            {
                CCanvas.inputDlg.tfInput.doChangeToTextBox(false);
            }
        }
    }

    /// <summary>
    /// Routes a press by tab and panel. Tab 0 on the main panel goes to the own-equipment handler.
    /// Tab 0 on panel2, or tab 2 on either panel (&amp;&amp; binds before ||), shows the partner's
    /// selected item. Only tab 1 reaches the row handling below.
    /// </summary>
    void doFireGiaoDich()
    {
        if (currentTabIndex == 0 && this == CCanvas.panel)
        {
            doFireMyEquip();
        }
        else if (currentTabIndex == 0 && this == CCanvas.panel2 || currentTabIndex == 2)
        {
            // The partner list is read from whichever panel this is, main or panel2.
            if (CCanvas.panel2 == this)
            {
                currItem = (Item)CCanvas.panel2.vFriendGD.elementAt(selected);
            }
            else
            {
                currItem = (Item)CCanvas.panel.vFriendGD.elementAt(selected);
            }
            command = new MyVector("");
            command.addElement(new Command(L.close(), this, 8000, currItem));
            if (currItem != null)
            {
                addMyEquipDetail(currItem);
            }
            else
                cp = null;
        }
        // Tab 1 rows are located from the end: the last three are money, lock and done, and
        // everything before them is an offered item.
        if (currentTabIndex != 1)
            return;
        if (selected == currentListLength - 3)
        {
            // Money can be changed only while the own side is unlocked.
            if (!isLock)
                putMoney();
        }
        else if (selected == currentListLength - 2)
        {
            // After acceptance, pressing the lock row only withdraws the acceptance. Otherwise it
            // toggles the lock and reports it to the server, and unlocking also closes this panel
            // behind a wait indicator.
            if (!isAccept)
            {
                // Lock
                isLock = !isLock;
                if (isLock)
                {
                    GameService.gI().giaodich(5, -1, -1, -1);
                }
                else
                {
                    // Dang huy khoa
                    hide();
                    InfoDlg.showWait();
                    GameService.gI().giaodich(3, -1, -1, -1);
                }
            }
            else
            {
                isAccept = false;
            }
        }
        else if (selected == currentListLength - 1)
        {
            // Done needs both sides locked and no acceptance yet, and then asks for confirmation
            // (yes 7002, no 4005).
            if (isLock && !isAccept && isFriendLock)
            {
                CCanvas.startYesNoDlg(L.do_u_sure_to_trade, new Command(L.yes(), this, 7002, null), new Command(L.no(), this, 4005, null));
            }
        }
        else
        {
            // Offered items can be inspected only while unlocked, and the list is always the main
            // panel's vMyGD.
            if (!isLock)
            {
                currItem = (Item)CCanvas.panel.vMyGD.elementAt(selected);
                command = new MyVector("");
                command.addElement(new Command(L.close(), this, 8000, currItem));
                if (currItem != null)
                {
                    addMyEquipDetail(currItem);
                }
                else
                    cp = null;
            }
        }
    }

    /// <summary>
    /// Paints one side of the trade: isMe picks own or partner items, money and lock labels. Row
    /// expansion and the deltaH shift work as in paintAchievement, except that only an item row can
    /// expand.
    /// </summary>
    private void paintGiaoDich(mGraphics g, bool isMe)
    {
        g.setColor(0xFF0000);
        g.setClip(xScroll, yScroll, wScroll, hScroll);
        g.translate(0, -cmy);

        MyVector list = isMe ? vMyGD : vFriendGD;
        for (int i = 0; i < currentListLength; i++)
        {

            // Draw item area
            int icX = xScroll;
            int icY = yScroll + i * ITEM_HEIGHT;
            int icW = 32;
            int icH = ITEM_HEIGHT - 1;

            int infoX = xScroll + icW;
            int infoY = yScroll + i * ITEM_HEIGHT;
            int infoH = ITEM_HEIGHT - 1;

            if (i == selected && i < currentListLength - 3)
            {
                infoH = ch;
                g.setClip(2 + X, infoY, wScroll, icH + deltaH);

            }

            if (i > selected)
            {
                icY += deltaH;
                infoY += deltaH;
            }

            // Same viewport test as paintZone: the scrolled row top must lie between one row above
            // the view and its bottom edge.
            if (infoY - cmy <= yScroll + hScroll && infoY - cmy >= yScroll - ITEM_HEIGHT)
            {
                // ACCEPT_BUTTON
                if (i == currentListLength - 1)
                {
                    // Only the own side paints this row. The done button appears only once both
                    // sides are locked; otherwise the row just reports the partner's lock state.
                    if (isMe)
                    {
                        g.setColor((177 << 16) + (223 << 8) + 242);
                        g.fillRect(2 + X, infoY, WIDTH_PANEL, infoH, true);

                        if (!isLock)
                        {
                            if (!isFriendLock)
                            {
                                mFont.tahoma_7_grey.drawString(g, L.opponent + L.not_lock_trade, xScroll + wScroll / 2, infoY + infoH / 2 - 4, mFont.CENTER);
                            }
                            else
                            {
                                mFont.tahoma_7_grey.drawString(g, L.opponent + L.locked_trade, xScroll + wScroll / 2, infoY + infoH / 2 - 4, mFont.CENTER);
                            }
                        }
                        else
                        {
                            if (isFriendLock)
                            {
                                g.setColor((177 << 16) + (223 << 8) + 242);
                                g.fillRect(2 + X, infoY, WIDTH_PANEL, infoH, true);

                                g.drawImage(i != selected ? GameScr.imgLbtn2 : GameScr.imgLbtnFocus2, xScroll + wScroll - 5, infoY + 2, CRes.TOP_RIGHT, false);
                                (i != selected ? mFont.tahoma_7b_dark : mFont.tahoma_7b_green2).drawString(g, L.done, xScroll + wScroll - 22, infoY + 7, 2);
                                mFont.tahoma_7_grey.drawString(g, L.opponent + L.locked_trade, xScroll + 5, infoY + infoH / 2 - 4, mFont.LEFT);
                            }
                            else
                            {
                                mFont.tahoma_7_grey.drawString(g, L.opponent + L.not_lock_trade, xScroll + wScroll / 2, infoY + infoH / 2 - 4, mFont.CENTER);
                            }
                        }
                    }
                }
                else if (i == currentListLength - 2)
                {
                    // Own side shows a lock button before locking and a cancel button after, each
                    // beside the player's own status; once accepted, only the background is drawn.
                    // Partner side shows just the partner's lock status, without a background
                    // fill.
                    if (isMe)
                    {
                        g.setColor((177 << 16) + (223 << 8) + 242);
                        g.fillRect(2 + X, infoY, WIDTH_PANEL, infoH, true);

                        if (!isAccept)
                        {
                            if (!isLock)
                            {
                                g.drawImage(i != selected ? GameScr.imgLbtn2 : GameScr.imgLbtnFocus2, xScroll + wScroll - 5, infoY + 2, CRes.TOP_RIGHT, false);
                                (i != selected ? mFont.tahoma_7b_dark : mFont.tahoma_7b_green2).drawString(g, L.lockz, xScroll + wScroll - 22, infoY + 7, 2);
                                mFont.tahoma_7_grey.drawString(g, L.you + L.not_lock_trade, xScroll + 5, infoY + infoH / 2 - 4, mFont.LEFT);
                            }
                            else
                            {
                                g.drawImage(i != selected ? GameScr.imgLbtn2 : GameScr.imgLbtnFocus2, xScroll + wScroll - 5, infoY + 2, CRes.TOP_RIGHT, false);
                                (i != selected ? mFont.tahoma_7b_dark : mFont.tahoma_7b_green2).drawString(g, L.cancel(), xScroll + wScroll - 22, infoY + 7, 2);
                                mFont.tahoma_7_grey.drawString(g, L.you + L.locked_trade, xScroll + 5, infoY + infoH / 2 - 4, mFont.LEFT);
                            }
                        }
                    }
                    else
                    {
                        if (!isFriendLock)
                        {
                            mFont.tahoma_7b_dark.drawString(g, L.not_lock_trade_upper, xScroll + wScroll / 2, infoY + infoH / 2 - 4, mFont.CENTER);
                        }
                        else
                        {
                            mFont.tahoma_7b_dark.drawString(g, L.locked_trade_upper, xScroll + wScroll / 2, infoY + infoH / 2 - 4, mFont.CENTER);
                        }
                    }
                }
                else if (i == currentListLength - 3)
                {
                    // A locked offer takes a fixed highlight colour that overrides the selected
                    // and unselected colours, for both the row and the coin box.
                    g.setColor(isLock ? 136 << 16 | 213 << 8 | 255 : i != selected ? (177 << 16) + (223 << 8) + 242 : (96 << 8) + 149);
                    g.fillRect(2 + X, infoY, WIDTH_PANEL, infoH, true);


                    g.setColor(isLock ? 136 << 16 | 213 << 8 | 255 : i != selected ? (177 << 16) + (223 << 8) + 242 : (96 << 8) + 149);
                    g.fillRect(icX, icY, icW, icH, true);
                    g.drawImage(coin, icX + icW / 2, icY + icH / 2, 3, false);
                    // The own or partner amount, formatted by NinjaUtil.getMoneys, goes on the
                    // line under the caption.
                    mFont.tahoma_7_green2.drawString(g, NinjaUtil.getMoneys(isMe ? moneyGD : friendMoneyGD) + " " + L.xu(), infoX + 5, infoY + 11, 0);
                    mFont.tahoma_7_yellow.drawString(g, L.money_trade, infoX + 5, infoY, 0);
                }
                else
                {
                    if (list.size() == 0) return;
                    g.setColor(isLock ? 136 << 16 | 213 << 8 | 255 : i != selected ? (177 << 16) + (223 << 8) + 242 : (96 << 8) + 149);
                    g.fillRect(2 + X, infoY, WIDTH_PANEL, infoH, true);

                    // Draw item icon area
                    g.setColor(isLock ? 136 << 16 | 213 << 8 | 255 : i != selected ? (177 << 16) + (223 << 8) + 242 : (96 << 8) + 149);
                    g.fillRect(icX, icY, icW, icH, true);
                    mFont f = mFont.tahoma_7_grey;
                    if (i == selected)
                    {
                        infoH = ch;
                        f = mFont.tahoma_7_yellow;
                        g.setClip(2 + X, infoY, wScroll, icH + deltaH);
                    }
                    Item item = (Item)list.elementAt(i);

                    // Draw background for set
                    int backcolor = (177 << 16) + (223 << 8) + 242;
                    if (i == selected)
                        backcolor = (96 << 8) + 149;
                    else
                    {
                        if (i < 7)
                            backcolor = 217 << 16 | 236 << 8 | 255;
                        else if (CPlayer.arrItemBag[i - 7] != null)
                        {
                            if (CPlayer.arrItemBag[i - 7].isInBalo) backcolor = 255 << 16 | 170 << 8 | 51;
                            else if (CCanvas.panel != null)
                            {
                                if (CCanvas.panel.type == TYPE_KHAMNAM || CCanvas.panel.type == TYPE_KHAMNAM_WITH_EQUIP)
                                {
                                    if (CPlayer.arrItemBag[i - 7].isKhamNam)
                                        backcolor = 136 << 16 | 213 << 8 | 255;
                                }
                            }
                        }
                    }
                    g.setColor(backcolor);
                    g.fillRect(2 + X, infoY, WIDTH_PANEL, infoH, true);

                    // Draw item icon
                    if (item != null && item.template != null)
                    {
                        // Type 5 icons shift 5 pixels right and types 10 and 12 shift 5 left; all
                        // others are centred in the 32-pixel icon box.
                        int iconX = icX + icW / 2 + (item.template.type == 5 ? 5 : 0) + (item.template.type == 10 || item.template.type == 12 ? -5 : 0);

                        int iconY = icY + icH / 2;
                        SmallImage.drawSmallImage(g, item.template.iconID, iconX, iconY, 0, 3, true);

                        // The upgrade trail circles a 20 × 20 box round the icon centre; level 0
                        // or below draws nothing.
                        paintUpgradeEffect(iconX, iconY, 20, 20, item.level, g);

                        if (item.isSocketing)
                        {
                            paintSocketing(g, X + wScroll - 13, infoY + 2);
                            // Remaining socket time shows days then hours, each dropped when not
                            // positive, in white on the selected row and grey otherwise.
                            if (i == selected)
                                mFont.tahoma_7_white.drawString(g, (item.daySocket <= 0 ? "" : item.daySocket + "n") + (item.hourSocket <= 0 ? "" : item.hourSocket + "g"), X + wScroll - 24, infoY + 5, 1);
                            else
                                mFont.tahoma_7_grey.drawString(g, (item.daySocket <= 0 ? "" : item.daySocket + "n") + (item.hourSocket <= 0 ? "" : item.hourSocket + "g"), X + wScroll - 24, infoY + 5, 1);
                        }
                    }

                    // Write desc
                    if (item != null && item.template != null)
                    {
                        // Type 5 names move 12 pixels right in all (7 + 5), and the level suffix
                        // appears only for levels above 0.
                        int ca = item.template.type == 5 ? 7 : 0;
                        f.drawString(g, item.template.name + (item.level <= 0 ? "" : " +" + item.level), infoX + 5 + ca + (item.template.type == 5 ? 5 : 0), infoY + 5, 0);
                        if (item.quantity > 1)
                        {
                            mFont.tahoma_7_yellow.drawString(g, item.quantity + "", icX + 23, icY + 10, 0, mFont.tahoma_7_grey);
                        }
                        // Wear frame from HP in steps of 20: HP 100 gives frame 0, and HP 45 gives
                        // 5 - 2 = 3. HP below 20 gives 5, which is clamped to the last frame, 4.
                        // Frames are 15 pixels tall in imgBroken and anchored at the row's
                        // bottom-right.
                        int itemIndex = 5 - item.HP / 20;
                        if (itemIndex == 5)
                            itemIndex = 4;
                        g.drawRegion(imgBroken, 0, itemIndex * 15, 15, 15, 0, xScroll + wScroll + 3, infoY + infoH + 3, mGraphics.RIGHT | mGraphics.BOTTOM, true);

                    }

                    if (i == selected)
                    {
                        paintDetail3(g, infoY, item);
                    }
                }
            }
        }

        paintScrollArrow(g);

    }

    /// <summary>
    /// Two instruction lines, centred on the panel at fixed heights 32 and 43.
    /// </summary>
    private void paintGiaoDichInfo(mGraphics g)
    {
        mFont.tahoma_7_yellow.drawString(g, L.select_item + ", " + L.lock_trade, X + WIDTH_PANEL / 2, 32, 2, mFont.tahoma_7_grey);
        mFont.tahoma_7_yellow.drawString(g, L.wait_opp_lock_trade + ", " + L.press_done, X + WIDTH_PANEL / 2, 43, 2, mFont.tahoma_7_grey);
    }

    /// <summary>
    /// Tab labels are pairs of strings, where the second part may be empty. The second table
    /// repeats the first with one extra tab.
    /// </summary>
    public static string[][] shopTabName = new string[][] {new string[] { "Vật", "phẩm" },  new string[]{ "Trang","bị" }, new string[]{"Đặc", "biệt"}, new string[]{"Biệt","đội"} };
    public static string[][] shopTabName2 = new string[][] {new string[] { "Vật", "phẩm" },  new string[]{ "Trang","bị" }, new string[]{"Đặc", "biệt"}, new string[]{"Biệt", "đội"},new string[]{"Hành", "Trang"} };
    static int mainTabPos = 4;

    public static int graphics = 0;

    static int shopTabPos = 50;
    static int boxTabPos = 50;

    /// <summary>
    /// tabInventory2 is tabInventory without its last tab, just as kham_nam1 is kham_nam2 without
    /// its last.
    /// </summary>
    static string[][] tabInventory = { new string[] { "Rương", "Đồ" }, new string[] { "Ba lô", "" }, new string[] { "Hành","Trang" } };
    static string[][] tabInventory2 = { new string[] { "Rương", "Đồ" }, new string[] { "Ba lô", "" }};

    static string[][] tabBalo = { new string[] { "Ba lô", "" }, new string[] { "Chức", "Năng" } };

    static string[][] tabRPG = { new string[] { "Trang", "bị" }, new string[] { "Ba lô", "" }, new string[] { "Rương", "Đồ" }, new string[] { "Chức", "Năng" } };

    static string[][] boxZone = { new string[] { "Khu", "Vực" } };

    static string[][] boxMap = { new string[] { "Bản", "đồ" } };

    public static string[][] nothing = { new string[] { "", "" } };
    public static string[][] tab_duc_lo = { new string[] { "Đục", "lỗ" } };
    public static string[][] kham_nam1 = { new string[] { "Đính", "ngọc" }, new string[] { "Nhập", "ngọc" } };
    public static string[][] kham_nam2 = { new string[] { "Đính", "ngọc" }, new string[] { "Nhập", "ngọc" }, new string[] { "Hành","Trang" } };

    /// <summary>
    /// Five ramps of six colours each, darkening toward the end. Ramp k serves upgrade levels 2k+1
    /// and 2k+2, and entry i colours trail dot i.
    /// </summary>
    static int[] colorBorder0 = { 0 << 16 | 72 << 8 | 255, 0 << 16 | 65 << 8 | 229, 0 << 16 | 58 << 8 | 204, 0 << 16 | 51 << 8 | 179, 0 << 16 | 43 << 8 | 153, 0 << 16 | 36 << 8 | 128 };
    static int[] colorBorder1 = { 0 << 16 | 179 << 8 | 0, 0 << 16 | 153 << 8 | 0, 0 << 16 | 128 << 8 | 0, 0 << 16 | 102 << 8 | 0, 0 << 16 | 77 << 8 | 0, 0 << 16 | 51 << 8 | 0 };
    static int[] colorBorder2 = { 255 << 16 | 127 << 8 | 0, 229 << 16 | 115 << 8 | 0, 204 << 16 | 102 << 8 | 0, 179 << 16 | 89 << 8 | 0, 153 << 16 | 76 << 8 | 0, 128 << 16 | 64 << 8 | 0 };
    static int[] colorBorder3 = { 206 << 16 | 0 << 8 | 255, 184 << 16 | 0 << 8 | 229, 163 << 16 | 0 << 8 | 204, 143 << 16 | 0 << 8 | 179, 122 << 16 | 0 << 8 | 153, 102 << 16 | 0 << 8 | 128 };
    static int[] colorBorder4 = { 255 << 16 | 0 << 8 | 25, 229 << 16 | 0 << 8 | 23, 204 << 16 | 0 << 8 | 20, 179 << 16 | 0 << 8 | 18, 153 << 16 | 0 << 8 | 15, 128 << 16 | 0 << 8 | 13 };



    static int[][] colorBorder = { colorBorder0, colorBorder1, colorBorder2, colorBorder3, colorBorder4 };
    /// <summary>
    /// Trail dot sizes by position: the head is 2 pixels and the five followers 1 pixel, one entry
    /// per ramp colour.
    /// </summary>
    static int[] size = { 2, 1, 1, 1, 1, 1 };

    /// <summary>
    /// Parallel tables: mapX[k] and mapY[k] belong to mapId[k]. The first two sets have thirteen
    /// entries each, and the third set is empty.
    /// </summary>
    public static int[] mapId = { 21, 0, 1, 2,   24, 3, 4, 5,   6, 27, 28, 29, 30 };
    public static int[] mapX = { 24, 28, 92, 81,   49, 80, 131, 154,   199, 85, 154, 208, 218 };
    public static int[] mapY = { 27, 63, 48, 96,   98, 131, 137, 95,   36, 203, 188, 167, 123 };

    public static int[] mapIdNamek = { 22, 7, 8, 9, 25, 11, 12, 13, 10, 31, 32, 33, 34 };
    public static int[] mapXNamek = { 42, 26, 55, 29, 46, 115, 139, 188, 168, 145, 198, 219, 203 };
    public static int[] mapYNamek = { 62, 11, 110, 167, 208, 67, 37, 67, 9, 192, 202, 99, 156 };

    public static int[] mapIdSayai = { };
    public static int[] mapXSayai = { };
    public static int[] mapYSayai = { };

    /// <summary>
    /// H_WIDTH_PANEL is half of WIDTH_PANEL, and rows centre text on it, so the two go together.
    /// </summary>
    public static int WIDTH_PANEL = 176;
    public static int H_WIDTH_PANEL = 88;

    public static int popupW = 140, popupH = 160;

    /// <summary>
    /// Side of the square the upgrade trail runs round, in path steps. One full lap takes 4 × 28 =
    /// 112 game ticks.
    /// </summary>
    public static int indexSize = 28;

    public static int indexTitle = 0;

    public static int indexSelect = 0;

    public int indexRow = -1;

    public static int indexMenu = 0;

    public static int columns = 6;

    private static string[] strFunction = { "", "Chọn chiến trường", "Chọn tiền cược", "Thoát" };

    public static string boardName2 = "";

    /// <summary>
    /// Labels of the three trade tabs, in tab-index order.
    /// </summary>
    static string[][] boxGD = { L.inventory, L.item_give, L.item_receive };

    public static string[] strMoney = { "0", "100-1000", "1000-10000", "10000-50000" };
}
