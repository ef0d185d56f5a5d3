/// <summary>
/// Effects that belong to a battle background, set by BackgroundNew from "key", "value" pairs.
/// </summary>
public class BackgroudEffect
{
	/// <summary>
	/// Forgets the frames of the effects that are no longer in the world, so a new background
	/// does not keep the old one's art.
	/// </summary>
	public static void clearImage()
	{
		for (int i = Effect.vEffData.size() - 1; i >= 0; i--)
		{
			EffectData effectData = (EffectData)Effect.vEffData.elementAt(i);
			bool isUsed = false;
			for (int j = 0; j < EffecMn.vEff.size(); j++)
			{
				if (((Effect)EffecMn.vEff.elementAt(j)).data == effectData)
				{
					isUsed = true;
				}
			}
			if (!isUsed)
			{
				Effect.vEffData.removeElementAt(i);
			}
		}
	}

	/// <summary>
	/// "eff" places an effect: value is "id.layer.x.y.loop.tLoop" (as Effect takes them), with an
	/// optional seventh number making it a far piece that moves that many times slower than the
	/// camera. Other keys are not used.
	/// </summary>
	public static void keyValueAction(string key, string value)
	{
		if (!key.Equals("eff"))
		{
			return;
		}
		string[] s = CRes.split(value, ".", 0);
		Effect effect = new Effect(int.Parse(s[0]), int.Parse(s[2]), int.Parse(s[3]), int.Parse(s[1]), int.Parse(s[4]), int.Parse(s[5]));
		if (s.Length > 6)
		{
			effect.far = int.Parse(s[6]);
		}
		EffecMn.addEff(effect);
	}

	/// <summary>
	/// Draws the far pieces among the background layers (screen coordinates).
	/// </summary>
	public static void paintFarAll(mGraphics g)
	{
		for (int i = 0; i < EffecMn.vEff.size(); i++)
		{
			Effect effect = (Effect)EffecMn.vEff.elementAt(i);
			if (effect.far != 0)
			{
				g.translate(-Camera.x / effect.far, -Camera.y / effect.far);
				effect.paint(g);
				g.translate(Camera.x / effect.far, Camera.y / effect.far);
			}
		}
	}
}
