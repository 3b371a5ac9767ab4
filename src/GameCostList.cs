/*
 * Mango prices set in the Inspector: hero upgrades per level, hero unlocks, props and slots.
 */
using UnityEngine;

public class GameCostList : MonoBehaviour 
{
	//每升级一级花费。
	public int[] tankUpdateCost;
	public int[] fsUpdateCost;
	public int[] msUpdateCost;
	//解锁花费
	public int[] heroUnlockCost;
	public int[] propCost;
	public int heroSlotCost;
	public int propSlotCost;
	public int propUnlockCost;
}
