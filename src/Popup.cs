/// <summary>
/// Tracks open popups in CCanvas.currentPopup: show adds this popup, hide removes it if present,
/// and showSingle drops an existing entry before adding again.
/// </summary>
public abstract class Popup
{
	public abstract void paint(mGraphics g);

	public virtual void update() { }

	public virtual void show()
	{
		CCanvas.currentPopup.addElement(this);
	}

	public virtual void showSingle()
	{
		if (CCanvas.currentPopup.contains(this))
		{
			CCanvas.currentPopup.removeElement(this);
		}
		show();
	}

	public void hide()
	{
		if (CCanvas.currentPopup.contains(this))
		{
			CCanvas.currentPopup.removeElement(this);
		}
	}
}
