using UnityEngine;
using System.Collections.Generic;
//角色属性的数据基类

[System.Serializable]
public class WPCharacterData
{
	/// <summary>
	/// ReadCharacterAsset copies these fields one by one into CharacterData.element; a new field
	/// needs copying there.
	/// </summary>
	public string characterName;
	public float attackInternal;//攻击间隔
	public float attackRange;//角色攻击范围
	public float blood;//包括最大血量
	public float critate;//盖能的暴击率
	public bool isSingleAttack;//是否为单体
	public float missrate;//闪避率
	public float skillCDtime;//技能cd时间
	public float skillDamage;//技能伤害
	public float skillRange;//技冷攻击范围
	public float strength;//力量
}

public class WPCharacterDataHolder : ScriptableObject 
{
	public List<WPCharacterData> wpDataList;
}
