using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("game")]
public class BaseTests
{
	[Fact]
	public void MessageWrittenIsReadBack()
	{
		Message m = new Message(-58);
		m.writer().writeByte(-3);
		m.writer().writeByte(200);
		m.writer().writeShort(-12345);
		m.writer().writeShort(40000);
		m.writer().writeInt(-123456789);
		m.writer().writeUTF("Chơi mới Đội trưởng");
		m.writer().writeBool(true);
		sbyte[] data = m.getData();
		// Java writeUTF: a big-endian byte count before the UTF-8 bytes.
		Assert.Equal(28, (data[10] << 8) | (data[11] & 0xFF));
		Message r = new Message(m.command, data);
		Assert.Equal(-3, r.reader().readByte());
		Assert.Equal(200, r.reader().readUnsignedByte());
		Assert.Equal(-12345, r.reader().readShort());
		Assert.Equal(40000, r.reader().readUnsignedShort());
		Assert.Equal(-123456789, r.reader().readInt());
		Assert.Equal("Chơi mới Đội trưởng", r.reader().readUTF());
		Assert.True(r.reader().readBoolean());
		Assert.Equal(0, r.reader().available());
		r.reader().reset();
		Assert.Equal(data.Length, r.reader().available());
	}

	[Fact]
	public void RmsRecordRules()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		Assert.Null(Rms.loadRMS("MAlink"));
		Assert.Null(Rms.loadRMSString("userAo"));
		Assert.Equal(-1, Rms.loadRMSInt("svselect"));
		Rms.saveRMSInt("svselect", 1);
		Rms.saveRMSString("userAo", "Đội trưởng");
		Assert.Equal(1, Rms.loadRMSInt("svselect"));
		Assert.Equal("Đội trưởng", Rms.loadRMSString("userAo"));
		// "Xóa dữ liệu" wipes every record.
		Rms.delRMS();
		Assert.Equal(-1, Rms.loadRMSInt("svselect"));
		Assert.Null(Rms.loadRMSString("userAo"));
	}

	/// <summary>What mGraphics handed GUI for one draw at this zoom: the screen box, the part of the texture, the tint
	/// and the matrix.</summary>
	private static (Rect screen, Texture image, Rect texCoords, UnityEngine.Color color, Matrix4x4 matrix) Drawn(int zoom, Action<mGraphics> draw)
	{
		mGraphics.zoomLevel = zoom;
		GUI.drawnImages.Clear();
		draw(new mGraphics());
		mGraphics.zoomLevel = 1;
		Assert.Single(GUI.drawnImages);
		return GUI.drawnImages[0];
	}

	[Fact]
	public void DrawAddsTranslationThenAnchorThenZoom()
	{
		// An image of 8x6 real pixels is 4x3 game pixels; centred on x and standing on y at (20, 30) + (10, 5).
		Image img = Image.createImage(8, 6);
		var d = Drawn(2, g =>
		{
			g.translate(10, 5);
			g.drawImage(img, 20, 30, mGraphics.HCENTER | mGraphics.BOTTOM);
		});
		Assert.Equal(new Rect(56, 64, 8, 6), d.screen);
		Assert.Equal(new Rect(0, 0, 1, 1), d.texCoords);
	}

	[Fact]
	public void MirroredRegionTurnsAboutItsCentre()
	{
		// Rows 1..2 of 4 are the texture's upper half but one (rows are kept bottom-up); mirror flips x about x = 3.
		var d = Drawn(1, g => g.drawRegion(Image.createImage(10, 4), 2, 1, 6, 2, 2, 0, 0, 0));
		Assert.Equal(new Rect(0, 0, 6, 2), d.screen);
		Assert.Equal(new Rect(0.2f, 0.25f, 0.6f, 0.5f), d.texCoords);
		Assert.Equal((-1f, 6f, 1f), (d.matrix[0, 0], d.matrix[0, 3], d.matrix[1, 1]));
		Assert.Equal(1f, GUI.matrix[0, 0]);
	}

	[Fact]
	public void ClipCutsRectangleAndTexture()
	{
		// The clip ends at x = 5: of the image at x = 2, 3 of its 10 columns are left, in the screen and in the texture.
		var d = Drawn(1, g =>
		{
			g.setClip(0, 0, 5, 100);
			g.drawImage(Image.createImage(10, 4), 2, 0, 0, true);
		});
		Assert.Equal(new Rect(2, 0, 3, 4), d.screen);
		Assert.Equal(new Rect(0, 0, 0.3f, 1), d.texCoords);
	}

	[Fact]
	public void FillIsTheWhitePixelTintedByColourAndAlpha()
	{
		var d = Drawn(2, g =>
		{
			g.setColor(0x336699);
			g.setAlpha(500);
			g.fillRect(1, 2, 3, 4);
		});
		Assert.Same(Texture2D.whiteTexture, d.image);
		Assert.Equal(new Rect(2, 4, 6, 8), d.screen);
		Assert.Equal(new UnityEngine.Color(0x33 / 255f, 0x66 / 255f, 0x99 / 255f, 0.5f), d.color);
		Assert.Equal(UnityEngine.Color.white, GUI.color);
	}
}
