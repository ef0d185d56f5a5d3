// Stand-in for the game server (not the real server): rooms and battles (protocol.md §4.1–4.4).
using System;
using System.Collections.Generic;

public class Room
{
	public int id;
}

public static partial class Handler
{
	public static void initRooms(GameServer sv)
	{
	}

	public static void leaveRoom(GameServer sv, Conn c)
	{
	}

	private static void townMore(GameServer sv, Conn c, Msg m, int sub)
	{
	}

	private static void other(GameServer sv, Conn c, Msg m)
	{
	}
}
