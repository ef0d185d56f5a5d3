/*
 * Holds a clan id paired with a code value; it has no behavior.
 */
namespace Assets.src.player
{
	internal class ClanObject
	{
		public int clanID;

		public int code;
	}
}
