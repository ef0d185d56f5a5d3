/// <summary>
/// A soft key or on-screen button. A command with x and y both set is drawn and hit-tested at its own
/// place; otherwise the command bar draws it in a left, centre or right slot. performAction hands
/// idAction and p to the listener; a command built without one acts on the current screen.
/// </summary>
public class Command
{
	public string caption;

	public IActionListener actionListener;

	public int idAction;

	public object p;

	public Image img;

	public int x;

	public int y;

	public int w = CScreen.cmdW;

	public int h = CScreen.cmdH;

	public bool isFocus;

	private static Image imgBack;

	public Command(string caption, IActionListener actionListener, int action, object p)
	{
		this.caption = caption;
		this.actionListener = actionListener;
		this.idAction = action;
		this.p = p;
	}

	public Command(string caption, int action)
		: this(caption, null, action, null)
	{
	}

	/// <summary>
	/// The back arrow of the top-left back button, loaded on first use.
	/// </summary>
	public static Image back
	{
		get
		{
			if (imgBack == null)
			{
				imgBack = CCanvas.loadImage("/gui2/back.png");
			}
			return imgBack;
		}
	}

	public void performAction()
	{
		IActionListener listener = this.actionListener;
		if (listener == null)
		{
			listener = CCanvas.curScr as IActionListener;
		}
		if (listener != null)
		{
			listener.perform(this.idAction, this.p);
		}
	}

	/// <summary>
	/// Widens the button to fit its caption: 76 at least, else the caption plus 20.
	/// </summary>
	public void setType()
	{
		this.w = mFont.tahoma_7b_dark.getWidth(this.caption) + 20;
		if (this.w < CScreen.cmdW)
		{
			this.w = CScreen.cmdW;
		}
		this.h = CScreen.cmdH;
	}

	/// <summary>
	/// True on the frame a tap is released inside the button (a drag that left it does not count).
	/// </summary>
	public bool isPointerPressInside()
	{
		if (CCanvas.isPointerClick && CCanvas.isPointerJustRelease && CCanvas.isPointerHoldIn(this.x, this.y, this.w, this.h) && CCanvas.isPointerLast(this.x, this.y, this.w, this.h))
		{
			return true;
		}
		return false;
	}

	public void paint(mGraphics g)
	{
		if (this.img != null)
		{
			g.drawImage(this.img, this.x, this.y, 0);
			return;
		}
		if (this.caption == null || this.caption.Equals(string.Empty))
		{
			return;
		}
		// The button shows pressed while it has key focus or a finger is held on it.
		if (this.isFocus || (CCanvas.isPointerDown && CCanvas.isPointerHoldIn(this.x, this.y, this.w, this.h)))
		{
			Command.paintOngMau(CScreen.btn1left, CScreen.btn1mid, CScreen.btn1right, (float)this.x, this.y, this.w, g);
		}
		else
		{
			Command.paintOngMau(CScreen.btn0left, CScreen.btn0mid, CScreen.btn0right, (float)this.x, this.y, this.w, g);
		}
		string[] lines = mFont.split(this.caption, "\n");
		int lineY = this.y + (this.h - lines.Length * 11) / 2;
		for (int i = 0; i < lines.Length; i++)
		{
			mFont.tahoma_7b_dark.drawString(g, lines[i], this.x + this.w / 2, lineY + i * 11, 2);
		}
	}

	/// <summary>
	/// Draws a button of width w from a left cap, a tiled middle and a right cap.
	/// </summary>
	public static void paintOngMau(Image imgLeft, Image imgMid, Image imgRight, float x, int y, int w, mGraphics g)
	{
		int wLeft = (imgLeft == null) ? 0 : mGraphics.getImageWidth(imgLeft);
		int wRight = (imgRight == null) ? 0 : mGraphics.getImageWidth(imgRight);
		int wMid = (imgMid == null) ? 0 : mGraphics.getImageWidth(imgMid);
		if (wMid > 0)
		{
			for (int i = wLeft; i < w - wRight; i += wMid)
			{
				g.drawImage(imgMid, x + (float)i, (float)y, 0, true);
			}
		}
		if (imgLeft != null)
		{
			g.drawImage(imgLeft, x, (float)y, 0, true);
		}
		if (imgRight != null)
		{
			g.drawImage(imgRight, x + (float)(w - wRight), (float)y, 0, true);
		}
	}
}
