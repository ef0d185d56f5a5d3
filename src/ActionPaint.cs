/// <summary>
/// Drawing callback that receives an mGraphics target and integer x and y coordinates.
/// </summary>
public delegate void ActionPaint(mGraphics g, int x, int y);
