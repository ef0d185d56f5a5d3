/// <summary>
/// Holds a piece of map terrain as an image and, for destructible pieces, as a row-major pixel
/// array that bullet impacts carve holes into. The constructor loads the pixels either from the
/// image or from MM's stored copy for the id, and upscales them with Hqx when the graphics zoom
/// level is above 1. The static getHole must fill holeIMask before makeHole runs; makeHole then
/// edits aMap in place using a mask chosen per bullet type, and caches the mask pixels in static
/// arrays shared by every instance. Edits show only after changed is set, as makeHoleForHD does,
/// and update rebuilds the image that paint draws.
/// </summary>
public class CMap
{
    private const sbyte HOLE_Proton = 0;

    private const sbyte HOLE_Ak = 1;

    private const sbyte HOLE_Small = 2;

    private const sbyte HOLE_Cannon = 3;

    private const sbyte HOLE_Rocket = 4;

    private const sbyte HOLE_Range = 5;

    private const sbyte HOLE_RANGCUA = 6;

    private const sbyte HOLE_GRENADE = 7;

    private const sbyte HOLE_Smallest = 8;

    private const sbyte HOLE_BigHole = 9;

    private Image map;

    /// <summary>
    /// Terrain pixels in row-major order, indexed y * width + x, in unzoomed map-local coordinates;
    /// set only for destructible pieces.
    /// </summary>
    public int[] aMap;

    /// <summary>
    /// At zoom 1 this is the same array as aMap; it is cleared after each rebuild in update, and
    /// also when isDrawRGB is off.
    /// </summary>
    private int[] aMapZoom;

    public static Image MANGNHEN;

    public static Image BULLRUA;

    /// <summary>
    /// Indexed by the hole type that getHoleType returns; entries 1 and 2 load the same file.
    /// </summary>
    public static Image[] holeIMask = new Image[10];

    public static Image[] holeIMask2 = new Image[10];

    private static sbyte curHoleType;

    private int holeW;

    private int holeH;

    public int width;

    public int height;

    public int x;

    public int y;

    public bool isDestroy;

    public int id;

    public static bool isA;

    public bool changed;

    public int index;

    public static bool isDrawRGB = true;

    /// <summary>
    /// Pixel arrays of holeIMask, filled by makeHole the first time each hole type is used and then
    /// kept for every map.
    /// </summary>
    public static int[][] holeAMask = new int[10][];

    public static bool isTest = true;

    public CMap()
    {
    }

    public CMap(int id, int x, int y, Image img, bool isDestroy)
    {
        this.x = x;
        this.y = y;
        this.id = id;
        this.isDestroy = isDestroy;
        if (img != null)
        {
            // createRGB also sets map, so the return skips the plain assignment below.
            if (isDestroy)
            {
                createRGB(img);
                return;
            }
            map = img;
        }
    }

    public static void getHole()
    {
        // This must run before makeHole or the getHoleW/getHoleH helpers, which read these arrays.
        BULLRUA = CCanvas.loadImage2("/hole/bullrua.png");
        MANGNHEN = CCanvas.loadImage2("/hole/mangnhen.png");
        holeIMask[0] = CCanvas.loadImage2("/hole/h32x26.png");
        holeIMask[1] = CCanvas.loadImage2("/hole/smallhole.png");
        holeIMask[2] = CCanvas.loadImage2("/hole/smallhole.png");
        holeIMask[3] = CCanvas.loadImage2("/hole/h36x30.png");
        holeIMask[4] = CCanvas.loadImage2("/hole/rocket.png");
        holeIMask[5] = CCanvas.loadImage2("/hole/rangehole.png");
        holeIMask[6] = CCanvas.loadImage2("/hole/hrangcua.png");
        holeIMask[7] = CCanvas.loadImage2("/hole/hgrenade.png");
        holeIMask[8] = CCanvas.loadImage2("/hole/h14x12.png");
        holeIMask[9] = CCanvas.loadImage2("/hole/h55x50.png");
        holeIMask2[0] = CCanvas.loadImage2("/hole2/h32x26.png");
        holeIMask2[1] = CCanvas.loadImage2("/hole2/smallhole.png");
        holeIMask2[2] = CCanvas.loadImage2("/hole2/smallhole.png");
        holeIMask2[3] = CCanvas.loadImage2("/hole2/h36x30.png");
        holeIMask2[4] = CCanvas.loadImage2("/hole2/rocket.png");
        holeIMask2[5] = CCanvas.loadImage2("/hole2/rangehole.png");
        holeIMask2[6] = CCanvas.loadImage2("/hole2/hrangcua.png");
        holeIMask2[7] = CCanvas.loadImage2("/hole2/hgrenade.png");
        holeIMask2[8] = CCanvas.loadImage2("/hole2/h14x12.png");
        holeIMask2[9] = CCanvas.loadImage2("/hole2/h55x50.png");
    }

    public static sbyte getHoleType(int bulletType)
    {
        // The result is an index into holeIMask, and several bullet types share one hole shape.
        // Any unlisted type falls back to 0; for example, bullet 3 gives 9 and bullet 5 gives 0.
        return bulletType switch
        {
            0 => (sbyte)3,
            1 => (sbyte)1,
            2 => (sbyte)0,
            3 => (sbyte)9,
            6 => (sbyte)6,
            7 => (sbyte)8,
            9 => (sbyte)5,
            10 => (sbyte)4,
            11 => (sbyte)2,
            12 => (sbyte)6,
            15 => (sbyte)7,
            17 => (sbyte)2,
            18 => (sbyte)2,
            19 => (sbyte)2,
            20 => (sbyte)0,
            21 => (sbyte)2,
            22 => (sbyte)7,
            24 => (sbyte)3,
            25 => (sbyte)8,
            27 => (sbyte)1,
            30 => (sbyte)0,
            31 => (sbyte)8,
            32 => (sbyte)3,
            37 => (sbyte)8,
            42 => (sbyte)7,
            43 => (sbyte)7,
            44 => (sbyte)2,
            45 => (sbyte)7,
            47 => (sbyte)8,
            48 => (sbyte)3,
            52 => (sbyte)3,
            57 => (sbyte)7,
            58 => (sbyte)2,
            _ => (sbyte)0,
        };
    }

    public void createRGB(Image img)
    {
        // This copies the platform flag into a static, so the last map built sets it for all
        // instances.
        isDrawRGB = mSystem.isDrawRGB;
        map = img;
        width = img.getRealImageWidth();
        height = img.getRealImageHeight();
        // When MM holds no pixels for this id they are read from the image; otherwise width*height
        // values are copied from MM.rgbMap(id) into a new array.
        if (!MM.isExistId(id))
        {
            aMap = new int[width * height];
            img.getRGB(ref aMap, 0, width, 0, 0, width, height);
        }
        else
        {
            aMap = new int[width * height];
            mSystem.arraycopy(MM.rgbMap(id), 0, aMap, 0, width * height);
        }
        // Above zoom 1 and off Windows Phone, the map is rebuilt at width*zoom by height*zoom; for
        // example, 200x100 at zoom 2 gives 400x200. On Windows Phone, map stays the source image
        // and paint scales it.
        if (mGraphics.zoomLevel == 1)
        {
            aMapZoom = aMap;
        }
        else if (!Main.isWindowsPhone)
        {
            aMapZoom = Hqx.HqxZoom(mGraphics.zoomLevel, aMap, width, height);
            map = Image.createRGBImage(aMapZoom, width * mGraphics.zoomLevel, height * mGraphics.zoomLevel, alpha: true);
        }
        if (!isDrawRGB)
        {
            // Because isA is static, isTest is set here only by the first map that finds RGB
            // drawing off.
            if (!isA)
            {
                isTest = true;
                isA = true;
            }
            aMapZoom = null;
        }
    }

    public void paint(mGraphics g)
    {
        if (map != null)
        {
            // Windows Phone gets an explicit width and height, since its map image was not
            // pre-zoomed.
            if (!Main.isWindowsPhone)
            {
                g.drawImage(map, x, y, 0, false);
            }
            else
            {
                g.drawImageScale(map, x, y, width, height, 0, false);
            }
        }
    }

    public void update()
    {
        // Only this rebuild carries makeHole's edits to the drawn image, and at zoom above 1 it
        // runs Hqx over the whole map again.
        if (changed)
        {
            if (mGraphics.zoomLevel == 1)
            {
                map = Image.createRGBImage(aMap, width, height, alpha: true);
            }
            else if (!Main.isWindowsPhone)
            {
                aMapZoom = Hqx.HqxZoom(mGraphics.zoomLevel, aMap, width, height);
                map = Image.createRGBImage(aMapZoom, width * mGraphics.zoomLevel, height * mGraphics.zoomLevel, alpha: true);
            }
            else
            {
                map = Image.createRGBImage(aMap, width, height, alpha: true);
            }
            aMapZoom = null;
        }
        // The flag is cleared on every call, so one rebuild covers every hole made since the last
        // update.
        changed = false;
    }

    public void makeHole(int bx, int by, int bullType)
    {
        CRes.outz("bx= " + bx + " by=" + by);
        curHoleType = getHoleType(bullType);
        holeW = holeIMask[curHoleType].getRealImageWidth();
        holeH = holeIMask[curHoleType].getRealImageHeight();
        // The mask's pixels are read once per hole type and reused by all later calls.
        if (holeAMask[curHoleType] == null)
        {
            holeAMask[curHoleType] = new int[holeW * holeH];
            holeIMask[curHoleType].getRGB(ref holeAMask[curHoleType], 0, holeW, 0, 0, holeW, holeH);
        }
        int mapX = x;
        int mapY = y;
        // This is the hole's top-left in world coordinates, centred on the impact point bx, by.
        int holeX = bx - holeW / 2;
        int holeY = by - holeH / 2;
        int startCol = 0;
        int endCol = 0;
        int startRow = 0;
        int endRow = 0;
        // Mask columns are clipped to the map here. For example, with x=100, width=200 and
        // holeW=32, bx=110 gives holeX=94, so columns 6 to 31 are used; bx=290 gives holeX=274 and
        // endCol=200-274+100=26.
        if (holeX < mapX)
        {
            startCol = mapX - holeX;
            endCol = holeW;
            if (endCol - startCol > width)
            {
                endCol = startCol + width;
            }
        }
        else
        {
            startCol = 0;
            endCol = startCol + (width - holeX + mapX);
            if (endCol > holeW)
            {
                endCol = holeW;
            }
        }
        // Rows are clipped the same way, against y and height.
        if (holeY < mapY)
        {
            startRow = mapY - holeY;
            endRow = holeH;
            if (endRow - startRow > height)
            {
                endRow = startRow + height;
            }
        }
        else
        {
            startRow = 0;
            endRow = startRow + (height - holeY + mapY);
            if (endRow > holeH)
            {
                endRow = holeH;
            }
        }
        int offsetX = 0;
        int offsetY = 0;
        // This is the mask's position relative to the map's top-left, so mask column j lands on
        // map column offsetX+j; in the first example offsetX=-6, so column 6 hits map column 0.
        offsetX = bx - x - holeW / 2;
        offsetY = by - y - holeH / 2;
        try
        {
            // Writes go straight into aMap and nothing here sets changed, so the drawn image stays
            // the same until changed is set and update runs.
            for (int i = startRow; i < endRow; i++)
            {
                for (int j = startCol; j < endCol; j++)
                {
                    if (!CRes.inRect(offsetX + j, offsetY + i, 0, 0, width, height))
                    {
                        continue;
                    }
                    // A mask pixel equal to 16711680 writes 0, but only over pixels that
                    // CRes.isLand accepts. A mask pixel of 0 writes mSystem.transColor whatever
                    // was there, and any other mask value leaves the map pixel as it is.
                    if (holeAMask[curHoleType][i * holeW + j] == 16711680 && CRes.isLand(getPixel(offsetX + j, offsetY + i)))
                    {
                        aMap[(offsetY + i) * width + offsetX + j] = 0;
                    }
                    else if (holeAMask[curHoleType][i * holeW + j] == 0)
                    {
                        aMap[(offsetY + i) * width + offsetX + j] = mSystem.transColor;
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            // An exception stops the loop part way; earlier pixel writes stay and the error is
            // only logged.
            Cout.LogTryCatch("try:  " + ex.StackTrace);
        }
    }

    public void makeHoleForHD(int bx, int by, int bullType)
    {
        // The arguments are ignored; this only marks the map so the next update rebuilds its
        // image.
        changed = true;
    }

    public static int getHoleW(int bulletType)
    {
        // The size comes from the first mask set, while the ...2 variants read holeIMask2.
        return holeIMask[getHoleType(bulletType)].getRealImageWidth();
    }

    public static int getHoleH(int bulletType)
    {
        return holeIMask[getHoleType(bulletType)].getRealImageHeight();
    }

    public static int getHoleW2(int bulletType)
    {
        return holeIMask2[getHoleType(bulletType)].getRealImageWidth();
    }

    public static int getHoleH2(int bulletType)
    {
        return holeIMask2[getHoleType(bulletType)].getRealImageHeight();
    }

    public int getPixel(int x, int y)
    {
        // The read uses row-major indexing with no range check; makeHole calls it only after the
        // inRect test.
        return aMap[y * width + x];
    }

    public static void initHoleMask()
    {
    }
}
