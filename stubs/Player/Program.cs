// Stand-in for the Unity player (the host's part): creates the start class Main, calls Start, then runs
// Update and OnGUI frames at the game's rate, and feeds them input read from standard input, one command a line:
//   key NAME [S] a Unity KeyCode name (e.g. Return, UpArrow, F1, A): key down, then key up on the next frame,
//                or after S seconds held
//   type TEXT    one character event per character
//   tap X Y      pointer down, then up on the next frame, at X,Y (screen pixels, y down)
//   wait SECONDS run frames for that long
//   screen       print the current screen's class, the open dialog, each text drawn in the last frame, then each
//                texture: "image X,Y WxH TWxTH #N" (screen box, texture size, texture number) or, for a tinted
//                1x1 texture, "fill X,Y WxH #RRGGBB"
//   quit         end (so does the end of standard input)
// Arguments: --size WIDTHxHEIGHT (default 960x640); --phone runs as a phone (Application.isMobilePlatform).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	private static global::Main main;

	private static readonly Queue<Event> events = new Queue<Event>();

	private static string lastError;

	public static void Main(string[] args)
	{
		Console.OutputEncoding = new UTF8Encoding(false);
		// Runs here talk to this machine: the server stand-in's default address unless SERVER_LIST says otherwise.
		if (Environment.GetEnvironmentVariable("SERVER_LIST") == null)
		{
			Environment.SetEnvironmentVariable("SERVER_LIST", "Local:127.0.0.1:19150:0");
		}
		Application.isMobilePlatform = Array.IndexOf(args, "--phone") >= 0;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--size")
			{
				string[] wh = args[i + 1].Split('x');
				Screen.width = int.Parse(wh[0]);
				Screen.height = int.Parse(wh[1]);
			}
		}
		BlockingCollection<string> commands = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				commands.Add(line);
			}
			commands.Add("quit");
		});
		reader.IsBackground = true;
		reader.Start();

		main = new global::Main();
		Run(main.Start);
		Stopwatch clock = Stopwatch.StartNew();
		double next = 0;
		int waitFrames = 0;
		while (true)
		{
			// A command is taken only once the input of the one before has been given and its wait run.
			while (waitFrames == 0 && events.Count == 0 && commands.TryTake(out string line))
			{
				waitFrames = Command(line.Trim());
			}
			Frame();
			if (waitFrames > 0)
			{
				waitFrames--;
			}
			next += 1000.0 / global::Main.FPS;
			int sleep = (int)(next - clock.Elapsed.TotalMilliseconds);
			if (sleep > 0)
			{
				Thread.Sleep(sleep);
			}
		}
	}

	/// <summary>Runs one command; returns the number of frames to run before the next.</summary>
	private static int Command(string line)
	{
		string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
		{
			return 0;
		}
		string arg = (w.Length > 1) ? w[1] : string.Empty;
		switch (w[0])
		{
		case "key":
			string[] ks = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (ks.Length > 0 && Enum.TryParse(ks[0], true, out KeyCode k))
			{
				events.Enqueue(new Event { type = EventType.KeyDown, keyCode = k });
				int held = (ks.Length > 1) ? (int)(double.Parse(ks[1], System.Globalization.CultureInfo.InvariantCulture) * global::Main.FPS) : 0;
				for (int i = 0; i < held; i++)
				{
					events.Enqueue(null);
				}
				events.Enqueue(new Event { type = EventType.KeyUp, keyCode = k });
			}
			else
			{
				Console.WriteLine("unknown key " + arg);
			}
			break;
		case "type":
			foreach (char c in arg)
			{
				events.Enqueue(new Event { type = EventType.KeyDown, character = c });
				events.Enqueue(new Event { type = EventType.KeyUp, character = c });
			}
			break;
		case "tap":
		{
			string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Vector2 p = new Vector2(int.Parse(xy[0]), int.Parse(xy[1]));
			events.Enqueue(new Event { type = EventType.MouseDown, mousePosition = p });
			events.Enqueue(new Event { type = EventType.MouseUp, mousePosition = p });
			break;
		}
		case "wait":
			return (int)(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * global::Main.FPS);
		case "screen":
			PrintScreen();
			break;
		case "quit":
			Environment.Exit(0);
			break;
		default:
			Console.WriteLine("unknown command " + line);
			break;
		}
		return 0;
	}

	/// <summary>One frame as Unity runs it: Update, then OnGUI for one input event, then OnGUI to repaint.</summary>
	private static void Frame()
	{
		Time.frameCount++;
		Time.deltaTime = 1f / global::Main.FPS;
		Time.time += Time.deltaTime;
		Time.realtimeSinceStartup = Time.time;
		Run(main.Update);
		Event e = (events.Count > 0) ? events.Dequeue() : null;
		if (e != null)
		{
			Event.current = e;
			Run(main.OnGUI);
		}
		GUI.drawnTexts.Clear();
		GUI.drawnImages.Clear();
		Event.current = new Event { type = EventType.Repaint };
		Run(main.OnGUI);
	}

	private static void PrintScreen()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("screen: ").Append(Name(CCanvas.curScr)).Append('\n');
		sb.Append("dialog: ").Append(Name(CCanvas.currentDialog)).Append('\n');
		foreach ((float x, float y, string text) t in GUI.drawnTexts)
		{
			sb.Append("text ").Append((int)t.x).Append(',').Append((int)t.y).Append(": ").Append(t.text).Append('\n');
		}
		foreach ((Rect screen, Texture image, Rect texCoords, Color color, Matrix4x4 matrix) d in GUI.drawnImages)
		{
			Color32 c = d.color;
			bool fill = d.image.width == 1 && d.image.height == 1;
			sb.Append(fill ? "fill " : "image ").Append(Round(d.screen.x)).Append(',').Append(Round(d.screen.y)).Append(' ').Append(Round(d.screen.width)).Append('x').Append(Round(d.screen.height));
			sb.Append(fill ? string.Format(" #{0:X2}{1:X2}{2:X2}", c.r, c.g, c.b) : " " + d.image.width + "x" + d.image.height + " #" + d.image.GetInstanceID()).Append('\n');
		}
		sb.Append("end");
		Console.WriteLine(sb.ToString());
	}

	private static int Round(float f)
	{
		return (int)System.Math.Round(f);
	}

	private static string Name(object o)
	{
		return (o == null) ? "none" : o.GetType().Name;
	}

	/// <summary>As Unity does, an exception in a script is logged (to standard error) and the frames go on.</summary>
	private static void Run(Action a)
	{
		try
		{
			a();
		}
		catch (Exception ex)
		{
			string s = ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace;
			if (s != lastError)
			{
				Console.Error.WriteLine(s);
				lastError = s;
			}
		}
	}
}
