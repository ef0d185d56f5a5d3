/*
 * Plain data record that pairs a map id with a short position and a type byte.
 */
namespace Assets.src.map
{
	internal class HoleInfo
	{
		public short mapID;

		public short x;

		public short y;

		public sbyte holeType;
	}
}
