/// <summary>
/// Plain record of a short id and two signed-byte values, dx and dy.
/// </summary>
public class PartImage
{
    public PartImage()
    {
    }

    public short id;
    public sbyte dx;
    public sbyte dy;
}
