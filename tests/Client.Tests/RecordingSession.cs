using System.Collections.Generic;

/// <summary>
/// The network session as GameService sees it, keeping each message sent instead of sending it.
/// </summary>
public class RecordingSession : ISession
{
	public List<Message> sent = new List<Message>();

	public void sendMessage(Message message)
	{
		// GameService cleans the message up after sending, so keep a copy of its body.
		sent.Add(new Message(message.command, message.getData()));
	}

	public void setHandler(IMessageHandler messageHandler)
	{
	}
}
