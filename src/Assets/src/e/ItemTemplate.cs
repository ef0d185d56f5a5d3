namespace Assets.src.e
{
	/// <summary>
	/// Shared data of one kind of item, read from the -32 item data (id = its index there).
	/// iconID is the small image of the item, part the body part it puts on when worn.
	/// </summary>
	public class ItemTemplate
	{
		public short id;

		public sbyte type;

		public sbyte gender;

		public string name;

		public string description;

		public sbyte level;

		public sbyte require;

		public string strRequire;

		public short iconID;

		public short part;

		public bool isUpToUp;

		public ItemTemplate(short templateID, sbyte type, sbyte gender, string name, string description, sbyte level, sbyte require, short iconID, short part, bool isUpToUp)
		{
			id = templateID;
			this.type = type;
			this.gender = gender;
			this.name = name;
			this.description = description;
			this.level = level;
			this.require = require;
			strRequire = require + string.Empty;
			this.iconID = iconID;
			this.part = part;
			this.isUpToUp = isUpToUp;
		}
	}
}
