/*
 * A gift box that shakes until it is revealed. While isWait is set, update advances a shake index
 * on every tick. Once more than 15 ticks have passed and isServerSend is set (type 2 also needs an
 * icon), it switches to isShow, clears the flags and spawns an explosion at the last painted spot.
 * paint then draws text, an item sprite or the icon, depending on type.
 */
using System;

public class LuckyGift {
    public int id;
    public String info;
    public Image icon;
    public int num;
    public int type;
    public int luckyCode;
    private int x;
    private int y;
    /// <summary>
    /// Horizontal shake offsets cycled by index; the four trailing zeros give a still pause in each
    /// 10-step cycle.
    /// </summary>
    private int[] dx = new int[] { -2, 2, -2, 2, -2, 2, 0, 0, 0, 0 };
    public int tCount;
    public bool isWait;
    public bool isServerSend;
    public int itemID = -1;
    public bool isShow ;
    /// <summary>
    /// A random starting point in the shake cycle.
    /// </summary>
    public int index = CRes.random(0, 5);
    public void paint(mGraphics g, int x, int y) {
        // The position is stored so that update's explosion appears where the box was last drawn.
        this.x = x;
        this.y = y;
        if (isShow) {
            if (type == 0 || type == 1) {
                mFont.tahoma_7b_white.drawString(g, info, x, y, 3);
            }
            if (type == 3) {
                Item.DrawItem(g, itemID, x - 8, y - 8);
                mFont.tahoma_7b_white.drawString(g, info, x + 8, y + 6, 3);
            }
            if (type == 2) {
                // A type 2 gift without an icon draws nothing, and update never reveals it.
                if (icon != null) {
                    g.drawImage(icon, x, y, 3, false);
                    mFont.tahoma_7b_white.drawString(g, info, x + 8, y + 6, 3);
                }
            }
        } else {
            g.drawImage(Boss.gift_1, x + dx[index], y, 3, false);
        }
    }

    public void update() {
        if (isWait) {
            tCount++;
            index++;
            if (index == dx.Length) index = 0 ;
            if (type != 2) {
                if (tCount > 15 && isServerSend) {
                    isWait = false;
                    isShow = true;
                    isServerSend = false;
                    new Explosion(x, y + 6, 1);
                }
            } else {
                if (tCount > 15 && icon != null &&  isServerSend) {
                    isWait = false;
                    isShow = true;
                    isServerSend = false;
                    new Explosion(x, y + 6, 1);
                }
            }
        }
    }
}
