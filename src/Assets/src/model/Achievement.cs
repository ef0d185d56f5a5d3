/*
 * Plain data record for one achievement: text, progress counters, a reward value, and state bytes.
 */
namespace Assets.src.model
{
	internal class Achievement
	{
		public string name;

		public string description;

		public string[] des;

		public sbyte id;

		public sbyte received;

		public sbyte star;

		public int current;

		public int max;

		public int money;

		public int percent;
	}
}
