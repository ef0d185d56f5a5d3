/// <summary>
/// Holds one integer x and y position pair as public fields.
/// </summary>
public class BullXY
{
    public int x;
    public int y;
}
