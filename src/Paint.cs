/*
 * Draws the command bar's three captions at the bottom of the screen. With no touch input and zoom
 * level 1, the bar comes from CScreen.paintCmd and the captions are plain text near the left edge,
 * centre and right edge. Otherwise, a command with positive x and y paints itself, and one without
 * gets a 76-wide button drawn through Command.paintOngMau. That button uses the btn1 images when
 * CScreen.keyTouch matches its slot (0 left, 1 centre, 2 right) and the btn0 images when it does
 * not.
 */
using UnityEngine;

	public class Paint
	{
		/// <summary>
		/// A null command, or one whose caption measures zero width, draws nothing.
		/// </summary>
		public void paintCmdBar(mGraphics g, Command left, Command center, Command right)
		{
			if (!CCanvas.isTouch && mGraphics.zoomLevel == 1)
			{
				CScreen.paintCmd(g);
			}
			mFont tahoma_7b_dark = mFont.tahoma_7b_dark;
			// Pushes every caption down one pixel inside the bar.
			int captionDy = 1;
			if (left != null && tahoma_7b_dark.getWidth(left.caption) > 0)
			{
				if (!CCanvas.isTouch && mGraphics.zoomLevel == 1)
				{
					tahoma_7b_dark.drawString(g, left.caption, 5, CCanvas.h - CScreen.cmdH + 5 + captionDy, 0);
				}
				else if (left.x > 0 && left.y > 0)
				{
					left.paint(g);
				}
				else
				{
					if (CScreen.keyTouch == 0)
					{
						// The left button starts at x 1, and its caption is centred at 38, half
						// the 76 width.
						Command.paintOngMau(CScreen.btn1left, CScreen.btn1mid, CScreen.btn1right, 1f, CCanvas.h - CScreen.cmdH - 1, 76, g);
					}
					else
					{
						Command.paintOngMau(CScreen.btn0left, CScreen.btn0mid, CScreen.btn0right, 1f, CCanvas.h - CScreen.cmdH - 1, 76, g);
					}
					tahoma_7b_dark.drawString(g, left.caption, 38, CCanvas.h - CScreen.cmdH + 5 + captionDy, 2);
				}
			}
			if (center != null && tahoma_7b_dark.getWidth(center.caption) > 0)
			{
				if (!CCanvas.isTouch && mGraphics.zoomLevel == 1)
				{
					tahoma_7b_dark.drawString(g, center.caption, CCanvas.hw, CCanvas.h - CScreen.cmdH + 5 + captionDy, 2);
				}
				else if (center.x > 0 && center.y > 0)
				{
					center.paint(g);
				}
				else
				{
					if (CScreen.keyTouch == 1)
					{
						// Starting at hw-38 centres the 76-wide button on the caption at hw.
						Command.paintOngMau(CScreen.btn1left, CScreen.btn1mid, CScreen.btn1right, (float)(CCanvas.hw - 38), CCanvas.h - CScreen.cmdH - 1, 76, g);
					}
					else
					{
						Command.paintOngMau(CScreen.btn0left, CScreen.btn0mid, CScreen.btn0right, (float)(CCanvas.hw - 38), CCanvas.h - CScreen.cmdH - 1, 76, g);
					}
					tahoma_7b_dark.drawString(g, center.caption, CCanvas.hw, CCanvas.h - CScreen.cmdH + 5 + captionDy, 2);
				}
			}
			if (right != null && tahoma_7b_dark.getWidth(right.caption) > 0)
			{
				if (!CCanvas.isTouch && mGraphics.zoomLevel == 1)
				{
					tahoma_7b_dark.drawString(g, right.caption, CCanvas.w - 5, CCanvas.h - CScreen.cmdH + 5 + captionDy, 1);
				}
				else if (right.x > 0 && right.y > 0)
				{
					right.paint(g);
				}
				else
				{
					if (CScreen.keyTouch == 2)
					{
						// On a 320-wide screen, the button starts at 243 and its caption sits at
						// 282.
						Command.paintOngMau(CScreen.btn1left, CScreen.btn1mid, CScreen.btn1right, (float)(CCanvas.w - 77), CCanvas.h - CScreen.cmdH - 1, 76, g);
					}
					else
					{
						Command.paintOngMau(CScreen.btn0left, CScreen.btn0mid, CScreen.btn0right, (float)(CCanvas.w - 77), CCanvas.h - CScreen.cmdH - 1, 76, g);
					}
					tahoma_7b_dark.drawString(g, right.caption, CCanvas.w - 38, CCanvas.h - CScreen.cmdH + 5 + captionDy, 2);
				}
			}
		}

		public static int hTab = 24;
	}
