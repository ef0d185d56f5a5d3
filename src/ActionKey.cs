/// <summary>
/// Callback type that receives an integer key code and returns nothing.
/// </summary>
public delegate void ActionKey(int keyCode);
