/// <summary>
/// The effects placed in the world (vEff): updated every tick and taken out when they end;
/// paintLayer0 draws those behind the map (before the camera is applied), paintLayer3 those in
/// front (with the camera applied). Far background pieces are left to BackgroudEffect.
/// </summary>
public class EffecMn
{
	public static MyVector vEff = new MyVector("vEff");

	public static void addEff(Effect me)
	{
		vEff.addElement(me);
	}

	public static void update()
	{
		for (int i = vEff.size() - 1; i >= 0; i--)
		{
			Effect effect = (Effect)vEff.elementAt(i);
			effect.update();
			if (effect.isEnd)
			{
				vEff.removeElementAt(i);
			}
		}
	}

	public static void paintLayer0(mGraphics g)
	{
		g.translate(-Camera.x, -Camera.y);
		for (int i = 0; i < vEff.size(); i++)
		{
			Effect effect = (Effect)vEff.elementAt(i);
			if (effect.layer == 0 && effect.far == 0)
			{
				effect.paint(g);
			}
		}
		g.translate(Camera.x, Camera.y);
	}

	public static void paintLayer3(mGraphics g)
	{
		for (int i = 0; i < vEff.size(); i++)
		{
			Effect effect = (Effect)vEff.elementAt(i);
			if (effect.layer == 3 && effect.far == 0)
			{
				effect.paint(g);
			}
		}
	}
}
