/// <summary>
/// Counts a per-turn seconds value down once per real second and draws it near the top center of
/// the game camera view. initTimeInterval sets the length, resetTime restarts and shows it, and
/// stop or skipTurn hide it, which also halts counting.
/// </summary>
public class CTime
{
	private int timeInterval;

	public int seconds;

	private long last;

	private long cur;

	private bool visible = true;

	public CTime()
	{
		last = (cur = mSystem.currentTimeMillis());
	}

	public void initTimeInterval(sbyte time)
	{
		timeInterval = time;
	}

	public void resetTime()
	{
		seconds = timeInterval;
		CRes.outz("second= " + seconds);
		visible = true;
	}

	public void skipTurn()
	{
		if (GameScr.pm.isYourTurn())
		{
			PM.getMyPlayer().active = false;
			GameService.gI().skipTurn();
			visible = false;
		}
	}

	public void update()
	{
		if (!visible || GameScr.trainingMode)
		{
			return;
		}
		cur = mSystem.currentTimeMillis();
		if (cur - last < 1000)
		{
			return;
		}
		seconds--;
		if (seconds <= -10 && seconds % 10 == 0)
		{
			seconds--;
			if (seconds < 0)
			{
				seconds = 0;
			}
			mSystem.mNotifyAll();
		}
		if (seconds < 0)
		{
			seconds = 0;
		}
		// On the game screen at zero, last is not advanced, so each later update counts again and
		// keeps clearing the current player's itemUsed.
		if (CCanvas.curScr == CCanvas.gameScr && seconds == 0)
		{
			if (PM.getCurPlayer() != null && PM.getCurPlayer().itemUsed != -1)
			{
				PM.getCurPlayer().itemUsed = -1;
			}
		}
		else
		{
			last = cur;
		}
	}

	public void paint(mGraphics g)
	{
		_ = CCanvas.isTouch;
		if (!visible || CCanvas.curScr != CCanvas.gameScr)
		{
			return;
		}
		// In the last ten seconds of your own turn, red digits blink, shown on 4 of every 10
		// ticks.
		if (seconds <= 10 && GameScr.pm.isYourTurn())
		{
			if (CCanvas.gameTick % 10 > 5)
			{
				mFont.tahoma_7b_red.drawString(g, seconds + string.Empty, Camera.x + CCanvas.hw, Camera.y + 40, 2, mFont.tahoma_7b_dark);
			}
		}
		else
		{
			mFont.tahoma_7b_white.drawString(g, seconds + string.Empty, Camera.x + CCanvas.hw, Camera.y + 40, 2, mFont.tahoma_7b_dark);
		}
	}

	public void stop()
	{
		visible = false;
	}
}
