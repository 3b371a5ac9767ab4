/*
 * Runs a shop priced in mangos. Each request method (the Update, Unlock and Buy methods,
 * UnlockHeroSlot and UnlockPropSlot) stores a price in needCost and opens a confirm dialog through
 * buyInfoControl, passing the name of the matching Accept method as a string. That Accept method
 * compares needCost with usedGameData.mangoCount. If the balance is short, it shows a message
 * through NoMoneyInof. Otherwise it deducts the price, records the purchase with TDGAItem, changes
 * the hero or prop data, stores it and calls PlayerPrefs.Save, then refreshes whichever UI is
 * showing, sometimes after an effect. A request must run before its Accept, because needCost and
 * the remembered slot fields are set only by requests.
 */
using UnityEngine;

public class BuyControl : MonoBehaviour {

	/// <summary>
	/// Confirm dialog that shows the prompt and price; each Accept method closes it with
	/// HideBuyInfo on success, and NoMoneyInof closes it on failure.
	/// </summary>
	public BuyInfoControl buyInfoControl;

	/// <summary>
	/// Price tables: the upgrade arrays are indexed by a hero's current max level, heroUnlockCost
	/// by hero, propCost by prop, and propUnlockCost, heroSlotCost and propSlotCost are single
	/// values.
	/// </summary>
	public GameCostList gameCostList;
	/// <summary>
	/// Holds the mango balance and the mangoHeroPrefer store that every Accept method edits and
	/// persists.
	/// </summary>
	public GameData usedGameData;
	public ScreenInfoBoard screenInfoBorad;

	public HeroInfoBar heroInfoBar;

	/// <summary>
	/// Store slot for the hero unlocked by UnlockMs; AcceptUnlockMs plays its unlock effect and
	/// UnlockMsRefresh later changes its state and sprite.
	/// </summary>
	public HeroSelect_HeroStoreSlot unlockMsStoreSlot;

	/// <summary>
	/// One store slot per prop. After an unlock, the slot plays the effect and gets a delayed
	/// refresh, and on a buy its activeInHierarchy flag decides which UI is refreshed first.
	/// </summary>
	public PropSelect_Store lightingStoreSlot;
	public PropSelect_Store shovelStoreSlot;
	public PropSelect_Store snowStoreSlot;
	public PropSelect_Store mangoFallStoreSlot;
	public PropSelect_Store quakeStoreSlot;
	public PropSelect_Store level2StoreSlot;
	public PropSelect_Store secretStoreSlot;
	public PropSelect_Store level3StoreSlot;
	public PropSelect_Store bellowStoreSlot;

	/// <summary>
	/// Prop selection slots scanned by PropSlotRefresh; a slot whose state matches a bought prop
	/// gets its count redrawn.
	/// </summary>
	public PropSelect_Slot[] usedPropSlot;

	/// <summary>
	/// Optional reference: the buy paths null-check it and refresh it only when neither the prop's
	/// store slot nor the summary panel is active.
	/// </summary>
	public PropButton propButton;
	public SummaryPropPanel summaryPropPanel;

	/// <summary>
	/// Price of the pending request, written by each request method and read by the Accept method
	/// it named; every request overwrites it, so a confirm always uses the price from the most
	/// recent request.
	/// </summary>
	int needCost;

	/// <summary>
	/// Overwritten by every UnlockHeroSlot call, so the confirm and the delayed UnlockSlotRefresh
	/// both act on the slot from the latest request.
	/// </summary>
	HeroSelect_HeroSlot unlockHeroSlot;//只有解锁英雄栏位的时候才用到
	PropSelect_Slot unlockPropSlot;//解锁道具栏位用到


	//各种升级，有则消耗芒果增加对应战士等级，无则提示钱不够
	void UpdateTank () {
		// The hero's current max level is used directly as the array index. At level 2 the price
		// is tankUpdateCost[2], and a confirmed upgrade raises the level to 3, so the next request
		// reads tankUpdateCost[3]. The array needs an entry for each level an upgrade can start
		// from.
		needCost = gameCostList.tankUpdateCost[usedGameData.mangoHeroPrefer.GetHeroMaxLevel ("fighter")];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUpdateTank", Localization.instance.Get("确认升级%s英雄吗？").Replace("%s", Localization.instance.Get("战士")), needCost);
	}

	void UpdateFs () {
		// Same level-indexed price lookup as UpdateTank, against fsUpdateCost for the rabbi hero.
		needCost = gameCostList.fsUpdateCost [usedGameData.mangoHeroPrefer.GetHeroMaxLevel ("rabbi")];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUpdateFs", Localization.instance.Get("确认升级%s英雄吗？").Replace("%s", Localization.instance.Get("法师")), needCost);
	}

	void UpdateMs () {
		// Same level-indexed lookup, against msUpdateCost for the blackcoat hero.
		needCost = gameCostList.msUpdateCost [usedGameData.mangoHeroPrefer.GetHeroMaxLevel ("blackcoat")];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUpdateMs", Localization.instance.Get("确认升级%s英雄吗？").Replace("%s", Localization.instance.Get("牧师")), needCost);
	}



	void UnlockTank () {
	}



	void UnlockFs () {
	}



	//解锁牧师
	void UnlockMs () {
		// Fixed index 2 of heroUnlockCost supplies this hero's unlock price; the confirm step
		// marks blackcoat available.
		needCost = gameCostList.heroUnlockCost[2];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockMs", Localization.instance.Get("确认开启%s英雄吗？").Replace("%s", Localization.instance.Get("牧师")), needCost);
	}



	void UnlockLighting () {
		// Every prop unlock shares the one propUnlockCost value, unlike buys, which read per-prop
		// entries of propCost.
		needCost = gameCostList.propUnlockCost;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockLighting", Localization.instance.Get("确认开启%s道具吗？").Replace("%s", Localization.instance.Get("闪电")), needCost);
	}
	void UnlockMangoFall () {
		needCost = gameCostList.propUnlockCost;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockMangoFall", Localization.instance.Get("确认开启%s道具吗？").Replace("%s", Localization.instance.Get("增加芒果")), needCost);
	}
	void UnlockQuake () {
		needCost = gameCostList.propUnlockCost;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockQuake", Localization.instance.Get("确认开启%s道具吗？").Replace("%s", Localization.instance.Get("地震")), needCost);
	}
	void UnlockShovel () {
		needCost = gameCostList.propUnlockCost;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockShovel", Localization.instance.Get("确认开启%s道具吗？").Replace("%s", Localization.instance.Get("清除")), needCost);
	}
	void UnlockSnow () {
		needCost = gameCostList.propUnlockCost;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockSnow", Localization.instance.Get("确认开启%s道具吗？").Replace("%s", Localization.instance.Get("暴风雪")), needCost);
	}
	void UnlockLevel2 () {
		needCost = gameCostList.propUnlockCost;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockLevel2", Localization.instance.Get("确认开启%s道具吗？").Replace("%s", Localization.instance.Get("2级出场")), needCost);
	}
	void UnlockSecret () {
		needCost = gameCostList.propUnlockCost;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockSecret", Localization.instance.Get("确认开启%s道具吗？").Replace("%s", Localization.instance.Get("增援")), needCost);
	}
	void UnlockLevel3 () {
		needCost = gameCostList.propUnlockCost;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockLevel3", Localization.instance.Get("确认开启%s道具吗？").Replace("%s", Localization.instance.Get("3级出场")), needCost);
	}
	void UnlockBellow () {
		needCost = gameCostList.propUnlockCost;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockBellow", Localization.instance.Get("确认开启%s道具吗？").Replace("%s", Localization.instance.Get("怒吼")), needCost);
	}


	//购买道具
	public void BuyLighting () {
		// propCost follows its own order, not the order of these methods: lighting 0, shovel 1,
		// snow 2, mangoFall 3, quake 4, level2 5, secret 6, level3 7, bellow 8. Reordering the
		// array means changing all of these indices together.
		needCost = gameCostList.propCost[0];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptBuyLighting", Localization.instance.Get("确认购买1个%s道具吗？").Replace("%s", Localization.instance.Get("闪电")), needCost);
	}
	public void BuyMangoFall () {
		needCost = gameCostList.propCost[3];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptBuyMangoFall", Localization.instance.Get("确认购买1个%s道具吗？").Replace("%s", Localization.instance.Get("增加芒果")), needCost);
	}
	public void BuyQuake () {
		needCost = gameCostList.propCost[4];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptBuyQuake", Localization.instance.Get("确认购买1个%s道具吗？").Replace("%s", Localization.instance.Get("地震")), needCost);
	}
	public void BuyShovel () {
		needCost = gameCostList.propCost[1];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptBuyShovel", Localization.instance.Get("确认购买1个%s道具吗？").Replace("%s", Localization.instance.Get("清除")), needCost);
	}
	public void BuySnow () {
		needCost = gameCostList.propCost[2];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptBuySnow", Localization.instance.Get("确认购买1个%s道具吗？").Replace("%s", Localization.instance.Get("暴风雪")), needCost);
	}
	public void BuyLevel2 () {
		needCost = gameCostList.propCost[5];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptBuyLevel2", Localization.instance.Get("确认购买1个%s道具吗？").Replace("%s", Localization.instance.Get("2级出场")), needCost);
	}
	public void BuySecret () {
		needCost = gameCostList.propCost[6];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptBuySecret", Localization.instance.Get("确认购买1个%s道具吗？").Replace("%s", Localization.instance.Get("增援")), needCost);
	}
	public void BuyLevel3 () {
		needCost = gameCostList.propCost[7];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptBuyLevel3", Localization.instance.Get("确认购买1个%s道具吗？").Replace("%s", Localization.instance.Get("3级出场")), needCost);
	}
	public void BuyBellow () {
		needCost = gameCostList.propCost[8];
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptBuyBellow", Localization.instance.Get("确认购买1个%s道具吗？").Replace("%s", Localization.instance.Get("怒吼")), needCost);
	}


	//购买英雄栏位、道具栏位
	public void UnlockHeroSlot (HeroSelect_HeroSlot slot) {
		// Keeps the chosen slot so the confirm step can play its effect and later turn it BLANK;
		// the price is the flat heroSlotCost.
		needCost = gameCostList.heroSlotCost;
		unlockHeroSlot = slot;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockHeroSlot", Localization.instance.Get("确认开启1个英雄栏位吗？"), needCost);
	}

	public void UnlockPropSlot (PropSelect_Slot slot) {
		// Same pattern for prop slots: the slot is held in unlockPropSlot for AcceptUnlockPropSlot
		// and UnlockPropSlotRefresh.
		needCost = gameCostList.propSlotCost;
		unlockPropSlot = slot;
		buyInfoControl.ShowBuyInfo (gameObject, "AcceptUnlockPropSlot", Localization.instance.Get("确认开启1个道具栏位吗？"), needCost);
	}



	//确认升级!!!
	void AcceptUpdateTank () {
		// The comparison is strict, so a balance equal to the price is enough: 30 mangos against a
		// cost of 30 leaves 0. A short balance changes no data and only shows the message.
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			// The balance drops before the hero data changes; with 100 mangos and a cost of 30, 70
			// remain.
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase( "UpdateTank", 1, needCost);
			// The level is read and written back one higher, which also moves the index the next
			// UpdateTank uses for its price.
			usedGameData.mangoHeroPrefer.SetHeroMaxLevel("fighter", usedGameData.mangoHeroPrefer.GetHeroMaxLevel ("fighter")+1);
			// The hero data is stored, then PlayerPrefs.Save flushes the stored preferences to
			// disk.
			usedGameData.mangoHeroPrefer.StoreHeros();
			PlayerPrefs.Save();
			heroInfoBar.ShowUnlockEffect();
			// Invoke waits the info bar's moveTime before rebuilding the bar, so the effect plays
			// before the bar shows the new level.
			Invoke("UpdateHeroInfobar", heroInfoBar.moveTime);
			// The dialog closes at once; the scheduled rebuild still runs later on this component.
			buyInfoControl.HideBuyInfo();
		}
	}
	/// <summary>
	/// Invoke target shared by the three upgrade paths; it rebuilds the bar from the current data.
	/// </summary>
	void UpdateHeroInfobar () {
		heroInfoBar.InitInfoBar();
	}

	void AcceptUpdateFs () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase( "UpdateFs", 1, needCost);
			// Same flow as AcceptUpdateTank, applied to the rabbi hero's level.
			usedGameData.mangoHeroPrefer.SetHeroMaxLevel("rabbi", usedGameData.mangoHeroPrefer.GetHeroMaxLevel ("rabbi")+1);
			usedGameData.mangoHeroPrefer.StoreHeros();
			PlayerPrefs.Save();
			heroInfoBar.ShowUnlockEffect();
			Invoke("UpdateHeroInfobar", heroInfoBar.moveTime);
			buyInfoControl.HideBuyInfo();
		}
	}

	void AcceptUpdateMs () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase( "UpdateMs", 1, needCost);
			// Same flow, applied to the blackcoat hero's level.
			usedGameData.mangoHeroPrefer.SetHeroMaxLevel("blackcoat", usedGameData.mangoHeroPrefer.GetHeroMaxLevel ("blackcoat")+1);
			usedGameData.mangoHeroPrefer.StoreHeros();
			PlayerPrefs.Save();
			heroInfoBar.ShowUnlockEffect();
			Invoke("UpdateHeroInfobar", heroInfoBar.moveTime);
			buyInfoControl.HideBuyInfo();
		}
	}

	void AcceptUnlockMs () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockMs", 1, needCost);
			// Unlocking sets the hero's available flag and leaves its level unchanged; the store
			// slot then plays its effect, and UnlockMsRefresh runs after that slot's moveTime.
			usedGameData.mangoHeroPrefer.SetHeroAvailable("blackcoat", true);
			usedGameData.mangoHeroPrefer.StoreHeros();
			PlayerPrefs.Save();
			unlockMsStoreSlot.ShowUnlockEffect();
			Invoke("UnlockMsRefresh", unlockMsStoreSlot.moveTime);
			buyInfoControl.HideBuyInfo();
		}
	}

	/// <summary>
	/// Delayed step after the unlock effect. It sets the store slot's state to BLACKCOAT, redraws
	/// it, and rebuilds the info bar so the new hero shows there.
	/// </summary>
	void UnlockMsRefresh () {
		unlockMsStoreSlot.thisSlotState = HeroSelect_HeroStoreSlot.heroStoreSlotState.BLACKCOAT;
		unlockMsStoreSlot.RefreshSprite();
		heroInfoBar.InitInfoBar();
	}


	void AcceptUnlockHeroSlot () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockHeroSlot", 1, needCost);
			// The available hero slot count rises by one and is persisted with StoreHeroSlot
			// rather than StoreHeros.
			usedGameData.mangoHeroPrefer.availableHeroSlot += 1;
			usedGameData.mangoHeroPrefer.StoreHeroSlot();
			PlayerPrefs.Save();
			
			// Uses the slot saved by UnlockHeroSlot; the delay before UnlockSlotRefresh is that
			// slot's own moveTime.
			unlockHeroSlot.ShowUnlockEffect();
			Invoke("UnlockSlotRefresh", unlockHeroSlot.moveTime);
			
			buyInfoControl.HideBuyInfo();
		}
	}
	/// <summary>
	/// Once the effect has run, this sets the purchased slot's state to BLANK and redraws it.
	/// </summary>
	void UnlockSlotRefresh () {
		unlockHeroSlot.thisSlot = HeroSelect_HeroSlot.heroSlotState.BLANK;
		unlockHeroSlot.RefreshSprite();
	}

	void AcceptUnlockPropSlot () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockPropSlot", 1, needCost);
			// The prop slot count rises by one and is persisted through StorePropSlot before the
			// save.
			usedGameData.mangoHeroPrefer.availablePropSlot += 1;
			usedGameData.mangoHeroPrefer.StorePropSlot();
			PlayerPrefs.Save();
			
			unlockPropSlot.ShowUnlockEffect();
			Invoke("UnlockPropSlotRefresh", unlockPropSlot.moveTime);
			
			buyInfoControl.HideBuyInfo();
		}
	}
	/// <summary>
	/// Prop-slot counterpart of UnlockSlotRefresh, acting on the slot saved by UnlockPropSlot.
	/// </summary>
	void UnlockPropSlotRefresh () {
		unlockPropSlot._thisSlotState = PropSelect_Slot.PropSlotState.BLANK;
		unlockPropSlot.RefreshSprite();
	}

	void AcceptUnlockLighting () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockLighting", 1, needCost);
			// Sets only the lighting prop's available flag and stores just that prop; an unlock
			// does not touch prop counts.
			usedGameData.mangoHeroPrefer.SetPropsIsAvailable("lighting", true);
			usedGameData.mangoHeroPrefer.StoreSingleProp("lighting");
			PlayerPrefs.Save();

			// If the summary panel is showing, its counts refresh at once, with no effect and no
			// delayed store-slot refresh. Otherwise the store slot plays its effect and
			// UnlockLightingRefresh runs after its moveTime.
			if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else{
				lightingStoreSlot.ShowUnlockEffect();
				Invoke("UnlockLightingRefresh", lightingStoreSlot.moveTime);
			}
			
			buyInfoControl.HideBuyInfo();
		}
	}
	/// <summary>
	/// Shows the lighting store slot as unlocked. It clears the lock flag, sets the COLOR_SELECT
	/// sprite state, redraws with RefreshSprite(false), then switches the slot's info text.
	/// </summary>
	void UnlockLightingRefresh () {
		//RefreshSprite
		lightingStoreSlot.isThisSlotLocked = false;
		lightingStoreSlot._thisSpriteState = PropSelect_Store.SlotState.COLOR_SELECT;
		lightingStoreSlot.RefreshSprite(false);
		lightingStoreSlot.SwitchInfoText();
	}
	void AcceptUnlockMangoFall () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockMangoFall", 1, needCost);
			// Same unlock flow as lighting, keyed by "mangoFall" and using mangoFallStoreSlot.
			usedGameData.mangoHeroPrefer.SetPropsIsAvailable("mangoFall", true);
			usedGameData.mangoHeroPrefer.StoreSingleProp("mangoFall");
			PlayerPrefs.Save();
			
			if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else{
				mangoFallStoreSlot.ShowUnlockEffect();
				Invoke("UnlockMangoFallRefresh", mangoFallStoreSlot.moveTime);
			}
			buyInfoControl.HideBuyInfo();
		}
	}
	/// <summary>
	/// Unlocked redraw for mangoFallStoreSlot, in the same steps as UnlockLightingRefresh.
	/// </summary>
	void UnlockMangoFallRefresh () {
		//RefreshSprite
		mangoFallStoreSlot.isThisSlotLocked = false;
		mangoFallStoreSlot._thisSpriteState = PropSelect_Store.SlotState.COLOR_SELECT;
		mangoFallStoreSlot.RefreshSprite(false);
		mangoFallStoreSlot.SwitchInfoText();
	}
	void AcceptUnlockQuake () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockQuake", 1, needCost);
			// Same unlock flow, keyed by "quake"; the key passed to SetPropsIsAvailable and
			// StoreSingleProp must be the same.
			usedGameData.mangoHeroPrefer.SetPropsIsAvailable("quake", true);
			usedGameData.mangoHeroPrefer.StoreSingleProp("quake");
			PlayerPrefs.Save();
			
			if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else{
				quakeStoreSlot.ShowUnlockEffect();
				Invoke("UnlockQuakeRefresh", quakeStoreSlot.moveTime);
			}
			buyInfoControl.HideBuyInfo();
		}
	}
	void UnlockQuakeRefresh () {
		//RefreshSprite
		quakeStoreSlot.isThisSlotLocked = false;
		quakeStoreSlot._thisSpriteState = PropSelect_Store.SlotState.COLOR_SELECT;
		quakeStoreSlot.RefreshSprite(false);
		quakeStoreSlot.SwitchInfoText();
	}
	void AcceptUnlockShovel () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockShovel", 1, needCost);
			// Same unlock flow, keyed by "shovel" and using shovelStoreSlot.
			usedGameData.mangoHeroPrefer.SetPropsIsAvailable("shovel", true);
			usedGameData.mangoHeroPrefer.StoreSingleProp("shovel");
			PlayerPrefs.Save();
			
			if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else{
				shovelStoreSlot.ShowUnlockEffect();
				Invoke("UnlockShovelRefresh", shovelStoreSlot.moveTime);
			}
			buyInfoControl.HideBuyInfo();
		}
	}
	void UnlockShovelRefresh () {
		//RefreshSprite
		shovelStoreSlot.isThisSlotLocked = false;
		shovelStoreSlot._thisSpriteState = PropSelect_Store.SlotState.COLOR_SELECT;
		shovelStoreSlot.RefreshSprite(false);
		shovelStoreSlot.SwitchInfoText();
	}
	void AcceptUnlockSnow () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockSnow", 1, needCost);
			// Same unlock flow, keyed by "snow" and using snowStoreSlot.
			usedGameData.mangoHeroPrefer.SetPropsIsAvailable("snow", true);
			usedGameData.mangoHeroPrefer.StoreSingleProp("snow");
			PlayerPrefs.Save();
			
			if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else{
				snowStoreSlot.ShowUnlockEffect();
				Invoke("UnlockSnowRefresh", snowStoreSlot.moveTime);
			}
			buyInfoControl.HideBuyInfo();
		}
	}
	void UnlockSnowRefresh () {
		//RefreshSprite
		snowStoreSlot.isThisSlotLocked = false;
		snowStoreSlot._thisSpriteState = PropSelect_Store.SlotState.COLOR_SELECT;
		snowStoreSlot.RefreshSprite(false);
		snowStoreSlot.SwitchInfoText();
	}
	void AcceptUnlockLevel2 () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockLevel2", 1, needCost);
			// Same unlock flow, keyed by "level2" and using level2StoreSlot.
			usedGameData.mangoHeroPrefer.SetPropsIsAvailable("level2", true);
			usedGameData.mangoHeroPrefer.StoreSingleProp("level2");
			PlayerPrefs.Save();
			
			if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else{
				level2StoreSlot.ShowUnlockEffect();
				Invoke("UnlockLevel2Refresh", level2StoreSlot.moveTime);
			}
			buyInfoControl.HideBuyInfo();
		}
	}
	void UnlockLevel2Refresh () {
		//RefreshSprite
		level2StoreSlot.isThisSlotLocked = false;
		level2StoreSlot._thisSpriteState = PropSelect_Store.SlotState.COLOR_SELECT;
		level2StoreSlot.RefreshSprite(false);
		level2StoreSlot.SwitchInfoText();
	}
	void AcceptUnlockSecret () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockSecret", 1, needCost);
			// Same unlock flow, keyed by "secret" and using secretStoreSlot.
			usedGameData.mangoHeroPrefer.SetPropsIsAvailable("secret", true);
			usedGameData.mangoHeroPrefer.StoreSingleProp("secret");
			PlayerPrefs.Save();
			
			if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else{
				secretStoreSlot.ShowUnlockEffect();
				Invoke("UnlockSecretRefresh", secretStoreSlot.moveTime);
			}
			buyInfoControl.HideBuyInfo();
		}
	}
	void UnlockSecretRefresh () {
		//RefreshSprite
		secretStoreSlot.isThisSlotLocked = false;
		secretStoreSlot._thisSpriteState = PropSelect_Store.SlotState.COLOR_SELECT;
		secretStoreSlot.RefreshSprite(false);
		secretStoreSlot.SwitchInfoText();
	}
	void AcceptUnlockLevel3 () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockLevel3", 1, needCost);
			// Same unlock flow, keyed by "level3" and using level3StoreSlot.
			usedGameData.mangoHeroPrefer.SetPropsIsAvailable("level3", true);
			usedGameData.mangoHeroPrefer.StoreSingleProp("level3");
			PlayerPrefs.Save();
			
			if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else{
				level3StoreSlot.ShowUnlockEffect();
				Invoke("UnlockLevel3Refresh", level3StoreSlot.moveTime);
			}
			buyInfoControl.HideBuyInfo();
		}
	}
	void UnlockLevel3Refresh () {
		//RefreshSprite
		level3StoreSlot.isThisSlotLocked = false;
		level3StoreSlot._thisSpriteState = PropSelect_Store.SlotState.COLOR_SELECT;
		level3StoreSlot.RefreshSprite(false);
		level3StoreSlot.SwitchInfoText();
	}
	void AcceptUnlockBellow () {
		if(needCost > usedGameData.mangoCount) {
			NoMoneyInof();
		}else{
			usedGameData.mangoCount -= needCost;
			TDGAItem.OnPurchase( "UnlockBellow", 1, needCost);
			// Same unlock flow, keyed by "bellow" and using bellowStoreSlot.
			usedGameData.mangoHeroPrefer.SetPropsIsAvailable("bellow", true);
			usedGameData.mangoHeroPrefer.StoreSingleProp("bellow");
			PlayerPrefs.Save();
			
			if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else{
				bellowStoreSlot.ShowUnlockEffect();
				Invoke("UnlockBellowRefresh", bellowStoreSlot.moveTime);
			}
			buyInfoControl.HideBuyInfo();
		}
	}
	void UnlockBellowRefresh () {
		//RefreshSprite
		bellowStoreSlot.isThisSlotLocked = false;
		bellowStoreSlot._thisSpriteState = PropSelect_Store.SlotState.COLOR_SELECT;
		bellowStoreSlot.RefreshSprite(false);
		bellowStoreSlot.SwitchInfoText();
	}
	
	
	
	
	//购买道具以及后续道具刷新
	void AcceptBuyLighting () {
		// Same affordability check as the other Accept methods; on failure the prop count stays as
		// it was.
		if (needCost > usedGameData.mangoCount) {
			NoMoneyInof ();  
		} else {
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase ("BuyLighting", 1, needCost);
			// The count is read and written back plus one, so each confirmed buy adds exactly one
			// lighting prop; StoreSingleProp then persists only this prop.
			usedGameData.mangoHeroPrefer.SetPropsCounts ("lighting", usedGameData.mangoHeroPrefer.GetPropsCounts ("lighting") + 1);
			usedGameData.mangoHeroPrefer.StoreSingleProp ("lighting");
			PlayerPrefs.Save ();  
			// The refresh goes to the first visible UI in this order: the store slot along with
			// matching selection slots, then the summary panel, then propButton if it is set. If
			// none applies, nothing is redrawn, though the saved count is already updated.
			if(lightingStoreSlot.gameObject.activeInHierarchy){
				lightingStoreSlot.RefreshSprite(false);
				// Also updates any selection slot holding lighting, so the store and the selection
				// both show the new count.
				PropSlotRefresh(PropSelect_Slot.PropSlotState.LIGHTING);
			}else if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else if(propButton != null){
				propButton.RefreshPropCount();
			}
			buyInfoControl.HideBuyInfo ();
		}
	}
	
	void AcceptBuyMangoFall () {
		if (needCost > usedGameData.mangoCount) {
			NoMoneyInof ();  
		} else {
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase ("BuyMangoFall", 1, needCost);
			// Same buy flow for mangoFall; the state passed to PropSlotRefresh must name the prop
			// whose count changed.
			usedGameData.mangoHeroPrefer.SetPropsCounts ("mangoFall", usedGameData.mangoHeroPrefer.GetPropsCounts ("mangoFall") + 1);
			usedGameData.mangoHeroPrefer.StoreSingleProp ("mangoFall");
			PlayerPrefs.Save ();  
			if(mangoFallStoreSlot.gameObject.activeInHierarchy){
				mangoFallStoreSlot.RefreshSprite(false);
				PropSlotRefresh(PropSelect_Slot.PropSlotState.MANGOFALL);
			}else if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else if(propButton != null){
				propButton.RefreshPropCount();
			}
			buyInfoControl.HideBuyInfo ();
		}
	}
	
	void AcceptBuyQuake () {
		if (needCost > usedGameData.mangoCount) {
			NoMoneyInof ();  
		} else {
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase ("BuyQuake", 1, needCost);
			// Same buy flow for quake, refreshing selection slots in the QUAKE state.
			usedGameData.mangoHeroPrefer.SetPropsCounts ("quake", usedGameData.mangoHeroPrefer.GetPropsCounts ("quake") + 1);
			usedGameData.mangoHeroPrefer.StoreSingleProp ("quake");
			PlayerPrefs.Save ();  
			if(quakeStoreSlot.gameObject.activeInHierarchy){
				quakeStoreSlot.RefreshSprite(false);
				PropSlotRefresh(PropSelect_Slot.PropSlotState.QUAKE);
			}else if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else if(propButton != null){
				propButton.RefreshPropCount();
			}
			buyInfoControl.HideBuyInfo ();
		}
	}
	
	void AcceptBuyShovel () {
		if (needCost > usedGameData.mangoCount) {
			NoMoneyInof ();  
		} else {
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase ("BuyShovel", 1, needCost);
			// Same buy flow for shovel, refreshing selection slots in the SHOVEL state.
			usedGameData.mangoHeroPrefer.SetPropsCounts ("shovel", usedGameData.mangoHeroPrefer.GetPropsCounts ("shovel") + 1);
			usedGameData.mangoHeroPrefer.StoreSingleProp ("shovel");
			PlayerPrefs.Save ();  
			if(shovelStoreSlot.gameObject.activeInHierarchy){
				shovelStoreSlot.RefreshSprite(false);
				PropSlotRefresh(PropSelect_Slot.PropSlotState.SHOVEL);
			}else if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else if(propButton != null){
				propButton.RefreshPropCount();
			}
			buyInfoControl.HideBuyInfo ();
		}
	}
	
	void AcceptBuySnow () {
		if (needCost > usedGameData.mangoCount) {
			NoMoneyInof ();  
		} else {
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase ("BuySnow", 1, needCost);
			// Same buy flow for snow, refreshing selection slots in the SNOW state.
			usedGameData.mangoHeroPrefer.SetPropsCounts ("snow", usedGameData.mangoHeroPrefer.GetPropsCounts ("snow") + 1);
			usedGameData.mangoHeroPrefer.StoreSingleProp ("snow");
			PlayerPrefs.Save ();  
			if(snowStoreSlot.gameObject.activeInHierarchy){
				snowStoreSlot.RefreshSprite(false);
				PropSlotRefresh(PropSelect_Slot.PropSlotState.SNOW);
			}else if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else if(propButton != null){
				propButton.RefreshPropCount();
			}
			buyInfoControl.HideBuyInfo ();
		}
	}
	
	void AcceptBuyLevel2 () {
		if (needCost > usedGameData.mangoCount) {
			NoMoneyInof ();  
		} else {
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase ("BuyLevel2", 1, needCost);
			// Same buy flow for level2, refreshing selection slots in the LEVEL2 state.
			usedGameData.mangoHeroPrefer.SetPropsCounts ("level2", usedGameData.mangoHeroPrefer.GetPropsCounts ("level2") + 1);
			usedGameData.mangoHeroPrefer.StoreSingleProp ("level2");
			PlayerPrefs.Save ();  
			if(level2StoreSlot.gameObject.activeInHierarchy){
				level2StoreSlot.RefreshSprite(false);
				PropSlotRefresh(PropSelect_Slot.PropSlotState.LEVEL2);
			}else if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else if(propButton != null){
				propButton.RefreshPropCount();
			}
			buyInfoControl.HideBuyInfo ();
		}
	}
	
	void AcceptBuySecret () {
		if (needCost > usedGameData.mangoCount) {
			NoMoneyInof ();  
		} else {
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase ("BuySecret", 1, needCost);
			// Same buy flow for secret, refreshing selection slots in the SECRET state.
			usedGameData.mangoHeroPrefer.SetPropsCounts ("secret", usedGameData.mangoHeroPrefer.GetPropsCounts ("secret") + 1);
			usedGameData.mangoHeroPrefer.StoreSingleProp ("secret");
			PlayerPrefs.Save ();  
			if(secretStoreSlot.gameObject.activeInHierarchy){
				secretStoreSlot.RefreshSprite(false);
				PropSlotRefresh(PropSelect_Slot.PropSlotState.SECRET);
			}else if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else if(propButton != null){
				propButton.RefreshPropCount();
			}
			buyInfoControl.HideBuyInfo ();
		}
	}
	
	void AcceptBuyLevel3 () {
		if (needCost > usedGameData.mangoCount) {
			NoMoneyInof ();  
		} else {
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase ("BuyLevel3", 1, needCost);
			// Same buy flow for level3, refreshing selection slots in the LEVEL3 state.
			usedGameData.mangoHeroPrefer.SetPropsCounts ("level3", usedGameData.mangoHeroPrefer.GetPropsCounts ("level3") + 1);
			usedGameData.mangoHeroPrefer.StoreSingleProp ("level3");
			PlayerPrefs.Save ();  
			if(level3StoreSlot.gameObject.activeInHierarchy){
				level3StoreSlot.RefreshSprite(false);
				PropSlotRefresh(PropSelect_Slot.PropSlotState.LEVEL3);
			}else if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else if(propButton != null){
				propButton.RefreshPropCount();
			}
			buyInfoControl.HideBuyInfo ();
		}
	}
	
	void AcceptBuyBellow () {
		if (needCost > usedGameData.mangoCount) {
			NoMoneyInof ();  
		} else {
			usedGameData.mangoCount -= needCost;  
			TDGAItem.OnPurchase ("BuyBellow", 1, needCost);
			// Same buy flow for bellow, refreshing selection slots in the BELLOW state.
			usedGameData.mangoHeroPrefer.SetPropsCounts ("bellow", usedGameData.mangoHeroPrefer.GetPropsCounts ("bellow") + 1);
			usedGameData.mangoHeroPrefer.StoreSingleProp ("bellow");
			PlayerPrefs.Save ();  
			if(bellowStoreSlot.gameObject.activeInHierarchy){
				bellowStoreSlot.RefreshSprite(false);
				PropSlotRefresh(PropSelect_Slot.PropSlotState.BELLOW);
			}else if(summaryPropPanel.gameObject.activeInHierarchy){
				summaryPropPanel.RefreshPropCount();
			}else if(propButton != null){
				propButton.RefreshPropCount();
			}
			buyInfoControl.HideBuyInfo ();
		}
	}


	/// <summary>
	/// Checks every entry of usedPropSlot and refreshes the count of each slot whose state equals
	/// slotState. Several matches are each refreshed, and an empty array or no match does nothing.
	/// </summary>
	void PropSlotRefresh(PropSelect_Slot.PropSlotState slotState) {
		foreach (PropSelect_Slot slot in usedPropSlot) {
			if(slot._thisSlotState == slotState){
				slot.RefreshPropCount();
			}
		}
	}

	




	/// <summary>
	/// Shared failure path of every Accept method: it shows the not-enough-mangos message on
	/// screenInfoBorad and closes the confirm dialog, leaving the balance and all data unchanged.
	/// </summary>
	void NoMoneyInof() {
		//显示信息板“金钱不够”
		screenInfoBorad.ShowLabel(Localization.instance.Get("芒果不够，请到商店中购买芒果。"));
		//隐藏信息板“确认购买”
		buyInfoControl.HideBuyInfo();
	}
}
