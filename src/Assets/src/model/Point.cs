/*
 * Mutable pair of integer coordinates with public fields and no behaviour.
 */
namespace Assets.src.model
{
	internal class Point
	{
		public int x;

		public int y;
	}
}
