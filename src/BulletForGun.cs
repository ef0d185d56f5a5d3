/// <summary>
/// Holds a gun id with its bullet image and type; a shared static list of these entries is searched
/// by id, and lookups with no match fall back to the entry stored under id -1.
/// </summary>
public class BulletForGun {
	public short gunID;
	public Image bullImage;
	public sbyte bullType;
	public static int nMustGet;

	public static MyVector vBulls = new MyVector();

	public BulletForGun (short gunId, Image bullImage, sbyte bullType) {
		CRes.outz ("gun id create " + gunId);
		gunID = gunId;
		this.bullImage = bullImage;
		this.bullType = bullType;
	}

	public static BulletForGun getBull (int id) {
		for (int i = 0; i < vBulls.size (); i++) {
			BulletForGun gun = (BulletForGun)vBulls.elementAt (i);
			if (gun.gunID == id) {
				return gun;
			}
		}
		// The -1 call cannot recurse again, so a miss on both the id and -1 returns null.
		if (id != -1) {
			return getBull (-1);
		}
		return null;
	}

	public static bool isExistBull (int id) {
		for (int i = 0; i < vBulls.size (); i++) {
			if (((BulletForGun)vBulls.elementAt (i)).gunID == id) {
				return true;
			}
		}
		return false;
	}
}
