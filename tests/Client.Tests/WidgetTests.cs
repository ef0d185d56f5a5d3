using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xunit;

/// <summary>
/// The widgets as the game uses them: dialogs and the menu opened by server messages, keys fed
/// through CCanvas.keyPressedz, taps through pointerPressed/Released, CCanvas.input running the open
/// widget, and the resulting requests caught by a recording session.
/// </summary>
[Collection("game")]
public class WidgetTests
{
	private class BlankScr : CScreen
	{
	}

	private RecordingSession session = new RecordingSession();

	// Key handling and input dispatch only touch CCanvas's statics, so the canvas's own start-up
	// (which needs the host) is skipped.
	private CCanvas canvas = (CCanvas)RuntimeHelpers.GetUninitializedObject(typeof(CCanvas));

	public WidgetTests()
	{
		GameService.gI().setSession(session);
		MessageHandler.gI().setGameLogicHandler(GameLogicHandler.gI());
		CCanvas.w = CScreen.w = 240;
		CCanvas.h = CScreen.h = 320;
		CCanvas.hw = 120;
		CCanvas.hh = 160;
		CCanvas.isTouch = false;
		CCanvas.curScr = new BlankScr();
		CCanvas.currentDialog = null;
		CCanvas.menu = new Menu();
		CCanvas.panel = new Panel();
		CCanvas.inputDlg = new InputDlg();
		CCanvas.clearAllPointerEvent();
		CScreen.clearKey();
	}

	private static void receive(sbyte cmd, Action<myWriter> write)
	{
		Message m = new Message(cmd);
		write(m.writer());
		MessageHandler.gI().onMessage(new Message(cmd, m.getData()));
	}

	private void press(int keyCode)
	{
		canvas.keyPressedz(keyCode);
		canvas.keyReleasedz(keyCode);
		canvas.input();
	}

	private void type(string text)
	{
		foreach (char c in text)
		{
			press(c);
		}
	}

	private myReader lastSent(sbyte cmd)
	{
		Message m = session.sent.FindLast(x => x.command == cmd);
		Assert.NotNull(m);
		return m.reader();
	}

	private static void invite()
	{
		// S→C 78 [false, name, room, board, board name]: an invitation, answered yes or no.
		receive(78, w =>
		{
			w.writeBool(false);
			w.writeUTF("Ban A moi ban");
			w.writeByte(4);
			w.writeByte(7);
			w.writeUTF("Phong 7");
		});
		Assert.Same(CCanvas.msgdlg, CCanvas.currentDialog);
	}

	[Fact]
	public void YesNoDialogNoClosesWithoutJoining()
	{
		invite();
		press(-7);
		Assert.Null(CCanvas.currentDialog);
		Assert.DoesNotContain(session.sent, m => m.command == 8);
	}

	[Fact]
	public void J10_ChangePasswordStepsSendOldAndNew()
	{
		// J10 has no path from the start (MenuScr's account menu is never shown): its three prompts are run here.
		new MenuScr().doChangePass();
		type("cu1");
		press(-5);
		type("moi2");
		press(-5);
		type("moi2");
		press(-5);
		myReader r = lastSent(81);
		Assert.Equal("cu1", r.readUTF());
		Assert.Equal("moi2", r.readUTF());
	}

	[Fact]
	public void NpcMenuRunsTheChosenEntry()
	{
		// S→C -47: an NPC's words and three answers; the second is chosen with down and fire.
		receive(-47, w =>
		{
			w.writeUTF("Chao dong chi");
			w.writeByte(3);
			w.writeUTF("Mot");
			w.writeUTF("Hai");
			w.writeUTF("Ba");
		});
		Assert.True(CCanvas.menu.showMenu);
		press(-2);
		press(-5);
		Assert.False(CCanvas.menu.showMenu);
		Assert.Equal(1, lastSent(-47).readByte());
	}
}
