using System;
using UnityEngine;

/// <summary>
/// What differs between the phone platforms: the client type, time, copying, the wait/notify
/// between message handling and the game, the connection events and the ad service.
/// </summary>
public class mSystem
{
	public static int JAVA = 1;

	public static int GOOGLE_PLAY = 2;

	public static int IP_JB = 3;

	public static int IP_APPSTORE = 4;

	public static int WINDOWS_PHONE = 5;

	/// <summary>
	/// JAVA: the server list comes from the stored record, not from an HTTP request.
	/// </summary>
	public static int clientType = JAVA;

	public static bool isIphone;

	public static bool isAppStore;

	public static bool isSmartPhone = true;

	public static bool isDrawRGB = true;

	public static bool disableSound;

	/// <summary>
	/// The colour a crater leaves: fully transparent, so no longer land.
	/// </summary>
	public static int transColor;

	/// <summary>
	/// Lifts the money texts of the panel's bottom bar to its middle.
	/// </summary>
	public static int yMoney = 10;

	public static string publicID;

	public static string strAdmob;

	public static bool loadAdOk;

	public static long currentTimeMillis()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	public static void arraycopy(Array src, int srcPos, Array dest, int destPos, int length)
	{
		Array.Copy(src, srcPos, dest, destPos, length);
	}

	public static void gcc()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	/// <summary>
	/// No device id here: the caller then makes its own guest name.
	/// </summary>
	public static string getIMEI()
	{
		return string.Empty;
	}

	/// <summary>
	/// mSystem draws nothing of its own, so there is nothing to load.
	/// </summary>
	public static void loadImage()
	{
	}

	/// <summary>
	/// Maps are built when their data arrives (MM), so there is nothing to do each frame.
	/// </summary>
	public static void createMap()
	{
	}

	/// <summary>
	/// Messages are handled on the frame loop, so waiting holds back the next messages
	/// (Session_ME.update stops while MessageHandler.isStopReadMessage is set) until the game
	/// notifies, e.g. when a move or a shot has been played out.
	/// </summary>
	public static void mWait()
	{
		MessageHandler.isStopReadMessage = true;
	}

	public static void mNotify()
	{
		MessageHandler.isStopReadMessage = false;
	}

	public static void mNotifyAll()
	{
		MessageHandler.isStopReadMessage = false;
	}

	/// <summary>
	/// Sends the first requests (provider, platform) through the server screen.
	/// </summary>
	public static void onConnectOK()
	{
		((CCanvas.serverScreen != null) ? CCanvas.serverScreen : ServerListScreen.gI()).connectOk();
	}

	public static void onConnectFail()
	{
		CCanvas.startOKDlg(L.connectFail());
	}

	/// <summary>
	/// The session is gone for good: back to the server screen (as LoginScr's back does) to log in
	/// again, with the notice.
	/// </summary>
	public static void onDisconnect()
	{
		if (CCanvas.serverScreen != null && CCanvas.curScr != CCanvas.serverScreen && CCanvas.curScr != CCanvas.splashScr)
		{
			if (ServerListScreen.loadScreen)
			{
				CCanvas.serverScreen.show();
			}
			else
			{
				CCanvas.serverScreen.show2();
			}
		}
		CCanvas.startOKDlg(L.serverDis());
	}

	public static void onLoginFail(string reason)
	{
		CCanvas.startOKDlg(reason);
	}

	public static void createAdmob()
	{
		loadAdOk = Admob.load(publicID);
	}

	public static void showQuangCao(bool isShow)
	{
		Admob.show(isShow);
	}
}
