using UnityEngine;

/// <summary>
/// The drawing surface handed to every paint method, in game pixels (screen pixels divided by
/// zoomLevel). Each draw goes to the engine's GUI in screen pixels; text goes through mFont.
/// </summary>
public class mGraphics
{
	public const int HCENTER = 1;

	public const int VCENTER = 2;

	public const int LEFT = 4;

	public const int RIGHT = 8;

	public const int TOP = 16;

	public const int BOTTOM = 32;

	public static int zoomLevel = 1;

	// Extra height the screen is pushed up by while the on-screen keyboard is open.
	public static int addYWhenOpenKeyBoard;

	public int translateX;

	public int translateY;

	public int clipX;

	public int clipY;

	public int clipW;

	public int clipH;

	public bool isClip;

	public int color;

	public float colorAlpha = 1f;

	// 0..1000, 1000 opaque.
	public int alpha = 1000;

	public int rotateAngle;

	public int rotateX;

	public int rotateY;

	// The J2ME transforms 0..7 as the matrix (a, b, c, d) turning the region about its centre, y downwards.
	private static readonly int[][] transforms = new int[][]
	{
		new int[] { 1, 0, 0, 1 }, new int[] { 1, 0, 0, -1 }, new int[] { -1, 0, 0, 1 }, new int[] { -1, 0, 0, -1 },
		new int[] { 0, 1, 1, 0 }, new int[] { 0, -1, 1, 0 }, new int[] { 0, 1, -1, 0 }, new int[] { 0, -1, -1, 0 }
	};

	public void setColor(int rgb)
	{
		this.color = rgb;
		this.colorAlpha = 1f;
	}

	public void setColor(int rgb, float alpha)
	{
		this.color = rgb;
		this.colorAlpha = alpha;
	}

	public void setAlpha(int alpha)
	{
		this.alpha = alpha;
	}

	public void translate(int tx, int ty)
	{
		this.translateX += tx;
		this.translateY += ty;
	}

	public int getTranslateX()
	{
		return this.translateX;
	}

	public int getTranslateY()
	{
		return this.translateY;
	}

	/// <summary>Clip in translated coordinates, kept in absolute ones.</summary>
	public void setClip(int x, int y, int w, int h)
	{
		this.setClipScreen(x + this.translateX, y + this.translateY, w, h);
	}

	public void setClipScreen(int x, int y, int w, int h)
	{
		this.clipX = x;
		this.clipY = y;
		this.clipW = w;
		this.clipH = h;
		this.isClip = true;
	}

	public void rotate(int angle, int x, int y)
	{
		this.rotateAngle = angle;
		this.rotateX = x;
		this.rotateY = y;
	}

	public void resetRotate()
	{
		this.rotateAngle = 0;
	}

	public void drawImage(Image img, float x, float y, int anchor)
	{
		this.drawImage(img, x, y, anchor, false);
	}

	public void drawImage(Image img, float x, float y, int anchor, bool useClip)
	{
		this.drawPart(img, 0f, 0f, img.w / (float)zoomLevel, img.h / (float)zoomLevel, 0, x, y, anchor, useClip);
	}

	public void drawRegion(Image img, int x0, int y0, int w, int h, int transform, float x, float y, int anchor)
	{
		this.drawRegion(img, x0, y0, w, h, transform, x, y, anchor, false);
	}

	public void drawRegion(Image img, int x0, int y0, int w, int h, int transform, float x, float y, int anchor, bool useClip)
	{
		this.drawPart(img, x0, y0, w, h, transform, x, y, anchor, useClip);
	}

	/// <summary>The part (x0, y0, w, h) of img, placed by anchor on its turned size.</summary>
	private void drawPart(Image img, float x0, float y0, float w, float h, int transform, float x, float y, int anchor, bool useClip)
	{
		float dw = (transform < 4) ? w : h;
		float dh = (transform < 4) ? h : w;
		x -= ((anchor & HCENTER) != 0) ? (dw / 2f) : (((anchor & RIGHT) != 0) ? dw : 0f);
		y -= ((anchor & VCENTER) != 0) ? (dh / 2f) : (((anchor & BOTTOM) != 0) ? dh : 0f);
		float zw = (float)zoomLevel / img.w;
		float zh = (float)zoomLevel / img.h;
		this.put(img.texture, new Rect(x0 * zw, 1f - (y0 + h) * zh, w * zw, h * zh), new Rect(x + this.translateX, y + this.translateY, dw, dh), transform, new Color(1f, 1f, 1f, this.alpha / 1000f), useClip);
	}

	public void drawImageScale(Image img, int x, int y, int w, int h, int transform, bool useClip)
	{
		this.put(img.texture, new Rect(0f, 0f, 1f, 1f), new Rect(x + this.translateX, y + this.translateY, w, h), transform, new Color(1f, 1f, 1f, this.alpha / 1000f), useClip);
	}

	/// <summary>Adds the line to lines and draws them, as drawlineGL does.</summary>
	public void drawLine(int x1, int y1, int x2, int y2, int color, ref MyVector lines)
	{
		lines.addElement(new mLine(x1, y1, x2, y2, color));
		this.drawlineGL(lines);
	}

	public void drawLineWp(float x1, float y1, float x2, float y2)
	{
		this.drawLineWp(x1, y1, x2, y2, false);
	}

	public void drawLineWp(float x1, float y1, float x2, float y2, bool useClip)
	{
		this.line(x1, y1, x2, y2, this.color, useClip);
	}

	/// <summary>Draws every mLine of the vector in its own colour.</summary>
	public void drawlineGL(MyVector lines)
	{
		for (int i = 0; i < lines.size(); i++)
		{
			mLine line = (mLine)lines.elementAt(i);
			this.line(line.x1, line.y1, line.x2, line.y2, line.color, false);
		}
	}

	/// <summary>A line one pixel thick, covering both end pixels: a rectangle turned about the first one's centre.</summary>
	private void line(float x1, float y1, float x2, float y2, int rgb, bool useClip)
	{
		float px = x1 + this.translateX + 0.5f;
		float py = y1 + this.translateY + 0.5f;
		float angle = (float)(System.Math.Atan2(y2 - y1, x2 - x1) * 180.0 / System.Math.PI);
		float length = (float)System.Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
		this.put(Texture2D.whiteTexture, new Rect(0f, 0f, 1f, 1f), new Rect(px - 0.5f, py - 0.5f, length + 1f, 1f), 0, angle, px, py, this.tint(rgb), useClip);
	}

	public void drawRect(int x, int y, int w, int h)
	{
		this.drawRect(x, y, w, h, false);
	}

	public void drawRect(int x, int y, int w, int h, bool useClip)
	{
		this.fillRect(x, y, w, 1, useClip);
		this.fillRect(x, y + h, w, 1, useClip);
		this.fillRect(x, y, 1, h, useClip);
		this.fillRect(x + w, y, 1, h + 1, useClip);
	}

	public void fillRect(int x, int y, int w, int h)
	{
		this.fillRect(x, y, w, h, false);
	}

	public void fillRect(int x, int y, int w, int h, bool useClip)
	{
		this.fill(x, y, w, h, useClip);
	}

	private void fill(float x, float y, float w, float h, bool useClip)
	{
		this.put(Texture2D.whiteTexture, new Rect(0f, 0f, 1f, 1f), new Rect(x + this.translateX, y + this.translateY, w, h), 0, this.tint(this.color), useClip);
	}

	/// <summary>Draws the part of img inside the arc from startAngle sweeping arcAngle degrees.</summary>
	public void fillArc(int x, int y, Image img, int startAngle, int arcAngle, bool useClip)
	{
		arcRows(img.getWidth(), img.getHeight(), startAngle, arcAngle, false, (int row, int x0, int x1) => this.drawRegion(img, x0, row, x1 - x0, 1, 0, x + x0, y + row, 0, useClip));
	}

	public void fillArc2(int x, int y, int w, int h, int startAngle, int arcAngle)
	{
		arcRows(w, h, startAngle, arcAngle, true, (int row, int x0, int x1) => this.fill(x + x0, y + row, x1 - x0, 1, false));
	}

	/// <summary>Each row's runs of the w x h box's pixels inside the arc (and the ellipse when oval);
	/// angles anticlockwise from three o'clock, as J2ME's.</summary>
	private static void arcRows(int w, int h, int startAngle, int arcAngle, bool oval, System.Action<int, int, int> run)
	{
		if (arcAngle < 0)
		{
			startAngle += arcAngle;
			arcAngle = -arcAngle;
		}
		for (int i = 0; i < h; i++)
		{
			float dy = h / 2f - i - 0.5f;
			float half = oval ? (w / 2f * (float)System.Math.Sqrt(System.Math.Max(0f, 1f - 4f * dy * dy / (h * h)))) : (w / 2f);
			int left = (int)System.Math.Round(w / 2f - half);
			int right = (int)System.Math.Round(w / 2f + half);
			if (arcAngle >= 360)
			{
				if (right > left)
				{
					run(i, left, right);
				}
				continue;
			}
			int start = left;
			for (int j = left; j <= right; j++)
			{
				double angle = System.Math.Atan2(dy, j + 0.5f - w / 2f) * 180.0 / System.Math.PI;
				if (j == right || ((angle - startAngle) % 360.0 + 360.0) % 360.0 > arcAngle)
				{
					if (j > start)
					{
						run(i, start, j);
					}
					start = j + 1;
				}
			}
		}
	}

	/// <summary>Fills the triangle as one rectangle per pixel row, between the edges crossing the row's middle.</summary>
	public void fillTriangle(int x1, int y1, int x2, int y2, int x3, int y3, bool useClip)
	{
		int[] xs = new int[] { x1, x2, x3 };
		int[] ys = new int[] { y1, y2, y3 };
		for (int y = System.Math.Min(y1, System.Math.Min(y2, y3)); y < System.Math.Max(y1, System.Math.Max(y2, y3)); y++)
		{
			float left = float.MaxValue;
			float right = float.MinValue;
			for (int i = 0; i < 3; i++)
			{
				int j = (i + 1) % 3;
				float t = (y + 0.5f - ys[i]) / (ys[j] - ys[i]);
				if (t >= 0f && t <= 1f)
				{
					left = System.Math.Min(left, xs[i] + t * (xs[j] - xs[i]));
					right = System.Math.Max(right, xs[i] + t * (xs[j] - xs[i]));
				}
			}
			if (right > left)
			{
				this.fill(left, y, right - left, 1f, useClip);
			}
		}
	}

	/// <summary>0xRRGGBB with the colour's and the graphics' alpha.</summary>
	private Color tint(int rgb)
	{
		return new Color((rgb >> 16 & 0xFF) / 255f, (rgb >> 8 & 0xFF) / 255f, (rgb & 0xFF) / 255f, this.colorAlpha * this.alpha / 1000f);
	}

	private void put(Texture tex, Rect uv, Rect r, int transform, Color c, bool useClip)
	{
		this.put(tex, uv, r, transform, this.rotateAngle, this.rotateX + this.translateX, this.rotateY + this.translateY, c, useClip);
	}

	/// <summary>
	/// Hands GUI the texture's part uv (texture coordinates, rows bottom-up) on r (absolute game pixels,
	/// as shown), turned by transform about r's centre, then by angle degrees clockwise about (px, py),
	/// tinted by c. With useClip the part of r outside the clip is cut off, and the same part of uv.
	/// </summary>
	private void put(Texture tex, Rect uv, Rect r, int transform, float angle, float px, float py, Color c, bool useClip)
	{
		int[] t = transforms[transform];
		if (useClip && this.isClip)
		{
			float left = System.Math.Max(0f, this.clipX - r.x);
			float top = System.Math.Max(0f, this.clipY - r.y);
			float right = System.Math.Max(0f, r.x + r.width - this.clipX - this.clipW);
			float bottom = System.Math.Max(0f, r.y + r.height - this.clipY - this.clipH);
			if (left + right >= r.width || top + bottom >= r.height)
			{
				return;
			}
			// Each side of the region is cut by what is cut from the side it is turned to.
			float[] cut = new float[] { left, right, top, bottom };
			float sw = (transform < 4) ? r.width : r.height;
			float sh = (transform < 4) ? r.height : r.width;
			float cl = cut[side(-t[0], -t[2])];
			float cr = cut[side(t[0], t[2])];
			float ct = cut[side(-t[1], -t[3])];
			float cb = cut[side(t[1], t[3])];
			uv = new Rect(uv.x + cl / sw * uv.width, uv.y + cb / sh * uv.height, uv.width * (sw - cl - cr) / sw, uv.height * (sh - ct - cb) / sh);
			r = new Rect(r.x + left, r.y + top, r.width - left - right, r.height - top - bottom);
		}
		int z = zoomLevel;
		bool turned = transform >= 4;
		Rect pos = new Rect((r.x + r.width / 2f) * z - (turned ? r.height : r.width) * z / 2f, (r.y + r.height / 2f) * z - (turned ? r.width : r.height) * z / 2f, (turned ? r.height : r.width) * z, (turned ? r.width : r.height) * z);
		Color prev = GUI.color;
		Matrix4x4 matrix = GUI.matrix;
		GUI.color = c;
		if (transform != 0 || angle != 0f)
		{
			// p -> A (p - C) + R (C - P) + P, A = R T: the centre C of r, the pivot P, the turn R.
			float cx = (r.x + r.width / 2f) * z;
			float cy = (r.y + r.height / 2f) * z;
			float co = (float)System.Math.Cos(angle * System.Math.PI / 180.0);
			float si = (float)System.Math.Sin(angle * System.Math.PI / 180.0);
			Matrix4x4 m = Matrix4x4.identity;
			m[0, 0] = co * t[0] - si * t[2];
			m[0, 1] = co * t[1] - si * t[3];
			m[1, 0] = si * t[0] + co * t[2];
			m[1, 1] = si * t[1] + co * t[3];
			m[0, 3] = -m[0, 0] * cx - m[0, 1] * cy + co * (cx - px * z) - si * (cy - py * z) + px * z;
			m[1, 3] = -m[1, 0] * cx - m[1, 1] * cy + si * (cx - px * z) + co * (cy - py * z) + py * z;
			GUI.matrix = matrix * m;
		}
		GUI.DrawTextureWithTexCoords(pos, tex, uv, true);
		GUI.matrix = matrix;
		GUI.color = prev;
	}

	/// <summary>0..3: the side (left, right, top, bottom) the direction (dx, dy) points to.</summary>
	private static int side(int dx, int dy)
	{
		return (dx != 0) ? ((dx < 0) ? 0 : 1) : ((dy < 0) ? 2 : 3);
	}

	public static int getImageWidth(Image img)
	{
		return img.getWidth();
	}

	public static int getImageHeight(Image img)
	{
		return img.getHeight();
	}

	public static int getRealImageWidth(Image img)
	{
		return img.getRealImageWidth();
	}

	public static int getRealImageHeight(Image img)
	{
		return img.getRealImageHeight();
	}

	/// <summary>Draws img centred on (x, y), turned by angle degrees.</summary>
	public static void rotateImage(Image img, int angle, mGraphics g, int x, int y, bool useClip)
	{
		g.rotate(angle, x, y);
		g.drawImage(img, x, y, HCENTER | VCENTER, useClip);
		g.resetRotate();
	}

	/// <summary>Direction in degrees, 0..359, of the move from (x2, y2) to (x1, y1); y grows downwards.</summary>
	public static int angle(int x1, int x2, int y1, int y2)
	{
		int degrees = (int)System.Math.Round(System.Math.Atan2(y2 - y1, x1 - x2) * 180.0 / System.Math.PI);
		return (degrees + 360) % 360;
	}

	/// <summary>A copy of img mixed towards colour 0xRRGGBB by level (0..1), keeping each pixel's alpha.</summary>
	public static Image blend(Image img, float level, int color)
	{
		int w = img.getRealImageWidth();
		int h = img.getRealImageHeight();
		int[] pixels = new int[w * h];
		img.getRGB(ref pixels, 0, w, 0, 0, w, h);
		for (int i = 0; i < pixels.Length; i++)
		{
			int argb = pixels[i];
			int r = (int)(((argb >> 16) & 0xFF) * (1f - level) + ((color >> 16) & 0xFF) * level);
			int gr = (int)(((argb >> 8) & 0xFF) * (1f - level) + ((color >> 8) & 0xFF) * level);
			int b = (int)((argb & 0xFF) * (1f - level) + (color & 0xFF) * level);
			pixels[i] = (argb & -16777216) | r << 16 | gr << 8 | b;
		}
		return Image.createRGBImage(pixels, w, h, true);
	}
}
