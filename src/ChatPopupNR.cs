/// <summary>
/// The speech box of an NPC or of the server (currChatPopup): the text, wrapped into says, in a box
/// at the top of the screen, with the NPC's face when there is one. It usually comes with a menu of
/// answers; without one a tap on the box closes it. As a listener: 1000 opens the link it was given
/// and closes the box, 1001 closes it.
/// </summary>
public class ChatPopupNR : IActionListener
{
	public static ChatPopupNR currChatPopup;

	public string[] says;

	public int avatar = -1;

	public int timeOut;

	public int x;

	public int y;

	private int boxX;

	private int boxY;

	private int boxW;

	private int boxH;

	public static void addChatPopup(string chat, int time, int x, int y)
	{
		ChatPopupNR.addChatPopup(-1, chat, time, x, y);
	}

	/// <summary>
	/// An empty text clears the box. time is counted in frames.
	/// </summary>
	public static void addChatPopup(int avatar, string chat, int time, int x, int y)
	{
		if (chat == null || chat.Equals(string.Empty))
		{
			ChatPopupNR.currChatPopup = null;
			return;
		}
		ChatPopupNR cp = new ChatPopupNR();
		cp.avatar = avatar;
		cp.timeOut = time;
		cp.x = x;
		cp.y = y;
		cp.boxW = CCanvas.w - 20;
		if (cp.boxW > 300)
		{
			cp.boxW = 300;
		}
		int face = (avatar < 0) ? 0 : 40;
		cp.says = mFont.tahoma_7b_dark.splitFontArray(chat, cp.boxW - 20 - face);
		cp.boxH = cp.says.Length * 12 + 14;
		if (avatar >= 0 && cp.boxH < 50)
		{
			cp.boxH = 50;
		}
		cp.boxX = CCanvas.w - cp.boxW >> 1;
		cp.boxY = 5;
		ChatPopupNR.currChatPopup = cp;
	}

	public void update()
	{
		if (this.timeOut > 0)
		{
			this.timeOut--;
			if (this.timeOut == 0 && ChatPopupNR.currChatPopup == this)
			{
				ChatPopupNR.currChatPopup = null;
			}
		}
	}

	public void updateKey()
	{
		if (CCanvas.isPointerJustRelease && CCanvas.isPointerClick && CCanvas.isPointerHoldIn(this.boxX, this.boxY, this.boxW, this.boxH))
		{
			CCanvas.isPointerJustRelease = false;
			CCanvas.isPointerClick = false;
			ChatPopupNR.currChatPopup = null;
		}
	}

	public void perform(int idAction, object p)
	{
		if (idAction == 1000 && p != null)
		{
			MyMidlet.instance.platformRequest((string)p);
		}
		if (idAction == 1000 || idAction == 1001)
		{
			ChatPopupNR.currChatPopup = null;
		}
	}

	public void paint(mGraphics g)
	{
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		g.setClip(0, 0, CCanvas.w, CCanvas.h);
		CScreen.paintWhitePopup(g, this.boxY, this.boxX, this.boxW, this.boxH);
		int textX = this.boxX + 10;
		if (this.avatar >= 0)
		{
			SmallImage.drawSmallImage(g, this.avatar, this.boxX + 5, this.boxY + 5, 0, 0, false);
			textX += 40;
		}
		for (int i = 0; i < this.says.Length; i++)
		{
			mFont.tahoma_7b_dark.drawString(g, this.says[i], textX, this.boxY + 7 + i * 12, 0);
		}
	}
}
