
/// <summary>
/// Receives incoming Message objects plus connection success, failure and disconnect notifications.
/// </summary>
public interface IMessageHandler
{
	void onMessage(Message message);

	void onConnectionFail();

	void onDisconnected();

	void onConnectOK();
}
