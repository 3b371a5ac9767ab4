/*
 * Drives one lineup slot on the hero select screen, whose state picks its sprite. Assigning a hero
 * writes that hero's fixed index in GameData._inGameHeros. Clicking a filled slot empties it and
 * returns the hero to its store slot; clicking a locked one asks BuyControl to unlock it.
 * RunNextPanel moves on only when at least one hero is chosen.
 */
using UnityEngine;

public class HeroSelect_HeroSlot : MonoBehaviour 
{
	#region param
	public enum heroSlotState{LOCKED, BLANK, FIGHTER, RABBI, BLACKCOAT};
	
	public int            slotNumber;
	public BuyControl     buyControl;
	public GameObject     _nextPanelButton;
    public ScreenInfoBoard _infoBoard;
	
	public UISprite        uiSprite;
	
	public heroSlotState   thisSlot;
	
	public GameData        usedGameData;
	
	public HeroSelect_HeroStoreSlot fighterStoreSlot;
	public HeroSelect_HeroStoreSlot rabbiStoreSlot;
	public HeroSelect_HeroStoreSlot blackcoatStoreSlot;

	public ParticleSystem unlockEffectParticle;
	public RandomInCricle randInCircle;

	public AudioClip unlockSound;
	#endregion
	#region API
	public float moveTime
	{
		get
		{
			return randInCircle.durun;
		}
	}

	#endregion
	#region unity callback
	void OnEnable()
	{
		// Slots numbered from availableHeroSlot up are locked, e.g. 2 available locks slot 2 and
		// above; an open slot keeps its previous state.
		if(usedGameData.mangoHeroPrefer.availableHeroSlot <= slotNumber)
			thisSlot = heroSlotState.LOCKED;
		RefreshSprite();
	}
	#endregion 
	#region control
	public void UseThisSlot(heroSlotState _usedSlot)
	{
		// The index written depends on the hero, not slotNumber, so each type owns one fixed
		// entry; LOCKED or BLANK write nothing.
		thisSlot = _usedSlot;
		switch(_usedSlot)
		{
         	case heroSlotState.FIGHTER:
				usedGameData._inGameHeros[0] = "fighter";
                break;
            case heroSlotState.RABBI:
				usedGameData._inGameHeros[1] = "rabbi";
                break;
            case heroSlotState.BLACKCOAT:
				usedGameData._inGameHeros[2] = "blackcoat";
				break;
		}
		RefreshSprite();
	}
	
	public void RefreshSprite()
	{
		switch(thisSlot)
		{
			case heroSlotState.LOCKED:
				uiSprite.spriteName = "level_bg_lock_hero";
				uiSprite.enabled = true;
				break;
			case heroSlotState.BLANK:
				uiSprite.enabled = false;
				break;
			case heroSlotState.FIGHTER:
				uiSprite.spriteName = "level_btn_zsl1_1";
				uiSprite.enabled = true;
				break;
			case heroSlotState.RABBI:
				uiSprite.spriteName = "level_btn_fsl1_1";
				uiSprite.enabled = true;
				break;
			case heroSlotState.BLACKCOAT:
				uiSprite.spriteName = "level_btn_msl1_1";
				uiSprite.enabled = true;
				break;
		}
	}
	
	void OnThisClick()
	{
		switch(thisSlot)
		{
			case heroSlotState.LOCKED:
                buyControl.UnlockHeroSlot(this);
				break;
			case heroSlotState.BLANK:
				break;
			case heroSlotState.FIGHTER:
				thisSlot = heroSlotState.BLANK;
				usedGameData._inGameHeros[0] = "None";
				fighterStoreSlot.CallBackHero();
				RefreshSprite();
				break;
			case heroSlotState.RABBI:
				thisSlot = heroSlotState.BLANK;
				usedGameData._inGameHeros[1] = "None";
				rabbiStoreSlot.CallBackHero();
				RefreshSprite();
				break;
			case heroSlotState.BLACKCOAT:
				thisSlot = heroSlotState.BLANK;
				usedGameData._inGameHeros[2] = "None";
				blackcoatStoreSlot.CallBackHero();
				RefreshSprite();
				break;
		}
	}
	
	/// <summary>
	/// Any entry other than "None", at any index, counts as a chosen hero.
	/// </summary>
	bool CheckHeroBeUsed()
	{
		foreach(string _usedHero in usedGameData._inGameHeros)
		{
			if(_usedHero != "None")
			{
				return true;
			}
		}
		return false;
	}
	
	void RunNextPanel()
	{
		if(CheckHeroBeUsed() == true)
		{
			// DontRequireReceiver keeps a target without SwitchPanel from raising an error.
			_nextPanelButton.SendMessage("SwitchPanel",SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			_infoBoard.gameObject.SetActive (true);
            _infoBoard.ShowLabel(Localization.instance.Get("请选择至少1位英雄出场"));
		}
	}

	public void ShowUnlockEffect()
	{
		randInCircle.StartMove();
		// Example: durun 1.5 starts the particle at 1.4 s on the slot sprite's position and hides
		// it at 3.4 s.
		Invoke ("ShowParticle", randInCircle.durun - 0.1f);
		if(usedGameData._soundState)
			NGUITools.PlaySound(unlockSound);
		return;
	}
	
	private void ShowParticle()
	{
		unlockEffectParticle.transform.position = uiSprite.transform.position;
		unlockEffectParticle.gameObject.SetActive(true);
		unlockEffectParticle.Play();
		Invoke("HideParticle", 2);
	}
	
	private void HideParticle()
	{
		unlockEffectParticle.gameObject.SetActive(false);
	}
	#endregion 
}
