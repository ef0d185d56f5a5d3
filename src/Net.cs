using System;
using System.Net.Http;
using System.Threading;

/// <summary>
/// HTTP requests made off the frame loop.
/// </summary>
public class Net
{
	private static HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

	/// <summary>
	/// Fetches url on a background thread, then hands the text of the reply (null when the request
	/// failed) to callback as its p and performs it. A null callback only makes the request.
	/// </summary>
	public static void connectHTTP(string url, Command callback)
	{
		new Thread(() =>
		{
			string response = null;
			try
			{
				response = http.GetStringAsync(url).Result;
			}
			catch (Exception e)
			{
				Cout.LogError("connectHTTP " + url + ": " + e.Message);
			}
			if (callback != null)
			{
				callback.p = response;
				callback.performAction();
			}
		}).Start();
	}
}
