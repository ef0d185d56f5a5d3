/*
 * Each spawned instance plays a hand flash, then a sweep of screen-space streaks, and is kept in
 * one static list that updateAll ticks and paintAll draws. A per-instance tick counter drives the
 * sequence: camera shake at T_SHOCK, then from T_RUN the front advances while streaks move, the
 * camera follows and passed targets explode. An instance is removed only once the run is over, its
 * streaks have left the screen and T_END is reached.
 */
using System;

/**
Horizontal slash effect: after a short hand flash on the caster, streak sprites
sweep across the screen in the caster's facing direction. The camera follows the
advancing front, and each target explodes as the front passes it.
*/
public class SlashFx {
    private const int ID_STREAK = 3304;
    private const int N_STREAK = 3;
    private const int ID_HAND = 3313;
    private const int ID_FIRST = 3304;
    private const int ID_LAST = 3315;
    private const int T_SHOCK = 6;
    private const int T_RUN = 13;
    private const int T_RUN_LEN = 20;
    private const int T_END = 26;

    private int who;
    private int dir;
    private int x0;
    private int y0;
    private int travel;
    private int t;
    private int[] targets;
    private bool[] hit;

    public static void spawn(int who, int dirFlag, int[] targets) {
        // An invalid caster index spawns nothing.
        if (who < 0 || who >= PM.p.Length || PM.p[who] == null) {
            return;
        }
        requestSprites();
        CPlayer owner = PM.p[who];
        SlashFx fx = new SlashFx();
        fx.who = who;
        fx.dir = dirFlag == 1 ? 1 : -1;
        fx.x0 = owner.x + fx.dir * 6;
        fx.y0 = owner.y - 16;
        // Room is the distance to the map edge in the facing direction, less 64 and floored at
        // zero; e.g. dir 1, x0 300, mapWidth 1000 gives travel 636.
        int room = fx.dir > 0 ? MM.mapWidth - fx.x0 : fx.x0;
        fx.travel = System.Math.Max(0, room - 64);
        fx.targets = targets;
        // One flag per target, so targets must be non-null.
        fx.hit = new bool[targets.Length];
        list.addElement(fx);
    }

    public static void requestSprites() {
        // Covers every streak and hand frame drawn in paint.
        for (int id = ID_FIRST; id <= ID_LAST; id++) {
            SmallImage.requestImage(id);
        }
    }

    public static void clear() {
        list.removeAllElements();
    }

    public static void updateAll() {
        for (int i = list.size() - 1; i >= 0; i--) {
            if (!((SlashFx)list.elementAt(i)).update()) {
                list.removeElementAt(i);
            }
        }
    }

    public static void paintAll(mGraphics g) {
        for (int i = 0; i < list.size(); i++) {
            ((SlashFx)list.elementAt(i)).paint(g);
        }
    }

    private int frontX(int step) {
        int clamped = step < 0 ? 0 : step > T_RUN_LEN ? T_RUN_LEN : step;
        // Linear interpolation, multiplied before dividing to keep integer precision; travel 636
        // at step 10 gives x0 + 318.
        return x0 + dir * travel * clamped / T_RUN_LEN;
    }

    private void moveStreaks(int step) {
        if (step < 0) {
            return;
        }
        int width = CCanvas.w;
        int height = CCanvas.h;
        // Streaks move about a twelfth of the screen plus margin per tick, at least 1; width 640
        // gives 64.
        int speed = System.Math.Max(1, (width + 128) / 12);
        for (int i = streaks.size() - 1; i >= 0; i--) {
            int[] streak = (int[])streaks.elementAt(i);
            streak[0] += dir * speed;
            if (dir > 0 ? streak[0] > width : streak[0] < 0) {
                streaks.removeElementAt(i);
            }
        }
        if (step <= T_RUN_LEN) {
            for (int k = 0; k < 2; k++) {
                int lag = CRes.random(0, speed);
                // New streaks start off-screen behind the trailing edge, past a 128-pixel margin
                // plus a random lag.
                int sx = dir > 0 ? -128 - lag : width + 128 + lag;
                int sy = CRes.random(8, System.Math.Max(9, height - 8));
                // Each entry is screen x, screen y and a frame offset.
                streaks.addElement(new int[]{sx, sy, CRes.random(0, N_STREAK)});
            }
        }
    }

    private bool update() {
        t++;
        if (t == T_SHOCK) {
            Camera.shaking = 3;
        }
        // Does nothing before T_RUN.
        moveStreaks(t - T_RUN);
        int step = t - T_RUN;
        bool done = step > T_RUN_LEN;
        // The front leads the interpolated position by 64 pixels in the facing direction.
        int front = frontX(step) + dir * 128 / 2;
        if (step >= 0 && GameScr.cam != null) {
            GameScr.cam.setTargetPointMode(front, y0);
        }
        for (int i = 0; i < targets.Length; i++) {
            if (!hit[i] && step >= 0) {
                // Out-of-range or missing targets are marked hit without exploding.
                CPlayer target = targets[i] >= 0 && targets[i] < PM.p.Length ? PM.p[targets[i]] : null;
                if (target == null) {
                    hit[i] = true;
                } else if (done || (target.x - front) * dir <= 0) {
                    hit[i] = true;
                    new Explosion(target.x, target.y - 12, 9);
                }
            }
        }
        return step <= T_RUN_LEN || streaks.size() > 0 || t < T_END;
    }

    private static Image getImage(int id) {
        if (id < 0 || id >= SmallImage.imgNew.Length) {
            return null;
        }
        Small small = SmallImage.imgNew[id];
        if (small == null) {
            SmallImage.requestImage(id);
            return null;
        }
        // The empty placeholder counts as not loaded, so draw skips it.
        if (small.img != null && (object)small.img != (object)SmallImage.imgEmpty) {
            return small.img;
        }
        return null;
    }

    private static void draw(mGraphics g, int id, int x, int y, int transform, int anchor) {
        Image image = getImage(id);
        if (image != null) {
            g.drawRegion(image, 0, 0, mGraphics.getImageWidth(image), mGraphics.getImageHeight(image), transform, x, y, anchor, false);
        }
    }

    private void paint(mGraphics g) {
        int handStep = t - T_SHOCK;
        CPlayer owner = who >= 0 && who < PM.p.Length ? PM.p[who] : null;
        if (owner != null && handStep >= 0 && handStep < 12) {
            // Frame 0 for steps 0 to 5, frame 1 for 6 to 11, indexing HAND_DX and HAND_DY.
            int frame = handStep / 6;
            draw(g, ID_HAND + frame, owner.x + dir * HAND_DX[frame], owner.y + HAND_DY[frame], 0, mGraphics.HCENTER | mGraphics.VCENTER);
        }
        int step = t - T_RUN;
        if (step < 0 || streaks.size() == 0) {
            return;
        }
        // Leftward sweeps use transform 2 with a right anchor; rightward ones use 0 with a left
        // anchor.
        int transform = dir <= 0 ? 2 : 0;
        int anchor = (dir > 0 ? mGraphics.LEFT : mGraphics.RIGHT) | mGraphics.VCENTER;
        bool fading = step > T_RUN_LEN;
        // Fade frames: steps 21 to 23 give 3, 24 to 26 give 4, later steps stay at 5.
        int fadeFrame = 3 + System.Math.Min(2, (step - T_RUN_LEN - 1) / 3);
        for (int i = 0; i < streaks.size(); i++) {
            int[] streak = (int[])streaks.elementAt(i);
            // While running, frames change every 2 steps, offset per streak.
            int id = ID_STREAK + (fading ? fadeFrame : (step / 2 + streak[2]) % N_STREAK);
            // Streak coordinates are screen-relative, so the camera offset is added.
            draw(g, id, Camera.x + streak[0], Camera.y + streak[1], transform, anchor);
        }
    }

    private readonly MyVector streaks = new MyVector("streaks");

    public SlashFx() {
    }

    private static readonly int[] HAND_DX = new int[]{13, 19};
    private static readonly int[] HAND_DY = new int[]{-24, -17};
    private static readonly MyVector list = new MyVector("slashfx");
}
