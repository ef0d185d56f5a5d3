/*
 * Plain data record for a gift: id, text, icon, count, type and item ID.
 */
using System.Runtime.CompilerServices;

public class Gift
{
  public int id;

  public string info;

  public Image icon;

  public int num;

  public int type;

  public int itemID;
}
