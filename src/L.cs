/*
 * Holds the game's interface text as static tables and hands out the entry for the current
 * language through one-line getter methods. Each table is an array indexed by the static field
 * language: most hold a single Vietnamese entry at index 0, some add an English entry at index 1,
 * and a few are jagged arrays whose per-language row is a list of text pieces that the getter
 * returns whole. Every getter reads language at the moment it is called, so changing it affects
 * each later lookup but not strings a caller already holds. A separate group of plain string
 * fields for trading ignores language and is read directly. The only shared state is these static
 * fields and the values their initializers give them.
 */
using UnityEngine;

/// <summary>
/// A pure lookup table: every member is static and nothing is kept per instance, so all callers
/// share the same tables and the same language index. The class is not marked static, so
/// constructing it compiles but yields an object with no state of its own.
/// </summary>
public class L
{
	/// <summary>
	/// The one index every getter applies to its table. With the default 0 each getter returns its
	/// first entry. Only tables that have a second entry accept 1. For a single-entry table such as
	/// yesz, yes() with language 1 reads index 1 of a one-element array and throws
	/// IndexOutOfRangeException. The field is read at call time and nothing is cached, so a new
	/// value takes effect on the next getter call.
	/// </summary>
	public static int language = 0;
	#region declare
	/// <summary>
	/// The two halves of one sentence, split so a caller can place them separately. The second half
	/// begins with a space, so joining them with no separator gives correct spacing. They are
	/// public and also have getters, alreadyHadAccount1() and alreadyHadAccount2(), which return
	/// the same entries.
	/// </summary>
	public static string[] alreadyHadAccount1z = {"Bạn đã từng chơi và có tài khoản Mobi Army 3"};
	public static string[] alreadyHadAccount2z = {" từ trước ? Lưu ý không dùng chung tài khoản Army 1,2."};

	public static string[] notez = {"Bạn sẽ mất tài khoản đang chơi và không thể khôi phục được nếu đổi tài khoản khác, bạn có đồng ý không ?" };
	/// <summary>
	/// Private tables like this one can only be reached through their getters further down
	/// (userBlank(), accBlank() and so on). Each still has a single entry, so the language range
	/// rule above applies to them too.
	/// </summary>
	private static string[] userBlankz = {"Bạn chưa nhập email hoặc số di động." };
	private static string[] accBlankz = {"Bạn chưa nhập tài khoản" };
	private static string[] passwordBlankz = {"Bạn chưa nhập mật khẩu" };
	/// <summary>
	/// Only message text. Nothing in this class measures the account name. The number in the text
	/// is literal, so a different length rule enforced elsewhere would need this string edited by
	/// hand.
	/// </summary>
	private static string[] accTooShortz = {"Tên tài khoản phải nhiều hơn 5 ký tự" };
	/// <summary>
	/// The example formats are part of the message text, not a pattern that is checked here. Like
	/// the other validation messages nearby, this array holds the wording only.
	/// </summary>
	private static string[] phoneInvalidz = {"Số di động không hợp lệ. Xin nhập theo mẫu 0912345678 hoặc 84918765432" };
	private static string[] emailInvalidz = {"Email không hợp lệ. Xin nhập theo mẫu tencuaban@yahoo.com hoặc tencuaban@gmail.com" };
	/// <summary>
	/// The trailing newline is part of the text, so whatever is drawn or appended after it starts
	/// on a new line.
	/// </summary>
	private static string[] plsCheckAccz = {"Kiểm tra chính xác để lấy lại được tài khoản nếu sau này quên mật khẩu\n" };
		
	private static string[] phonez = {"Số di động" };
	private static string[] emailz = {"Địa chỉ mail" };
	private static string[] passwordz = {"Mật khẩu" };
	private static string[] ACCEPTz = {"Đồng ý" };
	private static string[] NOz = {"Không" };
	private static string[] getDownz = {"Kéo xuống để cập nhật thêm" };
	private static string[] getUpz = {"Kéo lên để cập nhật thêm" };

	/// <summary>
	/// The first two-language tables: index 0 is Vietnamese and index 1 is English. Worked case:
	/// with language set to 1, request_pea() returns "Request gem". With 0 it returns the first
	/// entry.
	/// </summary>
	private static string[] request_peaz = {"Xin ngọc", "Request gem" };
	private static string[] request_join_clanz = {"Xin vào đội", "Request join clan" };
	/// <summary>
	/// Holds one string per language with an embedded line break. request_join_clan_nz2 on the next
	/// line carries the same label already split into separate pieces. A caller picks the form that
	/// matches how it draws: a single string with "\n", or an array it lays out itself.
	/// </summary>
	private static string[] request_join_clan_nz = {"Xin vào\nđội", "Request join\nclan" };
	/// <summary>
	/// A jagged table: the outer index is the language and each row holds the label's pieces.
	/// request_join_clan_n2() returns the whole row. With language 1 that is {"Request", "join
	/// clan"}, so element 0 is the first line and element 1 the second.
	/// </summary>
	private static string[][] request_join_clan_nz2 = {new string[] {"Xin vào", "đội"}, new string[] {"Request", "join clan"}};
	private static string[] agoz = {"trước", "ago" };

	private static string[] findingClanz = {"Đang tìm đội", "Clan searching" };
	/// <summary>
	/// Like the tables on the following lines, each row holds a two-word label split into pieces,
	/// and the getter (findClan(), createClan(), chatClan()) returns the row array itself.
	/// </summary>
	private static string[][] findClanz = {new string[] {"Tìm","đội"}, new string[] {"Find","clan"} };
	private static string[][] createClanz = {new string[] {"Lập","đội"}, new string[] {"Create","clan"} };
	private static string[][] chatClanz = {new string[] {"Chat","đội"}, new string[] {"Chat","clan"} };
	private static string[] chat_clanz = {"Chat đội", "Chat clan" };
	/// <summary>
	/// The English row keeps two slots by leaving the second piece as an empty string. A caller
	/// that always reads both elements therefore gets "" rather than an exception when language is
	/// 1. msggz follows the same pattern.
	/// </summary>
	private static string[][] memberrz = {new string[] {"Thành","viên"}, new string[] {"Member",""} };
	private static string[][] msggz = {new string[] {"Tin","nhắn"}, new string[] {"Message",""} };
	private static string[][] leaveClanz = {new string[] {"Rời","đội"}, new string[] {"Leave","clan"} };
	/// <summary>
	/// The rows here differ in length: the row at index 0 has two pieces and the row at index 1 has
	/// one. bieu_tuonggz on the next line has the same shape. A caller reading element 1 of
	/// khau_hieuu() or bieu_tuongg() gets a value only when language is 0.
	/// </summary>
	private static string[][] khau_hieuuz = {new string[] {"Khẩu","hiệu"}, new string[] {"Slogan"} };
	private static string[][] bieu_tuonggz = {new string[] {"Biểu","tượng"}, new string[] {"Icon"} };
	private static string[] memberz = {"Thành viên", "Member" };
	private static string[] msgz = {"Tin nhắn", "Messsagee" };
	/// <summary>
	/// Each row holds five fragments of one message. Every fragment after the first begins with a
	/// space, so they read correctly whether they are concatenated or drawn one per line.
	/// clanEmpty() returns all five together as the current row.
	/// </summary>
	private static string[][] clanEmptyz = {new string[] {"Hiện tại đội chỉ có", " 1 thành viên là bạn.", " Xin chờ có người xin vào.", " Bạn có thể chọn vào nhân vật", " khác để mời họ vào đội"}, new string[] {"You are the only one", " member of this clan.", " Someone may request to join.", " You can select other players", " to invite them join clan"}	};
	/// <summary>
	/// Only one row exists, and it holds four strings that mix both languages. With language 0,
	/// request_pea2() returns all four. There is no row at index 1 for a language-1 lookup.
	/// </summary>
	private static string[][] request_pea2z = {new string[] {"Xin", "đậu", "Request", "bean"} };
	private static string[] powerz = {"Sức mạnh", "Power" };
	private static string[] give_upperz = {"Cho", "Give" };
	private static string[] receive_upperz = {"Nhận", "Receive" };
	private static string[] clan_leaderz = {"Bang chủ", "Clan Leader" };
	private static string[] clan_coleaderz = {"Phó đội", "Clan coleader" };
	private static string[] clan_listz = {"Danh sách đội", "Clan list" };
	/// <summary>
	/// Ends with a space so the clan name can be appended directly. The English entry is spaced the
	/// same way.
	/// </summary>
	private static string[] do_u_want_join_clanz = {"Bạn có muốn xin vào đội ", "Do you want to join clan " };
	private static string[] view_clan_memberz = {"Thành\nviên", "Clan's\nmember" };
	private static string[] power_pointz = {"Điểm sức mạnh", "Power points" };
	/// <summary>
	/// The ": " ending in both entries lets a date string be appended straight after the label.
	/// </summary>
	private static string[] clan_birthdayz = {"Ngày thành lập: ", "Clan birthday: " };
	/// <summary>
	/// Both entries are identical, so level() returns the same abbreviation for either language.
	/// </summary>
	private static string[] levelz = {"Lv", "Lv" };
	private static string[] give_peaz = {"Cho đậu", "Give bean" };
	private static string[] clan_pointz = {"Điểm đội", "Clan's point" };
	private static string[] join_datez = {"Ngày gia nhập", "Join date" };
	/// <summary>
	/// The "\n" splits the button label over two lines. disable_clan_mastershipz and
	/// create_clan_leaderz use the same two-line form.
	/// </summary>
	private static string[] create_clan_co_leaderz = {"Phong\nphó", "Order\ncoleader" };
	private static string[] disable_clan_mastershipz = {"Cắt\nchức", "Dis\n-miss" };
	private static string[] kick_clan_memz = {"Loại", "Kick" };
	private static string[] receive_peaz = {"Nhận đậu", "Receive bean"};
	private static string[] receivedz = {"Đã nhận", "Received" };
	private static string[] input_clan_name_to_createz = {"Nhập tên đội cần tạo", "Enter clan's name you want to create" };
	private static string[] clan_name_blankz = {"Bạn hãy nhập tên đội", "Please enter clan's name" };
	private static string[] select_clan_iconz = {"Chọn biểu tượng đội", "Select clan's icon" };
	private static string[] freez = {"Miễn phí", "Free" };
	private static string[] donatez = {"Cho", "Donate" };
	private static string[] cannot_find_clanz = {"Không tìm thấy đội", "Can not find clan" };
	private static string[] input_clan_sloganz = {"Nhập khẩu hiệu đội", "Enter clan's slogan" };
	private static string[] clan_slogan_blankz = {"Bạn hãy nhập khẩu hiệu đội", "Please enter clan's slogan" };
	private static string[] not_join_clanz = {"Chưa vào đội", "Not joint clan" };
	private static string[] achievement_pointz = {"Điểm thành tích", "Achievement point" };
	private static string[] input_clan_namez = {"Nhập tên đội", "Enter clan's name" };
	private static string[] create_clan_leaderz = {"Phong\nchủ", "Order\nleader" };
	private static string[] diemz = {"điểm", "point" };
	/// <summary>
	/// The creation price appears as literal text in both entries. It is not computed from any
	/// value, so a different charge has to be edited into each string.
	/// </summary>
	private static string[] clanPricez = {"Chi phí thành lập đội là 500 ngọc, bạn có muốn lập đội không ?", "Price to create team is 500 gem, do you want create new team ?" };
	private static string[] pagez = {"Trang", "Page" };
	/// <summary>
	/// A single entry containing a comma. billion() returns the whole string with the comma and
	/// does not split it into parts; millionz has the same shape.
	/// </summary>
	private static string[] billionz = {"Tỉ,bil" };
	private static string[] millionz = {"Tr,mil" };
	
	/// <summary>
	/// From here to the end of the region the tables are public and not readonly. Other classes can
	/// read them directly or assign a whole new array. Because every getter reads the field at call
	/// time, a replaced array is what the next getter call returns.
	/// </summary>
	public static string[] OKz = {"OK" };
	public static string[] CANCELz = {"Hủy" };
	public static string[] soundz = {"Bật âm thanh?" };
	public static string[] soundOnz = {"Bật" };
	public static string[] soundOffz = {"Im lặng" };
	public static string[] forwardz = {"Qua nhanh" };
	public static string[] regz = {"Đăng ký" };
	public static string[] signInz = {"Đăng nhập" };
	public static string[] deletez = {"Xoá" };
	public static string[] idz = {"Tên tài khoản" };
	public static string[] passz = {"Mật khẩu" };
	public static string[] getNewID1z = {"Nếu chưa có tài khoản," };
	public static string[] getNewID2z = {"xin bấm đăng ký"};
	public static string[] connectingz = { "Đang kết nối" };
	public static string[] pleaseWaitz = { "Xin chờ..." };
	public static string[] yesz = { "Có" };
	public static string[] noz = { "Không" };
	public static string[] invitez = { "mời bạn chơi" };
	public static string[] startGamez = { "Bắt đầu" };
	public static string[] shopz = { "Vật phẩm" };
	public static string[] newsz = { "Tin tức mới" };
	public static string[] chargez = { "Nạp tiền" };
	public static string[] charge2z = { "Nạp tiền" };
	public static string[] informationz = { "Thông tin" };
	public static string[] optionz = { "Cấu hình" };
	public static string[] playNowz = { "Chơi ngay" };
	public static string[] toareaz = { "Đến khu vực" };
	public static string[] playerSelectz = { "Chọn nhân vật" };
	public static string[] trainingz = { "Luyện tập" };
	public static string[] eventzz = { "Sự kiện" };
	public static string[] topScorez = { "Xếp hạng" };
	public static string[] FRIENDz = { "Bạn bè" };
	public static string[] achievementz = { "Thành tích" };
	public static string[] otherGamez = { "Game khác" };
	public static string[] namez = { "Tên" };
	public static string[] moneyz = { "Tiền" };
	public static string[] selectz = { "Chọn" };
	public static string[] exitz = { "Thoát" };
	public static string[] backz = { "Trở ra" };
	public static string[] closez = { "Đóng" };
	public static string[] updatez = { "Cập nhật" };
	public static string[] enterz = { "Vào" };
	public static string[] roomz = { "Phòng" };
	public static string[] ROOMz = { "PHÒNG" };
	/// <summary>
	/// The getter for this table is changePass(), a name that does not follow the usual pattern of
	/// the table name minus its trailing z.
	/// </summary>
	public static string[] change_passz = {"Đổi password"};
	
	public static string[] areaz = { "Khu vực" };
	public static string[] battleAreaz = { "Khu vực chơi" };
	/// <summary>
	/// The "\n" is part of the label, so it renders on two lines wherever the text is drawn as-is.
	/// </summary>
	public static string[] selectMapz = { "Chọn\nbản đồ" };

	public static string[] findFriendz = { "Tìm bạn chơi" };
	public static string[] changeTeamz = { "Đổi phe" };
	public static string[] friendz = { "Bạn bè" };
	public static string[] messz = { "Tin nhắn" };
	/// <summary>
	/// A separate array from messz even though the text is identical. message() and MESS() read
	/// different fields, so editing one does not change the other.
	/// </summary>
	public static string[] MESSz = { "Tin nhắn" };
	public static string[] leaveBattlez = { "Rời trận chiến" };

	public static string[] setMoneyz = { "Đặt tiền cược" };
	public static string[] setPassz = { "Đặt mật khẩu" };
	public static string[] setPersonz = { "Đặt số người" };
	public static string[] setBoardNamez = { "Đặt tên trận chiến" };
	public static string[] bulletNumberz = { "Số đạn" };
	public static string[] damagez = { "Sát thương" };
	public static string[] windEffectz = { "Ma sát gió" };

	/// <summary>
	/// There is no getter for this table. Its single row holds sixteen names in four groups of
	/// four, ordered by tier and then by number within the tier, and is read directly at index 0 by
	/// position.
	/// </summary>
	public static string[][] tenQuanHamz = {new string[] {"Sơ cấp 1","Sơ cấp 2","Sơ cấp 3","Sơ cấp 4","Trung cấp 1","Trung cấp 2","Trung cấp 3","Trung cấp 4","Cao cấp 1","Cao cấp 2","Cao cấp 3","Cao cấp 4","Siêu cấp 1","Siêu cấp 2","Siêu cấp 3","Siêu cấp 4"}
	};
	
	public static string[] training1z = { "Xin chào các bạn đến với phần luyện tập của MOBIARMY."};
	public static string[] training2z = { "Dùng các phím mũi tên qua lại để điều khiển nhân vật. Hãy thử xem." };
	public static string[] training3z = { "Thanh lực màu xanh bên dưới cho biết quãng đường bạn có thể đi." };
	public static string[] training4z = { "Dùng các phím mũi tên lên xuống để nhắm. Nhấn và giữ phím giữa để canh lực và bắn." };
	public static string[] training5z = { "Hãy cố gắng bắn rơi tên lính đối thủ của bạn." };
	public static string[] training6z = { "Khi bạn bị bắn hết máu. Bạn có thể chọn mục Dùng Item từ MENU. Hãy thử bơm máu" };
	public static string[] training7z = { "Xin chúc mừng. Bạn đã có thể tham gia cuộc chiến ngay bây giờ. Còn chờ gì nữa?"};
	/// <summary>
	/// Has a second, English entry, unlike the single-entry tables around it, so makeFriend()
	/// accepts a language of 0 or 1.
	/// </summary>
	public static string[] makeFriendz = { "Kết bạn", "Make friends" };
	
	/// <summary>
	/// One row whose positions are the item indices. items() returns that row array itself rather
	/// than a copy, so writing into the returned array changes the shared table for every later
	/// caller. Reordering entries shifts which name belongs to which index.
	/// </summary>
	public static string[][] itemsz = {new string[] {"Phục hồi HP","Teleport","Bắn x2","Di chuyển x2","Tàng hình","Ngưng gió","Bom phá đất","Lựu đạn","Bom hủy diệt","Tơ nhện","HP đồng đội","Đạn trái phá","Túi đựng item 1","Túi đựng item 2","Túi đựng item 3","Túi đựng item 3","Đạn Lazer","Đạn vòi rồng","Chuột gắn bom","Tên lửa","Đạn xuyên đất","Sao băng","Mưa đạn","Khoang đất","Tự sát","Bom mù","Khoang đất 2","UFO","Đóng băng","Khói độc","Tơ nhện 2","Bom hẹn giờ","HP 50%","HD 100%","Vô hình","Ma cà rồng","Rock man","Cyber girl"}};
	
	public static string[] chuacobanz = {"Bạn chưa có bạn"};
	public static string[] xinchonmenuz = {"Xin chọn Menu/Thêm bạn"};
	
	public static string[] themtuphongchoz = {"hoặc thêm từ phòng chờ."};
	public static string[] buyz = {"Mua"};
	public static string[] receiveGemz = {"Nhận thưởng"};
	public static string[] pricez = {"Giá"};
	public static string[] perz = {"cái"};
	public static string[] vaoxemtinz = {"Bạn có muốn thoát game để vào xem tin tức không?"};
	public static string[] paymentMethodz = {"Hình thức nạp tiền"};
	public static string[] usez = {"Dùng"};
	/// <summary>
	/// One row of four list titles. top() returns the row array by reference, in this order.
	/// </summary>
	public static string[][] topz = {new string[] {"top đại gia","Bảng thành tích","Danh sách bạn bè","Danh sách mời bạn"}};
	public static string[] replyz = {"Trả lời"};
	public static string[] noMess1z = {"(không có tin đến)"};
	public static string[] noMess2z = {"Để gửi tin đi, xin"};
	public static string[] noMess3z = {"vào mục Bạn bè"};
	public static string[] bossz = {"chủ"};
	public static string[] freeItemz = {"Miễn phí"};
	public static string[] havingz = {"Đang có"};
	public static string[] howMuchz = {"Bạn sẽ mua bao nhiêu ?"};
	public static string[] amthanhz = {"âm thanh"};
	public static string[] vibratez = {"Rung"};
	public static string[] graphicQualityz = {"Cấu hình đồ họa"};
	public static string[] imageQualityz = {"Chất lượng ảnh"};
	public static string[] macdinhz = {"Mặc định"};
	public static string[] khacz = {"Khác"};
	
	/// <summary>
	/// Ends with a space so a current amount can be appended straight after the question.
	/// </summary>
	public static string[] buyCharactorz = {"Bạn có muốn sở hữu nhân vật này không? Bạn đang có "};
	public static string[] tradingz = {"Đang giao dịch..."};
	public static string[] noMoneyz = {"Bạn chưa đủ tiền để mua, vui lòng quay lại sau."};
	public static string[] addFriendz = {"Thêm bạn"};
	public static string[] morez = {"Xem thêm"};
	public static string[] deleteFriendz = {"Xóa bạn"};
	public static string[] gettingListz = {"Lấy danh sách..."};
	public static string[] deletingz = {"Đang xóa..."};

	/// <summary>
	/// Message text only. The minimum length in the text is not checked anywhere in this class.
	/// </summary>
	public static string[] input4z = {"Bạn phải nhập ít nhất 4 ký tự"};
	public static string[] inputNamez = {"Nhập tên bạn muốn thêm:"};
	public static string[] searchingz = {"Đang tìm người bạn này..."};
	public static string[] justSentz = {"Bạn vừa gửi tin. Xin chờ giây lát để có thể gửi thêm một tin nữa"};
	public static string[] hasSentz = {"Đã gửi tin nhắn"};
	/// <summary>
	/// sendToz ends with a space and sendTo2z starts and ends with one, so each can sit between
	/// names without extra spacing. That spacing is part of the text and trimming it would run
	/// words together.
	/// </summary>
	public static string[] sendToz = {"Gửi đến "};
	public static string[] sendTo2z = {" gửi đến "};
	public static string[] sendMessz = {"Nhắn tin"};
	public static string[] invitedz = {"Đã mời chơi"};
	public static string[] moichoiz = {"Mời chơi"};

	public static string[] idPleasez = {"Nhập Game ID muốn đăng nhập."};
	public static string[] passPleasez = {"Nhập password để đăng nhập."};
	public static string[] loggingz = {"Đang đăng nhập"};
	public static string[] idRegPleasez = {"Vui lòng nhập Game ID muốn đăng ký vào ô trên."};
	public static string[] passRegPleasez = {"Bạn phải nhập password đăng ký."};
	public static string[] retypePassz = {"Nhập lại password trên:"};
	public static string[] notMathz = {"Password bạn vừa gõ không khớp với password phía trên"};

	public static string[] oldPassz = {"Mật khẩu cũ: "};
	public static string[] newPassz = {"Mật khẩu mới: "};
	public static string[] retypeNewPassz ={"Nhập lại mật khẩu mới: "};
	public static string[] plOldPassz ={"Bạn phải nhập mật khẩu cũ."};
	public static string[] plNewPassz ={"Bạn phải nhập mật khẩu mới."};
	public static string[] plRetypeNewPassz ={"Bạn phải nhập lại mật khẩu mới"};
	public static string[] newPassNotMathz ={"Nhập sai mật khẩu mới"};

	public static string[] deleteAllz ={"Xóa hết"};
	public static string[] newMessz ={"Soạn tin mới"};
	public static string[] toNewMessz={"Để soạn tin mới, xin vào mục Bạn Bè rồi chọn nhắn tin"};
	
	public static string[] cannotKickz ={"Không thể kick vì người này đã sẵn sàng"};
	public static string[] cannotReadyz ={"Bạn không thể sẵn sàng do không đủ tiền"};
	public static string[] readyz ={"Sẵn sàng"};
	public static string[] areReadyz ={"Đang sẵn sàng"};
	public static string[] totalstakesz={"Số tiền"};
	/// <summary>
	/// The trailing space lets an amount follow directly.
	/// </summary>
	public static string[] onlyHavez={"Bạn chỉ có "};

	public static string[] setPassedz={"Đã đặt mật khẩu"};
	public static string[] setBoardNamefinishz={"Đã đặt xong"};
	public static string[] notReadyz={"Mọi người chưa sẵn sàng"};
	public static string[] notEnoughMoneyz={"Bạn không đủ tiền."};
	public static string[] kocotienz={"Bạn chưa đủ tiền để mua."};
	public static string[] loadingz ={"Đang bắt đầu"};
	public static string[] thanksz={"Cám ơn bạn đã mua hàng!"};
	public static string[] fullItemz={"Item này đã đầy."};
	public static string[] addFriendSuccessz={"Thêm bạn thành công"};
	public static string[] cannotaddFriendz={"Không thể thêm bạn vì đã có quá nhiều bạn."};
	public static string[] isExistz={"Không thể thêm người này vì đã có sẵn."};

	public static string[] connectFailz={"Kết nối thất bại, xin kiểm tra đường truyền."};
	public static string[] cannotdeletez={"Không thể xóa người này."};
	public static string[] serverDisconnectz={"Máy chủ tắt hoặc mất sóng."};
	public static string[] ExistsNickz={"Tài khoản đã có người sử dụng"};

	public static string[] sendSMSz={"Đã gửi thông tin đăng ký thành công. Xin thoát game và chờ giây lát."};
	public static string[] sendSMSFailz={"Không thể gởi tin nhắn. Xin kiểm tra tiền và thử khởi động lại game."};

	public static string[] notFindIDz={"Không tìm thấy nick bạn vừa nhập"};
	public static string[] themz={"Thêm"};
	public static string[] vaoz={"vào danh sách bạn bè"};
	public static string[] autoOpenz={"Nếu điện thoại không tự mở trình duyệt, xin vui lòng tắt Mobi Army"};
	public static string[] seriNumberz={"Số seri"};
	public static string[] pinNumberz={"Mã số thẻ (PIN)"};
	public static string[] inputSeriz={"Bạn phải nhập số seri"};
	public static string[] inputPINz={"Bạn phải nhập mã số thẻ (PIN)"};
	public static string[] WINz={"Bạn Đã Thắng !"};
	public static string[] LOSEz={"Bạn Đã Thua !"};
	public static string[] RAWz={"Hòa !"};

	public static string[] CONTINUEz={"Tiếp tục"};
	public static string[] USEITEMz={"Dùng ITEM"};
	public static string[] VIEWMAPz={"Xem Bản Đồ"};
	public static string[] SKIPz={"Bỏ lượt"};
	public static string[] LEAVEBATTLEz={"Rời trận chiến"};

	public static string[] youWillLosez={"Bạn sẽ bị xử thua, bạn có muốn thoát ra không ?"};
	public static string[] wantExitz={"Bạn có muốn thoát ra không ?"};
	public static string[] exitToWatchNewsz={"Bạn có muốn thoát game để vào xem tin tức không ?"};
	public static string[] sendSuccessz={"Gửi tin nhắn thành công"};
	public static string[] sendFailz={"Gửi tin nhắn thất bại"};
	public static string[] addingz={"Đang thêm"};

	// mới
	public static string[] startingz={"Đang bắt đầu..."};
	public static string[] getRoomListz={"Lấy danh sách phòng"};
	public static string[] joinz={"Tham gia"};
	public static string[] settingz={"Cài đặt"};
	public static string[] beginz={"Bắt đầu"};
	public static string[] cannotLeavez={"Bạn không thể rời trận chiến khi đang sẵn sàng"};
	public static string[] buyMoreBagz={"Xin mua thêm túi đồ tại cửa hàng."};
	/// <summary>
	/// chicothez ends with a space and itemnayz starts with one, so a count placed between them
	/// yields correctly spaced text.
	/// </summary>
	public static string[] chicothez={"Chỉ có thể mang theo "};
	public static string[] itemnayz={" item này"};
	public static string[] emptyz={"Số lượng item này đã hết. Xin hãy mua thêm từ của hàng."};
	public static string[] kickedz={"Bạn bị kick bởi chủ phòng."};
	public static string[] viewScorez={"Xem thành tích..."};

	public static string[] winz={"Thắng"};
	public static string[] losez={"Thua"};
	public static string[] rawz={"Hòa"};

	public static string[] cantseez={"Không thể xem thông tin"};
	public static string[] noReadyz={"Ko s.sàng"};
	public static string[] helloz={"Xin chào, mình có thể giúp gì được cho bạn?"};
	public static string[] seez={"Xem"};
	
	public static string[] cannotsendMessz={"Không thể gửi tin nhắn. Xin soạn tin: "};
	public static string[] forgotPassz={"Quên m.khẩu"};
	public static string[] questionz={"Câu hỏi thường gặp"};
	public static string[] callhotlinez={"Gọi hotline"};
	
	/// <summary>
	/// One of the few two-entry tables in this block, so usingPhone() accepts language 1, while its
	/// neighbour usingPhone2() does not.
	/// </summary>
	public static string[] usingPhonez={"Có phải bạn đang dùng số điện thoại đăng ký tài khoản không?", "Are you using the phone number to register your account?"};
	public static string[] usingPhone2z={"Bạn phải dùng số điện thoại đăng ký tài khoản để lấy lại mật khẩu."};
	public static string[] Questionz={"Một số máy cần thoát game để thực hiện thao tác này. bạn muốn thoát không?"};
	public static string[] finishz={"Đóng"};

	public static string[] emptyRoomz={"Chọn khu vực"};
	public static string[] randomz={"Ngẫn nhiên"};

	public static string[] downloadz={"Đang tải dữ liệu..."};

	public static string[] shop_eqz={"Trang bị"};
	public static string[] experiencez={"Kinh nghiệm"};
	// tiếp
	public static string[] sendMessMoneyz={"Đang gửi tin nhắn nạp tiền."};
	/// <summary>
	/// The charge limit appears only as text. Nothing here counts charges or enforces a time
	/// window.
	/// </summary>
	public static string[] sendMoneySuccz={"Đã nạp tiền xong. Xin chờ tin nhắn xác nhận. Lưu ý bạn chỉ nạp được 3 lần trong 5 phút."};
	public static string[] SPECIALz={"Kĩ năng đặc biệt"};
	
	public static string[] areYouSurez={"Bạn có chắc không ?"};
	public static string[] rememberz={"Nhớ"};
	public static string[] detailz={"Chi tiết"};
	public static string[] agreez={"Đồng ý"};
	public static string[] heathz={"Sinh lực"};
	public static string[] damz={"Sức mạnh"};
	public static string[] defendz={"Phòng thủ"};
	public static string[] luckyz={"May mắn"};
	public static string[] teamz={"Đồng đội"};
	public static string[] xuz={"vàng"};
	public static string[] luongz={"ngọc"};
	/// <summary>
	/// A shorter form for the same currency as luongz, reached through luong2(). Both are separate
	/// arrays.
	/// </summary>
	public static string[] luong2z={"lg"};
	public static string[] RULETz={"QUAY SỐ"};
	public static string[] INVENTORYz={"Trang bị"};
	public static string[] sinhlucz={"Sinh lực"};
	public static string[] sucmanhz={"Sức mạnh"};
	public static string[] phongthuz={"Phòng thủ"};
	public static string[] maymanz={"May mắn"};
	public static string[] dongodiz={"Đồng đội"};
	public static string[] All5z={"+5% tất cả các thuộc tính"};
	public static string[] exprz={"Ngày hết hạn"};
	public static string[] eSlotz={"Slot trống"};
	public static string[] chatAllz={"chat với toàn đội"};
	
	public static string[] muaXuz={"Mua bằng xu"};
	public static string[] muaLuongz={"Mua bằng lượng"};
	public static string[] thanhvienz={"Thành viên"};
	public static string[] doitruongz={"Đội trưởng"};
	public static string[] ngansachz={"Ngân sách"};
	public static string[] ngaythanhlapz={"Ngày thành lập"};
	public static string[] clanItemz={"Vui lòng vào cửa hàng để mua item"};
	public static string[] timez={"Thời gian"};
	public static string[] TOPCLANz={"TOP ĐỘI"};
	public static string[] topClanz={"Top đội"};
	
	public static string[] ruongdoz={"Rương đồ"};
	public static string[] chuacodoz={"Chưa có đồ trong rương"};
	public static string[] trangbiz={"Trang bị"};
	public static string[] kethopz={"Sử dụng"};
	public static string[] xacnhanz={"Xác nhận"};
	public static string[] luutrangthaiz={"Bạn có muốn lưu trạng thái này không ?"};
	/// <summary>
	/// banphaitrenz ends with a space and moicothez begins with one, so a level number can sit
	/// between the two pieces.
	/// </summary>
	public static string[] banphaitrenz={"Bạn phải trên level "};
	public static string[] moicothez={" mới có thể sử dụng trạng bị này"};
	public static string[] nhapsoluongz={"Nhập số lượng"};
	public static string[] diemdongdoiz={" điểm đồng đội"};
	public static string[] battaticonz={"Bật/Tắt icon"};
	public static string[] lamlaiz={"Làm lại"};
	
	public static string[] THANHVIENDOIz={"THÀNH VIÊN ĐỘI"};
	public static string[] xoadulieuz={"Xóa dữ liệu tạm"};
	public static string[] quayz={"Quay"};
	public static string[] muctienz={"Mức tiền"};
	/// <summary>
	/// Both this prompt and the next end with a space so a price or reward can be appended
	/// directly.
	/// </summary>
	public static string[] bancomuonz={"Bạn có muốn chơi quay số với giá "};
	public static string[] xinchucmungz={"Xin chúc mừng, phần thưởng của bạn là "};
	public static string[] lansauz={"Chúc may mắn lần sau"};
	
	public static string[] NANGCAPz={"Nâng cấp"};
	public static string[] QUAYSOz={"Quay sô"};
	public static string[] DODACBIETz={"Đồ đặc biệt"};
	public static string[] CUAHANGz={"Cửa hàng"};
	public static string[] BIETDOIz={"Biệt đội"};
	public static string[] BANGDANHDUz={"Bảnh danh dự"};
	
	public static string[] chuacodoiz={"Bạn chưa có đội, bạn có muốn đăng kí vào đội không"};
	
	public static string[] shoptrangbiz={"Shop trang bị"};
	/// <summary>
	/// bancochac1z, bancochac2z and bancochac3z are fragments meant to be joined with other text
	/// between them. The leading and trailing spaces are part of each fragment. bancochacz is a
	/// separate one-piece variant ending with a space for a price.
	/// </summary>
	public static string[] bancochacz={"Bạn có chắc muốn mua với giá "};
	public static string[] bancochac1z={"Bạn có chắc muốn mua "};
	public static string[] bancochac2z={" với giá "};
	public static string[] bancochac3z={" không?"};
	
	public static string[] cuahangz={"Cửa hàng"};
	public static string[] muasudungz={"Bạn có chắc muốn mua và sử dụng item này không ?"};
	public static string[] dathangz={"Đặt hàng"};
	public static string[] ngayz={"ngày"};
	public static string[] gioz={"giờ"};
	
	public static string[] shopDacBietz={"Shop đặc biệt"};
	public static string[] bossbattlez={"Đấu trùm"};
	public static string[] chonItemz={"Chọn item"};
	public static string[] giaodichz={"Giao dịch thành công."};
	public static string[] chooseServerz={"Chọn máy chủ"};
	
	public static string[] MISSIONz={"Nhiệm vụ"};
	public static string[] missionz={"Nhiệm vụ"};
	public static string[] nhanthuongz={"Nhận thưởng"};
	public static string[] ITEM_DOIz={"Item đội"};
	public static string[] topCaoThuTuanz={"Cao thủ tuần"};
	public static string[] topXuTuanz={"Đại gia tuần"};
	public static string[] topCaothuz={"Cao thủ"};
	public static string[] topDaigiaXuz={"Đại gia xu"};
	public static string[] topDaigiaLuongz={"Đại gia lượng"};
	public static string[] chonmaychuz={"Chọn máy chủ"};
	
	public static string[] fomulaz={"Công thức"};
	public static string[] levelRequirez={"Level yêu cầu"};
	public static string[] conthucchetaoz={"CÔNG THỨC CHẾ TẠO"};
	public static string[] congthuccapz={"Công thức cấp"};
	public static string[] chedoz={"Chế đồ"};
	public static string[] goptienXuz={"Góp tiền xu"};
	public static string[] goptienLuongz={"Góp tiền lượng"};
	public static string[] nhapsoxuz={"Nhập số xu đóng góp"};
	public static string[] nhapsoLuongz={"Nhập số lượng đóng góp"};
	public static string[] phanthuongz={"Phần thưởng"};
	
	public static string[] ADVERTISEz ={"Diễn đàn"};
	public static string[] ACCOUNTz ={"Tài khoản"};
	public static string[] FUNCTIONz ={"Chức năng"};
	
	public static string[] dangkibaovez ={"Đăng kí để bảo vệ tài khoản"};
	public static string[] regNotez ={"Vui lòng nhập số điện thoại hoặc địa chỉ email,sau đó nhập mật khẩu để tạo tài khoản mới"};
	public static string[] changeAccz ={"Đổi tài khoản"};
	public static string[] wantExitGamez ={"Bạn có muốn thoát ra không ?"};
	public static string[] yourTurnz ={"Đến lượt bạn"};
	/// <summary>
	/// This field's name puts the suffix after the z. Its getter is yourTurn2().
	/// </summary>
	public static string[] yourTurnz2 ={"Được bắn tiếp"};
	public static string[] deletedFriendScz ={"Xóa bạn"};
	/// <summary>
	/// Two rows, one per language, each holding two options in the same order. quality() returns
	/// the row, so with language 1 quality()[0] is "High" and quality()[1] is "Low".
	/// </summary>
	public static string[][] qualityz={new string[] {"Cao","Thấp"}, new string[] {"High","Low"}};
	public static string[] cameraModez ={"Chế độ Camera"};
#endregion

	// tiếp
	private static string[] GETOUTz;
	private static string[] USEz;
	private static string[] move_to_chestz;
	private static string[] move_to_chest2z;
	private static string[] MOVEOUTz;

	/// <summary>
	/// Plain strings, not tables. They take no part in the language index and have no getters, so
	/// they return the same text whatever language holds. Being public and not readonly, they can
	/// be reassigned by other classes.
	/// </summary>
	public static string	trade			= "Giao dịch";
	/// <summary>
	/// not_lock_trade and locked_trade begin with a space so they can follow a name directly. Their
	/// _upper variants start a sentence without the space.
	/// </summary>
	public static string	not_lock_trade	= " chưa khóa giao dịch";
	public static string	not_lock_trade_upper = "Chưa khóa giao dịch";
	public static string	locked_trade	= " đã khóa giao dịch";
	public static string	locked_trade_upper	= "Đã khóa giao dịch";
	public static string	lock_trade		= "Khóa giao dịch";
	public static string	wait_opp_lock_trade	= "Chờ đối thủ khóa";
	/// <summary>
	/// The quoted label matches the text held in done, so changing one without the other makes the
	/// instruction point at a label that is not shown.
	/// </summary>
	public static string	press_done		= "Nhất nút 'Xong'";
	public static string	done			= "Xong";
	/// <summary>
	/// A two-part label split for display, not two languages. item_give and inventory have the same
	/// two-piece shape and are likewise read directly.
	/// </summary>
	public static string[]	item_receive	= {"Item", "nhận"};
	public static string[]	inventory	= {"Hành","Trang"};
	public static string[]	item_give		= {"Item", "cho"};
	public static string	opponent		= "Đối phương";
	public static string	lockz			= "Khóa";
	public static string	you				= "Bạn";
	public static string	money_trade		= "Số tiền giao dịch";
	/// <summary>
	/// Begins with a space so it can follow a player's name directly.
	/// </summary>
	public static string	want_to_trade	= " muốn giao dịch với bạn, bạn có đồng ý không ?";
	public static string	do_u_sure_to_trade	= "Bạn có chắc muốn giao dịch với những vật phẩm trên không ?";
	public static string	input_money_to_trade	= "Nhập số tiền muốn giao dịch";
	public static string	input_money		= "Nhập số tiền";
	public static string	input_money_wrong	= "Nhập sai số tiền, vui lòng nhập lại";
	public static string	not_enough_money	= "Bạn không đủ tiền, vui lòng nhập lại";
	public static string	input_quantity_to_trade	= "Nhập số lượng muốn giao dịch";
	public static string	input_quantity	= "Nhập số lượng";
	public static string	input_quantity_wrong	= "Nhập sai số lượng, vui lòng nhập lại";
	public static string	already_has_item		= "Đã có vật phẩm này";
	public static string	unlock_item_to_trade	= "Vui lòng mở khóa trước khi sử dụng vật phẩm để giao dịch";
	public static string	select_item		= "Chọn vật phẩm";
	public static string	item_receive2	= "Item nhận";
	/// <summary>
	/// The "\n" breaks the label over two lines.
	/// </summary>
	public static string	use_for_trade	= "Sử dụng\nđể GD";

	/// <summary>
	/// Every method from here to the end follows one pattern: it indexes its table with the current
	/// language and returns that element. There is no fallback or default, so a language value
	/// outside a table's bounds makes that getter throw. Most getters are named after their table
	/// without the trailing z. The exceptions are noted where they occur.
	/// </summary>
	public static string yourTurn() { return yourTurnz[language]; }
	public static string yourTurn2() { return yourTurnz2[language]; }
	public static string wantExitGame() { return wantExitGamez[language]; }
	public static string changeAcc() { return changeAccz[language]; }
	public static string regNote() { return regNotez[language]; }
	/// <summary>
	/// Reads dangkibaovez. The method name does not match the field it reads.
	/// </summary>
	public static string dangkidevaobe() { return dangkibaovez[language]; }
	public static string note() { return notez[language]; }
	public static string phanthuong() { return phanthuongz[language]; }
	public static string nhapsoxu() { return nhapsoxuz[language]; }
	public static string nhapsoLuong() { return nhapsoLuongz[language]; }
	public static string goptienXu() { return goptienXuz[language]; }
	public static string goptienLuong() { return goptienLuongz[language]; }
	public static string chedo() { return chedoz[language]; }
	public static string congthuccap() { return congthuccapz[language]; }
	/// <summary>
	/// Reads conthucchetaoz, whose name is spelled differently from this method's.
	/// </summary>
	public static string congthucchetao() { return conthucchetaoz[language]; }
	public static string levelRequire() { return levelRequirez[language]; }
	public static string fomula() { return fomulaz[language]; }
	public static string chonmaychu() { return chonmaychuz[language]; }
	/// <summary>
	/// Reads topCaoThuTuanz. Only letter case differs from the method name.
	/// </summary>
	public static string topCaothuTuan() { return topCaoThuTuanz[language]; }
	public static string topXuTuan() { return topXuTuanz[language]; }
	public static string topCaothu() { return topCaothuz[language]; }
	/// <summary>
	/// Reads topDaigiaXuz. Letter case differs from the method name.
	/// </summary>
	public static string topDaiGiaXu() { return topDaigiaXuz[language]; }
	public static string topDaigiaLuong() { return topDaigiaLuongz[language]; }
	public static string ITEM_DOI() { return ITEM_DOIz[language]; }
	public static string nhanthuong() { return nhanthuongz[language]; }
	public static string mission() { return missionz[language]; }
	public static string MISSION() { return MISSIONz[language]; }
	public static string chooseServer() { return chooseServerz[language]; }
	public static string giaodich() { return giaodichz[language]; }
	public static string chonItem() { return chonItemz[language]; }
	/// <summary>
	/// Reads shopDacBietz, although the method name drops a letter.
	/// </summary>
	public static string shoDacBiet() { return shopDacBietz[language]; }
	public static string gio() { return gioz[language]; }
	public static string ngay() { return ngayz[language]; }
	public static string dathang() { return dathangz[language]; }
	/// <summary>
	/// Reads muasudungz, not a field named after this method.
	/// </summary>
	public static string muavasudung() { return muasudungz[language]; }
	public static string cuahang() { return cuahangz[language]; }
	/// <summary>
	/// Each of these four getters returns one fragment. Assembling the full question from fragments
	/// 1 to 3 with values between them is left to the caller, who must keep the fragments' built-in
	/// spaces.
	/// </summary>
	public static string bancochac() { return bancochacz[language]; }
	public static string bancochac1() { return bancochac1z[language]; }
	public static string bancochac2() { return bancochac2z[language]; }
	public static string bancochac3() { return bancochac3z[language]; }
	public static string shoptrangbi() { return shoptrangbiz[language]; }
	public static string chuacodoi() { return chuacodoiz[language]; }
	public static string BANGDANHDU() { return BANGDANHDUz[language]; }
	public static string CUAHANG() { return CUAHANGz[language]; }
	public static string BIETDOI() { return BIETDOIz[language]; }
	public static string DODACBIET() { return DODACBIETz[language]; }
	public static string QUAYSO() { return QUAYSOz[language]; }
	public static string NANGCAP() { return NANGCAPz[language]; }
	public static string lansau() { return lansauz[language]; }
	public static string xinchucmung() { return xinchucmungz[language]; }
	public static string bancomuon() { return bancomuonz[language]; }
	public static string muctien() { return muctienz[language]; }
	public static string quay() { return quayz[language]; }
	public static string xoadulieu() { return xoadulieuz[language]; }
	public static string THANHVIENDOI() { return THANHVIENDOIz[language]; }
	public static string lamlai() { return lamlaiz[language]; }
	public static string battaticon() { return battaticonz[language]; }
	/// <summary>
	/// The returned text begins with a space, so it is meant to follow a number directly.
	/// </summary>
	public static string diemdongdoi() { return diemdongdoiz[language]; }
	public static string nhapsoluong() { return nhapsoluongz[language]; }
	public static string banphaitren() { return banphaitrenz[language]; }
	public static string moicothe() { return moicothez[language]; }
	public static string luutrangthai() { return luutrangthaiz[language]; }
	public static string xacnhan() { return xacnhanz[language]; }
	public static string trangbi() { return trangbiz[language]; }
	public static string kethop() { return kethopz[language]; }
	public static string chuacodo() { return chuacodoz[language]; }
	public static string ruongdo() { return ruongdoz[language]; }
	public static string topClan() { return topClanz[language]; }
	public static string TOPCLAN() { return TOPCLANz[language]; }
	public static string time() { return timez[language]; }
	public static string clanItem() { return clanItemz[language]; }
	public static string doitruong() { return doitruongz[language]; }
	public static string ngansach() { return ngansachz[language]; }
	public static string ngaythanhlap() { return ngaythanhlapz[language]; }
	public static string thanhvien() { return thanhvienz[language]; }
	public static string muaLuong() { return muaLuongz[language]; }
	public static string muaXu() { return muaXuz[language]; }
	public static string chatAll() { return chatAllz[language]; }
	public static string eSlot() { return eSlotz[language]; }
	public static string expr() { return exprz[language]; }
	public static string All5() { return All5z[language]; }
	public static string sinhluc() { return sinhlucz[language]; }
	public static string sucmanh() { return sucmanhz[language]; }
	public static string phongthu() { return phongthuz[language]; }
	public static string mayman() { return maymanz[language]; }
	/// <summary>
	/// Reads dongodiz, whose name is spelled differently from this method's.
	/// </summary>
	public static string dongdoi() { return dongodiz[language]; }
	public static string INVENTORY() { return INVENTORYz[language]; }
	public static string RULET() { return RULETz[language]; }
	public static string luong2() { return luong2z[language]; }
	public static string xu() { return xuz[language]; }
	public static string luong() { return luongz[language]; }
	public static string heath() { return heathz[language]; }
	public static string dam() { return damz[language]; }
	public static string defend() { return defendz[language]; }
	public static string lucky() { return luckyz[language]; }
	public static string team() { return teamz[language]; }
	public static string agree() { return agreez[language]; }
	public static string detail() { return detailz[language]; }
	public static string SPECIAL() { return SPECIALz[language]; }
	public static string remember() { return rememberz[language]; }
	public static string areYouSure() { return areYouSurez[language]; }
	public static string bossbattle() { return bossbattlez[language]; }
	public static string download() { return downloadz[language]; }
	public static string random() { return randomz[language]; }
	public static string emptyRoom() { return emptyRoomz[language]; }
	public static string finish() { return finishz[language]; }
	public static string Question() { return Questionz[language]; }
	public static string usingPhone2() { return usingPhone2z[language]; }
	/// <summary>
	/// Backed by a two-entry table, so unlike most getters here it works with language 1.
	/// </summary>
	public static string usingPhone() { return usingPhonez[language]; }
	public static string callhotline() { return callhotlinez[language]; }
	public static string question() { return questionz[language]; }
	public static string forgotPass() { return forgotPassz[language]; }
	public static string cannotsendMess() { return cannotsendMessz[language]; }
	public static string see() { return seez[language]; }
	/// <summary>
	/// Reads helloz, although the method name is spelled differently.
	/// </summary>
	public static string helo() { return helloz[language]; }
	public static string RAW() { return RAWz[language]; }
	public static string noReady() { return noReadyz[language]; }
	public static string cantsee() { return cantseez[language]; }
	public static string raw() { return rawz[language]; }
	public static string lose() { return losez[language]; }
	public static string win() { return winz[language]; }
	public static string viewScore() { return viewScorez[language]; }
	public static string kicked() { return kickedz[language]; }
	public static string empty() { return emptyz[language]; }
	public static string itemnay() { return itemnayz[language]; }
	public static string chicothe() { return chicothez[language]; }
	public static string buyMoreBag() { return buyMoreBagz[language]; }
	public static string cannotLeave() { return cannotLeavez[language]; }
	public static string begin() { return beginz[language]; }
	public static string setting() { return settingz[language]; }
	public static string join() { return joinz[language]; }
	/// <summary>
	/// Reads getRoomListz. Letter case differs from the method name.
	/// </summary>
	public static string getRoomlist() { return getRoomListz[language]; }
	public static string starting() { return startingz[language]; }
	public static string adding() { return addingz[language]; }
	public static string sendSuccess() { return sendSuccessz[language]; }
	public static string sendFail() { return sendFailz[language]; }
	public static string exitToWatchNews() { return exitToWatchNewsz[language]; }
	public static string wantExit() { return wantExitz[language]; }
	public static string youWillLose() { return youWillLosez[language]; }
	public static string CONTINUE() { return CONTINUEz[language]; }
	public static string USEITEM() { return USEITEMz[language]; }
	public static string LEAVEBATTLE() { return LEAVEBATTLEz[language]; }
	public static string SKIP() { return SKIPz[language]; }
	public static string VIEWMAP() { return VIEWMAPz[language]; }
	public static string WIN() { return WINz[language]; }
	public static string LOSE() { return LOSEz[language]; }
	/// <summary>
	/// Reads inputPINz. Letter case differs from the method name.
	/// </summary>
	public static string inputPin() { return inputPINz[language]; }
	public static string inputSeri() { return inputSeriz[language]; }
	public static string pinNumber() { return pinNumberz[language]; }
	public static string seriNumber() { return seriNumberz[language]; }
	public static string sendMoneySucc() { return sendMoneySuccz[language]; }
	public static string sendMessMoney() { return sendMessMoneyz[language]; }
	public static string autoOpen() { return autoOpenz[language]; }
	public static string them() { return themz[language]; }
	public static string vao() { return vaoz[language]; }
	public static string notFindID() { return notFindIDz[language]; }
	public static string sendSMSFail() { return sendSMSFailz[language]; }
	public static string sendSMS() { return sendSuccessz[language]; }
	public static string ExistsNick() { return ExistsNickz[language]; }
	/// <summary>
	/// Reads serverDisconnectz.
	/// </summary>
	public static string serverDis() { return serverDisconnectz[language]; }
	public static string cannotdelete() { return cannotdeletez[language]; }
	/// <summary>
	/// Reads deletedFriendScz, whose name differs slightly from this method's.
	/// </summary>
	public static string deleteFriendSc() { return deletedFriendScz[language]; }
	public static string connectFail() { return connectFailz[language]; }
	public static string isExist() { return isExistz[language]; }
	public static string cannotaddFriend() { return cannotaddFriendz[language]; }
	public static string addFriendSuccess() { return addFriendSuccessz[language]; }
	public static string fullItem() { return fullItemz[language]; }
	public static string thanks() { return thanksz[language]; }
	public static string kocotien() { return kocotienz[language]; }
	public static string loading() { return loadingz[language]; }
	public static string notEnoughMoney() { return notEnoughMoneyz[language]; }
	public static string notReady() { return notReadyz[language]; }
	public static string setBoardNamefinish() { return setBoardNamefinishz[language]; }
	public static string setPassed() { return setPassedz[language]; }
	public static string onlyHave() { return onlyHavez[language]; }
	public static string totalstakes() { return totalstakesz[language]; }
	public static string ready() { return readyz[language]; }
	public static string areReady() { return readyz[language]; }
	public static string cannotReady() { return cannotReadyz[language]; }
	public static string cannotKick() { return cannotKickz[language]; }
	public static string toNewMess() { return toNewMessz[language]; }
	public static string newMess() { return newMessz[language]; }
	public static string deleteAll() { return deleteAllz[language]; }
	public static string plOldPass() { return plOldPassz[language]; }
	public static string plNewPass() { return plNewPassz[language]; }
	public static string plRetypeNewPass() { return plRetypeNewPassz[language]; }
	public static string newPassNotMath() { return newPassNotMathz[language]; }
	public static string oldPass() { return oldPassz[language]; }
	public static string newPass() { return newPassz[language]; }
	public static string retypeNewPass() { return retypeNewPassz[language]; }
	public static string idPlease() { return idPleasez[language]; }
	public static string notMath() { return notMathz[language]; }
	public static string retypePass() { return retypePassz[language]; }
	public static string passRegPlease() { return passRegPleasez[language]; }
	public static string idRegPlease() { return idRegPleasez[language]; }
	public static string logging() { return loggingz[language]; }
	public static string passPlease() { return passPleasez[language]; }
	public static string moichoi() { return moichoiz[language]; }
	public static string invited() { return invitedz[language]; }
	public static string sendMess() { return sendMessz[language]; }
	public static string hasSent() { return hasSentz[language]; }
	public static string sendTo() { return sendToz[language]; }
	public static string sendTo2() { return sendTo2z[language]; }
	public static string justSent() { return justSentz[language]; }
	public static string searching() { return searchingz[language]; }
	public static string inputName() { return inputNamez[language]; }
	public static string input4() { return input4z[language]; }
	public static string deleting() { return deletingz[language]; }
	public static string gettingList() { return gettingListz[language]; }
	public static string addFriend() { return addFriendz[language]; }
	public static string more() { return morez[language]; }
	public static string deleteFriend() { return deleteFriendz[language]; }
	public static string noMoney() { return noMoneyz[language]; }
	public static string trading() { return tradingz[language]; }
	public static string buyCharactor() { return buyCharactorz[language]; }
	/// <summary>
	/// Reads paymentMethodz.
	/// </summary>
	public static string payMethod() { return paymentMethodz[language]; }
	public static string no() { return noz[language]; }
	public static string yes() { return yesz[language]; }
	/// <summary>
	/// Returns the language's row array itself, not a copy, so changing an element through the
	/// returned reference changes what later calls see.
	/// </summary>
	public static string[] quality() { return qualityz[language]; }
	public static string macdinh() { return macdinhz[language]; }
	public static string khac() { return khacz[language]; }
	public static string imageQuality() { return imageQualityz[language]; }
	public static string graphicQuality() { return graphicQualityz[language]; }
	public static string vibrate() { return vibratez[language]; }
	public static string amthanh() { return amthanhz[language]; }
	public static string howMuch() { return howMuchz[language]; }
	public static string having() { return havingz[language]; }
	public static string freeItem() { return freeItemz[language]; }
	public static string boss() { return bossz[language]; }
	public static string noMess1() { return noMess1z[language]; }
	public static string noMess2() { return noMess2z[language]; }
	public static string noMess3() { return noMess3z[language]; }
	public static string reply() { return replyz[language]; }
	/// <summary>
	/// Reads change_passz.
	/// </summary>
	public static string changePass() { return change_passz[language]; }
	public static string otherGame() { return otherGamez[language]; }
	public static string MESS() { return MESSz[language]; }
	public static string achievement() { return achievementz[language]; }
	public static string FRIEND() { return FRIENDz[language]; }
	public static string topScore() { return topScorez[language]; }
	/// <summary>
	/// The method is named eventz and the table it reads is eventzz.
	/// </summary>
	public static string eventz() { return eventzz[language]; }
	public static string soundOff() { return soundOffz[language]; }
	/// <summary>
	/// Returns the row of four titles by reference. With language 0 the array has length 4.
	/// </summary>
	public static string[] top() { return topz[language]; }
	public static string experience() { return experiencez[language]; }
	public static string use() { return usez[language]; }
	public static string vaoxemtin() { return vaoxemtinz[language]; }
	public static string buy() { return buyz[language]; }
	public static string receiveGem() { return receiveGemz[language]; }
	public static string price() { return pricez[language]; }
	public static string per() { return perz[language]; }
	public static string cameraMode() { return cameraModez[language]; }
	public static string chuacoban() { return chuacobanz[language]; }
	public static string xinchonmenu() { return xinchonmenuz[language]; }
	public static string themtuphongcho() { return themtuphongchoz[language]; }
	/// <summary>
	/// Returns the item-name row by reference. Indices into it must stay within that row's length.
	/// </summary>
	public static string[] items() { return itemsz[language]; }
	public static string makeFriend() { return makeFriendz[language]; }
	public static string training1() { return training1z[language]; }
	public static string training2() { return training2z[language]; }
	/// <summary>
	/// Reads training3z, although the method name is spelled differently.
	/// </summary>
	public static string trainin3() { return training3z[language]; }
	public static string training4() { return training4z[language]; }
	public static string training5() { return training5z[language]; }
	public static string training6() { return training6z[language]; }
	public static string training7() { return training7z[language]; }
	public static string windEffect() { return windEffectz[language]; }
	public static string damage() { return damagez[language]; }
	public static string bulletNumber() { return bulletNumberz[language]; }
	public static string setBoardName() { return setBoardNamez[language]; }
	public static string setPerson() { return setPersonz[language]; }
	public static string setMoney() { return setMoneyz[language]; }
	public static string setPass() { return setPassz[language]; }
	public static string sound() { return soundz[language]; }
	public static string soundOn() { return soundOnz[language]; }
	public static string forward() { return forwardz[language]; }
	public static string reg() { return regz[language]; }
	public static string signIn() { return signInz[language]; }
	public static string delete() { return deletez[language]; }
	public static string id() { return idz[language]; }
	public static string pass() { return passz[language]; }
	public static string getNewID1() { return getNewID1z[language]; }
	public static string getNewID2() { return getNewID2z[language]; }
	public static string connecting() { return connectingz[language]; }
	public static string pleaseWait() { return pleaseWaitz[language]; }
	public static string invite() { return invitez[language]; }
	public static string startGame() { return startGamez[language]; }
	public static string shop() { return shopz[language]; }
	public static string shop_eq() { return shop_eqz[language]; }
	public static string news() { return newsz[language]; }
	public static string charge() { return chargez[language]; }
	public static string charge2() { return charge2z[language]; }
	public static string information() { return informationz[language]; }
	public static string option() { return optionz[language]; }
	public static string playnow() { return playNowz[language]; }
	public static string toArea() { return toareaz[language]; }
	/// <summary>
	/// Reads playerSelectz.
	/// </summary>
	public static string selectCharactor() { return playerSelectz[language]; }
	public static string training() { return trainingz[language]; }
	public static string name() { return namez[language]; }
	public static string money() { return moneyz[language]; }
	public static string select() { return selectz[language]; }
	public static string exit() { return exitz[language]; }
	public static string back() { return backz[language]; }
	public static string close() { return closez[language]; }
	public static string update() { return updatez[language]; }
	public static string enter() { return enterz[language]; }
	public static string room() { return roomz[language]; }
	public static string ROOM() { return ROOMz[language]; }
	public static string area() { return areaz[language]; }
	public static string battleArea() { return battleAreaz[language]; }
	public static string selectMap() { return selectMapz[language]; }
	public static string findFriend() { return findFriendz[language]; }
	public static string changeTeam() { return changeTeamz[language]; }
	/// <summary>
	/// friends() reads friendz and message() reads messz. Both are separate from FRIENDz and MESSz,
	/// which have their own getters.
	/// </summary>
	public static string friends() { return friendz[language]; }
	public static string message() { return messz[language]; }
	public static string leaveBattle() { return leaveBattlez[language]; }
	/// <summary>
	/// ok() and cancel() read OKz and CANCELz. The getter names are lower-case while the tables are
	/// upper-case.
	/// </summary>
	public static string ok() { return OKz[language]; }
	public static string cancel() { return CANCELz[language]; }
	/// <summary>
	/// advertise(), account() and function() read ADVERTISEz, ACCOUNTz and FUNCTIONz respectively.
	/// </summary>
	public static string advertise() { return ADVERTISEz[language]; }
	public static string account() { return ACCOUNTz[language]; }
	public static string function() { return FUNCTIONz[language]; }
	/// <summary>
	/// From here the getters also reach the private tables, for which these methods are the only
	/// access from other classes.
	/// </summary>
	public static string userBlank() { return userBlankz[language]; }
	public static string passwordBlank() { return passwordBlankz[language]; }
	public static string accBlank() { return accBlankz[language]; }
	public static string accTooShort() { return accTooShortz[language]; }
	public static string phoneInvalid() { return phoneInvalidz[language]; }
	public static string emailInvalid() { return emailInvalidz[language]; }
	public static string plsCheckAcc() { return plsCheckAccz[language]; }
	public static string phone() { return phonez[language]; }
	public static string email() { return emailz[language]; }
	public static string password() { return passwordz[language]; }
	public static string ACCEPT() { return ACCEPTz[language]; }
	public static string NO() { return NOz[language]; }
	public static string getDown() { return getDownz[language]; }
	public static string getUp() { return getUpz[language]; }
	public static string GETOUT() { return GETOUTz[language]; }
	public static string USE() { return USEz[language]; }
	public static string move_to_chest() { return move_to_chestz[language]; }
	public static string move_to_chest2() { return move_to_chest2z[language]; }
	public static string MOVEOUT() { return MOVEOUTz[language]; }
	/// <summary>
	/// Return the two halves of one sentence. The second starts with a space, so the caller joins
	/// them directly.
	/// </summary>
	public static string alreadyHadAccount1() { return alreadyHadAccount1z[language]; }
	public static string alreadyHadAccount2() { return alreadyHadAccount2z[language]; }
	/// <summary>
	/// Backed by a two-entry table, so this getter and most of the clan getters below work with
	/// language 0 or 1.
	/// </summary>
	public static string ago() { return agoz[language]; }
	public static string request_pea() { return request_peaz[language]; }
	public static string request_join_clan() { return request_join_clanz[language]; }
	public static string request_join_clan_n() { return request_join_clan_nz[language]; }
	/// <summary>
	/// Returns the current language's row of label pieces by reference. The row has two elements
	/// for either language.
	/// </summary>
	public static string[] request_join_clan_n2() { return request_join_clan_nz2[language]; }
	public static string findingClan() { return findingClanz[language]; }
	public static string clan_list() { return clan_listz[language]; }
	public static string member() { return memberz[language]; }
	public static string msg() { return msgz[language]; }
	/// <summary>
	/// These jagged getters return the current row array. Callers receive label pieces, not one
	/// string.
	/// </summary>
	public static string[] findClan() { return findClanz[language]; }
	public static string[] createClan() { return createClanz[language]; }
	public static string[] chatClan() { return chatClanz[language]; }
	public static string[] memberr() { return memberrz[language]; }
	public static string[] msgg() { return msggz[language]; }
	public static string[] leaveClan() { return leaveClanz[language]; }
	/// <summary>
	/// Row length depends on the language: two pieces for 0, one for 1. The same applies to
	/// bieu_tuongg().
	/// </summary>
	public static string[] khau_hieuu() { return khau_hieuuz[language]; }
	public static string[] bieu_tuongg() { return bieu_tuonggz[language]; }
	/// <summary>
	/// Returns five message fragments for the current language, in display order.
	/// </summary>
	public static string[] clanEmpty() { return clanEmptyz[language]; }
	public static string power() { return powerz[language]; }
	public static string give_upper() { return give_upperz[language]; }
	public static string receive_upper() { return receive_upperz[language]; }
	public static string clan_leader() { return clan_leaderz[language]; }
	public static string clan_coleader() { return clan_coleaderz[language]; }
	/// <summary>
	/// The table behind this getter has a single row, so only language 0 has a row to return. That
	/// row holds four strings.
	/// </summary>
	public static string[] request_pea2() { return request_pea2z[language]; }
	public static string do_u_want_join_clan() { return do_u_want_join_clanz[language]; }
	public static string view_clan_member() { return view_clan_memberz[language]; }
	public static string power_point() { return power_pointz[language]; }
	public static string clan_birthday() { return clan_birthdayz[language]; }
	/// <summary>
	/// Returns the same text for either language, since both entries are identical.
	/// </summary>
	public static string level() { return levelz[language]; }
	public static string give_pea() { return give_peaz[language]; }
	public static string clan_point() { return clan_pointz[language]; }
	public static string join_date() { return join_datez[language]; }
	public static string create_clan_co_leader() { return create_clan_co_leaderz[language]; }
	public static string disable_clan_mastership() { return disable_clan_mastershipz[language]; }
	public static string kick_clan_mem() { return kick_clan_memz[language]; }
	public static string receive_pea() { return receive_peaz[language]; }
	public static string received() { return receivedz[language]; }
	public static string input_clan_name_to_create() { return input_clan_name_to_createz[language]; }
	public static string clan_name_blank() { return clan_name_blankz[language]; }
	public static string select_clan_icon() { return select_clan_iconz[language]; }
	public static string free() { return freez[language]; }
	public static string donate() { return donatez[language]; }
	public static string cannot_find_clan() { return cannot_find_clanz[language]; }
	public static string input_clan_slogan() { return input_clan_sloganz[language]; }
	public static string clan_slogan_blank() { return clan_slogan_blankz[language]; }
	public static string not_join_clan() { return not_join_clanz[language]; }
	public static string achievement_point() { return achievement_pointz[language]; }
	public static string input_clan_name() { return input_clan_namez[language]; }
	public static string chat_clan() { return chat_clanz[language]; }
	public static string create_clan_leader() { return create_clan_leaderz[language]; }
	public static string diem() { return diemz[language]; }
	/// <summary>
	/// Returns the prompt with the creation price written into the text.
	/// </summary>
	public static string clanPrice() { return clanPricez[language]; }
	public static string page() { return pagez[language]; }
	/// <summary>
	/// billion() and million() return their single entry whole, comma included. Any splitting of
	/// the two forms happens outside this class.
	/// </summary>
	public static string billion() { return billionz[language]; }
	public static string million() { return millionz[language]; }
}
