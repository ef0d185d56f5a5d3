/*
 * Holds an NPC kind's id, name, part ids, menu rows and chat icon.
 */
namespace Assets.src.rpg
{
	public class NpcTemplate
	{
		public int npcTemplateId;

		public string name;

		public int headId;

		public int bodyId;

		public int legId;

		public string[][] menu;

		public int iconChat;
	}
}
