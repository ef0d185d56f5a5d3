/*
 * Plain holder of a user's name, birth year, gender, ID and address.
 */
using UnityEngine;

public class UserData
{
	public string fullname;

	public short birthYear;

	public sbyte gender;

	public string idnumber;

	public string address;
}
