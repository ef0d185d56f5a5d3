namespace Assets.src.player
{
	/// <summary>
	/// One line of text in a w by h box: centred when it fits, otherwise scrolled from right to
	/// left, a pixel a frame, starting again once it has passed.
	/// </summary>
	public class TextInfo
	{
		private static int dx;

		private static string lastText;

		public static void paint(mGraphics g, string text, int x, int y, int w, int h, mFont font)
		{
			if (text == null)
			{
				return;
			}
			int textW = font.getWidth(text);
			if (textW <= w)
			{
				font.drawString(g, text, x + w / 2, y, mFont.CENTER);
				return;
			}
			if (text != lastText)
			{
				lastText = text;
				dx = 0;
			}
			dx++;
			if (dx > textW + w)
			{
				dx = 0;
			}
			g.setClip(x, y, w, h);
			font.drawString(g, text, x + w - dx, y, mFont.LEFT);
			g.setClip(-g.getTranslateX(), -g.getTranslateY(), CCanvas.w, CCanvas.h);
		}
	}
}
