/// <summary>
/// Holds a shared sbyte array and string in static fields.
/// </summary>
public class GetString
{
  public static sbyte[] array;

  public static string strdata;

  public GetString()
  {
  }
}
