using UnityEngine;

public class PropSelect_Slot : UnlockEffectSlot 
{
	#region param
	/// <summary>
	/// Slot order matters: LOCKED and BLANK come first, then the props in GameCostList.propCost's
	/// order, so (int)state - 2 is the prop's index in propNames and propCost.
	/// </summary>
	public enum PropSlotState{LOCKED, BLANK, LIGHTING, SHOVEL, SNOW, MANGOFALL, QUAKE, LEVEL2, SECRET, LEVEL3, BELLOW};
	
	// The names the saved data and _inGameProps use.
	public static string[] propNames = {"lighting", "shovel", "snow", "mangoFall", "quake", "level2", "secret", "level3", "bellow"};
	
	public int            slotNumber;
	public BuyControl     buyControl;
	
	public UILabel         countLabel;
	
	public PropSlotState   _thisSlotState;
	
	// The nine store slots, in propNames' order.
	public PropSelect_Store[] propStoreSlots;
	#endregion
	#region unity callback
	void OnEnable()
	{
		// As the hero slots: slots at or past the unlocked count are forced to LOCKED, an unlocked
		// slot keeps its earlier state.
		if(usedGameData.mangoHeroPrefer.availablePropSlot <= slotNumber)
			_thisSlotState = PropSlotState.LOCKED;
		RefreshSprite();
	}
	#endregion 
	#region control
	/// <summary>
	/// Puts a prop in this slot; the slot's entry in _inGameProps holds the prop's name.
	/// </summary>
	public void UseThisSlot(PropSlotState _usedSlot)
	{
		_thisSlotState = _usedSlot;
		usedGameData._inGameProps[slotNumber] = propNames[(int)_usedSlot - 2];
		RefreshSprite();
	}
	
	public void RefreshSprite()
	{
		switch(_thisSlotState)
		{
			case PropSlotState.LOCKED:
				uiSprite.spriteName = "level_bg_lock_prop";
				uiSprite.enabled = true;
				countLabel.enabled = false;
				break;
			case PropSlotState.BLANK:
				uiSprite.enabled = false;
				countLabel.enabled = false;
				break;
			default:
				uiSprite.spriteName = propNames[(int)_thisSlotState - 2];
				uiSprite.enabled = true;
				countLabel.enabled = true;
				RefreshPropCount();
				break;
		}
	}
	
	/// <summary>
	/// Shows the owned count of the prop in this slot.
	/// </summary>
	public void RefreshPropCount()
	{
		countLabel.text = usedGameData.mangoHeroPrefer.GetPropsCounts(propNames[(int)_thisSlotState - 2]).ToString();
	}
	
	/// <summary>
	/// Clicking a filled slot empties it, clears its entry and returns the prop to its store slot.
	/// A locked slot starts buying.
	/// </summary>
	void OnThisClick()
	{
		switch(_thisSlotState)
		{
			case PropSlotState.LOCKED:
				buyControl.UnlockPropSlot(this);
				break;
			case PropSlotState.BLANK:
				break;
			default:
				PropSelect_Store storeSlot = propStoreSlots[(int)_thisSlotState - 2];
				_thisSlotState = PropSlotState.BLANK;
				usedGameData._inGameProps[slotNumber] = "None";
				// The store slot rebuilds from _inGameProps, so it shows the prop as free again.
				storeSlot.RefreshSprite(true);
				RefreshSprite();
				break;
		}
	}
	#endregion 
}
