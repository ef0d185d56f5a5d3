/// <summary>
/// The pop-up list of commands (CCanvas.menu). startAt opens it; up and down move the selection,
/// fire or either soft key runs the selected command, a tap on a row runs that row, and a tap
/// outside closes it. menuSelectedItem still holds the chosen row while the command runs.
/// </summary>
public class Menu
{
	public bool showMenu;

	public MyVector menuItems;

	public int menuSelectedItem;

	public int menuX;

	public int menuY;

	public int menuW;

	public int menuH;

	public int pos;

	private int rowH;

	/// <summary>
	/// Nothing of its own to load: the menu draws in the shared popup frame and fonts.
	/// </summary>
	public static void loadImage()
	{
	}

	/// <summary>
	/// pos 0 centres the list on the screen; any other value places it at the bottom right, above
	/// the command bar.
	/// </summary>
	public void startAt(MyVector menuItems, int pos)
	{
		if (menuItems == null || menuItems.size() == 0)
		{
			return;
		}
		this.menuItems = menuItems;
		this.pos = pos;
		this.rowH = (!CCanvas.isTouch) ? 20 : 28;
		this.menuW = 0;
		for (int i = 0; i < menuItems.size(); i++)
		{
			int w = mFont.tahoma_7b_dark.getWidth(((Command)menuItems.elementAt(i)).caption);
			if (w > this.menuW)
			{
				this.menuW = w;
			}
		}
		this.menuW += 20;
		if (this.menuW < 100)
		{
			this.menuW = 100;
		}
		if (this.menuW > CCanvas.w - 10)
		{
			this.menuW = CCanvas.w - 10;
		}
		this.menuH = menuItems.size() * this.rowH;
		if (this.menuH > CCanvas.h - CScreen.cmdH - 10)
		{
			this.menuH = CCanvas.h - CScreen.cmdH - 10;
		}
		if (pos == 0)
		{
			this.menuX = CCanvas.w - this.menuW >> 1;
			this.menuY = CCanvas.h - this.menuH >> 1;
		}
		else
		{
			this.menuX = CCanvas.w - this.menuW - 5;
			this.menuY = CCanvas.h - CScreen.cmdH - this.menuH - 5;
		}
		this.menuSelectedItem = 0;
		this.showMenu = true;
		CScreen.clearKey();
		CCanvas.clearAllPointerEvent();
	}

	public void updateMenuKey()
	{
		if (!this.showMenu)
		{
			return;
		}
		int n = this.menuItems.size();
		bool perform = false;
		if (CCanvas.keyPressed[2])
		{
			this.menuSelectedItem = (this.menuSelectedItem > 0) ? (this.menuSelectedItem - 1) : (n - 1);
		}
		else if (CCanvas.keyPressed[8])
		{
			this.menuSelectedItem = (this.menuSelectedItem < n - 1) ? (this.menuSelectedItem + 1) : 0;
		}
		else if (CCanvas.keyPressed[5] || CCanvas.keyPressed[12])
		{
			perform = true;
		}
		else if (CCanvas.keyPressed[13])
		{
			this.showMenu = false;
		}
		if (CCanvas.isPointerJustRelease && CCanvas.isPointerClick)
		{
			if (CCanvas.isPointerHoldIn(this.menuX, this.menuY, this.menuW, this.menuH - 1))
			{
				int row = this.rowAt(CCanvas.py);
				if (row >= 0 && row < n)
				{
					this.menuSelectedItem = row;
					perform = true;
				}
			}
			else
			{
				this.showMenu = false;
			}
			CCanvas.isPointerJustRelease = false;
			CCanvas.isPointerClick = false;
		}
		else if (CCanvas.isPointerDown && CCanvas.isPointerHoldIn(this.menuX, this.menuY, this.menuW, this.menuH - 1))
		{
			int row = this.rowAt(CCanvas.py);
			if (row >= 0 && row < n)
			{
				this.menuSelectedItem = row;
			}
		}
		CScreen.clearKey();
		// The menu closes before the command runs, so the command may open another menu.
		if (perform)
		{
			this.showMenu = false;
			((Command)this.menuItems.elementAt(this.menuSelectedItem)).performAction();
		}
	}

	private int rowAt(int py)
	{
		return (py - this.menuY + this.scrollY()) / this.rowH;
	}

	/// <summary>
	/// A list taller than the box scrolls so that the selected row stays in view.
	/// </summary>
	private int scrollY()
	{
		int over = this.menuItems.size() * this.rowH - this.menuH;
		if (over <= 0)
		{
			return 0;
		}
		int s = (this.menuSelectedItem + 1) * this.rowH - this.menuH;
		if (s < 0)
		{
			s = 0;
		}
		return (s <= over) ? s : over;
	}

	public void updateMenu()
	{
		if (this.showMenu && (this.menuItems == null || this.menuItems.size() == 0))
		{
			this.showMenu = false;
		}
	}

	public void paintMenu(mGraphics g)
	{
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		g.setClip(0, 0, CCanvas.w, CCanvas.h);
		CScreen.paintWhitePopup(g, this.menuY - 2, this.menuX - 2, this.menuW + 4, this.menuH + 4);
		g.setClip(this.menuX, this.menuY, this.menuW, this.menuH);
		int dy = this.menuY - this.scrollY();
		for (int i = 0; i < this.menuItems.size(); i++)
		{
			int rowY = dy + i * this.rowH;
			if (i == this.menuSelectedItem)
			{
				g.setColor(16767817);
				g.fillRect(this.menuX, rowY, this.menuW, this.rowH);
			}
			mFont.tahoma_7b_dark.drawString(g, ((Command)this.menuItems.elementAt(i)).caption, this.menuX + this.menuW / 2, rowY + (this.rowH - 12) / 2, 2);
		}
		g.setClip(0, 0, CCanvas.w, CCanvas.h);
	}
}
