using UnityEngine;

namespace Assets.src.rpg
{
	public class CObject
	{
		public CObject()
		{
		}

		public CObject(int x, int y, int w, int h)
		{
			this.set(x, y, w, h);
		}

		public void set(int x, int y, int w, int h)
		{
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
		}

		public void setPos(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public void setSize(int w, int h)
		{
			this.w = w;
			this.h = h;
		}

		/// <summary>
		/// The remainder below 1024 carries over: vx 1536 moves x by 1 then 2; vx -512 moves x by
		/// -1 then 0, since the shift floors and the mask keeps the remainder positive.
		/// </summary>
		public void move()
		{
			this.dx += this.vx;
			this.x += this.dx >> 10;
			this.dx &= 1023;
			this.dy += this.vy;
			this.y += this.dy >> 10;
			this.dy &= 1023;
		}

		public bool collidesWith(CObject other)
		{
			return this.x + this.w > other.x && this.x < other.x + other.w && this.y + this.h > other.y && this.y < other.y + other.h;
		}

		public bool collidesWith(int x1, int y1, int w1, int h1)
		{
			return this.x + this.w > x1 && this.x < x1 + w1 && this.y + this.h > y1 && this.y < y1 + h1;
		}

		/// <summary>
		/// Strict comparisons exclude points on the left and top edges.
		/// </summary>
		public bool collidesWith(int x1, int y1)
		{
			return this.x + this.w > x1 && this.x < x1 && this.y + this.h > y1 && this.y < y1;
		}

		public void process()
		{
		}

		public virtual void paint(mGraphics g)
		{
		}

		public const sbyte FRIENDLY = 1;

		public const sbyte UNFRIENDLY = -1;

		public const sbyte NEUTRAL = 0;

		public static int xView;

		public static int yView;

		public int x;

		public int y;

		public int z;

		public static int z0 = 100;

		public static int vmax = 196;

		public int w;

		public int h;

		public int vx;

		public int vy;

		public bool sleep;

		public bool deleted;

		private int dx;

		private int dy;
	}
}
