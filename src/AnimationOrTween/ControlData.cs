/*
 * Shared enums and delegates: account types, animation or tween triggers with play direction and
 * enable or disable conditions, two parameterless event delegates and a gender enum.
 */
using UnityEngine;

public enum AccountType {  
	//匿名登陆
	ANONYMOUS = 0,   
	//游戏自有帐号类型  
	REGISTERED = 1,   
	//新浪微博  
	SINA_WEIBO = 2,   
	//腾讯QQ  
	QQ = 3,   
	//腾讯微博  
	QQ_WEIBO = 4,   
	ND91 = 5,   
	TYPE1 = 11,   
	TYPE2 = 12,   
	TYPE3 = 13,   
	TYPE4 = 14,   
	TYPE5 = 15,   
	TYPE6 = 16,   
	TYPE7 = 17,   
	TYPE8 = 18,   
	TYPE9 = 19,   
	TYPE10 = 20,   
} 
namespace AnimationOrTween {
	public enum Trigger {
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}
	public enum Direction {
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition {
		DoNothing = 0,
		EnableThenPlay,
	}

	public enum DisableCondition {
		/// <summary>
		/// -1 and 1 use the same values as Direction.Reverse and Direction.Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
public delegate void EventHandler();
public delegate void NewStageEventHandler();

public enum Gender {
	UNKNOW,
	MALE,
	FEMALE
}
