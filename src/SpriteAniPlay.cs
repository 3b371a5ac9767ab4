/*
 * Switches a hero's sprite animation between standing, attack and skill by rebuilding the frame
 * name prefix. Standing loops while attack and skill play once, and Update falls back to standing
 * as soon as the animation stops playing.
 */
using UnityEngine;

public class SpriteAniPlay : MonoBehaviour 
{

	

	public UISpriteAnimationExtend aniExtend;

	public string heroName;
	//---初始化當動作----------------------
	
	public bool isActing;
	public string action;
	public float attackElapsedTime = 0.5f;//攻擊動作時間
	public float skillElapsedTime = 0.9f;//技能動作時間

	public int level = 1;
	
	//---------------------------------------

	void Update()//維持動態。結束一次動作後，立即停下。
	{
		if(!aniExtend.isPlaying)
		{
			SetToStanding();
		}
	}
	
	public void SetDisplayLevel(int _level)
	{
		level = _level;
		SetToStanding();
		aniExtend.defaultNamePrefix = "level_" + heroName + level + "_standing_";
			
	}

	public void SetToStanding()//暫且視為初始值
	{
		// Prefixes are built as level_ plus heroName plus level plus the action; e.g. heroName
		// fighter at level 2 attacking gives level_fighter2_attack_.
		aniExtend.namePrefix = "level_" + heroName + level + "_standing_";
		aniExtend.Reset();
		aniExtend.mLoop = true;
		
		isActing = false;
		action = "STANDING";

	}
	
	public void SetToAttack()
	{
		aniExtend.namePrefix = "level_" + heroName + level + "_attack_";
		aniExtend.Reset();
		aniExtend.mLoop = false;
		
		isActing = true;
		action = "ATTACK";
	}
	
	public void SetToSkill()
	{
		aniExtend.namePrefix = "level_" + heroName + level + "_skill_";
		aniExtend.Reset();
		aniExtend.mLoop = false;
		
		isActing = true;
		action = "SKILL";
	}
	
	public string QueryAction()
	{
		return action;
	}
	
	public void ReSet()
	{

	}
}
