/// <summary>
/// An SMS the game offers to send (action 1000 of MessageHandler takes one); sending needs the
/// phone, so nothing is sent.
/// </summary>
public class mySMS
{
}
