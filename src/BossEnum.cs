/*
 * Groups the boss action and boss state enums in one struct.
 */
using UnityEngine;

public struct BossEnum
{
	public enum BossAction
	{
		ATTACK,
		DEAD
	};

	public enum BossState
	{
		STANDING,
		WALKING
	};
}
