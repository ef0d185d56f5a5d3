/// <summary>
/// The player's own stats (RPG panel row 1). open asks the server (-46 charactorUpgrade) and waits;
/// the -46 reply fills CCanvas.panel's ability arrays and MyMidlet.myInfo.point, then calls onData,
/// which shows them in an OK box.
/// </summary>
public class MyInfoDlg
{
	public static bool waiting;

	private static string[] strAbility = new string[6] { "Sinh lực", "Phòng thủ", "Tấn công", "May mắn", "Đồng đội", "Tốc độ" };

	public static void open()
	{
		MyInfoDlg.waiting = true;
		GameService.gI().charactorUpgrade();
		InfoDlg.showWait();
	}

	public static void onData()
	{
		MyInfoDlg.waiting = false;
		CPlayer me = MyMidlet.myInfo;
		string info = me.name + "\n" + me.stringLevel + "\nXu: " + me.strXu + "  Lượng: " + me.strLuong + "\nĐiểm tiềm năng: " + me.point;
		for (int i = 0; i < MyInfoDlg.strAbility.Length; i++)
		{
			info = info + "\n" + MyInfoDlg.strAbility[i] + ": " + CCanvas.panel.ability[i];
			if (CCanvas.panel.abilityPercent[i] > 0)
			{
				info = info + " (+" + CCanvas.panel.abilityPercent[i] + "%)";
			}
		}
		CCanvas.startOKDlg(info);
	}
}
