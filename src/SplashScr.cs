/*
 * Splash screen that animates a logo in and out and then starts server selection. The first update
 * calls CCanvas.loadScreen and starts the logo. The counter i then runs to 50 while the logo's
 * frame climbs to 4, and afterwards the frame falls back to 0. When i passes 50, the logo is
 * released and ServerListScreen.loadIP runs once.
 */
using Assets.src.screen;
using UnityEngine;

public class SplashScr : CScreen
{
	private int i;

	private bool loadScreen;

	private int frame;

	private bool isPaint;

	private static Image logo;

	public SplashScr()
	{
		CScreen.w = CCanvas.w;
		CScreen.h = CCanvas.h;
		loadScreen = true;
		logo = CCanvas.loadImage("/gui/lg.png");
	}

	public override void paint(mGraphics g)
	{
		g.setColor(0);
		g.fillRect(0, 0, CScreen.w, CScreen.h);
		if (isPaint)
		{
			// The logo is a vertical strip of 71×51 frames, and frame selects the row.
			g.drawRegion(logo, 0, frame * 51, 71, 51, 0, CCanvas.w / 2, CCanvas.h / 2, 3);
		}
		else if (i >= 50)
		{
			// Once the logo has finished and i has reached 50, a spinner is shown instead.
			CCanvas.paintShukiren(CCanvas.hw, CCanvas.hh, g);
		}
	}

	public override void show()
	{
		WaitingScr.randomTips();
		base.show();
	}

	public override void update()
	{
		if (isPaint)
		{
			if (i < 50)
			{
				frame++;
				if (frame > 4)
				{
					frame = 4;
				}
			}
			else
			{
				frame--;
				if (frame < 0)
				{
					frame = 0;
					isPaint = false;
				}
			}
		}
		if (loadScreen)
		{
			if (i == 0)
			{
				Debug.Log(">> load screen");
				CCanvas.loadScreen();
				loadScreen = false;
				isPaint = true;
			}
		}
		else if (i > 50 && i < 55)
		{
			i = 56;
			logo = null;
			Debug.Log(">> load ip");
			ServerListScreen.loadIP();
			return;
		}
		if (i < 56)
		{
			i++;
		}
	}

	/// <summary>
	/// Does nothing unless the splash is the current screen.
	/// </summary>
	public void loadIp()
	{
		if (CCanvas.curScr == CCanvas.splashScr)
		{
			// A stored value of −1 is treated as no saved choice: server 0 is chosen and saved.
			if (Rms.loadRMSInt("svselect") == -1)
			{
				ServerListScreen.ipSelect = 0;
				MyMidlet.IP = ServerListScreen.address[ServerListScreen.ipSelect];
				MyMidlet.PORT = ServerListScreen.port[ServerListScreen.ipSelect];
				LoginScr.serverName = ServerListScreen.nameServer[ServerListScreen.ipSelect];
				Rms.saveRMSInt("svselect", ServerListScreen.ipSelect);
			}
			else
			{
				ServerListScreen.ipSelect = Rms.loadRMSInt("svselect");
				MyMidlet.IP = ServerListScreen.address[ServerListScreen.ipSelect];
				MyMidlet.PORT = ServerListScreen.port[ServerListScreen.ipSelect];
				LoginScr.serverName = ServerListScreen.nameServer[ServerListScreen.ipSelect];
			}
			LoginScr.connect();
		}
	}
}
