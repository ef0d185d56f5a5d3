// Stand-in for the Unity engine: the on-screen keyboard. There is none here (isSupported is false); an opened
// keyboard is a plain object whose text, active and status the host or a test may set.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress
	}

	public class TouchScreenKeyboard
	{
		public enum Status
		{
			Visible,
			Done,
			Canceled,
			LostFocus
		}

		public static bool isSupported;
		public static bool visible;
		public static bool hideInput;

		public string text;
		public bool active;
		public Status status;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.text = text;
			k.active = true;
			return k;
		}
	}
}
