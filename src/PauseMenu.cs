/// <summary>
/// Keeps a centred vertical list of commands that can be stepped through with keys or taps, and
/// runs the chosen command's action. startAt must run first: it stores the commands, sizes the box
/// from the widest caption and the row count, centres it and sets showMenu. updateMenuKey handles
/// one frame of input and clears showMenu once a command is chosen. paintMenu draws the box and
/// highlights menuSelectedItem.
/// </summary>
public class PauseMenu
{
    public bool showMenu;

    public MyVector menuItems;

    public int menuSelectedItem;

    public int menuX;

    public int menuY;

    public int menuW;

    public int menuH;

    public int menuTemY;

    /// <summary>
    /// Rows are 24 pixels high for keys and 30 for touch. Width is the widest caption plus 10, at
    /// least 100; height is all rows plus 4. Example, three touch rows on a 320-high screen: height
    /// 94 and top (320 - 94) &gt;&gt; 1 = 113, since subtraction binds before the shift. An empty
    /// list still gives a 100 × 4 box.
    /// </summary>
    public void startAt(MyVector menuItems)
    {
        int menuH = !CCanvas.isTouch ? 24 : 30;
        this.menuItems = menuItems;
        this.menuW = 0;
        this.menuH = 0;
        for (int i = 0; i < menuItems.size(); i++)
        {
            Command cmd = (Command)menuItems.elementAt(i);
            int w = mFont.bigFont.getWidth(cmd.caption);
            if (w > this.menuW)
            {
                this.menuW = w;
            }
            this.menuH += menuH;
        }
        this.menuW += 10;
        if (this.menuW < 100)
        {
            this.menuW = 100;
        }
        this.menuH += 4;
        this.menuX = CCanvas.w / 2 - this.menuW / 2;
        this.menuY = CCanvas.h - this.menuH >> 1;
        this.menuTemY = CCanvas.h - 24;
        this.showMenu = true;
        this.menuSelectedItem = 0;
    }

    /// <summary>
    /// Up and down wrap round the list. Fire keys or a command pointer close the menu and run the
    /// selected command, if there is one. A tap inside the menu's full-width band picks row (py -
    /// menuY) / 30, clamped to the last row. The first tap on a row selects it, and a second tap on
    /// the same row runs it.
    /// </summary>
    public void updateMenuKey()
    {
        if (CCanvas.keyPressed[2] || CScreen.keyUp)
        {
            this.menuSelectedItem--;
            if (this.menuSelectedItem < 0)
            {
                this.menuSelectedItem = this.menuItems.size() - 1;
            }
        }
        else if (CCanvas.keyPressed[8] || CScreen.keyDown)
        {
            this.menuSelectedItem++;
            if (this.menuSelectedItem > this.menuItems.size() - 1)
            {
                this.menuSelectedItem = 0;
            }
        }
        else if (CCanvas.keyPressed[5] || CCanvas.keyPressed[12] || CCanvas.keyPressed[13] || CScreen.getCmdPointerPressed(2) || CScreen.getCmdPointerPressed(0) || CScreen.getCmdPointerPressed(1))
        {
            this.showMenu = false;
            if (this.menuItems.size() > 0)
            {
                ((Command)this.menuItems.elementAt(this.menuSelectedItem)).performAction();
            }
        }
        if (CCanvas.isPointerClick && CCanvas.isPointer(0, this.menuY, CCanvas.w, this.menuH))
        {
            int selected = (CCanvas.py - this.menuY) / 30;
            if (selected > this.menuItems.size() - 1)
            {
                selected = this.menuItems.size() - 1;
            }
            if (this.menuSelectedItem != selected)
            {
                this.menuSelectedItem = selected;
            }
            else
            {
                this.showMenu = false;
                if (this.menuItems.size() > 0)
                {
                    ((Command)this.menuItems.elementAt(this.menuSelectedItem)).performAction();
                }
                // The tap is used up: its release must not also press what lies under the closed menu.
                CCanvas.clearAllPointerEvent();
            }
        }
        // Key state is cleared at the end of every call, so each press is handled in a single
        // frame.
        CScreen.clearKey();
    }

    /// <summary>
    /// Resets translation and clip to the whole screen and frames the box from 25 pixels above its
    /// top. Captions are drawn centred at the same row spacing startAt used, with a 170-pixel bar
    /// behind the selected row.
    /// </summary>
    public void paintMenu(mGraphics g)
    {
        g.translate(-g.getTranslateX(), -g.getTranslateY());
        g.setClip(0, 0, CCanvas.w, CCanvas.h);
        CScreen.paintBorderRect(g, this.menuY - 25, 4, this.menuH + 25, "");
        int menuH = !CCanvas.isTouch ? 24 : 30;
        for (int i = 0; i < this.menuItems.size(); i++)
        {
            g.setColor(0);
            if (i == this.menuSelectedItem)
            {
                g.setColor(16767817);
                g.fillRect(CCanvas.w / 2 - 85, this.menuY + i * menuH - 1, 170, 24, false);
            }
            mFont.bigFont.drawString(g, ((Command)this.menuItems.elementAt(i)).caption, CCanvas.hw, this.menuY + i * menuH, 2);
        }
    }

    public void updateMenu()
    {
        if (this.menuTemY > this.menuY)
        {
            int step = (this.menuTemY - this.menuY) / 2;
            if (step < 1)
            {
                step = 1;
            }
            this.menuTemY -= step;
        }
        this.menuTemY = this.menuY;
    }
}
