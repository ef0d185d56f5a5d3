/// <summary>
/// One-line text field of the login, register, chat and input dialogs. Keys arrive as key codes:
/// a printable character as its own code, 8 (or -8) as backspace. On touch the text is typed on the
/// system keyboard (editText) where there is one, else on the game's own VKeyboard.
/// </summary>
public class TField : IActionListener
{
	public const int INPUT_TYPE_ANY = 0;

	public const int INPUT_TYPE_NUMERIC = 1;

	public const int INPUT_TYPE_PASSWORD = 2;

	public const int INPUT_ALPHA_NUMBER_ONLY = 3;

	public static int maxTextLength = 500;

	public int x;

	public int y;

	public int width;

	public int height;

	public bool isFocus;

	public bool isPaintCarret = true;

	public string name = string.Empty;

	public string strInfo = string.Empty;

	public bool justReturnFromTextBox;

	public TouchScreenKeyboard editText;

	public Command cmdClear;

	public Command cmdDoneAction;

	private string text = string.Empty;

	private int inputType = INPUT_TYPE_ANY;

	public TField()
	{
		this.cmdClear = new Command(L.delete(), this, 1000, null);
		this.height = CScreen.ITEM_HEIGHT + 2;
	}

	/// <summary>
	/// The field draws with plain rectangles and the shared fonts, so there is nothing of its own to load.
	/// </summary>
	public static void loadImage()
	{
	}

	public string getText()
	{
		return this.text;
	}

	public void setText(string text)
	{
		this.text = string.Empty;
		if (text == null)
		{
			return;
		}
		for (int i = 0; i < text.Length; i++)
		{
			this.typeChar(text[i]);
		}
	}

	public int getIputType()
	{
		return this.inputType;
	}

	public void setIputType(int type)
	{
		this.inputType = type;
	}

	/// <summary>
	/// Deletes the last character.
	/// </summary>
	public void clear()
	{
		if (this.text.Length > 0)
		{
			this.text = this.text.Substring(0, this.text.Length - 1);
		}
	}

	public void clearAllText()
	{
		this.text = string.Empty;
		if (this.editText != null)
		{
			this.editText.text = string.Empty;
		}
	}

	/// <summary>
	/// Appends c when the input type allows it: digits only for a numeric field, letters and digits
	/// only for an alpha-numeric one.
	/// </summary>
	public void typeChar(char c)
	{
		if (c < ' ' || c == '\u007f' || this.text.Length >= TField.maxTextLength)
		{
			return;
		}
		if (this.inputType == INPUT_TYPE_NUMERIC && !char.IsDigit(c))
		{
			return;
		}
		if (this.inputType == INPUT_ALPHA_NUMBER_ONLY && !char.IsLetterOrDigit(c))
		{
			return;
		}
		this.text += c.ToString();
	}

	public bool keyPressed(int keyCode)
	{
		if (!this.isFocus)
		{
			return false;
		}
		if (keyCode == 8 || keyCode == -8)
		{
			this.clear();
			return true;
		}
		if (keyCode >= 32 && keyCode != 127)
		{
			this.typeChar((char)keyCode);
			return true;
		}
		return false;
	}

	public void setFocus(bool isFocus)
	{
		this.isFocus = isFocus;
		if (!isFocus && this.editText != null)
		{
			this.editText.active = false;
			this.editText = null;
		}
	}

	public void setFocusWithKb(bool isFocus)
	{
		this.setFocus(isFocus);
		if (isFocus)
		{
			this.doChangeToTextBox(false);
		}
	}

	/// <summary>
	/// Focuses the field and opens a keyboard on it: the system one, or VKeyboard where the platform
	/// has none and no keys either (not a PC). changeTo is the callers' form only; both values open the
	/// keyboard the same way.
	/// </summary>
	public void doChangeToTextBox(bool changeTo)
	{
		this.isFocus = true;
		this.justReturnFromTextBox = false;
		if (this.editText == null)
		{
			this.editText = TouchScreenKeyboard.Open(this.text, (this.inputType == INPUT_TYPE_NUMERIC) ? TouchScreenKeyboardType.NumberPad : TouchScreenKeyboardType.ASCIICapable, false, false, this.inputType == INPUT_TYPE_PASSWORD, false, this.name);
		}
		if (this.editText == null && !Main.isPC)
		{
			VKeyboard.open(this);
		}
	}

	/// <summary>
	/// Follows the system keyboard: its text is copied in each frame; Done returns to the field
	/// (justReturnFromTextBox) and runs cmdDoneAction. On touch, a tap on the field opens a keyboard,
	/// also when the screen took the press to focus the field (CreateCharScr).
	/// </summary>
	public void update()
	{
		if (this.editText != null)
		{
			this.setText(this.editText.text);
			if (this.editText.done)
			{
				this.editText = null;
				this.justReturnFromTextBox = true;
				if (this.cmdDoneAction != null)
				{
					this.cmdDoneAction.performAction();
				}
			}
			else if (!this.editText.active)
			{
				this.editText = null;
			}
		}
		if (CCanvas.isTouch && (CCanvas.isPointerClick || this.isFocus) && CCanvas.isPointerJustRelease && CCanvas.isPointerHoldIn(this.x, this.y, this.width, this.height) && CCanvas.pxLast >= this.x && CCanvas.pxLast <= this.x + this.width && CCanvas.pyLast >= this.y && CCanvas.pyLast <= this.y + this.height && !VKeyboard.isTarget(this))
		{
			this.doChangeToTextBox(false);
		}
	}

	public void perform(int idAction, object p)
	{
		if (idAction == 1000)
		{
			this.clear();
		}
	}

	public void paint(mGraphics g)
	{
		g.setColor((!this.isFocus) ? 14540253 : 16777215);
		g.fillRect(this.x, this.y, this.width, this.height);
		g.setColor((!this.isFocus) ? 8421504 : 0);
		g.drawRect(this.x, this.y, this.width, this.height);
		int textY = this.y + (this.height - mFont.tahoma_7b_dark.getHeight()) / 2 + 1;
		if (this.text.Length == 0 && !this.isFocus)
		{
			mFont.tahoma_7_grey.drawString(g, this.name, this.x + 4, textY, 0);
			return;
		}
		string shown = (this.inputType != INPUT_TYPE_PASSWORD) ? this.text : new string('*', this.text.Length);
		// Only the tail that fits is drawn, so the caret end of a long text stays in view.
		while (shown.Length > 0 && mFont.tahoma_7b_dark.getWidth(shown) > this.width - 10)
		{
			shown = shown.Substring(1);
		}
		mFont.tahoma_7b_dark.drawString(g, shown, this.x + 4, textY, 0);
		if (this.isFocus && this.isPaintCarret && CCanvas.gameTick / 8 % 2 == 0)
		{
			g.setColor(0);
			g.fillRect(this.x + 5 + mFont.tahoma_7b_dark.getWidth(shown), this.y + 3, 1, this.height - 6);
		}
	}
}
