
/// <summary>
/// Sends Message objects and registers the IMessageHandler that receives incoming events.
/// </summary>
public interface ISession
{
	void sendMessage(Message message);

	void setHandler(IMessageHandler messageHandler);
}
