/*
 * Pairs a numeric id with its loaded Image.
 */
using UnityEngine;

public class ImageIcon
{
	public ImageIcon(int id, Image img)
	{
		this.id = id;
		this.img = img;
	}

	public int id;

	public Image img;
}
