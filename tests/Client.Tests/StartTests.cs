using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Runs stubs/Player (built beside the tests) with a script; prints what its `screen` commands show.
	/// </summary>
	public static string RunPlayer(string serverList, string script)
	{
		ProcessStartInfo si = new ProcessStartInfo("dotnet", "Player.dll")
		{
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true
		};
		si.Environment["PERSISTENT_DATA_PATH"] = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		si.Environment["SERVER_LIST"] = serverList;
		using Process p = Process.Start(si);
		p.ErrorDataReceived += (s, e) => { };
		p.BeginErrorReadLine();
		p.StandardInput.Write(script);
		p.StandardInput.Close();
		Task<string> output = p.StandardOutput.ReadToEndAsync();
		bool exited = p.WaitForExit(60000);
		if (!exited)
		{
			p.Kill(true);
		}
		Assert.True(exited, "the Player did not end: " + output.Result);
		return output.Result;
	}

	/// <summary>
	/// A loopback port where nothing listens, below 32768: the client keeps ports as shorts.
	/// </summary>
	public static int FreePort()
	{
		for (int port = 20000 + new Random().Next(10000); ; port++)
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

	[Fact]
	public void SplashThenConnectionFailed()
	{
		string output = RunPlayer("Local:127.0.0.1:" + FreePort() + ":0", "wait 3\nscreen\nwait 8\nscreen\nquit\n");
		string[] screens = output.Split("screen: ");
		Assert.Equal(3, screens.Length);
		Assert.StartsWith("SplashScr", screens[1]);
		Assert.Contains("Kết nối thất bại", screens[2]);
	}
}
