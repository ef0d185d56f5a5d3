/// <summary>
/// One row of the room list (S→C -28): a board of a room, an area header (id -1, name only), the
/// search row or a "Tạo khu vực" row (boardID -1: ask for an empty board of level lv).
/// playerMax is the text "players/max".
/// </summary>
public class RoomInfo
{
	public sbyte id;

	public sbyte boardID;

	public sbyte mapID;

	public string name;

	public int money;

	public sbyte lv;

	public string playerMax = string.Empty;
}
