/// <summary>
/// Holds one message with its sender's id, name, and read and reply flags.
/// </summary>
public class MsgInfo
{
    public int fromID;
    public string fromName;
    public string message;
    public bool isRead;
    public bool isReply;
}
