/*
 * Runs the start screen: it lists game servers, offers play, account, server and graphics
 * commands, and has a separate data-download mode. Server entries live in static parallel arrays
 * (nameServer, address, port, language). getServerList fills them by parsing a comma-separated
 * string, loadIP fills them from the persisted "MAlink" record, and saveIP writes them back. The
 * static loadScreen flag picks the mode: when false, paint shows a download prompt and progress
 * bar; when true, it shows the command column built by initCommand. User choices reach perform as
 * numeric action ids, which route to login, server selection, data download or graphics settings.
 * Much of the state is static and shared with other screens, so show, show2 and init reset parts
 * of it before calling base.show().
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ServerListScreen : CScreen, IActionListener
{
	/// <summary>
	/// Builds the commands, focuses the first one on non-touch devices, then parses linkDefault
	/// through getServerList, which also persists the list and ends any open dialog.
	/// </summary>
	public ServerListScreen()
	{
		this.initCommand();
		if (!CCanvas.isTouch)
		{
			ServerListScreen.selected = 0;
			this.processInput();
		}
		if (ServerListScreen.linkDefault != null && ServerListScreen.linkDefault != null)
		{
			string defaultLink = ServerListScreen.linkDefault;
			string linkIP = ServerListScreen.linkDefault;
			if (defaultLink.Length > linkIP.Length)
			{
				ServerListScreen.getServerList(ServerListScreen.linkDefault);
				return;
			}
			ServerListScreen.getServerList(ServerListScreen.linkDefault);
		}
	}

	/// <summary>
	/// Creates the screen on first call and returns the same instance afterwards.
	/// </summary>
	public static ServerListScreen gI()
	{
		if (ServerListScreen.instance == null)
		{
			ServerListScreen.instance = new ServerListScreen();
		}
		return ServerListScreen.instance;
	}

	/// <summary>
	/// nCmdPlay becomes 1 when a non-empty stored account name exists or, failing that, a "userAo"
	/// record exists. That extra slot shifts every later command down by one, so the server command
	/// always sits at index 2 + nCmdPlay.
	/// </summary>
	private void initCommand()
	{
		this.nCmdPlay = 0;
		string accountName = Rms.loadRMSString("armyUser");
		if (accountName == null)
		{
			if (Rms.loadRMS("userAo") != null)
			{
				this.nCmdPlay = 1;
			}
		}
		else if (accountName.Equals(string.Empty))
		{
			if (Rms.loadRMS("userAo") != null)
			{
				this.nCmdPlay = 1;
			}
		}
		else
		{
			this.nCmdPlay = 1;
		}
		// Zoom level ≤ 1 gets one extra slot; the graphics command is always the last case, so it
		// exists only at that zoom.
		this.cmd = new Command[((mGraphics.zoomLevel <= 1) ? (4 + this.nCmdPlay) : (3 + this.nCmdPlay))];
		// Starts the column so it sits around the screen centre, 30 px per button. Example: hh=160
		// and 5 commands gives 160-75+28 = 113 for the first button and 233 for the last.
		int buttonY = CCanvas.hh - 15 * this.cmd.Length + 28;
		for (int i = 0; i < this.cmd.Length; i++)
		{
			switch (i)
			{
			case 0:
				// Every variant of the first button uses action 3; only its caption depends on
				// what account or guest record is stored.
				this.cmd[0] = new Command(string.Empty, this, 3, null);
				if (accountName == null)
				{
					this.cmd[0].caption = "Chơi mới";
					if (Rms.loadRMSString("userAo") != null)
					{
						this.cmd[0].caption = "Chơi tiếp";
					}
				}
				else if (accountName.Equals(string.Empty))
				{
					this.cmd[0].caption = "Chơi mới";
					if (Rms.loadRMSString("userAo") != null)
					{
						this.cmd[0].caption = "Chơi tiếp";
					}
				}
				else
				{
					this.cmd[0].caption = "Chơi TK: " + accountName;
					// The caption is cut to 23 characters and "..." is appended, so it never
					// exceeds 26 characters.
					if (this.cmd[0].caption.Length > 23)
					{
						this.cmd[0].caption = this.cmd[0].caption.Substring(0, 23);
						this.cmd[0].caption += "...";
					}
				}
				break;
			case 1:
				if (this.nCmdPlay == 1)
				{
					this.cmd[1] = new Command(string.Empty, this, 10100, null);
					this.cmd[1].caption = "Chơi mới";
				}
				else
				{
					this.cmd[1] = new Command("Chọn tài khoản", this, 7, null);
				}
				break;
			case 2:
				if (this.nCmdPlay == 1)
				{
					this.cmd[2] = new Command("Chọn tài khoản", this, 7, null);
				}
				else
				{
					// The server command starts with an empty caption; show, init and action 6
					// fill in the selected server name.
					this.cmd[2] = new Command(string.Empty, this, 5, null);
				}
				break;
			case 3:
				if (this.nCmdPlay == 1)
				{
					this.cmd[3] = new Command(string.Empty, this, 5, null);
				}
				else
				{
					this.cmd[3] = new Command("Cấu hình", this, 8, null);
				}
				break;
			case 4:
				this.cmd[4] = new Command("Cấu hình", this, 8, null);
				break;
			}
			this.cmd[i].y = buttonY;
			this.cmd[i].setType();
			this.cmd[i].x = (CCanvas.w - this.cmd[i].w) / 2;
			buttonY += 30;
		}
	}

	/// <summary>
	/// Keeps only ASCII digits, ASCII letters, comma, colon, period and space, dropping everything
	/// else, accented letters included. Example: "a-b:1" becomes "ab:1". A null argument throws
	/// when Length is read.
	/// </summary>
	public static string removeSpecialChar(string info)
	{
		string cleaned = string.Empty;
		for (int i = 0; i < info.Length; i++)
		{
			if ((info[i] >= '0' && info[i] <= '9') || (info[i] >= 'a' && info[i] <= 'z') || (info[i] >= 'A' && info[i] <= 'Z') || info[i] == ',' || info[i] == ':' || info[i] == '.' || info[i] == ' ')
			{
				cleaned += info[i].ToString();
			}
		}
		return cleaned;
	}

	/// <summary>
	/// Sends an HTTP request to linkGetHost with cmdUpdateServer as the callback command. It
	/// creates the singleton first when that command is still null.
	/// </summary>
	public static void doUpdateServer()
	{
		if (ServerListScreen.cmdUpdateServer == null)
		{
			ServerListScreen.gI();
		}
		Net.connectHTTP(ServerListScreen.linkGetHost, ServerListScreen.cmdUpdateServer);
	}

	/// <summary>
	/// Expects entries like "name:address:port:language" separated by commas. short.Parse and
	/// sbyte.Parse throw on non-numeric or out-of-range fields, and nothing here catches that.
	/// </summary>
	public static void getServerList(string str)
	{
		CRes.outz("getServerList str= " + str);
		string[] entries = CRes.split(str.Trim(), ",", 0);
		// isVNServer is true only when the last comma-separated entry is exactly "0".
		ServerListScreen.isVNServer = ((entries[entries.Length - 1].Equals("0")) ? true : false);
		ServerListScreen.nameServer = new string[entries.Length];
		ServerListScreen.address = new string[entries.Length];
		ServerListScreen.port = new short[entries.Length];
		ServerListScreen.language = new sbyte[entries.Length];
		for (int i = 0; i < entries.Length; i++)
		{
			string[] fields = CRes.split(entries[i].Trim(), ":", 0);
			ServerListScreen.nameServer[i] = fields[0];
			ServerListScreen.address[i] = fields[1];
			ServerListScreen.port[i] = short.Parse(fields[2]);
			ServerListScreen.language[i] = sbyte.Parse(fields[3].Trim());
		}
		// The parsed list is persisted, then the splash screen reloads its IP data and any open
		// dialog is closed.
		ServerListScreen.saveIP();
		CCanvas.splashScr.loadIp();
		CCanvas.endDlg();
	}

	/// <summary>
	/// The version label is always drawn at the top right. The rest is skipped while a dialog is
	/// open or BIG_PROVIDER is non-zero.
	/// </summary>
	public override void paint(mGraphics g)
	{
		if (!ServerListScreen.loadScreen)
		{
			g.translate(-g.getTranslateX(), -g.getTranslateY());
			g.setClip(0, 0, CScreen.w, CScreen.h);
			g.setColor(0);
			g.fillRect(0, 0, CScreen.w, CScreen.h, false);
		}
		else
		{
			BackgroundNew.paintBGGameScr(g);
		}
		int versionY = 2;
		mFont.tahoma_7_white.drawString(g, "v" + MyMidlet.version, CCanvas.w - 2, versionY, 1);
		if (CCanvas.currentDialog != null || MyMidlet.BIG_PROVIDER != 0)
		{
			return;
		}
		if (!ServerListScreen.loadScreen)
		{
			// In download mode, bigOk means loading is finished, so only the black background and
			// the version label remain.
			if (ServerListScreen.bigOk)
			{
				return;
			}
			g.drawImage(GameScr.logoGame, CCanvas.hw, CCanvas.hh - 32, 3, false);
			if (!ServerListScreen.isGetData)
			{
				mFont.tahoma_7b_white.drawString(g, "Tải " + this.dataSize + " dữ liệu để chơi", CCanvas.hw, CCanvas.hh + 24, 2);
				if (this.cmdDownload != null)
				{
					this.cmdDownload.paint(g);
				}
			}
			else
			{
				if (this.cmdDownload != null)
				{
					this.cmdDownload.paint(g);
				}
				mFont.tahoma_7b_white.drawString(g, "Đang tải dữ liệu", CCanvas.w / 2, CCanvas.hh + 24, 2);
				// The first call draws a full bar as the track; the second draws the fill at
				// percent out of 100.
				GameScr.paintOngMauPercent(GameScr.frBarPow20, GameScr.frBarPow21, GameScr.frBarPow22, CCanvas.w / 2 - 50, CCanvas.hh + 45, 100, 100, g);
				GameScr.paintOngMauPercent(GameScr.frBarPow0, GameScr.frBarPow1, GameScr.frBarPow2, CCanvas.w / 2 - 50, CCanvas.hh + 45, 100, ServerListScreen.percent, g);
			}
		}
		else
		{
			// The logo sits 80 px above centre but no higher than y=45. Example: hh=100 gives 20,
			// which is raised to 45.
			int logoY = CCanvas.hh - 80;
			if (logoY < 45)
			{
				logoY = 45;
			}
			g.drawImage(GameScr.logoGame, CCanvas.hw, logoY, 3, false);
			for (int i = 0; i < this.cmd.Length; i++)
			{
				this.cmd[i].paint(g);
			}
			g.setClip(0, 0, CScreen.w, CScreen.h);
			// testConnect -1 shows a spinner beside the server command. Any other value picks row
			// testConnect*7 of the 7×7 status sprite sheet, drawn 10 px left of the centred
			// caption text.
			if (ServerListScreen.testConnect == -1)
			{
				CCanvas.paintShukiren(5, this.cmd[2 + this.nCmdPlay].y + 11, g);
			}
			else
			{
				g.drawRegion(Panel.imgRoomStat, 0, ServerListScreen.testConnect * 7, 7, 7, 0, ((CCanvas.w - mFont.tahoma_7b_dark.getWidth(this.cmd[2 + this.nCmdPlay].caption)) >> 1) - 10, this.cmd[2 + this.nCmdPlay].y + 9, 0, false);
			}
		}
	}

	/// <summary>
	/// On non-touch devices, focus is refreshed every frame from the static selected index, so
	/// changes made elsewhere show up on the next frame.
	/// </summary>
	public override void update()
	{
		BackgroundNew.updateCloud2();
		if (!CCanvas.isTouch)
		{
			for (int i = 0; i < this.cmd.Length; i++)
			{
				this.cmd[i].isFocus = (i == ServerListScreen.selected);
			}
		}
		if (!ServerListScreen.loadScreen)
		{
			Camera.x++;
			// The download/cancel button disappears once loading is done or reaches 100 percent.
			if (ServerListScreen.bigOk || ServerListScreen.percent == 100)
			{
				this.cmdDownload = null;
			}
		}
		base.update();
	}

	/// <summary>
	/// Works only in list mode or at zoom 1. It moves focus to the selected command and makes it
	/// the screen's center command.
	/// </summary>
	private void processInput()
	{
		if (!ServerListScreen.loadScreen && mGraphics.zoomLevel != 1)
		{
			return;
		}
		for (int i = 0; i < this.cmd.Length; i++)
		{
			if (i == ServerListScreen.selected)
			{
				this.cmd[i].isFocus = true;
			}
			else
			{
				this.cmd[i].isFocus = false;
			}
		}
		this.center = this.cmd[ServerListScreen.selected];
	}

	public override void input()
	{
		if (CCanvas.isTouch)
		{
			if (!ServerListScreen.loadScreen)
			{
				// In touch download mode, only cmdDownload is hit-tested, and base input runs
				// regardless of isWait.
				if (this.cmdDownload != null && this.cmdDownload.isPointerPressInside())
				{
					this.cmdDownload.performAction();
				}
				base.input();
				return;
			}
			for (int i = 0; i < this.cmd.Length; i++)
			{
				if (this.cmd[i] != null && this.cmd[i].isPointerPressInside())
				{
					this.cmd[i].performAction();
				}
			}
		}
		else if (ServerListScreen.loadScreen || mGraphics.zoomLevel == 1)
		{
			// Keys 8 and 2 step the selection forward and back with wrap-around; each key flag is
			// cleared so one press moves once. Example: with 4 commands, pressing forward at index
			// 3 gives 0.
			if (CCanvas.keyPressed[8])
			{
				CCanvas.keyPressed[8] = false;
				ServerListScreen.selected++;
				if (ServerListScreen.selected > this.cmd.Length - 1)
				{
					ServerListScreen.selected = 0;
				}
				this.processInput();
			}
			if (CCanvas.keyPressed[2])
			{
				CCanvas.keyPressed[2] = false;
				ServerListScreen.selected--;
				if (ServerListScreen.selected < 0)
				{
					ServerListScreen.selected = this.cmd.Length - 1;
				}
				this.processInput();
			}
		}
		// While isWait is set, base input is suppressed in list mode and for key input.
		if (!ServerListScreen.isWait)
		{
			base.input();
		}
	}

	/// <summary>
	/// Record layout: boolean flag, server count as a byte, then for each server a UTF name, UTF
	/// address, short port and byte language. loadIP reads the same order, so both must change
	/// together. Any exception is swallowed and nothing is stored.
	/// </summary>
	public static void saveIP()
	{
		DataOutputStream dataOutputStream = new DataOutputStream();
		try
		{
			dataOutputStream.writeBoolean(ServerListScreen.isVNServer);
			dataOutputStream.writeByte((sbyte)ServerListScreen.nameServer.Length);
			for (int i = 0; i < ServerListScreen.nameServer.Length; i++)
			{
				dataOutputStream.writeUTF(ServerListScreen.nameServer[i]);
				dataOutputStream.writeUTF(ServerListScreen.address[i]);
				dataOutputStream.writeShort((int)ServerListScreen.port[i]);
				dataOutputStream.writeByte((int)ServerListScreen.language[i]);
			}
			Rms.saveRMS("MAlink", dataOutputStream.toByteArray());
			dataOutputStream.close();
		}
		catch (Exception)
		{
		}
	}

	public static void loadIP()
	{
		// Google Play, App Store IP and Windows Phone builds always fetch the list over HTTP
		// instead of using the stored record.
		if (mSystem.clientType == mSystem.GOOGLE_PLAY || mSystem.clientType == mSystem.IP_APPSTORE || mSystem.clientType == mSystem.WINDOWS_PHONE)
		{
			ServerListScreen.doUpdateServer();
			return;
		}
		// With no stored record, the list is fetched over HTTP instead.
		sbyte[] linkData = Rms.loadRMS("MAlink");
		if (linkData == null)
		{
			Debug.Log("MAlink null");
			ServerListScreen.doUpdateServer();
			return;
		}
		DataInputStream dataInputStream = new DataInputStream(linkData);
		if (dataInputStream == null)
		{
			Debug.Log("dis null");
			return;
		}
		try
		{
			// The count is a signed byte, matching saveIP. If reading fails partway, the exception
			// is swallowed after the arrays have been replaced, and the splash screen is not
			// refreshed.
			ServerListScreen.isVNServer = dataInputStream.readBoolean();
			sbyte serverCount = dataInputStream.readByte();
			ServerListScreen.nameServer = new string[(int)serverCount];
			ServerListScreen.address = new string[(int)serverCount];
			ServerListScreen.port = new short[(int)serverCount];
			ServerListScreen.language = new sbyte[(int)serverCount];
			for (int i = 0; i < (int)serverCount; i++)
			{
				ServerListScreen.nameServer[i] = dataInputStream.readUTF();
				ServerListScreen.address[i] = dataInputStream.readUTF();
				ServerListScreen.port[i] = dataInputStream.readShort();
				ServerListScreen.language[i] = dataInputStream.readByte();
			}
			dataInputStream.close();
			CCanvas.splashScr.loadIp();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Resets the camera, rebuilds the commands and clears any login screen instance. List mode is
	/// entered only when "vcBig" is positive or zoom is 1; otherwise loadScreen keeps its previous
	/// value.
	/// </summary>
	public override void show()
	{
		Camera.y = 0;
		Camera.x = 0;
		this.initCommand();
		ServerListScreen.isWait = false;
		LoginScr.instance = null;
		if (Rms.loadRMSInt("vcBig") > 0 || mGraphics.zoomLevel == 1)
		{
			ServerListScreen.loadScreen = true;
			BackgroundNew.loadBG(6);
		}
		ServerListScreen.bigOk = true;
		// ipSelect must index the current server arrays, or this throws.
		this.cmd[2 + this.nCmdPlay].caption = "Máy chủ: " + ServerListScreen.nameServer[ServerListScreen.ipSelect];
		base.show();
		if (!CCanvas.isTouch)
		{
			ServerListScreen.selected = 0;
			this.processInput();
		}
	}

	public static void login()
	{
		LoginScr.gI().show();
	}

	/// <summary>
	/// Only the first call records the chosen server: it marks the status icon as connected (2),
	/// persists ipSelect, sets the global IP and port, and saves "IP:PORT:link". Example: host with
	/// port 1234 gives "host:1234:link". Every call then requests the provider and platform data.
	/// </summary>
	public void connectOk()
	{
		if (!this.isClientRequest)
		{
			ServerListScreen.testConnect = 2;
			Rms.saveRMSInt("svselect", ServerListScreen.ipSelect);
			MyMidlet.IP = ServerListScreen.address[ServerListScreen.ipSelect];
			MyMidlet.PORT = (int)ServerListScreen.port[ServerListScreen.ipSelect];
			CRes.saveIP(string.Concat(new string[]
			{
				MyMidlet.IP,
				":",
				MyMidlet.PORT.ToString(),
				":link"
			}));
			this.isClientRequest = true;
		}
		GameService.gI().setProvider(MyMidlet.PROVIDER);
		GameService.gI().platform_request();
	}

	/// <summary>
	/// Each action id is tested in its own if, not an else chain. Ids: 3 play, 10100 new guest, 7
	/// account screen, 5 server menu, 6 server chosen, 8 graphics menu, 9 and 10 graphics choice,
	/// 11 device guest, 12 exit, 1 and 4 open the download screen, 2 start the download.
	/// </summary>
	public void perform(int idAction, object p)
	{
		CRes.outz("perform " + idAction.ToString());
		// Opens the login screen, connects and logs in as a new guest with an empty name, then
		// records the current server name for that screen.
		if (idAction == 10100)
		{
			LoginScr.gI().show();
			LoginScr.connect();
			CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
			GameService.gI().login2(string.Empty);
			CRes.outz("tao user ao");
			LoginScr.serverName = ServerListScreen.nameServer[ServerListScreen.ipSelect];
		}
		if (idAction == 1000)
		{
			LoginScr.connect();
		}
		// Switches the shared server screen into download mode. While the list was not showing,
		// GameScr.vBig is set to -100. The center command becomes action 2, so the fire key starts
		// the download.
		if (idAction == 1 || idAction == 4)
		{
			if (CCanvas.serverScreen == null)
			{
				CCanvas.serverScreen = new ServerListScreen();
			}
			if (!ServerListScreen.loadScreen)
			{
				GameScr.vBig = -100;
			}
			ServerListScreen.demPercent = 0;
			ServerListScreen.percent = 0;
			CCanvas.serverScreen.show2();
			ServerListScreen.isGetData = false;
			this.cmdDownload.isFocus = true;
			this.center = new Command(string.Empty, this, 2, null);
		}
		// Turns the download button into a cancel button (action 4) placed 65 px below centre. The
		// data request is sent only once, while isGetData is still false.
		if (idAction == 2)
		{
			LoginScr.connect();
			this.cmdDownload = new Command("Hủy", this, 4, null);
			this.cmdDownload.x = CCanvas.w / 2 - CScreen.cmdW / 2;
			this.cmdDownload.y = CCanvas.hh + 65;
			this.center = new Command(string.Empty, this, 4, null);
			if (!ServerListScreen.isGetData)
			{
				GameService.gI().requestBig();
				if (!CCanvas.isTouch)
				{
					this.cmdDownload.isFocus = true;
					this.center = new Command(string.Empty, this, 4, null);
				}
				ServerListScreen.isGetData = true;
			}
		}
		if (idAction == 3)
		{
			CRes.outz("toi day");
			LoginScr.gI().show();
			// A null or empty stored account name counts as absent. Without one this path logs in
			// as a guest: the stored one, or a new one.
			bool hasAccount = Rms.loadRMSString("armyUser") != null && !Rms.loadRMSString("armyUser").Equals(string.Empty);
			if (!hasAccount)
			{
				LoginScr.connect();
				CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
				string userAo = Rms.loadRMSString("userAo");
				if (userAo == null || userAo.Equals(string.Empty))
				{
					GameService.gI().login2(string.Empty);
				}
				else
				{
					// isLogin2 is set before logging in with the stored guest name and the client
					// version.
					LoginScr.gI().isLogin2 = true;
					GameService.gI().login(userAo, string.Empty, MyMidlet.version, 1);
					CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
				}
			}
			else
			{
				LoginScr.gI().doLogin();
			}
		}
		if (idAction == 5)
		{
			// Store builds refresh the list over HTTP first. With only one server, no menu opens.
			if (mSystem.clientType == mSystem.GOOGLE_PLAY || mSystem.clientType == mSystem.IP_APPSTORE || mSystem.clientType == mSystem.WINDOWS_PHONE)
			{
				ServerListScreen.doUpdateServer();
			}
			if (ServerListScreen.nameServer.Length == 1)
			{
				return;
			}
			MyVector serverMenu = new MyVector(string.Empty);
			for (int i = 0; i < ServerListScreen.nameServer.Length; i++)
			{
				// Every menu item uses action 6; the chosen index comes from menuSelectedItem, not
				// from the command.
				serverMenu.addElement(new Command(ServerListScreen.nameServer[i], this, 6, null));
			}
			CCanvas.menu.startAt(serverMenu, 0);
		}
		if (idAction == 6)
		{
			// An open session is closed and the status icon goes back to the spinner. initCommand
			// clears captions, so the server caption is rewritten after reconnecting.
			ServerListScreen.ipSelect = CCanvas.menu.menuSelectedItem;
			if (Session_ME.gI().isConnected())
			{
				Session_ME.gI().close();
				ServerListScreen.testConnect = -1;
			}
			MyMidlet.IP = ServerListScreen.address[ServerListScreen.ipSelect];
			MyMidlet.PORT = (int)ServerListScreen.port[ServerListScreen.ipSelect];
			this.initCommand();
			LoginScr.connect();
			this.cmd[2 + this.nCmdPlay].caption = "Máy chủ: " + ServerListScreen.nameServer[ServerListScreen.ipSelect];
		}
		if (idAction == 7)
		{
			LoginScr.gI().show();
		}
		if (idAction == 8)
		{
			// The menu preselects the current setting: a stored "graphic" of 1 highlights the low
			// option, anything else the high one.
			bool isLowGraphic = Rms.loadRMSInt("graphic") == 1;
			MyVector graphicMenu = new MyVector("cau hinh");
			graphicMenu.addElement(new Command("Hình ảnh thấp", this, 9, null));
			graphicMenu.addElement(new Command("Hình ảnh cao", this, 10, null));
			CCanvas.menu.startAt(graphicMenu, 0);
			if (isLowGraphic)
			{
				CCanvas.menu.menuSelectedItem = 0;
			}
			else
			{
				CCanvas.menu.menuSelectedItem = 1;
			}
		}
		if (idAction == 9)
		{
			// Graphic and effect settings are always written together. The OK button of the
			// restart dialog uses action 12, which exits the game.
			CRes.saveRMSInt("graphic", 1);
			CRes.saveRMSInt("effect", 1);
			CCanvas.startOKDlg("Vui lòng khởi động lại game để thay đổi cấu hình", new Command(L.ok(), this, 12, null));
		}
		if (idAction == 10)
		{
			CRes.saveRMSInt("graphic", 0);
			CRes.saveRMSInt("effect", 0);
			CCanvas.startOKDlg("Vui lòng khởi động lại game để thay đổi cấu hình", new Command(L.ok(), this, 12, null));
		}
		if (idAction == 11)
		{
			LoginScr.gI().show();
			LoginScr.connect();
			CCanvas.startWaitDlgWithoutCancel(L.pleaseWait());
			// The guest name is the device IMEI, or the current time in milliseconds plus "a" plus
			// a random number when that is empty. It is saved under "userAo" before login, so
			// action 3 later reuses it.
			string deviceUser = LoginScr.getIMEI();
			if (deviceUser == null || deviceUser.Equals(string.Empty))
			{
				deviceUser = mSystem.currentTimeMillis().ToString() + "a" + CRes.random(0, 100).ToString() + string.Empty;
			}
			Rms.saveRMSString("userAo", deviceUser);
			GameService.gI().login2(deviceUser);
			CRes.outz("tao user ao");
		}
		if (idAction == 12)
		{
			MyMidlet.instance.exit();
		}
	}

	/// <summary>
	/// Captions index 2 directly. In download mode, the button is placed 45 px below centre but
	/// never lower than h-26. Example: h=80 and hh=40 give 85, clamped to 54.
	/// </summary>
	public void init()
	{
		this.cmd[2].caption = "Máy chủ: " + ServerListScreen.nameServer[ServerListScreen.ipSelect];
		if (!ServerListScreen.loadScreen)
		{
			this.cmdDownload = new Command("Tải dữ liệu", this, 2, null);
			this.cmdDownload.isFocus = true;
			this.cmdDownload.x = CCanvas.w / 2 - CScreen.cmdW / 2;
			this.cmdDownload.y = CCanvas.hh + 45;
			if (this.cmdDownload.y > CCanvas.h - 26)
			{
				this.cmdDownload.y = CCanvas.h - 26;
			}
		}
		if (!CCanvas.isTouch)
		{
			ServerListScreen.selected = 0;
			this.processInput();
		}
	}

	/// <summary>
	/// Resets all download progress state and forces download mode. loadScreen must be false before
	/// init runs, or init does not create cmdDownload.
	/// </summary>
	public void show2()
	{
		Camera.y = 0;
		Camera.x = 0;
		this.initCommand();
		ServerListScreen.loadScreen = false;
		ServerListScreen.percent = 0;
		ServerListScreen.bigOk = false;
		ServerListScreen.isGetData = false;
		ServerListScreen.p = 0;
		ServerListScreen.demPercent = 0;
		ServerListScreen.strWait = L.pleaseWait();
		this.init();
		base.show();
	}

	/// <summary>
	/// Parallel to address, port and language; all four have the same length and are indexed by
	/// ipSelect.
	/// </summary>
	public static string[] nameServer;

	public static string[] address;

	public static short[] port;

	public static int selected;

	public static bool isWait;

	public static string linkGetHost = "http://serverlist.example/srvip/";

	/// <summary>
	/// Fallback server list in the "name:address:port:language" format that getServerList parses.
	/// </summary>
	public static string linkDefault = "Mobi Army 3:203.0.113.65:19150:0";

	public static Command cmdUpdateServer;

	public static ServerListScreen instance;

	private static sbyte[] language;

	private static bool isVNServer;

	/// <summary>
	/// -1 shows the connecting spinner; other values select a row in the status sprite sheet.
	/// </summary>
	public static int testConnect = -1;

	public TField tUser;

	public TField tServer;

	private int xLog;

	private int yLog;

	private Command[] cmd;

	private int nCmdPlay;

	private int lY;

	private int tam;

	public static string size;

	public static string size2;

	private bool haveAccount;

	public static int ipSelect;

	public int keyTouch = -1;

	private bool isClientRequest;

	/// <summary>
	/// In download mode, true means the data is loaded, so paint and update hide the prompt and
	/// button.
	/// </summary>
	public static bool bigOk;

	/// <summary>
	/// Download progress from 0 to 100, used as the progress bar fill.
	/// </summary>
	public static int percent;

	public static string strWait;

	public static int nBig;

	public static int nBg;

	public static int demPercent = 0;

	public static int maxBg;

	public static bool isGetData;

	private Command cmdDownload;

	private Command cmdStart;

	private Command cmdGraphics;

	public string dataSize;

	public static int p;

	/// <summary>
	/// True shows the command list; false shows the download screen.
	/// </summary>
	public static bool loadScreen;

	public static bool isLoginde;
}
