// Stand-in for the Unity engine: immediate-mode drawing (GUI, GUIStyle, Graphics); nothing is rendered,
// but each text drawn in the current frame is remembered with its place (the host clears GUI.drawnTexts each frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static List<(float x, float y, string text)> drawnTexts = new List<(float x, float y, string text)>();

		/// <summary>Records the text at its place on the screen (position moved by matrix).</summary>
		public static void Label(Rect position, string text)
		{
			float x = matrix[0, 0] * position.x + matrix[0, 1] * position.y + matrix[0, 3];
			float y = matrix[1, 0] * position.x + matrix[1, 1] * position.y + matrix[1, 3];
			drawnTexts.Add((x, y, text));
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend)
		{
		}
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture)
		{
		}
	}
}
