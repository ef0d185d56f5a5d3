/*
 * Keeps up to 20 clans in a list, adding to the end until full, then dropping the last entry and
 * inserting the newcomer first.
 */
using UnityEngine;

public class IconManager
{
	public void addIcon(Clan clan)
	{
		if (this.icon.size() < 20)
		{
			this.icon.addElement(clan);
			CRes.outz("save icon");
			return;
		}
		this.icon.removeElementAt(19);
		this.icon.insertElementAt(clan, 0);
	}

	public void test()
	{
	}

	public bool isExist(int clanID)
	{
		return false;
	}

	public Image getImage(int clanID)
	{
		return null;
	}

	public MyVector icon = new MyVector();
}
