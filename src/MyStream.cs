/*
 * Prefixes Main.res to the path and opens it, returning null on any exception.
 */
using System;

	public class MyStream
	{
		public static DataInputStream readFile(string path)
		{
			path = Main.res + path;
			try
			{
				return DataInputStream.getResourceAsStream(path);
			}
			catch (Exception)
			{
			}
			return null;
		}
	}
