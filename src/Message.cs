
/// <summary>
/// Lớp này để quy ước bản tin trao đổi giữa máy khách và máy chủ:
/// 	VD: Khi hiển thị form login, ta sẽ sinh ra tin nhắn:<br>
/// 		Message m = new Message(CMD.SHOW_LOGIN_FORM, null);<br>
/// Tin nhắn này sẽ được truyền đến hàm xử lý:<br>
/// 		void ShowLoginForm(Message m)
/// Vì vậy chỉ cần biết bản tin giao tiếp giữa client - sever, ta có thể xây dựng một lớp dễ dàng mà không cần biết sử dụng kết nôi thế nào
/// </summary>
public class Message
{
	public sbyte command;
	private myReader dis;
	private myWriter dos;
	/// <summary>
	/// Thành lập tin với dos 
	/// Tạo tin nhắn để gửi và nhận thông tin
	/// </summary>
	/// <param name="command"></param>
	public Message(int command)
	{
		this.command = (sbyte)command;
		dos = new myWriter();
	}
	public Message()
	{
		dos = new myWriter();
	}
	public Message(sbyte command)
	{
		this.command = command;
		dos = new myWriter();
	}
	/// <summary>
	/// Thành lập tin với dis , data đã dịch
	/// Tạo tin nhắn khi bạn muốn xử lý các giá trị được gửi từ server về
	/// </summary>
	/// <param name="command"></param>
	/// <param name="data"></param>
	public Message(sbyte command, sbyte[] data)
	{
		this.command = command;
		dis = new myReader(data);
	}

	/// <summary>
	/// get data từ dos
	/// Lấy dữ liệu => tất cả tin nhắn cần gửi lên server
	/// => sau khi thêm các ds cần thiết vào dos dùng để trao đổi với server
	/// </summary>
	public sbyte[] getData()
	{
		return dos.getData();
	}

	/// <summary>
	/// thực hiện tác vụ đọc dữ liệu với dis
	/// Đọc dữ liệu => sử dụng dữ liệu nhận về từ server
	/// </summary>
	/// <returns></returns>
	public myReader reader()
	{
		return dis;
	}

	/// <summary>
	///  Thực hiện tác vụ ghi dữ liệu với dos
	///  Viết dữ liệu => viết data vào dos và gửi lên server để yêu cầu cung cấp dữ liệu xác nhận
	/// </summary>
	/// <returns></returns>
	public myWriter writer()
	{
		return dos;
	}

	/// <summary>
	/// Reads three signed bytes, low byte first, each shifted by +128 to 0..255. Example: bytes
	/// -128, -127, -128 give 0 + 1*256 + 0 = 256.
	/// </summary>
	public int readInt3Byte()
    {
		int a = (dis.readByte() + 128);
		int b = dis.readByte() + 128;
		int c = dis.readByte() + 128;
		return ((c * 256 + b) * 256 + a);
    }

	public void cleanup()
	{
	}
}
