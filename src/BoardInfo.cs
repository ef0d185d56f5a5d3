/// <summary>Thông tin 1 bàn trong board (boardID, nPlayer, maxPlayer, isPass, money, isPlaying, name, mode).</summary>
public class BoardInfo
{
    /// <summary>
    /// These sbyte fields keep values only within -128..127.
    /// </summary>
    public sbyte boardID, nPlayer, maxPlayer;
    public bool isPass;
    public int money;
    public bool isPlaying;
    public string name;
    public sbyte mode;
}
