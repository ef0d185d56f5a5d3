/*
 * An abstract base for game screens that also holds the input, screen-size and image state all
 * screens share. show makes a screen the current CCanvas.curScr after clearing input. Each frame,
 * input checks key indices 5, 12 and 13, or a pointer release over the bottom command bar, and
 * runs the center, left or right command. paint resets translation and clipping, then draws that
 * command bar unless a dialog or menu is open. The static border helpers tile 22-pixel popup
 * images, so they rely on loadImage having already filled those image fields.
 */
using System;
using UnityEngine;

public abstract class CScreen
{
	/// <summary>
	/// Command slot codes for getCmdPointerPressed and getCmdPointerLast: 0 is left, 1 is right and
	/// any other value is center; keyTouch uses a different order (0 left, 1 center, 2 right).
	/// </summary>
	public const sbyte CMD_LEFT = 0;

	public const sbyte CMD_RIGHT = 1;

	public const sbyte CMD_CENTER = 2;

	// Menu levels of MenuScr: the root list, its submenus and their second level.
	public const sbyte MENU_ROOT = 0;

	public const sbyte MENU_FIRST = 1;

	public const sbyte MENU_SECOND = 2;

	/// <summary>
	/// Size of each soft-command hit area along the bottom edge of the screen.
	/// </summary>
	public static int cmdW = 76;

	public static int cmdH = 25;

	/// <summary>
	/// Screen size used by the sbyte hit tests, paintCmd and paint; the Command overload of
	/// getCmdPointerLast reads CCanvas.w and CCanvas.h instead.
	/// </summary>
	public static int w;

	public static int h;

	public static int ITEM_HEIGHT;

	public int midCommandW = 32;

	public Command left;

	public Command center;

	public Command right;

	public bool menuScroll;

	/// <summary>
	/// Camera easing state for moveCamera: cmtoX is the target, cmx the current position, cmdx a
	/// fixed-point accumulator and cmvx the last step's scaled distance.
	/// </summary>
	public int cmtoX;

	public int cmx;

	public int cmdx;

	public int cmvx;

	public int cmxLim;

	public static Image imgInfoPopup;

	public static Image cup;

	public static Image imgCmd;

	public static Image cmd;

	public static Image popup00;

	public static Image popup01;

	public static Image popup02;

	public static Image popup03;

	public static Image popup04;

	public static Image popup05;

	public static Image popup06;

	public static Image popup07;

	public static Image popup10;

	public static Image popup11;

	public static Image popup12;

	public static Image popup13;

	public static Image popup14;

	public static Image popup15;

	public static Image popup16;

	public static Image popup17;

	public static Image btn0left;

	public static Image btn0right;

	public static Image btn0mid;

	public static Image btn1left;

	public static Image btn1right;

	public static Image btn1mid;

	public static bool isMoto;

	public static bool isBB;

	public static bool isNX;

	/// <summary>
	/// Set only by show(CScreen), to the screen passed in.
	/// </summary>
	public static CScreen lastSCreen;

	public static int currKey;

	public static bool keyUp;

	public static bool keyDown;

	public static bool keyLeft;

	public static bool keyRight;

	public static bool keyFire;

	/// <summary>
	/// -1 when no command slot is touched; getCmdPointerLast(Command) sets 0, 1 or 2 while the
	/// pointer is held over the left, center or right slot, and input resets it when a command
	/// fires.
	/// </summary>
	public static int keyTouch = -1;

	/// <summary>
	/// An exception stops loading at the failing image and is only logged, so later fields keep
	/// their previous values.
	/// </summary>
	public static void loadImage()
	{
		try
		{
			cup = CCanvas.loadImage("/cup.png");
			imgCmd = CCanvas.loadImage("/gui2/cmd.png");
			popup00 = CCanvas.loadImage("/gui2/popup00.png");
			popup01 = CCanvas.loadImage("/gui2/popup01.png");
			popup02 = CCanvas.loadImage("/gui2/popup02.png");
			popup03 = CCanvas.loadImage("/gui2/popup03.png");
			popup04 = CCanvas.loadImage("/gui2/popup04.png");
			popup05 = CCanvas.loadImage("/gui2/popup05.png");
			popup06 = CCanvas.loadImage("/gui2/popup06.png");
			popup07 = CCanvas.loadImage("/gui2/popup07.png");
			popup10 = CCanvas.loadImage("/gui2/popup10.png");
			popup11 = CCanvas.loadImage("/gui2/popup11.png");
			popup12 = CCanvas.loadImage("/gui2/popup12.png");
			popup13 = CCanvas.loadImage("/gui2/popup13.png");
			popup14 = CCanvas.loadImage("/gui2/popup14.png");
			popup15 = CCanvas.loadImage("/gui2/popup15.png");
			popup16 = CCanvas.loadImage("/gui2/popup16.png");
			popup17 = CCanvas.loadImage("/gui2/popup17.png");
			btn0left = CCanvas.loadImage("/gui2/btn0left.png");
			btn0mid = CCanvas.loadImage("/gui2/btn0mid.png");
			btn0right = CCanvas.loadImage("/gui2/btn0right.png");
			btn1left = CCanvas.loadImage("/gui2/btn1left.png");
			btn1mid = CCanvas.loadImage("/gui2/btn1mid.png");
			btn1right = CCanvas.loadImage("/gui2/btn1right.png");
		}
		catch (Exception)
		{
			Cout.LogTryCatch("loadImage cscreen");
		}
	}

	public static void paintCmd(mGraphics g)
	{
		// Tiles the 50-pixel-wide bar image 20 pixels above the bottom; the extra tile covers the
		// remainder, e.g. w = 240 gives 5 tiles spanning 0 to 250.
		for (int i = 0; i < w / 50 + 1; i++)
		{
			g.drawImage(imgCmd, i * 50, h - 20, 0);
		}
	}

	public virtual void paint(mGraphics g)
	{
		// Undoes any translation a subclass applied, so the command bar is drawn in screen
		// coordinates over the whole screen.
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		g.setClip(0, 0, w, h);
		_ = CCanvas.isTouch;
		if (CCanvas.currentDialog == null && !CCanvas.menu.showMenu)
		{
			CCanvas.paintz.paintCmdBar(g, left, center, right);
		}
	}

	public static void paintDefaultBg(mGraphics g)
	{
	}

	public virtual void update()
	{
	}

	public bool isShowing()
	{
		return CCanvas.curScr == this;
	}

	/// <summary>
	/// Moves cmx about half the remaining distance per call with fractional carry, e.g. cmx 0 to
	/// cmtoX 100: cmvx 400, cmdx 400, cmx 50, cmdx 0; next call cmvx 200, cmx 75, cmdx 8.
	/// </summary>
	public virtual void moveCamera()
	{
		if (cmx != cmtoX)
		{
			cmvx = cmtoX - cmx << 2;
			cmdx += cmvx;
			cmx += cmdx >> 3;
			// Keeps only the low four bits to carry into the next step, so the accumulator never
			// grows without bound.
			cmdx &= 0xF;
		}
	}

	public virtual void input()
	{
		// The pointer test uses the current screen's commands; clearing the key flag and
		// isPointerJustRelease stops the same press from firing again on the next frame.
		if (CCanvas.keyPressed[5] || getCmdPointerLast(CCanvas.curScr.center))
		{
			CCanvas.keyPressed[5] = false;
			keyTouch = -1;
			CCanvas.isPointerJustRelease = false;
			if (center != null)
			{
				center.performAction();
			}
		}
		if (CCanvas.keyPressed[12] || getCmdPointerLast(CCanvas.curScr.left))
		{
			CCanvas.keyPressed[12] = false;
			keyTouch = -1;
			CCanvas.isPointerJustRelease = false;
			if (left != null)
			{
				left.performAction();
			}
		}
		if (CCanvas.keyPressed[13] || getCmdPointerLast(CCanvas.curScr.right))
		{
			CCanvas.keyPressed[13] = false;
			keyTouch = -1;
			CCanvas.isPointerJustRelease = false;
			if (right != null)
			{
				right.performAction();
			}
		}
	}

	/// <summary>
	/// Clears both pressed and held flags for every key index, so a key held across a screen change
	/// does not repeat on the new screen.
	/// </summary>
	public static void clearKey()
	{
		for (int i = 0; i < CCanvas.keyPressed.Length; i++)
		{
			CCanvas.keyPressed[i] = (CCanvas.keyHold[i] = false);
		}
		keyUp = false;
		keyDown = false;
		keyLeft = false;
		keyRight = false;
	}

	/// <summary>
	/// Clearing keys and pointer events before switching keeps the press that opened this screen
	/// from acting on it.
	/// </summary>
	public virtual void show()
	{
		clearKey();
		CCanvas.clearAllPointerEvent();
		CCanvas.curScr = this;
		Cout.LogError2("======Cur scr: " + CCanvas.curScr);
	}

	/// <summary>
	/// Unlike show(), this leaves pointer events as they are and writes no log.
	/// </summary>
	public void show(CScreen LastScreen)
	{
		lastSCreen = LastScreen;
		clearKey();
		CCanvas.curScr = this;
	}

	/// <summary>
	/// Takes y before x; the black outline sits one pixel outside the white fill.
	/// </summary>
	public static void paintWhitePopup(mGraphics g, int y, int x, int width, int height)
	{
		g.setColor(16777215);
		g.fillRect(x, y, width, height);
		g.setColor(0);
		g.drawRect(x - 1, y - 1, width + 1, height + 1);
	}

	public virtual void keyPressed(int keyCode)
	{
	}

	public virtual void keyReleased(int keyCode)
	{
	}

	/// <summary>
	/// Hit areas are cmdW by cmdH on the bottom row: left at x 0, right at w - cmdW, center at (w -
	/// cmdW) &gt;&gt; 1, e.g. w = 240 puts center at 82. It is true only during a pointer click.
	/// </summary>
	public static bool getCmdPointerPressed(sbyte cmdType)
	{
		if (CCanvas.isPointerClick)
		{
			if (cmdType == 0)
			{
				if (CCanvas.isPointer(0, h - cmdH, cmdW, cmdH))
				{
					return true;
				}
			}
			else if (cmdType == 1)
			{
				if (CCanvas.isPointer(w - cmdW, h - cmdH, cmdW, cmdH))
				{
					return true;
				}
			}
			else if (CCanvas.isPointer(w - cmdW >> 1, h - cmdH, cmdW, cmdH))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same three areas as getCmdPointerPressed, tested with isPointerLast.
	/// </summary>
	public static bool getCmdPointerLast(sbyte cmdType)
	{
		if (CCanvas.isPointerClick)
		{
			if (cmdType == 0)
			{
				if (CCanvas.isPointerLast(0, h - cmdH, cmdW, cmdH))
				{
					return true;
				}
			}
			else if (cmdType == 1)
			{
				if (CCanvas.isPointerLast(w - cmdW, h - cmdH, cmdW, cmdH))
				{
					return true;
				}
			}
			else if (CCanvas.isPointerLast(w - cmdW >> 1, h - cmdH, cmdW, cmdH))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A command with nonzero x and y is hit-tested at its own bounds; otherwise its bottom-bar
	/// slot is used, a band 10 pixels taller than cmdH starting 5 above it. While a dialog is open,
	/// the dialog's commands are matched instead of the screen's. Holding over a slot only sets
	/// keyTouch; it returns true only when a click has just been released there.
	/// </summary>
	public static bool getCmdPointerLast(Command cmd)
	{
		if (cmd == null)
		{
			return false;
		}
		if (cmd.x != 0 && cmd.y != 0)
		{
			return cmd.isPointerPressInside();
		}
		if (CCanvas.currentDialog != null)
		{
			// In the dialog branch, keyTouch is set for any slot the dialog fills, even when cmd
			// is a different command.
			if (CCanvas.currentDialog.center != null && CCanvas.isPointerHoldIn(CCanvas.w - cmdW >> 1, CCanvas.h - cmdH - 5, cmdW, cmdH + 10))
			{
				keyTouch = 1;
				if (cmd == CCanvas.currentDialog.center && CCanvas.isPointerClick && CCanvas.isPointerJustRelease)
				{
					return true;
				}
			}
			if (CCanvas.currentDialog.left != null && CCanvas.isPointerHoldIn(0, CCanvas.h - cmdH - 5, cmdW, cmdH + 10))
			{
				keyTouch = 0;
				if (cmd == CCanvas.currentDialog.left && CCanvas.isPointerClick && CCanvas.isPointerJustRelease)
				{
					return true;
				}
			}
			if (CCanvas.currentDialog.right != null && CCanvas.isPointerHoldIn(CCanvas.w - cmdW, CCanvas.h - cmdH - 5, cmdW, cmdH + 10))
			{
				keyTouch = 2;
				if (cmd == CCanvas.currentDialog.right && CCanvas.isPointerClick && CCanvas.isPointerJustRelease)
				{
					return true;
				}
			}
		}
		else
		{
			if (cmd == CCanvas.curScr.left && CCanvas.isPointerHoldIn(0, CCanvas.h - cmdH - 5, cmdW, cmdH + 10))
			{
				keyTouch = 0;
				if (CCanvas.isPointerClick && CCanvas.isPointerJustRelease)
				{
					return true;
				}
			}
			if (cmd == CCanvas.curScr.right && CCanvas.isPointerHoldIn(CCanvas.w - cmdW, CCanvas.h - cmdH - 5, cmdW, cmdH + 10))
			{
				keyTouch = 2;
				if (CCanvas.isPointerClick && CCanvas.isPointerJustRelease)
				{
					return true;
				}
			}
			if (cmd == CCanvas.curScr.center && CCanvas.isPointerHoldIn(CCanvas.w - cmdW >> 1, CCanvas.h - cmdH - 5, cmdW, cmdH + 10))
			{
				keyTouch = 1;
				if (CCanvas.isPointerClick && CCanvas.isPointerJustRelease)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The frame is n * 32 + 56 wide and centered, e.g. n = 3 gives 152. The title, if present,
	/// gets a filled box 10 pixels wider than its text, centered on the frame.
	/// </summary>
	public static void paintBorderRect(mGraphics g, int y, int n, int h, string title)
	{
		int frameWidth = n * 32 + 56;
		int x = CCanvas.w / 2 - frameWidth / 2;
		paintBorderRect(g, w - frameWidth >> 1, y, frameWidth, h);
		if (title != null && title != string.Empty)
		{
			g.setColor(12965614);
			int width = mFont.tahoma_7b_white.getWidth(title);
			g.fillRect(x + frameWidth / 2 - width / 2 - 5, y + 1, width + 10, 18);
			g.setColor(6985149);
			g.drawRect(x + frameWidth / 2 - width / 2 - 5, y + 1, width + 10, 17);
			mFont.tahoma_7b_white.drawString(g, title, x + frameWidth / 2, y + 3, 2);
		}
	}

	/// <summary>
	/// A fixed 96-pixel frame that is n * 26 + 20 tall, e.g. n = 2 gives 72. There are 3 top tiles
	/// at 22, 44 and 66, and 2 side rows, the last anchored at frameHeight - 44 = 28.
	/// </summary>
	public static void paintBorderRect(mGraphics g, int x, int y, int n)
	{
		int frameWidth = 96;
		int tilesAcross = frameWidth / 22 - 1;
		int frameHeight = n * 26 + 20;
		int tilesDown = frameHeight / 22 - 1;
		g.drawImage(popup00, x, y, 0);
		for (int i = 0; i < tilesAcross; i++)
		{
			g.drawImage(popup01, x + 22 + i * 22, y, 0);
			g.drawImage(popup06, x + 22 + i * 22, y + frameHeight - 22, 0);
		}
		g.drawImage(popup02, x + frameWidth - 22, y, 0);
		for (int j = 0; j < tilesDown; j++)
		{
			int edgeY = 0;
			if (j == tilesDown - 1)
			{
				edgeY = frameHeight - 44;
				g.drawImage(popup03, x, y + edgeY, 0);
				g.drawImage(popup04, x + frameWidth - 22, y + edgeY, 0);
				continue;
			}
			g.drawImage(popup03, x, y + 22 + j * 22, 0);
			g.drawImage(popup04, x + frameWidth - 22, y + 22 + j * 22, 0);
		}
		g.drawImage(popup07, x, y + frameHeight - 22, 0);
		g.drawImage(popup05, x + frameWidth - 22, y + frameHeight - 22, 0);
		g.setColor(40416);
		g.fillRect(x + 22, y + 22, frameWidth - 44, frameHeight - 44);
	}

	/// <summary>
	/// Draws one top and bottom tile fewer in the loop, then one anchored at w - 44, so the edge
	/// meets the right corner when w is not a multiple of 22. For example, w = 100 puts tiles at
	/// 22, 44 and 56 with the corner at 78. The last side tile is anchored at h - 44 in the same
	/// way.
	/// </summary>
	public static void paintBorderRect(mGraphics g, int x, int y, int w, int h)
	{
		int tilesAcross = w / 22 - 1;
		int tilesDown = h / 22 - 1;
		g.drawImage(popup00, x, y, 0);
		for (int i = 0; i < tilesAcross - 1; i++)
		{
			g.drawImage(popup01, x + 22 + i * 22, y, 0);
			g.drawImage(popup06, x + 22 + i * 22, y + h - 22, 0);
		}
		g.drawImage(popup01, x + w - 44, y, 0);
		g.drawImage(popup06, x + w - 44, y + h - 22, 0);
		g.drawImage(popup02, x + w - 22, y, 0);
		for (int j = 0; j < tilesDown; j++)
		{
			int edgeY = 0;
			if (j == tilesDown - 1)
			{
				edgeY = h - 44;
				g.drawImage(popup03, x, y + edgeY, 0);
				g.drawImage(popup04, x + w - 22, y + edgeY, 0);
				continue;
			}
			g.drawImage(popup03, x, y + 22 + j * 22, 0);
			g.drawImage(popup04, x + w - 22, y + 22 + j * 22, 0);
		}
		g.drawImage(popup07, x, y + h - 22, 0);
		g.drawImage(popup05, x + w - 22, y + h - 22, 0);
		g.setColor(40416);
		g.fillRect(x + 22, y + 22, w - 44, h - 44);
	}

	/// <summary>
	/// Same layout as the five-argument paintBorderRect, using the popup1x images and a different
	/// fill color.
	/// </summary>
	public static void paintBorderRect2(mGraphics g, int x, int y, int w, int h)
	{
		int tilesAcross = w / 22 - 1;
		int tilesDown = h / 22 - 1;
		g.drawImage(popup10, x, y, 0);
		for (int i = 0; i < tilesAcross - 1; i++)
		{
			g.drawImage(popup11, x + 22 + i * 22, y, 0);
			g.drawImage(popup16, x + 22 + i * 22, y + h - 22, 0);
		}
		g.drawImage(popup11, x + w - 44, y, 0);
		g.drawImage(popup16, x + w - 44, y + h - 22, 0);
		g.drawImage(popup12, x + w - 22, y, 0);
		for (int j = 0; j < tilesDown; j++)
		{
			int edgeY = 0;
			if (j == tilesDown - 1)
			{
				edgeY = h - 44;
				g.drawImage(popup13, x, y + edgeY, 0);
				g.drawImage(popup14, x + w - 22, y + edgeY, 0);
				continue;
			}
			g.drawImage(popup13, x, y + 22 + j * 22, 0);
			g.drawImage(popup14, x + w - 22, y + 22 + j * 22, 0);
		}
		g.drawImage(popup17, x, y + h - 22, 0);
		g.drawImage(popup15, x + w - 22, y + h - 22, 0);
		g.setColor(16769464);
		g.fillRect(x + 22, y + 22, w - 44, h - 44);
	}

	public static bool isUseHighFrameRate()
	{
		if (Main.FPS >= 48)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// At 48 FPS or more this is true only on even gameTick values, at most every second frame;
	/// below that it is always false.
	/// </summary>
	public static bool highFrameRate()
	{
		if (Main.FPS >= 48 && CCanvas.gameTick % 2 == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only reorders arguments into the x, y, w, h overload of paintBorderRect.
	/// </summary>
	public static void paintDefaultPopup(int x, int y, int w, int h, mGraphics g)
	{
		paintBorderRect(g, x, y, w, h);
	}
}
