/*
 * Holds a clan member's body parts, name, role and contribution figures. getRole maps role 0, 1 or
 * 2 to a localized title.
 */
namespace Assets.src.player
{
	public class Member
	{
		public int ID;

		public short head;

		public short leg;

		public short body;

		public string name;

		public sbyte role;

		public string powerPoint;

		public int donate;

		public int receive_donate;

		public int clanPoint;

		public int lastRequest;

		public string joinTime;

		/// <summary>
		/// Any role value other than 0, 1 or 2 gives an empty string.
		/// </summary>
		public static string getRole(int r)
		{
			switch (r)
			{
			case 0:
				return L.clan_leader();
			case 1:
				return L.clan_coleader();
			case 2:
				return L.member();
			default:
				return string.Empty;
			}
		}
	}
}
