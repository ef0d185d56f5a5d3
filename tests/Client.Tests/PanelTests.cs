using System;
using System.Collections.Generic;
using Assets.src.e;
using Xunit;

/// <summary>
/// Panels opened by the server's replies, driven with the keys the panel reads (fire opens a row's
/// detail, right picks the next button, fire presses it), and the requests its buttons send caught
/// by a recording session.
/// </summary>
[Collection("game")]
public class PanelTests
{
	private class BlankScr : CScreen
	{
	}

	private RecordingSession session = new RecordingSession();

	public PanelTests()
	{
		GameService.gI().setSession(session);
		MessageHandler.gI().setGameLogicHandler(GameLogicHandler.gI());
		CCanvas.w = CScreen.w = 240;
		CCanvas.h = CScreen.h = 320;
		CCanvas.isTouch = false;
		CCanvas.curScr = new BlankScr();
		CCanvas.currentDialog = null;
		CCanvas.menu = new Menu();
		CCanvas.panel = new Panel();
		CCanvas.panel2 = null;
		CCanvas.inputDlg = new InputDlg();
		CCanvas.clearKeyPressed();
		InfoDlg.hide();
		CPlayer.strLevel = new string[1] { "Tân binh" };
		CPlayer.expToLevel = new int[1];
		CPlayer.levelImage = new short[1];
		ItemTemplates.add(new ItemTemplate(5, 0, 0, "Mũ sắt", "Mũ", 1, 1, 0, 0, false));
	}

	private static void receive(sbyte cmd, Action<myWriter> write)
	{
		Message m = new Message(cmd);
		write(m.writer());
		MessageHandler.gI().onMessage(new Message(cmd, m.getData()));
	}

	private static void key(int k)
	{
		CCanvas.keyPressed[k] = true;
		CCanvas.panel.updateKey();
		CCanvas.panel.update();
	}

	private myReader lastSent(sbyte cmd)
	{
		Message m = session.sent.FindLast(x => x.command == cmd);
		Assert.NotNull(m);
		return m.reader();
	}

	[Fact]
	public void ShopBuysWithLuong_NoJobPaysInLuong()
	{
		// S→C 103: equipment shop (type 0), one tab, one item priced in xu and luong.
		receive(103, w =>
		{
			w.writeByte(0);
			w.writeByte(1);
			w.writeByte(0);
			w.writeUTF("Trang\nbị");
			w.writeByte(1);
			w.writeByte(1);
			w.writeShort(5);
			w.writeInt(100);
			w.writeInt(2);
			w.writeByte(0);
		});
		// The detail's second button pays in luong (1004); J27 pays in xu only.
		key(5);
		key(6);
		key(5);
		myReader r = lastSent(104);
		Assert.Equal(0, r.readByte());
		Assert.Equal(5, r.readShort());
		Assert.Equal(1, r.readByte());
	}
}
