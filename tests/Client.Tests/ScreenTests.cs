using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The waiting room (PrepareScr) and the personal-information form (RegisterScreen), driven
/// through MessageHandler with the requests caught by a recording session.
/// </summary>
[Collection("game")]
public class ScreenTests
{
	private const int ME = 1001;

	private const int OTHER = 2002;

	private RecordingSession session = new RecordingSession();

	public ScreenTests()
	{
		GameService.gI().setSession(session);
		MessageHandler.gI().setGameLogicHandler(GameLogicHandler.gI());
		CPlayer.strLevel = new string[] { "1" };
		CPlayer.expToLevel = new int[] { 0 };
		CPlayer.levelImage = new short[] { 0 };
		MyMidlet.myInfo = new CPlayer();
		MyMidlet.myInfo.IDDB = ME;
		PM.p = new CPlayer[PM.MAX_PLAYER];
		CCanvas.prepareScr = new PrepareScr();
		CCanvas.registerScr = null;
	}

	private static void receive(sbyte cmd, Action<myWriter> write)
	{
		Message m = new Message(cmd);
		write(m.writer());
		MessageHandler.gI().onMessage(new Message(cmd, m.getData()));
	}

	/// <summary>S→C 8: a player sits at a seat of a room whose owner is given.</summary>
	private static void seat(int slot, int id, string name, int owner)
	{
		receive(8, w =>
		{
			w.writeByte(slot);
			w.writeInt(id);
			w.writeUTF(name);
			w.writeShort(-1);
			w.writeInt(0);
			for (int i = 0; i < 6; i++)
			{
				w.writeShort(0);
			}
			w.writeByte(0);
			w.writeInt(owner);
			w.writeByte(3);
			w.writeByte(7);
			w.writeInt(-1);
			w.writeByte(0);
		});
	}

	private Message lastSent(sbyte cmd)
	{
		return session.sent.FindLast(m => m.command == cmd);
	}

	[Fact]
	public void SeatedPlayerGetsReadyAndIsMarkedReady()
	{
		seat(0, OTHER, "chu phong", OTHER);
		seat(1, ME, "toi", OTHER);
		Assert.Equal("toi", PM.p[1].name);
		Assert.Equal((sbyte)3, CCanvas.prepareScr.currRoom);
		Assert.Equal((sbyte)7, CCanvas.prepareScr.currZone);

		CCanvas.prepareScr.center.performAction();
		Message ready = lastSent(16);
		Assert.NotNull(ready);
		Assert.True(ready.reader().readBoolean());

		receive(16, w =>
		{
			w.writeInt(ME);
			w.writeBool(true);
		});
		Assert.True(PM.p[1].isReady);
		Assert.False(PM.p[0].isReady);
	}

	[Fact]
	public void OwnersCommandStartsTheBattle()
	{
		seat(0, ME, "toi", ME);
		seat(1, OTHER, "ban", ME);
		CCanvas.prepareScr.center.performAction();
		Assert.NotNull(lastSent(20));
		Assert.Null(lastSent(16));
	}

	[Fact]
	public void RegisterFormSendsTheFieldsInOrder()
	{
		receive(43, w => w.writeByte(0));
		Assert.Same(CCanvas.registerScr, CCanvas.curScr);
		string[] values = { "1", "2", "1990", "Ha Noi", "012345678", "3/4/2010", "Ha Noi", "0912345678", "Nguyen Van A" };
		for (int i = 0; i < values.Length; i++)
		{
			CCanvas.registerScr.tf[i].setText(values[i]);
		}
		CCanvas.registerScr.center.performAction();
		Message sent = lastSent(43);
		Assert.NotNull(sent);
		foreach (string v in values)
		{
			Assert.Equal(v, sent.reader().readUTF());
		}
	}
}
