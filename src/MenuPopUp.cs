using System;

public class MenuPopUp
{
	/// <summary>
	/// Width of one menu column in pixels; columns are laid out W + 2 = 98 pixels apart.
	/// </summary>
	private int W = 96;

	/// <summary>
	/// Sized by the static n, which is already 3 here because static initializers run before
	/// instance field initializers.
	/// </summary>
	public int[] x = new int[n];

	public int[] y = new int[n];

	public int[] w = new int[n];

	public int[] h = new int[n];

	public string[][] info = new string[n][];

	/// <summary>
	/// Selected row per column, where -1 means no row is selected.
	/// </summary>
	public int[] select = new int[3];

	public int[][] wString = new int[3][];

	public static int n = 3;

	private int menuX;

	private int menuY;

	private int menuW;

	private int menuH;

	public static int[] cmtoXSub = new int[3];

	public static int[] cmxSub = new int[3];

	public static int[] cmvxSub = new int[3];

	public static int[] cmdxSub = new int[3];

	public static int cmtoX;

	public static int cmx;

	public static int cmvx;

	public static int cmdx;

	public static int cmxLim;

	public static int currLevel;

	private int level;

	private int pa;

	private bool trans;

	public int pointerDownTime;

	public int pointerDownFirstX;

	public bool pointerIsDowning;

	public bool isDownWhenRunning;

	public int[] pointerDownLastX = new int[3];

	public bool wantUpdateList;

	private int waitToPerform;

	/// <summary>
	/// Fling velocity scaled by 100; moveCamera adds cmRun / 100 to cmtoX each frame and decays it.
	/// </summary>
	private int cmRun;

	private bool touch;

	private bool close;

	/// <summary>
	/// Replaces a column's entries and cached text widths without changing the deepest level or
	/// recomputing the layout.
	/// </summary>
	public void changePopup(int currLevel, string[] info)
	{
		this.info[currLevel] = new string[info.Length];
		wString[currLevel] = new int[info.Length];
		for (int i = 0; i < info.Length; i++)
		{
			this.info[currLevel][i] = info[i];
			wString[currLevel][i] = mFont.tahoma_7b_dark.getWidth(info[i]);
		}
	}

	/// <summary>
	/// Opens a column at currLevel and makes it the deepest one, clearing the old deepest column if
	/// it was deeper, then lays it out through init.
	/// </summary>
	public void addPopUp(int currLevel, string[] info)
	{
		if (level > currLevel)
		{
			this.info[level] = null;
		}
		level = currLevel;
		this.info[currLevel] = new string[info.Length];
		wString[currLevel] = new int[info.Length];
		for (int i = 0; i < info.Length; i++)
		{
			this.info[currLevel][i] = info[i];
			wString[currLevel][i] = mFont.tahoma_7b_dark.getWidth(info[i]);
		}
		init();
	}

	/// <summary>
	/// Lays out only the deepest column. For example, level 2 gets x = 2 * 98 + 10 = 206, and three
	/// rows give h = 3 * 26 + 20 = 98.
	/// </summary>
	public void init()
	{
		x[level] = level * (W + 2) + 10;
		y[level] = ((CCanvas.h < 200) ? (CCanvas.h - 176 >> 1) : (CCanvas.h - 180 >> 1));
		w[level] = W;
		h[level] = info[level].Length * 26 + 20;
		if (CCanvas.h > 200)
		{
			// On taller canvases this raises y until it is at least 69.
			while (y[level] - 69 < 0)
			{
				y[level]++;
			}
		}
		menuX = x[0];
		menuY = y[0];
		// menuW is the right edge from x[0], not a width, yet it is passed to isPointer as the
		// width of the hit area.
		menuW = menuX + (W + 2) * (level + 1);
		menuH = h[level];
		int margin = 90;
		if (CCanvas.w < 200)
		{
			margin = 82;
		}
		// Scroll limit. For example, level 1 gives menuW = 10 + 196 = 206; with a 240-wide canvas
		// and margin 90, that is 206 - 150 = 56.
		cmxLim = menuW - (CCanvas.w - margin);
		if (cmxLim < 0)
		{
			cmxLim = 0;
		}
		// Aims the camera at the newest column, but it is capped at cmxLim, so in the example
		// above it becomes 56.
		cmtoX = (W + 2) * level + CCanvas.w - W;
		if (cmtoX > cmxLim)
		{
			cmtoX = cmxLim;
		}
	}

	public void paint(mGraphics g)
	{
		try
		{
			g.translate(-cmx, 0);
			// Columns are painted from deepest to root, each adding its own cmxSub offset on top
			// of the translations already applied.
			for (int menuLevel = n - 1; menuLevel >= 0; menuLevel--)
			{
				if (info[menuLevel] != null && info[menuLevel].Length != 0)
				{
					g.translate(-cmxSub[menuLevel], 0);
					CScreen.paintBorderRect(g, x[menuLevel], y[menuLevel], info[menuLevel].Length);
					for (int i = 0; i < info[menuLevel].Length; i++)
					{
						if (select[menuLevel] == i)
						{
							Command.paintOngMau(CScreen.btn1left, CScreen.btn1mid, CScreen.btn1right, x[menuLevel] + 10, y[menuLevel] + 10 + i * 26, 76, g);
						}
						else
						{
							Command.paintOngMau(CScreen.btn0left, CScreen.btn0mid, CScreen.btn0right, x[menuLevel] + 10, y[menuLevel] + 10 + i * 26, 76, g);
						}
						mFont.tahoma_7b_dark.drawString(g, info[menuLevel][i], x[menuLevel] + (W >> 1), y[menuLevel] + 17 + i * 26, 2);
					}
				}
			}
			// Cancels every horizontal translation built up in this loop.
			g.translate(-g.getTranslateX(), 0);
		}
		catch (Exception ex)
		{
			Cout.LogTryCatch("menupopUp: " + ex.StackTrace);
		}
	}

	public void moveCamera()
	{
		if (cmRun != 0 && !pointerIsDowning)
		{
			cmtoX += cmRun / 100;
			if (cmtoX < 0)
			{
				cmtoX = 0;
			}
			else if (cmtoX > cmxLim)
			{
				cmtoX = cmxLim;
			}
			else
			{
				cmx = cmtoX;
			}
			cmRun = cmRun * 9 / 10;
			if (cmRun < 100 && cmRun > -100)
			{
				cmRun = 0;
			}
		}
		if (cmx != cmtoX && !pointerIsDowning)
		{
			// Fixed-point easing: each frame moves a quarter of the gap, and cmdx &= 15 keeps the
			// remainder. For example, a gap of 40 with cmdx 0 moves cmx by 10.
			cmvx = cmtoX - cmx << 2;
			cmdx += cmvx;
			cmx += cmdx >> 4;
			cmdx &= 15;
		}
		for (int i = 0; i < n; i++)
		{
			if (cmxSub[i] != cmtoXSub[i])
			{
				cmvxSub[i] = cmtoXSub[i] - cmxSub[i] << 2;
				cmdxSub[i] += cmvxSub[i];
				cmxSub[i] += cmdxSub[i] >> 4;
				cmdxSub[i] &= 15;
			}
		}
	}

	public void update()
	{
		moveCamera();
		// waitToPerform counts frames until the tapped row runs; the row runs only when the count
		// reaches zero and a row is still selected.
		if (waitToPerform <= 0)
		{
			return;
		}
		waitToPerform--;
		if (waitToPerform != 0 || select[currLevel] == -1)
		{
			return;
		}
		CRes.outz("curr level = " + currLevel + " level= " + level);
		if (currLevel >= level)
		{
			MenuScr.gI().curMenuLevel = currLevel;
			MenuScr.gI().select = select[currLevel];
			MenuScr.gI().getMenuLevel();
			return;
		}
		// Choosing a row in a shallower column closes every deeper column before the choice is
		// passed to MenuScr.
		for (int i = currLevel + 1; i <= level; i++)
		{
			info[i] = null;
		}
		level = currLevel;
		init();
		MenuScr.gI().curMenuLevel = currLevel;
		MenuScr.gI().select = select[currLevel];
		MenuScr.gI().getMenuLevel();
	}

	public void updateMenuKey()
	{
		// A release outside the menu area while not dragging resets the menu to the root list.
		if (CCanvas.isPointerJustRelease && !CCanvas.isPointer(menuX, menuY, menuW, menuH) && !pointerIsDowning)
		{
			for (int i = 0; i < n; i++)
			{
				info[i] = null;
			}
			addPopUp(0, MenuScr.menuString);
			pointerDownTime = (pointerDownFirstX = 0);
			pointerIsDowning = false;
			CCanvas.clearAllPointerEvent();
			return;
		}
		if (CCanvas.isPointerDown)
		{
			if (!pointerIsDowning && CCanvas.isPointer(menuX, menuY, menuW, menuH))
			{
				for (int j = 0; j < pointerDownLastX.Length; j++)
				{
					pointerDownLastX[j] = CCanvas.px;
				}
				pointerDownFirstX = CCanvas.px;
				pointerIsDowning = true;
				// A press that stops a running fling is remembered, so that the release does not
				// count as a tap.
				isDownWhenRunning = cmRun != 0;
				cmRun = 0;
			}
			else if (pointerIsDowning)
			{
				pointerDownTime++;
				// Holding still past the frame threshold cancels the selection in the current
				// column.
				if (pointerDownTime > ((!CScreen.isUseHighFrameRate()) ? 5 : 10) && pointerDownFirstX == CCanvas.px && !isDownWhenRunning)
				{
					pointerDownFirstX = -1000;
					select[currLevel] = -1;
				}
				int deltaX = CCanvas.px - pointerDownLastX[0];
				for (int k = 0; k < n; k++)
				{
					if (CCanvas.isPointer(x[k] - cmx, y[k] + 10, w[k], h[k]) && deltaX != 0 && select[k] != -1)
					{
						select[level] = -1;
						break;
					}
				}
				for (int index = pointerDownLastX.Length - 1; index > 0; index--)
				{
					pointerDownLastX[index] = pointerDownLastX[index - 1];
				}
				pointerDownLastX[0] = CCanvas.px;
				cmtoX -= deltaX;
				if (cmtoX < 0)
				{
					cmtoX = 0;
				}
				if (cmtoX > cmxLim)
				{
					cmtoX = cmxLim;
				}
				// When overscrolled, the drag moves at half speed, which gives a rubber-band
				// effect.
				if (cmx < 0 || cmx > cmxLim)
				{
					deltaX /= 2;
				}
				cmx -= deltaX;
				wantUpdateList = ((cmx < -(CCanvas.h / 3)) ? true : false);
			}
		}
		if (CCanvas.isPointerJustRelease && pointerIsDowning)
		{
			int releaseDelta = CCanvas.px - pointerDownLastX[0];
			CCanvas.isPointerJustRelease = false;
			// A tap means moving under 20 px since the last sample and since the press. The row is
			// (py - (y + 10)) / 26, so py = y + 70 selects row 2, and it runs after 10 frames.
			if (CRes.abs(releaseDelta) < 20 && CRes.abs(CCanvas.px - pointerDownFirstX) < 20 && !isDownWhenRunning)
			{
				cmRun = 0;
				cmtoX = cmx;
				for (int l = 0; l < n; l++)
				{
					if (CCanvas.isPointer(x[l] - cmx, y[l] + 10, w[l], h[l]))
					{
						select[l] = (CCanvas.py - (y[l] + 10)) / 26;
						currLevel = l;
					}
				}
				pointerDownFirstX = -1000;
				pointerDownTime = 0;
				waitToPerform = 10;
			}
			else if (select[level] != -1 && pointerDownTime > 5)
			{
				pointerDownTime = 0;
				waitToPerform = 1;
			}
			else if (select[level] == -1 && !isDownWhenRunning)
			{
				if (cmx < 0)
				{
					cmtoX = 0;
				}
				else if (cmx > cmxLim)
				{
					cmtoX = cmxLim;
				}
				else
				{
					// Adding the last three frame deltas gives px minus the oldest sample. The
					// result is clamped to +/-10 or 0, then negated and scaled into cmRun.
					int flingSpeed = CCanvas.px - pointerDownLastX[0] + (pointerDownLastX[0] - pointerDownLastX[1]) + (pointerDownLastX[1] - pointerDownLastX[2]);
					flingSpeed = ((flingSpeed > 10) ? 10 : ((flingSpeed >= -10) ? 0 : (-10)));
					cmRun = -flingSpeed * 100;
				}
			}
			pointerIsDowning = false;
			pointerDownTime = 0;
			CCanvas.isPointerJustRelease = false;
		}
		CCanvas.clearKeyPressed();
		CCanvas.clearKeyHold();
	}
}
