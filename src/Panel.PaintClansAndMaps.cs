/*
 * Draws the Panel's scrolling list views: clan rankings and clan members, a clan screen with a tab
 * header, a three-slot combining list, map lists and filters, a money filter and a shop tab. It
 * also draws the detail box and command buttons under the selected row. The list views clip to the
 * scroll rectangle and translate by the scroll offset cmy (the clan views also translate by cmx),
 * then lay rows ITEM_HEIGHT apart. The selected row grows to height ch, and every later row moves
 * down by deltaH so the detail area fits. paintDetail2 draws that area and stores the button
 * layout in yCommand and dxCommand. After it returns, the caller rebuilds the translation and clip
 * before drawing the next row.
 */
using System;
using System.Linq;
using Assets.src.player;
using UnityEngine;

public partial class Panel : IActionListener {
    /// <summary>
    /// Has two modes chosen by topClanMember. When it is false, each row comes from the ranked
    /// topClans array. When it is true, each row comes from the member list. Row geometry,
    /// selection growth and the detail restore match the other list views.
    /// </summary>
    private void paintTopClans(mGraphics g) {
        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
        g.translate(-this.cmx, -this.cmy);
        g.setColor(0);
        // In clan mode this shows only the L.pleaseWait() text while topClans is null. It does the
        // same in either mode when topClans is empty, and then draws no rows.
        if ((this.topClans == null && !this.topClanMember) || (this.topClans != null && this.topClans.Length == 0)) {
            mFont.tahoma_7_green2.drawString(g, L.pleaseWait(), this.xScroll + this.wScroll / 2, this.yScroll + this.hScroll / 2 - mFont.tahoma_7.getHeight() / 2, 2, null);
            return;
        }
        // In member mode, nothing is drawn until member is set, so the rows below always read from
        // member here.
        if (this.member == null && this.topClanMember) {
            mFont.tahoma_7_green2.drawString(g, L.pleaseWait(), this.xScroll + this.wScroll / 2, this.yScroll + this.hScroll / 2 - mFont.tahoma_7.getHeight() / 2, 2, null);
            return;
        }
        // Each row's top is yScroll + i * ITEM_HEIGHT. For example, with ITEM_HEIGHT 30, row 2
        // starts 60 below yScroll. The first 24 pixels hold the icon, and text starts after that
        // column.
        for (int i = 0; i < this.currentListLength; i++) {
            int x = this.xScroll;
            int iconY = this.yScroll + i * this.ITEM_HEIGHT;
            int iconW = 24;
            int rowH = this.ITEM_HEIGHT - 1;
            int textX = this.xScroll + iconW;
            int rowY = this.yScroll + i * this.ITEM_HEIGHT;
            int textW = this.wScroll - iconW;
            int fillH = this.ITEM_HEIGHT - 1;
            // Culls rows before the deltaH shift is applied. A row is drawn only if its on-screen
            // top (rowY - cmy) is no more than one row above the scroll area and not below its
            // bottom edge.
            if (rowY - this.cmy <= this.yScroll + this.hScroll && rowY - this.cmy >= this.yScroll - this.ITEM_HEIGHT) {
                mFont font = mFont.tahoma_7_grey;
                mFont titleFont = mFont.tahoma_7b_dark;
                // The selected row fills to ch instead of ITEM_HEIGHT - 1. Its clip is narrowed to
                // the row plus deltaH, so the detail box drawn later stays inside it.
                if (i == this.selected) {
                    fillH = this.ch;
                    font = mFont.tahoma_7_yellow;
                    titleFont = mFont.tahoma_7b_yellow;
                    g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
                }
                // Rows after the selected one move down by deltaH. For example, with selected 1
                // and deltaH 40, row 3 is drawn at yScroll + 3 * ITEM_HEIGHT + 40.
                if (i > this.selected) {
                    iconY += this.deltaH;
                    rowY += this.deltaH;
                }
                // The background is chosen in priority order: the selected row, then the player's
                // own clan (clan mode only, and only when the player has a clan), then the first
                // three rows, then the default color.
                int bgColor;
                if (i == this.selected) {
                    bgColor = 24725;
                }
                else if (!this.topClanMember && CPlayer.myPlayer.clan != null && this.topClans[i].ID == CPlayer.myPlayer.clan.ID) {
                    bgColor = 5373951;
                }
                else if (i < 3) {
                    bgColor = 16759377;
                }
                else {
                    bgColor = 11657202;
                }
                // Member mode discards the own-clan and top-three colors, keeping only the
                // selected and default colors.
                if (this.topClanMember) {
                    bgColor = ((i != this.selected) ? 11657202 : 24725);
                }
                g.setColor(bgColor);
                // The fill starts at X + 2 and spans WIDTH_PANEL, not wScroll.
                g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
                if (!this.topClanMember) {
                    if (this.topClans != null) {
                        if (this.topClans.Length == 0) {
                            continue;
                        }
                        // A non-negative imgID is drawn as a small image centred in the icon
                        // column. A negative one is negated and used as an index into
                        // TabClanIcon.clanColor. For example, imgID -3 uses clanColor[3].
                        int imgID = this.topClans[i].imgID;
                        if (imgID >= 0) {
                            SmallImage.drawSmallImage(g, imgID, x + iconW / 2, iconY + rowH / 2, 0, 3, true);
                        }
                        else {
                            g.setColor(0);
                            // The 14×8 border is black unless the clan color itself is 0. In that
                            // case the border is white, so it still differs from the 12×6 fill
                            // drawn inside it.
                            if (Assets.src.player.TabClanIcon.clanColor[-this.topClans[i].imgID] == 0) {
                                g.setColor(16777215);
                            }
                            // The border rectangle starts one pixel left of and above the fill at
                            // rowY + 8, so it frames the fill on every side.
                            g.fillRect(x + iconW / 2 - 7 - 1, rowY - 1 + 8, 14, 8, true);
                            g.setColor(Assets.src.player.TabClanIcon.clanColor[-this.topClans[i].imgID]);
                            g.fillRect(x + iconW / 2 - 7, rowY + 8, 12, 6, true);
                        }
                        // The first line reads "rank.name" in the bold title font. The second line
                        // has the slogan followed by "..." on the left, and the level with its
                        // percent aligned right at textX + textW - 5.
                        titleFont.drawString(g, this.topClans[i].rank.ToString() + "." + this.topClans[i].name, textX + 5, rowY, 0, null);
                        font.drawString(g, this.topClans[i].sloganSplit + "...", textX + 5, rowY + 11, 0, null);
                        font.drawString(g, L.level() + string.Empty + this.topClans[i].level.ToString() + "+" + this.topClans[i].percent.ToString() + "%", textX + textW - 5, rowY + 11, mFont.RIGHT, null);
                    }
                }
                else {
                    // Reads from member when it is set, otherwise from myMember. Both lists are
                    // indexed by the row number directly.
                    Member member = (this.member == null) ? ((Member)this.myMember.elementAt(i)) : ((Member)this.member.elementAt(i));
                    // Stacks two parts: part 59 first, then the member's head part over it. Both
                    // use the pi entry at CPlayer.CharInfo[0][0][0] and apply that entry's dx/dy
                    // offsets to the icon origin.
                    Part part = CCanvas.parts[59];
                    SmallImage.drawSmallImage(g, (int)part.pi[CPlayer.CharInfo[0][0][0]].id, x + (int)part.pi[CPlayer.CharInfo[0][0][0]].dx, iconY + 3 + (int)part.pi[CPlayer.CharInfo[0][0][0]].dy, 0, 0, true);
                    part = CCanvas.parts[(int)member.head];
                    SmallImage.drawSmallImage(g, (int)part.pi[CPlayer.CharInfo[0][0][0]].id, x + (int)part.pi[CPlayer.CharInfo[0][0][0]].dx, iconY + 3 + (int)part.pi[CPlayer.CharInfo[0][0][0]].dy, 0, 0, true);
                    mFont nameFont = mFont.tahoma_7b_dark;
                    // The name color follows the role. Role 0 is red, role 1 green and role 2
                    // green2, and each turns white when selected. Any other role keeps the dark
                    // font, even when selected.
                    if (member.role == 0) {
                        nameFont = ((i != this.selected) ? mFont.tahoma_7b_red : mFont.tahoma_7b_white);
                    }
                    else if (member.role == 1) {
                        nameFont = ((i != this.selected) ? mFont.tahoma_7b_green : mFont.tahoma_7b_white);
                    }
                    else if (member.role == 2) {
                        nameFont = ((i != this.selected) ? mFont.tahoma_7b_green2 : mFont.tahoma_7b_white);
                    }
                    nameFont.drawString(g, member.name, textX + 5, rowY, 0, null);
                    font.drawString(g, member.powerPoint, textX + 5, rowY + 11, 0, null);
                    // Clan points followed by L.diem() are anchored right (anchor 1) at textX +
                    // textW - 3.
                    font.drawString(g, member.clanPoint.ToString() + " " + L.diem(), textX + textW - 3, rowY, 1, null);
                }
                // paintDetail2 and the narrowed row clip leave g in a state for the selected row.
                // This block first cancels whatever translation g holds. It then reapplies -cmx
                // and the panel origin X, Y, resets the clip to the scroll area, and reapplies
                // -cmy. Without this restore, later rows would be clipped to the selected row and
                // offset wrongly.
                if (i == this.selected) {
                    this.paintDetail2(g, 2 + this.X, rowY + this.ITEM_HEIGHT - 1);
                    g.translate(-g.getTranslateX(), -g.getTranslateY());
                    g.translate(-this.cmx, 0);
                    g.translate(this.X, this.Y);
                    g.setClip(-1000, -1000, 2000, 2000);
                    g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
                    g.translate(0, -this.cmy);
                }
            }
        }
    }
    /// <summary>
    /// Row 0 is a tab header built from clansOption. Row 1 is an info line. Rows from 2 on hold
    /// data from clans, the member list or ClanMessage.vMessage, depending on isSearchClan,
    /// isViewMember and isMessage in that priority. Data rows therefore read index j - 2.
    /// </summary>
    private void paintClans(mGraphics g) {
        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
        g.translate(-this.cmx, -this.cmy);
        g.setColor(0);
        // Centres the tab strip. For example, with 3 options, TAB_W 50 and wScroll 170, tabX =
        // xScroll + 85 - 75 = xScroll + 10.
        int tabX = this.xScroll + this.wScroll / 2 - this.clansOption.Length * Panel.TAB_W / 2;
        // A list length of 2 means only the header and info rows exist. In that case clanReport is
        // shown centred, 24 pixels below the middle of the scroll area.
        if (this.currentListLength == 2) {
            mFont.tahoma_7_green2.drawString(g, this.clanReport, this.xScroll + this.wScroll / 2, this.yScroll + 24 + this.hScroll / 2 - mFont.tahoma_7.getHeight() / 2, 2, null);
            // The clanEmpty lines are centred around the same middle point, 12 apart.
            if (this.isMessage && this.myMember.size() == 1) {
                for (int i = 0; i < L.clanEmpty().Length; i++) {
                    mFont.tahoma_7b_dark.drawString(g, L.clanEmpty()[i], this.xScroll + this.wScroll / 2, this.yScroll + 24 + this.hScroll / 2 - L.clanEmpty().Length * 12 / 2 + i * 12, mFont.CENTER);
                }
            }
        }
        for (int j = 0; j < this.currentListLength; j++) {
            int x = this.xScroll;
            int iconY = this.yScroll + j * this.ITEM_HEIGHT;
            int iconW = 24;
            int rowH = this.ITEM_HEIGHT - 1;
            int textX = this.xScroll + iconW;
            int rowY = this.yScroll + j * this.ITEM_HEIGHT;
            int textW = this.wScroll - iconW;
            int fillH = this.ITEM_HEIGHT - 1;
            if (rowY - this.cmy <= this.yScroll + this.hScroll && rowY - this.cmy >= this.yScroll - this.ITEM_HEIGHT) {
                // A tab is highlighted only when it is cSelected and the header row itself is
                // selected. Each tab is 23 high with a 1-pixel gap after it.
                if (j == 0) {
                    for (int k = 0; k < this.clansOption.Length; k++) {
                        g.setColor((k == this.cSelected && j == this.selected) ? 24725 : 11657202);
                        g.fillRect(tabX + k * Panel.TAB_W, rowY, Panel.TAB_W - 1, 23, true);
                        // Each tab's label is a string array whose lines are stacked 11 apart from
                        // yScroll. That is the header row's top, since j is 0 here.
                        for (int l = 0; l < this.clansOption[k].Length; l++) {
                            ((k != this.cSelected || j != this.selected) ? mFont.tahoma_7_grey : mFont.tahoma_7_white).drawString(g, this.clansOption[k][l], tabX + k * Panel.TAB_W + Panel.TAB_W / 2, this.yScroll + l * 11, mFont.CENTER, null);
                        }
                    }
                }
                else if (j == 1) {
                    // The info row fills the full scroll width. clanInfo goes on the left, and in
                    // member view the L.diem() column heading goes on the right.
                    g.setColor((j == this.selected) ? 24725 : 11657202);
                    g.fillRect(this.xScroll, rowY, this.wScroll, fillH, true);
                    if (this.clanInfo != null) {
                        ((j != this.selected) ? mFont.tahoma_7b_dark : mFont.tahoma_7b_white).drawString(g, this.clanInfo, this.xScroll + 5, rowY + 6, mFont.LEFT, null);
                    }
                    if (this.isViewMember) {
                        ((j != this.selected) ? mFont.tahoma_7b_dark : mFont.tahoma_7b_white).drawString(g, L.diem(), this.xScroll + this.wScroll - 5, rowY + 6, mFont.RIGHT, null);
                    }
                }
                else {
                    mFont font = mFont.tahoma_7_grey;
                    if (j == this.selected) {
                        fillH = this.ch;
                        font = mFont.tahoma_7_yellow;
                        g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
                    }
                    if (j > this.selected) {
                        iconY += this.deltaH;
                        rowY += this.deltaH;
                    }
                    g.setColor((j != this.selected) ? 11657202 : 24725);
                    g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
                    // Search mode reads clans[j - 2]. Null entries leave a plain background.
                    // Otherwise the row draws the icon, name, slogan and a "current/max" member
                    // count aligned right.
                    if (this.isSearchClan) {
                        if (this.clans != null) {
                            if (this.clans.Length == 0) {
                                continue;
                            }
                            if (this.clans[j - 2] != null) {
                                int imgID = this.clans[j - 2].imgID;
                                if (imgID >= 0) {
                                    SmallImage.drawSmallImage(g, imgID, x + iconW / 2, iconY + rowH / 2, 0, 3, true);
                                }
                                else {
                                    g.setColor(0);
                                    if (Assets.src.player.TabClanIcon.clanColor[-this.clans[j - 2].imgID] == 0) {
                                        g.setColor(16777215);
                                    }
                                    g.fillRect(x + iconW / 2 - 7 - 1, rowY - 1 + 8, 14, 8, true);
                                    g.setColor(Assets.src.player.TabClanIcon.clanColor[-this.clans[j - 2].imgID]);
                                    g.fillRect(x + iconW / 2 - 7, rowY + 8, 12, 6, true);
                                }
                                font.drawString(g, this.clans[j - 2].name, textX + 5, rowY, 0, null);
                                font.drawString(g, this.clans[j - 2].slogan, textX + 5, rowY + 11, 0, null);
                                font.drawString(g, this.clans[j - 2].currMember.ToString() + "/" + this.clans[j - 2].maxMember.ToString(), textX + textW - 5, rowY, mFont.RIGHT, null);
                            }
                        }
                    }
                    else if (this.isViewMember) {
                        // Uses the same member source, icon stack and role colors as
                        // paintTopClans. The second line is prefixed with L.experience(), and the
                        // points go through CRes.formatNumber.
                        Member member = (this.member == null) ? ((Member)this.myMember.elementAt(j - 2)) : ((Member)this.member.elementAt(j - 2));
                        Part part = CCanvas.parts[59];
                        SmallImage.drawSmallImage(g, (int)part.pi[CPlayer.CharInfo[0][0][0]].id, x + (int)part.pi[CPlayer.CharInfo[0][0][0]].dx, iconY + 3 + (int)part.pi[CPlayer.CharInfo[0][0][0]].dy, 0, 0, true);
                        part = CCanvas.parts[(int)member.head];
                        SmallImage.drawSmallImage(g, (int)part.pi[CPlayer.CharInfo[0][0][0]].id, x + (int)part.pi[CPlayer.CharInfo[0][0][0]].dx, iconY + 3 + (int)part.pi[CPlayer.CharInfo[0][0][0]].dy, 0, 0, true);
                        mFont nameFont = mFont.tahoma_7b_dark;
                        if (member.role == 0) {
                            nameFont = ((j != this.selected) ? mFont.tahoma_7b_red : mFont.tahoma_7b_white);
                        }
                        else if (member.role == 1) {
                            nameFont = ((j != this.selected) ? mFont.tahoma_7b_green : mFont.tahoma_7b_white);
                        }
                        else if (member.role == 2) {
                            nameFont = ((j != this.selected) ? mFont.tahoma_7b_green2 : mFont.tahoma_7b_white);
                        }
                        nameFont.drawString(g, member.name, textX + 5, rowY, 0, null);
                        font.drawString(g, L.experience() + ": " + member.powerPoint, textX + 5, rowY + 11, 0, null);
                        font.drawString(g, CRes.formatNumber(member.clanPoint), textX + textW - 3, rowY, 1, null);
                    }
                    else if (this.isMessage && ClanMessage.vMessage.size() != 0) {
                        ClanMessage clanMessage = (ClanMessage)ClanMessage.vMessage.elementAt(j - 2);
                        clanMessage.paint(g, x, iconY, j == this.selected);
                        if (clanMessage.option != null) {
                            int btnX = this.xScroll + this.wScroll - 2 - clanMessage.option.Length * 40;
                            for (int m = 0; m < clanMessage.option.Length; m++) {
                                // Only the option at cSelected in the selected row uses the
                                // focused button image. Every other button uses imgLbtn2.
                                if (j == this.selected) {
                                    if (m == this.cSelected) {
                                        g.drawImage(GameScr.imgLbtnFocus2, btnX + m * 40 + 20, rowY + fillH / 2, 3, true);
                                        mFont.tahoma_7_grey.drawString(g, clanMessage.option[m], btnX + m * 40 + 20, rowY + 6, mFont.CENTER, null);
                                    }
                                    else {
                                        g.drawImage(GameScr.imgLbtn2, btnX + m * 40 + 20, rowY + fillH / 2, 3, true);
                                        mFont.tahoma_7_grey.drawString(g, clanMessage.option[m], btnX + m * 40 + 20, rowY + 6, mFont.CENTER, null);
                                    }
                                }
                                else {
                                    g.drawImage(GameScr.imgLbtn2, btnX + m * 40 + 20, rowY + fillH / 2, 3, true);
                                    mFont.tahoma_7_grey.drawString(g, clanMessage.option[m], btnX + m * 40 + 20, rowY + 6, mFont.CENTER, null);
                                }
                            }
                        }
                    }
                    // Same restore as in paintTopClans. It puts the translation and the
                    // scroll-area clip back before the next row.
                    if (j == this.selected) {
                        this.paintDetail2(g, 2 + this.X, rowY + this.ITEM_HEIGHT - 1);
                        g.translate(-g.getTranslateX(), -g.getTranslateY());
                        g.translate(-this.cmx, 0);
                        g.translate(this.X, this.Y);
                        g.setClip(-1000, -1000, 2000, 2000);
                        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
                        g.translate(0, -this.cmy);
                    }
                }
            }
        }
        // Ends with the translation reset to zero for whatever the caller draws next.
        this.paintScrollArrow(g);
    }
    /// <summary>
    /// Removes the current translation by translating by its negation. The clip is left unchanged.
    /// </summary>
    private void paintScrollArrow(mGraphics g) {
        g.translate(-g.getTranslateX(), -g.getTranslateY());
    }
    /// <summary>
    /// Lists the slots of CPlayer.arrItemGhepNgoc for ghepListLength() rows. Unlike the clan views,
    /// it does no visibility culling and no cmx translation. An empty slot shows the fixed label
    /// for its row index.
    /// </summary>
    private void paintGhepNgoc(mGraphics g) {
        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
        g.translate(0, -this.cmy);
        g.setColor(0);
        for (int i = 0; i < this.ghepListLength(); i++) {
            int x = this.xScroll;
            int iconY = this.yScroll + i * this.ITEM_HEIGHT;
            int iconW = 32;
            int rowH = this.ITEM_HEIGHT - 1;
            int textX = this.xScroll + iconW;
            int rowY = this.yScroll + i * this.ITEM_HEIGHT;
            int fillH = this.ITEM_HEIGHT - 1;
            mFont font = mFont.tahoma_7_grey;
            if (i == this.selected) {
                fillH = this.ch;
                font = mFont.tahoma_7b_white;
                g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
            }
            if (i > this.selected) {
                iconY += this.deltaH;
                rowY += this.deltaH;
            }
            g.setColor((i != this.selected) ? 11657202 : 24725);
            g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
            if (CPlayer.arrItemGhepNgoc[i] != null) {
                SmallImage.drawSmallImage(g, (int)CPlayer.arrItemGhepNgoc[i].template.iconID, x + iconW / 2, iconY + rowH / 2, 0, 3, true);
                // Items of template type 5 have their name moved 7 pixels right.
                int nameOffset = (CPlayer.arrItemGhepNgoc[i].template.type == 5) ? 7 : 0;
                // The level suffix " +N" is added only when the level is above 0. For example,
                // level 2 gives "name +2".
                font.drawString(g, CPlayer.arrItemGhepNgoc[i].template.name + ((CPlayer.arrItemGhepNgoc[i].level <= 0) ? string.Empty : (" +" + CPlayer.arrItemGhepNgoc[i].level.ToString())), textX + 5 + nameOffset, rowY + 5, 0, null);
                // The quantity is drawn over the icon only when it is greater than 1.
                if (CPlayer.arrItemGhepNgoc[i].quantity > 1) {
                    mFont.tahoma_7_yellow.drawString(g, CPlayer.arrItemGhepNgoc[i].quantity.ToString() + string.Empty, x + 21, iconY + 10, 0, mFont.tahoma_7_grey);
                }
            }
            else {
                string[] labels = new string[]
                {
                    "Ô ngọc (cần 5 viên cùng loại)",
                    "Ô Đá may mắn (không bắt buộc)",
                    "Ô Bảo hiểm (không bắt buộc)"
                };
                mFont.tahoma_7b_dark.drawString(g, labels[i], this.xScroll + (this.wScroll >> 1), rowY + 5, 2, null);
            }
            // paintDetail3 receives the row's top and the slot's item, which may be null. This
            // view does not reset the translation afterwards as the others do.
            if (i == this.selected) {
                this.paintDetail3(g, rowY, CPlayer.arrItemGhepNgoc[i]);
            }
        }
        // The help drawing comes last, after all rows, with the list's translation still applied.
        this.paintNhapNgocHelp(g);
    }
    /// <summary>
    /// Lists entries of MM.mapFiles. When PrepareScr.currLevel is 4, row i shows entry size -
    /// bossCount + i. Otherwise it shows entry i.
    /// </summary>
    private void paintMap(mGraphics g) {
        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
        g.translate(0, -this.cmy);
        g.setColor(0);
        for (int i = 0; i < this.currentListLength; i++) {
            int rowH = this.ITEM_HEIGHT - 1;
            int rowY = this.yScroll + i * this.ITEM_HEIGHT;
            int fillH = this.ITEM_HEIGHT - 1;
            mFont font = mFont.tahoma_7_grey;
            if (i == this.selected) {
                fillH = this.ch;
                font = mFont.tahoma_7_yellow;
                g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
            }
            if (i > this.selected) {
                rowY += this.deltaH;
            }
            g.setColor((i != this.selected) ? 11657202 : 24725);
            g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
            // bossCount counts the maps whose name starts with "Boss", and it is recounted for
            // every row. For example, with 20 maps of which 4 match and currLevel 4, row 0 shows
            // entry 16.
            int bossCount = 0;
            for (int j = 0; j < MM.mapFiles.size(); j++) {
                if (((MapFile)MM.mapFiles.elementAt(j)).mapName.StartsWith("Boss")) {
                    bossCount++;
                }
            }
            MapFile mapFile = (MapFile)MM.mapFiles.elementAt((PrepareScr.currLevel == 4) ? (MM.mapFiles.size() - bossCount + i) : i);
            font.drawString(g, mapFile.mapName, this.xScroll + 5, rowY + 5, 0, null);
            // Builds the size text from width and height. For example, mapW 40 and mapH 30 give
            // "40m x30m", aligned right 5 pixels from the scroll edge.
            font.drawString(g, string.Concat(new object[]
            {
                mapFile.mapW,
                "m x",
                mapFile.mapH,
                "m"
            }), this.xScroll + this.wScroll - 5, rowY + 5, 1, null);
            // Same restore after the detail area. For type 17, paintDetail2 shows a preview of
            // this row's map.
            if (i == this.selected) {
                this.paintDetail2(g, 2 + this.X, rowY + this.ITEM_HEIGHT - 1);
                g.translate(-g.getTranslateX(), -g.getTranslateY());
                g.translate(-this.cmx, 0);
                g.translate(this.X, this.Y);
                g.setClip(-1000, -1000, 2000, 2000);
                g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
                g.translate(0, -this.cmy);
            }
        }
    }
    /// <summary>
    /// Row i maps directly to MM.mapFiles[i]. The selected row only changes font: it keeps the
    /// normal fill height and clip. Rows after it still move down by deltaH.
    /// </summary>
    private void paintMapFilter(mGraphics g) {
        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
        g.translate(0, -this.cmy);
        g.setColor(0);
        for (int i = 0; i < this.currentListLength; i++) {
            int x = this.xScroll;
            int iconY = this.yScroll + i * this.ITEM_HEIGHT;
            int rowY = this.yScroll + i * this.ITEM_HEIGHT;
            int fillH = this.ITEM_HEIGHT - 1;
            mFont font = mFont.tahoma_7_grey;
            if (i == this.selected) {
                font = mFont.tahoma_7_yellow;
            }
            if (i > this.selected) {
                iconY += this.deltaH;
                rowY += this.deltaH;
            }
            g.setColor((i != this.selected) ? 11657202 : 24725);
            g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
            MapFile mapFile = (MapFile)MM.mapFiles.elementAt(i);
            // The check mark is the top-left 12 × 14 region of imgIcon, drawn
            // only for maps marked in the filter.
            if (mapFile.isCheckFilter) {
                g.drawRegion(Panel.imgIcon, 0, 0, 12, 14, 0, x + 10, iconY + 11, 3, true);
            }
            font.drawString(g, mapFile.mapName, this.xScroll + 20, rowY + 5, 0, null);
            font.drawString(g, string.Concat(new object[]
            {
                mapFile.mapW,
                "m x",
                mapFile.mapH,
                "m"
            }), this.xScroll + this.wScroll - 5, rowY + 5, 1, null);
        }
    }
    /// <summary>
    /// Same layout as paintMapFilter. Each row's check state comes from isCheckMoneyFilter[i] and
    /// its label from strMoney[i], so both arrays need at least currentListLength entries.
    /// </summary>
    private void paintMoneyFilter(mGraphics g) {
        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
        g.translate(0, -this.cmy);
        g.setColor(0);
        for (int i = 0; i < this.currentListLength; i++) {
            int x = this.xScroll;
            int iconY = this.yScroll + i * this.ITEM_HEIGHT;
            int rowY = this.yScroll + i * this.ITEM_HEIGHT;
            int fillH = this.ITEM_HEIGHT - 1;
            mFont font = mFont.tahoma_7_grey;
            if (i == this.selected) {
                font = mFont.tahoma_7_yellow;
            }
            if (i > this.selected) {
                iconY += this.deltaH;
                rowY += this.deltaH;
            }
            g.setColor((i != this.selected) ? 11657202 : 24725);
            g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
            if (this.isCheckMoneyFilter[i]) {
                g.drawRegion(Panel.imgIcon, 0, 0, 12, 14, 0, x + 10, iconY + 11, 3, true);
            }
            font.drawString(g, Panel.strMoney[i], this.xScroll + 20, rowY + 5, 0, null);
        }
    }
    /// <summary>
    /// Spreads the command buttons, each 42 wide, evenly across W. For example, with W 170 and 2
    /// commands, dxCommand = (170 - 84) / 3 = 28, and the buttons start at 28 and 98. The buttons
    /// are drawn at the yCommand set by the caller. Nothing is drawn when command is null or empty.
    /// </summary>
    private void paintCommandInDetails(mGraphics g, int cx, int cy) {
        if (this.command == null) {
            return;
        }
        int count = this.command.size();
        if (count == 0) {
            return;
        }
        this.dxCommand = (this.W - count * 42) / (count + 1);
        int cmdX = this.dxCommand;
        for (int i = 0; i < count; i++) {
            // The button at indexCommand uses tabshop1, and all others use tabshop0.
            if (i == this.indexCommand) {
                g.drawImage(Panel.tabshop1, cmdX, this.yCommand, 0, false);
            }
            else {
                g.drawImage(Panel.tabshop0, cmdX, this.yCommand, 0, false);
            }
            // A one-line label is drawn centred vertically; longer labels are stacked
            // 10 apart.
            if (this.splitCommand[i].Length == 1) {
                // Labels are centred 21 pixels into the button, which is half of its 42-pixel
                // width.
                mFont.tahoma_7.drawString(g, this.splitCommand[i][0], cmdX + 21, this.yCommand + 8, 2, null);
            }
            else {
                for (int j = 0; j < this.splitCommand[i].Length; j++) {
                    mFont.tahoma_7.drawString(g, this.splitCommand[i][j], cmdX + 21, this.yCommand + j * 10 + 2, 2, null);
                }
            }
            cmdX = cmdX + this.dxCommand + 42;
        }
    }
    /// <summary>
    /// When flagSocket is set, everything moves 10 pixels lower. Nothing is drawn unless isDetail
    /// is set. Type 11 draws nothing, type 17 draws a map preview, and other types draw des1 text
    /// lines followed by command buttons.
    /// </summary>
    private void paintDetail2(mGraphics g, int cx, int cy) {
        if (this.flagSocket) {
            cy += 10;
        }
        if (!this.isDetail) {
            return;
        }
        int panelType = this.type;
        switch (panelType) {
            case 11: {
                return;
            }
            case 17: {
                // Picks the map with the same boss-offset arithmetic as paintMap, so the preview
                // matches the selected row.
                int bossCount = 0;
                for (int i = 0; i < MM.mapFiles.size(); i++) {
                    if (((MapFile)MM.mapFiles.elementAt(i)).mapName.StartsWith("Boss")) {
                        bossCount++;
                    }
                }
                MapFile mapFile = (MapFile)MM.mapFiles.elementAt((PrepareScr.currLevel == 4) ? (MM.mapFiles.size() - bossCount + this.selected) : this.selected);
                // A 100×50 popup is centred on the panel width. The clip is then inset by 2 pixels
                // so the map icon cannot draw over the popup's border.
                Panel.paintPopUp(g, cx + (this.W >> 1) - 50, cy, 100, 50, 16777215, false);
                g.setClip(cx + (this.W >> 1) - 48, cy + 2, 96, 46);
                SmallImage.drawSmallImage(g, mapFile.iconID, cx + (this.W >> 1), cy + 25, 0, 3, false);
                // Restores the clip to the scroll area, with its top offset by cmy, the same
                // amount the list views translate by.
                g.setClip(this.xScroll, this.yScroll + this.cmy, this.wScroll, this.hScroll);
                // The buttons sit 62 below the detail top, 12 below the 50-high popup.
                this.yCommand = cy + 62;
                this.paintCommandInDetails(g, cx, this.yCommand);
                return;
            }
            default: {
                if (this.des1 == null) {
                    break;
                }
                int top = cy;
                int boxW = this.sayWidth + 2;
                // When the detail origin is not positive on either axis, neither the text nor the
                // buttons are drawn.
                if (cx <= 0 || top <= 0) {
                    break;
                }
                int padY = 3;
                int lastColor = -1;
                for (int j = 0; j < this.des1.Length; j++) {
                    // A line starting with "--" becomes a 1-pixel white rule, inset 10 pixels on
                    // each side of the box.
                    if (this.des1[j].StartsWith("--")) {
                        g.setColor(16777215);
                        g.fillRect(cx + 10, cy + padY + j * 12 + 6, boxW - 20, 1, true);
                    }
                    else {
                        mFont font = mFont.tahoma_7;
                        int align = 2;
                        string text = this.des1[j];
                        int colorIndex = 0;
                        // A line starting with "|" carries its own style. When the split yields
                        // three parts, part 1 is the color index and part 2 is the text. When it
                        // yields four parts, part 2 is an alignment and part 3 is the text. A
                        // non-numeric color or alignment makes int.Parse throw.
                        if (this.des1[j].StartsWith("|")) {
                            string[] parts = CRes.split(this.des1[j], "|", 0);
                            if (parts.Length == 3) {
                                text = parts[2];
                            }
                            if (parts.Length == 4) {
                                text = parts[3];
                                align = int.Parse(parts[2]);
                            }
                            colorIndex = int.Parse(parts[1]);
                            lastColor = colorIndex;
                        }
                        else {
                            // Lines without a leading "|" reuse the last color seen. Before any
                            // styled line, lastColor is -1, which selects plain tahoma_7.
                            colorIndex = lastColor;
                        }
                        // Indexes not listed here, such as 6, keep the tahoma_7 font set at the
                        // top of the loop.
                        switch (colorIndex) {
                            case -1: {
                                font = mFont.tahoma_7;
                                break;
                            }
                            case 0: {
                                font = mFont.tahoma_7_white;
                                break;
                            }
                            case 1: {
                                font = mFont.tahoma_7b_green;
                                break;
                            }
                            case 2: {
                                font = mFont.tahoma_7b_blue;
                                break;
                            }
                            case 3: {
                                font = mFont.tahoma_7_yellow;
                                break;
                            }
                            case 4: {
                                font = mFont.tahoma_7_green;
                                break;
                            }
                            case 5: {
                                font = mFont.tahoma_7_blue;
                                break;
                            }
                            case 7: {
                                font = mFont.tahoma_7b_red;
                                break;
                            }
                            case 8: {
                                font = mFont.tahoma_7b_yellow;
                                break;
                            }
                        }
                        int offsetY = 0;
                        // With align 1, the text is anchored right at cx + sayWidth - 10. With
                        // align 2, it is centred at cx + sayWidth / 2. Any other value anchors
                        // left at cx + 10. offsetY is always 0.
                        if (align != 1) {
                            if (align != 2) {
                                font.drawString(g, text, cx + 10, cy + padY + j * 12 - offsetY, align, null);
                            }
                            else {
                                font.drawString(g, text, cx + this.sayWidth / 2, cy + padY + j * 12 - offsetY, align, null);
                            }
                        }
                        else {
                            font.drawString(g, text, cx + this.sayWidth - 10, cy + padY + j * 12 - offsetY, align, null);
                        }
                    }
                }
                // Buttons sit 8 below the last description line. Each line takes 12.
                this.yCommand = cy + this.des1.Length * 12 + 8;
                // Spaces the buttons across boxW = sayWidth + 2, starting from cx. For example,
                // with sayWidth 168 and 2 commands, dxCommand = (170 - 84) / 3 = 28, so the
                // buttons start at cx + 28 and cx + 98.
                int count = this.command.size();
                this.dxCommand = (boxW - count * 42) / (count + 1);
                int cmdX = cx + this.dxCommand;
                for (int k = 0; k < count; k++) {
                    // In the achievement view, btnCannotPress draws every button with tabshop2,
                    // whatever indexCommand is.
                    if (this.type == Panel.TYPE_ACHIEVEMENT) {
                        if (this.btnCannotPress) {
                            g.drawImage(Panel.tabshop2, cmdX, this.yCommand, 0, true);
                        }
                        else if (k == this.indexCommand) {
                            g.drawImage(Panel.tabshop1, cmdX, this.yCommand, 0, true);
                        }
                        else {
                            g.drawImage(Panel.tabshop0, cmdX, this.yCommand, 0, true);
                        }
                    }
                    else if (k == this.indexCommand) {
                        g.drawImage(Panel.tabshop1, cmdX, this.yCommand, 0, true);
                    }
                    else {
                        g.drawImage(Panel.tabshop0, cmdX, this.yCommand, 0, true);
                    }
                    if (this.splitCommand[k].Length == 1) {
                        mFont.tahoma_7.drawString(g, this.splitCommand[k][0], cmdX + 21, this.yCommand + 8, 2, null);
                    }
                    else {
                        for (int l = 0; l < this.splitCommand[k].Length; l++) {
                            mFont.tahoma_7.drawString(g, this.splitCommand[k][l], cmdX + 21, this.yCommand + l * 10 + 2, 2, null);
                        }
                    }
                    cmdX = cmdX + this.dxCommand + 42;
                }
                break;
            }
        }
    }
    /// <summary>
    /// Draws the current tab of CPlayer.arrItemShop. On touch screens, when this is the active
    /// panel and the tab has more than one page, it first draws pull hints before the -cmy
    /// translation, so they stay fixed to the scroll area.
    /// </summary>
    private void paintShopEquip(mGraphics g) {
        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
        if (object.Equals(CCanvas.panel, this) && Panel.maxPageShop[this.currentTabIndex] > 1 && CCanvas.isTouch) {
            // Pulling above the top shows the L.getDown() text once cmy is negative, and
            // paintShukiren once cmy passes -50. The bottom uses the same steps past cmyLim, and
            // is checked only when cmyLim is not negative.
            if (this.cmy < -50) {
                CCanvas.paintShukiren(this.xScroll + this.wScroll / 2, this.yScroll + 30, g);
            }
            else if (this.cmy < 0) {
                mFont.tahoma_7_grey.drawString(g, L.getDown(), this.xScroll + this.wScroll / 2, this.yScroll + 15, 2, null);
            }
            else if (this.cmyLim >= 0) {
                if (this.cmy > this.cmyLim + 50) {
                    CCanvas.paintShukiren(this.xScroll + this.wScroll / 2, this.yScroll + this.hScroll - 30, g);
                }
                else if (this.cmy > this.cmyLim) {
                    mFont.tahoma_7_grey.drawString(g, L.getUp(), this.xScroll + this.wScroll / 2, this.yScroll + this.hScroll - 25, 2, null);
                }
            }
        }
        g.translate(0, -this.cmy);
        g.setColor(0);
        // An empty or missing tab stops here, after the pull hints and before any rows.
        if (CPlayer.arrItemShop[this.currentTabIndex] == null || CPlayer.arrItemShop[this.currentTabIndex].Length == 0) {
            return;
        }
        for (int i = 0; i < this.currentListLength; i++) {
            int x = this.xScroll;
            int iconY = this.yScroll + i * this.ITEM_HEIGHT;
            int iconW = 28;
            int rowH = this.ITEM_HEIGHT - 1;
            int textX = this.xScroll + iconW;
            int rowY = this.yScroll + i * this.ITEM_HEIGHT;
            int textW = this.wScroll - iconW;
            int fillH = this.ITEM_HEIGHT - 1;
            mFont font = mFont.tahoma_7_grey;
            if (i == this.selected) {
                fillH = this.ch;
                font = mFont.tahoma_7_yellow;
                g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
            }
            if (i > this.selected) {
                iconY += this.deltaH;
                rowY += this.deltaH;
            }
            g.setColor((i != this.selected) ? 11657202 : 24725);
            g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
            // Rows past the end of the item array get only a background fill.
            if (i < CPlayer.arrItemShop[this.currentTabIndex].Length) {
                Item item = CPlayer.arrItemShop[this.currentTabIndex][i];
                if (item != null && item.template != null) {
                    sbyte itemType = item.template.type;
                    // Type 5 items move the icon 5 pixels right and the name 12 pixels right in
                    // total.
                    int iconOffset = (itemType == 5) ? 5 : 0;
                    SmallImage.drawSmallImage(g, (int)item.template.iconID, x + iconW / 2 + iconOffset, iconY + rowH / 2, 0, 3, true);
                    int nameOffset = (item.template.type == 5) ? 7 : 0;
                    font.drawString(g, item.template.name, textX + 5 + nameOffset + ((item.template.type == 5) ? 5 : 0), rowY + 5, 0, null);
                    if (item.quantity > 0) {
                        mFont.tahoma_7_yellow.drawString(g, item.quantity.ToString() + string.Empty, x + 23, iconY + 10, 0, mFont.tahoma_7_grey);
                    }
                    // A coin price takes the first line. A gold price is added on a second line
                    // only for the selected row. A gold-only price uses the first line.
                    if (item.buyCoin > 0) {
                        mFont.tahoma_7_yellow.drawString(g, item.strbuyCoin, textX + textW - 22, rowY + 7, 1, mFont.tahoma_7_grey);
                        g.drawImage(Panel.coin, textX + textW - 19, rowY + 5, 0, true);
                        if (item.buyGold > 0 && this.selected == i) {
                            mFont.tahoma_7_yellow.drawString(g, item.strbuyGold, textX + textW - 22, rowY + 22, 1, mFont.tahoma_7_grey);
                            g.drawImage(Panel.gold, textX + textW - 19, rowY + 21, 0, true);
                        }
                    }
                    else if (item.buyGold > 0) {
                        mFont.tahoma_7_yellow.drawString(g, item.strbuyGold, textX + textW - 22, rowY + 7, 1, mFont.tahoma_7_grey);
                        g.drawImage(Panel.gold, textX + textW - 19, rowY + 6, 0, true);
                    }
                    // The detail area and the restore run only when the selected row holds an item
                    // with a template.
                    if (i == this.selected) {
                        this.paintDetail2(g, 2 + this.X, rowY + this.ITEM_HEIGHT - 1);
                        g.translate(-g.getTranslateX(), -g.getTranslateY());
                        g.translate(-this.cmx, 0);
                        g.translate(this.X, this.Y);
                        g.setClip(-1000, -1000, 2000, 2000);
                        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
                        g.translate(0, -this.cmy);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Draws the animation frame at the given point. It does not change the clip or translation.
    /// </summary>
    private void paintSocketing(mGraphics g, int x, int y) {
        // Swaps between the two hammer frames on gameTick. In each cycle of 12 ticks,
        // the first 6 ticks show bua1 and the rest show bua0 at its own offset.
        if (CCanvas.gameTick % 12 < 6) {
            g.drawImage(Panel.bua1, x, y, 0, true);
            return;
        }
        g.drawImage(Panel.bua0, x - 10, y + 8, 0, true);
    }
}
