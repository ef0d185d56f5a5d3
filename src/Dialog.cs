/// <summary>
/// Base of the modal dialogs (CCanvas.currentDialog). While a dialog is open CCanvas hands it every
/// key press, so keyPress maps the soft keys, fire and the arrows into CCanvas.keyPressed itself;
/// update then runs the left (slot 12), centre (slot 5) or right (slot 13) command, or the one tapped.
/// </summary>
public class Dialog
{
	public Command left;

	public Command center;

	public Command right;

	public virtual void paint(mGraphics g)
	{
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		g.setClip(0, 0, CCanvas.w, CCanvas.h);
		CCanvas.paintz.paintCmdBar(g, this.left, this.center, this.right);
	}

	public virtual void keyPress(int keyCode)
	{
		switch (keyCode)
		{
		case -21:
		case -6:
			CCanvas.keyHold[12] = true;
			CCanvas.keyPressed[12] = true;
			break;
		case -22:
		case -7:
			CCanvas.keyHold[13] = true;
			CCanvas.keyPressed[13] = true;
			break;
		case -5:
		case 10:
			CCanvas.keyHold[5] = true;
			CCanvas.keyPressed[5] = true;
			break;
		case -38:
		case -1:
			CCanvas.keyHold[2] = true;
			CCanvas.keyPressed[2] = true;
			break;
		case -39:
		case -2:
			CCanvas.keyHold[8] = true;
			CCanvas.keyPressed[8] = true;
			break;
		}
	}

	/// <summary>
	/// Runs at most one command a frame. Keys and the pointer release are cleared before the action
	/// runs, since CCanvas updates the dialog twice a frame and the action may open another dialog.
	/// </summary>
	public virtual void update()
	{
		// Left and right are tested before the centre: on touch the centre button of a yes/no box
		// overlaps both, and one with no caption is not drawn, so it takes keys but no taps.
		Command cmd = null;
		if (this.isFired(this.left, 12))
		{
			cmd = this.left;
		}
		else if (this.isFired(this.right, 13))
		{
			cmd = this.right;
		}
		else if (this.isFired(this.center, 5))
		{
			cmd = this.center;
		}
		CScreen.clearKey();
		if (cmd != null)
		{
			CScreen.keyTouch = -1;
			CCanvas.isPointerJustRelease = false;
			CCanvas.isPointerClick = false;
			cmd.performAction();
		}
	}

	private bool isFired(Command cmd, int key)
	{
		if (cmd == null)
		{
			return false;
		}
		if (CCanvas.keyPressed[key])
		{
			return true;
		}
		return (cmd.img != null || (cmd.caption != null && !cmd.caption.Equals(string.Empty))) && CScreen.getCmdPointerLast(cmd);
	}

	public virtual void show()
	{
		CCanvas.currentDialog = this;
	}
}
