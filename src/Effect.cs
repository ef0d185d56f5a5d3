/// <summary>
/// An animation placed in the world (EffecMn.vEff): it plays the frames of effect id loop times
/// (-1 for ever), waiting tLoop ticks between plays, and is painted with layer 0 (behind the map)
/// or 3 (in front of the players). far, when not 0, makes it a far background piece that moves
/// far times slower than the camera (BackgroudEffect.paintFarAll).
/// </summary>
public class Effect
{
	/// <summary>
	/// The frames of every effect met so far, loaded once each.
	/// </summary>
	public static MyVector vEffData = new MyVector("vEffData");

	public int effId;

	public int x;

	public int y;

	public int layer;

	public int loop;

	public int tLoop;

	public int far;

	public bool isEnd;

	public EffectData data;

	private int t;

	private int tWait;

	public Effect(int id, int x, int y, int layer, int loop, int tLoop)
	{
		effId = id;
		this.x = x;
		this.y = y;
		this.layer = layer;
		this.loop = loop;
		this.tLoop = tLoop;
		data = getEffDataById(id);
		if (data.frames == null && data.img == null)
		{
			// The art comes with the game when it has it, from the server otherwise.
			try
			{
				data.readData2("/effect/" + id + "/data");
				data.img = CCanvas.loadImage2("/effect/" + id + "/x" + mGraphics.zoomLevel + ".png");
			}
			catch (System.Exception)
			{
				data.frames = null;
				data.img = Image.createImage(1, 1);
				GameService.gI().getEffData((short)id);
			}
		}
	}

	/// <summary>
	/// The data of effect id, empty (to be filled) when it is new.
	/// </summary>
	public static EffectData getEffDataById(int id)
	{
		for (int i = 0; i < vEffData.size(); i++)
		{
			EffectData effectData = (EffectData)vEffData.elementAt(i);
			if (effectData.ID == id)
			{
				return effectData;
			}
		}
		EffectData newData = new EffectData();
		newData.ID = id;
		vEffData.addElement(newData);
		return newData;
	}

	/// <summary>
	/// One tick: the next frame, or the wait before the next play. An effect whose frames have not
	/// come yet counts as one frame long.
	/// </summary>
	public void update()
	{
		if (tWait > 0)
		{
			tWait--;
			return;
		}
		t++;
		if (t < ((data.frames == null) ? 1 : data.frames.Length))
		{
			return;
		}
		t = 0;
		if (loop > 0)
		{
			loop--;
		}
		if (loop == 0)
		{
			isEnd = true;
		}
		else
		{
			tWait = tLoop;
		}
	}

	public void paint(mGraphics g)
	{
		if (tWait == 0)
		{
			data.paintFrame(g, t, x, y, 0, 1);
		}
	}
}
