/*
 * Holds a character's combat stats and health, and SetAttribute copies the stats from a
 * CharacterData and fills health to the maximum. Setting blood caps it at maxBlood, calls
 * CharacterDead once when health reaches zero or below, and moves bloodSlider to the health
 * fraction. Subclasses supply the death, hit and max-label reactions.
 */
using UnityEngine;

public abstract class GameCharacter : MonoBehaviour {
	//共有属性,人物
	// Serialized, so a prefab carries its level.
	[SerializeField]
	private int _level;
	public UISlider bloodSlider;
	public int level
	{
		// ShowMaxLabel runs only through this setter, not when the serialized field is loaded
		// directly.
		set {
			_level = value;
			ShowMaxLabel();
		}
		get {
			return _level;
		}
	}

	private float _blood;
	private float _maxBlood;
	public float maxBlood
	{
		set {
			_maxBlood = value;
		}
		get {
			return _maxBlood;
		}
	}


	

	private float _strength;
	public float strength
	{
		set {
			_strength = value;
		}
		get {
			return _strength;
		}
	}

	private bool _isSingleAttack;
	public bool isSingleAttack
	{
		set {
			_isSingleAttack = value;
		}
		get {
			return _isSingleAttack;
		}
	}

	//攻速时间
	private float _attackInternal;
	public float attackInternal
	{
		set {
			_attackInternal = value;
		}
		get {
			return _attackInternal;
		}
	}

	private float _attackRange;
	public float attackRange
	{
		set {
			_attackRange = value;
		}
		get {
			return _attackRange;
		}
	}

	private float _missRate;
	public float missRate
	{
		set {
			_missRate = value;
		}
		get {
			return _missRate;
		}
	}
	
	//技能CD时间
	private float _skillCDTime;
	public float skillCDTime
	{
		set {
			_skillCDTime = value;
		}
		get {
			return _skillCDTime;
		}
	}
	
	//技能伤害
	private float _skillDamage;
	public float skillDamage
	{
		set {
			_skillDamage = value;
		}
		get {
			return _skillDamage;
		}
	}
	
	//技能范围
	private float _skillRange;
	public float skillRange {
		set {
			_skillRange = value;
		}
		get {
			return _skillRange;
		}
	}
	
	//暴击率
	private float _critate;
	public float critate
	{
		set {
			_critate = value;
		}
		get {
			return _critate;
		}
	}

	public float blood
	{
		set {
			// There is only an upper cap, so negative values are stored as they are. For example,
			// with maxBlood 100, a value of 130 stores 100.
			if(value > _maxBlood)
			{
				_blood = _maxBlood;
			}else{
				_blood = value;
			}
			
			if(_blood <= 0)
			{
				// isLive makes CharacterDead run only on the change to dead. A later positive
				// value sets isLive back to true.
				if(isLive)
				{
					CharacterDead();
					isLive = false;
				}
			}else{
				isLive = true;
			}
			// This runs on every set, including inside SetAttribute, so bloodSlider must be
			// assigned first.
			BloodChanged();
		}
		get {
			return _blood;
		}
	}

	public void AddBlood(float _var)
	{
		blood += _var;
	}

	public void SubBlood(float _var)
	{
		blood -= _var;
		// The hit effect runs after the health change, so on a lethal hit it comes after
		// CharacterDead.
		BeHittedEffect();
	}

	public float GetExtentOfHurt()
	{
		return blood / maxBlood;
	}

	public bool isLive;
	
	protected void SetAttribute(CharacterData _cd)
	{
		// maxBlood must be set before blood, or the blood setter would cap health at the old
		// maximum.
		maxBlood = _cd.element.blood;
		blood = maxBlood;
		strength = _cd.element.strength;
		missRate = _cd.element.missrate;
		skillCDTime = _cd.element.skillCDtime;
		skillDamage = _cd.element.skillDamage;
		skillRange= _cd.element.skillRange;
		critate = _cd.element.critate;
		attackRange = _cd.element.attackRange;
		isSingleAttack = _cd.element.isSingleAttack;
		attackInternal = _cd.element.attackInternal;
	}

	private void BloodChanged()
	{
		bloodSlider.sliderValue = blood/maxBlood;
	}
	
	public abstract void CharacterDead();
	public abstract void BeHittedEffect();

	public abstract void ShowMaxLabel();
}
