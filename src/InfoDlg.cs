/// <summary>
/// The small wait box shown while a request is out. While it shows, the screen gets no input
/// (CCanvas.input); the reply hides it, and it hides itself if no reply comes within the delay.
/// </summary>
public class InfoDlg
{
	public static bool isShow;

	private static int delay;

	public static int maxDelay = 600;

	public static void showWait()
	{
		InfoDlg.isShow = true;
		InfoDlg.delay = InfoDlg.maxDelay;
	}

	public static void hide()
	{
		InfoDlg.isShow = false;
		InfoDlg.delay = 0;
	}

	public static void update()
	{
		if (InfoDlg.isShow && InfoDlg.delay > 0)
		{
			InfoDlg.delay--;
			if (InfoDlg.delay == 0)
			{
				InfoDlg.isShow = false;
			}
		}
	}

	public static void paint(mGraphics g)
	{
		if (!InfoDlg.isShow)
		{
			return;
		}
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		g.setClip(0, 0, CCanvas.w, CCanvas.h);
		int w = 120;
		int h = 44;
		int x = CCanvas.hw - w / 2;
		int y = CCanvas.hh - h / 2;
		CScreen.paintWhitePopup(g, y, x, w, h);
		CCanvas.paintShukiren(x + 20, y + h / 2, g);
		mFont.tahoma_7b_dark.drawString(g, L.pleaseWait(), x + 36, y + h / 2 - 6, 0);
	}
}
