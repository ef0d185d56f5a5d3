/*
 * Holds downloaded material icons in one shared list searched front to back by id; addIcon appends
 * without checking for an existing id, so lookups return the first icon added for that id.
 */
using UnityEngine;

public class MaterialIconMn
{
    public static void addIcon(ImageIcon img)
    {
        icons.addElement(img);
    }

    public static bool isExistIcon(int id)
    {
        for (int i = 0; i < icons.size(); i++)
        {
            if (((ImageIcon)icons.elementAt(i)).id == id)
            {
                return true;
            }
        }
        return false;
    }

    public static Image getImageFromID(int id)
    {
        for (int i = 0; i < icons.size(); i++)
        {
            if (((ImageIcon)icons.elementAt(i)).id == id)
            {
                return ((ImageIcon)icons.elementAt(i)).img;
            }
        }
        return null;
    }

    public static MyVector icons = new MyVector();
}
