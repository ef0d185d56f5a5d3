// Stand-in for the game server (not the real server): a console program on 127.0.0.1, port from the first
// argument (default 19150); each line typed on standard input is a command (notice TEXT, ...), and the end of
// standard input does not stop it.
using System;
using System.Threading;

public static class Program
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 19150;
		GameServer sv = new GameServer();
		port = sv.Start(port);
		Console.WriteLine("server stand-in on 127.0.0.1:" + port);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			sv.command(line);
		}

		Thread.Sleep(Timeout.Infinite);
	}
}
