/*
 * Nine text fields are built from names and stacked 26 pixels apart, shifted up by cmy so the
 * focused field stays in view. Moving focus with the up and down keys or a tap calls focusUpdate,
 * which marks the focused field, sets its clear command on key devices and adjusts cmy. update
 * then places every field from cmy each frame.
 */
namespace Assets.src.screen
{
	/// <summary>
	/// The personal-information form the server asks for with S→C 43. OK sends the fields as C→S
	/// 43 charInfo in their order; back returns to the screen that was showing.
	/// </summary>
	public class RegisterScreen : CScreen, IActionListener
	{
		public sbyte type;

		public TField[] tf;

		private int focus;

		private int cmy;

		private CScreen lastScr;

		public static string[] names = new string[] { "Ngày sinh", "Tháng sinh", "Năm sinh", "Địa chỉ", "Số CMND", "Ngày cấp", "Nơi cấp", "Số điện thoại", "Họ tên" };

		public RegisterScreen(sbyte type)
		{
			this.type = type;
			// There is one field per label, and perform reads tf[0] to tf[8] by position, so the
			// order of names is the order sent.
			this.tf = new TField[RegisterScreen.names.Length];
			for (int i = 0; i < this.tf.Length; i++)
			{
				this.tf[i] = new TField();
				this.tf[i].width = 160;
				this.tf[i].height = 20;
				this.tf[i].name = RegisterScreen.names[i];
				this.tf[i].strInfo = RegisterScreen.names[i];
				// Day, month, year and phone are numbers.
				this.tf[i].setIputType((i < 3 || i == 7) ? TField.INPUT_TYPE_NUMERIC : TField.INPUT_TYPE_ANY);
			}
			this.center = new Command(L.ok(), this, 1, null);
			this.left = new Command(L.back(), this, 2, null);
			this.focusUpdate();
		}

		public override void show()
		{
			// If the screen is shown again while already current, lastScr keeps the earlier screen
			// instead of pointing at itself, so back can still leave.
			if (CCanvas.curScr != this)
			{
				this.lastScr = CCanvas.curScr;
			}
			base.show();
		}

		private void focusUpdate()
		{
			for (int i = 0; i < this.tf.Length; i++)
			{
				this.tf[i].isFocus = i == this.focus;
			}
			if (!CCanvas.isTouch)
			{
				this.right = this.tf[this.focus].cmdClear;
			}
			// Scrolls so the focused field stays above the command bar.
			int y = 30 + this.focus * 26;
			// Suppose the limit CCanvas.h - cmdH - 40 is 150. Focus 8 gives y = 238, so cmy
			// becomes 88 and the field is drawn at 150.
			if (y - this.cmy > CCanvas.h - CScreen.cmdH - 40)
			{
				this.cmy = y - (CCanvas.h - CScreen.cmdH - 40);
			}
			if (y - this.cmy < 30)
			{
				this.cmy = y - 30;
			}
		}

		public override void update()
		{
			for (int i = 0; i < this.tf.Length; i++)
			{
				this.tf[i].x = CCanvas.hw - 80;
				this.tf[i].y = 30 + i * 26 - this.cmy;
				this.tf[i].update();
			}
		}

		public override void keyPressed(int keyCode)
		{
			this.tf[this.focus].keyPressed(keyCode);
			base.keyPressed(keyCode);
		}

		public override void input()
		{
			if (CCanvas.keyPressed[2] || CCanvas.keyPressed[8])
			{
				// Adding Length - 1 steps back by one modulo 9, so up from field 0 wraps to field
				// 8 without a negative remainder.
				this.focus = (this.focus + (CCanvas.keyPressed[2] ? (this.tf.Length - 1) : 1)) % this.tf.Length;
				CCanvas.clearKeyPressed();
				this.focusUpdate();
			}
			if (CCanvas.isPointerJustRelease)
			{
				for (int i = 0; i < this.tf.Length; i++)
				{
					// The tap is tested against the positions set by the last update, which
					// already include cmy.
					if (CCanvas.isPointerHoldIn(this.tf[i].x, this.tf[i].y, this.tf[i].width, this.tf[i].height))
					{
						this.focus = i;
						this.focusUpdate();
					}
				}
			}
			base.input();
		}

		public override void paint(mGraphics g)
		{
			g.setColor(0);
			g.fillRect(0, 0, CCanvas.w, CCanvas.h, false);
			mFont.tahoma_7b_white.drawString(g, L.information(), CCanvas.hw, 10, mFont.CENTER);
			for (int i = 0; i < this.tf.Length; i++)
			{
				mFont.tahoma_7_white.drawString(g, RegisterScreen.names[i], this.tf[i].x - 5, this.tf[i].y + 5, mFont.RIGHT);
				this.tf[i].paint(g);
			}
			base.paint(g);
		}

		public void perform(int idAction, object p)
		{
			if (idAction == 1)
			{
				GameService.gI().charInfo(this.tf[0].getText(), this.tf[1].getText(), this.tf[2].getText(), this.tf[3].getText(), this.tf[4].getText(), this.tf[5].getText(), this.tf[6].getText(), this.tf[7].getText(), this.tf[8].getText());
			}
			// This runs after both OK and back. With no earlier screen recorded, this screen stays
			// shown.
			if (this.lastScr != null)
			{
				this.lastScr.show();
			}
		}
	}
}
