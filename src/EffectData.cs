/// <summary>
/// Frames of an animation cut from one image img. Data (S→C -112, or a /effect/{id}/data
/// resource): ub nFrame, then per frame s sx, s sy, s w, s h (the region of img), s dx, s dy (where
/// its top left goes from the anchor point). width and height are those of the largest frame.
/// </summary>
public class EffectData
{
	public int ID;

	public Image img;

	public int width;

	public int height;

	public short[][] frames;

	public void readData(sbyte[] data)
	{
		read(new myReader(data));
	}

	/// <summary>
	/// Reads the data from a resource; throws when there is none.
	/// </summary>
	public void readData2(string path)
	{
		read(MyStream.readFile(path).r);
	}

	private void read(myReader r)
	{
		frames = new short[r.readUnsignedByte()][];
		for (int i = 0; i < frames.Length; i++)
		{
			frames[i] = new short[6];
			for (int j = 0; j < 6; j++)
			{
				frames[i][j] = r.readShort();
			}
			width = System.Math.Max(width, frames[i][2]);
			height = System.Math.Max(height, frames[i][3]);
		}
	}

	/// <summary>
	/// Draws frame f at x, y; trans 1 draws it mirrored. anchor 1 puts the point at the frame's
	/// centre, 2 at its bottom centre (a character's feet), 0 at its top left.
	/// </summary>
	public void paintFrame(mGraphics g, int f, int x, int y, int trans, int anchor)
	{
		if (frames == null || f < 0 || f >= frames.Length || img == null)
		{
			return;
		}
		short[] fr = frames[f];
		int px = ((anchor != 0) ? (x - width / 2) : x);
		int py = ((anchor == 1) ? (y - height / 2) : ((anchor != 2) ? y : (y - height)));
		int fx = ((trans != 1) ? fr[4] : (width - fr[4] - fr[2]));
		g.drawRegion(img, fr[0], fr[1], fr[2], fr[3], (trans != 1) ? 0 : 2, px + fx, py + fr[5], 0, false);
	}
}
