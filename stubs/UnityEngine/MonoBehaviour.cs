// Stand-in for the Unity engine: the base classes of scripts, and UnityEngine.Scripting.
namespace UnityEngine
{
	public class Object
	{
		private static int count;

		private readonly int id = System.Threading.Interlocked.Increment(ref count);

		/// <summary>The object's number, in the order objects were made.</summary>
		public int GetInstanceID()
		{
			return id;
		}
	}

	/// <summary>The host (stubs/Player) creates the script and calls its Start, Update and OnGUI itself.</summary>
	public class MonoBehaviour : Object
	{
	}
}

namespace UnityEngine.Scripting
{
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class PreserveAttribute : System.Attribute
	{
	}

	/// <summary>Device generations of old iOS builds (UnityEngine.iPhoneGeneration).</summary>
	public enum iPhoneGeneration
	{
		Unknown,
		iPhone,
		iPhone3G,
		iPhone3GS,
		iPodTouch1Gen,
		iPodTouch2Gen,
		iPodTouch3Gen,
		iPad1Gen,
		iPhone4,
		iPodTouch4Gen
	}
}
