/// <summary>
/// The drawing surface handed to every paint method, in game pixels (screen pixels divided by
/// zoomLevel). Nothing is rendered: calls keep the state (translation, clip, colour, alpha,
/// rotation) and text goes through mFont.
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
	}

	public void drawRegion(Image img, int x0, int y0, int w, int h, int transform, float x, float y, int anchor)
	{
		this.drawRegion(img, x0, y0, w, h, transform, x, y, anchor, false);
	}

	public void drawRegion(Image img, int x0, int y0, int w, int h, int transform, float x, float y, int anchor, bool useClip)
	{
	}

	public void drawImageScale(Image img, int x, int y, int w, int h, int transform, bool useClip)
	{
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
	}

	/// <summary>Draws every mLine of the vector in its own colour.</summary>
	public void drawlineGL(MyVector lines)
	{
	}

	public void drawRect(int x, int y, int w, int h)
	{
		this.drawRect(x, y, w, h, false);
	}

	public void drawRect(int x, int y, int w, int h, bool useClip)
	{
	}

	public void fillRect(int x, int y, int w, int h)
	{
		this.fillRect(x, y, w, h, false);
	}

	public void fillRect(int x, int y, int w, int h, bool useClip)
	{
	}

	/// <summary>Draws the part of img inside the arc from startAngle sweeping arcAngle degrees.</summary>
	public void fillArc(int x, int y, Image img, int startAngle, int arcAngle, bool useClip)
	{
	}

	public void fillArc2(int x, int y, int w, int h, int startAngle, int arcAngle)
	{
	}

	public void fillTriangle(int x1, int y1, int x2, int y2, int x3, int y3, bool useClip)
	{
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
		int num = (int)System.Math.Round(System.Math.Atan2(y2 - y1, x1 - x2) * 180.0 / System.Math.PI);
		return (num + 360) % 360;
	}

	/// <summary>A copy of img mixed towards colour 0xRRGGBB by level (0..1), keeping each pixel's alpha.</summary>
	public static Image blend(Image img, float level, int color)
	{
		int w = img.getRealImageWidth();
		int h = img.getRealImageHeight();
		int[] array = new int[w * h];
		img.getRGB(ref array, 0, w, 0, 0, w, h);
		for (int i = 0; i < array.Length; i++)
		{
			int num = array[i];
			int r = (int)(((num >> 16) & 0xFF) * (1f - level) + ((color >> 16) & 0xFF) * level);
			int gr = (int)(((num >> 8) & 0xFF) * (1f - level) + ((color >> 8) & 0xFF) * level);
			int b = (int)((num & 0xFF) * (1f - level) + (color & 0xFF) * level);
			array[i] = (num & -16777216) | r << 16 | gr << 8 | b;
		}
		return Image.createRGBImage(array, w, h, true);
	}
}
