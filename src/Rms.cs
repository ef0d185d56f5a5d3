/*
 * Keeps records as files named after each record in persistentDataPath, converting between the
 * game's sbyte arrays and file bytes with ArrayCast. Int and string records are built on saveRMS
 * and loadRMS: ints as 4 bytes, strings through writeUTF. I/O errors are logged and swallowed, so
 * callers see only null or -1.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Stored records (the phone's RMS): one file per record name under
/// Application.persistentDataPath. A missing record loads as null, a missing int as -1.
/// </summary>
public class Rms
{
	private static string file(string name)
	{
		return Path.Combine(Application.persistentDataPath, name);
	}

	public static void saveRMS(string name, sbyte[] data)
	{
		try
		{
			File.WriteAllBytes(file(name), ArrayCast.cast(data));
		}
		catch (Exception e)
		{
			Cout.LogError("saveRMS " + name + ": " + e.Message);
		}
	}

	public static sbyte[] loadRMS(string name)
	{
		try
		{
			string path = file(name);
			return File.Exists(path) ? ArrayCast.cast(File.ReadAllBytes(path)) : null;
		}
		catch (Exception e)
		{
			Cout.LogError("loadRMS " + name + ": " + e.Message);
			return null;
		}
	}

	public static void saveRMSInt(string name, int value)
	{
		// Most significant byte first: 258 is saved as 0, 0, 1, 2.
		saveRMS(name, new sbyte[] { (sbyte)(value >> 24), (sbyte)(value >> 16), (sbyte)(value >> 8), (sbyte)value });
	}

	public static int loadRMSInt(string name)
	{
		sbyte[] data = loadRMS(name);
		// Shorter records count as missing, so a stored -1 looks the same as no record.
		if (data == null || data.Length < 4)
		{
			return -1;
		}
		return new myReader(data).readInt();
	}

	public static void saveRMSString(string name, string value)
	{
		DataOutputStream dos = new DataOutputStream();
		dos.writeUTF(value);
		saveRMS(name, dos.toByteArray());
	}

	public static string loadRMSString(string name)
	{
		sbyte[] data = loadRMS(name);
		if (data == null)
		{
			return null;
		}
		try
		{
			return new myReader(data).readUTF();
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Deletes every record.
	/// </summary>
	public static void delRMS()
	{
		// Removes every file in the folder, including ones not written by saveRMS.
		foreach (string path in Directory.GetFiles(Application.persistentDataPath))
		{
			File.Delete(path);
		}
	}
}
