namespace Assets.src.player
{
	/// <summary>
	/// The clan-icon picker drawn over the clan panel once S→C -103 (action 1 or 3) has filled
	/// ClanImage.vClanImage with page currPage of maxPage. Choosing an icon sends -103 action 2
	/// (found a clan named text) when the player has no clan, else action 4 (new icon, with text as
	/// the slogan). Left/right (or the arrows below the list) ask for the other pages.
	/// </summary>
	public class TabClanIcon
	{
		/// <summary>
		/// Colours of the plain icons, by -idImage; entry 0 is not used.
		/// </summary>
		public static int[] clanColor = new int[11] { 0, 16711680, 65280, 255, 16776960, 10027263, 16746496, 16738740, 16777215, 0, 9127187 };

		public static string[] clanName = new string[11] { string.Empty, "Đỏ", "Xanh lá", "Xanh dương", "Vàng", "Tím", "Cam", "Hồng", "Trắng", "Đen", "Nâu" };

		public static int currPage;

		public static int maxPage;

		private const int ROW_H = 22;

		public bool isShow;

		/// <summary>
		/// The new clan's name, or the slogan when changing the icon.
		/// </summary>
		public string text = string.Empty;

		private int x;

		private int y;

		private int w;

		private int h;

		private int select;

		/// <summary>
		/// With isRequest the first page is asked for first; the list shows when it arrives.
		/// </summary>
		public void show(bool isRequest)
		{
			if (isRequest)
			{
				requestPage(0);
				return;
			}
			isShow = true;
			select = ((!CCanvas.isTouch) ? 0 : (-1));
			w = 160;
			h = 20 + System.Math.Max(ClanImage.vClanImage.size(), 1) * ROW_H + 20;
			x = CCanvas.hw - w / 2;
			y = CCanvas.hh - h / 2;
		}

		private bool isCreate()
		{
			return CPlayer.myPlayer.clan == null;
		}

		private void requestPage(int page)
		{
			GameService.gI().getClan((sbyte)((!isCreate()) ? 3 : 1), 0, string.Empty, (sbyte)page);
			InfoDlg.showWait();
		}

		private void choose(int index)
		{
			if (index < 0 || index >= ClanImage.vClanImage.size())
			{
				return;
			}
			ClanImage clanImage = (ClanImage)ClanImage.vClanImage.elementAt(index);
			GameService.gI().getClan((sbyte)((!isCreate()) ? 4 : 2), (short)clanImage.idImage, text, 0);
			isShow = false;
			InfoDlg.showWait();
		}

		public void paint(mGraphics g)
		{
			g.setClip(0, 0, CCanvas.w, CCanvas.h);
			Panel.paintPopUp(g, x, y, w, h, 16777215, false);
			mFont.tahoma_7b_dark.drawString(g, L.select_clan_icon(), x + w / 2, y + 5, mFont.CENTER);
			for (int i = 0; i < ClanImage.vClanImage.size(); i++)
			{
				ClanImage clanImage = (ClanImage)ClanImage.vClanImage.elementAt(i);
				int rowY = y + 20 + i * ROW_H;
				g.setColor((i != select) ? 11657202 : 24725);
				g.fillRect(x + 4, rowY, w - 8, ROW_H - 1, false);
				if (clanImage.idImage < 0)
				{
					g.setColor((clanColor[-clanImage.idImage] != 0) ? 0 : 16777215);
					g.fillRect(x + 10, rowY + 6, 14, 8, false);
					g.setColor(clanColor[-clanImage.idImage]);
					g.fillRect(x + 11, rowY + 7, 12, 6, false);
				}
				else
				{
					SmallImage.drawSmallImage(g, clanImage.idImage, x + 17, rowY + ROW_H / 2, 0, 3, false);
				}
				mFont font = ((i != select) ? mFont.tahoma_7_grey : mFont.tahoma_7_white);
				font.drawString(g, clanImage.name, x + 30, rowY + 5, mFont.LEFT);
				string price = ((clanImage.xu > 0) ? (CRes.formatNumber(clanImage.xu) + " " + L.xu()) : ((clanImage.luong <= 0) ? L.free() : (CRes.formatNumber(clanImage.luong) + " " + L.luong())));
				mFont.tahoma_7_yellow.drawString(g, price, x + w - 8, rowY + 5, mFont.RIGHT);
			}
			if (maxPage > 1)
			{
				mFont.tahoma_7_grey.drawString(g, ((currPage <= 0) ? string.Empty : "<  ") + (currPage + 1) + "/" + maxPage + ((currPage >= maxPage - 1) ? string.Empty : "  >"), x + w / 2, y + h - 16, mFont.CENTER);
			}
		}

		public void updateKey()
		{
			int n = ClanImage.vClanImage.size();
			if (CCanvas.keyPressed[2] && n > 0)
			{
				select = ((select <= 0) ? (n - 1) : (select - 1));
			}
			else if (CCanvas.keyPressed[8] && n > 0)
			{
				select = ((select >= n - 1) ? 0 : (select + 1));
			}
			else if (CCanvas.keyPressed[4] && currPage > 0)
			{
				requestPage(currPage - 1);
			}
			else if (CCanvas.keyPressed[6] && currPage < maxPage - 1)
			{
				requestPage(currPage + 1);
			}
			else if (CCanvas.keyPressed[5] || CCanvas.keyPressed[12])
			{
				choose(select);
			}
			else if (CCanvas.keyPressed[13])
			{
				isShow = false;
			}
		}

		/// <summary>
		/// Touch: a tap selects a row and a second tap on it chooses; a tap on the left or right of
		/// the page line turns the page; a tap outside closes the picker.
		/// </summary>
		public void update()
		{
			if (!CCanvas.isPointerJustRelease)
			{
				return;
			}
			bool inside = CCanvas.isPointerHoldIn(x, y, w, h);
			CCanvas.isPointerJustRelease = false;
			if (!inside)
			{
				isShow = false;
				return;
			}
			int row = (CCanvas.py - y - 20) / ROW_H;
			if (CCanvas.py >= y + 20 && row < ClanImage.vClanImage.size())
			{
				if (row == select)
				{
					choose(row);
				}
				else
				{
					select = row;
				}
			}
			else if (CCanvas.py >= y + h - 20)
			{
				if (CCanvas.px < x + w / 2 && currPage > 0)
				{
					requestPage(currPage - 1);
				}
				else if (CCanvas.px >= x + w / 2 && currPage < maxPage - 1)
				{
					requestPage(currPage + 1);
				}
			}
		}
	}
}
