/*
 * Paints the panel's scrollable list views: items, clan shop, mail, abilities, rooms, rankings,
 * friends, missions and others. Most painters use one row layout. They clip to the scroll area and
 * shift by -cmy. Row i sits at yScroll + i * ITEM_HEIGHT, and rows after the selected one are
 * pushed down by deltaH so the selected row can grow to height ch. That row's details are drawn
 * through paintDetail2 or paintDetail3. After paintDetail2 the translation is rebuilt from zero,
 * so later rows keep the loop's coordinates. Item lists index the static CPlayer arrays directly,
 * so currentListLength must not run past their ends.
 */
using System;
using UnityEngine;

public partial class Panel : IActionListener
{
	/// <summary>
	/// Rows 0 to 6 are body slots from CPlayer.arrItemBody, and rows from 7 on are bag slots at
	/// arrItemBag[i - 7], so row 9 shows arrItemBag[2]. The row colour is chosen in this order:
	/// selected row, body slot, bag item flagged isInBalo, then isKhamNam items while the current
	/// panel's type is 19 or 20. The selected row passes its item to paintDetail3.
	/// </summary>
	private void paintMyEquip(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		g.setColor(0);
		for (int i = 0; i < this.currentListLength; i++)
		{
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll + iconW;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7_grey;
			// The selected row gets the taller fill height ch and its own clip covering the extra
			// deltaH, so its detail area is not cut at the normal row height.
			if (i == this.selected)
			{
				fillH = this.ch;
				font = mFont.tahoma_7_yellow;
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			// A body index past the end of arrItemBody gives null, so a short body array just
			// leaves empty rows. Bag rows need arrItemBag to hold at least currentListLength - 7
			// entries.
			Item item = (i < 7) ? ((i > CPlayer.arrItemBody.Length - 1) ? null : CPlayer.arrItemBody[i]) : CPlayer.arrItemBag[i - 7];
			// Rows below the selected one move down by deltaH to make room for the expanded
			// selected row.
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			int color = 11657202;
			if (i == this.selected)
			{
				color = 24725;
			}
			else if (i < 7)
			{
				color = 14281983;
			}
			else if (CPlayer.arrItemBag[i - 7] != null)
			{
				if (CPlayer.arrItemBag[i - 7].isInBalo)
				{
					color = 16755251;
				}
				else if (CCanvas.panel != null && (CCanvas.panel.type == 19 || CCanvas.panel.type == 20) && CPlayer.arrItemBag[i - 7].isKhamNam)
				{
					color = 8967679;
				}
			}
			g.setColor(color);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			if (item != null && item.template != null)
			{
				// Icons of template type 5 shift 5 px right, and types 10 and 12 shift 5 px left.
				// The same centre is passed to paintUpgradeEffect so the effect stays on the icon.
				int iconCenterX = x + iconW / 2 + ((item.template.type == 5) ? 5 : 0) + ((item.template.type == 10 || item.template.type == 12) ? -5 : 0);
				int iconCenterY = iconY + rowH / 2;
				SmallImage.drawSmallImage(g, item.template.iconID, iconCenterX, iconCenterY, 0, 3, true);
				this.paintUpgradeEffect(iconCenterX, iconCenterY, 20, 20, item.level, g);
				if (item.isSocketing)
				{
					paintSocketing(g, this.X + this.wScroll - 13, iconY + 2);
					if (i == this.selected)
					{
						// Remaining socket time joins daySocket with suffix n and hourSocket with
						// suffix g, each left out when not positive. For example, daySocket 2 and
						// hourSocket 0 give 2n. Only the font depends on selection.
						mFont.tahoma_7_white.drawString(g, ((item.daySocket <= 0) ? string.Empty : (item.daySocket + "n")) + ((item.hourSocket <= 0) ? string.Empty : (item.hourSocket + "g")), this.X + this.wScroll - 24, rowY + 5, 1);
					}
					else
					{
						mFont.tahoma_7_grey.drawString(g, ((item.daySocket <= 0) ? string.Empty : (item.daySocket + "n")) + ((item.hourSocket <= 0) ? string.Empty : (item.hourSocket + "g")), this.X + this.wScroll - 24, rowY + 5, 1);
					}
				}
			}
			if (item != null && item.template != null)
			{
				int textDx = (item.template.type == 5) ? 7 : 0;
				// Type 5 names move 12 px right (textDx 7 plus another 5), and a positive level
				// appends " +level".
				font.drawString(g, item.template.name + ((item.level <= 0) ? string.Empty : (" +" + item.level)), textX + 5 + textDx + ((item.template.type == 5) ? 5 : 0), rowY + 5, 0);
				// Counts are drawn only for stacks larger than one.
				if (item.quantity > 1)
				{
					mFont.tahoma_7_yellow.drawString(g, item.quantity + string.Empty, x + 23, iconY + 10, 0, mFont.tahoma_7_grey);
				}
				// Picks one 15x15 frame of imgBroken from HP using integer division. HP 100 gives
				// frame 0, and HP 50 gives 5 - 2 = 3. HP 0 to 19 give 5, which is clamped to 4 so
				// the source rectangle stays on the last frame.
				int brokenFrame = 5 - item.HP / 20;
				if (brokenFrame == 5)
				{
					brokenFrame = 4;
				}
				// Anchored by its bottom-right corner just past the scroll area's right edge, at
				// the bottom of this row's fill.
				g.drawRegion(Panel.imgBroken, 0, brokenFrame * 15, 15, 15, 0, this.xScroll + this.wScroll + 3, rowY + fillH + 3, mGraphics.RIGHT | mGraphics.BOTTOM, true);
			}
			if (i == this.selected)
			{
				// The item may be null for an empty slot; it is still passed to paintDetail3.
				this.paintDetail3(g, rowY, item);
			}
		}
	}

	/// <summary>
	/// Lists clan shop entries from shopBietDoi, each cast to ClanItem, with the name on the left
	/// and the price on the right. A positive xu price takes precedence and is shown with the coin
	/// image. Otherwise a positive luong is shown with the gold image. Neither appears when both
	/// are zero or less.
	/// </summary>
	private void paintBietdoi(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		g.setColor(0);
		for (int i = 0; i < this.currentListLength; i++)
		{
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 28;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll + iconW;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7_grey;
			if (i == this.selected)
			{
				fillH = this.ch;
				font = mFont.tahoma_7_yellow;
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			g.setColor((i != this.selected) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			ClanItem clanItem = (ClanItem)this.shopBietDoi.elementAt(i);
			font.drawString(g, clanItem.name, this.xScroll + 5, rowY + 5, 0);
			if (clanItem.xu > 0)
			{
				mFont.smallFontYellow.drawString(g, clanItem.xu + string.Empty, textX + textW - 22, rowY + 7, 1);
				g.drawImage(Panel.coin, textX + textW - 19, rowY + 5, 0, true);
			}
			else if (clanItem.luong > 0)
			{
				mFont.smallFontYellow.drawString(g, clanItem.luong + string.Empty, textX + textW - 22, rowY + 7, 1);
				g.drawImage(Panel.gold, textX + textW - 19, rowY + 6, 0, true);
			}
			if (i == this.selected)
			{
				// The lines after the detail call set the translation back to zero, then re-apply
				// -cmx, the panel origin (X, Y), the scroll clip and -cmy. This restores the state
				// the loop started from, so rows after the selected one land in the same place
				// whatever paintDetail2 left behind.
				this.paintDetail2(g, 2 + this.X, rowY + this.ITEM_HEIGHT - 1);
				g.translate(-g.getTranslateX(), -g.getTranslateY());
				g.translate(-this.cmx, 0);
				g.translate(this.X, this.Y);
				// The wide clip is set first and then narrowed to the scroll area, which also
				// drops the selected row's own clip.
				g.setClip(-1000, -1000, 2000, 2000);
				g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
				g.translate(0, -this.cmy);
			}
		}
	}

	/// <summary>
	/// Draws one row per entry of listMail, not per currentListLength. Row 0 is special: it gets
	/// the loa image plus a fixed label 10 with the gold image, and its sender text starts 30 px in
	/// at y + 5. Other rows start 5 px in, with the sender at y + 1 and the title at y + 11.
	/// </summary>
	private void paintMail(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		// With no mail nothing is drawn, but the clip and -cmy translation set above stay in
		// effect for the caller.
		if (this.listMail.size() == 0)
		{
			return;
		}
		for (int i = 0; i < this.listMail.size(); i++)
		{
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7_grey;
			if (i == this.selected)
			{
				fillH = this.ch;
				font = mFont.tahoma_7_white;
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			g.setColor((i != this.selected) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			if (this.listMail.size() > 0)
			{
				if (i == 0)
				{
					g.drawImage(Panel.loa, x + 2, iconY + 2, 0, true);
					mFont.tahoma_7_yellow.drawString(g, "10", this.xScroll + Panel.WIDTH_PANEL - 30, iconY + 5, 0, mFont.tahoma_7_grey);
					g.drawImage(Panel.gold, this.xScroll + Panel.WIDTH_PANEL - 21, iconY + 6, 0, true);
				}
				MsgInfo msgInfo = (MsgInfo)this.listMail.elementAt(i);
				font.drawString(g, msgInfo.fromName, x + ((i != 0) ? 5 : 30), rowY + ((i != 0) ? 1 : 5), 0);
				// The title line is hidden for the selected row while isDetail is set. titleMail
				// must have an entry for every mail index.
				if (i != this.selected || !this.isDetail)
				{
					font.drawString(g, this.titleMail[i] + string.Empty, x + ((i != 0) ? 5 : 30), rowY + 11, 0);
				}
			}
			if (i == this.selected)
			{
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
	/// Draws one row per strAbility entry. currAbility, tisoPoint and curPointAdd are read at the
	/// same index, so each must be at least as long. The value column shows currAbility plus "
	/// (+tisoPoint)" when tisoPoint is positive; 120 and 5 give "120 (+5)", drawn with anchor 1
	/// from W - 5. A positive curPointAdd is shown in red beside the name.
	/// </summary>
	private void paintLevel(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		for (int i = 0; i < this.strAbility.Length; i++)
		{
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll + iconW;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7_grey;
			mFont valueFont = mFont.tahoma_7_grey;
			if (i == this.selected)
			{
				fillH = this.ch;
				// The selected row uses the bold white font for both the name and the value.
				valueFont = (font = mFont.tahoma_7b_white);
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			g.setColor((i != this.selected) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			// imgUpgrade may be missing or have a null entry; the row still paints, just without
			// an icon.
			if (Panel.imgUpgrade != null && Panel.imgUpgrade[i] != null)
			{
				g.drawImage(Panel.imgUpgrade[i], x + 15, iconY + 11, 3, true);
			}
			font.drawString(g, this.strAbility[i], textX + 5, rowY + 5, 0);
			valueFont.drawString(g, this.currAbility[i] + string.Empty + ((this.tisoPoint[i] <= 0) ? string.Empty : (" (+" + this.tisoPoint[i] + ")")), this.W - 5, rowY + 5, 1);
			if (this.curPointAdd[i] > 0)
			{
				mFont.tahoma_7_red.drawString(g, "+" + this.curPointAdd[i], textX + 56, rowY + 5, 0);
			}
			if (i == this.selected)
			{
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
	/// Only rows that can fall inside the visible window are drawn. firstRow is cmy / ITEM_HEIGHT,
	/// and endRow is the row at cmy + hScroll plus one, clamped to roomList.size(). With
	/// ITEM_HEIGHT 24, cmy 50 and hScroll 100, rows 2 to 6 are drawn. Rooms with id -1 never take
	/// the selected colour.
	/// </summary>
	private void paintRoomList(mGraphics g)
	{
		int firstRow = this.cmy / this.ITEM_HEIGHT;
		int endRow = (this.cmy + this.hScroll) / this.ITEM_HEIGHT + 1;
		if (firstRow < 0)
		{
			firstRow = 0;
		}
		if (endRow > this.roomList.size())
		{
			endRow = this.roomList.size();
		}
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		for (int i = firstRow; i < endRow; i++)
		{
			RoomInfo roomInfo = (RoomInfo)this.roomList.elementAt(i);
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll + iconW;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7_grey;
			if (i == this.selected)
			{
				fillH = this.ch;
				font = mFont.tahoma_7_white;
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			g.setColor((i != this.selected || roomInfo.id == -1) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			// A room with id -1 at any row but 0 shows only its name in bold blue. Row 0 with id
			// -1 uses the normal layout but shows no money value.
			if (roomInfo.id == -1 && i != 0)
			{
				mFont.tahoma_7b_blue.drawString(g, roomInfo.name, this.xScroll + 5, rowY + 5, 0);
			}
			else
			{
				try
				{
					// imgIcon is read as a vertical strip of 14-pixel frames, and lv counts up
					// from the bottom. A 70-pixel strip has 5 frames, so lv 0 gives frameNo 5 and
					// source y 56, while lv 4 gives frameNo 1 and source y 0.
					int frameNo = mGraphics.getImageHeight(Panel.imgIcon) / 14 - roomInfo.lv;
					g.drawRegion(Panel.imgIcon, 0, 14 * (frameNo - 1), 12, 14, 0, x + 10, iconY + 11, 3, true);
				}
				catch (Exception)
				{
					// If the region call throws, the frame at source y 0 is drawn instead, since 0
					// * lv is always 0.
					g.drawRegion(Panel.imgIcon, 0, 0 * roomInfo.lv, 12, 14, 0, x + 10, iconY + 11, 3, true);
				}
				mFont.tahoma_7_blue.drawString(g, roomInfo.playerMax, x + 21, rowY + 5, 0);
				font.drawString(g, roomInfo.name, textX + 8, rowY + 5, 0);
				if (roomInfo.id != -1)
				{
					mFont.tahoma_7_yellow.drawString(g, roomInfo.money + string.Empty, this.xScroll + this.wScroll - 5, rowY + 5, 1, mFont.tahoma_7_grey);
				}
			}
			if (i == this.selected)
			{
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
	/// Lists the ranking for the current tab from CPlayer.arrayTopPlayer[currentTabIndex]. The
	/// background colour is chosen in this order: selected row, then the local player's row (IDDB
	/// equal to MyMidlet.myInfo.IDDB), then the first three rows, then the default.
	/// </summary>
	private void paintTop(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		for (int i = 0; i < CPlayer.arrayTopPlayer[this.currentTabIndex].Length; i++)
		{
			CPlayer cPlayer = CPlayer.arrayTopPlayer[this.currentTabIndex][i];
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll + iconW;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7_grey;
			if (i == this.selected)
			{
				fillH = this.ch;
				font = mFont.tahoma_7_white;
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			int color = (i == this.selected) ? 24725 : ((cPlayer.IDDB != MyMidlet.myInfo.IDDB) ? ((i < 3) ? 16759377 : 11657202) : 5373951);
			g.setColor(color);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			// Only the selected row in detail mode shows the full body, drawn lower at iconY + 35
			// after look is set to 0. Every other case shows just the head.
			if (i != this.selected)
			{
				cPlayer.paintHeadOnly(g, x + 15, iconY + 11);
			}
			else if (this.isDetail)
			{
				cPlayer.look = 0;
				cPlayer.paintBody(g, x + 15, iconY + 35);
			}
			else
			{
				cPlayer.paintHeadOnly(g, x + 15, iconY + 11);
			}
			((i == this.selected) ? mFont.tahoma_7b_yellow : mFont.tahoma_7b_green2).drawString(g, cPlayer.rank + ". " + cPlayer.name, textX + 15, rowY + 1, 0);
			// The rank value's right edge moves further left when a clan icon is shown, leaving
			// room for that icon at wScroll - 28.
			int rankInset = 25;
			if (cPlayer.clan != null && cPlayer.clan.imgID != 0)
			{
				rankInset = 40;
			}
			font.drawString(g, cPlayer.rankValue, textX + textW - rankInset, rowY + 12, 1);
			font.drawString(g, cPlayer.getLevelName(), textX + 5, rowY + 12, 0);
			// Status 0, 1 and 2 pick 7x7 source frames at y 0, 14 and 7 respectively; any other
			// status draws no mark.
			if (cPlayer.status == 0)
			{
				g.drawRegion(Panel.imgRoomStat, 0, 0, 7, 7, 0, x + iconW + 5, rowY + 3, 0, true);
			}
			if (cPlayer.status == 1)
			{
				g.drawRegion(Panel.imgRoomStat, 0, 14, 7, 7, 0, x + iconW + 5, rowY + 3, 0, true);
			}
			if (cPlayer.status == 2)
			{
				g.drawRegion(Panel.imgRoomStat, 0, 7, 7, 7, 0, x + iconW + 5, rowY + 3, 0, true);
			}
			SmallImage.drawSmallImage(g, cPlayer.imgLevel, this.wScroll - 10, rowY + rowH / 2, 0, 3, true);
			if (cPlayer.clan != null && cPlayer.clan.imgID != 0)
			{
				cPlayer.paintClanIcon(g, this.wScroll - 28, rowY + rowH / 2);
			}
			if (i == this.selected)
			{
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
	/// Uses the ranking row layout for CPlayer entries from vFriend, without a rank number or rank
	/// value. An empty vFriend shows a two-line hint centred in the scroll area and returns.
	/// Otherwise currentListLength must not exceed vFriend.size().
	/// </summary>
	private void paintFriend(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		if (this.vFriend.size() == 0)
		{
			mFont.tahoma_7_grey.drawString(g, "Bạn có thể kết bạn bằng cách chọn", this.xScroll + this.wScroll / 2, this.yScroll + this.hScroll / 2 - 10, 2);
			mFont.tahoma_7_grey.drawString(g, "menu Kết bạn trong phòng chờ", this.xScroll + this.wScroll / 2, this.yScroll + this.hScroll / 2 + 10, 2);
			return;
		}
		for (int i = 0; i < this.currentListLength; i++)
		{
			CPlayer pl = (CPlayer)this.vFriend.elementAt(i);
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll + iconW;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7_grey;
			if (i == this.selected)
			{
				fillH = this.ch;
				font = mFont.tahoma_7_white;
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			g.setColor((i != this.selected) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			if (i != this.selected)
			{
				pl.paintHeadOnly(g, x + 15, iconY + 11);
			}
			else if (this.isDetail)
			{
				pl.look = 0;
				pl.paintBody(g, x + 15, iconY + 35);
			}
			else
			{
				pl.paintHeadOnly(g, x + 15, iconY + 11);
			}
			((i == this.selected) ? mFont.tahoma_7b_yellow : mFont.tahoma_7b_green2).drawString(g, pl.name, textX + 15, rowY + 1, 0);
			font.drawString(g, pl.getLevelName(), textX + 5, rowY + 12, 0);
			if (pl.status == 0)
			{
				g.drawRegion(Panel.imgRoomStat, 0, 0, 7, 7, 0, x + iconW + 5, rowY + 3, 0, true);
			}
			if (pl.status == 1)
			{
				g.drawRegion(Panel.imgRoomStat, 0, 14, 7, 7, 0, x + iconW + 5, rowY + 3, 0, true);
			}
			if (pl.status == 2)
			{
				g.drawRegion(Panel.imgRoomStat, 0, 7, 7, 7, 0, x + iconW + 5, rowY + 3, 0, true);
			}
			SmallImage.drawSmallImage(g, pl.imgLevel, this.wScroll - 10, rowY + rowH / 2, 0, 3, true);
			if (pl.clan != null && pl.clan.imgID != 0)
			{
				pl.paintClanIcon(g, this.wScroll - 28, rowY + rowH / 2);
			}
			if (i == this.selected)
			{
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
	/// Paints a single card for plInfo with the status, level and clan layout of the list rows. It
	/// adds the full body at iconY + 45, and paintDetail2 starts 50 px below the top. The
	/// background fills from the top of the scroll area down to H. A null plInfo paints nothing.
	/// </summary>
	private void paintPlayerInfo(mGraphics g)
	{
		if (this.plInfo != null)
		{
			CPlayer cPlayer = this.plInfo;
			int x = this.xScroll;
			int iconY = this.yScroll;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll + iconW;
			int rowY = this.yScroll;
			int textW = this.wScroll - iconW;
			mFont font = mFont.tahoma_7_grey;
			g.setColor(11657202);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL - 4, this.H - rowY, true);
			cPlayer.look = 0;
			cPlayer.paintBody(g, x + 15, iconY + 45);
			mFont.tahoma_7b_yellow.drawString(g, cPlayer.name, textX + 25, rowY + 1, 0);
			font.drawString(g, cPlayer.getLevelName(), textX + 15, rowY + 12, 0);
			if (cPlayer.status == 0)
			{
				g.drawRegion(Panel.imgRoomStat, 0, 0, 7, 7, 0, x + iconW + 5, rowY + 3, 0, true);
			}
			if (cPlayer.status == 1)
			{
				g.drawRegion(Panel.imgRoomStat, 0, 14, 7, 7, 0, x + iconW + 5, rowY + 3, 0, true);
			}
			if (cPlayer.status == 2)
			{
				g.drawRegion(Panel.imgRoomStat, 0, 7, 7, 7, 0, x + iconW + 5, rowY + 3, 0, true);
			}
			SmallImage.drawSmallImage(g, cPlayer.imgLevel, this.wScroll - 10, rowY + rowH / 2, 0, 3, true);
			if (cPlayer.clan != null && cPlayer.clan.imgID != 0)
			{
				cPlayer.paintClanIcon(g, this.wScroll - 28, rowY + rowH / 2);
			}
			this.paintDetail2(g, 2 + this.X, rowY + 50);
		}
	}

	/// <summary>
	/// Delegates to paintTopClans, as paintClanMember also does.
	/// </summary>
	private void paintClan(mGraphics g)
	{
		this.paintTopClans(g);
	}

	private void paintClanMember(mGraphics g)
	{
		this.paintTopClans(g);
	}

	/// <summary>
	/// Labels come from Panel.strNapTien; row 1 uses the coin image and every other row uses gold.
	/// </summary>
	private void paintMoney(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		for (int i = 0; i < this.currentListLength; i++)
		{
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int fillH = this.ITEM_HEIGHT - 1;
			if (i == this.selected)
			{
				fillH = this.ch;
				g.setClip(2 + this.X, rowY, this.wScroll, this.ITEM_HEIGHT - 1 + this.deltaH);
			}
			if (i > this.selected)
			{
				rowY += this.deltaH;
			}
			g.setColor((i != this.selected) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			g.drawImage((i != 1) ? Panel.gold : Panel.coin, this.xScroll + 15, rowY + 11, 3, true);
			((i != this.selected) ? mFont.tahoma_7b_dark : mFont.tahoma_7b_white).drawString(g, Panel.strNapTien[i], this.xScroll + 32, rowY + 5, 0);
			if (i == this.selected)
			{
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
	/// The empty check runs before the clip and -cmy translation are set, so the message is placed
	/// in untranslated coordinates. Each row shows the name, then progress as have/require (or
	/// L.received() once isComplete), then the reward against the right edge.
	/// </summary>
	private void paintMission(mGraphics g)
	{
		if (this.vMission.size() == 0)
		{
			mFont.tahoma_7_grey.drawString(g, "Chưa có nhiệm vụ", this.xScroll + this.wScroll / 2, this.yScroll + this.hScroll / 2, 2);
			return;
		}
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		for (int i = 0; i < this.currentListLength; i++)
		{
			Mission mission = (Mission)this.vMission.elementAt(i);
			// Uses the same offset rule as the other lists, folded into one expression: rows below
			// the selected one add deltaH.
			int rowY = this.yScroll + i * this.ITEM_HEIGHT + ((i > this.selected) ? this.deltaH : 0);
			g.setColor((i != this.selected) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, (i != this.selected) ? (this.ITEM_HEIGHT - 1) : this.ch, true);
			((i == this.selected) ? mFont.tahoma_7b_yellow : mFont.tahoma_7b_green2).drawString(g, mission.name, this.xScroll + 5, rowY + 1, 0);
			mFont.tahoma_7_grey.drawString(g, mission.isComplete ? L.received() : (mission.have + "/" + mission.require), this.xScroll + 5, rowY + 12, 0);
			mFont.tahoma_7_grey.drawString(g, mission.reward, this.xScroll + this.wScroll - 5, rowY + 12, 1);
			if (i == this.selected)
			{
				this.paintDetail2(g, 2 + this.X, rowY + this.ITEM_HEIGHT - 1);
				// Restores the translation as the other lists do, but applies the scroll-area clip
				// directly with no wide clip first.
				g.translate(-g.getTranslateX(), -g.getTranslateY());
				g.translate(-this.cmx, 0);
				g.translate(this.X, this.Y);
				g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
				g.translate(0, -this.cmy);
			}
		}
	}

	/// <summary>
	/// Shows storage slots from CPlayer.arrItemBox with the same icon and name offsets as the
	/// equipment list. Null slots paint only the background. The selected slot's item, possibly
	/// null, goes to paintDetail3.
	/// </summary>
	private void paintInventory(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		g.setColor(0);
		for (int i = 0; i < this.currentListLength; i++)
		{
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll + iconW;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7_grey;
			if (i == this.selected)
			{
				fillH = this.ch;
				font = mFont.tahoma_7b_white;
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			g.setColor((i != this.selected) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			if (CPlayer.arrItemBox[i] != null)
			{
				int iconCenterX = x + iconW / 2 + ((CPlayer.arrItemBox[i].template.type == 5) ? 5 : 0) + ((CPlayer.arrItemBox[i].template.type == 10 || CPlayer.arrItemBox[i].template.type == 12) ? -5 : 0);
				int iconCenterY = iconY + rowH / 2;
				SmallImage.drawSmallImage(g, CPlayer.arrItemBox[i].template.iconID, iconCenterX, iconCenterY, 0, 3, true);
				int textDx = (CPlayer.arrItemBox[i].template.type == 5) ? 7 : 0;
				font.drawString(g, CPlayer.arrItemBox[i].template.name + ((CPlayer.arrItemBox[i].level <= 0) ? string.Empty : (" +" + CPlayer.arrItemBox[i].level)), textX + 5 + textDx + ((CPlayer.arrItemBox[i].template.type == 5) ? 5 : 0), rowY + 5, 0);
				if (CPlayer.arrItemBox[i].quantity > 1)
				{
					mFont.tahoma_7_yellow.drawString(g, CPlayer.arrItemBox[i].quantity + string.Empty, x + 23, iconY + 10, 0, mFont.tahoma_7_grey);
				}
			}
			if (i == this.selected)
			{
				this.paintDetail3(g, rowY, CPlayer.arrItemBox[i]);
			}
		}
	}

	/// <summary>
	/// Centres each Panel.strFunction label in its row (anchor 2 at xScroll + wScroll / 2). An
	/// empty strFunction returns after the clip and translation are already set.
	/// </summary>
	private void paintFunction(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		g.setColor(0);
		if (Panel.strFunction.Length == 0)
		{
			return;
		}
		for (int i = 0; i < this.currentListLength; i++)
		{
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7b_dark;
			if (i == this.selected)
			{
				fillH = this.ch;
				font = mFont.tahoma_7b_white;
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			g.setColor((i != this.selected) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			font.drawString(g, Panel.strFunction[i], this.xScroll + (this.wScroll >> 1), rowY + 5, 2);
			if (i == this.selected)
			{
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
	/// Lists CPlayer.arrItemBalo like the storage list; a zero-length array shows one message at
	/// the top and returns. Stack counts use smallFontYellow without the grey second font passed
	/// elsewhere.
	/// </summary>
	private void paintBalo(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		g.setColor(0);
		if (CPlayer.arrItemBalo.Length == 0)
		{
			mFont.tahoma_7_grey.drawString(g, "Balô bị hỏng", this.xScroll + 5, this.yScroll + 5, 0);
			return;
		}
		for (int i = 0; i < this.currentListLength; i++)
		{
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll + iconW;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7_grey;
			if (i == this.selected)
			{
				fillH = this.ch;
				font = mFont.tahoma_7b_white;
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			g.setColor((i != this.selected) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			if (CPlayer.arrItemBalo[i] != null)
			{
				int iconCenterX = x + iconW / 2 + ((CPlayer.arrItemBalo[i].template.type == 5) ? 5 : 0) + ((CPlayer.arrItemBalo[i].template.type == 10 || CPlayer.arrItemBalo[i].template.type == 12) ? -5 : 0);
				int iconCenterY = iconY + rowH / 2;
				SmallImage.drawSmallImage(g, CPlayer.arrItemBalo[i].template.iconID, iconCenterX, iconCenterY, 0, 3, true);
				int textDx = (CPlayer.arrItemBalo[i].template.type == 5) ? 7 : 0;
				font.drawString(g, CPlayer.arrItemBalo[i].template.name + ((CPlayer.arrItemBalo[i].level <= 0) ? string.Empty : (" +" + CPlayer.arrItemBalo[i].level)), textX + 5 + textDx + ((CPlayer.arrItemBalo[i].template.type == 5) ? 5 : 0), rowY + 5, 0);
				if (CPlayer.arrItemBalo[i].quantity > 1)
				{
					mFont.smallFontYellow.drawString(g, CPlayer.arrItemBalo[i].quantity + string.Empty, x + 23, iconY + 10, 0);
				}
			}
			if (i == this.selected)
			{
				this.paintDetail3(g, rowY, CPlayer.arrItemBalo[i]);
			}
		}
	}

	/// <summary>
	/// Shows the slots of CPlayer.arrItemKhamNam, with icons centred without the per-type offsets
	/// used in the other item lists. For an empty slot while type is 19, a centred label is chosen
	/// by khamMode (1 or any other value) and by whether the row is the first slot. After all rows,
	/// type 19 with khamMode other than 1 adds the help text from paintDinhNgocHelp.
	/// </summary>
	private void paintKhamNam(mGraphics g)
	{
		g.setClip(this.xScroll, this.yScroll, this.wScroll, this.hScroll);
		g.translate(0, -this.cmy);
		g.setColor(0);
		for (int i = 0; i < this.currentListLength; i++)
		{
			int x = this.xScroll;
			int iconY = this.yScroll + i * this.ITEM_HEIGHT;
			int iconW = 32;
			int rowH = this.ITEM_HEIGHT - 1;
			int textX = this.xScroll + iconW;
			int rowY = this.yScroll + i * this.ITEM_HEIGHT;
			int textW = this.wScroll - iconW;
			int fillH = this.ITEM_HEIGHT - 1;
			mFont font = mFont.tahoma_7_grey;
			if (i == this.selected)
			{
				fillH = this.ch;
				font = mFont.tahoma_7b_white;
				g.setClip(2 + this.X, rowY, this.wScroll, rowH + this.deltaH);
			}
			if (i > this.selected)
			{
				iconY += this.deltaH;
				rowY += this.deltaH;
			}
			g.setColor((i != this.selected) ? 11657202 : 24725);
			g.fillRect(2 + this.X, rowY, Panel.WIDTH_PANEL, fillH, true);
			if (CPlayer.arrItemKhamNam[i] != null)
			{
				SmallImage.drawSmallImage(g, CPlayer.arrItemKhamNam[i].template.iconID, x + iconW / 2, iconY + rowH / 2, 0, 3, true);
				int textDx = (CPlayer.arrItemKhamNam[i].template.type == 5) ? 7 : 0;
				font.drawString(g, CPlayer.arrItemKhamNam[i].template.name + ((CPlayer.arrItemKhamNam[i].level <= 0) ? string.Empty : (" +" + CPlayer.arrItemKhamNam[i].level)), textX + 5 + textDx, rowY + 5, 0);
			}
			else if (this.type == 19)
			{
				string label = (Panel.khamMode == 1) ? ((i == 0) ? "Ô trang bị / vũ khí muốn đục lỗ" : "Ô Búa chuyên dụng") : ((i == 0) ? "Ô trang bị có lỗ trống" : "Ô ngọc muốn đính");
				mFont.tahoma_7b_dark.drawString(g, label, this.xScroll + (this.wScroll >> 1), rowY + 5, 2);
			}
			if (i == this.selected)
			{
				this.paintDetail3(g, rowY, CPlayer.arrItemKhamNam[i]);
			}
		}
		if (this.type == 19 && Panel.khamMode != 1)
		{
			this.paintDinhNgocHelp(g);
		}
	}

	/// <summary>
	/// Passes currentListLength and six fixed help lines to paintKhamHelp.
	/// </summary>
	private void paintDinhNgocHelp(mGraphics g)
	{
		this.paintKhamHelp(g, this.currentListLength, new string[]
		{
			"- Ô 1: trang bị đã có lỗ trống. Ô 2: viên ngọc muốn đính.",
			"- Chọn trong hành trang -> Đính ngọc, mỗi món tự vào đúng ô.",
			"- Bỏ đủ 2 món rồi chọn ô trang bị -> Đính ngọc.",
			"- Đính luôn thành công, ngọc vào lỗ trống đầu tiên, trừ 1 viên.",
			"- Ngọc cấp N cộng N% chỉ số khi mặc trang bị:",
			"  Hồng ngọc: HP, Lam ngọc: Giáp, Thạch anh tím: Tấn công, Hoàng ngọc: May mắn, Lục bảo: Đồng đội."
		});
	}

	/// <summary>
	/// Works like paintDinhNgocHelp but takes ghepListLength() as the row count; the last of its
	/// six lines is empty.
	/// </summary>
	private void paintNhapNgocHelp(mGraphics g)
	{
		this.paintKhamHelp(g, this.ghepListLength(), new string[]
		{
			"- Mỗi lượt 5 viên ngọc cùng loại, cùng cấp ghép thành 1 viên cấp cao hơn (tối đa cấp X).",
			"- Chọn ngọc / Đá may mắn / Bảo hiểm trong hành trang -> Nhập ngọc, mỗi loại tự vào đúng ô.",
			"- Đá may mắn: tăng tỉ lệ thành công, dùng 1 viên mỗi lượt, thất bại vẫn bị trừ ngọc.",
			"- Bảo hiểm: thất bại không mất ngọc, dùng 1 viên mỗi lượt.",
			"- Bỏ ngọc vào rồi chọn ô -> Nhập ngọc.",
			string.Empty
		});
	}
}
