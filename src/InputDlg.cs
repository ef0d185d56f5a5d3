/*
 * Bottom-of-screen input dialog with one text field, or two fields when setPayment is used. The
 * constructor and initChatTextField give tfInput the same layout, then setInfo or setPayment fills
 * in the prompt, input type and OK and back commands before show makes it the current dialog.
 * update, keyPress and paint all treat tfInput2 as optional, and null means single-field mode. On
 * touch screens everything sits 15 px higher and the commands get fixed positions under the field.
 */
using System;
using UnityEngine;

public class InputDlg : Dialog
{
	public InputDlg()
	{
		this.dis = (CCanvas.isTouch ? 15 : 0);
		this.tfInput = new TField();
		this.tfInput.width = CCanvas.w - 70;
		if (this.tfInput.width > 300)
		{
			this.tfInput.width = 300;
		}
		// Subtraction binds tighter than the shift, so this centres the field: with w 320 the
		// width is 250 and x is 35.
		this.tfInput.x = CCanvas.w - this.tfInput.width >> 1;
		this.tfInput.y = CCanvas.h - CScreen.ITEM_HEIGHT - 58 - this.dis;
		this.tfInput.height = CScreen.ITEM_HEIGHT + 2;
		this.tfInput.isFocus = true;
		this.tfInput.cmdClear.x = CCanvas.w / 2 + 5;
		this.tfInput.cmdClear.y = this.tfInput.y + 40;
		// Without touch, the clear command is the right soft key.
		if (!CCanvas.isTouch)
		{
			this.right = this.tfInput.cmdClear;
		}
	}

	/// <summary>
	/// Repeats the constructor's layout on a fresh TField, discarding any text and second field set
	/// up before.
	/// </summary>
	public void initChatTextField()
	{
		this.dis = (CCanvas.isTouch ? 15 : 0);
		this.tfInput = new TField();
		this.tfInput.width = CCanvas.w - 70;
		if (this.tfInput.width > 300)
		{
			this.tfInput.width = 300;
		}
		this.tfInput.x = CCanvas.w - this.tfInput.width >> 1;
		this.tfInput.y = CCanvas.h - CScreen.ITEM_HEIGHT - 58 - this.dis;
		this.tfInput.height = CScreen.ITEM_HEIGHT + 2;
		this.tfInput.isFocus = true;
		this.tfInput.cmdClear.x = CCanvas.w / 2 + 5;
		this.tfInput.cmdClear.y = this.tfInput.y + 40;
		if (!CCanvas.isTouch)
		{
			this.right = this.tfInput.cmdClear;
		}
	}

	public void setPayment(string info, Command ok, Command back)
	{
		this.tfInput.name = "Mã thẻ";
		this.tfInput.setText(string.Empty);
		this.tfInput.setIputType(TField.INPUT_TYPE_NUMERIC);
		this.tfInput2 = new TField();
		this.tfInput2.name = "Số seri";
		// Labelled second field placed 30 px above the first; focus starts on it, and the first is
		// numeric only while this one is alphanumeric.
		this.tfInput2.setIputType(TField.INPUT_ALPHA_NUMBER_ONLY);
		this.tfInput2.width = this.tfInput.width;
		this.tfInput2.height = this.tfInput.height;
		this.tfInput2.x = this.tfInput.x;
		this.tfInput2.y = this.tfInput.y - 30;
		this.tfInput2.isFocus = true;
		this.tfInput.isFocus = false;
		this.tfInput2.cmdClear.x = CCanvas.w / 2 + 5;
		this.tfInput2.cmdClear.y = this.tfInput.y + 40;
		this.tfInput.strInfo = "Mã thẻ";
		this.tfInput2.strInfo = "Số seri";
		if (!CCanvas.isTouch)
		{
			this.right = this.tfInput2.cmdClear;
		}
		// An empty back caption is replaced with the localized close text.
		if (back.caption.Equals(string.Empty))
		{
			back.caption = L.close();
		}
		this.info = mFont.tahoma_7b_lightblue.splitFontArray(info, CCanvas.w - 40);
		if (CCanvas.isTouch)
		{
			ok.x = CCanvas.w / 2 - 80;
			ok.y = this.tfInput.y + 40;
			back.x = CCanvas.w / 2 + 5;
			back.y = ok.y;
		}
		this.back = back;
		this.center = ok;
		this.center.caption = "OK";
	}

	public void setInfo(string info, Command ok, Command back, int type)
	{
		// Dropping tfInput2 returns the dialog to single-field mode after a payment setup.
		this.tfInput2 = null;
		this.tfInput.isFocus = true;
		this.tfInput.name = string.Empty;
		this.tfInput.setText(string.Empty);
		this.tfInput.setIputType(type);
		if (back.caption.Equals(string.Empty))
		{
			back.caption = L.close();
		}
		this.info = mFont.tahoma_7b_lightblue.splitFontArray(info, CCanvas.w - 40);
		if (CCanvas.isTouch)
		{
			ok.x = CCanvas.w / 2 - 80;
			ok.y = this.tfInput.y + 40;
			back.x = CCanvas.w / 2 + 5;
			back.y = ok.y;
		}
		this.back = back;
		this.center = ok;
		this.center.caption = "OK";
	}

	public override void paint(mGraphics g)
	{
		// The frame is 65 px tall, or 85 on touch to hold the buttons, plus 30 when a second field
		// is shown.
		CScreen.paintBorderRect2(g, this.tfInput.x - 10, CCanvas.h - 105 - this.dis - ((this.tfInput2 != null) ? 30 : 0), this.tfInput.width + 20, ((!CCanvas.isTouch) ? 65 : 85) + ((this.tfInput2 != null) ? 30 : 0));
		// Prompt lines are centred on h-95 by rising half the line count times the line height,
		// for example 24 px for 4 lines of height 12.
		int firstLineY = CCanvas.h - 45 - 50 - (this.info.Length >> 1) * mFont.tahoma_7b_lightblue.getHeight() - ((this.tfInput2 != null) ? 30 : 0);
		int line = 0;
		int lineY = firstLineY;
		while (line < this.info.Length)
		{
			mFont.tahoma_7b_dark.drawString(g, this.info[line], CCanvas.hw, lineY - this.dis, 2);
			line++;
			lineY += mFont.tahoma_7b_lightblue.getHeight();
		}
		if (this.tfInput2 != null)
		{
			this.tfInput2.paint(g);
		}
		this.tfInput.paint(g);
		base.paint(g);
	}

	public override void keyPress(int keyCode)
	{
		// Keys go to whichever field has focus, then to the base dialog for its commands.
		if (this.tfInput.isFocus)
		{
			this.tfInput.keyPressed(keyCode);
		}
		if (this.tfInput2 != null && this.tfInput2.isFocus)
		{
			this.tfInput2.keyPressed(keyCode);
		}
		base.keyPress(keyCode);
	}

	public override void update()
	{
		if (TouchScreenKeyboard.visible)
		{
			mGraphics.addYWhenOpenKeyBoard = 0;
		}
		// The right command follows tfInput alone: back while it is empty, clear once it has text.
		if (this.tfInput.getText().Equals(string.Empty))
		{
			this.right = this.back;
		}
		else
		{
			this.right = this.tfInput.cmdClear;
		}
		this.tfInput.update();
		if (this.tfInput2 != null)
		{
			// Keys 2 and 8 swap focus between the two fields and are cleared so one press swaps
			// only once.
			if (CCanvas.keyPressed[2])
			{
				CCanvas.keyPressed[2] = false;
				this.tfInput.isFocus = !this.tfInput.isFocus;
				this.tfInput2.isFocus = !this.tfInput2.isFocus;
			}
			else if (CCanvas.keyPressed[8])
			{
				CCanvas.keyPressed[8] = false;
				this.tfInput.isFocus = !this.tfInput.isFocus;
				this.tfInput2.isFocus = !this.tfInput2.isFocus;
			}
			this.tfInput2.update();
		}
		base.update();
	}

	/// <summary>
	/// Clears both fields each time the dialog is shown.
	/// </summary>
	public override void show()
	{
		this.tfInput.clearAllText();
		if (this.tfInput2 != null)
		{
			this.tfInput2.clearAllText();
		}
		CCanvas.currentDialog = this;
	}

	public string[] info;

	public TField tfInput;

	public TField tfInput2;

	public IAction okAction;

	public IAction backAction;

	private int dis;

	private Command back;
}
