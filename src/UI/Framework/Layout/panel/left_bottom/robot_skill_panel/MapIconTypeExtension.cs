/*
 * Reports which map icon types count as public: TEAM_Monster, Octagon, and TEAM_1 through TEAM_3
 * by enum order.
 */
using UnityEngine;

public static class MapIconTypeExtension
{
	public static bool IsPublic(this MapIconType type)
	{
		if (type == MapIconType.TEAM_Monster || (type >= MapIconType.TEAM_1 && type <= MapIconType.TEAM_3) || type == MapIconType.Octagon) return true;
		return false;
	}
}
