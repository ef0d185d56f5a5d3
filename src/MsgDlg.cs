/// <summary>
/// Shows a message box that wraps text to fit the screen width and can carry up to three commands.
/// The side padding comes from the canvas width, and setInfo must run before paint, since it fills
/// info and h. setInfo resets the static face icon to -1 and turns off wait mode. In wait mode,
/// paint draws a full-screen waiting view instead of the box.
/// </summary>
public class MsgDlg : Dialog
{
    public string[] info;
    public bool isWait;
    /// <summary>
    /// Box height: 80, or taller once the text wraps to five or more lines.
    /// </summary>
    private int h;
    private int padLeft;
    /// <summary>
    /// Small image id drawn at the box's top-left corner; -1 hides it.
    /// </summary>
    public static int face;

    /// <summary>
    /// Padding tiers: width up to 176 gives 10, over 320 gives 80, otherwise 25.
    /// </summary>
    public MsgDlg()
    {
        this.padLeft = 25;
        if (CCanvas.w <= 176)
        {
            this.padLeft = 10;
        }
        if (CCanvas.w > 320)
        {
            this.padLeft = 80;
        }
    }

    public void pleasewait()
    {
        this.setInfo(L.pleaseWait(), null, null, null);
        CCanvas.currentDialog = this;
    }

    public override void show()
    {
        if (CCanvas.menu != null && CCanvas.menu.showMenu)
        {
            CCanvas.menu.showMenu = false;
        }
        CCanvas.currentDialog = this;
    }

    /// <summary>
    /// Unlike the four-argument overload, this keeps the current padding, commands and face, and
    /// adds only 20 to the height.
    /// </summary>
    public void setInfo(string info)
    {
        // Wrap width is w minus (2 × padding + 20); for example, w=240 with padding 25 gives 170.
        this.info = mFont.tahoma_7b_dark.splitFontArray(info, CCanvas.w - (this.padLeft * 2 + 20));
        this.h = 80;
        if (this.info.Length >= 5)
        {
            this.h = this.info.Length * mFont.tahoma_7b_dark.getHeight() + 20;
        }
    }

    public void setInfo(string info, Command left, Command center, Command right)
    {
        // The please-wait text is replaced by a random tip; while LoginScr.timeLogin is positive,
        // the call returns and changes nothing.
        if (info.Equals(L.pleaseWait()))
        {
            if (LoginScr.timeLogin > 0)
            {
                return;
            }
            Assets.src.screen.WaitingScr.randomTips();
            info = Assets.src.screen.WaitingScr.tips[Assets.src.screen.WaitingScr.curTips];
        }
        face = -1;
        // The padding is recomputed so it follows the current canvas width.
        this.padLeft = 25;
        if (CCanvas.w <= 176)
        {
            this.padLeft = 10;
        }
        if (CCanvas.w > 320)
        {
            this.padLeft = 80;
        }
        this.info = mFont.tahoma_7b_dark.splitFontArray(info, CCanvas.w - (this.padLeft * 2 + 20));
        this.left = left;
        this.center = center;
        this.right = right;
        this.h = 80;
        if (this.info.Length >= 5)
        {
            // For example, 6 lines at a font height of 12 give 6×12+40=112.
            this.h = this.info.Length * mFont.tahoma_7b_dark.getHeight() + 40;
        }
        // On touch screens, all buttons sit 50 px above the bottom: left at w/2−81, centre at
        // w/2−38, right at w/2+5.
        if (CCanvas.isTouch)
        {
            if (left != null)
            {
                this.left.x = CCanvas.w / 2 - 76 - 5;
                this.left.y = CCanvas.h - 50;
            }
            if (right != null)
            {
                this.right.x = CCanvas.w / 2 + 5;
                this.right.y = CCanvas.h - 50;
            }
            if (center != null)
            {
                this.center.x = CCanvas.w / 2 - 38;
                this.center.y = CCanvas.h - 50;
            }
        }
        // Wait mode must be set after this call, because it is cleared here.
        this.isWait = false;
    }

    public override void paint(mGraphics g)
    {
        // Outside the login screen, a waiting dialog stays blank for its first 20 ticks after
        // startTick.
        if (this.isWait && CCanvas.curScr != LoginScr.gI() && CCanvas.gameTick - CCanvas.startTick < 20)
        {
            return;
        }
        // The box's bottom edge sits 38 px above the screen's bottom.
        int boxY = CCanvas.h - this.h - 38;
        int boxW = CCanvas.w - this.padLeft * 2;
        CScreen.paintBorderRect2(g, this.padLeft, boxY, boxW, this.h);
        if (face != -1)
        {
            SmallImage.drawSmallImage(g, face, this.padLeft + 14, boxY, 0, CRes.BOTTOM_LEFT, false);
        }
        // Centring counts only the font height per line, not the extra 5 px line gap.
        int textY = boxY + (this.h - this.info.Length * mFont.tahoma_7b_dark.getHeight()) / 2 - 4;
        // The waiting view returns before base.paint, so no commands are drawn.
        if (this.isWait)
        {
            textY += 8;
            BackgroundNew.paintBGGameScr2(g);
            g.translate(-g.getTranslateX(), -g.getTranslateY());
            g.drawImage(GameScr.logoGame, CCanvas.hw, CCanvas.hh - 30, 3, false);
            CCanvas.paintShukiren(CCanvas.hw, CCanvas.hh + 40, g);
            int waitLine = 0;
            int waitLineY = CCanvas.hh + 60;
            while (waitLine < this.info.Length)
            {
                mFont.drawStringBorder(g, this.info[waitLine], CCanvas.hw, waitLineY, 2);
                waitLine++;
                waitLineY += mFont.tahoma_7b_dark.getHeight() + 5;
            }
            return;
        }
        int line = 0;
        int lineY = textY;
        while (line < this.info.Length)
        {
            mFont.tahoma_7b_dark.drawString(g, this.info[line], CCanvas.hw, lineY, 2);
            line++;
            lineY += mFont.tahoma_7b_dark.getHeight() + 5;
        }
        base.paint(g);
    }

    public override void update()
    {
        base.update();
    }
}
