using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start class. The host creates it and calls Start once, then Update and OnGUI every frame,
/// all on the one main thread: messages read by the network threads are queued and handled in
/// Update.
/// </summary>
public class Main : MonoBehaviour
{
	public static Main main;

	public static string res = "res";

	public static bool isPC = true;

	public static bool isWindowsPhone;

	public static int FPS = 30;

	public static string mainThreadName = "Main";

	public static int numberQuit;

	public static sbyte clientType = (sbyte)mSystem.clientType;

	private mGraphics g = new mGraphics();

	public void Start()
	{
		Main.main = this;
		Main.isPC = !Application.isMobilePlatform;
		Thread.CurrentThread.Name = Main.mainThreadName;
		Application.targetFrameRate = Main.FPS;
		// Game pixels are screen pixels divided by the zoom level: the short side keeps about 320.
		mGraphics.zoomLevel = System.Math.Max(1, System.Math.Min(4, System.Math.Min(Screen.width, Screen.height) / 320));
		// SERVER_LIST (the form of linkDefault, e.g. "Local:127.0.0.1:19150:0") replaces the
		// address list written in the code; ServerListScreen reads it when the splash loads.
		string list = Environment.GetEnvironmentVariable("SERVER_LIST");
		if (!string.IsNullOrEmpty(list))
		{
			ServerListScreen.linkDefault = list;
		}
		Session_ME.gI().setHandler(MessageHandler.gI());
		GameService.gI().setSession(Session_ME.gI());
		MessageHandler.gI().setGameLogicHandler(GameLogicHandler.gI());
		MyMidlet.instance = new MyMidlet();
		MotherCanvas.instance = new MotherCanvas();
		new CCanvas();
	}

	public void Update()
	{
		Session_ME.update();
		MotherCanvas.instance.tCanvas.update();
	}

	public void OnGUI()
	{
		CCanvas canvas = MotherCanvas.instance.tCanvas;
		Event e = Event.current;
		int x = (int)e.mousePosition.x / mGraphics.zoomLevel;
		int y = (int)e.mousePosition.y / mGraphics.zoomLevel;
		switch (e.type)
		{
		case EventType.KeyDown:
		{
			// The back button (Escape on a PC) asks whether to quit.
			if (e.keyCode == KeyCode.Escape)
			{
				CCanvas.checkBackButton();
				break;
			}
			int key = (e.keyCode != KeyCode.None) ? Main.mapKey(e.keyCode) : e.character;
			if (key != 0)
			{
				canvas.keyPressedz(key);
			}
			break;
		}
		case EventType.KeyUp:
		{
			int key = (e.keyCode != KeyCode.None) ? Main.mapKey(e.keyCode) : e.character;
			if (key != 0)
			{
				canvas.keyReleasedz(key);
			}
			break;
		}
		// The game's own keyboard, while open, takes the touches that fall on it.
		case EventType.MouseDown:
			if (!VKeyboard.onDown(x, y))
			{
				canvas.pointerPressed(x, y);
			}
			break;
		case EventType.MouseDrag:
			if (!VKeyboard.onMove(x, y))
			{
				canvas.pointerDragged(x, y);
			}
			break;
		case EventType.MouseUp:
			if (!VKeyboard.onUp(x, y))
			{
				canvas.pointerReleased(x, y);
			}
			break;
		case EventType.MouseMove:
			canvas.pointerMouse(x, y);
			break;
		case EventType.Repaint:
			canvas.paint(g);
			break;
		}
	}

	/// <summary>
	/// Keys as the phone codes CCanvas.mapKeyPress reads: arrows -1..-4, fire -5, soft keys -6 and
	/// -7, clear -8; digits, letters, space, '*' and '#' as their character codes.
	/// </summary>
	private static int mapKey(KeyCode k)
	{
		switch (k)
		{
		case KeyCode.UpArrow:
			return -1;
		case KeyCode.DownArrow:
			return -2;
		case KeyCode.LeftArrow:
			return -3;
		case KeyCode.RightArrow:
			return -4;
		case KeyCode.Return:
		case KeyCode.KeypadEnter:
			return -5;
		case KeyCode.F1:
			return -6;
		case KeyCode.F2:
			return -7;
		case KeyCode.Backspace:
			return -8;
		case KeyCode.Space:
			return 32;
		case KeyCode.Asterisk:
		case KeyCode.KeypadMultiply:
			return 42;
		case KeyCode.Hash:
			return 35;
		}
		if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9)
		{
			return k - KeyCode.Alpha0 + 48;
		}
		if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9)
		{
			return k - KeyCode.Keypad0 + 48;
		}
		if (k >= KeyCode.A && k <= KeyCode.Z)
		{
			return k - KeyCode.A + 97;
		}
		return 0;
	}

	public static void exit()
	{
		Environment.Exit(0);
	}

	public static void closeKeyBoard()
	{
		TouchScreenKeyboard.Clear();
	}

	/// <summary>
	/// Wipes the stored records (CCanvas does it once for each client version).
	/// </summary>
	public void doClearRMS()
	{
		Rms.delRMS();
	}
}
