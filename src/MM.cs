/*
 * Keeps the terrain of the current battle map as a shared list of CMap tiles. readDataMap fills
 * mapFiles with raw map records from a server message. createMap decodes one record into tiles and
 * asks the server for tile images it lacks, and addImage or skipImage count the replies until the
 * map is ready and the next screen is shown. Once loaded, isLand answers pixel collision queries,
 * makeHole carves explosions into tiles and sets nearby players and all time bombs falling, and
 * update and paint pass through to every tile. MapFile holds one map record, MapImage caches a
 * tile image by id, and Math supplies integer helpers.
 */
using Assets.src.e;
using System;

public class MM
	{
		private int index;
		/// <summary>
		/// Sets mapID before loading because loadMapFile looks up the background through the mapID
		/// field, not through its argument; the water flag is cleared for each new map.
		/// </summary>
		public virtual void createMap(int mapID)
		{
			isHaveWaterOrGlass = false;
			this.mapID = mapID;
			loadMapFile(mapID);
		}

		public const sbyte WATER = 0;
		public const sbyte GLASS = 1;
		public const sbyte GLASS_2 = 2;
		/// <summary>
		/// Tiles of the loaded map; loadMapFile only appends here, and unload is what empties it.
		/// </summary>
		public static MyVector maps = new MyVector();
		/// <summary>
		/// Raw map records from readDataMap, searched by id; unload leaves them in place, while
		/// clearBackGround empties them.
		/// </summary>
		public static MyVector mapFiles = new MyVector();
		public static int mapWidth = 0;

		public static int mapHeight = 0;

		public const sbyte WATERBUM_SMALL_THING = 0;
		public const sbyte WATERBUM_NORMAL_THING = 1;
		public const sbyte WATERBUM_BIG_THING = 2;
		public static MyVector vHoleInfo = new MyVector();
		public static bool isHaveWaterOrGlass = false;
		public static sbyte curWaterType = 0;
		public virtual void createBackGround()
		{
		}

		public virtual void clearBackGround()
		{
			mapFiles.removeAllElements();
		}

		public int mapID;
		private CMap cur;
		public static int NUM_MAP;
		public static string[] mapFileName;
		/// <summary>
		/// Scans every record without stopping, so if two records share an id the later one's bytes
		/// are returned; gives null when none matches or the list is empty.
		/// </summary>
		public virtual sbyte[] getDataByID(int id)
		{
			sbyte[] arrByte = null;
			if (mapFiles != null)
			{
				CRes.outz("!null");
			}
			else
			{
                CRes.outz("null");
            }
			CRes.outz("map file size= " + mapFiles.size());
			for (int i = 0; i < mapFiles.size(); i++)
			{
				MapFile cur = (MapFile)mapFiles.elementAt(i);
				if (cur.mapID == id)
				{
					arrByte = cur.data;
				}
			}
			return arrByte;
		}

		/// <summary>
		/// Walks the list up to position idex; an index outside 0 to size-1 gives null rather than
		/// an exception.
		/// </summary>
		public static MapFile getMapFileByIndex(int idex)
		{
			for (int i = 0; i < mapFiles.size(); i++)
			{
				MapFile cur = (MapFile)mapFiles.elementAt(i);
				if (i == idex)
				{
					return cur;
				}
			}
			return null;
		}

		public static MapFile getMapFileByID(int id)
		{
			for (int i = 0; i < mapFiles.size(); i++)
			{
				MapFile cur = (MapFile)mapFiles.elementAt(i);
				if (cur.mapID == id)
				{
					return cur;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns true only when id appears in undestroyTile; loadMapFile passes the negation as
		/// the last CMap constructor argument.
		/// </summary>
		public virtual bool isTileDestroy(int id)
		{
			for (int i = 0; i < MM.undestroyTile.Length; i++)
			{
				if (id == MM.undestroyTile[i])
				{
					return true;
				}
			}
			return false;
		}

		public static short[] undestroyTile;

		public static Image rock1;
		public static Image rock2;
		/// <summary>
		/// Gives the image to each tile with that id, then counts one reply toward the count1
		/// images loadMapFile requested. Example: three distinct missing ids set count1 to 3, and
		/// the third call to addImage or skipImage runs the start or prepare-screen step below.
		/// count2 rises even when no tile matched, and the image is cached in mapImages either way.
		/// </summary>
		public virtual void addImage(int id, Image image)
		{
			for (int i = 0; i < maps.size(); i++)
			{
				CMap cur = (CMap)maps.elementAt(i);
				if (cur.id == id)
				{
					// A failure converting one tile's pixels is logged and skipped, so the
					// counting and caching steps still run.
					try
					{
						cur.createRGB(image);
					}
					catch (Exception ex)
					{
						CRes.outz("addImage createRGB loi id=" + id + " " + ex.Message);
					}
				}
			}
			mSystem.gcc();

			count2++;
			CRes.outz("count 1= " + count1 + " count 2= " + count2);
			// Equality rather than >= makes the ready step run once per load; replies beyond
			// count1 do nothing here.
			if (count2 == count1)
			{
				CRes.outz("MAP LOADED: trainingSuccess=" + MyMidlet.trainingSuccess + " isTraining=" + MenuScr.isTraining + " currLevel=" + PrepareScr.currLevel + " curScr=" + CCanvas.curScr);
				if (PrepareScr.currLevel == 5) GameService.gI().startGame();
				if (MyMidlet.trainingSuccess && !MenuScr.isTraining && PrepareScr.currLevel != 5)
				{
					CCanvas.endDlg();
					InfoDlg.hide();
					if (CCanvas.curScr != CCanvas.prepareScr)
						CCanvas.prepareScr.show();
				}
			}
			mapImages.addElement(new MapImage(image, id));
			// Cache bound is 30 images, or 5 in low graphics mode, and the oldest entries at the
			// front go first. Example: with low graphics and 5 cached, adding a sixth removes
			// index 0 so 5 remain.
			int max = !BackgroundNew.lowGraphic ? 30 : 5;
			if (mapImages.size() >= max)
			{
				while (mapImages.size() > max)
				{
					mapImages.removeElementAt(0);
				}
			}
			CRes.outz("Image map size= " + mapImages.size());
		}



		/// <summary>
		/// Counts a reply that carries no image toward count1, with the same completion checks as
		/// addImage, so the load can still finish.
		/// </summary>
		public virtual void skipImage()
		{
			count2++;
			if (count2 == count1)
			{
				if (PrepareScr.currLevel == 5) GameService.gI().startGame();
				if (MyMidlet.trainingSuccess && !MenuScr.isTraining && PrepareScr.currLevel != 5)
				{
					CCanvas.endDlg();
					InfoDlg.hide();
					if (CCanvas.curScr != CCanvas.prepareScr)
						CCanvas.prepareScr.show();
				}
			}
		}

		public virtual bool containsImage(int id)
		{
			for (int i = 0; i < mapImages.size(); i++)
			{
				if (((MapImage)mapImages.elementAt(i)).id == id)
				{
					return true;
				}
			}
			return false;
		}

		public virtual Image getImage(int id)
		{
			for (int i = 0; i < mapImages.size(); i++)
			{
				MapImage cur = (MapImage)mapImages.elementAt(i);
				if (cur.id == id)
				{
					return cur.image;
				}
			}
			return null;
		}

		/// <summary>
		/// Tiles whose aMap is null do not count, even when the id matches.
		/// </summary>
		public static bool isExistId(int id)
		{
			for (int i = 0; i < maps.size(); i++)
			{
				CMap map = (CMap)maps.elementAt(i);
				if (map.aMap != null && map.id == id)
				{
					return true;
				}
			}
		return false;
		}

		/// <summary>
		/// Returns the pixel array of the first tile with this id, which may itself be null.
		/// </summary>
		public static int[] rgbMap(int id)
		{
			for (int i = 0; i < maps.size(); i++)
			{
				CMap map = (CMap)maps.elementAt(i);
				if (map.id == id)
				{
					return map.aMap;
				}
			}
		return null;
		}

		/// <summary>
		/// Image cache keyed by tile id, kept across loads and bounded in addImage; containsImage
		/// and getImage search it front to back.
		/// </summary>
		public static MyVector mapImages = new MyVector();
		/// <summary>
		/// count1 is the number of distinct images requested for the current load and count2 the
		/// replies received; loadMapFile resets both.
		/// </summary>
		private int count1;
		private int count2;

		public static int terrainVersion = 0;

		/// <summary>
		/// Decodes a record laid out as short width, short height, unsigned byte tile count, then
		/// per tile an unsigned byte id and two shorts for the CMap constructor. Tiles whose image
		/// is cached get it now; the others are created without one and their id is requested from
		/// the server.
		/// </summary>
		private void loadMapFile(int id)
		{
		sbyte[] data = getDataByID(id);
		// Missing data only hides the info dialog; count1 and count2 keep their old values and no
		// tiles are added.
		if (data == null)
		{
			CRes.outz("loadMapFile: thieu du lieu map " + id);
			InfoDlg.hide();
			return;
		}
		CRes.outz("########## " + data.Length);
		DataInputStream input = new DataInputStream(data);
		count1 = 0;
		count2 = 0;
		mapWidth = input.readShort();
		mapHeight = input.readShort();
		BackgroundNew.yfog = mapHeight - 160;
		CRes.outz("2 map w= " + mapWidth + " mapHeight=" + mapHeight);
		int nLand = input.readUnsignedByte(); // num land tiles
		CRes.outz("nLand= " + nLand);
		int[] vID = new int[nLand];
		MyHashTable h = new MyHashTable();
		CMap map = null;
		for (int i = 0; i < nLand; ++i)
		{
			vID[i] = input.readUnsignedByte();
			CRes.outz("i= " + i + " = " + vID[i]);
			if (containsImage(vID[i]))
			{
				// C# evaluates arguments left to right, so the two readShort calls consume the
				// tile's shorts in file order.
				map = new CMap(vID[i], input.readShort(), input.readShort(), getImage(vID[i]), !isTileDestroy(vID[i]));
				map.index = i;
				addMap(map);
			} else
			{
				map = new CMap(vID[i], input.readShort(), input.readShort(), null, !isTileDestroy(vID[i]));
				map.index = i;
				addMap(map);
				// The hashtable, keyed by the id as a string, keeps one request per id even when
				// several tiles share it; its size becomes count1.
				if (!h.containsKey(vID[i] + ""))
				{
					GameService.gI().getMaterialIcon((short) vID[i]);
				}
				h.put(vID[i] + "", new MapImage(null, vID[i]));
			}
		}
		data = null;
		input.close();
		if (h != null)
		{
			// Example: uncached ids 4, 7, 4 give two requests and a count1 of 2, so two replies
			// finish the load.
			count1 = h.size();
		}
		h.clear();
		h = null;
		MapFile mapFile = getMapFileByID(mapID);
		if (mapFile != null)
		{
			BackgroundNew.loadBG(mapFile.bgID);
		}
		// No image was requested, so counting in addImage will not reach completion; the same
		// screen switch is done here, skipped when the game or prepare screen is already current.
		if (count1 == 0)
		{
			if (MyMidlet.trainingSuccess && !MenuScr.isTraining && PrepareScr.currLevel != 5)
			{
				if (CCanvas.curScr != CCanvas.gameScr && CCanvas.curScr != CCanvas.prepareScr)
				{
					CCanvas.endDlg();
					InfoDlg.hide();
					CCanvas.prepareScr.show();
				}
			}
		}
		}

		public virtual void addMap(CMap m)
		{
			maps.addElement(m);
		}

		public virtual CMap getMap(int i)
		{
		return (CMap)maps.elementAt(i);
		}

		/// <summary>
		/// Converts the point into each overlapping tile's local coordinates and asks CRes.isLand
		/// about that pixel; the first solid one ends the search, and a non-solid pixel in one tile
		/// does not stop a later tile from answering true.
		/// </summary>
		public virtual bool isLand(int x, int y)
		{
			for (int i = 0; i < maps.size(); i++)
			{
				// Reuses the instance field cur, which makeHole also overwrites, so it holds
				// whichever tile was visited last.
				cur = (CMap)maps.elementAt(i);
				if (CRes.inRect(x, y, cur.x, cur.y, cur.width, cur.height))
				{
					if (CRes.isLand(cur.getPixel(x - cur.x, y - cur.y)))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Always returns false; bumType is ignored.
		/// </summary>
		public static bool checkWaterBum(int x, int y, sbyte bumType)
		{
		return false;
		}

		public static void loadImage()
		{
			rock1 = CCanvas.loadImage("/eff/rock1.png");
			rock2 = CCanvas.loadImage("/eff/rock2.png");
		}

		/// <summary>
		/// Tint per tile id, read at index id - 1; a zero entry means makeHole builds no debris
		/// images for that id.
		/// </summary>
		public static int[] color = new int[]{11899466, 11899466, 11899466, 4887114, 4887114, 12171116, 9624575, 9624575,
                14077060, 14077060, 14077060, 14077060, 14077060, 14077060, 7104880, 14285647, 11244361, 12566463,
                14399049, 14399049, 9013950, 9013950, 9013950, 2965409, 2965409, 2965409, 2965409, 2121992,
                2121992, 2121992, 9581312, 9581312, 9581312, 0, 0, 0, 14192388, 11645103,
                6186362, 6186362, 6186362, 6186362, 6186362, 6186362, 6186362, 6186362,
                50175, 50175, 50175, 50175, 50175, 50175, 50175, 16777215,
                9722194, 9722194, 9722194, 9722194, 9722194, 9722194, 9722194, 9722194,
                9722194, 6710886, 6710886, 6710886, 6710886, 6710886, 0, 12617122, 12617122,
                12617122, 12617122, 12617122, 12617122, 12617122, 6186362, 6186362, 6186362,
                16762447, 6112568, 6112568, 6112568, 6112568, 6112568, 0, 0, 0, 0, 0, 16777215, 16777215, 11908292,
                11908292, 11908292, 11908292, 5649460, 6908265, 6908265, 9854045, 9854045,
                9854045, 3429946, 13494259, 13494259, 13494259, 13494259, 13494259, 13494259,
                13494259, 13494259, 13494259, 8421631, 16744591, 16744591, 8421631};

		/// <summary>
		/// Carves an explosion centred on (x, y) in two passes: the first uses the w by h box,
		/// prepares tinted debris images and calls each hit tile's makeHole; the second uses the w2
		/// by h2 box and calls makeHoleForHD. Players inside the first box, then every time bomb,
		/// are handled afterwards.
		/// </summary>
		public virtual void makeHole(int x, int y, sbyte bulletType)
		{
			terrainVersion++;
			CRes.outz("makehole:     x= " + x + " y=" + y);
			int w = CMap.getHoleW(bulletType);
			int h = CMap.getHoleH(bulletType);
			int w2 = CMap.getHoleW2(bulletType);
			int h2 = CMap.getHoleH2(bulletType);
			// Debris lists are rebuilt for each explosion, so they hold images only for tile ids
			// hit this time.
			Smoke.vImageID.removeAllElements();
			Smoke.vImageIDF.removeAllElements();
			for (int i = 0; i < maps.size(); i++)
			{
				cur = (CMap)maps.elementAt(i);
				// The box is centred on the blast: x=100 with w=40 gives a left edge of 80.
				if (cur.isDestroy && CRes.isHit(x - w / 2, y - h / 2, w, h, cur.x, cur.y, cur.width, cur.height))
				{
					// Skipped in low graphics mode, for ids past the table end, and when an image
					// for this id already exists.
					if (cur.id <= color.Length - 1 && !Smoke.isExistImgRock(cur.id) && color[cur.id - 1] != 0 && !BackgroundNew.lowGraphic)
					{
						Smoke.vImageID.addElement(new ImageRock(cur.id, mGraphics.blend(rock1, 0.6f, color[cur.id - 1])));
					}
					if (cur.id <= color.Length - 1 && !Smoke.isExistImgRockF(cur.id) && color[cur.id - 1] != 0 && !BackgroundNew.lowGraphic)
					{
						Smoke.vImageIDF.addElement(new ImageRock(cur.id, mGraphics.blend(rock2, 0.6f, color[cur.id - 1])));
					}
					((CMap)maps.elementAt(i)).makeHole(x, y, bulletType);
				}
			}
			for (int i = 0; i < maps.size(); i++)
			{
				cur = (CMap)maps.elementAt(i);
				if (cur.isDestroy && CRes.isHit(x - w2 / 2, y - h2 / 2, w2, h2, cur.x, cur.y, cur.width, cur.height))
				{
					((CMap)maps.elementAt(i)).makeHoleForHD(x, y, bulletType);
				}
			}
			for (int i = 0; i < PM.p.Length; i++)
			{
				if (PM.p[i] != null)
				{
					// Tests each player's x, y point against the first hole box.
					if (CRes.inRect(PM.p[i].x, PM.p[i].y, x - w / 2, y - h / 2, w, h))
					{
						if (PM.p[i].state != 5)
						{
							if (PM.p[i].bulletType != 30)
							{
								// Direction argument is 2 when the blast is at or left of the
								// player, else 0; state 5 and bullet type 30 take no hurt but
								// still get the fall flags.
								PM.p[i].activeHurt((x <= PM.p[i].x) ? 2 : 0);
							}
						}
						PM.p[i].isActiveFall = false;
						PM.p[i].activeFallbyEx = true;
						PM.p[i].chophepGuiUpdateXY = true;
					}
				}
			}
			// Every time bomb is set falling regardless of its distance from the blast.
			for (int i = 0; i < GameScr.timeBombs.size(); i++)
			{
				TimeBomb bom = (TimeBomb)GameScr.timeBombs.elementAt(i);
				if (bom != null)
				{
					if (!bom.isFall)
					{
						bom.isFall = true;
					}
				}
			}
		}

		public virtual void update()
		{
			for (int i = 0; i < maps.size(); i++)
			{
				if ((CMap)maps.elementAt(i) != null)
				{
					((CMap)maps.elementAt(i)).update();
				}
			}
		}

		public virtual void paint(mGraphics g)
		{
			// Nothing is drawn while GameScr.cantSee is set; otherwise tiles paint in list order.
			if (GameScr.cantSee)
			{
				return;
			}
			for (int i = 0; i < maps.size(); i++)
			{
				if ((CMap)maps.elementAt(i) != null)
				{
					((CMap)maps.elementAt(i)).paint(g);
				}
			}
		}

		public virtual void paintBackGround(mGraphics g)
		{
			if (GameScr.cantSee)
			{
				return;
			}
		}
		public virtual void paintWater(mGraphics g)
		{
			if (GameScr.cantSee)
			{
				return;
			}
		}

		/// <summary>
		/// Replaces mapFiles with the records in a server message: an unsigned byte count (0 to
		/// 255), then per map a byte id, a short length and that many data bytes, a UTF name, a
		/// short icon and a byte background id.
		/// </summary>
		public static void readDataMap(myReader msg)
		{
			try
			{
				NUM_MAP = msg.readUnsignedByte();
				CRes.outz("num = " + NUM_MAP);
				mapFileName = new string[NUM_MAP];
				mapFiles.removeAllElements();
				for (int i = 0; i < NUM_MAP; i++)
				{
					sbyte id = msg.readByte();
					short length = msg.readShort();
					sbyte[] data = new sbyte[length];
					msg.read(ref data, 0, length);
					string name = msg.readUTF();
					short icon = msg.readShort();
					sbyte bgID = msg.readByte();
					MapFile mapFile = new MapFile(data, id, name, icon, bgID);
					mapFiles.addElement(mapFile);
					data = null;
				}
				CRes.outz("DOC XONG DU LIEU MAP");
			}
			catch (Exception)
			{
				Cout.LogTryCatch("readDataMap MM");
			}
		}

		/// <summary>
		/// Empties tiles, hole info and the image cache but keeps mapFiles, so createMap can run
		/// again without a new readDataMap.
		/// </summary>
		public static void unload()
		{
			vHoleInfo.removeAllElements();
			maps.removeAllElements();
			mapImages.removeAllElements();
		}
	}


/// <summary>
/// One map record: the raw terrain bytes plus name, icon and background id, with the map size
/// computed from the data.
/// </summary>
public class MapFile
{
	public MapFile(sbyte[] data, sbyte mapID, string mapName, short icon, sbyte bgID)
	{
		this.data = data;
		this.mapID = mapID;
		this.bgID = bgID;
		iconID = icon;
		this.mapName = mapName;
		// Reads the width and height shorts at offsets 0 and 2, the same ones loadMapFile reads
		// first, and divides each by 24; a width of 960 gives mapW 40.
		mapW = CRes.getShort(0, data) / 24;
		mapH = CRes.getShort(2, data) / 24;
		CRes.outz("map ID= " + mapID + " mapName= " + mapName + " bgID= " + bgID);
		init();
	}

	/// <summary>
	/// Copies values into named fields: index 0 background, 1 its y, 2 cloud y, 3 water y, 4 water
	/// class; only -1 clears isWaterClass. When called from the constructor values is still all
	/// zeros, so isWaterClass ends up true.
	/// </summary>
	public virtual void init()
	{
		backGroundID = values[0];
		yCloud = values[2];
		yBackGround = values[1];
		water_class = values[4];
		yWater = values[3];
		if (water_class != -1)
		{
			isWaterClass = true;
		}
		else
		{
			isWaterClass = false;
		}
	}

	public sbyte[] data;
	public sbyte mapID;
	public string mapName;
	public short backGroundID;
	public short yBackGround;
	public short water_class;
	public short yWater;
	public short yCloud;
	public short[] values = new short[5];
	public sbyte bgID;
	public short iconID;
	public bool isWaterClass;
	public int mapW;
	public int mapH;
	public bool isCheckFilter;
}


public class MapImage
{
	public MapImage(Image img, int id)
	{
		image = img;
		this.id = id;
	}

	public Image image;
	public int id;
}


public class Math
    {
        public static int abs(int i)
        {
            return i > 0 ? i : -i;
        }

        public static int min(int x, int y)
        {
            return x<y?x:y;
        }
        public static int max(int x, int y)
        {
         return x>y?x:y;
        }

    /// <summary>
    /// Multiplies data by itself x times; x of 0 or less returns 1, and results past int range are
    /// not detected.
    /// </summary>
    public static int pow(int data, int x)
        {
            int p = 1;
            for (int i = 0; i < x; i++)
            {
                p *= data;
            }

            return p;
        }

    /// <summary>
    /// Returns the floor of the square root by bisection, comparing through division so squar *
    /// squar is never formed; negative input gives -1. Example x=10: squar goes 5 then 3, and since
    /// 3 &lt;= 10/3 and 4 &gt; 10/4 the loop stops at 3.
    /// </summary>
    public static int Sqrt(int x)
        {
            if (x < 0) 
            {
                return -1;
            }
            // find integer square root by bisection
            if (x == 0 || x == 1) 
            {
                return x;
            }
            int left = 1, right = x;
            int squar = left + ( (right - left) / 2 );
            while (squar > x / squar || squar + 1 <= x/(squar + 1)) 
            {
                if (squar > x / squar) 
                {
                    right = squar;
                } 
                else
                {   
                    left = squar;
                 }
                squar = left + ( (right - left)/2 );
            }
            return squar;
        }
    }
