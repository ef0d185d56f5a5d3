/// <summary>
/// Times and draws a cannon-beam effect. spawnCannon builds one instance per shot from a player's
/// position and angle and adds it to a shared static list; updateAll and paintAll then advance and
/// draw every live instance once per frame. Each instance counts ticks in t: a charge animation
/// plays before tick 8, the beam head grows with an ease-out curve to len between ticks 8 and 14,
/// the tail catches up from tick 38, and at tick 48 the effect is removed. Targets within the
/// head's reach explode once as it grows, and any left over explode at tick 14.
/// </summary>
public class SkillFx
{
    private const int ID_CHARGE = 3345;

    private const int N_CHARGE = 8;

    private const int ID_CAP = 3353;

    private const int ID_CAP_END = 3356;

    private const int ID_BODY = 3357;

    private const int N_BODY = 12;

    private const int ID_FADE = 3369;

    private const int N_FADE = 4;

    private const int ID_LAST = 3372;

    private const int TILE = 64;

    private const int FRAME_FIRE = 8;

    private const int FRAME_FULL = 14;

    private const int FRAME_FADE = 38;

    private const int FRAME_END = 48;

    private const int BULLET_FRAMES = 4;

    private const int BULLET_FIRST = 3345;

    private const int BULLET_LAST = 3356;

    /// <summary>
    /// Live effects; updateAll removes an effect as soon as its update returns false.
    /// </summary>
    private static readonly MyVector list = new MyVector("skillfx");

    private int ang;

    private float cosA;

    private float sinA;

    private int x0;

    private int y0;

    private int len;

    private int t;

    private int[] targets;

    private bool[] hit;

    public static bool isIronMan50(CPlayer p)
    {
        return p != null && p.isAvenger == 1 && p.head == 294;
    }

    /// <summary>
    /// Picks one of 3 four-frame bullet animations by index and moves one frame every 2 game ticks.
    /// Example: index 4 is style 1, so ids 3349 to 3352 cycle.
    /// </summary>
    public static Image bulletFrame(int bulletIndex)
    {
        int styleCount = 3;
        return getImage(BULLET_FIRST + (bulletIndex % styleCount * BULLET_FRAMES) + ((CCanvas.gameTick / 2) % BULLET_FRAMES));
    }

    /// <summary>
    /// An invalid shooter index creates no effect. The beam starts 20 px from the player's point
    /// along the angle, with y growing downward so positive angles point up, and it is cut at the
    /// map edge; a non-negative end point can shorten it further, but not below 16.
    /// </summary>
    public static void spawnCannon(int who, int angle, int[] targets, int endX, int endY)
    {
        if (who < 0 || who >= PM.p.Length || PM.p[who] == null)
        {
            return;
        }

        requestSprites();
        CPlayer cPlayer = PM.p[who];
        SkillFx skillFx = new SkillFx();
        double radians = (double)angle * 3.141592653589793 / 180.0;
        skillFx.ang = angle;
        skillFx.cosA = (float)System.Math.Cos(radians);
        skillFx.sinA = (float)System.Math.Sin(radians);
        skillFx.x0 = cPlayer.x - 3 + (int)System.Math.Round(20f * skillFx.cosA);
        skillFx.y0 = cPlayer.y - 12 - (int)System.Math.Round(20f * skillFx.sinA);
        skillFx.len = skillFx.calcLength();
        if (endX >= 0 && endY >= 0)
        {
            int dx = endX - skillFx.x0;
            int dy = endY - skillFx.y0;
            int distance = (int)System.Math.Round(System.Math.Sqrt(dx * dx + dy * dy));
            skillFx.len = System.Math.Max(16, System.Math.Min(skillFx.len, distance));
        }

        skillFx.targets = targets;
        skillFx.hit = new bool[targets.Length];
        list.addElement(skillFx);
    }

    public static void requestSprites()
    {
        for (int i = 3345; i <= 3372; i++)
        {
            SmallImage.requestImage(i);
        }
    }

    public static void clear()
    {
        list.removeAllElements();
    }

    public static void updateAll()
    {
        SlashFx.updateAll();
        for (int i = list.size() - 1; i >= 0; i--)
        {
            if (!((SkillFx)list.elementAt(i)).update())
            {
                list.removeElementAt(i);
            }
        }
    }

    public static void paintAll(mGraphics g)
    {
        SlashFx.paintAll(g);
        for (int i = 0; i < list.size(); i++)
        {
            ((SkillFx)list.elementAt(i)).paint(g);
        }
    }

    /// <summary>
    /// Distance along the beam until it leaves the map plus margins of 64 px sideways, 400 above
    /// and 100 below, capped at 3000 and at least 64. Example: x0 100, map width 1000, cosA 0.5,
    /// sinA 0.866, y0 500: 964 / 0.5 = 1928, then 900 / 0.866 ≈ 1039, so the length is 1039.
    /// </summary>
    private int calcLength()
    {
        float length = 3000f;
        if (cosA > 0.01f)
        {
            length = System.Math.Min(length, (MM.mapWidth + 64 - x0) / cosA);
        }
        else if (cosA < -0.01f)
        {
            length = System.Math.Min(length, (x0 + 64) / (0f - cosA));
        }

        if (sinA > 0.01f)
        {
            length = System.Math.Min(length, (y0 + 400) / sinA);
        }
        else if (sinA < -0.01f)
        {
            length = System.Math.Min(length, (MM.mapHeight + 100 - y0) / (0f - sinA));
        }

        return System.Math.Max(64, (int)length);
    }

    /// <summary>
    /// Ease-out cubic over ticks 8 to 13. Example: t 8 gives remaining 5/6, so the head is about
    /// 42% of len; t 13 gives remaining 0, the full length.
    /// </summary>
    private int headLength()
    {
        if (t < 8)
        {
            return 0;
        }

        if (t >= 14)
        {
            return len;
        }

        float remaining = 1f - (float)(t - FRAME_FIRE + 1) / 6f;
        return (int)((float)len * (1f - remaining * remaining * remaining));
    }

    /// <summary>
    /// From tick 38 the tail follows an ease-in square; t 47 gives (10/10)², the whole length, so
    /// the beam is gone by the last tick.
    /// </summary>
    private int tailStart()
    {
        if (t < 38)
        {
            return 0;
        }

        float progress = (float)(t - FRAME_FADE + 1) / 10f;
        return (int)((float)len * progress * progress);
    }

    /// <summary>
    /// Advances one tick and returns false once t reaches 48, which makes updateAll drop the
    /// effect.
    /// </summary>
    private bool update()
    {
        t++;
        if (t == 8)
        {
            Camera.shaking = 3;
        }

        int head = headLength();
        // While the beam is shown, the camera follows its head.
        if (t >= 8 && t < 48 && GameScr.cam != null)
        {
            GameScr.cam.setTargetPointMode(x0 + (int)((float)head * cosA), y0 - (int)((float)head * sinA));
        }

        for (int i = 0; i < targets.Length; i++)
        {
            // Each target explodes only once; players that no longer exist are marked hit so they
            // are skipped later.
            if (hit[i] || t < 8)
            {
                continue;
            }

            CPlayer cPlayer = ((targets[i] >= 0 && targets[i] < PM.p.Length) ? PM.p[targets[i]] : null);
            if (cPlayer == null)
            {
                hit[i] = true;
                continue;
            }

            // Projection of the target's body point onto the beam direction, with y flipped to
            // match the upward-positive angle.
            float along = (float)(cPlayer.x - x0) * cosA - (float)(cPlayer.y - 12 - y0) * sinA;
            // Before tick 14 only targets within the head's reach explode; from tick 14 every
            // remaining one does.
            if (t >= FRAME_FULL || along <= (float)head)
            {
                hit[i] = true;
                new Explosion(cPlayer.x, cPlayer.y - 12, (sbyte)9);
            }
        }

        return t < 48;
    }

    /// <summary>
    /// Returns null for ids out of range, for sprites not loaded yet (which are requested) and for
    /// empty placeholders, so callers simply skip drawing.
    /// </summary>
    private static Image getImage(int id)
    {
        if (id < 0 || id >= SmallImage.imgNew.Length)
        {
            return null;
        }

        Small small = SmallImage.imgNew[id];
        if (small == null)
        {
            SmallImage.requestImage(id);
            return null;
        }

        if (small.img == null || small.img == SmallImage.imgEmpty)
        {
            return null;
        }

        return small.img;
    }

    private static void drawCenter(mGraphics g, int id, int x, int y)
    {
        Image image = getImage(id);
        if (image != null)
        {
            g.drawImage(image, x, y, mGraphics.HCENTER | mGraphics.VCENTER, false);
        }
    }

    /// <summary>
    /// Draws in a frame rotated by the angle around the start point, so the beam is laid out along
    /// +x from x0.
    /// </summary>
    private void paint(mGraphics g)
    {
        g.rotate(-ang, x0, y0);
        if (t < 8)
        {
            drawCenter(g, 3345 + System.Math.Min(7, t), x0, y0);
        }
        else
        {
            int tail = tailStart();
            int head = headLength();
            bool isFading = t >= FRAME_FADE;
            // Fade frames step through 4 images over the last 10 ticks; before that, body frames
            // cycle through 12.
            Image image = getImage(isFading ? (ID_FADE + System.Math.Min(N_FADE - 1, (t - FRAME_FADE) * N_FADE / 10)) : (ID_BODY + (t - FRAME_FIRE) % N_BODY));
            if (image != null)
            {
                int imageHeight = mGraphics.getImageHeight(image);
                // Tiles start at the 64-px boundary at or before the tail, and each one draws only
                // its part between tail and head. Example: tail 100, head 200: tile 64 draws
                // 100..128, tile 128 draws 128..192 and tile 192 draws 192..200.
                int tileX = tail - tail % TILE;
                for (; tileX < head; tileX += TILE)
                {
                    int spanStart = System.Math.Max(tileX, tail);
                    int spanW = System.Math.Min(tileX + TILE, head) - spanStart;
                    if (spanW > 0)
                    {
                        g.drawRegion(image, spanStart - tileX, 0, spanW, imageHeight, 0, x0 + spanStart, y0, mGraphics.LEFT | mGraphics.VCENTER, false);
                    }
                }
            }

            if (!isFading)
            {
                // Start sprite: id 3353 while the beam grows, then alternating 3354 and 3355 every
                // 3 ticks.
                drawCenter(g, 3353 + ((t >= 14) ? (1 + t / 3 % 2) : 0), x0, y0);
                if (t < 14)
                {
                    drawCenter(g, ID_CAP, x0 + head, y0);
                }
            }
            else
            {
                drawCenter(g, ID_CAP_END, x0 + tail, y0);
            }
        }

        g.resetRotate();
    }
}
