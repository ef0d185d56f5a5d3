/// <summary>
/// Callback contract that receives a text result as a single string argument.
/// </summary>
internal interface HTTPHandler
{
	void onGetText(string s);
}
