namespace Assets.src.player
{
	/// <summary>
	/// One line of the clan's message board (S→C -108 list, -106 new): type 0 a chat (chat, in
	/// colour color), type 1 a request for gems (recieve of maxCap given so far), type 2 a request
	/// to join. option holds the buttons the clan panel shows beside it. time is in seconds since
	/// 1970.
	/// </summary>
	public class ClanMessage
	{
		public static MyVector vMessage = new MyVector("vMessage");

		public sbyte type;

		public int id;

		public int playerId;

		public string playerName;

		public sbyte role;

		public long time;

		public string[] chat;

		public sbyte color;

		public int recieve;

		public int maxCap;

		public string[] option;

		/// <summary>
		/// A message with the id of one already listed replaces it (a gem request being filled).
		/// index -1 appends (the list of -108, oldest last), otherwise the message goes in at index.
		/// isLast is given for a gem request that was just filled; it stays listed.
		/// </summary>
		public static void addMessage(ClanMessage cm, int index, bool isLast)
		{
			for (int i = 0; i < vMessage.size(); i++)
			{
				if (((ClanMessage)vMessage.elementAt(i)).id == cm.id)
				{
					vMessage.removeElementAt(i);
					vMessage.insertElementAt(cm, i);
					return;
				}
			}
			if (index == -1)
			{
				vMessage.addElement(cm);
			}
			else
			{
				vMessage.insertElementAt(cm, index);
			}
		}

		private string getTime()
		{
			long seconds = mSystem.currentTimeMillis() / 1000 - time;
			if (seconds < 3600)
			{
				return System.Math.Max(seconds / 60, 1) + " phút " + L.ago();
			}
			if (seconds < 86400)
			{
				return seconds / 3600 + " " + L.gio() + " " + L.ago();
			}
			return seconds / 86400 + " " + L.ngay() + " " + L.ago();
		}

		/// <summary>
		/// The sender's name (red for the leader, green for a co-leader) and how long ago on the
		/// first line, then the chat lines or the request.
		/// </summary>
		public void paint(mGraphics g, int x, int y, bool isFocus)
		{
			mFont nameFont = ((role == 0) ? mFont.tahoma_7b_red : ((role != 1) ? mFont.tahoma_7b_dark : mFont.tahoma_7b_green));
			if (isFocus)
			{
				nameFont = mFont.tahoma_7b_white;
			}
			nameFont.drawString(g, playerName, x + 5, y + 1, mFont.LEFT);
			mFont.tahoma_7_grey.drawString(g, getTime(), x + 5 + nameFont.getWidth(playerName) + 5, y + 1, mFont.LEFT);
			mFont font = (isFocus ? mFont.tahoma_7_white : mFont.tahoma_7_grey);
			if (type == 0)
			{
				if (!isFocus)
				{
					font = ((color == 1) ? mFont.tahoma_7_red : ((color == 2) ? mFont.tahoma_7_blue : ((color != 3) ? mFont.tahoma_7_grey : mFont.tahoma_7_green2)));
				}
				for (int i = 0; i < chat.Length; i++)
				{
					font.drawString(g, chat[i], x + 5, y + 12 + i * 12, mFont.LEFT);
				}
			}
			else if (type == 1)
			{
				font.drawString(g, L.request_pea() + " " + recieve + "/" + maxCap, x + 5, y + 12, mFont.LEFT);
			}
			else if (type == 2)
			{
				font.drawString(g, L.request_join_clan(), x + 5, y + 12, mFont.LEFT);
			}
		}
	}
}
