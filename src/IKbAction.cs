/// <summary>
/// Callback contract that receives a text string through one perform method.
/// </summary>
public interface IKbAction
{
	void perform(string text);
}
