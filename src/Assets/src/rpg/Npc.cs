/*
 * Represents a non-player character. The constructor sets position and body parts, plus a fixed
 * display name picked by npcId. update advances the standing frames before the base update. paint
 * draws the body and name, plus a bobbing hand when the local player targets this NPC. isClickNPC
 * hit-tests a 20 by 40 box reaching up from (x, y); on a hit, it makes this NPC the local player's
 * focus and target.
 */
using Assets.src.player;

namespace Assets.src.rpg
{
	public class Npc : CPlayer
	{
		public const sbyte BINH_KHI = 0;

		public const sbyte PHONG_CU = 1;

		public const sbyte TRANG_SUC = 2;

		public const sbyte DUOC_PHAM = 3;

		public const sbyte TAP_HOA = 4;

		public const sbyte THU_KHO = 5;

		public const sbyte DA_LUYEN = 6;

		public NpcTemplate template;

		public int npcId;

		public int templateId;

		public static NpcTemplate[] arrNpcTemplate;

		public int sys;

		public bool isHide;

		public int avatar;

		private int dyEff;

		private int nhun;

		public bool isFocus = true;

		/// <summary>
		/// Only npcId 0 to 6 get a built-in name; other ids leave name unset. template is not
		/// assigned here, and paintHead requires it.
		/// </summary>
		public Npc(int npcId, int status, int cx, int cy, int templateId, int avatar, short head1, short body1, short leg1)
		{
			this.npcId = npcId;
			this.avatar = avatar;
			CRes.outz("npc avatar= " + this.avatar.ToString());
			this.x = cx;
			this.y = cy;
			this.templateId = templateId;
			switch (npcId)
			{
			case 0:
				this.name = "Quân nhu";
				break;
			case 1:
				this.name = "Tình báo";
				break;
			case 2:
				this.name = "Đội trưởng";
				break;
			case 3:
				this.name = "Đại úy";
				break;
			case 4:
				this.name = "Tiến sĩ";
				break;
			case 5:
				this.name = "Thủ quỹ";
				break;
			case 6:
				this.name = "Gián điệp";
				break;
			}
			this.head = head1;
			this.body = body1;
			this.leg = leg1;
			this.wp = -1;
		}

		public static void clearEffTask()
		{
		}

		public virtual void update()
		{
			this.updateFrameStand();
			base.update();
		}

		/// <summary>
		/// Draws the head at the screen's top-right corner, subtracting the graphics translation so
		/// it stays fixed on screen. The part comes from CharInfo[cf], and when look is not 0 it is
		/// drawn with transform 2.
		/// </summary>
		public void paintHead(mGraphics g)
		{
			Part part = CCanvas.parts[this.template.headId];
			if (this.look == 0)
			{
				SmallImage.drawSmallImage(g, part.pi[CPlayer.CharInfo[this.cf][0][0]].id, CCanvas.w - 31 - g.getTranslateX(), 2 - g.getTranslateY(), 0, 0, false);
			}
			else
			{
				SmallImage.drawSmallImage(g, part.pi[CPlayer.CharInfo[this.cf][0][0]].id, CCanvas.w - 31 - g.getTranslateX(), 2 - g.getTranslateY(), 2, 24, false);
			}
		}

		/// <summary>
		/// On a hit, charFocus is cleared so the NPC becomes the sole focus.
		/// </summary>
		public bool isClickNPC(int x1, int y1)
		{
			bool result;
			if (CRes.inRect(x1, y1, this.x - 10, this.y - 40, 20, 40))
			{
				PM.getMyPlayer2().charFocus = null;
				PM.getMyPlayer2().npcFocus = this;
				PM.getMyPlayer2().target = this.npcId;
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// A targeted NPC's name is raised from 45 to 65 px above y to clear the hand drawn at y -
		/// 60 + PM.nhun. The hand still shows when the NPC is hidden.
		/// </summary>
		public virtual void paint(mGraphics g)
		{
			bool isTargeted = false;
			if (PM.getMyPlayer2() == null)
			{
				return;
			}
			if (PM.getMyPlayer2().npcFocus != null && PM.getMyPlayer2().target != -1 && PM.getMyPlayer2().target == this.npcId)
			{
				isTargeted = true;
				g.drawImage(GameScr.imgHandThang, this.x, this.y - 60 + PM.nhun, 3, false);
			}
			if (!this.isHide)
			{
				this.paintBody(g, this.x, this.y);
				if (isTargeted)
				{
					mFont.tahoma_7_white.drawString(g, this.name, this.x, this.y - 65 - mFont.tahoma_7.getHeight(), mFont.CENTER, mFont.tahoma_7);
				}
				else
				{
					mFont.tahoma_7_white.drawString(g, this.name, this.x, this.y - 45 - mFont.tahoma_7.getHeight(), mFont.CENTER, mFont.tahoma_7);
				}
			}
		}

		public void hide()
		{
		}
	}
}
