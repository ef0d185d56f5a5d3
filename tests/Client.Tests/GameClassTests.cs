using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Items, their options in the panel and battle explosions, driven through MessageHandler as the
/// server's messages would drive them.
/// </summary>
[Collection("game")]
public class GameClassTests
{
	public GameClassTests()
	{
		GameService.gI().setSession(new RecordingSession());
		MessageHandler.gI().setGameLogicHandler(GameLogicHandler.gI());
		PM.p = new CPlayer[PM.MAX_PLAYER];
		PM.p2 = new CPlayer[PM.MAX_PLAYER];
		MyMidlet.myInfo = new CPlayer();
		MyMidlet.myInfo.strXu = "1.000";
		MyMidlet.myInfo.strLuong = "20";
	}

	private static void receive(sbyte cmd, Action<myWriter> write)
	{
		Message m = new Message(cmd);
		write(m.writer());
		MessageHandler.gI().onMessage(new Message(cmd, m.getData()));
	}

	/// <summary>
	/// S→C -32: three options (the third not shown in texts) and two item templates.
	/// </summary>
	private static void receiveItemData()
	{
		receive(-32, w =>
		{
			w.writeByte(3);
			w.writeByte(3);
			w.writeUTF("Tấn công +#");
			w.writeByte(0);
			w.writeUTF("Phòng thủ +#%");
			w.writeByte(0);
			w.writeUTF("Mã ẩn");
			w.writeByte(1);
			w.writeShort(2);
			foreach (var t in new[] { (type: 0, name: "Mũ sắt", icon: 120, part: 7), (type: 5, name: "Súng lửa", icon: 121, part: 9) })
			{
				w.writeByte(t.type);
				w.writeByte(0);
				w.writeUTF(t.name);
				w.writeUTF("Đồ của " + t.name);
				w.writeByte(1);
				w.writeByte(3);
				w.writeShort(t.icon);
				w.writeShort(t.part);
			}
		});
	}

	[Fact]
	public void ItemDataFillsTemplates()
	{
		receiveItemData();
		Assert.Equal(3, GameScr.iOptionTemplates.Length);
		Assert.Equal("Phòng thủ +#%", GameScr.iOptionTemplates[1].name);
		Assert.Equal("Mũ sắt", ItemTemplates.get("0").name);
		Assert.Equal(5, ItemTemplates.get("1").type);
		Assert.Equal(121, ItemTemplates.get("1").iconID);
		Assert.Equal("3", ItemTemplates.get("1").strRequire);
		Assert.Null(ItemTemplates.get("2"));
		Assert.True(GameScr.isLoadItem);
	}

	[Fact]
	public void BodyItemOptionsShowInPanelText()
	{
		receiveItemData();
		// S→C -34 body: a helmet in slot 0 with three options, the other five slots empty.
		receive(-34, w =>
		{
			w.writeByte(0);
			w.writeByte(6);
			w.writeShort(0);
			w.writeByte(1);
			w.writeByte(80);
			w.writeUTF(string.Empty);
			w.writeUTF(string.Empty);
			w.writeByte(3);
			w.writeByte(0);
			w.writeShort(15);
			w.writeByte(1);
			w.writeShort(4);
			w.writeByte(2);
			w.writeShort(9);
			for (int i = 1; i < 6; i++)
			{
				w.writeShort(-1);
			}
		});
		Assert.Equal(7, CPlayer.myPlayer.head);
		// S→C -35: an empty bag.
		receive(-35, w =>
		{
			w.writeByte(0);
			w.writeByte(0);
		});
		// The equipment panel, slot 0 chosen with the fire key; its detail is painted.
		CCanvas.panel = new Panel();
		CCanvas.panel.setTypeMyEquip();
		CCanvas.panel.show();
		CCanvas.keyPressed[5] = true;
		CCanvas.panel.updateKey();
		CCanvas.panel.update();
		UnityEngine.GUI.drawnTexts.Clear();
		CCanvas.panel.paint(new mGraphics());
		string text = string.Join("\n", UnityEngine.GUI.drawnTexts.ConvertAll(t => t.text));
		Assert.Contains("Tấn công +15", text);
		Assert.Contains("Phòng thủ +4%", text);
		Assert.DoesNotContain("Mã ẩn", text);
	}

	[Fact]
	public void ExplosionOfABattleUpdateEndsAfterItsFrames()
	{
		GameScr.exs = new MyVector("exs");
		CPlayer shooter = new CPlayer();
		shooter.x = 100;
		shooter.y = 200;
		CPlayer target = new CPlayer();
		target.x = 160;
		target.y = 200;
		PM.p[0] = shooter;
		PM.p[1] = target;
		// S→C -91 12: player 0 fires the energy cannon at angle 0, aimed at player 1.
		receive(-91, w =>
		{
			w.writeByte(12);
			w.writeByte(0);
			w.writeShort(0);
			w.writeByte(1);
			w.writeByte(1);
		});
		// The battle update: skills, then the explosions, tick by tick.
		int tick = 0;
		int born = -1;
		for (; tick < 200; tick++)
		{
			SkillFx.updateAll();
			for (int k = 0; k < GameScr.exs.size(); k++)
			{
				((Explosion)GameScr.exs.elementAt(k)).update();
			}
			if (born == -1 && GameScr.exs.size() > 0)
			{
				born = tick;
			}
			if (born != -1 && GameScr.exs.size() == 0)
			{
				break;
			}
		}
		Assert.NotEqual(-1, born);
		Assert.Equal(0, GameScr.exs.size());
		// It ran its frames before it went.
		Assert.True(tick - born >= 4);
	}
}
