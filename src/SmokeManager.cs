/// <summary>
/// Owns the list of live effects. The add methods build Smoke instances subject to count caps that
/// depend on graphics settings; update and paint visit every element in order. Effects remove
/// themselves through removeSmoke while these loops run.
/// </summary>
public class SmokeManager
{
	public MyVector smokes = new MyVector();

	public bool notPaint;

	public SmokeManager()
	{
		notPaint = false;
	}

	/// <summary>
	/// Low graphics drops every type except 7. Types 7, 13, 19 and 21 are capped at maxSmoke (300;
	/// 10 at zoom 1; 5 on low graphics; 300 for type 7 regardless); all other types are capped at
	/// 30. For example, at zoom 1 a type 13 request with 10 effects alive is dropped.
	/// </summary>
	public void addSmoke(float x, float y, sbyte Type)
	{
		if (BackgroundNew.lowGraphic && Type != 7)
		{
			return;
		}
		int maxSmoke = 300;
		if (mGraphics.zoomLevel == 1)
		{
			maxSmoke = 10;
		}
		if (BackgroundNew.lowGraphic)
		{
			maxSmoke = 5;
		}
		if (Type == 7)
		{
			maxSmoke = 300;
		}
		int count = smokes.size();
		int limit = ((Type == 7 || Type == 13 || Type == 19 || Type == 21) ? maxSmoke : 30);
		if (count >= limit)
		{
			return;
		}
		// Type 4 is added only when CRes.random(2) returns 0.
		if (Type == 4)
		{
			if (CRes.random(2) == 0)
			{
				smokes.addElement(new Smoke(x, y, Type));
			}
		}
		else
		{
			smokes.addElement(new Smoke(x, y, Type));
		}
	}

	public void addLazer(int xF, int yF, int xT, int yT, int type)
	{
		smokes.addElement(new Smoke(xF, yF, xT, yT, type));
	}

	public void addBat(int xF, int yF, int xT, int yT)
	{
		smokes.addElement(new Smoke(xF, yF, xT, yT));
	}

	public void addRock(int x, int y, int vx, int vy, sbyte Type)
	{
		int maxRock = 200;
		if (mGraphics.zoomLevel == 1)
		{
			maxRock = 30;
		}
		// The effective cap is 10 on low graphics and 40 otherwise; type 10 is added with no cap.
		maxRock = (BackgroundNew.lowGraphic ? 10 : 40);
		if (Type == 10)
		{
			smokes.addElement(new Smoke(x, y, vx, vy, Type));
			return;
		}
		if (Type == 6 || Type == 8 || Type == 9 || Type == 12)
		{
			if (smokes.size() < maxRock)
			{
				smokes.addElement(new Smoke(x, y, vx, vy, Type));
			}
		}
		else if (smokes.size() < maxRock)
		{
			smokes.addElement(new Smoke(x, y, vx, vy, Type));
		}
	}

	public void update()
	{
		for (int i = 0; i < smokes.size(); i++)
		{
			((Smoke)smokes.elementAt(i)).update();
		}
	}

	public void paint(mGraphics g)
	{
		if (!notPaint)
		{
			for (int i = 0; i < smokes.size(); i++)
			{
				((Smoke)smokes.elementAt(i)).paint(g);
			}
		}
	}

	public void removeSmoke(object smoke)
	{
		smokes.removeElement(smoke);
	}
}
