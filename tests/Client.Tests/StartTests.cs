using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
		string output = p.StandardOutput.ReadToEnd();
		Assert.True(p.WaitForExit(60000));
		return output;
	}

	[Fact]
	public void SplashThenConnectionFailed()
	{
		// A loopback port where nothing listens: the client's connect during the splash fails.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		string output = RunPlayer("Local:127.0.0.1:" + port + ":0", "wait 3\nscreen\nwait 8\nscreen\nquit\n");
		string[] screens = output.Split("screen: ");
		Assert.Equal(3, screens.Length);
		Assert.StartsWith("SplashScr", screens[1]);
		Assert.Contains("Kết nối thất bại", screens[2]);
	}
}
