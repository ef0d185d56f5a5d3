/// <summary>
/// Sound ids and calls of the game. There is no audio here: playing and stopping do nothing.
/// </summary>
public class Music
{
	public const int BATTLE = 0;

	public const int WIN = 1;

	public const int LOSE = 2;

	public const int NEXT_TURN = 3;

	public const int POPUP = 4;

	public const int EXPLOSION = 5;

	public const int FOOTSTEP = 6;

	public const int GUN_LOADED = 7;

	public const int PISTOL = 8;

	public const int SHOTGUN = 9;

	public const int AK = 10;

	public const int LASER = 11;

	public const int HAMMER = 12;

	public const int BOOMERANG = 13;

	public const int CHICKEN = 14;

	public const int HELICOPTER = 15;

	public const int PROPELLER = 16;

	public const int SPECIAL = 17;

	public const int TELEPORT = 18;

	public static void play(int id, float volume)
	{
	}

	public static void playContinue(int id)
	{
	}

	public static void sTopSoundBG(int id)
	{
	}

	public static void stopAll()
	{
	}

	public static void stopAllz()
	{
	}
}
