/*
 * Room and board numbers of an invitation together with its name.
 */
using UnityEngine;

public class InviteInfo
{
	public sbyte roomInvite;

	public sbyte boardInvite;

	public string boarNameInvite;
}
