// Stand-in for the Unity engine: immediate-mode drawing (GUI); nothing is rendered,
// but each text and texture drawn in the current frame is remembered with its place (the host clears
// GUI.drawnTexts and GUI.drawnImages each frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static List<(float x, float y, string text)> drawnTexts = new List<(float x, float y, string text)>();
		public static List<(Rect screen, Texture image, Rect texCoords, Color color, Matrix4x4 matrix)> drawnImages = new List<(Rect screen, Texture image, Rect texCoords, Color color, Matrix4x4 matrix)>();

		/// <summary>Records the text at its place on the screen (position moved by matrix).</summary>
		public static void Label(Rect position, string text)
		{
			float x = matrix[0, 0] * position.x + matrix[0, 1] * position.y + matrix[0, 3];
			float y = matrix[1, 0] * position.x + matrix[1, 1] * position.y + matrix[1, 3];
			drawnTexts.Add((x, y, text));
		}

		/// <summary>Records the texture with the box its rectangle's corners take on the screen (moved by
		/// matrix), the part drawn, the tint and the matrix.</summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend)
		{
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			for (int i = 0; i < 4; i++)
			{
				float px = position.x + (i & 1) * position.width, py = position.y + (i >> 1) * position.height;
				float x = matrix[0, 0] * px + matrix[0, 1] * py + matrix[0, 3];
				float y = matrix[1, 0] * px + matrix[1, 1] * py + matrix[1, 3];
				x0 = System.Math.Min(x0, x);
				y0 = System.Math.Min(y0, y);
				x1 = System.Math.Max(x1, x);
				y1 = System.Math.Max(y1, y);
			}
			drawnImages.Add((new Rect(x0, y0, x1 - x0, y1 - y0), image, texCoords, color, matrix));
		}
	}
}
