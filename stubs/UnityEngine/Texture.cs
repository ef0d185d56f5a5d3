// Stand-in for the Unity engine: textures, text assets and Resources (files under Assets/Resources beside the program).
using System;
using System.IO;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}

	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
	}

	/// <summary>No renderer: keeps its size and pixels (row 0 at the bottom, as in Unity), starting transparent.</summary>
	public class Texture2D : Texture
	{
		private Color32[] pixels;

		public Texture2D(int width, int height)
		{
			Resize(width, height);
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
			: this(width, height)
		{
		}

		public bool Resize(int width, int height)
		{
			this.width = Math.Max(width, 0);
			this.height = Math.Max(height, 0);
			pixels = new Color32[this.width * this.height];
			return true;
		}

		public Color32[] GetPixels32()
		{
			return (Color32[])pixels.Clone();
		}

		public void SetPixels32(Color32[] colors)
		{
			Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
		}

		public Color[] GetPixels()
		{
			return Array.ConvertAll(pixels, (Color32 c) => (Color)c);
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels32(Array.ConvertAll(colors, (Color c) => (Color32)c));
		}

		public Color GetPixel(int x, int y)
		{
			return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
			{
				pixels[y * width + x] = color;
			}
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}

		/// <summary>Reads the size from a PNG header; the pixels stay blank (nothing is drawn here).</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
			{
				return false;
			}
			Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
			return true;
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;

		public TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public TextAsset(string text)
			: this(System.Text.Encoding.UTF8.GetBytes(text))
		{
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(bytes); }
		}
	}

	public static class Resources
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

		/// <summary>The file for a resource path given without its extension (as in Unity), or null.</summary>
		public static string find(string path)
		{
			string full = Path.Combine(root, path.TrimStart('/'));
			string dir = Path.GetDirectoryName(full);
			if (File.Exists(full))
			{
				return full;
			}
			if (!Directory.Exists(dir))
			{
				return null;
			}
			string[] found = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			Array.Sort(found, StringComparer.Ordinal);
			return (found.Length > 0) ? found[0] : null;
		}

		public static Object Load(string path)
		{
			string file = find(path);
			if (file == null)
			{
				return null;
			}
			string ext = Path.GetExtension(file).ToLowerInvariant();
			return (ext == ".png" || ext == ".jpg") ? Load(path, typeof(Texture2D)) : new TextAsset(File.ReadAllBytes(file));
		}

		/// <summary>An image path without a file gives a blank 1x1 texture (missing art is a blank placeholder).</summary>
		public static Object Load(string path, Type type)
		{
			if (type != typeof(Texture2D))
			{
				return Load(path);
			}
			string file = find(path);
			Texture2D tex = new Texture2D(1, 1);
			if (file != null)
			{
				tex.LoadImage(File.ReadAllBytes(file));
			}
			return tex;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
