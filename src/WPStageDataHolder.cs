/*
 * Stage asset; number is text such as 2_5, parsed by WPReadCharacterData.
 */
using UnityEngine;
using System.Collections.Generic;

public class WPStageDataHolder : ScriptableObject 
{
	public string number;
	public int pathNum;
	public int userMoney;
	public List<int> wave;
}
