/*
 * Plain data holder for one clan; name and both slogan fields default to empty strings, and
 * maxMember defaults to 50.
 */
using UnityEngine;
public class Clan
{
	public int ID;

	public int imgID;

	public int date;

	public string powerPoint;

	public int currMember;

	public int leaderID;

	public int rank;

	public string leaderName;

	public int level;

	public sbyte percent;

	public string name = string.Empty;

	public string slogan = string.Empty;

	public string sloganSplit = string.Empty;

	public int maxMember = 50;
}
