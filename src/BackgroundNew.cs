/*
 * Draws the scrolling, layered scenery behind the game screens. loadBG picks, per background type,
 * the layer count, scroll divisors, drift and effects, then loads the layer images. It places each
 * layer vertically through getYBackground and samples each image's top and bottom edge colours.
 * Each frame paintBGGameScr paints the layers from farthest to nearest, with parallax taken from
 * Camera and colour fills in the gaps. Type 18 has its own path with time-of-day images, clouds, a
 * passing plane, ships and water glints. All state is static and shared, so loadBG must run before
 * painting, because the paint calls index the arrays it sizes.
 */
using System;
using Assets.src.rpg;

public class BackgroundNew
{
	public const int MOUTAIN_FOREST = 0;

	public const int FOREST = 1;

	public const int BEACH = 2;

	public const int SNOW_MOUNTAIN = 6;

	public const int ISLAND = 7;

	public const int HOADIEMSON = 8;

	public const int CEMETERY = 11;

	public const int KAMISAMA = 12;

	public const int NUCLEAR = 14;

	public const int METAL_SLUG = 15;

	public const int CITY = 16;

	public const int IRAC = 17;

	/// <summary>
	/// Width of one fog tile in pixels. paintFog steps by it, and updateFog wraps the scroll offset
	/// at it.
	/// </summary>
	public const int fogw = 287;

	/// <summary>
	/// The only background image loaded in low-graphics mode. The fallback branch of paintBGGameScr
	/// tiles it.
	/// </summary>
	public static Image tam;

	/// <summary>
	/// Set to true at the end of loadBG. Together with the graphics and server-screen flags, it
	/// decides whether paintBGGameScr draws the layered scene or the flat fallback.
	/// </summary>
	public static bool paintBG;

	public static int gsskyHeight;

	public static int gsgreenField1Y;

	public static int gsgreenField2Y;

	public static int gshouseY;

	public static int gsmountainY;

	public static int bgLayer0y;

	public static int bgLayer1y;

	public static Image imgCloud;

	public static Image imgSun;

	public static Image imgSun2;

	public static int borderConnerW;

	public static int borderConnerH;

	public static int borderCenterW;

	public static int borderCenterH;

	/// <summary>
	/// Map-space x of each drifting cloud. loadBG fills five entries, and updateCloud2 and
	/// paintCloud2 read the first nCloud of them.
	/// </summary>
	public static int[] cloudX;

	public static int[] cloudY;

	public static int sunX;

	public static int sunY;

	public static int sunX2;

	public static int sunY2;

	public static bool lowGraphic;

	/// <summary>
	/// Set per background type in loadBG, 12 unless a case overrides it.
	/// </summary>
	public static int transY;

	/// <summary>
	/// Colour of the middle pixel in the top row of each layer image. The farthest layer's value
	/// fills the sky above it.
	/// </summary>
	public static int[] colorTop;

	/// <summary>
	/// Colour of the middle pixel in the bottom row of each layer image, used to fill the space
	/// below that layer.
	/// </summary>
	public static int[] colorBotton;

	public static int yb1;

	public static int yb2;

	public static int yb3;

	/// <summary>
	/// Layer images indexed from 0, the nearest layer, which is painted last, up to nBg - 1, the
	/// farthest layer, which is painted first.
	/// </summary>
	public static Image[] imgBG;

	/// <summary>
	/// Horizontal parallax divisor per layer. The tile offset is (camera x + moveX) / (speed * 2),
	/// so with camera x 140 a speed of 1 scrolls 70 px and a speed of 7 scrolls 10 px.
	/// </summary>
	public static int[] layerSpeed;

	/// <summary>
	/// Automatic horizontal offset per layer. It advances only where the entry is already non-zero,
	/// so a 0 here keeps that layer still.
	/// </summary>
	public static float[] moveX;

	public static float[] moveXSpeed;

	public static sbyte mapID;

	public static sbyte zoneID;

	public static sbyte bgID;

	/// <summary>
	/// Variant number of the background images. When non-zero it is appended as "-bgType" to each
	/// layer file name, and it is also part of the reload cache key.
	/// </summary>
	public static sbyte bgType;

	public static sbyte typeMap;

	public static int skyColor;

	/// <summary>
	/// Width and height of each loaded layer image, used for tiling, for placing layers in
	/// getYBackground and for the colour fills.
	/// </summary>
	public static int[] bgW;

	public static int[] bgH;

	/// <summary>
	/// Screen-derived sizes, recomputed at the start of every loadBG call.
	/// </summary>
	public static int gW;

	public static int gH;

	public static int gW2;

	public static int gssw;

	public static int gssh;

	public static int gH34;

	public static int gW3;

	public static int gH3;

	public static int gH23;

	public static int gW23;

	public static int gH2;

	public static int csPadMaxH;

	public static int cmdBarH;

	public static int gW34;

	public static int gW6;

	public static int gH6;

	public static int firstY;

	private static int fw;

	/// <summary>
	/// Values match the background-type constants above. loadBG treats -1 as no background and
	/// returns early.
	/// </summary>
	public static int[] mapBgID = new int[]
	{
		6,
		2,
		14,
		14,
		7,
		8,
		0,
		6,
		11,
		7,
		7,
		12,
		12,
		2,
		15,
		15,
		15,
		15,
		2,
		2,
		1,
		8,
		0,
		0,
		12,
		12,
		12,
		-1,
		8,
		11,
		14,
		2,
		1,
		15,
		7,
		1,
		6,
		8,
		11,
		11
	};

	public static bool isFog;

	/// <summary>
	/// Number of drifting clouds currently in use. loadBG resets it to 0 before choosing a type.
	/// </summary>
	public static int nCloud;

	public static Image imgCloud1;

	public static Image imgFog;

	public static int cloudw;

	/// <summary>
	/// Horizontal fog scroll offset, kept between -fogw and 0.
	/// </summary>
	public static int xfog;

	public static int yfog;

	/// <summary>
	/// Enables the full-screen flash in drawSun1. loadBG clears it.
	/// </summary>
	public static bool isBoltEff;

	public static bool boltActive;

	public static int tBolt;

	/// <summary>
	/// Overlay image for type 19, painted between layers 3 and 2. While it is loaded, type 19 also
	/// gets time-based drift on its farthest layer.
	/// </summary>
	public static Image imgC19;

	public static Image[] cloud18Img;

	public static float[] cloud18X;

	public static Image imgJet;

	public static Image imgJetNight;

	public static Image imgHeli;

	/// <summary>
	/// Time of the previous paintCloud18 frame in ms. A value of 0 means the next frame uses no
	/// elapsed time.
	/// </summary>
	public static long cloud18Tick;

	/// <summary>
	/// State of the single plane flight that paintPlane manages: whether a flight is running,
	/// whether it is a helicopter, its direction (+1 or -1), the formation size, the height
	/// fraction, the leader's x, and the earliest time the next flight may start.
	/// </summary>
	public static bool planeActive;

	public static bool planeHeli;

	public static int planeDir;

	public static int planeCount;

	public static float planeSlope;

	public static float planeX;

	public static long planeNext;

	public static Image[] imgShip;

	public static float[] shipX;

	public static long shipTick;

	/// <summary>
	/// Parallel per-glint arrays, 24 entries each, created once in initShip18 and refilled by
	/// respawnGlint.
	/// </summary>
	public static float[] glintX;

	public static float[] glintDepth;

	public static long[] glintStart;

	public static int[] glintPeriod;

	public static int[] glintW;

	public static Image[] imgBorder = new Image[3];

	/// <summary>
	/// Currently loaded background type. It stays -1 until loadBG first gets past its cache check.
	/// </summary>
	public static int typeBg = -1;

	/// <summary>
	/// Top y of each layer before camera parallax, for up to five layers, written by
	/// getYBackground.
	/// </summary>
	public static int[] yb = new int[5];

	public static int nBg = 0;

	public static int lastBg = -1;

	/// <summary>
	/// Cache key for loadBG. A call with the same type and the same bgType returns without
	/// reloading; reloadTimeOfDay sets this to -1 to force a reload.
	/// </summary>
	public static sbyte lastBgID = -1;

	public static sbyte lastType = -1;

	public static int[] bgRain = new int[]
	{
		1,
		4,
		11
	};

	public static int[] bgRainFont = new int[]
	{
		-1
	};

	/// <summary>
	/// Phase from the most recent getTimeSuffix call, with values 0, 1 or 2. The type 18 paint code
	/// treats 2 as night.
	/// </summary>
	public static int timePhase = -1;

	/// <summary>
	/// Name parts of the five type 18 cloud images, which are loaded as "c18" + name with the time
	/// suffix.
	/// </summary>
	public static string[] cloud18Names = new string[]
	{
		"band0",
		"band1",
		"puff0",
		"puff1",
		"puff2"
	};

	/// <summary>
	/// Image index for each of the seven type 18 clouds. This array and the cloud18 arrays below
	/// are parallel and indexed per cloud.
	/// </summary>
	public static int[] cloud18Idx = new int[]
	{
		0,
		1,
		4,
		4,
		2,
		3,
		3
	};

	/// <summary>
	/// Vertical position of each cloud as a fraction of the band from top to bottom in
	/// paintCloud18.
	/// </summary>
	public static float[] cloud18Y = new float[]
	{
		0.8f,
		0.71f,
		0.33f,
		0.24f,
		0.15f,
		0.21f,
		0.33f
	};

	/// <summary>
	/// Leftward drift of each cloud in pixels per second.
	/// </summary>
	public static float[] cloud18Speed = new float[]
	{
		1.6f,
		1.9f,
		3f,
		2.6f,
		6f,
		7f,
		6.5f
	};

	/// <summary>
	/// Camera x is divided by this per cloud, so the clouds at 32 move least with the camera.
	/// </summary>
	public static int[] cloud18Depth = new int[]
	{
		32,
		32,
		24,
		24,
		14,
		12,
		12
	};

	public static bool[] cloud18Flip = new bool[]
	{
		false,
		true,
		false,
		true,
		false,
		false,
		true
	};

	/// <summary>
	/// Starting x of each cloud as a fraction of the screen width.
	/// </summary>
	public static float[] cloud18StartX = new float[]
	{
		0f,
		0.6f,
		0.62f,
		0.88f,
		0.12f,
		0.8f,
		0.37f
	};

	/// <summary>
	/// Direction and speed in pixels per second of the two type 18 ships, indexed like imgShip.
	/// </summary>
	public static int[] shipDir = new int[]
	{
		1,
		-1
	};

	public static float[] shipSpeed = new float[]
	{
		3.2f,
		2.3f
	};

	/// <summary>
	/// Loads the cloud and fog images only when they are in use and releases them otherwise. On
	/// JAVA and WINDOWS_PHONE clients, or in low graphics, it only releases them. An image already
	/// held is kept, so repeated calls load each file once.
	/// </summary>
	public static void initCloud()
	{
		if (mSystem.clientType == mSystem.JAVA || mSystem.clientType == mSystem.WINDOWS_PHONE)
		{
			imgCloud1 = null;
			imgFog = null;
			return;
		}
		if (lowGraphic)
		{
			imgCloud1 = null;
			imgFog = null;
			return;
		}
		if (nCloud > 0)
		{
			if (imgCloud1 == null)
			{
				imgCloud1 = CCanvas.loadImage("/gui2/fog1.png");
				// paintCloud2 never draws without this image, and updateCloud2 uses its width as
				// the point at which a cloud counts as off the left edge.
				cloudw = imgCloud1.getWidth();
			}
		}
		else
		{
			imgCloud1 = null;
		}
		if (isFog)
		{
			if (imgFog == null)
			{
				imgFog = CCanvas.loadImage("/gui2/fog0.png");
			}
		}
		else
		{
			imgFog = null;
		}
	}

	/// <summary>
	/// Moves cloud i left by i + 1 pixels per call, so cloud 0 moves 1 px and cloud 2 moves 3 px.
	/// Once a cloud is more than one image width past x = 0, it restarts 100 px beyond the right
	/// edge.
	/// </summary>
	public static void updateCloud2()
	{
		if (mSystem.clientType == mSystem.JAVA || mSystem.clientType == mSystem.WINDOWS_PHONE || lowGraphic)
		{
			return;
		}
		if (nCloud <= 0)
		{
			return;
		}
		// The right edge is the camera's right edge by default, the map width on gameScr and
		// CMapRPG.pxw on gameScrRPG.
		int rightEdge = Camera.x + CCanvas.w;
		if (CCanvas.curScr == CCanvas.gameScr)
		{
			rightEdge = MM.mapWidth;
		}
		if (CCanvas.curScr == CCanvas.gameScrRPG)
		{
			rightEdge = CMapRPG.pxw;
		}
		for (int i = 0; i < nCloud; i++)
		{
			int step = i + 1;
			cloudX[i] -= step;
			if (cloudX[i] < -cloudw)
			{
				cloudX[i] = rightEdge + 100;
			}
		}
	}

	/// <summary>
	/// Scrolls the fog left one pixel per call. Going from -287 to -288 resets it to 0, so the
	/// pattern repeats every 288 calls.
	/// </summary>
	public static void updateFog()
	{
		if (mSystem.clientType != mSystem.JAVA && mSystem.clientType != mSystem.WINDOWS_PHONE && !lowGraphic && isFog)
		{
			xfog--;
			if (xfog < -fogw)
			{
				xfog = 0;
			}
		}
	}

	/// <summary>
	/// Draws in map coordinates, so callers translate by -Camera first and reset the translation
	/// afterwards.
	/// </summary>
	public static void paintCloud2(mGraphics g)
	{
		if (mSystem.clientType == mSystem.JAVA || mSystem.clientType == mSystem.WINDOWS_PHONE || lowGraphic || nCloud == 0 || imgCloud1 == null)
		{
			return;
		}
		for (int i = 0; i < nCloud; i++)
		{
			int num = i;
			if (num > 3)
			{
				num = 3;
			}
			if (num == 0)
			{
				num = 1;
			}
			g.drawImage(imgCloud1, cloudX[i], cloudY[i], 3, false);
		}
	}

	/// <summary>
	/// Tiles the fog across the whole map width starting at xfog, skipping tiles that end left of
	/// the camera. Like paintCloud2, it expects a camera translation to be in place.
	/// </summary>
	public static void paintFog(mGraphics g)
	{
		if (mSystem.clientType == mSystem.JAVA || mSystem.clientType == mSystem.WINDOWS_PHONE || lowGraphic || !isFog || imgFog == null)
		{
			return;
		}
		for (int i = xfog; i < MM.mapWidth; i += fogw)
		{
			if (i < Camera.x - fogw)
			{
				continue;
			}
			g.drawImage(imgFog, i, yfog, 0, false);
		}
	}

	/// <summary>
	/// Makes two independent random draws. A 0 on the first sets a random cloud count, and a 0 on
	/// the second turns fog on. Each hit calls initCloud so the matching image gets loaded.
	/// </summary>
	public static void randomCloudFog()
	{
		if (CRes.abs(CRes.random(0, 2)) == 0)
		{
			nCloud = CRes.abs(CRes.random(2, 5));
			initCloud();
		}
		if (CRes.abs(CRes.random(0, 2)) == 0)
		{
			isFog = true;
			initCloud();
		}
	}

	public static void loadBG(int typeBG)
	{
		gW = CScreen.w;
		gH = CScreen.h;
		gW2 = gW >> 1;
		gH2 = gH >> 1;
		gW3 = gW / 3;
		gH3 = gH / 3;
		gW23 = gH - 120;
		gH23 = gH * 2 / 3;
		gW34 = 3 * gW / 4;
		gH34 = 3 * gH / 4;
		gW6 = gW / 6;
		gH6 = gH / 6;
		CRes.outz("load bg id= " + typeBG + " lastBgID= " + lastBgID + " last type= " + lastType);
		// The effect images are cleared before the cache check, so they are cleared even when the
		// background itself is not reloaded.
		BackgroudEffect.clearImage();
		// The same type with the same bgType is already loaded, and -1 means no background. In
		// both cases nothing below runs.
		if ((lastBgID == typeBG && lastType == bgType) || typeBG == -1)
		{
			return;
		}
		transY = 12;
		lastBgID = (sbyte)typeBG;
		lastType = bgType;
		// Default divisors for five layers, farthest last. Types that don't replace this array,
		// including 18 and 19, keep these values.
		layerSpeed = new int[]
		{
			1,
			2,
			3,
			7,
			8
		};
		// New zeroed arrays, so a type without a drift case gets no automatic movement.
		moveX = new float[5];
		moveXSpeed = new float[5];
		typeBg = typeBG;
		isBoltEff = false;
		firstY = Camera.y;
		imgBG = null;
		imgCloud = null;
		imgSun = null;
		firstY = -1;
		// Effects, animations, fog and clouds from the previous background are dropped before the
		// switch adds the new type's effects.
		EffecMn.vEff.removeAllElements();
		GameScr.aniBack = null;
		GameScr.aniFront = null;
		isFog = false;
		nCloud = 0;
		switch (typeBg)
		{
		case 0:
			randomCloudFog();
			if (!lowGraphic)
			{
				GameScr.aniBack = new AnimateEffect(1, true, 5, 0);
				GameScr.aniFront = new AnimateEffect(1, true, 5, 0);
			}
			BackgroudEffect.keyValueAction("eff", "12.0.300.137.-1.1");
			BackgroudEffect.keyValueAction("eff", "12.0.800.200.-1.1");
			layerSpeed = new int[]
			{
				1,
				3,
				5,
				7
			};
			nBg = 4;
			// This fixed count replaces whatever randomCloudFog drew above.
			nCloud = 3;
			if (bgType == 2)
			{
				transY = 8;
			}
			break;
		case 1:
			if (!lowGraphic)
			{
				GameScr.aniBack = new AnimateEffect(1, true, 5, 0);
				GameScr.aniFront = new AnimateEffect(1, true, 5, 0);
			}
			BackgroudEffect.keyValueAction("eff", "11.0.300.137.-1.1");
			BackgroudEffect.keyValueAction("eff", "11.0.800.200.-1.1");
			transY = 7;
			nBg = 4;
			break;
		case 2:
			randomCloudFog();
			BackgroudEffect.keyValueAction("eff", "4.0.240.237.-1.50.3");
			BackgroudEffect.keyValueAction("eff", "4.0.1000.237.-1.70.3");
			moveX = new float[]
			{
				0f,
				0f,
				1f,
				0f,
				0f
			};
			moveXSpeed = new float[]
			{
				0f,
				0f,
				2f,
				0f,
				0f
			};
			nBg = 5;
			break;
		case 6:
			randomCloudFog();
			if (!lowGraphic)
			{
				GameScr.aniBack = new AnimateEffect(3, true, 40, 0);
				GameScr.aniFront = new AnimateEffect(3, true, 20, 0);
			}
			BackgroudEffect.keyValueAction("eff", "4.0.180.260.-1.50.3");
			BackgroudEffect.keyValueAction("eff", "4.0.830.250.-1.70.3");
			moveX = new float[]
			{
				1f,
				0f,
				0f,
				0f,
				0f
			};
			moveXSpeed = new float[]
			{
				1f,
				0f,
				0f,
				0f,
				0f
			};
			nBg = 5;
			break;
		case 7:
			randomCloudFog();
			if (!lowGraphic)
			{
				GameScr.aniBack = new AnimateEffect(1, true, 5, 0);
				GameScr.aniFront = new AnimateEffect(1, true, 5, 0);
			}
			BackgroudEffect.keyValueAction("eff", "15.0.340.300.-1.100.3");
			BackgroudEffect.keyValueAction("eff", "15.0.900.280.-1.120.3");
			nBg = 4;
			break;
		case 8:
			BackgroudEffect.keyValueAction("eff", "14.0.240.360.-1.70.3");
			BackgroudEffect.keyValueAction("eff", "14.0.1000.360.-1.50.3");
			transY = 8;
			moveX = new float[]
			{
				0f,
				1f,
				0f,
				0f,
				0f
			};
			moveXSpeed = new float[]
			{
				0f,
				1f,
				0f,
				0f,
				0f
			};
			nBg = 5;
			break;
		case 11:
			transY = 7;
			nBg = 4;
			break;
		case 12:
			randomCloudFog();
			moveX = new float[]
			{
				1f,
				1f,
				0f,
				0f,
				0f
			};
			moveXSpeed = new float[]
			{
				2f,
				1f,
				0f,
				0f,
				0f
			};
			nBg = 3;
			nCloud = 5;
			break;
		case 14:
			BackgroudEffect.keyValueAction("eff", "13.0.300.250.-1.60.3");
			BackgroudEffect.keyValueAction("eff", "13.0.800.250.-1.50.3");
			nBg = 4;
			break;
		case 15:
			randomCloudFog();
			BackgroudEffect.keyValueAction("eff", "13.0.270.232.-1.50.3");
			BackgroudEffect.keyValueAction("eff", "13.0.780.232.-1.60.3");
			nBg = 4;
			break;
		case 16:
			nBg = 3;
			break;
		case 17:
			randomCloudFog();
			nBg = 3;
			break;
		}
		// Types 18 and 19 have no switch case, so their layer counts are set here. Any other type
		// missing from the switch keeps nBg from the previous load.
		if (typeBg == 18)
		{
			nBg = 4;
		}
		if (typeBg == 19)
		{
			nBg = 3;
		}
		// typeBg must be a valid index into CRes.SKYCOLOR.
		skyColor = CRes.SKYCOLOR[typeBg];
		// Low graphics loads a single image and returns early. imgBG stays null, so only the
		// fallback painter can be used.
		if (lowGraphic)
		{
			tam = CCanvas.loadImageRMS("/bg/b151.png");
			return;
		}
		try
		{
			if (!lowGraphic)
			{
				imgBG = new Image[nBg];
				bgW = new int[nBg];
				bgH = new int[nBg];
				colorBotton = new int[nBg];
				colorTop = new int[nBg];
				for (int i = 0; i < nBg; i++)
				{
					// File names join the type and the layer index. Type 6, layer 2 gives
					// "/bg/b62.png", or "/bg/b62-1.png" when bgType is 1. Type 18 with bgType 0
					// uses the time-of-day variant instead.
					if (bgType == 0)
					{
						if (typeBg == 18)
						{
							imgBG[i] = loadBgImageTimed("b" + typeBg + i);
						}
						else
						{
							imgBG[i] = CCanvas.loadImageRMS("/bg/b" + typeBg + i + ".png");
						}
					}
					else
					{
						CRes.outz("link type= /bg/b" + typeBg + i + "-" + bgType + ".png");
						imgBG[i] = CCanvas.loadImageRMS("/bg/b" + typeBg + i + "-" + bgType + ".png");
					}
					if (imgBG[i] != null)
					{
						// Reads one pixel from the middle column of the top row, then one from the
						// bottom row, to get the colours used to extend this layer up and down.
						int[] pixel = new int[1];
						imgBG[i].getRGB(ref pixel, 0, 1, mGraphics.getRealImageWidth(imgBG[i]) / 2, 0, 1, 1);
						colorTop[i] = pixel[0];
						pixel = new int[1];
						imgBG[i].getRGB(ref pixel, 0, 1, mGraphics.getRealImageWidth(imgBG[i]) / 2, mGraphics.getRealImageHeight(imgBG[i]) - 1, 1, 1);
						colorBotton[i] = pixel[0];
						bgW[i] = mGraphics.getImageWidth(imgBG[i]);
						bgH[i] = mGraphics.getImageHeight(imgBG[i]);
					}
					else if (nBg > 1)
					{
						// When a layer file is missing, layer 0's image stands in so the tiling
						// code has a width and height. No edge colours are sampled for it.
						imgBG[i] = CCanvas.loadImageRMS("/bg/b" + typeBg + "0.png");
						bgW[i] = mGraphics.getImageWidth(imgBG[i]);
						bgH[i] = mGraphics.getImageHeight(imgBG[i]);
					}
				}
			}
			// Must run after the loop, because the layer positions are derived from bgH.
			getYBackground(typeBg);
			imgC19 = ((typeBg != 19) ? null : CCanvas.loadImageRMS("/bg/c19.png"));
			if (typeBg == 18)
			{
				initCloud18();
				initShip18();
			}
			else
			{
				cloud18Img = null;
			}
			// Five cloud starting points around the screen centre, enough for the largest nCloud
			// set above.
			cloudX = new int[]
			{
				gW / 2 - 40,
				gW / 2 + 40,
				gW / 2 - 100,
				gW / 2 - 80,
				gW / 2 - 120
			};
			cloudY = new int[]
			{
				130,
				100,
				150,
				140,
				80
			};
			if (typeBg != 6 && typeBg != 0 && typeBg != 2)
			{
				if (typeBg == 8)
				{
					// Type 8 loads two sun images and places them relative to layer 3's top, which
					// getYBackground has just set.
					imgSun = CCanvas.loadImageRMS("/bg/sun9" + ((bgType != 0) ? ("-" + bgType) : string.Empty) + ".png");
					imgSun2 = CCanvas.loadImageRMS("/bg/sun10" + ((bgType != 0) ? ("-" + bgType) : string.Empty) + ".png");
					sunX = gW / 2 - 30;
					sunY = yb[3] + 60;
					sunX2 = gW / 2 + 20;
					sunY2 = yb[3] + 10;
				}
				else if (typeBG == 12)
				{
					imgCloud = CCanvas.loadImageRMS("/bg/cl2.png");
				}
				else if (typeBg != 11 && typeBg != 7 && typeBg != 17 && typeBg != 15)
				{
					imgCloud = null;
					imgSun = null;
					imgSun2 = null;
				}
			}
		}
		catch (Exception)
		{
			Cout.LogTryCatch("BG ERR");
		}
		paintBG = false;
		if (!paintBG)
		{
			paintBG = true;
		}
	}

	/// <summary>
	/// layer is 1-based, and layerIndex is the array index. deltaY right-shifts the camera y, so a
	/// larger value means less vertical parallax. A color of -1 skips that fill. color1 fills above
	/// the layer and color2 fills below it.
	/// </summary>
	public static void paintBackgroundtLayer(mGraphics g, int layer, int deltaY, int color1, int color2)
	{
		try
		{
			int layerIndex = layer - 1;
			if (moveX[layerIndex] != 0f)
			{
				// Dividing by zoomLevel keeps the drift speed the same on screen across zoom
				// levels.
				moveX[layerIndex] += moveXSpeed[layerIndex] / (float)mGraphics.zoomLevel;
			}
			int cameraY = Camera.y;
			// Type 18, and type 19 with its overlay, add a time-based drift to the farthest layer.
			// For other types this is just the camera x.
			float camXf = (float)Camera.x + getLayerDrift(layerIndex);
			if (typeBg == 18)
			{
				paintBackgroundLayer18(g, layerIndex, deltaY, color1, color2, camXf);
				return;
			}
			if (layerSpeed[layerIndex] != 0)
			{
				int tilesDrawn = 0;
				// Example: camXf 500, moveX 0, speed 2, bgW 200 gives 500 / 4 = 125, 125 mod 200 =
				// 125, so tileX = -125. Tiles then go to -125, 74, 273 and onward until past gW,
				// each overlapping the last by 1 px to avoid seams.
				float tileX = 0f - ((camXf + moveX[layerIndex]) / (float)(layerSpeed[layerIndex] * 2) % (float)bgW[layerIndex]);
				if (tileX > 0f)
				{
					// With a negative camera the remainder is negative and tileX positive. Moving
					// back one tile keeps the screen's left edge covered.
					tileX -= (float)(bgW[layerIndex] - 1);
				}
				while (tileX < (float)gW)
				{
					g.drawImage(imgBG[layerIndex], tileX, (float)(yb[layerIndex] - ((deltaY > 0) ? (cameraY >> deltaY) : 0)), 0, false);
					tilesDrawn++;
					tileX += (float)(bgW[layerIndex] - 1);
				}
			}
			else
			{
				for (int i = 0; i < gW; i += bgW[layerIndex])
				{
					g.drawImage(imgBG[layerIndex], i, yb[layerIndex] - ((deltaY > 0) ? (cameraY >> deltaY) : 0), 0, false);
				}
			}
			if (color1 != -1)
			{
				if (layerIndex == nBg - 1)
				{
					// The farthest layer fills from above the screen top down to its own top, so
					// the sky has no gap.
					fillRect2(g, color1, 0, -(cameraY >> deltaY), gW, yb[layerIndex], deltaY);
				}
				else
				{
					// Fills the gap between the layer below's bottom and this layer's top; needs
					// layerIndex >= 1, which the layerIndex == nBg-1 branch guarantees only when nBg > 1.
					fillRect(g, color1, 0, yb[layerIndex - 1] + bgH[layerIndex - 1], gW, yb[layerIndex] - (yb[layerIndex - 1] + bgH[layerIndex - 1]), deltaY);
				}
			}
			if (color2 == -1)
			{
				return;
			}
			// The nearest layer fills to the bottom of the screen. Other layers fill down to the
			// next nearer layer's top, plus a 200 px overlap that hides parallax gaps.
			if (layerIndex == 0)
			{
				fillRect(g, color2, 0, yb[layerIndex] + bgH[layerIndex], gW, gH - (yb[layerIndex] + bgH[layerIndex]), deltaY);
			}
			else
			{
				fillRect(g, color2, 0, yb[layerIndex] + bgH[layerIndex], gW, yb[layerIndex - 1] - (yb[layerIndex] + bgH[layerIndex]) + 200, deltaY);
			}
		}
		catch (Exception)
		{
			Cout.LogTryCatch("paintBackgroundtLayer");
		}
	}

	public static void paintBGGameScr2(mGraphics g)
	{
		g.setColor(7196404);
		g.fillRect(0, 0, CCanvas.w, CCanvas.h, false);
	}

	/// <summary>
	/// Resets any translation and clip except on the login screen, then paints one of three things.
	/// Shake state 4 paints a flashing screen. With the layered images available it paints each
	/// type's layers farthest first, with larger deltaY values further back. Otherwise it paints a
	/// flat colour with the tam strip.
	/// </summary>
	public static void paintBGGameScr(mGraphics g)
	{
		try
		{
			if (CCanvas.curScr != LoginScr.gI())
			{
				g.translate(-g.getTranslateX(), -g.getTranslateY());
				g.setClip(0, 0, CScreen.w, CScreen.h);
			}
			if (Camera.shaking == 4)
			{
				// Alternates the two colours every two game ticks.
				g.setColor((CCanvas.gameTick % 4 <= 1) ? 16777215 : 0);
				g.fillRect(0, 0, CCanvas.w, CCanvas.h, false);
				if (!lowGraphic)
				{
					g.translate(-Camera.x, -Camera.y);
					paintCloud2(g);
					g.translate(-g.getTranslateX(), -g.getTranslateY());
				}
				return;
			}
			if (paintBG && !lowGraphic && ServerListScreen.bigOk && ServerListScreen.loadScreen)
			{
				if (typeBg == 0)
				{
					paintBackgroundtLayer(g, 4, 12, colorTop[3], colorBotton[3]);
					paintBackgroundtLayer(g, 3, 8, -1, colorBotton[2]);
					paintBackgroundtLayer(g, 2, 6, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 4, -1, -1);
					fillRect(g, 734785, 0, yb[0] + bgH[0], gW, 200, 4);
				}
				if (typeBg == 1)
				{
					// On type 1 the sky fill between layers follows the camera at 1/8, or at 1/4
					// when the camera is more than 50 px above the map top.
					int parallaxY = Camera.y >> 3;
					if (Camera.y < -50)
					{
						parallaxY = Camera.y >> 2;
					}
					paintBackgroundtLayer(g, 4, 6, -1, -1);
					fillRect(g, colorBotton[3], 0, yb[3] + bgH[3], gW, 200, 6);
					paintBackgroundtLayer(g, 3, 3, -1, -1);
					fillRect2(g, colorTop[2], 0, -parallaxY, gW, yb[2], 3);
					fillRect(g, colorBotton[2], 0, yb[2] + bgH[2], gW, 200, 3);
					paintBackgroundtLayer(g, 2, 2, -1, -1);
					paintBackgroundtLayer(g, 1, 1, -1, colorBotton[0]);
				}
				if (typeBg == 2)
				{
					paintBackgroundtLayer(g, 5, 20, colorTop[4], colorBotton[4]);
					paintBackgroundtLayer(g, 4, 16, -1, colorTop[2]);
					paintBackgroundtLayer(g, 3, 10, -1, colorBotton[2]);
					paintBackgroundtLayer(g, 2, 4, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 2, -1, colorBotton[0]);
					drawSun1(g);
					paintCloud(g);
				}
				if (typeBg == 6)
				{
					paintBackgroundtLayer(g, 5, 10, colorTop[4], colorBotton[4]);
					BackgroudEffect.paintFarAll(g);
					paintBackgroundtLayer(g, 4, 7, -1, colorBotton[3]);
					paintBackgroundtLayer(g, 3, 4, -1, colorBotton[2]);
					paintBackgroundtLayer(g, 2, 3, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 2, -1, colorBotton[0]);
				}
				if (typeBg == 7)
				{
					paintBackgroundtLayer(g, 4, 12, colorTop[3], colorBotton[3]);
					paintBackgroundtLayer(g, 3, 10, -1, colorBotton[2]);
					paintBackgroundtLayer(g, 2, 8, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 6, -1, colorBotton[0]);
				}
				if (typeBg == 8)
				{
					paintBackgroundtLayer(g, 5, 10, colorTop[4], colorBotton[4]);
					BackgroudEffect.paintFarAll(g);
					paintBackgroundtLayer(g, 4, 7, -1, colorBotton[3]);
					paintBackgroundtLayer(g, 3, 4, -1, colorBotton[2]);
					paintBackgroundtLayer(g, 2, 3, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 2, -1, colorBotton[0]);
				}
				if (typeBg == 11)
				{
					paintBackgroundtLayer(g, 4, 6, colorTop[3], colorBotton[3]);
					paintBackgroundtLayer(g, 3, 5, -1, colorBotton[2]);
					paintBackgroundtLayer(g, 2, 4, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 3, -1, colorBotton[0]);
				}
				if (typeBg == 12)
				{
					g.setColor(9161471);
					g.fillRect(0, 0, CCanvas.w, CCanvas.h, false);
					paintBackgroundtLayer(g, 3, 4, -1, 14417919);
					paintBackgroundtLayer(g, 2, 3, -1, 14417919);
					paintBackgroundtLayer(g, 1, 2, -1, 14417919);
					paintCloud(g);
				}
				if (typeBg == 14)
				{
					paintBackgroundtLayer(g, 4, 6, colorTop[3], colorBotton[3]);
					paintBackgroundtLayer(g, 3, 5, -1, colorBotton[2]);
					paintBackgroundtLayer(g, 2, 4, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 3, -1, colorBotton[0]);
				}
				if (typeBg == 15)
				{
					paintBackgroundtLayer(g, 4, 6, colorTop[3], colorBotton[3]);
					paintBackgroundtLayer(g, 3, 5, -1, colorBotton[2]);
					paintBackgroundtLayer(g, 2, 4, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 3, -1, colorBotton[0]);
				}
				if (typeBg == 16)
				{
					paintBackgroundtLayer(g, 3, 5, colorTop[2], colorBotton[2]);
					paintBackgroundtLayer(g, 2, 4, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 3, -1, colorBotton[0]);
				}
				if (typeBg == 18)
				{
					paintBackgroundtLayer(g, 4, 6, colorTop[3], colorBotton[3]);
					paintCloud18(g);
					paintBackgroundtLayer(g, 3, 5, -1, colorBotton[2]);
					paintShip18(g);
					paintBackgroundtLayer(g, 2, 4, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 3, -1, colorBotton[0]);
				}
				if (typeBg == 19)
				{
					paintBackgroundtLayer(g, 3, 5, colorTop[2], colorBotton[2]);
					paintC19(g);
					paintBackgroundtLayer(g, 2, 4, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 3, -1, colorBotton[0]);
				}
				if (typeBg == 17)
				{
					paintBackgroundtLayer(g, 3, 5, colorTop[2], colorBotton[2]);
					paintBackgroundtLayer(g, 2, 4, -1, colorBotton[1]);
					paintBackgroundtLayer(g, 1, 3, -1, colorBotton[0]);
				}
				// Clouds are painted in map space after the layers, then the translation is
				// cleared for the caller.
				g.translate(-Camera.x, -Camera.y);
				paintCloud2(g);
				g.translate(-g.getTranslateX(), -g.getTranslateY());
				return;
			}
			g.setColor(8567981);
			g.fillRect(0, 0, CCanvas.w, CCanvas.h, false);
			if (tam != null)
			{
				// The strip scrolls at a quarter of the camera x and is tiled across the canvas
				// width.
				int tileX = -((Camera.x >> 2) % mGraphics.getImageWidth(tam));
				while (tileX < CCanvas.w)
				{
					g.drawImage(tam, tileX, (Camera.y >> 3) + CCanvas.h / 2, 0, false);
					tileX += mGraphics.getImageWidth(tam);
				}
			}
			g.setColor(5014416);
			g.fillRect(0, (Camera.y >> 3) + CCanvas.h / 2 + mGraphics.getImageHeight(tam), gW, CCanvas.h, false);
		}
		catch (Exception)
		{
			g.setColor(8567981);
			g.fillRect(0, 0, CCanvas.w, CCanvas.h, false);
		}
	}

	/// <summary>
	/// Draws the first sun, then the optional flash. Every 200th game tick a flash run starts, and
	/// for ten calls the screen goes white on even counts: tBolt 2, 4, 6 and 8, plus the call where
	/// it resets to 0.
	/// </summary>
	public static void drawSun1(mGraphics g)
	{
		if (imgSun != null)
		{
			g.drawImage(imgSun, sunX, sunY, 0, false);
		}
		if (!isBoltEff)
		{
			return;
		}
		if (CCanvas.gameTick % 200 == 0)
		{
			boltActive = true;
		}
		if (boltActive)
		{
			tBolt++;
			if (tBolt == 10)
			{
				tBolt = 0;
				boltActive = false;
			}
			if (tBolt % 2 == 0)
			{
				g.setColor(16777215);
				g.fillRect(0, 0, CCanvas.w, CCanvas.h, false);
			}
		}
	}

	public static void drawSun2(mGraphics g)
	{
		if (imgSun2 != null)
		{
			g.drawImage(imgSun2, sunX2, sunY2, 0, false);
		}
	}

	/// <summary>
	/// Stacks the layers upward from two thirds of the screen height. Each layer sits above the
	/// next nearer one by its own height, adjusted by a per-type overlap. For example, type 0 with
	/// gH 480, bgH[0] 100 and bgH[1] 80 gives yb[0] = 320 - 100 + 50 = 270 and yb[1] = 270 - 80 +
	/// 30 = 220.
	/// </summary>
	public static void getYBackground(int typeBg)
	{
		int baseY = gH23;
		switch (typeBg)
		{
		case 0:
			yb[0] = baseY - bgH[0] + 50;
			yb[1] = yb[0] - bgH[1] + 30;
			yb[2] = yb[1] - bgH[2] + 40;
			yb[3] = yb[2] - bgH[3] + 40;
			break;
		case 1:
			yb[0] = baseY - bgH[0] + 200;
			yb[1] = yb[0] - bgH[1];
			yb[2] = yb[1] - 90;
			yb[3] = yb[2] - 25;
			break;
		case 2:
			yb[0] = baseY - bgH[0] + 150;
			yb[1] = yb[0] - bgH[1] - 60;
			yb[2] = yb[1] - bgH[2] - 40;
			yb[3] = yb[2] - bgH[3] - 10;
			yb[4] = yb[3] - bgH[4];
			break;
		case 6:
			yb[0] = baseY - bgH[0] + 100;
			yb[1] = yb[0] - bgH[1] - 30;
			yb[2] = yb[1] - bgH[2] + 10;
			yb[3] = yb[2] - bgH[3] + 15;
			yb[4] = yb[3] - bgH[4] + 15;
			break;
		case 7:
			yb[0] = baseY - bgH[0] + 20;
			yb[1] = yb[0] - bgH[1] + 10;
			yb[2] = yb[1] - bgH[2] + 20;
			// Type 7 places layer 3 relative to layer 1 and layer 2's height, not relative to
			// layer 2's own position.
			yb[3] = yb[1] - bgH[2] - 60;
			break;
		case 8:
			yb[0] = baseY - bgH[0] + 150;
			yb[1] = yb[0] - bgH[1];
			yb[2] = yb[1] - bgH[2];
			yb[3] = yb[2] - bgH[3] + 40;
			yb[4] = yb[3] - bgH[4];
			break;
		case 11:
			yb[0] = baseY - bgH[0] + 80;
			yb[1] = yb[0] - bgH[1];
			yb[2] = yb[1] - bgH[2] + 10;
			yb[3] = yb[2] - bgH[3] + 70;
			break;
		case 12:
			yb[0] = baseY + 40;
			yb[1] = yb[0] - 40;
			yb[2] = yb[1] - 40;
			break;
		case 14:
			yb[0] = baseY - bgH[0] + 80;
			yb[1] = yb[0] - bgH[1] - 5;
			yb[2] = yb[1] - bgH[2] + 10;
			yb[3] = yb[2] - bgH[3] + 20;
			break;
		case 15:
			yb[0] = baseY - bgH[0] + 60;
			yb[1] = yb[0] - bgH[1] - 15;
			yb[2] = yb[1] - bgH[2] + 10;
			yb[3] = yb[2] - bgH[3] - 30;
			break;
		case 16:
			yb[0] = baseY - bgH[0] + 90;
			yb[1] = yb[0] - bgH[1];
			yb[2] = yb[1] - bgH[2] - 50;
			break;
		case 17:
			yb[0] = baseY - 60;
			yb[1] = yb[0] - 40;
			yb[2] = yb[1] - 40;
			break;
		// Type 18 anchors each layer to the screen bottom with fixed offsets instead of stacking.
		case 18:
			yb[0] = gH - bgH[0] - 65;
			yb[1] = gH - bgH[1] - 109;
			yb[2] = gH - bgH[2] - 126;
			yb[3] = gH - bgH[3] - 139;
			break;
		case 19:
			yb[0] = baseY - bgH[0] + 95;
			yb[1] = yb[0] - bgH[1] + 70;
			yb[2] = yb[1] - bgH[2] + 55;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Moves the rectangle up by the absolute camera y shifted by detalY. When detalY is non-zero
	/// it also grows the height by the same amount, so the bottom edge stays at y + h. For example,
	/// camera y -160 and detalY 4 lift the top by 10.
	/// </summary>
	public static void fillRect2(mGraphics g, int color, int x, int y, int w, int h, int detalY)
	{
		g.setColor(color);
		int abs = Camera.y;
		g.fillRect(x, y - (Math.abs(abs) >> detalY), w, h + ((detalY != 0) ? (Math.abs(abs) >> detalY) : 0), false);
	}

	/// <summary>
	/// Applies the same parallax shift as the layers using the signed camera y, and keeps the
	/// bottom edge at y + h. For example, camera y 64 and detalY 3 move the top up 8 and add 8 to
	/// the height. A detalY of 0 means no shift.
	/// </summary>
	public static void fillRect(mGraphics g, int color, int x, int y, int w, int h, int detalY)
	{
		g.setColor(color);
		int cameraY = Camera.y;
		g.fillRect(x, y - ((detalY != 0) ? (cameraY >> detalY) : 0), w, h + ((detalY != 0) ? (cameraY >> detalY) : 0), false);
	}

	public static void paintCloud(mGraphics g)
	{
	}

	/// <summary>
	/// Uses minutes since local midnight. 19:00 through 04:59 gives 2, 06:30 through 16:59 gives 0,
	/// and the remaining windows give 1. For example, 18:30 is 1110 minutes, which falls in neither
	/// of the first two ranges, so it returns 1.
	/// </summary>
	public static int getTimePhase()
	{
		DateTime now = DateTime.Now;
		int minuteOfDay = now.Hour * 60 + now.Minute;
		if (minuteOfDay >= 1140 || minuteOfDay < 300)
		{
			return 2;
		}
		if (minuteOfDay >= 390 && minuteOfDay < 1020)
		{
			return 0;
		}
		return 1;
	}

	public static string getTimeSuffix()
	{
		// Updating timePhase here also updates the value that reloadTimeOfDay and the type 18
		// painters compare against.
		timePhase = getTimePhase();
		if (timePhase == 1)
		{
			return "_s";
		}
		if (timePhase == 2)
		{
			return "_n";
		}
		return string.Empty;
	}

	public static Image loadBgImageTimed(string name)
	{
		Image image = CCanvas.loadImageRMS("/bg/" + name + getTimeSuffix() + ".png");
		// In phase 0 the suffix is empty, so the first attempt already used the plain name and is
		// not repeated.
		if (image == null && timePhase != 0)
		{
			image = CCanvas.loadImageRMS("/bg/" + name + ".png");
		}
		return image;
	}

	/// <summary>
	/// Must be polled by the caller. When the clock crosses into another phase while type 18 is
	/// shown, it clears the cache key so loadBG reloads, then reloads the map images.
	/// </summary>
	public static void reloadTimeOfDay()
	{
		if (typeBg == 18 && !lowGraphic && timePhase != getTimePhase())
		{
			lastBgID = -1;
			loadBG(18);
			CMapRPG.reloadMapImage();
		}
	}

	public static int getBgScrollY(int deltaY)
	{
		// belowScreen is how far the map extends below the screen, never negative. Layer 18 is anchored to
		// the bottom of the map instead of the camera origin, and deltaY sets how much of the
		// camera movement is kept as parallax.
		int belowScreen = System.Math.Max(0, CMapRPG.pxh - 24 - gH);
		// Example: pxh 1000 and gH 480 give belowScreen 496. With deltaY 5 the result is 15 +
		// Camera.y - 496.
		return ((deltaY > 0) ? (belowScreen >> deltaY) : 0) + Camera.y - belowScreen;
	}

	/// <summary>
	/// Drifts only the farthest layer of type 18, or of type 19 with its overlay, at rate pixels
	/// per second. The value is multiplied by scrollDivisor because the tile formula divides by it
	/// again. For example, with bgW 600 and rate 3 the cycle is 200000 ms, and 10 s in the shift is
	/// 30 px. The modulo restarts the drift after exactly one image width, which the tiling hides.
	/// </summary>
	public static float getLayerDrift(int layer)
	{
		if (typeBg != 18 && (typeBg != 19 || imgC19 == null))
		{
			return 0f;
		}
		if (layer != nBg - 1 || lowGraphic || bgW == null || bgW[layer] <= 1)
		{
			return 0f;
		}
		int rate = ((typeBg == 19) ? 4 : 3);
		long cycleMs = (long)bgW[layer] * 1000L / rate;
		float scrollDivisor = (float)(layerSpeed[layer] * 2);
		return (float)(mSystem.currentTimeMillis() % cycleMs) * (float)rate / 1000f * scrollDivisor;
	}

	/// <summary>
	/// Type 18 version of the layer painter. The vertical offset comes from getBgScrollY, so layers
	/// stay anchored to the map bottom, and the fills use plain rectangles already offset by
	/// scrollY.
	/// </summary>
	public static void paintBackgroundLayer18(mGraphics g, int layer, int deltaY, int color1, int color2, float camXf)
	{
		int scrollY = getBgScrollY(deltaY);
		int layerY = yb[layer] - scrollY;
		if (layerSpeed[layer] != 0)
		{
			float tileX = 0f - ((camXf + moveX[layer]) / (float)(layerSpeed[layer] * 2) % (float)bgW[layer]);
			while (tileX < (float)gW)
			{
				g.drawImage(imgBG[layer], tileX, (float)layerY, 0, false);
				tileX += (float)(bgW[layer] - 1);
			}
		}
		else
		{
			for (int i = 0; i < gW; i += bgW[layer])
			{
				g.drawImage(imgBG[layer], i, layerY, 0, false);
			}
		}
		if (color1 != -1)
		{
			g.setColor(color1);
			if (layer == nBg - 1)
			{
				// The farthest layer's colour runs from one screen height above the top down to
				// the layer.
				g.fillRect(0, -gH, gW, layerY + gH, false);
			}
			else
			{
				int gapTop = yb[layer - 1] + bgH[layer - 1] - scrollY;
				g.fillRect(0, gapTop, gW, layerY - gapTop, false);
			}
		}
		if (color2 != -1)
		{
			g.setColor(color2);
			int layerBottom = layerY + bgH[layer];
			if (layer == 0)
			{
				g.fillRect(0, layerBottom, gW, gH * 2, false);
			}
			else
			{
				g.fillRect(0, layerBottom, gW, yb[layer - 1] - scrollY - layerBottom + 200, false);
			}
		}
	}

	/// <summary>
	/// Clears the type 18 images and does nothing more in low graphics. Loading the clouds first
	/// sets timePhase through getTimeSuffix, which the night jet frame check relies on. Cloud
	/// positions survive reloads once created, so a time-of-day reload does not make the clouds
	/// jump.
	/// </summary>
	public static void initCloud18()
	{
		cloud18Img = null;
		imgJet = null;
		imgJetNight = null;
		imgHeli = null;
		if (lowGraphic)
		{
			return;
		}

		cloud18Img = new Image[cloud18Names.Length];
		for (int i = 0; i < cloud18Names.Length; i++)
		{
			cloud18Img[i] = loadBgImageTimed("c18" + cloud18Names[i]);
		}
		imgJet = loadBgImageTimed("jet18");
		imgJetNight = ((timePhase == 2) ? CCanvas.loadImageRMS("/bg/jet18_n1.png") : null);
		imgHeli = loadBgImageTimed("heli18");
		if (cloud18X == null || cloud18X.Length != cloud18Idx.Length)
		{
			cloud18X = new float[cloud18Idx.Length];
			for (int i = 0; i < cloud18X.Length; i++)
			{
				Image image = cloud18Img[cloud18Idx[i]];
				// Adds the image width because the draw code subtracts it, so cloud18StartX is the
				// cloud's left edge as a fraction of the screen.
				cloud18X[i] = cloud18StartX[i] * (float)gW + (float)((image == null) ? 0 : mGraphics.getImageWidth(image));
			}
		}
		cloud18Tick = 0L;
		planeActive = false;
		// The first plane can appear 5 s after loading at the earliest.
		planeNext = mSystem.currentTimeMillis() + 5000L;
	}

	/// <summary>
	/// Elapsed time is clamped to 0–100 ms, and the first frame uses 0, so a stall never makes
	/// clouds jump. Clouds 0–3 are painted before the plane and clouds 4–6 after it, so the plane
	/// passes between them. The band runs from 20 px above layer 3 down to layer 2.
	/// </summary>
	public static void paintCloud18(mGraphics g)
	{
		if (cloud18Img == null || cloud18X == null)
		{
			return;
		}
		long now = mSystem.currentTimeMillis();
		float dt = ((cloud18Tick == 0L) ? 0f : ((float)System.Math.Min(100L, System.Math.Max(0L, now - cloud18Tick)) / 1000f));
		cloud18Tick = now;
		int top = yb[3] - 20;
		int bottom = yb[2];
		int scrollY = Camera.y >> 6;
		paintCloud18Range(g, 0, 4, dt, top, bottom, scrollY);
		paintPlane(g, now, dt, top, bottom, scrollY);
		paintCloud18Range(g, 4, cloud18Idx.Length, dt, top, bottom, scrollY);
	}

	public static void paintCloud18Range(mGraphics g, int from, int to, float dt, int top, int bottom, int scrollY)
	{
		for (int i = from; i < to; i++)
		{
			Image image = cloud18Img[cloud18Idx[i]];
			if (image != null)
			{
				int imageWidth = mGraphics.getImageWidth(image);
				int wrapW = gW + imageWidth * 2;
				// Adding wrapW before the second modulo keeps the result in [0, wrapW) even when
				// the first result is negative. For example, with gW 800 and a 100 px image, wrapW
				// is 1000, and a cloud at 0.2 moving 6 px/s for 0.1 s goes to 999.6.
				cloud18X[i] = ((cloud18X[i] - cloud18Speed[i] * dt) % (float)wrapW + (float)wrapW) % (float)wrapW;
				// wrapW leaves one image width off each side, and subtracting the width lets a
				// cloud leave fully on the left before it re-enters on the right.
				float drawX = ((cloud18X[i] - (float)Camera.x / (float)cloud18Depth[i]) % (float)wrapW + (float)wrapW) % (float)wrapW - (float)imageWidth;
				int imageHeight = mGraphics.getImageHeight(image);
				int drawY = top + (int)((bottom - top) * cloud18Y[i]) - imageHeight / 2 - scrollY;
				g.drawRegion(image, 0, 0, imageWidth, imageHeight, (!cloud18Flip[i]) ? 0 : 2, drawX, (float)drawY, 0, false);
			}
		}
	}

	/// <summary>
	/// Starts a flight once planeNext has passed and at least one plane image exists. A flight is a
	/// helicopter when it is the only image, or when the draw is below 25. It picks a random
	/// direction, formation size and height. Followers trail 18 px behind and 9 px below the
	/// leader. Jets move 110 px/s and the helicopter 42 px/s. Once the leader is 270 px past the
	/// far edge, the flight ends and the next start is scheduled 20–45 s later.
	/// </summary>
	public static void paintPlane(mGraphics g, long t, float dt, int top, int bottom, int scrollY)
	{
		if (!planeActive)
		{
			if (t < planeNext || (imgJet == null && imgHeli == null))
			{
				return;
			}
			planeActive = true;
			planeHeli = imgHeli != null && (imgJet == null || CRes.random(0, 100) < 25);
			planeDir = ((CRes.random(0, 2) != 0) ? 1 : (-1));
			planeCount = (planeHeli ? 1 : CRes.random(1, 4));
			planeSlope = (float)CRes.random(45, 61) / 100f;
			planeX = ((planeDir > 0) ? (-80f) : ((float)gW + 80f));
		}
		Image image = (planeHeli ? imgHeli : imgJet);
		planeX += (float)planeDir * ((!planeHeli) ? 110f : 42f) * dt;
		int imageWidth = mGraphics.getImageWidth(image);
		int baseY = top + (int)((bottom - top) * planeSlope) - scrollY;
		bool isNight = timePhase == 2;
		for (int i = 0; i < planeCount; i++)
		{
			float jetX = planeX - (float)planeDir * (float)i * 18f;
			int jetY = baseY + i * 9;
			if (planeHeli)
			{
				// The helicopter bobs about 1.5 px on a sine of time. Jets get a contrail instead.
				jetY += (int)(System.Math.Sin((double)t / 300.0) * 1.5);
			}
			else
			{
				paintContrail(g, jetX - planeDir * imageWidth / 2, jetY, isNight);
			}
			Image frame = image;
			float drawX = jetX;
			int drawY = jetY;
			if (isNight && !planeHeli && imgJetNight != null)
			{
				// At night the jet shows its plain frame for the first 150 ms of each second and
				// the night frame the rest of the time. The night frame is nudged up 3 px and one
				// pixel against the flight direction.
				frame = ((t % 1000 >= 150) ? imgJetNight : imgJet);
				drawY -= 3;
				drawX -= (float)planeDir;
			}
			g.drawRegion(frame, 0, 0, mGraphics.getImageWidth(frame), mGraphics.getImageHeight(frame), (planeDir > 0) ? 0 : 2, drawX, (float)drawY, mGraphics.VCENTER | mGraphics.HCENTER, false);
		}
		if (((planeDir > 0) ? (planeX > (float)gW + 120f + 150f) : (planeX < -270f)))
		{
			planeActive = false;
			planeNext = t + CRes.random(20000, 45000);
		}
	}

	/// <summary>
	/// Draws 25 six-pixel segments over 150 px behind x. Opacity fades linearly and is rounded to
	/// steps of 0.05. Past 75 px the trail is 2 px thick and starts one pixel higher. For example,
	/// the segment at offset 90 gets 0.55 × 0.4 = 0.22, which rounds to 0.2.
	/// </summary>
	public static void paintContrail(mGraphics g, float x, int y, bool night)
	{
		int color = ((!night) ? ((timePhase != 1) ? 16777215 : 16769752) : 13161190);
		int segmentW = 6;
		int offset = 0;
		for (; offset < 150; offset += segmentW)
		{
			float alpha = ((!night) ? 0.55f : 0.15f) * (1f - (float)offset / 150f);
			int segmentX = (int)(x - (float)planeDir * ((float)offset + ((planeDir <= 0) ? 0f : ((float)segmentW))));
			g.setColor(color, (float)System.Math.Round(alpha * 20f) / 20f);
			g.fillRect(segmentX, y - ((offset > 75) ? 1 : 0), segmentW, (offset <= 75) ? 1 : 2, false);
		}
	}

	/// <summary>
	/// Ship positions and the 24 glints are created only once and kept across reloads. Their start
	/// times are staggered by up to 2.4 s so the glints do not pulse in step.
	/// </summary>
	public static void initShip18()
	{
		imgShip = null;
		if (lowGraphic)
		{
			return;
		}

		imgShip = new Image[2];
		imgShip[0] = loadBgImageTimed("ship18a");
		imgShip[1] = loadBgImageTimed("ship18b");
		if (shipX == null)
		{
			shipX = new float[]
			{
				49f,
				240f
			};
		}
		if (glintX == null)
		{
			int glintCount = 24;
			glintX = new float[glintCount];
			glintDepth = new float[glintCount];
			glintStart = new long[glintCount];
			glintPeriod = new int[glintCount];
			glintW = new int[glintCount];
			long now = mSystem.currentTimeMillis();
			for (int i = 0; i < 24; i++)
			{
				respawnGlint(i, now - CRes.random(0, 2400));
			}
		}
		shipTick = 0L;
	}

	/// <summary>
	/// Gives glint i a random x across the screen plus 40, a depth fraction, a lifetime of 1.2–2.8
	/// s and a base length of 3–8 px, starting at time t.
	/// </summary>
	public static void respawnGlint(int i, long t)
	{
		glintX[i] = (float)CRes.random(0, gW + 40);
		glintDepth[i] = (float)CRes.random(0, 100) / 100f;
		glintStart[i] = t;
		glintPeriod[i] = CRes.random(1200, 2800);
		glintW[i] = CRes.random(3, 9);
	}

	/// <summary>
	/// Paints water glints and then the two ships on layer 2's band. Horizontal scroll matches
	/// layer 2's divisor, so they move with that layer.
	/// </summary>
	public static void paintShip18(mGraphics g)
	{
		if (imgShip == null || bgH == null || bgH.Length < 3 || layerSpeed[2] == 0)
		{
			return;
		}
		long now = mSystem.currentTimeMillis();
		float dt = ((shipTick == 0L) ? 0f : ((float)System.Math.Min(100L, System.Math.Max(0L, now - shipTick)) / 1000f));
		shipTick = now;
		// The water band starts 10 px below layer 2's top, using the same anchoring as
		// paintBackgroundLayer18 with deltaY 5.
		int waterY = yb[2] - getBgScrollY(5) + 10;
		int waterH = bgH[2] - 10;
		float scrollX = (float)Camera.x / (float)(layerSpeed[2] * 2);
		bool isNight = timePhase == 2;
		bool isDusk = timePhase == 1;
		int color = ((!isNight) ? ((!isDusk) ? 15792383 : 16767400) : 13162736);
		float maxAlpha = (isNight ? 0.3f : 0.5f);
		int glintWrapW = gW + 40;
		for (int i = 0; i < 24; i++)
		{
			float life = (float)(now - glintStart[i]) / (float)glintPeriod[i];
			if (!(life < 1f))
			{
				respawnGlint(i, now);
				life = 0f;
			}
			// Opacity follows half a sine over the glint's life, so each glint fades in and out.
			// Values under 0.05 are skipped.
			float alpha = maxAlpha * (float)System.Math.Sin(System.Math.PI * life);
			if (!(alpha < 0.05f))
			{
				int x = (int)(((glintX[i] - scrollX) % (float)glintWrapW + (float)glintWrapW) % (float)glintWrapW) - 20;
				int glintY = waterY + 2 + (int)(glintDepth[i] * (float)(waterH - 4));
				int glintLen = glintW[i] + (int)(glintDepth[i] * 4f);
				g.setColor(color, (float)System.Math.Round(alpha * 20f) / 20f);
				g.fillRect(x, glintY, glintLen, 1, false);
			}
		}
		for (int j = 0; j < imgShip.Length; j++)
		{
			Image image = imgShip[j];
			if (image != null)
			{
				int imageWidth = mGraphics.getImageWidth(image);
				int imageHeight = mGraphics.getImageHeight(image);
				int shipWrapW = gW + imageWidth * 2;
				shipX[j] = ((shipX[j] + (float)shipDir[j] * shipSpeed[j] * dt) % (float)shipWrapW + (float)shipWrapW) % (float)shipWrapW;
				float drawX = ((shipX[j] - scrollX) % (float)shipWrapW + (float)shipWrapW) % (float)shipWrapW - (float)imageWidth;
				// A ship sits 1 px lower while its phase-shifted sine is above 0.55. The two ships
				// are offset by 2 radians so they bob out of step.
				int bob = ((System.Math.Sin((double)now / 900.0 + (double)(j * 2)) > 0.55) ? 1 : 0);
				int drawY = waterY - imageHeight + 1 + bob;
				// The wake starts at the ship's stern: the left edge when moving right, the right
				// edge when moving left. Ships moving left are drawn mirrored.
				paintWake(g, (shipDir[j] <= 0) ? (drawX + (float)imageWidth) : drawX, waterY, shipDir[j], isNight);
				g.drawRegion(image, 0, 0, imageWidth, imageHeight, (shipDir[j] <= 0) ? 2 : 0, drawX, (float)drawY, 0, false);
			}
		}
	}

	/// <summary>
	/// Draws nine 3 px dots across 26 px behind x, fading from 0.45 in daylight or 0.25 at night.
	/// The dots after the midpoint sit one pixel lower.
	/// </summary>
	public static void paintWake(mGraphics g, float x, int y, int dir, bool night)
	{
		for (int length = 26, i = 0; i < length; i += 3)
		{
			float alpha = ((!night) ? 0.45f : 0.25f) * (1f - (float)i / (float)length);
			g.setColor(16777215, (float)System.Math.Round(alpha * 20f) / 20f);
			int px = (int)(x - (float)dir * ((float)i + ((dir <= 0) ? 0f : 3f)));
			g.fillRect(px, y + ((i > length / 2) ? 1 : 0), 3, 1, false);
		}
	}

	/// <summary>
	/// Tiles the type 19 overlay with layer 2's horizontal scroll and auto-drift, without the
	/// time-based drift. Its vertical offset is Camera.y &gt;&gt; 5.
	/// </summary>
	public static void paintC19(mGraphics g)
	{
		if (imgC19 == null || bgW == null || bgW.Length < 3 || layerSpeed[2] == 0)
		{
			return;
		}
		int y = yb[2] - (Camera.y >> 5);
		float tileX = 0f - ((float)Camera.x + moveX[2]) / (float)(layerSpeed[2] * 2) % (float)bgW[2];
		if (tileX > 0f)
		{
			tileX -= (float)(bgW[2] - 1);
		}
		while (tileX < (float)gW)
		{
			g.drawImage(imgC19, tileX, (float)y, 0, false);
			tileX += (float)(bgW[2] - 1);
		}
	}

	/// <summary>
	/// True when the graphics zoom level is above 1.
	/// </summary>
	public static bool isHDVersion()
	{
		if (mGraphics.zoomLevel > 1)
		{
			return true;
		}
		return false;
	}
}
