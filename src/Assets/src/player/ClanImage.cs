namespace Assets.src.player
{
	/// <summary>
	/// One clan icon offered by the server (S→C -103, actions 1 and 3) with its price. A negative
	/// idImage is a plain colour, TabClanIcon.clanColor[-idImage]; others are small images.
	/// </summary>
	public class ClanImage
	{
		public static MyVector vClanImage = new MyVector("vClanImage");

		public int idImage;

		public string name;

		public int xu;

		public int luong;

		public static void addClanImage(ClanImage cm)
		{
			vClanImage.addElement(cm);
		}

		public static bool isExistClanImage(int id)
		{
			return getClanImage(id) != null;
		}

		/// <summary>
		/// Null when no icon has that id.
		/// </summary>
		public static ClanImage getClanImage(int id)
		{
			for (int i = 0; i < vClanImage.size(); i++)
			{
				ClanImage clanImage = (ClanImage)vClanImage.elementAt(i);
				if (clanImage.idImage == id)
				{
					return clanImage;
				}
			}
			return null;
		}
	}
}
