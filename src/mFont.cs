using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's fonts: one face and colour each. Text is drawn through the bitmap font of the face
/// (Resources "datas/fonts/NAME", see BitmapFont) when its data loads, otherwise through GUI.Label.
/// Positions are game pixels, moved by the graphics' translation; align is LEFT, RIGHT or CENTER
/// (3, HCENTER | VCENTER of mGraphics, is taken as CENTER).
/// </summary>
public class mFont
{
	public const int LEFT = 0;

	public const int RIGHT = 1;

	public const int CENTER = 2;

	public static mFont tahoma_7 = new mFont("tahoma_7", 0, 11, 5);

	public static mFont tahoma_7_blue = new mFont("tahoma_7", 2250239, 11, 5);

	public static mFont tahoma_7_blue1 = new mFont("tahoma_7", 41727, 11, 5);

	public static mFont tahoma_7_green = new mFont("tahoma_7", 51200, 11, 5);

	public static mFont tahoma_7_green2 = new mFont("tahoma_7", 6618880, 11, 5);

	public static mFont tahoma_7_grey = new mFont("tahoma_7", 5921370, 11, 5);

	public static mFont tahoma_7_red = new mFont("tahoma_7", 16711680, 11, 5);

	public static mFont tahoma_7_white = new mFont("tahoma_7", 16777215, 11, 5);

	public static mFont tahoma_7_yellow = new mFont("tahoma_7", 16776960, 11, 5);

	public static mFont tahoma_7b_blue = new mFont("tahoma_7b", 2250239, 12, 6);

	public static mFont tahoma_7b_dark = new mFont("tahoma_7b", 3811856, 12, 6);

	public static mFont tahoma_7b_green = new mFont("tahoma_7b", 51200, 12, 6);

	public static mFont tahoma_7b_green2 = new mFont("tahoma_7b", 6618880, 12, 6);

	public static mFont tahoma_7b_lightblue = new mFont("tahoma_7b", 6737151, 12, 6);

	public static mFont tahoma_7b_red = new mFont("tahoma_7b", 16711680, 12, 6);

	public static mFont tahoma_7b_unfocus = new mFont("tahoma_7b", 10263708, 12, 6);

	public static mFont tahoma_7b_white = new mFont("tahoma_7b", 16777215, 12, 6);

	public static mFont tahoma_7b_yellow = new mFont("tahoma_7b", 16776960, 12, 6);

	public static mFont bigFont = new mFont("big", 16777215, 14, 8);

	public static mFont smallFontYellow = new mFont("small", 16776960, 9, 4);

	private string face;

	private int color;

	private int height;

	// Width of every character when the bitmap font has no data.
	private int charWidth;

	public mFont(string face, int color, int height, int charWidth)
	{
		this.face = face;
		this.color = color;
		this.height = height;
		this.charWidth = charWidth;
	}

	private BitmapFont bitmapFont()
	{
		return BitmapFont.Load("datas/fonts/" + this.face);
	}

	public int getWidth(string st)
	{
		BitmapFont bitmapFont = this.bitmapFont();
		return (bitmapFont == null) ? (st.Length * this.charWidth) : (bitmapFont.Width(st) / mGraphics.zoomLevel);
	}

	public int getHeight()
	{
		BitmapFont bitmapFont = this.bitmapFont();
		return (bitmapFont == null) ? this.height : ((int)bitmapFont.lineHeight / mGraphics.zoomLevel);
	}

	public void drawString(mGraphics g, string st, int x, int y, int align)
	{
		if (align == RIGHT)
		{
			x -= this.getWidth(st);
		}
		else if (align != LEFT)
		{
			x -= this.getWidth(st) / 2;
		}
		int zoomLevel = mGraphics.zoomLevel;
		float screenX = (x + g.getTranslateX()) * zoomLevel;
		float screenY = (y + g.getTranslateY()) * zoomLevel;
		BitmapFont bitmapFont = this.bitmapFont();
		if (bitmapFont != null)
		{
			bitmapFont.Draw(st, screenX, screenY + bitmapFont.ascent, new Color((this.color >> 16 & 0xFF) / 255f, (this.color >> 8 & 0xFF) / 255f, (this.color & 0xFF) / 255f, 1f));
		}
		else
		{
			GUI.Label(new Rect(screenX, screenY, st.Length * this.charWidth * zoomLevel, this.height * zoomLevel), st);
		}
	}

	/// <summary>With a shadow font, the shadow goes one pixel down and right under the text; it is
	/// drawn only with bitmap font data, so GUI.Label records each text once.</summary>
	public void drawString(mGraphics g, string st, int x, int y, int align, mFont font)
	{
		if (font != null && font.bitmapFont() != null)
		{
			font.drawString(g, st, x + 1, y + 1, align);
		}
		this.drawString(g, st, x, y, align);
	}

	/// <summary>White bold text edged in dark, for texts over pictures.</summary>
	public static void drawStringBorder(mGraphics g, string st, int x, int y, int align)
	{
		mFont.tahoma_7b_white.drawString(g, st, x, y, align, mFont.tahoma_7b_dark);
	}

	/// <summary>Breaks src into lines no wider than lineWidth, at spaces and at each "\n"; a word
	/// wider than a line stands on a line of its own.</summary>
	public string[] splitFontArray(string src, int lineWidth)
	{
		List<string> list = new List<string>();
		string[] paragraphs = src.Split('\n');
		for (int i = 0; i < paragraphs.Length; i++)
		{
			string line = string.Empty;
			string[] words = paragraphs[i].Split(' ');
			for (int j = 0; j < words.Length; j++)
			{
				string candidate = (j == 0) ? words[j] : (line + " " + words[j]);
				if (j > 0 && this.getWidth(candidate) > lineWidth)
				{
					list.Add(line);
					candidate = words[j];
				}
				line = candidate;
			}
			list.Add(line);
		}
		return list.ToArray();
	}

	public MyVector splitFontVector(string src, int lineWidth)
	{
		MyVector lines = new MyVector();
		string[] lineArray = this.splitFontArray(src, lineWidth);
		for (int i = 0; i < lineArray.Length; i++)
		{
			lines.addElement(lineArray[i]);
		}
		return lines;
	}

	public static string[] split(string original, string separator)
	{
		return original.Split(new string[1] { separator }, StringSplitOptions.None);
	}
}
