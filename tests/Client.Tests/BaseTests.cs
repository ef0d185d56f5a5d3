using System;
using System.IO;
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
}
