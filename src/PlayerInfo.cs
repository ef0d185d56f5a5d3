/*
 * Holds one player's profile: identity, experience and level, currencies, clan data, equipment ids
 * for each gun, and five attribute values with two add-point buffers. The constructor gives each
 * of the ten guns a five-slot row in equipID. getAttribute loads attribute from ability and zeroes
 * both buffers. clearAttAddPoint zeroes the buffers alone, so staged add points are discarded
 * either way.
 */
using System;
using UnityEngine;

public class PlayerInfo
{
	public int IDDB = -1;
	public String name;
	public int exp;
	public int level2;
	public int level2Percen;
	public int nextExp;
	public int STT;
	public sbyte index;
	public short point;
	public int win;
	public String aa;
	public int cup;
	public sbyte gun;
	public short clanID;
	public sbyte isMaster;
	public sbyte YELLOW;
	public sbyte GREEN = 1;
	public sbyte RED = 2;
	public bool isVip;
	public bool isReady;
	public int xu;
	public int luong;
	public int nQuanHam2;
	public MyVector itemME;
	public bool isBoss = false;
	/// <summary>
	/// Per gun, the five part ids worn with it (the invite list and ranking pages fill the row of the player's gun).
	/// </summary>
	public short[][] equipID = new short[10][];
	/// <summary>
	/// Unlike equipID, the constructor leaves these ten rows null, so each must be assigned before
	/// it is indexed.
	/// </summary>
	public short[][] equipVipID = new short[10][];
	public short[] gunDame = new short[10];
	public int maxHP;
	public sbyte lvl = 0;
	public sbyte lvl2 = 0;
	public short[] attribute = new short[5];
	public sbyte[] UpOrDown1 = new sbyte[5];
	public sbyte[] UpOrDown2 = new sbyte[5];
	public int[] attAddPoint1 = new int[5];
	public int[] attAddPoint2 = new int[5];
	public static String[] strLevelCaption;
	public static int[] levelCaption;
	public Image clanIcon;
	public LevelDetail level = new LevelDetail();
	public short[] ability = new short[6];
	public sbyte[] tisoPoint = new sbyte[6];
	public static int vipID;
	public String[] detail = new String[5];
	public int[] dbKey = new int[5];

	public string clanContribute1;
	public string clanContribute2;

	public PlayerInfo()
	{
		for (int i = 0; i < equipID.Length; i++)
		{
			equipID[i] = new short[5];
		}
	}

	public void getAttribute()
	{
		// Bounded by both lengths: ability has six entries and attribute five, so ability[5] is
		// never copied.
		for (int i = 0; i < ability.Length && i < attribute.Length; i++)
		{
			attribute[i] = ability[i];
			this.attAddPoint1[i] = 0;
			this.attAddPoint2[i] = 0;
		}
	}

	public void setAllEquipEffect()
	{
	}

	public void getMyEquip()
	{
	}

	public void getVipEquip()
	{
	}

	public String getStrMoney()
	{
		return xu + L.xu();
	}
	public String getStrMoney2()
	{
		return xu + L.xu();
	}

	public void clearAttAddPoint()
	{
		// Fixed at 5, the length both add-point arrays are created with.
		for (int i = 0; i < 5; i++)
		{
			this.attAddPoint1[i] = 0;
			this.attAddPoint2[i] = 0;
		}
	}

	public void getQuanHam()
	{
	}

	public int getExp()
	{
		return exp;
	}
}
