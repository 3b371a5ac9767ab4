using UnityEngine;
using System.Collections.Generic;

public class WPWaveDataHolder : ScriptableObject 
{
	/// <summary>
	/// Must be "wave" plus a number; sorting parses from the fifth character.
	/// </summary>
	public string waveName;	//每波的名字
	public int bossNum;		//每波的boss数量
	public List<int> bossSequence;	//每个ｂｏｓｓ的序列
	public int defaultBossLevel;	//默认的boss等级，当执行特殊动作时该值可以为 0 ~ 2 的其中一个值　
	public int money;			//本波的怪兽掉落的钱
	public int time;			//本波的间隔时间
	
}
