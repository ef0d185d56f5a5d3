/*
 * Shows a speech bubble whose text is wrapped to popupW minus 10 pixels, with a height of 10 per
 * line plus 4, placed above an arrow point just above the given spot. show and showSingle place it
 * once and keep it inside the canvas, while show2 re-anchors it above a CPlayer on every update.
 * timeOut counts update calls and removes the popup from CCanvas.currentPopup when it reaches
 * zero.
 */
using UnityEngine;
public class ChatPopup : Popup
{
	public int timeOut;

	public int xArrow;

	public int yArrow;

	public int x;

	public int y;

	public int h;

	private string[] chats;

	private CPlayer p;

	private bool isShow2;

	public int popupW = 60;

	public static Image imgChat = GameScr.imgChat;

	public void show(int time, int x, int y, string chat)
	{
		this.isShow2 = false;
		this.prepareData(time, x, y, chat);
		base.show();
	}

	public void show2(int time, CPlayer p, string chat)
	{
		this.p = p;
		this.isShow2 = true;
		this.chats = mFont.smallFontYellow.splitFontArray(chat, this.popupW - 10);
		this.h = 10 * this.chats.Length + 4;
		// The starting position comes from the popup's current x and y; the next update replaces
		// it with the player's position.
		this.xArrow = this.x - 2;
		this.yArrow = this.y - 4;
		this.x = this.xArrow - this.popupW / 2;
		this.y = this.yArrow - this.h;
		this.timeOut = time;
		base.show();
	}

	private void prepareData(int time, int x, int y, string chat)
	{
		this.chats = mFont.smallFontYellow.splitFontArray(chat, this.popupW - 10);
		this.h = 10 * this.chats.Length + 4;
		this.xArrow = x - 2;
		this.yArrow = y - 4;
		this.x = this.xArrow - this.popupW / 2;
		this.y = this.yArrow - this.h;
		while (this.x < 10)
		{
			this.x++;
		}
		// This loop runs after the left-margin loop, so when popupW is wider than the canvas minus
		// 20 the right margin wins and x ends below 10.
		while (this.x + this.popupW > CCanvas.w - 10)
		{
			this.x--;
		}
		this.timeOut = time;
	}

	public void showSingle(int time, int x, int y, string chat)
	{
		this.prepareData(time, x, y, chat);
		base.showSingle();
	}

	public override void update()
	{
		if (this.isShow2 && this.p != null)
		{
			this.x = this.p.x;
			this.y = this.p.y - 40;
			this.xArrow = this.x - 2;
			this.yArrow = this.y - 4;
			this.x = this.xArrow - (this.popupW >> 1);
			this.y = this.yArrow - this.h;
		}
		// A timeOut of 0 or less never expires on its own.
		if (this.timeOut > 0)
		{
			this.timeOut--;
			if (this.timeOut == 0)
			{
				CCanvas.currentPopup.removeElement(this);
			}
		}
	}

	public override void paint(mGraphics g)
	{
		// A show2 popup without a player draws nothing.
		if (!this.isShow2 || this.p != null)
		{
			g.setColor(16711553);
			g.fillRect(this.x - 5, this.y - 5, this.popupW + 10, this.h + 10, false);
			g.setColor(0);
			g.drawRect(this.x - 5, this.y - 5, this.popupW + 10, this.h + 10, false);
			g.drawImage(ChatPopup.imgChat, this.xArrow, this.yArrow + 5, 0, false);
			int lineY = this.y + 2;
			for (int i = 0; i < this.chats.Length; i++)
			{
				mFont.tahoma_7.drawString(g, this.chats[i], this.x + this.popupW / 2, lineY, 2);
				lineY += 10;
			}
		}
	}
}
