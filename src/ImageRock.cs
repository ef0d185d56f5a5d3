/*
 * Pairs an id with an image cut into a 7 by 7 frame grid.
 */
using UnityEngine;

public class ImageRock
{
	public ImageRock(int id, Image img)
	{
		this.id = id;
		this.img = img;
		this.frImg = new FrameImage(img, 7, 7);
	}

	public int id;

	public Image img;

	public int type;

	public FrameImage frImg;
}
