/// <summary>
/// A sheet of equal frames, frameWidth x frameHeight game pixels each, laid out in rows from the
/// top left (most sheets are one column, frames going down).
/// </summary>
public class FrameImage
{
	public Image imgFrame;

	public int frameWidth;

	public int frameHeight;

	public int nFrame;

	private int nCol;

	public FrameImage(Image img, int width, int height)
	{
		this.imgFrame = img;
		this.frameWidth = width;
		this.frameHeight = height;
		// A sheet smaller than one frame (missing art) still counts as one frame.
		this.nCol = System.Math.Max(1, mGraphics.getImageWidth(img) / width);
		this.nFrame = System.Math.Max(1, this.nCol * (mGraphics.getImageHeight(img) / height));
	}

	public void drawFrame(int idx, float x, float y, int trans, int anchor, mGraphics g)
	{
		this.drawFrame(idx, x, y, trans, anchor, g, false);
	}

	public void drawFrame(int idx, float x, float y, int trans, int anchor, mGraphics g, bool isClip)
	{
		if (idx >= 0 && idx < this.nFrame)
		{
			g.drawRegion(this.imgFrame, idx % this.nCol * this.frameWidth, idx / this.nCol * this.frameHeight, this.frameWidth, this.frameHeight, trans, x, y, anchor, isClip);
		}
	}
}
