/*
 * Fills the hero detail bar for one of three hero types, in upgrade or unlock mode. Each mode sets
 * the labels, the level sprite, the price and the method name the action button sends through
 * UIButtonMessage. Levels come from MangoHeroPreference and prices from GameCostList. InitInfoBar
 * redraws upgrade mode for whichever type the type label shows. ShowUnlockEffect plays a sound,
 * starts the RandomInCricle move and times the particles to that move's duration.
 */
using UnityEngine;

public class HeroInfoBar : MonoBehaviour 
{
	public GameData usedGameData;
	public GameCostList costList;
	
	public UILabel heroInfoLabel;
	public UILabel heroTypeLabel;
	public UILabel heroUpdateInfoLabel;
	public UILabel heroCostLabel;
	public UILabel buttonLabel;

	public UISprite heroSprite;
	public GameObject runButton;

	public UISprite mangoSprite;

	public string[] tankSpriteName;
	public string[] msSpriteName;
	public string[] fsSpriteName;

	public ParticleSystem[] unlockEffectParticle;
	public RandomInCricle randInCircle;

	public AudioClip unlockSound;

	#region  API
	/// <summary>
	/// Duration of the RandomInCricle move, which also sets when the unlock particles appear.
	/// </summary>
	public float moveTime
	{
		get
		{
			return randInCircle.durun;
		}
	}
	#endregion

	#region control
	public void SelectHero(HeroSelect_HeroSlot.heroSlotState heroState)
	{
		// Level 8 is the cap. For level n the sprite is index n-1 and the next upgrade price is
		// index n. Example: level 3 shows sprite 2, price tankUpdateCost[3] and "raise to 4". So
		// sprite arrays need eight entries, cost arrays need indices up to 7, and a level of 0
		// would index -1.
		int levelNow = 0;
		int costNow = 0;

		buttonLabel.text = Localization.instance.Get("升级");
		switch(heroState)
		{
			case HeroSelect_HeroSlot.heroSlotState.FIGHTER:
				levelNow = usedGameData.mangoHeroPrefer.GetHeroMaxLevel("fighter");
				heroInfoLabel.text = Localization.instance.Get("%s (最高%d级)")
					.Replace ("%s", Localization.instance.Get ("战士"))
					.Replace ("%d", levelNow.ToString ());
				heroTypeLabel.text = Localization.instance.Get("近程单位，防御型");
				heroSprite.spriteName = tankSpriteName[levelNow-1];
				if(levelNow < 8) costNow = costList.tankUpdateCost[levelNow];
				// The button's UIButtonMessage then calls UpdateTank on its target; UpdateFs and
				// UpdateMs below work the same way.
				runButton.GetComponent<UIButtonMessage>().functionName = "UpdateTank";
				break;
			case HeroSelect_HeroSlot.heroSlotState.RABBI:
				levelNow = usedGameData.mangoHeroPrefer.GetHeroMaxLevel("rabbi");
				heroInfoLabel.text = Localization.instance.Get("%s (最高%d级)")
					.Replace ("%s", Localization.instance.Get ("法师"))
					.Replace ("%d", levelNow.ToString ());
				heroTypeLabel.text = Localization.instance.Get("远程单位，魔法型");
				heroSprite.spriteName = fsSpriteName[levelNow-1];
				if(levelNow < 8) costNow = costList.fsUpdateCost[levelNow];
				runButton.GetComponent<UIButtonMessage>().functionName = "UpdateFs";
			break;
			case HeroSelect_HeroSlot.heroSlotState.BLACKCOAT:
				
				levelNow = usedGameData.mangoHeroPrefer.GetHeroMaxLevel("blackcoat");
				heroInfoLabel.text = Localization.instance.Get("%s (最高%d级)")
					.Replace ("%s", Localization.instance.Get ("牧师"))
					.Replace ("%d", levelNow.ToString ());
				heroTypeLabel.text = Localization.instance.Get("远程单位，加血型");
				heroSprite.spriteName = msSpriteName[levelNow-1];
				if(levelNow < 8) costNow = costList.msUpdateCost[levelNow];
				runButton.GetComponent<UIButtonMessage>().functionName = "UpdateMs";
				break;
		}
		
		// At level 8 or more the button and price are hidden and costNow stays 0.
		if(levelNow < 8)
		{
			runButton.SetActive(true);
			heroUpdateInfoLabel.text = Localization.instance.Get("最高合成等级提升到%d级").Replace("%d", (levelNow+1).ToString());
			mangoSprite.enabled = true;
			heroCostLabel.enabled = true;
			heroCostLabel.text = costNow.ToString();
		}
		else
		{
			runButton.SetActive(false);
			heroUpdateInfoLabel.text = Localization.instance.Get("此英雄已经到达最高合成等级");
			mangoSprite.enabled = false;
			heroCostLabel.enabled = false;
		}
	}
	
	/// <summary>
	/// Type text matching none of the three leaves the bar as it is; a match always redraws upgrade
	/// mode, even if unlock mode was shown.
	/// </summary>
	public void InitInfoBar()
	{
		GetComponent<EscapeSet>().SetMethod();
		// Rebuilds the bar from the hero type text now shown, in the language it is shown in.
		switch(heroTypeLabel.text)
		{
			case string t when t == Localization.instance.Get("近程单位，防御型"):
				SelectHero(HeroSelect_HeroSlot.heroSlotState.FIGHTER);
				break;
			case string t when t == Localization.instance.Get("远程单位，魔法型"):
				SelectHero(HeroSelect_HeroSlot.heroSlotState.RABBI);
				break;
			case string t when t == Localization.instance.Get("远程单位，加血型"):
				SelectHero(HeroSelect_HeroSlot.heroSlotState.BLACKCOAT);
				break;
		}
	}
	
	/// <summary>
	/// Unlock mode always shows the button and price. Unlock prices are indexed 0, 1, 2 for
	/// fighter, rabbi and blackcoat, while the sprite still follows the hero's current max level.
	/// </summary>
	public void UnlockHeorInfo(HeroSelect_HeroSlot.heroSlotState heroState)
	{
		runButton.SetActive(true);
		mangoSprite.enabled = true;
		heroCostLabel.enabled = true;
		buttonLabel.text = Localization.instance.Get("解锁");
		switch(heroState)
		{
			case HeroSelect_HeroSlot.heroSlotState.FIGHTER:
				int levelNow = usedGameData.mangoHeroPrefer.GetHeroMaxLevel("fighter");
				heroInfoLabel.text = Localization.instance.Get("%s (最高%d级)")
					.Replace ("%s", Localization.instance.Get ("战士"))
					.Replace ("%d", levelNow.ToString ());
				heroTypeLabel.text = Localization.instance.Get("近程单位，防御型");
				heroUpdateInfoLabel.text = Localization.instance.Get("解锁此英雄");
				heroCostLabel.text = costList.heroUnlockCost[0].ToString();
				heroSprite.spriteName = tankSpriteName[levelNow-1];
				runButton.GetComponent<UIButtonMessage>().functionName = "UnlockTank";
				break;
			case HeroSelect_HeroSlot.heroSlotState.RABBI:
				levelNow = usedGameData.mangoHeroPrefer.GetHeroMaxLevel("rabbi");
				heroInfoLabel.text = Localization.instance.Get("%s (最高%d级)")
					.Replace ("%s", Localization.instance.Get ("法师"))
					.Replace ("%d", levelNow.ToString ());
				heroTypeLabel.text = Localization.instance.Get("远程单位，魔法型");
				heroUpdateInfoLabel.text = Localization.instance.Get("解锁此英雄");
				heroCostLabel.text = costList.heroUnlockCost[1].ToString();
				heroSprite.spriteName = fsSpriteName[levelNow-1];
				runButton.GetComponent<UIButtonMessage>().functionName = "UnlockFs";
				break;
			case HeroSelect_HeroSlot.heroSlotState.BLACKCOAT:
				
				levelNow = usedGameData.mangoHeroPrefer.GetHeroMaxLevel("blackcoat");
				heroInfoLabel.text = Localization.instance.Get("%s (最高%d级)")
					.Replace ("%s", Localization.instance.Get ("牧师"))
					.Replace ("%d", levelNow.ToString ());
				heroTypeLabel.text = Localization.instance.Get("远程单位，加血型");
				heroUpdateInfoLabel.text = Localization.instance.Get("解锁此英雄");
				heroCostLabel.text = costList.heroUnlockCost[2].ToString();
				heroSprite.spriteName = msSpriteName[levelNow-1];
				runButton.GetComponent<UIButtonMessage>().functionName = "UnlockMs";
				break;
		}
	}

	public void ShowUnlockEffect()
	{
		randInCircle.StartMove();
		// Example: durun 1.0 starts the particles at 0.9 s and hides them at 2.9 s; the sound
		// plays only when GameData's sound setting is on.
		Invoke ("ShowParticle", randInCircle.durun - 0.1f);
		if(usedGameData._soundState)
			NGUITools.PlaySound(unlockSound);
		return;
	}
	
	/// <summary>
	/// Every particle system in the array is activated and played at once.
	/// </summary>
	private void ShowParticle()
	{
		foreach(var particle in unlockEffectParticle)
		{
			particle.gameObject.SetActive(true);
			particle.Play();
		}
		
		Invoke("HideParticle", 2);
	}
	
	private void HideParticle()
	{
		foreach(var particle in unlockEffectParticle)
		{
			particle.gameObject.SetActive(false);
		}
	}
	#endregion 
}
