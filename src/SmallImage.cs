using System;

/// <summary>
/// The small pictures (item icons, level badges, body parts, effect sprites) by id. The image
/// blob of S->C -31 (kept in RMS "dataImage") tells where each one sits in the big atlases:
/// s n, then n x {b bigId, s x, s y, s w, s h} in game pixels; a negative bigId means the picture
/// is in no atlas. Atlas i is the resource "/Big{i}.png" at zoom 1, else RMS "Big{i}" (downloaded
/// by -60). A picture found in neither is asked of the server once (C->S -41, answered by S->C
/// -41) and drawn blank (imgEmpty) until it comes.
/// </summary>
public class SmallImage
{
	public static Small[] imgNew = new Small[0];

	public static Image imgEmpty = Image.createImage(1, 1);

	// Version of each small picture, as the server sent it (S->C -53).
	public static sbyte[] newSmallVersion;

	// {bigId, x, y, w, h} by id, from the image blob.
	public static short[][] smallImg = new short[0][];

	public static Image[] imgBig = new Image[128];

	/// <summary>data null reads the blob kept in RMS.</summary>
	public static void readImage(sbyte[] data)
	{
		DataInputStream dataInputStream = null;
		try
		{
			dataInputStream = new DataInputStream((data == null) ? Rms.loadRMS("dataImage") : data);
			int count = dataInputStream.readShort();
			short[][] rects = new short[count][];
			for (int i = 0; i < count; i++)
			{
				rects[i] = new short[5] { dataInputStream.readByte(), dataInputStream.readShort(), dataInputStream.readShort(), dataInputStream.readShort(), dataInputStream.readShort() };
			}
			SmallImage.smallImg = rects;
			SmallImage.imgNew = new Small[count];
		}
		catch (Exception ex)
		{
			Cout.LogTryCatch("SmallImage.readImage: " + ex.Message);
		}
		finally
		{
			if (dataInputStream != null)
			{
				dataInputStream.close();
			}
		}
	}

	/// <summary>Forgets the atlases, so they are read again (after a download).</summary>
	public static void loadBigRMS()
	{
		SmallImage.imgBig = new Image[128];
	}

	public static void requestImage(int id)
	{
		if (id < 0)
		{
			return;
		}
		if (id >= SmallImage.imgNew.Length)
		{
			Array.Resize(ref SmallImage.imgNew, id + 1);
		}
		if (SmallImage.imgNew[id] != null)
		{
			return;
		}
		SmallImage.imgNew[id] = new Small(SmallImage.imgEmpty, id);
		Image image = SmallImage.cutBig(id);
		if (image == null && mGraphics.zoomLevel > 1)
		{
			sbyte[] bytes = Rms.loadRMS(mGraphics.zoomLevel + "Small" + id);
			try
			{
				image = (bytes == null) ? null : Image.createImage(bytes, 0, bytes.Length);
			}
			catch (Exception)
			{
			}
		}
		if (image != null)
		{
			SmallImage.imgNew[id].img = image;
		}
		else
		{
			GameService.gI().requestIcon(id);
		}
	}

	private static Image cutBig(int id)
	{
		if (id >= SmallImage.smallImg.Length || SmallImage.smallImg[id][0] < 0)
		{
			return null;
		}
		short[] rect = SmallImage.smallImg[id];
		int bigId = rect[0];
		if (SmallImage.imgBig[bigId] == null)
		{
			if (mGraphics.zoomLevel == 1)
			{
				SmallImage.imgBig[bigId] = CCanvas.loadImage("/Big" + bigId + ".png");
			}
			else
			{
				sbyte[] bytes = Rms.loadRMS("Big" + bigId);
				try
				{
					SmallImage.imgBig[bigId] = (bytes == null) ? null : Image.createImage(bytes, 0, bytes.Length);
				}
				catch (Exception)
				{
				}
			}
		}
		Image image = SmallImage.imgBig[bigId];
		int zoomLevel = mGraphics.zoomLevel;
		// An atlas that does not hold the rectangle (missing art) holds nothing.
		if (image == null || (rect[1] + rect[3]) * zoomLevel > image.getRealImageWidth() || (rect[2] + rect[4]) * zoomLevel > image.getRealImageHeight())
		{
			return null;
		}
		int[] pixels = new int[rect[3] * rect[4] * zoomLevel * zoomLevel];
		image.getRGB(ref pixels, 0, rect[3] * zoomLevel, rect[1] * zoomLevel, rect[2] * zoomLevel, rect[3] * zoomLevel, rect[4] * zoomLevel);
		return Image.createRGBImage(pixels, rect[3] * zoomLevel, rect[4] * zoomLevel, true);
	}

	public static void drawSmallImage(mGraphics g, int id, float x, float y, int transform, int anchor, bool isClip)
	{
		if (id < 0)
		{
			return;
		}
		if (id >= SmallImage.imgNew.Length || SmallImage.imgNew[id] == null)
		{
			SmallImage.requestImage(id);
		}
		SmallImage.imgNew[id].paint(g, transform, x, y, anchor, isClip);
	}

	public static void update()
	{
		for (int i = 0; i < SmallImage.imgNew.Length; i++)
		{
			if (SmallImage.imgNew[i] != null)
			{
				SmallImage.imgNew[i].update();
			}
		}
	}

	/// <summary>Frees the pictures not drawn lately (over 1500 updates since their last counted
	/// paint) and the atlases; they are fetched again when next drawn.</summary>
	public static void unload()
	{
		for (int i = 0; i < SmallImage.imgNew.Length; i++)
		{
			if (SmallImage.imgNew[i] != null && SmallImage.imgNew[i].timeUpdate - SmallImage.imgNew[i].timePaint > 1500)
			{
				SmallImage.imgNew[i] = null;
			}
		}
		SmallImage.loadBigRMS();
	}
}
