/// <summary>
/// Contract that dispatches an integer action id along with an untyped object payload.
/// </summary>
public interface IActionListener
{
	void perform(int idAction, object p);
}
