/*
 * Per-frame input handling, scrolling and drawing for a tabbed, scrollable list panel.
 * updateKeyScrollView turns up/down keys and pointer press, drag, tap and release into changes of
 * selected, the scroll target cmtoY and the fling speed cmRun. updateKeyInTabBar switches tabs
 * and, for each panel type, resets currentListLength through the setTab methods, which end in
 * setCmy so that cmyLim is recomputed from the new length. moveCamera then eases cmx and cmy
 * toward their targets, requests other shop pages when the list is pulled far enough past either
 * end, and saves cmy per tab in cmyLast, which setCmy restores. paint draws the frame, tabs and
 * the list that fits the panel type and tab, with the selected row's detail opened inline by
 * deltaH.
 */
using System;

public partial class Panel : IActionListener
{
    /// <summary>
    /// Reads one frame of key and pointer input for the list area. Each key flag it acts on is
    /// cleared so that a press is handled only once. Up and down wrap at the ends of the list or,
    /// on paged lists, ask the server for the neighbouring page.
    /// </summary>
    private void updateKeyScrollView()
    {
        // Set when an up or down key acted, so that the view recentres on the selection once,
        // after both branches.
        bool keyMoved = false;
        if (isDetail)
        {
            // While a detail is open, detail-specific keys are handled before any list movement.
            updateKeyInDetail();
        }
        if (CCanvas.keyPressed[2])
        {
            keyMoved = true;
            if (type == 0)
            {
                // With the detail of row 0 open, up leaves the selection on row 0 so only the
                // detail closes below. Otherwise it decrements and may fall to -1.
                if (!isDetail || selected != 0)
                {
                    selected--;
                }
                if (selected < 0)
                {
                    // Moving above row 0 of a shop tab with more than one page requests the
                    // previous page and wraps from page 0 to the last. For example, maxPageShop 3
                    // at page 0 requests page 2. This only happens when this is the main panel and
                    // the tab index lies within arrItemShop.
                    if (currentTabIndex < CPlayer.arrItemShop.Length && CCanvas.panel == this && maxPageShop[currentTabIndex] > 1)
                    {
                        if (currPageShop[currentTabIndex] <= 0)
                        {
                            GameService.gI().requestTab((sbyte)currIndexShop[currentTabIndex], (sbyte)(maxPageShop[currentTabIndex] - 1));
                        }
                        else
                        {
                            GameService.gI().requestTab((sbyte)currIndexShop[currentTabIndex], (sbyte)(currPageShop[currentTabIndex] - 1));
                        }
                        CCanvas.keyPressed[2] = false;
                    }
                    // In type 0 the selection stops at row 0 rather than wrapping to the bottom.
                    // Clan option lists allow -1, which means no row.
                    selected = 0;
                    if (isClanOption)
                    {
                        selected = -1;
                    }
                }
            }
            else
            {
                selected--;
                // In type 8 a room whose id is -1 is stepped over when moving up, as long as the
                // selection is still above row 0.
                if (selected > 0 && type == 8 && ((RoomInfo)roomList.elementAt(selected)).id == -1)
                {
                    selected--;
                }
                if (selected < 0)
                {
                    // Other types wrap to the last row, so 10 rows give selected 9.
                    selected = currentListLength - 1;
                    // Tab index 2 of the clan panel is paged. Moving above the top asks for the
                    // previous shop page, wrapping from page 0 to maxShopPage - 1, and returns
                    // without the common reset below.
                    if (type == TYPE_CLANS && currentTabIndex == 2 && maxShopPage > 1)
                    {
                        if (currShopPage <= 0)
                        {
                            GameService.gI().shopClan((sbyte)(maxShopPage - 1));
                        }
                        else
                        {
                            GameService.gI().shopClan((sbyte)(currShopPage - 1));
                        }
                        CCanvas.keyPressed[2] = false;
                        return;
                    }
                    if (isClanOption)
                    {
                        selected = -1;
                    }
                }
            }
            // Common reset: remember the row for this tab, collapse any open detail (ch back to
            // one row, deltaH 0) and pull cmtoY back within cmyLim, since the list is shorter once
            // the detail closes.
            lastSelect[currentTabIndex] = selected;
            cSelected = 0;
            isDetail = false;
            ch = ITEM_HEIGHT;
            if (cmtoY > cmyLim)
            {
                cmtoY = cmyLim;
            }
            deltaH = (deltaHmax = 0);
            getCurrClanOtion();
            CCanvas.keyPressed[2] = false;
        }
        else if (CCanvas.keyPressed[8])
        {
            keyMoved = true;
            if (type == 0)
            {
                // With the detail of the last row open, down does not advance, mirroring the up
                // key.
                if (!isDetail || selected != currentListLength - 1)
                {
                    selected++;
                }
                if (selected > currentListLength - 1)
                {
                    // Moving past the last row of a multi-page shop tab requests the next page and
                    // wraps from the last page to page 0. For example, maxPageShop 3 at page 2
                    // requests page 0. It returns before the common reset.
                    if (currentTabIndex < CPlayer.arrItemShop.Length && CCanvas.panel == this && maxPageShop[currentTabIndex] > 1)
                    {
                        if (currPageShop[currentTabIndex] >= maxPageShop[currentTabIndex] - 1)
                        {
                            GameService.gI().requestTab((sbyte)currIndexShop[currentTabIndex], 0);
                        }
                        else
                        {
                            GameService.gI().requestTab((sbyte)currIndexShop[currentTabIndex], (sbyte)(currPageShop[currentTabIndex] + 1));
                        }
                        CCanvas.keyPressed[8] = false;
                        return;
                    }
                    // Without paging, type 0 wraps from the bottom back to row 0.
                    selected = 0;
                }
            }
            else
            {
                selected++;
                // A room whose id is -1 is stepped over going down, unless the selection is
                // already at the second-to-last entry of roomList.
                if (type == 8 && selected < roomList.size() - 1 && ((RoomInfo)roomList.elementAt(selected)).id == -1)
                {
                    selected++;
                }
                if (selected > currentListLength - 1)
                {
                    // Clan shop tab: moving past the bottom requests the next shop page and wraps
                    // from the last page to page 0.
                    if (type == TYPE_CLANS && currentTabIndex == 2 && maxShopPage > 1)
                    {
                        if (currShopPage >= maxShopPage - 1)
                        {
                            GameService.gI().shopClan(0);
                        }
                        else
                        {
                            GameService.gI().shopClan((sbyte)(currShopPage + 1));
                        }
                        CCanvas.keyPressed[8] = false;
                        return;
                    }
                    selected = 0;
                }
            }
            lastSelect[currentTabIndex] = selected;
            cSelected = 0;
            isDetail = false;
            ch = ITEM_HEIGHT;
            if (cmtoY > cmyLim)
            {
                cmtoY = cmyLim;
            }
            deltaH = (deltaHmax = 0);
            getCurrClanOtion();
            CCanvas.keyPressed[8] = false;
        }
        if (keyMoved)
        {
            // Recentres the selected row in the view. For example, ITEM_HEIGHT 24, selected 10 and
            // hScroll 200 give 240 - 100 = 140, which is then clamped to [0, cmyLim]. At row 0 or
            // at currentListLength, cmy jumps straight to the target, so a wrap does not animate
            // across the whole list.
            cmtoY = selected * ITEM_HEIGHT - hScroll / 2;
            if (cmtoY > cmyLim)
            {
                cmtoY = cmyLim;
            }
            if (cmtoY < 0)
            {
                cmtoY = 0;
            }
            if (selected == currentListLength || selected == 0)
            {
                cmy = cmtoY;
            }
        }
        // The first frame of a press inside the scroll rectangle starts tracking. Later frames of
        // the same press drag the list.
        if (CCanvas.isPointerDown)
        {
            justRelease = false;
            if (!pointerIsDowning && CCanvas.isPointer(xScroll, yScroll, wScroll, hScroll))
            {
                // pointerDownLastX holds recent pointer y values (CCanvas.py), newest first.
                // Filling every slot with the press position keeps stale samples out of the fling
                // speed.
                for (int i = 0; i < pointerDownLastX.Length; i++)
                {
                    pointerDownLastX[i] = CCanvas.py;
                }
                pointerDownFirstX = CCanvas.py;
                pointerIsDowning = true;
                // A press made while the list is still coasting only stops it. isDownWhenRunning
                // keeps that press from selecting a row.
                isDownWhenRunning = cmRun != 0;
                cmRun = 0;
            }
            else if (pointerIsDowning && !isDetail)
            {
                pointerDownTime++;
                // Holding still at the press point for more than 5 frames selects the row under
                // the pointer: (cmtoY + py - yScroll) / ITEM_HEIGHT. For example, cmtoY 48, py
                // 130, yScroll 40 and height 24 give 138 / 24 = 5. A position past the last row
                // gives -1.
                if (pointerDownTime > 5 && pointerDownFirstX == CCanvas.py && !isDownWhenRunning)
                {
                    selected = (cmtoY + CCanvas.py - yScroll) / ITEM_HEIGHT;
                    if (selected >= currentListLength)
                    {
                        selected = -1;
                    }
                    checkOptionSelect();
                    isDetail = false;
                    deltaH = (deltaHmax = 0);
                    if (cmtoY > cmyLim)
                    {
                        cmtoY = cmyLim;
                    }
                }
                else
                {
                    indexMouse = -1;
                }
                // dy is the pointer movement since the last frame. Any movement drops the
                // selection, so a drag never also picks a row.
                int dy = CCanvas.py - pointerDownLastX[0];
                if (dy != 0 && selected != -1)
                {
                    selected = -1;
                    cSelected = -1;
                }
                // Shift the history one slot so that index 0 can take this frame's y.
                for (int k = pointerDownLastX.Length - 1; k > 0; k--)
                {
                    pointerDownLastX[k] = pointerDownLastX[k - 1];
                }
                pointerDownLastX[0] = CCanvas.py;
                // Dragging down (positive dy) lowers the offset and shows earlier rows. cmtoY is
                // clamped, but cmy is not. This lets the view overshoot, and beyond either bound
                // the drag counts half, which gives a rubber-band pull.
                cmtoY -= dy;
                if (cmtoY < 0)
                {
                    cmtoY = 0;
                }
                if (cmtoY > cmyLim)
                {
                    cmtoY = cmyLim;
                }
                if (cmy < 0 || cmy > cmyLim)
                {
                    dy /= 2;
                }
                cmy -= dy;
                // wantUpdateList is set only while the top has been pulled down by more than a
                // third of the screen height.
                if (cmy < -(CCanvas.h / 3))
                {
                    wantUpdateList = true;
                }
                else
                {
                    wantUpdateList = false;
                }
            }
        }
        // Everything below runs once, on the frame the pointer is released after a press that
        // began in the list.
        if (!CCanvas.isPointerJustRelease || !pointerIsDowning)
        {
            return;
        }
        justRelease = true;
        int releaseDy = CCanvas.py - pointerDownLastX[0];
        CCanvas.isPointerJustRelease = false;
        // A release that moved less than 20 pixels, both in the last
        // frame and since the press, counts as a tap. Multi-item lists never treat a release as a
        // tap.
        if (CRes.abs(releaseDy) < 20 && CRes.abs(CCanvas.py - pointerDownFirstX) < 20 && !isMultiItem)
        {
            // A tap stops any fling and fixes the target at the current position, so the view does
            // not keep easing.
            cmRun = 0;
            cmtoY = cmy;
            // -1000 is off-screen, so the hold test above cannot match again until the next press
            // sets a real value.
            pointerDownFirstX = -1000;
            if (!isDetail)
            {
                // A tap with no detail open selects the row and opens its detail. A tap below the
                // last row clears the selection and leaves the detail closed.
                selected = (cmtoY + CCanvas.py - yScroll) / ITEM_HEIGHT;
                isDetail = true;
                updateCmy = true;
                if (selected >= currentListLength)
                {
                    selected = -1;
                    isDetail = false;
                    if (cmtoY > cmyLim)
                    {
                        cmtoY = cmyLim;
                    }
                    deltaH = (deltaHmax = 0);
                    updateCmy = false;
                }
                checkOptionSelect();
                pointerDownTime = 0;
                // Marks the tapped row through waitToPerform and restarts the hold timer.
                waitToPerform = 1;
                deltaH = (deltaHmax = 0);
            }
            else
            {
                // With a detail open, a tap first tests its command buttons. Each button is 42 by
                // 24, laid left to right from X + dxCommand with a gap of dxCommand, at yCommand
                // shifted by the scroll. For example, X 10 and dxCommand 4 give x 14, 60 and 106.
                // The achievement panel also requires btnCannotPress to be false.
                if (type == TYPE_ACHIEVEMENT)
                {
                    if (!btnCannotPress && command != null)
                    {
                        int size = command.size();
                        int cmdX = X + dxCommand;
                        for (int i = 0; i < size; i++)
                        {
                            if (CCanvas.isPointer(cmdX, yCommand - cmtoY, 42, 24))
                            {
                                ((Command)command.elementAt(i)).performAction();
                                // Once a button fires, all key and pointer state is cleared and
                                // the method returns, so this release reaches neither the list nor
                                // any other input.
                                CCanvas.isPointerJustRelease = false;
                                CCanvas.clearKeyHold();
                                CCanvas.clearKeyPressed();
                                CCanvas.clearAllPointerEvent();
                                pointerIsDowning = false;
                                pointerDownTime = 0;
                                CCanvas.isPointerJustRelease = false;
                                return;
                            }
                            cmdX = cmdX + dxCommand + 42;
                        }
                    }
                }
                else if (command != null)
                {
                    // Same button hit test as the achievement branch, without the btnCannotPress
                    // check.
                    int size = command.size();
                    int cmdX = X + dxCommand;
                    for (int j = 0; j < size; j++)
                    {
                        if (CCanvas.isPointer(cmdX, yCommand - cmtoY, 42, 24))
                        {
                            ((Command)command.elementAt(j)).performAction();
                            CCanvas.isPointerJustRelease = false;
                            CCanvas.clearKeyHold();
                            CCanvas.clearKeyPressed();
                            CCanvas.clearAllPointerEvent();
                            pointerIsDowning = false;
                            pointerDownTime = 0;
                            CCanvas.isPointerJustRelease = false;
                            return;
                        }
                        cmdX = cmdX + dxCommand + 42;
                    }
                }
                // A tap that hits no button closes the detail and clears the selection.
                selected = -1;
                isDetail = false;
                if (cmtoY > cmyLim)
                {
                    cmtoY = cmyLim;
                }
                deltaH = (deltaHmax = 0);
                updateCmy = false;
            }
        }
        else if (selected != -1 && pointerDownTime > 5)
        {
            // A release after holding a selected row for more than 5 frames flags that row the
            // same way a tap does.
            justRelease = true;
            pointerDownTime = 0;
            waitToPerform = 1;
            deltaH = (deltaHmax = 0);
        }
        else if (selected == -1 && !isDownWhenRunning)
        {
            justRelease = true;
            // A release while the list is overshot snaps it back to the nearest edge. Otherwise
            // the fling speed is the sum of the last three pointer-y deltas. It is clamped to
            // 10 or -10, and anything between the two becomes 0. cmRun is kept at 100
            // times the speed, for fixed-point easing in moveCamera.
            if (cmy < 0)
            {
                cmtoY = 0;
            }
            else if (cmy > cmyLim)
            {
                cmtoY = cmyLim;
            }
            else
            {
                // The three deltas add up to py minus the third-newest sample. For example, py 130
                // with history 115, 112, 110 gives 15 + 3 + 2 = 20, which is clamped to 10, so
                // cmRun is -1000 and the view moves 10 pixels toward the top on the first coasting
                // frame.
                int speed = CCanvas.py - pointerDownLastX[0] + (pointerDownLastX[0] - pointerDownLastX[1]) + (pointerDownLastX[1] - pointerDownLastX[2]);
                speed = ((speed <= 10) ? ((speed < -10) ? (-10) : 0) : 10);
                cmRun = -speed * 100;
            }
        }
        // Every release path that did not return ends here: the press is over and the hold timer
        // restarts.
        pointerIsDowning = false;
        pointerDownTime = 0;
        CCanvas.isPointerJustRelease = false;
    }
    /// <summary>
    /// Switches tabs with keys 6 (next) and 4 (previous) or with a tap on the tab strip. Only when
    /// the index actually changed does it rebuild the list for the new tab according to the panel
    /// type and clear all input. It does nothing while a drag is in progress.
    /// </summary>
    private void updateKeyInTabBar()
    {
        if (pointerIsDowning)
        {
            return;
        }
        int oldTabIndex = currentTabIndex;
        // Keys change tabs only while no detail is open.
        if (!isDetail)
        {
            if (CCanvas.keyPressed[6])
            {
                currentTabIndex++;
                // Past the last tab, focus passes to the second panel if one exists and the index
                // stays on the last tab. Otherwise the index wraps to tab 0.
                if (currentTabIndex >= currentTabName.Length)
                {
                    if (CCanvas.panel2 != null)
                    {
                        currentTabIndex = currentTabName.Length - 1;
                        CCanvas.isFocusPanel2 = true;
                    }
                    else
                    {
                        currentTabIndex = 0;
                    }
                }
                // Each tab restores its remembered row, and lastTabIndex keeps the current tab per
                // panel type.
                selected = lastSelect[currentTabIndex];
                lastTabIndex[type] = currentTabIndex;
                CCanvas.keyPressed[6] = false;
            }
            if (CCanvas.keyPressed[4])
            {
                currentTabIndex--;
                if (currentTabIndex < 0)
                {
                    currentTabIndex = currentTabName.Length - 1;
                }
                // Moving left takes focus back from the second panel.
                if (CCanvas.isFocusPanel2)
                {
                    CCanvas.isFocusPanel2 = false;
                }
                selected = lastSelect[currentTabIndex];
                lastTabIndex[type] = currentTabIndex;
                CCanvas.keyPressed[4] = false;
            }
        }
        int tabX;
        int tab;
        if (CCanvas.isPointerJustRelease)
        {
            // Tab hit test: tab k spans x from k * TAB_W + (k + 1) * tabDistance, is TAB_W wide
            // and covers y 2 to 27. For example, TAB_W 40 and tabDistance 3 place tabs at 3, 46
            // and 89.
            tabX = 0;
            for (tab = 0; tab < currentTabName.Length; tab++)
            {
                tabX += tabDistance;
                if (CCanvas.isPointer(tab * TAB_W + tabX, 2, TAB_W, 25))
                {
                    currentTabIndex = tab;
                    lastTabIndex[type] = tab;
                    CCanvas.isPointerJustRelease = false;
                    selected = lastSelect[currentTabIndex];
                    break;
                }
            }
        }
        // Without a real tab change nothing below runs, so the selection, scroll and input are
        // left as they are.
        if (oldTabIndex == currentTabIndex)
        {
            return;
        }
        // Each panel type recomputes currentListLength for its new tab. Most paths end in setCmy,
        // which restores that tab's saved scroll.
        switch (type)
        {
            case 21:
                // Each of the four tab indexes, 0 to 3, has its own setter, and topClanMember is
                // cleared first.
                topClanMember = false;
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
                break;
            case 0:
                {
                    // cmx and cmtoX are put back to the value held before the rebuild, so the
                    // panel's horizontal slide position is kept.
                    int savedCmx = cmx;
                    setTabShop();
                    cmx = (cmtoX = savedCmx);
                    break;
                }
            case 1:
                {
                    int savedCmx = cmx;
                    setTabShop();
                    cmx = (cmtoX = savedCmx);
                    break;
                }
            case 5:
                setTabInventoryWithMyEquip();
                break;
            case 2:
                if (currentTabIndex == 0)
                {
                    setTabInventory();
                }
                else
                {
                    // Tab 1 of type 2 lists arrItemBalo.
                    currentListLength = CPlayer.arrItemBalo.Length;
                    setCmy();
                }
                break;
            case 18:
                setTabTop();
                break;
            case 16:
                if (currentTabIndex == 0)
                {
                    currentListLength = CPlayer.arrItemBalo.Length;
                }
                else
                {
                    currentListLength = strFunction.Length;
                }
                setCmy();
                break;
            case 19:
                if (currentTabIndex == 0)
                {
                    currentListLength = khamListLength();
                }
                else
                {
                    currentListLength = ghepListLength();
                }
                setCmy();
                break;
            case 20:
                if (currentTabIndex == 0)
                {
                    currentListLength = CPlayer.arrItemKhamNam.Length;
                }
                else if (currentTabIndex == 1)
                {
                    currentListLength = ghepListLength();
                }
                else
                {
                    setTabMyEquip();
                }
                setCmy();
                break;
            case 23:
                if (currentTabIndex == 0)
                {
                    setTabMyEquip();
                }
                else if (currentTabIndex == 1)
                {
                    currentListLength = CPlayer.arrItemBalo.Length;
                }
                else if (currentTabIndex == 2)
                {
                    currentListLength = CPlayer.arrItemBox.Length;
                }
                else
                {
                    currentListLength = strFunction.Length;
                }
                setCmy();
                break;
            case 24:
                if (currentTabIndex == 0)
                {
                    if (CCanvas.panel == this)
                    {
                        setTabMyEquip();
                    }
                    else if (CCanvas.panel2 == this)
                    {
                        setTabGiaoDich(false);
                    }
                }
                if (currentTabIndex == 1)
                {
                    setTabGiaoDich(true);
                }
                if (currentTabIndex == 2)
                {
                    setTabGiaoDich(false);
                }
                break;
        }
        // Restores the remembered row for the new tab, overriding the 0 or -1 that setCmy sets.
        selected = lastSelect[currentTabIndex];
        if (isDetail)
        {
            isDetail = false;
            deltaH = (deltaHmax = 0);
            if (cmtoY > cmyLim)
            {
                cmtoY = cmyLim;
            }
        }
        // Clearing input keeps the key or tap that switched tabs from also being read by the list
        // on the same frame.
        CCanvas.clearKeyHold();
        CCanvas.clearKeyPressed();
        CCanvas.clearAllPointerEvent();
    }
    /// <summary>
    /// With no shop data yet the list is empty and paintShopClans shows a wait message. The
    /// selection starts at row 0 with keys, or -1 on touch.
    /// </summary>
    public void setTabShopClans()
    {
        currentListLength = 0;
        if (clansShop != null)
        {
            currentListLength = clansShop.Length;
            CRes.outz("currListLent= " + clansShop.Length);
            selected = ((!CCanvas.isTouch) ? 0 : (-1));
        }
        selected = ((!CCanvas.isTouch) ? 0 : (-1));
        setCmy();
    }
    /// <summary>
    /// Recomputes the scroll limit for currentListLength and restores this tab's offset from
    /// cmyLast within [0, cmyLim]. For example, 12 rows of 24 with hScroll 200 give cmyLim 88, and
    /// a list shorter than the view gives 0. It also resets the selection and closes the detail, so
    /// a caller that wants another row must set it afterwards.
    /// </summary>
    private void setCmy()
    {
        cmyLim = currentListLength * ITEM_HEIGHT - hScroll;
        if (cmyLim < 0)
        {
            cmyLim = 0;
        }
        cmy = (cmtoY = cmyLast[currentTabIndex]);
        if (cmy < 0)
        {
            cmy = (cmtoY = 0);
        }
        if (cmy > cmyLim)
        {
            cmy = (cmtoY = cmyLim);
        }
        selected = ((!CCanvas.isTouch) ? 0 : (-1));
        isDetail = false;
        deltaH = (deltaHmax = 0);
        if (cmtoY > cmyLim)
        {
            cmtoY = cmyLim;
        }
    }
    public void setTabShop()
    {
        isClanOption = false;
        // Shop rows are 24 pixels high, and this affects every row-position calculation that uses
        // ITEM_HEIGHT.
        ITEM_HEIGHT = 24;
        // The last tab, when there is no second panel, lists the bag plus 7 extra rows. That is
        // the same count setTabMyEquip uses, and paint draws it with paintMyEquip.
        if (currentTabIndex == currentTabName.Length - 1 && CCanvas.panel2 == null)
        {
            currentListLength = CPlayer.arrItemBag.Length + 7;
        }
        else
        {
            // Any other tab lists that shop tab's items, with the index clamped to the last entry
            // of arrItemShop.
            if (currentTabIndex > CPlayer.arrItemShop.Length - 1)
            {
                currentTabIndex = CPlayer.arrItemShop.Length - 1;
            }
            currentListLength = CPlayer.arrItemShop[currentTabIndex].Length;
        }
        if (CCanvas.isTouch)
        {
            selected = -1;
        }
        else
        {
            selected = 0;
        }
        // Zeroed here, but setCmy then reloads the saved offset from cmyLast, so the tab's
        // remembered scroll wins.
        cmy = (cmtoY = 0);
        setCmy();
    }
    private void setTabShopBietDoi(MyVector vShop)
    {
        // The given vector becomes the list source, and its size is the row count.
        shopBietDoi = vShop;
        currentListLength = shopBietDoi.size();
        setCmy();
    }
    private void setTabMyEquip()
    {
        Item[] arrItemBody = CPlayer.arrItemBody;
        Item[] arrItemBag = CPlayer.arrItemBag;
        // Seven rows plus one per bag item, so 5 bag items give 12 rows.
        currentListLength = 7 + arrItemBag.Length;
        setCmy();
    }
    private int khamListLength()
    {
        // Returns 2 when the panel type equals TYPE_KHAMNAM, otherwise the length of
        // arrItemKhamNam.
        if (type != TYPE_KHAMNAM)
        {
            return CPlayer.arrItemKhamNam.Length;
        }
        return 2;
    }
    private int ghepListLength()
    {
        return 3;
    }
    private void setTabKhamnam()
    {
        currentListLength = khamListLength();
        setCmy();
    }
    private void setTabInventory()
    {
        // Tab 0 lists arrItemBox, and every other tab lists arrItemBalo.
        if (currentTabIndex == 0)
        {
            currentListLength = CPlayer.arrItemBox.Length;
        }
        else
        {
            currentListLength = CPlayer.arrItemBalo.Length;
        }
        setCmy();
    }
    private void setTabInventoryWithMyEquip()
    {
        // Three tabs: arrItemBox, arrItemBalo, then the 7-plus-bag equipment list.
        if (currentTabIndex == 0)
        {
            currentListLength = CPlayer.arrItemBox.Length;
        }
        else if (currentTabIndex == 1)
        {
            currentListLength = CPlayer.arrItemBalo.Length;
        }
        else
        {
            Item[] arrItemBody = CPlayer.arrItemBody;
            Item[] arrItemBag = CPlayer.arrItemBag;
            currentListLength = 7 + arrItemBag.Length;
        }
        setCmy();
    }
    private void setTabKhamNamWithMyEquip()
    {
        if (currentTabIndex == 0)
        {
            // Tab 0 has a fixed 4 rows. Other tabs use the 7-plus-bag equipment list.
            currentListLength = 4;
        }
        else
        {
            Item[] arrItemBody = CPlayer.arrItemBody;
            Item[] arrItemBag = CPlayer.arrItemBag;
            currentListLength = 7 + arrItemBag.Length;
        }
        setCmy();
    }
    public void setTabMail()
    {
        nMail = 0;
        // An empty mail list gets a first entry with fromID -9999 and an empty message, so the
        // list has at least one row.
        if (listMail.size() == 0)
        {
            MsgInfo msgInfo = new MsgInfo();
            msgInfo.fromID = -9999;
            msgInfo.fromName = "Chat thế giới";
            msgInfo.message = string.Empty;
            listMail.addElement(msgInfo);
        }
        currentListLength = listMail.size();
        setCmy();
        if (listMail.size() > 0)
        {
            // titleMail[i] holds the first wrapped line of mail i at width WIDTH_PANEL - 10. Entry
            // 0 gets an empty title without measuring.
            titleMail = new string[listMail.size()];
            for (int i = 0; i < listMail.size(); i++)
            {
                string[] lines = ((i != 0) ? mFont.tahoma_7b_white.splitFontArray(((MsgInfo)listMail.elementAt(i)).message, WIDTH_PANEL - 10) : new string[1]
                {
                    string.Empty
                });
                titleMail[i] = lines[0];
            }
        }
    }
    private void setTabLevel()
    {
        setCmy();
    }
    /// <summary>
    /// Runs the per-frame animation. After a release, pulling more than 50 pixels past either end
    /// requests another page and clears justRelease, so one pull asks only once. It then eases cmx,
    /// handles closing, applies coasting, eases cmy and saves cmy for the tab.
    /// </summary>
    public void moveCamera()
    {
        // Clan shop paging: pulled down more than 50 above the top, it requests the previous page,
        // wrapping page 0 to the last. Past cmyLim + 50, it requests the next page, wrapping to 0.
        // Skipped while InfoDlg is shown.
        if (maxShopPage > 1 && justRelease && !InfoDlg.isShow)
        {
            if (cmy < -50)
            {
                justRelease = false;
                if (currShopPage <= 0)
                {
                    GameService.gI().shopClan((sbyte)(maxShopPage - 1));
                }
                else
                {
                    GameService.gI().shopClan((sbyte)(currShopPage - 1));
                }
            }
            else if (cmy > cmyLim + 50)
            {
                justRelease = false;
                if (currShopPage >= maxShopPage - 1)
                {
                    GameService.gI().shopClan(0);
                }
                else
                {
                    GameService.gI().shopClan((sbyte)(currShopPage + 1));
                }
            }
        }
        // The same pull-to-page behaviour for shop tabs of type 0, only on the main panel and with
        // no detail open.
        if (type == 0 && justRelease && CCanvas.panel == this && currentTabIndex < CPlayer.arrItemShop.Length && maxPageShop[currentTabIndex] > 1 && !InfoDlg.isShow && maxPageShop[currentTabIndex] > 1 && !isDetail)
        {
            if (cmy < -50)
            {
                justRelease = false;
                if (currPageShop[currentTabIndex] <= 0)
                {
                    GameService.gI().requestTab((sbyte)currIndexShop[currentTabIndex], (sbyte)(maxPageShop[currentTabIndex] - 1));
                }
                else
                {
                    GameService.gI().requestTab((sbyte)currIndexShop[currentTabIndex], (sbyte)(currPageShop[currentTabIndex] - 1));
                }
            }
            else if (cmy > cmyLim + 50)
            {
                justRelease = false;
                if (currPageShop[currentTabIndex] >= maxPageShop[currentTabIndex] - 1)
                {
                    GameService.gI().requestTab((sbyte)currIndexShop[currentTabIndex], 0);
                }
                else
                {
                    GameService.gI().requestTab((sbyte)currIndexShop[currentTabIndex], (sbyte)(currPageShop[currentTabIndex] + 1));
                }
            }
        }
        if (cmx != cmtoX && !pointerIsDowning)
        {
            // The horizontal slide is a spring: the velocity grows by 4 times the distance and the
            // position moves by velocity / 8. Within 10 of the target it snaps to the
            // target.
            cmvx = cmtoX - cmx << 2;
            // cmdx carries the leftover bits between frames, so small remaining distances still
            // close over several frames.
            cmdx += cmvx;
            cmx += cmdx >> 3;
            cmdx &= 15;
        }
        // Within 10 pixels the slide snaps to its target, which ends the spring.
        if (System.Math.Abs(cmtoX - cmx) < 10)
        {
            cmx = cmtoX;
        }
        // A close request sends the panel sliding out to the right, to wScroll.
        if (isClose)
        {
            isClose = false;
            cmtoX = wScroll;
        }
        // Once both cmx and cmtoX are within 10 of wScroll and position is 0, the panel hides.
        // Type 7 also unloads, and clearVector runs.
        if (cmtoX >= wScroll - 10 && cmx >= wScroll - 10 && position == 0)
        {
            isShow = false;
            if (type == 7)
            {
                unload();
            }
            clearVector();
        }
        if (cmRun != 0 && !pointerIsDowning)
        {
            // Coasting moves the view by cmRun / 100 each frame. The speed is multiplied by 9 /
            // 10 every frame, and it stops once below one pixel per frame, which is
            // 100 in fixed point. Reaching an edge stops cmtoY at that edge.
            cmtoY += cmRun / 100;
            if (cmtoY < 0)
            {
                cmtoY = 0;
            }
            else if (cmtoY > cmyLim)
            {
                cmtoY = cmyLim;
            }
            else
            {
                // Inside the bounds cmy follows cmtoY directly. At an edge only cmtoY is clamped,
                // and cmy eases back below. Starting at cmRun 1000, the steps are 10, 9, 8 and so
                // on, and the coasting stops after roughly 22 frames.
                cmy = cmtoY;
            }
            cmRun = cmRun * 9 / 10;
            if (cmRun < 100 && cmRun > -100)
            {
                cmRun = 0;
            }
        }
        if (cmy != cmtoY && !pointerIsDowning)
        {
            // Vertical easing: the velocity is 4 times the distance and the step is cmdy >> 4,
            // about a quarter of the gap per frame. For example, a 64-pixel gap with cmdy 0 gives
            // a step of 16. Leftover bits carry over in cmdy.
            cmvy = cmtoY - cmy << 2;
            cmdy += cmvy;
            cmy += cmdy >> 4;
            cmdy &= 15;
        }
        // Saved per tab so that setCmy can restore this scroll when the tab is shown again.
        cmyLast[currentTabIndex] = cmy;
    }
    private void clearVector()
    {
        // A closed trade leaves nothing behind for the next one.
        if (type == TYPE_GIAODICH)
        {
            vMyGD.removeAllElements();
            vFriendGD.removeAllElements();
        }
    }
    /// <summary>
    /// Resets translation to the screen origin (plus the keyboard offset), shifts by -cmx so the
    /// slide moves the whole panel, then moves to X, Y. It draws the frame, top info, money and
    /// tabs, then the list for the panel type and tab. The detail overlay is drawn last, in screen
    /// coordinates.
    /// </summary>
    public void paint(mGraphics g)
    {
        g.translate(-g.getTranslateX(), -g.getTranslateY() + mGraphics.addYWhenOpenKeyBoard);
        g.translate(-cmx, 0);
        g.translate(X, Y);
        g.setClip(-1000, -1000, 2000, 2000);
        paintFrameSimple(X, Y, W, H, g);
        paintTopInfo(g);
        paintBottomMoneyInfo(g);
        paintTab(g);
        switch (type)
        {
            case 18:
                paintTop(g);
                break;
            case 0:
            case 1:
                // For types 0 and 1, the tab one past the last shop tab shows the equipment list
                // instead of shop items.
                if (currentTabIndex == CPlayer.arrItemShop.Length)
                {
                    paintMyEquip(g);
                }
                else
                {
                    paintShopEquip(g);
                }
                break;
            case 4:
                paintMyEquip(g);
                break;
            case 2:
                if (currentTabIndex == 0)
                {
                    paintInventory(g);
                }
                else
                {
                    paintBalo(g);
                }
                break;
            case 5:
                if (currentTabIndex == 0)
                {
                    paintInventory(g);
                }
                else if (currentTabIndex == 1)
                {
                    paintBalo(g);
                }
                else if (currentTabIndex == 2)
                {
                    paintMyEquip(g);
                }
                break;
            case 6:
                paintMail(g);
                break;
            case 7:
                paintLevel(g);
                break;
            case 8:
                paintRoomList(g);
                break;
            case 9:
            case 10:
                paintFriend(g);
                break;
            case 28:
                paintPlayerInfo(g);
                break;
            case 29:
                paintMyInfo(g);
                break;
            case 11:
                paintMission(g);
                break;
            case 12:
                paintClan(g);
                break;
            case 13:
                paintClanMember(g);
                break;
            case 14:
                paintMoney(g);
                break;
            case 17:
                paintMap(g);
                break;
            case 26:
                paintMapFilter(g);
                break;
            case 27:
                paintMoneyFilter(g);
                break;
            case 15:
                paintBietdoi(g);
                break;
            case 16:
                if (currentTabIndex == 0)
                {
                    paintBalo(g);
                }
                else
                {
                    paintFunction(g);
                }
                break;
            case 23:
                if (currentTabIndex == 0)
                {
                    paintMyEquip(g);
                }
                else if (currentTabIndex == 1)
                {
                    paintBalo(g);
                }
                else if (currentTabIndex == 2)
                {
                    paintInventory(g);
                }
                else
                {
                    paintFunction(g);
                }
                break;
            case 19:
                if (currentTabIndex == 0)
                {
                    paintKhamNam(g);
                }
                if (currentTabIndex == 1)
                {
                    paintGhepNgoc(g);
                }
                break;
            case 20:
                if (currentTabIndex == 0)
                {
                    paintKhamNam(g);
                }
                if (currentTabIndex == 1)
                {
                    paintGhepNgoc(g);
                }
                if (currentTabIndex == 2)
                {
                    paintMyEquip(g);
                }
                break;
            case 21:
                if (currentTabIndex == 0)
                {
                    // Clan tab 0 falls back to the top-clans list when clansOption is null.
                    if (clansOption == null)
                    {
                        paintTopClans(g);
                    }
                    else
                    {
                        paintClans(g);
                    }
                }
                if (currentTabIndex == 1)
                {
                    paintTopClans(g);
                }
                if (currentTabIndex == 2)
                {
                    paintShopClans(g);
                }
                if (currentTabIndex == 3)
                {
                    paintClansStatus(g);
                }
                break;
            case 22:
                paintAchievement(g);
                break;
            case 24:
                // Tab 0 shows equipment on the main panel and the trade list with false on the
                // other panel, matching the setter choice in updateKeyInTabBar.
                if (currentTabIndex == 0)
                {
                    if (CCanvas.panel == this)
                    {
                        paintMyEquip(g);
                    }
                    else
                    {
                        paintGiaoDich(g, false);
                    }
                }
                if (currentTabIndex == 1)
                {
                    paintGiaoDich(g, true);
                }
                if (currentTabIndex == 2)
                {
                    paintGiaoDich(g, false);
                }
                break;
            case 25:
                paintZone(g);
                break;
        }
        CCanvas.resetTrans(g);
        paintDetail(g);
        g.translate(-g.getTranslateX(), -g.getTranslateY());
        // The close command is drawn only once the horizontal slide has settled.
        if (cmx == cmtoX)
        {
            cmdClose.paint(g);
        }
        if (tabIcon != null && tabIcon.isShow)
        {
            tabIcon.paint(g);
        }
    }
    /// <summary>
    /// Draws rows inside the scroll clip, offset by -cmy. The selected row is filled to height ch,
    /// rows below it are pushed down by deltaH, and paintDetail2 draws the detail under it.
    /// Afterwards the transform and clip are rebuilt as paint set them, plus the scroll clip and
    /// offset, before the next row is drawn.
    /// </summary>
    private void paintClansStatus(mGraphics g)
    {
        g.setClip(xScroll, yScroll, wScroll, hScroll);
        if (currentListLength == 0)
        {
            // Shown in place of rows when the list is empty.
            mFont.tahoma_7_green2.drawString(g, "Chưa có item đội", xScroll + wScroll / 2, yScroll + hScroll / 2 - mFont.tahoma_7.getHeight() / 2, 2);
            return;
        }
        g.translate(0, -cmy);
        g.setColor(0);
        CRes.outz("currList lent= " + currentListLength);
        for (int i = 0; i < currentListLength; i++)
        {
            // These locals hide the xScroll and yScroll fields. The this.-qualified forms refer to
            // the panel's scroll rectangle.
            int xScroll = this.xScroll;
            int yScroll = this.yScroll + i * ITEM_HEIGHT;
            int iconW = 32;
            int rowH = ITEM_HEIGHT - 1;
            int textX = this.xScroll + iconW;
            int rowY = this.yScroll + i * ITEM_HEIGHT;
            int fillH = ITEM_HEIGHT - 1;
            mFont font = mFont.tahoma_7_grey;
            if (i == selected)
            {
                fillH = ch;
                font = mFont.tahoma_7b_white;
                // The clip for the selected row covers the row plus deltaH, so the detail area
                // below it is included.
                g.setClip(2 + X, rowY, wScroll, rowH + deltaH);
            }
            if (i > selected)
            {
                yScroll += deltaH;
                rowY += deltaH;
            }
            g.setColor((i != selected) ? 11657202 : 24725);
            g.fillRect(2 + X, rowY, WIDTH_PANEL, fillH, true);
            if (clansStatus != null)
            {
                // The icon is centred in a 32-pixel column and moved 5 pixels left when the
                // quantity is above 1. Type-5 templates indent the text by 7. A positive level is
                // added as " +n", and the second line shows itemOption[1].
                SmallImage.drawSmallImage(g, clansStatus[i].template.iconID, xScroll + iconW / 2 - ((clansStatus[i].quantity <= 1) ? 0 : 5), yScroll + rowH / 2, 0, 3, true);
                int textDx = ((clansStatus[i].template.type != 5) ? 0 : 7);
                font.drawString(g, clansStatus[i].template.name + ((clansStatus[i].level <= 0) ? string.Empty : (" +" + clansStatus[i].level)), textX + textDx, rowY, 0);
                if (clansStatus[i].itemOption != null)
                {
                    string optionString = clansStatus[i].itemOption[1].getOptionString();
                    font.drawString(g, optionString, textX + textDx, rowY + 11, 0);
                }
            }
            if (i == selected)
            {
                paintDetail2(g, 2 + X, rowY + ITEM_HEIGHT - 1);
                g.translate(-g.getTranslateX(), -g.getTranslateY());
                g.translate(-cmx, 0);
                g.translate(X, Y);
                g.setClip(-1000, -1000, 2000, 2000);
                g.setClip(this.xScroll, this.yScroll, wScroll, hScroll);
                g.translate(0, -cmy);
            }
        }
    }
    /// <summary>
    /// Draws the clan shop rows with the same detail layout as paintClansStatus. On touch with
    /// several pages, overshooting up to 50 pixels shows a text hint and beyond 50 shows the
    /// paintShukiren spinner, matching the 50-pixel threshold in moveCamera.
    /// </summary>
    private void paintShopClans(mGraphics g)
    {
        g.setClip(xScroll, yScroll, wScroll, hScroll);
        if (maxShopPage > 1 && CCanvas.isTouch)
        {
            if (cmy < -50)
            {
                CCanvas.paintShukiren(xScroll + wScroll / 2, yScroll + 30, g);
            }
            else if (cmy < 0)
            {
                mFont.tahoma_7_grey.drawString(g, L.getDown(), xScroll + wScroll / 2, yScroll + 15, 2);
            }
            else if (cmyLim >= 0)
            {
                if (cmy > cmyLim + 50)
                {
                    CCanvas.paintShukiren(xScroll + wScroll / 2, yScroll + hScroll - 30, g);
                }
                else if (cmy > cmyLim)
                {
                    mFont.tahoma_7_grey.drawString(g, L.getUp(), xScroll + wScroll / 2, yScroll + hScroll - 25, 2);
                }
            }
        }
        g.translate(0, -cmy);
        g.setColor(0);
        // Shown until clansShop has been received.
        if (clansShop == null)
        {
            mFont.tahoma_7_green2.drawString(g, L.pleaseWait(), xScroll + wScroll / 2, yScroll + hScroll / 2 - mFont.tahoma_7.getHeight() / 2, 2);
            return;
        }
        for (int i = 0; i < currentListLength; i++)
        {
            int xScroll = this.xScroll;
            int yScroll = this.yScroll + i * ITEM_HEIGHT;
            int iconW = 28;
            int rowH = ITEM_HEIGHT - 1;
            int textX = this.xScroll + iconW;
            int rowY = this.yScroll + i * ITEM_HEIGHT;
            int textW = wScroll - iconW;
            int fillH = ITEM_HEIGHT - 1;
            mFont font = mFont.tahoma_7_grey;
            if (i == selected)
            {
                fillH = ch;
                font = mFont.tahoma_7_yellow;
                g.setClip(2 + X, rowY, wScroll, rowH + deltaH);
            }
            if (i > selected)
            {
                yScroll += deltaH;
                rowY += deltaH;
            }
            g.setColor((i != selected) ? 11657202 : 24725);
            g.fillRect(2 + X, rowY, WIDTH_PANEL, fillH, true);
            // Rows past the end of clansShop get only the background fill.
            if (i >= clansShop.Length)
            {
                continue;
            }
            Item item = clansShop[i];
            if (item != null && item.template != null)
            {
                SmallImage.drawSmallImage(g, item.template.iconID, xScroll + iconW / 2 - ((item.quantity <= 1) ? 0 : 8), yScroll + rowH / 2, 0, 3, true);
                int textDx = ((item.template.type != 5) ? 0 : 7);
                font.drawString(g, clansShop[i].template.name + ((clansShop[i].level <= 0) ? string.Empty : (" +" + clansShop[i].level)), textX + textDx, rowY, 0);
                if (clansShop[i].itemOption != null)
                {
                    string optionString = clansShop[i].itemOption[1].getOptionString();
                    font.drawString(g, optionString, textX + textDx, rowY + 11, 0);
                }
                // The coin price goes on the right with its icon. When both prices exist, gold
                // appears on a second line only for the selected row. A gold-only item shows gold
                // on the first line.
                if (item.buyCoin > 0)
                {
                    mFont.tahoma_7_yellow.drawString(g, item.strbuyCoin, textX + textW - 22, rowY + 7, 1, mFont.tahoma_7_grey);
                    g.drawImage(coin, textX + textW - 19, rowY + 5, 0, true);
                    if (item.buyGold > 0 && selected == i)
                    {
                        mFont.tahoma_7_yellow.drawString(g, item.strbuyGold, textX + textW - 22, rowY + 22, 1, mFont.tahoma_7_grey);
                        g.drawImage(gold, textX + textW - 19, rowY + 21, 0, true);
                    }
                }
                else if (item.buyGold > 0)
                {
                    mFont.tahoma_7_yellow.drawString(g, item.strbuyGold, textX + textW - 22, rowY + 7, 1, mFont.tahoma_7_grey);
                    g.drawImage(gold, textX + textW - 19, rowY + 6, 0, true);
                }
                // The detail is drawn only when the selected row has an item with a template.
                if (i == selected)
                {
                    paintDetail2(g, 2 + X, rowY + ITEM_HEIGHT - 1);
                    g.translate(-g.getTranslateX(), -g.getTranslateY());
                    g.translate(-cmx, 0);
                    g.translate(X, Y);
                    g.setClip(-1000, -1000, 2000, 2000);
                    g.setClip(this.xScroll, this.yScroll, wScroll, hScroll);
                    g.translate(0, -cmy);
                }
            }
        }
    }
}
