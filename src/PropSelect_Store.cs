using UnityEngine;

public class PropSelect_Store : UnlockEffectSlot 
{
	#region param
	/// <summary>
	/// GRAY: locked. COLOR_SELECT: unlocked and free to pick. COLOR_USED: the prop is in a prop
	/// slot.
	/// </summary>
	public enum SlotState{GRAY, COLOR_SELECT, COLOR_USED};
	
	// The prop this store slot sells: one of the prop values of PropSlotState.
	public PropSelect_Slot.PropSlotState thisProp;
	
	public UILabel         countLabel;
	
	public bool            isThisSlotLocked;
	public SlotState       _thisSpriteState;
	
	public GameCostList    costList;
	
	public PropSelect_Slot[] propSlots;
	
	// The prop info bar, shared by the store slots. runButton's UIButtonMessage targets BuyControl.
	public UILabel    propInfoLabel;
	public UILabel    propCostLabel;
	public UILabel    buttonLabel;
	public GameObject runButton;
	
	// Shown names, in PropSelect_Slot.propNames' order; the same keys BuyControl's dialogs use.
	static string[] propShowNames = {"闪电", "清除", "暴风雪", "增加芒果", "地震", "2级出场", "增援", "3级出场", "怒吼"};
	#endregion
	#region unity callback
	void OnEnable()
	{
		RefreshSprite(true);
	}
	#endregion
	#region control
	/// <summary>
	/// With _readSavedData the lock and the sprite state are first rebuilt from the saved data and
	/// _inGameProps; without it the state set by the caller is drawn as it is. The count label
	/// always shows the owned count.
	/// </summary>
	public void RefreshSprite(bool _readSavedData)
	{
		string propName = PropSelect_Slot.propNames[(int)thisProp - 2];
		if(_readSavedData)
		{
			isThisSlotLocked = !usedGameData.mangoHeroPrefer.GetPropsIsAvailable(propName);
			if(isThisSlotLocked)
				_thisSpriteState = SlotState.GRAY;
			else if(System.Array.IndexOf(usedGameData._inGameProps, propName) >= 0)
				_thisSpriteState = SlotState.COLOR_USED;
			else
				_thisSpriteState = SlotState.COLOR_SELECT;
		}
		
		switch(_thisSpriteState)
		{
			case SlotState.GRAY:
				uiSprite.spriteName = propName + "_gray";
				uiSprite.enabled = true;
				break;
			case SlotState.COLOR_SELECT:
				uiSprite.spriteName = propName;
				uiSprite.enabled = true;
				break;
			case SlotState.COLOR_USED:
				uiSprite.enabled = false;
				break;
		}
		countLabel.text = usedGameData.mangoHeroPrefer.GetPropsCounts(propName).ToString();
	}
	
	/// <summary>
	/// Shows this prop in the info bar: a locked prop offers the unlock, an unlocked one the
	/// purchase of one more. The button sends BuyControl's Unlock or Buy method of this prop,
	/// named after the prop, e.g. UnlockMangoFall and BuyMangoFall.
	/// </summary>
	public void SwitchInfoText()
	{
		int propIndex = (int)thisProp - 2;
		string propName = PropSelect_Slot.propNames[propIndex];
		string methodName = char.ToUpper(propName[0]) + propName.Substring(1);
		
		propInfoLabel.text = Localization.instance.Get(propShowNames[propIndex]);
		if(isThisSlotLocked)
		{
			buttonLabel.text = Localization.instance.Get("解锁");
			propCostLabel.text = costList.propUnlockCost.ToString();
			runButton.GetComponent<UIButtonMessage>().functionName = "Unlock" + methodName;
		}
		else
		{
			buttonLabel.text = Localization.instance.Get("购买");
			propCostLabel.text = costList.propCost[propIndex].ToString();
			runButton.GetComponent<UIButtonMessage>().functionName = "Buy" + methodName;
		}
	}
	
	/// <summary>
	/// Shows the prop's info; a free prop also goes to the first blank prop slot. With no blank
	/// slot it stays.
	/// </summary>
	void OnThisClick()
	{
		SwitchInfoText();
		if(_thisSpriteState == SlotState.COLOR_SELECT)
		{
			foreach(PropSelect_Slot slot in propSlots)
			{
				if(slot._thisSlotState == PropSelect_Slot.PropSlotState.BLANK)
				{
					slot.UseThisSlot(thisProp);
					_thisSpriteState = SlotState.COLOR_USED;
					RefreshSprite(false);
					break;
				}
			}
		}
	}
	#endregion 
}
