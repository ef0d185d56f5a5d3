extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Runs jobs as a user would: the server stand-in in-process on a free loopback port, and stubs/Player
/// (built beside the tests) as a process fed a script. Each Player gets its own stored records.
/// </summary>
public class Jobs : IDisposable
{
	public server::GameServer sv = new server::GameServer();

	public StringWriter log = new StringWriter();

	public int port;

	public Jobs()
	{
		sv.log = TextWriter.Synchronized(log);
		port = sv.Start(FreePort());
	}

	public void Dispose()
	{
		sv.Stop();
	}

	/// <summary>What the server printed so far, one line per message in and out (read under the writer's lock).</summary>
	public string Log
	{
		get
		{
			lock (sv.log)
			{
				return log.ToString();
			}
		}
	}

	/// <summary>Runs one Player per script at once against this server; returns what each printed.</summary>
	public string[] Play(params string[] scripts)
	{
		return scripts.Select(s => Task.Run(() => Player("Local:127.0.0.1:" + port + ":0", s))).ToArray().Select(t => t.Result).ToArray();
	}

	/// <summary>A script: a new guest ("Chơi mới" on the server screen) makes a character of that name and enters the town.</summary>
	public static string Town(string name)
	{
		return "wait 6\ntap 432 300\nwait 4\ntap 474 170\ntype " + name + "\ntap 438 504\nwait 6\n";
	}

	/// <summary>A new directory for a Player's stored records (give the same one to see them kept).</summary>
	public static string DataDir()
	{
		return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	}

	/// <summary>Runs stubs/Player (with its arguments, e.g. "--phone" or "--size 1440x960") with a script; returns what
	/// its `screen` commands printed.</summary>
	public static string Player(string serverList, string script, string dataDir = null, string args = "")
	{
		ProcessStartInfo si = new ProcessStartInfo("dotnet", "Player.dll " + args)
		{
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true
		};
		si.Environment["PERSISTENT_DATA_PATH"] = dataDir ?? DataDir();
		si.Environment["SERVER_LIST"] = serverList;
		using Process p = Process.Start(si);
		p.ErrorDataReceived += (s, e) => { };
		p.BeginErrorReadLine();
		p.StandardInput.Write(script.Replace("\r", string.Empty) + "\nquit\n");
		p.StandardInput.Close();
		Task<string> output = p.StandardOutput.ReadToEndAsync();
		bool exited = p.WaitForExit(120000);
		if (!exited)
		{
			p.Kill(true);
		}
		Assert.True(exited, "the Player did not end: " + output.Result);
		return output.Result;
	}

	/// <summary>A loopback port where nothing listens, below 32768: the client keeps ports as shorts.</summary>
	public static int FreePort()
	{
		for (int port = 20000 + Random.Shared.Next(10000); ; port++)
		{
			try
			{
				TcpListener l = new TcpListener(IPAddress.Loopback, port);
				l.Start();
				l.Stop();
				return port;
			}
			catch (SocketException)
			{
			}
		}
	}
}
