/*
 * Draws the Panel's tab strip, info strip, pop-up frames, stats and multi-line text, and runs its
 * per-frame update. paintTab and paintTopInfo switch on the panel type to fill the top 30-pixel
 * band and the 28-pixel strip under it. For some types and tabs they hand off to the clan,
 * clan-shop or trade painters. Each frame, update eases the detail height toward its target,
 * counts down the touch highlight and moves the camera. When the waitToPerform countdown reaches
 * zero, it sends the selection to a doFire method chosen by type and tab. The doFire methods shown
 * here build the command list and detail for the selected clan, clan-shop, clan-status or item
 * entry. hide resets pointer state and clears panel2, except that it steps back from a top-clan
 * member list instead of closing.
 */
using Assets.src.player;
using Assets.src.rpg;
using System;
using UnityEngine;

public partial class Panel : IActionListener
{
    /// <summary>
    /// Draws help text under a list of rows items: a 1-pixel separator, then each non-empty entry
    /// of lines wrapped to the scroll width minus 12. Wrapped pieces are 12 pixels apart, with 2
    /// more after each entry, so an entry that wraps into two pieces moves fy down 26. Empty
    /// entries are skipped and leave no gap.
    /// </summary>
    private void paintKhamHelp(mGraphics g, int rows, string[] lines)
    {
        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
        // The separator sits 8 pixels below the last row, and the text starts 8 pixels below the
        // separator.
        int fy = this.yScroll + rows * this.ITEM_HEIGHT + 8;
        g.setColor(3569919);
        g.fillRect(this.xScroll + 4, fy, this.wScroll - 8, 1, false);
        fy += 8;
        for (int i = 0; i < lines.Length; i++)
        {
            if (!lines[i].Equals(""))
            {
                string[] wrapped = mFont.tahoma_7_white.splitFontArray(lines[i], (int)(this.wScroll - 12f));
                for (int j = 0; j < wrapped.Length; j++)
                {
                    mFont.tahoma_7_white.drawString(g, wrapped[j], this.xScroll + 6, fy, 0);
                    fy += 12;
                }
                fy += 2;
            }
        }
    }

    /// <summary>
    /// Draws one 14-pixel slot per socket, starting at X + 45, only when the detail view is open
    /// and the item has sockets. It then draws paintDetail2 one row lower and puts the graphics
    /// back into scrolled-list coordinates.
    /// </summary>
    private void paintDetail3(mGraphics g, int y, Item item)
    {
        int x = this.X + 45;
        if (this.isDetail && item != null && item.nSocket > 0)
        {
            for (int i = 0; i < item.nSocket; i++)
            {
                // Sockets with an index below the gem count show that gem's image, and the rest
                // show the empty socket. For example, 3 sockets holding 1 gem draw the gem at x
                // and empty sockets at x + 14 and x + 28.
                if (i < item.gems.size())
                {
                    // The image id is parsed from each element's string form, so int.Parse throws
                    // FormatException if a gem entry does not print as an integer.
                    int id = int.Parse(item.gems.elementAt(i).ToString());
                    SmallImage.drawSmallImage(g, id, x, y + 18, 0, 0, true);
                }
                else
                {
                    g.drawImage(Panel.socket, x, y + 18, 0, false);
                }
                x += 14;
            }
        }
        this.paintDetail2(g, 2 + this.X, y + this.ITEM_HEIGHT - 1);
        // Undoes whatever translation is in effect by translating by its negation, then reapplies
        // the -cmx shift, the panel origin, the scroll clip and the -cmy scroll. Later list
        // drawing therefore lands in the same place whatever paintDetail2 did.
        g.translate(-g.getTranslateX(), -g.getTranslateY());
        g.translate(-this.cmx, 0);
        g.translate(this.X, this.Y);
        g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
        g.translate(0, -this.cmy);
    }

    /// <summary>
    /// Fills three nested rectangles, each inset 1 pixel from the last, giving two 1-pixel border
    /// rings around the inner fill. w and h must be at least 5 for the inner fill to be visible.
    /// </summary>
    private void paintFrameSimple(int x, int y, int w, int h, mGraphics g)
    {
        g.setColor(16498);
        g.fillRect(x, y, w, h, false);
        g.setColor(29357);
        g.fillRect(x + 1, y + 1, w - 2, h - 2, false);
        g.setColor(7852020);
        g.fillRect(x + 2, y + 2, w - 4, h - 4, false);
    }

    /// <summary>
    /// Draws only on tab 0. With no clan it shows a single message; otherwise it picks one of three
    /// layouts: a clan message, the member-view header or the name and slogan.
    /// </summary>
    private void paintClanInfo(mGraphics g)
    {
        if (currentTabIndex != 0) return;

        if (CPlayer.myPlayer.clan == null)
        {
            mFont.tahoma_7b_white.drawString(g, L.not_join_clan(), this.wScroll / 2, 36, mFont.CENTER);
        }
        else
        {
            if (!this.isMessage)
            {
                if (!this.isViewMember)
                {
                    Clan clan = CPlayer.myPlayer.clan;
                    if (clan != null)
                    {
                        mFont.tahoma_7b_white.drawString(g, clan.name, this.W / 2, 32, mFont.CENTER);
                        Assets.src.player.TextInfo.paint(g, clan.slogan, 0, 44, this.wScroll - 5, this.ITEM_HEIGHT, mFont.tahoma_7_white);
                    }
                }
                else
                {
                    // When no clan has been picked in currClan, the member-view header falls back
                    // to the player's own clan.
                    Clan clan = (this.currClan == null) ? CPlayer.myPlayer.clan : this.currClan;
                    mFont.tahoma_7b_white.drawString(g, clan.name, 5, 32, mFont.LEFT);
                    mFont.tahoma_7_white.drawString(g, L.level() + " " + clan.level, this.W - 5, 32, mFont.RIGHT);
                    mFont.tahoma_7_white.drawString(g, L.clan_leader() + ": " + clan.leaderName, 5, 44, mFont.LEFT);
                    mFont.tahoma_7_yellow.drawString(g, clan.currMember + "/" + clan.maxMember, this.W - 5, 44, mFont.RIGHT);
                }
            }
            else if (this.selected >= 2 && this.selected <= this.currentListLength - 1)
            {
                ((ClanMessage)ClanMessage.vMessage.elementAt(this.selected - 2)).paint(g, 5, 32, true);
            }
        }
    }


    private void paintBuyMultiItems(string s, mGraphics g)
    {
        // The plus (x 36) and minus (x 116) buttons that updateBuyMultiItems reads, with the
        // amount between them; the pressed one is lit while tShop counts down.
        Panel.paintPopUp(g, 36, 32, 24, 21, (this.selectedShop != 0) ? 0 : 1, true);
        // A selectedShop of 1 lights this button and 0 lights the other; the value 1 passed as
        // color makes paintPopUp use the lit image.
        Panel.paintPopUp(g, 116, 32, 24, 21, (this.selectedShop != 1) ? 0 : 1, true);
        mFont.tahoma_7b_dark.drawString(g, "+", 48, 36, mFont.CENTER);
        mFont.tahoma_7b_dark.drawString(g, "-", 128, 36, mFont.CENTER);
        // The amount is centered at x 88, halfway between the button centers at 48 and 128.
        mFont.tahoma_7_white.drawString(g, s, 88, 36, mFont.CENTER);
    }

    /// <summary>
    /// Fills the strip from y 30 to 57 and draws a per-type caption at y 38. Types with no case
    /// draw only the strip, and type 21 and several tab checks hand off to other painters.
    /// </summary>
    private void paintTopInfo(mGraphics g)
    {
        g.setColor(40416);
        g.fillRect(this.X + 1, 30, this.W - 2, 28, false);
        switch (this.type)
        {
            case 0:
            case 1:
                // Tabs 0 to arrItemShop.Length - 1 are shop tabs. The next tab, index
                // arrItemShop.Length, is the one update sends to doFireMyEquip, and it gets the
                // fixed caption below.
                if (this.currentTabIndex <= CPlayer.arrItemShop.Length - 1)
                {
                    string str = "Chọn một vật phẩm";
                    // The page number is shown 1-based and only when there is more than one page;
                    // page 0 of 3 shows as 1/3.
                    if (Panel.maxPageShop[this.currentTabIndex] > 1)
                    {
                        str = str + " (Trang " + (Panel.currPageShop[this.currentTabIndex] + 1) + "/" + Panel.maxPageShop[this.currentTabIndex] + ")";
                    }
                    mFont.tahoma_7_white.drawString(g, str, this.X + (this.W >> 1), 38, mFont.CENTER);
                    return;
                }
                mFont.tahoma_7_white.drawString(g, "Trang bị", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 2:
            case 4:
            case 5:
                mFont.tahoma_7_white.drawString(g, "Chọn một vật phẩm", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 7:
                mFont.tahoma_7_white.drawString(g, "Chọn tiềm năng", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 8:
                mFont.tahoma_7_white.drawString(g, "Chọn phòng để chơi", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 9:
                if (this.vFriend.size() == 0)
                {
                    mFont.tahoma_7_white.drawString(g, "Chưa có bạn bè", this.X + (this.W >> 1), 38, mFont.CENTER);
                    return;
                }
                mFont.tahoma_7_white.drawString(g, "Chọn người chơi", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 10:
                mFont.tahoma_7_white.drawString(g, "Chọn người chơi", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 11:
                mFont.tahoma_7_white.drawString(g, "Chọn nhiệm vụ", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 12:
                mFont.tahoma_7_white.drawString(g, "Chọn đội", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 13:
                mFont.tahoma_7_white.drawString(g, "Chọn thành viên", this.W >> 1, 38, mFont.CENTER);
                return;
            case 14:
                mFont.tahoma_7_white.drawString(g, "Chọn mệnh giá", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 16:
                if (this.currentTabIndex == 0)
                {
                    mFont.tahoma_7_white.drawString(g, "Chọn một vật phẩm", this.X + (this.W >> 1), 38, mFont.CENTER);
                }
                if (this.currentTabIndex == 1)
                {
                    mFont.tahoma_7_white.drawString(g, L.room() + " " + CCanvas.prepareScr.currRoom + "-" + CCanvas.prepareScr.currZone, this.X + (this.W >> 1), 38, mFont.CENTER);
                }
                return;
            case 17:
            case 26:
                mFont.tahoma_7_white.drawString(g, "Chọn bản đồ chiến đấu", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 18:
                mFont.tahoma_7_white.drawString(g, "Bảng xếp hạng", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            // Tab 3 of this type draws nothing in the strip.
            case 21:
                if (this.currentTabIndex == 0)
                {
                    this.paintClanInfo(g);
                }
                if (this.currentTabIndex == 1)
                {
                    this.painTopClanInfo(g);
                }
                if (this.currentTabIndex == 2)
                {
                    this.paintShopClanInfo(g);
                }
                return;
            case 22:
                mFont.tahoma_7_white.drawString(g, "Hoàn thành nhiệm vụ để nhận thưởng", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 23:
                if (this.currentTabIndex == 3)
                {
                    mFont.tahoma_7_white.drawString(g, L.area() + " " + GameScrRPG.zone, this.X + (this.W >> 1), 38, mFont.CENTER);
                }
                return;
            case 24:
                // Trade info is drawn only on tabs 0 and 1, and only when this panel is the main
                // CCanvas.panel rather than the second one.
                if ((this.currentTabIndex == 0 || this.currentTabIndex == 1) && this == CCanvas.panel)
                {
                    this.paintGiaoDichInfo(g);
                }
                return;
            case 25:
                if (this.currentTabIndex == 0)
                {
                    mFont.tahoma_7_white.drawString(g, "Chọn khu vực", this.X + (this.W >> 1), 38, mFont.CENTER);
                }
                return;
            case 27:
                mFont.tahoma_7_white.drawString(g, "Chọn tiền cược", this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
            case 28:
                if (this.plInfo != null)
                {
                    mFont.tahoma_7_white.drawString(g, this.plInfo.name, this.X + (this.W >> 1), 38, mFont.CENTER);
                }
                return;
            case 29:
                mFont.tahoma_7_white.drawString(g, MyMidlet.myInfo.name, this.X + (this.W >> 1), 38, mFont.CENTER);
                return;
        }
    }

    private void paintClanStatusInfo(mGraphics g)
    {
        if (this.clansStatus == null)
        {
            mFont.tahoma_7b_white.drawString(g, "Vật phẩm hỗ trợ đội", 5, 32, mFont.LEFT);
            mFont.tahoma_7_white.drawString(g, "Vui lòng mua tại cửa hàng", 5, 44, mFont.LEFT);
            return;
        }
        mFont.tahoma_7b_white.drawString(g, "Vật phẩm hỗ trợ đang dùng", this.W / 2, 35, mFont.CENTER);
    }

    /// <summary>
    /// Reads CPlayer.myPlayer.clan without a null check, so it needs the player to be in a clan.
    /// The page is shown 1-based against maxShopPage.
    /// </summary>
    private void paintShopClanInfo(mGraphics g)
    {
        mFont.tahoma_7b_white.drawString(g, CPlayer.myPlayer.clan.name, 5, 32, mFont.LEFT);
        mFont.tahoma_7_white.drawString(g, L.level() + ": " + CPlayer.myPlayer.clan.level, 5, 44, mFont.LEFT);
        mFont.tahoma_7_yellow.drawString(g, L.page() + " " + (this.currShopPage + 1) + "/" + this.maxShopPage, this.W - 5, 44, mFont.RIGHT);
    }

    /// <summary>
    /// Shows a title while the clan list is up. After doFireTopClan has switched to a member list,
    /// it shows the header of currClan, which that method set.
    /// </summary>
    private void painTopClanInfo(mGraphics g)
    {
        if (!this.topClanMember)
        {
            mFont.tahoma_7b_white.drawString(g, L.topClan(), this.W / 2, 37, mFont.CENTER);
            return;
        }
        Clan clan = this.currClan;
        mFont.tahoma_7b_white.drawString(g, clan.name, 5, 32, mFont.LEFT);
        mFont.tahoma_7_white.drawString(g, L.clan_leader() + ": " + clan.leaderName, 5, 44, mFont.LEFT);
        mFont.tahoma_7_yellow.drawString(g, clan.currMember + "/" + clan.maxMember, this.W - 5, 44, mFont.RIGHT);
    }

    /// <summary>
    /// Fills the 30-pixel band, then draws either a row of tabs for the tabbed types or a single
    /// centered title built from fixed text, L strings, pointLeft or the zone.
    /// </summary>
    private void paintTab(mGraphics g)
    {
        g.setColor(14434);
        g.fillRect(this.X + 1, 0, this.W - 2, 30, false);
        switch (this.type)
        {
            case 0:
            case 1:
            case 2:
            case 5:
            case 16:
            case 18:
            case 19:
            case 20:
            case 21:
            case 23:
            case 24:
                {
                    // Tab i is drawn at x = tabDistance + i * (tabDistance + TAB_W). With more
                    // than four tabs, the small tab images are used.
                    int tabX = this.tabDistance;
                    for (int i = 0; i < this.currentTabName.Length; i++)
                    {
                        if (i == this.currentTabIndex)
                        {
                            g.setColor(6805896);
                        }
                        else
                        {
                            g.setColor(16773296);
                        }
                        // The selected tab blinks: it shows the "1" image on 6 of every 8 game
                        // ticks (gameTick % 8 from 2 to 7) and the "0" image on the other 2.
                        if (i == this.currentTabIndex && CCanvas.gameTick % 8 > 1)
                        {
                            if (this.currentTabName.Length > 4)
                            {
                                g.drawImage(Panel.tabshopSmall1, tabX, 2, 0, false);
                            }
                            else
                            {
                                g.drawImage(Panel.tabshop1, tabX, 2, 0, false);
                            }
                        }
                        else if (this.currentTabName.Length > 4)
                        {
                            g.drawImage(Panel.tabshopSmall0, tabX, 2, 0, false);
                        }
                        else
                        {
                            g.drawImage(Panel.tabshop0, tabX, 2, 0, false);
                        }
                        mFont f = (i != this.currentTabIndex) ? mFont.tahoma_7 : mFont.tahoma_7;
                        // Each currentTabName entry needs at least two strings. A non-empty second
                        // string gives a two-line label at y 4 and 15; otherwise the first string
                        // is centered alone at y 10.
                        if (!this.currentTabName[i][1].Equals(string.Empty))
                        {
                            f.drawString(g, this.currentTabName[i][0], tabX + Panel.TAB_W / 2, 4, mFont.CENTER);
                            f.drawString(g, this.currentTabName[i][1], tabX + Panel.TAB_W / 2, 15, mFont.CENTER);
                        }
                        else
                        {
                            f.drawString(g, this.currentTabName[i][0], tabX + Panel.TAB_W / 2, 10, mFont.CENTER);
                        }
                        tabX = tabX + this.tabDistance + Panel.TAB_W;
                    }
                    return;
                }
            case 4:
                mFont.tahoma_7b_unfocus.drawString(g, "Hành trang", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 6:
                mFont.tahoma_7b_unfocus.drawString(g, L.message(), this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 7:
                mFont.tahoma_7b_unfocus.drawString(g, "Tiềm năng: " + this.pointLeft + " điểm", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 8:
                mFont.tahoma_7b_unfocus.drawString(g, "Danh sách phòng", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 9:
                mFont.tahoma_7b_unfocus.drawString(g, "Bạn bè", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 28:
            case 29:
                mFont.tahoma_7b_unfocus.drawString(g, "Thông tin cá nhân", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 10:
                mFont.tahoma_7b_unfocus.drawString(g, "Bảng xếp hạng", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 11:
                mFont.tahoma_7b_unfocus.drawString(g, "Nhiệm vụ", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 14:
                mFont.tahoma_7b_unfocus.drawString(g, "Nạp tiền", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 17:
                mFont.tahoma_7b_unfocus.drawString(g, "Chọn map", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 26:
                mFont.tahoma_7b_unfocus.drawString(g, "Chọn chiến trường", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 27:
                mFont.tahoma_7b_unfocus.drawString(g, "Tiền cược", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 15:
                mFont.tahoma_7b_unfocus.drawString(g, "Biệt đội", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 22:
                mFont.tahoma_7b_unfocus.drawString(g, "Thành tích", this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            case 25:
                mFont.tahoma_7b_unfocus.drawString(g, L.area() + " " + GameScrRPG.zone, this.X + (Panel.WIDTH_PANEL >> 1), 10, mFont.CENTER);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Draws one of two styles, and color means something different in each. With isButton false it
    /// is an RGB fill inside a black rounded frame. With isButton true it only selects the image: 1
    /// picks imgPopUp2 and its fill color, and any other value picks imgPopUp.
    /// </summary>
    public static void paintPopUp(mGraphics g, int x, int y, int w, int h, int color, bool isButton)
    {
        if (!isButton)
        {
            // The black outline is two overlapping rectangles, one inset 6 pixels horizontally and
            // one inset 6 vertically, forming a cross. The colored cross drawn 1 pixel inside it
            // leaves a 1-pixel black border, and the corner image covers the four notches.
            g.setColor(0);
            g.fillRect(x + 6, y, w - 14 + 1, h, false);
            g.fillRect(x, y + 6, w, h - 12 + 1, false);
            g.setColor(color);
            g.fillRect(x + 6, y + 1, w - 12, h - 2, false);
            g.fillRect(x + 1, y + 6, w - 2, h - 12, false);
            // The same 7×6 corner region is drawn four times with a different transform code for
            // each corner.
            g.drawRegion(Panel.goc, 0, 0, 7, 6, 0, x, y, 0, false);
            g.drawRegion(Panel.goc, 0, 0, 7, 6, 2, x + w - 7, y, 0, false);
            g.drawRegion(Panel.goc, 0, 0, 7, 6, 6, x, y + h, 0, false);
            g.drawRegion(Panel.goc, 0, 0, 7, 6, 3, x + w - 7, y + h - 6, 0, false);
            return;
        }
        Image img = (color != 1) ? Panel.imgPopUp : Panel.imgPopUp2;
        // The button image is a vertical strip of 10×10 tiles: corners at y offsets 0, 20, 50 and
        // 70, the top edge at 10, the left at 30, the right at 40 and the bottom at 60.
        g.drawRegion(img, 0, 0, 10, 10, 0, x, y, 0, false);
        g.drawRegion(img, 0, 20, 10, 10, 0, x + w - 10, y, 0, false);
        g.drawRegion(img, 0, 50, 10, 10, 0, x, y + h - 10, 0, false);
        g.drawRegion(img, 0, 70, 10, 10, 0, x + w - 10, y + h - 10, 0, false);
        // Rounds the number of edge tiles up, so the frame's edge is always fully covered. For
        // example, w - 20 = 45 with 10-pixel tiles gives 5 tiles, not 4. The
        // last tile may overlap the corner piece.
        int cols = ((w - 20) % 10 != 0) ? (w - 20) / 10 + 1 : ((w - 20) / 10);
        int rows = ((h - 20) % 10 != 0) ? (h - 20) / 10 + 1 : ((h - 20) / 10);
        // Tiles the top, left, bottom and right edges between the corners, 10 pixels at a time,
        // from x + 10 or y + 10.
        for (int i = 0; i < cols; i++)
        {
            g.drawRegion(img, 0, 10, 10, 10, 0, x + 10 + i * 10, y, 0, false);
        }
        for (int j = 0; j < rows; j++)
        {
            g.drawRegion(img, 0, 30, 10, 10, 0, x, y + 10 + j * 10, 0, false);
        }
        for (int k = 0; k < cols; k++)
        {
            g.drawRegion(img, 0, 60, 10, 10, 0, x + 10 + k * 10, y + h - 10, 0, false);
        }
        for (int l = 0; l < rows; l++)
        {
            g.drawRegion(img, 0, 40, 10, 10, 0, x + w - 10, y + 10 + l * 10, 0, false);
        }
        // The center is a solid w - 20 by h - 20 fill, and its color follows the same color == 1
        // test as the image, so a lit button gets a matching center.
        g.setColor((color != 1) ? 15512379 : 15366185);
        g.fillRect(x + 10, y + 10, w - 20, h - 20, false);
    }

    /// <summary>
    /// Draws a 19-pixel bar at the panel bottom with the coin and gold icons (anchor 3) at X + 21
    /// and X + 110. Each amount starts 13 pixels to the right of its icon, raised by half the font
    /// height plus mSystem.yMoney.
    /// </summary>
    private void paintBottomMoneyInfo(mGraphics g)
    {
        g.setColor(218230);
        g.fillRect(this.X + 1, this.H - 20, this.W - 2, 19, false);
        g.drawImage(Panel.coin, this.X + 21, this.H - 10, 3, false);
        g.drawImage(Panel.gold, this.X + 110, this.H - 11, 3, false);
        mFont.smallFontYellow.drawString(g, MyMidlet.myInfo.strXu, this.X + 34, this.H - (mFont.smallFontYellow.getHeight() >> 1) - mSystem.yMoney, mFont.LEFT);
        mFont.smallFontYellow.drawString(g, MyMidlet.myInfo.strLuong, this.X + 123, this.H - (mFont.smallFontYellow.getHeight() >> 1) - mSystem.yMoney, mFont.LEFT);
    }

    /// <summary>
    /// Draws four fixed text lines at x 60, each with a shadow font.
    /// </summary>
    private void paintToolInfo(mGraphics g)
    {
        mFont.tahoma_7b_white.drawString(g, "Chức năng", 60, 4, mFont.LEFT, mFont.tahoma_7b_dark);
        mFont.tahoma_7_yellow.drawString(g, "Ngọc rồng online", 60, 16, mFont.LEFT, mFont.tahoma_7_grey);
        mFont.tahoma_7_yellow.drawString(g, "Phiên bản: 1.2.0", 60, 27, mFont.LEFT, mFont.tahoma_7_grey);
        mFont.tahoma_7_yellow.drawString(g, "Tài khoản: player01", 60, 38, mFont.LEFT, mFont.tahoma_7_grey);
    }

    /// <summary>
    /// Draws a column of the player's stats at xScroll + 42. top is yScroll - 30, so the first text
    /// at top + 40 lands 10 pixels into the scroll area. Icon and value rows are 17 pixels apart
    /// from top + 81: power, KDA, xu, luong, and busy/total hammers at top + 149.
    /// </summary>
    private void paintMyInfo(mGraphics g)
    {
        int x = this.xScroll + 42;
        CPlayer player = MyMidlet.myInfo;
        int top = this.yScroll - 30;
        mFont.tahoma_7_white.drawString(g, player.stringLevel, x + 50, top + 40, 2);
        SmallImage.drawSmallImage(g, player.imgLevel, x + 5, top + 45, 0, 0, false);
        MenuScr.paintLevelPercen(g, x + 25, top + 55);
        g.drawImage(MenuScr.avenger, x + 4, top + 61, 0, false);
        MenuScr.paintLevelPercen2(g, x + 25, top + 68);
        mFont font = mFont.tahoma_7_yellow;
        mFont shadow = mFont.tahoma_7_grey;
        int rowY = top + 81;
        g.drawRegion(MenuScr.imgPow, 0, 0, 16, 16, 0, x + 6, rowY, 0, false);
        font.drawString(g, player.power + string.Empty, x + 27, rowY + 2, 0, shadow);
        rowY += 17;
        g.drawImage(MenuScr.kda, x + 6, rowY, 0, false);
        font.drawString(g, player.KDA + string.Empty, x + 27, rowY + 2, 0, shadow);
        rowY += 17;
        g.drawImage(Panel.coin, x + 6, rowY, 0, false);
        font.drawString(g, MyMidlet.myInfo.strXu, x + 27, rowY + 2, 0, shadow);
        rowY += 17;
        g.drawImage(Panel.gold, x + 6, rowY, 0, false);
        font.drawString(g, MyMidlet.myInfo.strLuong, x + 27, rowY + 2, 0, shadow);
        rowY += 17;
        g.drawImage(Panel.bua0, x + 6, rowY, 0, false);
        font.drawString(g, CPlayer.busyHammer.ToString() + "/" + CPlayer.nHammer, x + 27, rowY + 2, 0, shadow);
    }

    /// <summary>
    /// Shows nothing when detail is null. The clip is 2 pixels inside the frame's top and bottom.
    /// yPaint and indexRowMax are reset first because paintMultiLine only adds to them, so they
    /// measure this text alone; the text is shifted up by cmySK to scroll.
    /// </summary>
    private void paintInfomation(mGraphics g)
    {
        if (this.detail == null)
        {
            return;
        }
        Panel.paintPopUp(g, Panel.inforX, Panel.inforY, Panel.inforW, Panel.inforH, 16777215, false);
        g.setClip(Panel.inforX, Panel.inforY + 2, Panel.inforW, Panel.inforH - 4);
        this.yPaint = 0;
        this.indexRowMax = 0;
        this.paintMultiLine(g, mFont.tahoma_7, this.detail, null, Panel.inforX + 5, Panel.inforY + 5 - Panel.cmySK, 0);
    }

    /// <summary>
    /// Draws one array entry per line. The first is at y and each later one 12 pixels lower, so
    /// entry i sits at y + 12 * i. str is not read. Each entry after the first adds 12 to yPaint
    /// and 1 to indexRowMax; for example, 5 entries add 48 and 4.
    /// </summary>
    public void paintMultiLine(mGraphics g, mFont f, string[] arr, string str, int x, int y, int align)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            string text = arr[i];
            // A "c0", "c1" or "c2" prefix is stripped and switches to a bold dark, yellow or green
            // font. The switch carries over to later entries because f is reassigned. Other
            // entries starting with "c" keep both their text and the current font.
            if (text.StartsWith("c"))
            {
                if (text.StartsWith("c0"))
                {
                    text = text.Substring(2);
                    f = mFont.tahoma_7b_dark;
                }
                else if (text.StartsWith("c1"))
                {
                    text = text.Substring(2);
                    f = mFont.tahoma_7b_yellow;
                }
                else if (text.StartsWith("c2"))
                {
                    text = text.Substring(2);
                    f = mFont.tahoma_7b_green;
                }
            }
            if (i == 0)
            {
                f.drawString(g, text, x, y, align);
            }
            else
            {
                // Only entries strictly within 30 of indexRow are drawn; the rest just advance y.
                // With indexRow 0, entries 1 to 29 are drawn.
                if (i < this.indexRow + 30 && i > this.indexRow - 30)
                {
                    // y is raised before the draw call reads it, so the entry lands 12 pixels
                    // below the previous one.
                    f.drawString(g, text, x, y += 12, align);
                }
                else
                {
                    y += 12;
                }
                this.yPaint += 12;
                this.indexRowMax++;
            }
        }
    }

    /// <summary>
    /// Wraps str to inforW minus a margin of 20 (touch screens at least 320 wide) or 10
    /// (otherwise), then draws like the array version with a window of 15 lines around indexRow.
    /// </summary>
    public void paintMultiLine(mGraphics g, mFont f, string str, int x, int y, int align)
    {
        int margin = (CCanvas.isTouch && CCanvas.w >= 320) ? 20 : 10;
        string[] lines = f.splitFontArray(str, Panel.inforW - margin);
        for (int i = 0; i < lines.Length; i++)
        {
            if (i == 0)
            {
                f.drawString(g, lines[i], x, y, align);
            }
            else
            {
                if (i < this.indexRow + 15 && i > this.indexRow - 15)
                {
                    f.drawString(g, lines[i], x, y += 12, align);
                }
                else
                {
                    y += 12;
                }
                this.yPaint += 12;
                this.indexRowMax++;
            }
        }
    }

    /// <summary>
    /// Overwrites the last entry of cp.says with the received count, for example "... 3/10". says
    /// must not be empty.
    /// </summary>
    public void updateRequest(int recieve, int maxCap)
    {
        this.cp.says[this.cp.says.Length - 1] = L.received() + " " + recieve + "/" + maxCap;
    }

    /// <summary>
    /// Plays the pop-up sound only for the main panel, and closing either the main or the second
    /// panel clears panel2. It then resets clan option, pointer and close state.
    /// </summary>
    public void hide()
    {
        if (this == CCanvas.panel)
        {
            Music.play(Music.POPUP, 10f);
        }
        if (CCanvas.curScr is PrepareScr)
        {
            CCanvas.prepareScr.isChooseItem = false;
        }
        if (this == CCanvas.panel2)
        {
            CCanvas.panel2 = null;
        }
        else if (this == CCanvas.panel)
        {
            CCanvas.panel2 = null;
        }
        this.isClanOption = false;
        this.isClose = true;
        CCanvas.clearAllPointerEvent();
        // The chained assignment zeroes both pointerDownTime and pointerDownFirstX.
        this.pointerDownTime = (this.pointerDownFirstX = 0);
        this.pointerIsDowning = false;
        // On the top-clans tab, hiding while a clan's member list is shown does not close the
        // panel. It goes back to the clan list, scrolls to the top and resets the selection (-1 on
        // touch screens, 0 otherwise). isClose, set to true above, is cleared again here.
        if (this.type == Panel.TYPE_CLANS && this.currentTabIndex == 1 && this.topClanMember)
        {
            this.isClose = false;
            this.topClanMember = false;
            this.setTabTopClans();
            this.cmy = (this.cmtoY = 0);
            this.selected = ((CCanvas.isTouch) ? -1 : 0);
            return;
        }
        this.isClanOption = false;
        this.isClose = true;
    }

    /// <summary>
    /// Runs once per frame. It always updates the detail height, the touch highlight and the
    /// camera. Then it returns early for the player-info type, while InfoDlg is shown or while the
    /// tab icon is shown. Otherwise it counts waitToPerform down and, on the frame it hits zero,
    /// dispatches the selection and scrolls the selected row into view.
    /// </summary>
    public void update()
    {
        // With nothing selected, the detail area collapses at once.
        if (this.selected == -1)
        {
            this.deltaHmax = (this.deltaH = 0);
        }
        else if (this.isDetail && this.deltaH != this.deltaHmax)
        {
            // Eases deltaH toward deltaHmax in 1/16 steps: the gap times 4 is added to cmdxDelta,
            // whose value over 16 moves deltaH, and the remainder 0–15 is kept. With a gap of 40
            // and nothing carried, 160 moves deltaH by 10. With a gap of 30 and nothing carried,
            // 120 moves it by 7 and carries 8.
            this.cmvxDelta = this.deltaHmax - this.deltaH << 2;
            this.cmdxDelta += this.cmvxDelta;
            this.deltaH += this.cmdxDelta >> 4;
            this.cmdxDelta &= 15;
        }
        // On touch screens the lit shop button stays lit while tShop counts down to zero, then
        // selectedShop drops to -1 and paintBuyMultiItems shows neither button lit.
        if (CCanvas.isTouch)
        {
            if (this.tShop > 0)
            {
                this.tShop--;
            }
            else
            {
                this.selectedShop = -1;
            }
        }
        this.moveCamera();
        // The player-info type keeps the detail open on row 0 and never reaches the dispatch
        // below.
        if (this.type == Panel.TYPE_PLAYER_INFO)
        {
            this.isDetail = true;
            this.selected = 0;
            return;
        }
        // While a dialog or the tab icon is shown, waitToPerform is not counted down, so a pending
        // dispatch waits until they close.
        if (InfoDlg.isShow)
        {
            return;
        }
        if (this.tabIcon != null && this.tabIcon.isShow)
        {
            this.tabIcon.update();
            return;
        }

        if (this.waitToPerform > 0)
        {
            this.waitToPerform--;
            if (this.waitToPerform == 0)
            {
                // The selection is stored per tab before dispatch, so returning to this tab can
                // restore it.
                this.lastSelect[this.currentTabIndex] = this.selected;
                CRes.outz("DO FIRE AT " + this.selected);
                switch (this.type)
                {
                    case 21:
                        if (currentTabIndex == 0)
                            doFireClanOption();
                        if (currentTabIndex == 1)
                            doFireTopClan();
                        if (currentTabIndex == 2)
                            doFireShopClan();
                        if (currentTabIndex == 3)
                            doFireClanStatus();
                        break;
                    case 18:
                        doFireTop();
                        break;
                    case 0:
                    case 1:
                        // The tab one past the shop tabs opens the player's equipment rather than
                        // the shop.
                        if (this.currentTabIndex == CPlayer.arrItemShop.Length)
                        {
                            this.doFireMyEquip();
                        }
                        else
                        {
                            this.doFireShop();
                        }
                        break;
                    case 4:
                        this.doFireMyEquip();
                        break;
                    case 5:
                        if (this.currentTabIndex == 0)
                        {
                            this.doFireInventory();
                        }
                        else if (this.currentTabIndex == 1)
                        {
                            this.doFireBalo();
                        }
                        else
                        {
                            this.doFireMyEquip();
                        }
                        break;
                    case 2:
                        if (this.currentTabIndex == 0)
                        {
                            this.doFireInventory();
                        }
                        else if (this.currentTabIndex == 1)
                        {
                            this.doFireBalo();
                        }
                        break;
                    case 6:
                        this.doFireMail();
                        break;
                    case 7:
                        this.doFireLevel();
                        break;
                    case 8:
                        this.doFireRoomlist();
                        break;
                    case 9:
                        this.doFireFriend();
                        break;
                    case 10:
                        this.doFireTopPlayer();
                        break;
                    case 11:
                        this.doFireMission();
                        break;
                    case 14:
                        this.doFireMoney();
                        break;
                    case 17:
                        this.doFireMap();
                        break;
                    case 26:
                        this.doFireMapFilter();
                        break;
                    case 27:
                        this.doFireMoneyFilter();
                        break;
                    case 13:
                        this.doFireClanMember();
                        break;
                    case 15:
                        this.doFireBietDoi();
                        break;
                    case 16:
                        if (this.currentTabIndex == 0)
                        {
                            this.doFireBalo();
                        }
                        else
                        {
                            this.doFireFunction();
                        }
                        break;
                    case 20:
                        if (currentTabIndex == 0)
                            doKhamNam();
                        if (currentTabIndex == 1)
                            doFireGhepNgoc();
                        if (currentTabIndex == 2)
                            this.doFireMyEquip();
                        break;
                    case 19:
                        if (currentTabIndex == 0)
                            doKhamNam();
                        if (currentTabIndex == 1)
                            doFireGhepNgoc();
                        break;
                    case 22:
                        doFireAchievement();
                        break;
                    case 23:
                        if (this.currentTabIndex == 0)
                        {
                            doFireMyEquip();
                        }
                        else if (this.currentTabIndex == 1)
                        {
                            doFireBalo();
                        }
                        else if (this.currentTabIndex == 2)
                        {
                            doFireInventory();
                        }
                        else
                        {
                            doFireRPG();
                        }
                        break;
                    case 24:
                        doFireGiaoDich();
                        break;
                    case 25:
                        doFireZone();
                        break;
                }
                // After dispatch, cmtoY is set so the selected row is fully visible; cmy + (v -
                // cmy) is just v. If the row's bottom, selected * ITEM_HEIGHT + ch, is below cmy +
                // hScroll, cmtoY becomes that bottom minus hScroll. If the row's top is above cmy,
                // cmtoY becomes the top. With ITEM_HEIGHT 30, ch 60, cmy 0 and hScroll 200, row 10
                // gives 360 > 200, so cmtoY is 160.
                if (this.selected != -1 && this.isDetail)
                {
                    if (this.selected * this.ITEM_HEIGHT + this.ch > this.cmy + this.hScroll)
                    {
                        this.cmtoY = this.cmy + (this.selected * this.ITEM_HEIGHT + this.ch - this.cmy - this.hScroll);
                    }
                    if (this.selected * this.ITEM_HEIGHT < this.cmy)
                    {
                        this.cmtoY = this.cmy + (this.selected * this.ITEM_HEIGHT - this.cmy);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ignores a selection of -1 or one past the list. It builds a command list holding only a
    /// close command (8000) with the item, and that command is added only for a non-null item.
    /// addShopItem is called even when the entry is null. Non-touch screens start with selectedShop
    /// 0, and touch screens with -1 until a press.
    /// </summary>
    private void doFireClanStatus()
    {
        if (this.selected != -1 && this.selected < currentListLength)
        {
            this.command = new MyVector("cmd do fire shop");
            Item item = this.clansStatus[this.selected];
            currItem = item;
            if (item != null)
            {
                this.command.addElement(new Command(L.close(), this, 8000, item));
            }
            this.addShopItem(item);
            if (!CCanvas.isTouch)
            {
                this.selectedShop = 0;
                return;
            }
            this.selectedShop = -1;
        }
    }

    /// <summary>
    /// Adds a buy-with-xu command (6000) only when buyCoin &gt; 0 and a buy-with-luong command
    /// (6001) only when buyGold &gt; 0. An item priced 500 coin and 0 gold gets one command, and an
    /// item with neither price or a null entry gets an empty list. selectedShop is then set as in
    /// doFireClanStatus.
    /// </summary>
    private void doFireShopClan()
    {
        if (this.selected == -1 || this.selected >= this.currentListLength)
        {
            return;
        }
        this.command = new MyVector("cmd do fire shop");
        Item item = this.clansShop[this.selected];
        currItem = item;
        if (item != null)
        {
            if (item.buyCoin > 0)
            {
                this.command.addElement(new Command(L.buy() + " " + L.xu(), this, 6000, item));
            }
            if (item.buyGold > 0)
            {
                this.command.addElement(new Command(L.buy() + " " + L.luong(), this, 6001, item));
            }
        }
        this.addShopItem(item);
        if (!CCanvas.isTouch)
        {
            this.selectedShop = 0;
            return;
        }
        this.selectedShop = -1;
    }

    /// <summary>
    /// Works on two levels. On the clan list it stores the chosen clan in currClan and offers
    /// view-members (4001) and close. If getCurrTopClan returns null, nothing is built and the
    /// previous command list stays. On a member list it stores the member in currMem and offers
    /// only close.
    /// </summary>
    private void doFireTopClan()
    {
        if (this.selected == -1 || this.selected >= this.currentListLength)
        {
            return;
        }
        if (!this.topClanMember)
        {
            this.currClan = this.getCurrTopClan();
            if (this.currClan != null)
            {
                this.command = new MyVector(string.Empty);
                this.command.addElement(new Command(L.view_clan_member(), this, 4001, this.currClan));
                this.command.addElement(new Command(L.close(), this, 8000, null));
                this.addClanDetail(this.currClan);
                return;
            }
        }
        else
        {
            this.currMem = this.getCurrTopClanMember();
            this.command = new MyVector(string.Empty);
            this.command.addElement(new Command(L.close(), this, 8000, null));
            this.addClanMemberDetail(this.currMem);
        }
    }

    /// <summary>
    /// Acts only when the selection is in range and its entry in arrItemGhepNgoc is non-null. It
    /// offers the 2002 and 2003 commands and shows the item through the equipment detail.
    /// </summary>
    private void doFireGhepNgoc()
    {
        if (this.selected != -1 && this.selected < this.currentListLength && CPlayer.arrItemGhepNgoc[this.selected] != null)
        {
            this.command = new MyVector(string.Empty);
            this.command.addElement(new Command("Nhập ngọc", this, 2002, null));
            this.command.addElement(new Command("Hủy nhập", this, 2003, null));
            this.addMyEquipDetail(CPlayer.arrItemGhepNgoc[this.selected]);
        }
    }
}
