/*
 * Wraps Unity's on-screen keyboard and keeps at most one wrapper as the static current instance.
 * Open maps the requested type, deactivates and drops any previous keyboard, then opens a new one
 * with null text and caption replaced by empty strings.
 */
using UnityEngine;
using UnityEngine.Scripting;

public class TouchScreenKeyboard
{
	private readonly global::UnityEngine.TouchScreenKeyboard keyboard;

	private static TouchScreenKeyboard current;

	public static bool hideInput
	{
		get
		{
			return global::UnityEngine.TouchScreenKeyboard.hideInput;
		}
		set
		{
			global::UnityEngine.TouchScreenKeyboard.hideInput = value;
		}
	}

	public static bool visible
	{
		get
		{
			return global::UnityEngine.TouchScreenKeyboard.visible;
		}
	}
	public bool done
	{
		get
		{
			return keyboard.status == global::UnityEngine.TouchScreenKeyboard.Status.Done;
		}
	}

	public bool active
	{
		get
		{
			return keyboard.active;
		}
		set
		{
			keyboard.active = value;
		}
	}

	public string text
	{
		get
		{
			return keyboard.text;
		}
		set
		{
			// Null assignments become empty text.
			keyboard.text = ((value != null) ? value : string.Empty);
		}
	}

	private TouchScreenKeyboard(global::UnityEngine.TouchScreenKeyboard keyboard)
	{
		this.keyboard = keyboard;
	}

	public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType requestedType, bool autocorrection, bool multiline, bool secure, bool alert, string caption)
	{
		// When the platform has no touch keyboard, returns null and leaves any current keyboard
		// untouched.
		if (!global::UnityEngine.TouchScreenKeyboard.isSupported)
		{
			return null;
		}
		global::UnityEngine.TouchScreenKeyboardType keyboardType = global::UnityEngine.TouchScreenKeyboardType.Default;
		// Only ASCIICapable and NumberPad are mapped; every other requested type opens Unity's
		// default keyboard.
		if (requestedType == TouchScreenKeyboardType.ASCIICapable)
		{
			keyboardType = global::UnityEngine.TouchScreenKeyboardType.ASCIICapable;
		}
		else if (requestedType == TouchScreenKeyboardType.NumberPad)
		{
			keyboardType = global::UnityEngine.TouchScreenKeyboardType.NumberPad;
		}
		Clear();
		global::UnityEngine.TouchScreenKeyboard touchScreenKeyboard = global::UnityEngine.TouchScreenKeyboard.Open((text != null) ? text : string.Empty, keyboardType, autocorrection, multiline, secure, alert, (caption != null) ? caption : string.Empty);
		// A null from Unity leaves current null, so callers must check the result.
		current = ((touchScreenKeyboard != null) ? new TouchScreenKeyboard(touchScreenKeyboard) : null);
		return current;
	}

	public static void Clear()
	{
		if (current != null)
		{
			// Deactivating hides the old native keyboard before its reference is dropped.
			current.active = false;
		}
		current = null;
	}
}
