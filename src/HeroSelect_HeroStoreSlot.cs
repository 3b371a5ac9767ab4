using UnityEngine;

public class HeroSelect_HeroStoreSlot : UnlockEffectSlot 
{
	#region param
	/// <summary>
	/// Same order as HeroSelect_HeroSlot.heroSlotState, so a hero's value casts between the two.
	/// USED means the hero has left the store for a hero slot.
	/// </summary>
	public enum heroStoreSlotState{LOCKED, USED, FIGHTER, RABBI, BLACKCOAT};
	
	// The hero this store slot holds: FIGHTER, RABBI or BLACKCOAT.
	public HeroSelect_HeroSlot.heroSlotState thisHero;
	
	public heroStoreSlotState thisSlotState;
	
	public HeroInfoBar     heroInfoBar;
	
	public HeroSelect_HeroSlot[] heroSlots;
	
	// Index is the hero's fixed index in _inGameHeros.
	static string[] heroNames = {"fighter", "rabbi", "blackcoat"};
	static string[] heroSprites = {"level_btn_zsl1_1", "level_btn_fsl1_1", "level_btn_msl1_1"};
	#endregion
	#region unity callback
	void OnEnable()
	{
		// Rebuilt from the saved data each time: locked while the hero is not available, used
		// while the hero's entry in _inGameHeros is taken.
		int heroIndex = (int)thisHero - 2;
		if(!usedGameData.mangoHeroPrefer.GetHeroAvailable(heroNames[heroIndex]))
			thisSlotState = heroStoreSlotState.LOCKED;
		else if(usedGameData._inGameHeros[heroIndex] != "None")
		{
			thisSlotState = heroStoreSlotState.USED;
			// A hero preset without a slot (FirstRunControl) is shown in the first blank slot.
			HeroSelect_HeroSlot blank = System.Array.Find(heroSlots, s => s.thisSlot == HeroSelect_HeroSlot.heroSlotState.BLANK);
			if(!System.Array.Exists(heroSlots, s => s.thisSlot == thisHero) && blank != null)
				blank.UseThisSlot(thisHero);
		}
		else
			thisSlotState = (heroStoreSlotState)thisHero;
		RefreshSprite();
	}
	#endregion
	#region control
	public void RefreshSprite()
	{
		string heroSprite = heroSprites[(int)thisHero - 2];
		switch(thisSlotState)
		{
			case heroStoreSlotState.LOCKED:
				uiSprite.spriteName = heroSprite + "_gray";
				uiSprite.enabled = true;
				break;
			case heroStoreSlotState.USED:
				uiSprite.enabled = false;
				break;
			default:
				uiSprite.spriteName = heroSprite;
				uiSprite.enabled = true;
				break;
		}
	}
	
	/// <summary>
	/// Called by a hero slot when the hero is taken out of it: the hero is back in the store.
	/// </summary>
	public void CallBackHero()
	{
		thisSlotState = (heroStoreSlotState)thisHero;
		RefreshSprite();
	}
	
	/// <summary>
	/// A locked hero shows its unlock info. Otherwise the hero's info is shown, and a hero still
	/// in the store goes to the first blank hero slot; with no blank slot it stays.
	/// </summary>
	void OnThisClick()
	{
		switch(thisSlotState)
		{
			case heroStoreSlotState.LOCKED:
				heroInfoBar.UnlockHeorInfo(thisHero);
				break;
			case heroStoreSlotState.USED:
				heroInfoBar.SelectHero(thisHero);
				break;
			default:
				heroInfoBar.SelectHero(thisHero);
				foreach(HeroSelect_HeroSlot slot in heroSlots)
				{
					if(slot.thisSlot == HeroSelect_HeroSlot.heroSlotState.BLANK)
					{
						slot.UseThisSlot(thisHero);
						thisSlotState = heroStoreSlotState.USED;
						RefreshSprite();
						break;
					}
				}
				break;
		}
	}
	#endregion 
}
