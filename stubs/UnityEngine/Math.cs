// Stand-in for the Unity engine: value types (vectors, rectangles, colours, matrices) and Mathf.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color32(Color c)
		{
			return new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
		}

		private static byte B(float f)
		{
			return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
		}
	}

	/// <summary>Row-major 4x4 matrix; the default value is the identity.</summary>
	public struct Matrix4x4
	{
		private float[] m;

		public float this[int row, int column]
		{
			get { return (m == null) ? ((row == column) ? 1f : 0f) : m[row * 4 + column]; }
			set
			{
				if (m == null)
				{
					m = new float[16] { 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f };
				}
				m[row * 4 + column] = value;
			}
		}

		/// <summary>
		/// In Unity, default(Matrix4x4) is the all-zero matrix; here a default value reads as the
		/// identity, so Scale and the product start from it.
		/// </summary>
		public static Matrix4x4 identity { get { return default(Matrix4x4); } }

		public static Matrix4x4 Scale(Vector3 v)
		{
			Matrix4x4 r = default(Matrix4x4);
			r[0, 0] = v.x;
			r[1, 1] = v.y;
			r[2, 2] = v.z;
			return r;
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 r = default(Matrix4x4);
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					float s = 0f;
					for (int k = 0; k < 4; k++)
					{
						s += a[i, k] * b[k, j];
					}
					r[i, j] = s;
				}
			}
			return r;
		}
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
	}
}
