/*
 * Holds sbyte protocol command constants, a short size limit, and a check against a fixed set of
 * codes.
 */
namespace Assets.lib.monolib
{
	public class Session_Cmd
	{
		/// <summary>
		/// Returns true only for the five listed codes and false for any other value.
		/// </summary>
		public static bool isBigMessage(sbyte cmd)
		{
			return cmd == -120 || cmd == -31 || cmd == -41 || cmd == -60 || cmd == -92;
		}

		public const short MAX_SENDMESSAGE = 200;

		public const sbyte GET_KEY = -27;

		public const sbyte PING = -102;

		public const sbyte RECONNECT = -127;
	}
}
