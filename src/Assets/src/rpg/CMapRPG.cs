/*
 * Loads a fixed 50 by 20 tile map from a byte file, answers tile collision and type queries by
 * pixel position, and paints the tiles and map items using images shared by every instance. Call
 * initMapImage before painting, then loadMap, which also resets the visible tile range to the
 * whole map. The byte grid map feeds both painting and the derived type grid used by the collision
 * checks; unload clears both grids and the shared images.
 */
using System;
using UnityEngine;

namespace Assets.src.rpg
{
	public class CMapRPG
	{
		public static void initMapImage()
		{
			// A time-of-day variant is tried first, falling back to the plain file if it fails to
			// load.
			if (CMapRPG.img == null)
			{
				CMapRPG.img = CCanvas.loadImage("/map/t1" + BackgroundNew.getTimeSuffix() + ".png");
				if (CMapRPG.img == null)
				{
					CMapRPG.img = CCanvas.loadImage("/map/t1.png");
				}
			}
			if (!BackgroundNew.lowGraphic && CMapRPG.imgMapItem == null)
			{
				CMapRPG.imgMapItem = new Image[27];
				for (int i = 0; i < CMapRPG.imgMapItem.Length; i++)
				{
					int itemId = i + 1;
					// Only these four of the 27 slots are filled, which are the ids paintMapItem
					// remaps to.
					if (itemId == 7 || itemId == 9 || itemId == 10 || itemId == 27)
					{
						string timeSuffix = BackgroundNew.getTimeSuffix();
						CMapRPG.imgMapItem[i] = ((timeSuffix.Length <= 0) ? null : CCanvas.loadImage("/itemrpg2/" + itemId + timeSuffix + ".png"));
						if (CMapRPG.imgMapItem[i] == null)
						{
							CMapRPG.imgMapItem[i] = CCanvas.loadImage("/itemrpg2/" + itemId + ".png");
						}
					}
				}
			}
		}

		public static void reloadMapImage()
		{
			CMapRPG.img = null;
			CMapRPG.imgMapItem = null;
			CMapRPG.initMapImage();
		}

		/// <summary>
		/// Tiles are 24 pixels square, so px 50, py 30 gives column 2, row 1, index 52; an index
		/// outside the array returns 1000.
		/// </summary>
		public int tileTypeAtPixel(int px, int py)
		{
			int result;
			try
			{
				result = this.type[py / 24 * CMapRPG.tmw + px / 24];
			}
			catch (Exception)
			{
				result = 1000;
			}
			return result;
		}

		public bool checkTileCollisionLand(int x, int y)
		{
			int col = x / 24;
			int row = y / 24;
			// Points past the right or bottom edge count as solid.
			if (col > CMapRPG.tmw - 1 || row > CMapRPG.tmh - 1)
			{
				return true;
			}
			int tileType = this.type[row * CMapRPG.tmw + col];
			if (tileType == T_TOP || tileType == T_LEFT || tileType == T_RIGHT)
			{
				return true;
			}
			return false;
		}

		public bool checkTileCollisionLR(int x, int y)
		{
			int col = x / 24;
			// Tests the tile one row above the point, clamped to the top row.
			int row = y / 24 - 1;
			if (col > CMapRPG.tmw - 1 || row > CMapRPG.tmh - 1)
			{
				return true;
			}
			if (row < 0)
			{
				row = 0;
			}
			int tileType = this.type[row * CMapRPG.tmw + col];
			if (tileType == T_LEFT || tileType == T_RIGHT || tileType == T_BLACK)
			{
				return true;
			}
			return false;
		}

		public void loadMap(string name)
		{
			CMapRPG.gssx = 0;
			CMapRPG.gssy = 0;
			CMapRPG.tmw = 50;
			CMapRPG.tmh = 20;
			CMapRPG.gssxe = CMapRPG.tmw;
			CMapRPG.gssye = CMapRPG.tmh;
			CMapRPG.pxw = CMapRPG.tmw * 24;
			CMapRPG.pxh = CMapRPG.tmh * 24;
			DataInputStream dataInputStream = null;
			try
			{
				dataInputStream = MyStream.readFile("/rpg/" + name);
				// One byte per tile, row by row: values 1 to 3 become T_TOP, 9 becomes T_BLACK,
				// anything else stays T_EMPTY (0).
				this.map = new sbyte[CMapRPG.tmw * CMapRPG.tmh];
				this.type = new int[CMapRPG.tmw * CMapRPG.tmh];
				for (int i = 0; i < CMapRPG.tmw * CMapRPG.tmh; i++)
				{
					this.map[i] = (sbyte)dataInputStream.read();
					if (this.map[i] > 0 && this.map[i] < 4)
					{
						this.type[i] = T_TOP;
					}
					else if (this.map[i] == 9)
					{
						this.type[i] = T_BLACK;
					}
				}
			}
			catch (Exception ex)
			{
				ex.StackTrace.ToString();
			}
		}

		public void paintTilemap(mGraphics g)
		{
			if (this.map == null)
			{
				return;
			}
			int tileIndex = 0;
			try
			{
				for (int i = CMapRPG.gssx; i < CMapRPG.gssxe; i++)
				{
					for (int j = CMapRPG.gssy; j < CMapRPG.gssye; j++)
					{
						// The tileset is a vertical strip, so byte value 3 draws the source region
						// starting at y 48.
						tileIndex = this.map[j * CMapRPG.tmw + i] - 1;
						if (tileIndex != -1)
						{
							g.drawRegion(CMapRPG.img, 0, tileIndex * 24, 24, 24, 0, i * 24, j * 24, 0, false);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public void paintMapItem(mGraphics g)
		{
			for (int i = CMapRPG.gssx; i < CMapRPG.gssxe; i++)
			{
				for (int j = CMapRPG.gssy; j < CMapRPG.gssye; j++)
				{
					int tileIndex = this.map[j * CMapRPG.tmw + i] - 1;
					// Only byte values of 2 or more draw an item; values 10 to 13 are remapped
					// below, so 12 draws image 7.
					if (tileIndex != -1 && tileIndex - 1 >= 0)
					{
						int itemId = tileIndex + 1;

						switch (itemId)
						{
						case 10:
							itemId = 27;
							break;
						case 11:
							itemId = 9;
							break;
						case 12:
							itemId = 7;
							break;
						case 13:
							itemId = 10;
							break;
						}

						g.drawImage(CMapRPG.imgMapItem[itemId - 1], i * 24, j * 24 + 24 + 2, mGraphics.BOTTOM | mGraphics.LEFT, false);
					}
				}
			}
		}

		public void unload()
		{
			CMapRPG.img = null;
			if (CMapRPG.imgMapItem != null)
			{
				for (int i = 0; i < CMapRPG.imgMapItem.Length; i++)
				{
					CMapRPG.imgMapItem[i] = null;
				}
			}
			CMapRPG.imgMapItem = null;
			this.map = null;
			this.type = null;
		}

		public const int size = 24;

		public const int T_EMPTY = 0;

		public const int T_BOTTOM = 1;

		public const int T_LEFT = 2;

		public const int T_RIGHT = 3;

		public const int T_TOP = 4;

		public const int T_BLACK = 5;

		public static Image img;

		/// <summary>
		/// Visible tile range used by the paint loops: start inclusive, the e fields exclusive.
		/// </summary>
		public static int gssx;

		public static int gssy;

		public static int gssxe;

		public static int gssye;

		public static int tmw;

		public static int tmh;

		public static int pxw;

		public static int pxh;

		private sbyte[] map;

		public int[] type;

		public static Image[] imgMapItem;
	}
}
