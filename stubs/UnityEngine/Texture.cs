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

		/// <summary>One white pixel.</summary>
		public static Texture2D whiteTexture { get; } = new Texture2D(1, 1) { pixels = new Color32[] { new Color32(255, 255, 255, 255) } };

		public Texture2D(int width, int height)
		{
			Resize(width, height);
		}

		/// <summary>
		/// format and mipChain are ignored, and pixels are always kept as Color32, while Unity
		/// stores the texture in the format asked for.
		/// </summary>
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

		/// <summary>
		/// Does nothing here; in Unity, Apply uploads the pixels that were set to the graphics
		/// card.
		/// </summary>
		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}

		/// <summary>Decodes a PNG of 8-bit channels, not interlaced (the game reads terrain land from
		/// pixel alpha); another PNG keeps its size with blank pixels. Not a PNG: false.</summary>
		public bool LoadImage(byte[] data)
		{
			// A JPG fails this check and gives false, while Unity's LoadImage decodes JPG as well.
			if (data == null || data.Length < 29 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
			{
				return false;
			}
			Resize(BE(data, 16), BE(data, 20));
			int bpp = new int[] { 1, 0, 3, 1, 2, 0, 4, 0 }[data[25] & 7];
			if (data[24] != 8 || data[28] != 0 || bpp == 0)
			{
				return true;
			}
			MemoryStream idat = new MemoryStream();
			byte[] plte = new byte[0], trns = new byte[0];
			for (int p = 8; p + 12 <= data.Length; p += 12 + BE(data, p))
			{
				string type = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
				byte[] chunk = data.AsSpan(p + 8, Math.Min(BE(data, p), data.Length - p - 8)).ToArray();
				if (type == "IDAT") idat.Write(chunk, 0, chunk.Length);
				else if (type == "PLTE") plte = chunk;
				else if (type == "tRNS") trns = chunk;
			}
			idat.Position = 0;
			int stride = width * bpp;
			byte[] raw = new byte[height * (stride + 1)];
			using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(idat, System.IO.Compression.CompressionMode.Decompress))
			{
				z.ReadExactly(raw);
			}
			byte[] prev = new byte[stride], cur = new byte[stride];
			for (int y = 0; y < height; y++)
			{
				int filter = raw[y * (stride + 1)];
				for (int i = 0; i < stride; i++)
				{
					int a = (i >= bpp) ? cur[i - bpp] : 0, b = prev[i], c = (i >= bpp) ? prev[i - bpp] : 0;
					int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c);
					int pred = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? ((pa <= pb && pa <= pc) ? a : (pb <= pc) ? b : c) : 0;
					cur[i] = (byte)(raw[y * (stride + 1) + 1 + i] + pred);
				}
				for (int x = 0; x < width; x++)
				{
					int i = x * bpp, k = cur[i] * 3;
					Color32 px = bpp == 4 ? new Color32(cur[i], cur[i + 1], cur[i + 2], cur[i + 3])
						: bpp == 3 ? new Color32(cur[i], cur[i + 1], cur[i + 2], 255)
						: bpp == 2 ? new Color32(cur[i], cur[i], cur[i], cur[i + 1])
						: data[25] == 3 ? new Color32(At(plte, k), At(plte, k + 1), At(plte, k + 2), (cur[i] < trns.Length) ? trns[cur[i]] : (byte)255)
						: new Color32(cur[i], cur[i], cur[i], 255);
					pixels[(height - 1 - y) * width + x] = px;
				}
				byte[] t = prev;
				prev = cur;
				cur = t;
			}
			return true;
		}

		private static int BE(byte[] d, int i)
		{
			return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
		}

		private static byte At(byte[] d, int i)
		{
			return (i < d.Length) ? d[i] : (byte)0;
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;

		public TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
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
			// Unity's Resources.Load returns null for a path with no asset; this always returns a
			// texture.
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

		/// <summary>
		/// Frees nothing here; in Unity, it unloads unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}
	}
}
