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
		CPlayer.arrItemBody = new Item[6];
		CPlayer.arrItemBox = new Item[0];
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
	public void ShopFrom103BuysTheItemWithTheChosenMoney()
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
		Assert.True(CCanvas.panel.isShow);
		Assert.Equal(Panel.TYPE_SHOP, CCanvas.panel.type);
		key(5);
		key(6);
		key(5);
		myReader r = lastSent(104);
		Assert.Equal(0, r.readByte());
		Assert.Equal(5, r.readShort());
		Assert.Equal(1, r.readByte());
	}

	[Fact]
	public void InventoryEquipButtonMovesTheBagSlotToTheBody()
	{
		// S→C -35: a bag whose third slot holds a helmet; -121 opens the inventory.
		receive(-35, w =>
		{
			w.writeByte(0);
			w.writeByte(3);
			w.writeShort(-1);
			w.writeShort(-1);
			w.writeShort(5);
			w.writeByte(1);
			w.writeByte(100);
			w.writeUTF(string.Empty);
			w.writeUTF(string.Empty);
			w.writeByte(0);
		});
		receive(-121, w =>
		{
		});
		Assert.Equal(Panel.TYPE_MY_INVENTORY_WITH_EQUIP, CCanvas.panel.type);
		// The third tab lists the 7 worn slots, then the bag: bag slot 2 is row 9.
		key(6);
		key(6);
		for (int i = 0; i < 9; i++)
		{
			key(8);
		}
		key(5);
		key(5);
		myReader r = lastSent(-44);
		Assert.Equal(4, r.readByte());
		Assert.Equal(2, r.readByte());
	}

	[Fact]
	public void FriendDeleteAsksThenSends33()
	{
		// S→C 29: one friend, id 77.
		receive(29, w =>
		{
			w.writeByte(1);
			w.writeInt(77);
			w.writeUTF("Ban");
			for (int i = 0; i < 6; i++)
			{
				w.writeShort(0);
			}
			w.writeInt(0);
			w.writeByte(0);
			w.writeShort(0);
		});
		Assert.Equal(Panel.TYPE_FRIEND, CCanvas.panel.type);
		key(5);
		key(6);
		key(5);
		Assert.Same(CCanvas.msgdlg, CCanvas.currentDialog);
		Assert.DoesNotContain(session.sent, m => m.command == 33);
		CCanvas.msgdlg.left.performAction();
		Assert.Equal(77, lastSent(33).readInt());
	}
}
