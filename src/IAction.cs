/// <summary>
/// Minimal command contract: one parameterless perform method that returns nothing.
/// </summary>
public interface IAction
{
	void perform();
}
