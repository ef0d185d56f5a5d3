/*
 * Simulates a homing missile. set places it and fixes heading, target and a 100-tick life. Each
 * update turns the heading toward the target, speeds it up, steps its depth z toward the target's
 * and projects a screen point for smoke. paint draws a short line along the heading. Velocities
 * use CRes cos/sin scaled by 1024, hence the >> 10 shifts. sleep marks the shot as finished,
 * either when life runs out or when the target takes the hit.
 */
namespace Assets.src.rpg
{
	public class ShotRPG : CObject
	{
		public const sbyte TYPE_MISSILE = 0;

		private CPlayer target;

		public static int xView;

		public static int yView;

		private int angle;

		private int v;

		private int va;

		private int tx;

		private int ty;

		private int type;

		private bool sleep;

		private int direction;

		private int life;

		public int power;

		/// <summary>
		/// Only type 0 sets power (3). direction changes only for headings of exactly 0, 90, 180 or
		/// 270.
		/// </summary>
		public void set(sbyte type, int x, int y, int angle, CPlayer target)
		{
			this.x = x;
			this.y = y;
			this.type = (int)type;
			this.target = target;
			this.angle = angle;
			this.vx = 0;
			this.vy = 0;
			this.va = 0;
			this.life = 100;
			this.z = 0;
			this.w = 5;
			this.h = 5;
			if (type == 0)
			{
				this.va = 0;
				this.power = 3;
			}
			this.vx = this.va * CRes.cos(angle) >> 10;
			this.vy = this.va * CRes.sin(angle) >> 10;
			switch (angle)
			{
			case 0:
				this.direction = 3;
				break;
			case 90:
				this.direction = 1;
				break;
			case 180:
				this.direction = 2;
				break;
			case 270:
				this.direction = 0;
				break;
			}
			this.sleep = false;
		}

		public void update()
		{
			if (this.life <= 0)
			{
				this.sleep = true;
				return;
			}
			if (this.type == 0)
			{
				if (this.target != null)
				{
					int dx = this.target.x + (this.target.w >> 1) - this.x;
					int dy = this.target.y - 17 + (this.target.h >> 1) - this.y;
					int targetAngle = CRes.angle(dx, dy);
					// Steers when the target is within 90 degrees of the heading or more than 64
					// px away (64² = 4096), turning 15 degrees the shorter way. For example,
					// heading 350 and target 10 give a difference of -340, below -180, so the
					// angle goes to 365 through fixangle.
					if (Math.abs(targetAngle - this.angle) < 90 || dx * dx + dy * dy > 4096)
					{
						if (Math.abs(targetAngle - this.angle) < 15)
						{
							this.angle = targetAngle;
						}
						else if (targetAngle - this.angle >= 0 && targetAngle - this.angle < 180 || targetAngle - this.angle < -180)
						{
							this.angle = CRes.fixangle(this.angle + 15);
						}
						else
						{
							this.angle = CRes.fixangle(this.angle - 15);
						}
					}
					// va grows by 1024 per tick until it reaches 8192.
					if (this.va < 8192)
					{
						this.va += 1024;
					}
					this.vx = this.va * CRes.cos(this.angle) >> 10;
					this.vy = this.va * CRes.sin(this.angle) >> 10;
					if (this.z < this.target.z)
					{
						this.z++;
					}
					if (this.z > this.target.z)
					{
						this.z--;
					}
					// The screen point is pushed away from the view center in proportion to z /
					// z0.
					this.tx = (this.x - ShotRPG.xView) * this.z / CObject.z0 + this.x;
					this.ty = (this.y - ShotRPG.yView) * this.z / CObject.z0 + this.y;
					if (CCanvas.gameTick % 3 == 0)
					{
						GameScr.sm.addSmoke(this.tx, this.ty, 1);
					}
					// A hit is checked only at equal depth, and it ends the shot only if beHurt
					// reports it.
					if (this.z == this.target.z && this.target.beHurt(this))
					{
						this.sleep = true;
					}
				}
			}
			// move runs even without a target; life counts down from 100.
			this.move();
			if (this.life > 0)
			{
				this.life--;
			}
		}

		/// <summary>
		/// Draws a white (16777215 = 0xFFFFFF) line of length 5 from the projected point along the
		/// heading.
		/// </summary>
		public void paint(mGraphics g)
		{
			if (this.type == 0)
			{
				this.tx = (this.x - ShotRPG.xView) * this.z / CObject.z0 + this.x;
				this.ty = (this.y - ShotRPG.yView) * this.z / CObject.z0 + this.y;
				int x = this.tx + (5 * CRes.cos(this.angle) >> 10);
				int y = this.ty + (5 * CRes.sin(this.angle) >> 10);
				MyVector myVector = new MyVector();
				g.drawLine(this.tx, this.ty, x, y, 16777215, ref myVector);
			}
		}
	}
}
