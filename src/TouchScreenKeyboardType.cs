/// <summary>
/// Three keyboard layout choices with the fixed numeric values zero, one and two.
/// </summary>
public enum TouchScreenKeyboardType
{
	Default = 0,
	ASCIICapable = 1,
	NumberPad = 2
}
