/*
 * Shows queued messages one at a time on a banner towed by an airplane, scrolling from the right
 * edge leftwards. setInfo appends to the shared list, update moves the banner and advances to the
 * next message once one has fully left the screen, and paint always draws list element 0. The
 * popup removes itself from CCanvas.currentPopup when the list runs empty, and show refuses to add
 * a second InfoPopup. loadImage must run before paint, since paint indexes flag 0 to 3.
 */
using System;
using UnityEngine;

public class InfoPopup : Popup
{
	public static void loadImage()
	{
		InfoPopup.flag = new Image[4];
		for (int i = 0; i < 4; i++)
		{
			InfoPopup.flag[i] = CCanvas.loadImage("/gui2/flag" + i.ToString() + ".png");
		}
	}

	/// <summary>
	/// Lazily created single instance, so every caller shares one message queue.
	/// </summary>
	public static InfoPopup gI()
	{
		if (InfoPopup.me != null)
		{
			return InfoPopup.me;
		}
		return InfoPopup.me = new InfoPopup();
	}

	public override void show()
	{
		int alreadyShown = 0;
		for (int i = 0; i < CCanvas.currentPopup.size(); i++)
		{
			if (CCanvas.currentPopup.elementAt(i) is InfoPopup)
			{
				alreadyShown = 1;
				break;
			}
		}
		if (alreadyShown == 0)
		{
			base.show();
		}
	}

	public void setInfo(string info)
	{
		this.list.addElement(info);
		// Only the first queued message sets up the scroll; later ones wait in the list and are
		// measured when they reach the front in update. For a 100 px message, lim is -248,
		// lengthFlag 80 and nMid 2.
		if (this.list.size() == 1)
		{
			this.x = CCanvas.w;
			this.lim = -mFont.tahoma_7.getWidth(info) - 148;
			this.lengthFlag = mFont.tahoma_7.getWidth((string)this.list.elementAt(0)) - 20;
			this.nMid = this.lengthFlag / 40;
			Music.play(Music.PROPELLER, 10f);
		}
		if (info.Equals(L.yourTurn()))
		{
			if (CScreen.isUseHighFrameRate())
			{
				this.v = 3;
			}
			else
			{
				this.v = 5;
			}
		}
		else
		{
			this.v = 2;
		}
		// Speed is reset on every call, so the most recently added message sets the speed of
		// whatever is currently scrolling.
		this.ap.speed = this.v;
	}

	public override void update()
	{
		this.ap.update();
		this.x -= this.v;
		// The banner has gone once x passes lim, which is the text width plus 148 px beyond the
		// left edge.
		if (this.x < this.lim)
		{
			this.x = CCanvas.w;
			this.list.removeElementAt(0);
			if (this.list.size() <= 0)
			{
				CCanvas.currentPopup.removeElement(this);
				return;
			}
			Music.play(Music.PROPELLER, 10f);
			this.lim = -mFont.tahoma_7.getWidth((string)this.list.elementAt(0)) - 148;
			this.lengthFlag = mFont.tahoma_7.getWidth((string)this.list.elementAt(0)) - 20;
			this.nMid = this.lengthFlag / 40;
		}
	}

	public override void paint(mGraphics g)
	{
		// Undo any translation so the banner is drawn in screen coordinates.
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		int bannerY = 17;
		if (CCanvas.curScr == CCanvas.gameScr)
		{
			bannerY = 20;
		}
		if (CCanvas.panel.isShow || CCanvas.curScr == CCanvas.prepareScr)
		{
			bannerY = 27;
		}
		string text = (string)this.list.elementAt(0);
		int tileX = this.x + 60;
		g.drawImage(InfoPopup.flag[0], tileX, bannerY, 0, false);
		this.ap.paint(g, this.x + 5, bannerY - 6, 0);
		// Middle tiles, each 40 px wide, start at x+100 and repeat nMid+1 times; the clip trims
		// the last one so the body is exactly lengthFlag wide.
		g.setClip(tileX + 40, bannerY, this.lengthFlag, 30);
		for (int i = 0; i <= this.nMid; i++)
		{
			tileX += 40;
			g.drawImage(InfoPopup.flag[1], tileX, bannerY, 0, true);
		}
		g.setClip(0, 0, CCanvas.w, CCanvas.h);
		// The tail image swaps every 4 ticks to flap.
		if (CCanvas.gameTick % 8 < 4)
		{
			g.drawImage(InfoPopup.flag[2], this.x + 100 + this.lengthFlag, bannerY + 1, 0, false);
		}
		else
		{
			g.drawImage(InfoPopup.flag[3], this.x + 100 + this.lengthFlag, bannerY, 0, false);
		}
		MyVector pieces = new MyVector();
		int wrapW = CCanvas.w - 30;
		pieces = mFont.tahoma_7.splitFontVector(text, wrapW);
		for (int j = 0; j < pieces.size(); j++)
		{
			string piece = (string)pieces.elementAt(j);
			// Wrapped pieces are laid out side by side, wrapW apart, on one line rather than
			// stacked.
			int pieceX = this.x + 88 + wrapW * j;
			if (CCanvas.curScr == CCanvas.gameScr)
			{
				mFont.tahoma_7.drawString(g, piece, pieceX, bannerY + 9, 0);
			}
			else
			{
				mFont.tahoma_7.drawString(g, piece, pieceX, bannerY + 9, 0);
			}
		}
	}

	private static InfoPopup me;

	public MyVector list = new MyVector();

	private int wPanel;

	public static Image[] flag;

	private int x;

	private int lim;

	private int lengthFlag;

	private int nMid;

	private Airplane ap = new Airplane((sbyte)1, (sbyte)0);

	private int v;
}
