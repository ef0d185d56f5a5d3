using System;
using UnityEngine;

/// <summary>
/// A picture held in a Texture2D at zoom scale: getWidth/getHeight give game pixels (real pixels
/// divided by mGraphics.zoomLevel), getRealImageWidth/Height and getRGB work on real pixels.
/// Pixels are read top-down (J2ME order) although the texture keeps its rows bottom-up.
/// </summary>
public class Image
{
	public Texture2D texture;

	public int w;

	public int h;

	public Image(Texture2D texture)
	{
		this.texture = texture;
		this.w = texture.width;
		this.h = texture.height;
	}

	/// <summary>Path without extension under Resources, e.g. "res/x2/gui/lg". Missing art gives a
	/// blank placeholder 16 game pixels square.</summary>
	public static Image createImage(string filename)
	{
		Texture2D texture = Resources.Load(filename) as Texture2D;
		if (texture == null)
		{
			return Image.createImage(16 * mGraphics.zoomLevel, 16 * mGraphics.zoomLevel);
		}
		return new Image(texture);
	}

	/// <summary>Throws on data that is not an image, so callers fall back to their placeholder.</summary>
	public static Image createImage(sbyte[] imageData, int offset, int length)
	{
		byte[] bytes = new byte[length];
		Buffer.BlockCopy(imageData, offset, bytes, 0, length);
		Texture2D texture = new Texture2D(1, 1);
		if (!texture.LoadImage(bytes))
		{
			throw new Exception("Image.createImage: not an image, " + length + " bytes");
		}
		return new Image(texture);
	}

	public static Image createImage(int w, int h)
	{
		return new Image(new Texture2D(w, h, TextureFormat.RGBA32, false));
	}

	/// <summary>rgb holds 0xAARRGGBB values row by row from the top; without alpha every pixel is opaque.</summary>
	public static Image createRGBImage(int[] rgb, int w, int h, bool alpha)
	{
		Texture2D texture = new Texture2D(w, h, TextureFormat.RGBA32, false);
		Color32[] pixels = new Color32[w * h];
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				int argb = rgb[i * w + j];
				pixels[(h - 1 - i) * w + j] = new Color32((byte)(argb >> 16), (byte)(argb >> 8), (byte)argb, (byte)((!alpha) ? 255 : (argb >> 24)));
			}
		}
		texture.SetPixels32(pixels);
		texture.Apply();
		return new Image(texture);
	}

	public void getRGB(ref int[] rgbData, int offset, int scanlength, int x, int y, int w, int h)
	{
		Color32[] pixels = this.texture.GetPixels32();
		for (int i = 0; i < h; i++)
		{
			for (int j = 0; j < w; j++)
			{
				Color32 c = pixels[(this.h - 1 - (y + i)) * this.w + x + j];
				rgbData[offset + i * scanlength + j] = c.a << 24 | c.r << 16 | c.g << 8 | c.b;
			}
		}
	}

	public int getWidth()
	{
		return this.w / mGraphics.zoomLevel;
	}

	public int getHeight()
	{
		return this.h / mGraphics.zoomLevel;
	}

	public int getRealImageWidth()
	{
		return this.w;
	}

	public int getRealImageHeight()
	{
		return this.h;
	}
}
