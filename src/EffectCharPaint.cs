/// <summary>
/// An effect painted on a character; GameScr only declares a list of them (GameScr.efs) and
/// nothing fills or reads it, so it holds nothing.
/// </summary>
public class EffectCharPaint
{
}
