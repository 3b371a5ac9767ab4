/*
 * Exercises the game's purchase flows: hero unlocks and upgrades, prop unlocks and buys, extra
 * hero and prop slots, mango packs through IAP and a pending payment flag handled through ZFB.
 * StartWith launches the scene and sets the mango balance on the GameData it keeps in game, which
 * Buy then reads. Each in-game purchase passes through one confirm dialog, and Buy checks that the
 * amount charged equals the ConfirmCost text. Results are read back from labels, sprites, GameData
 * fields and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Assigned by StartWith; Buy and the tests read it, so StartWith must run first.
	/// </summary>
	GameData game;

	void StartWith(int mango)
	{
		Scene.Start(Data);
		Scene.Advance(1);
		game = Get<GameData>("GameData");
		// The balance is set after the one-second advance, overriding whatever the scene loaded at
		// startup.
		game.mangoCount = mango;
	}

	// Opens the confirm dialog from the button, accepts it and checks the charge is the price shown.
	int Buy(string button)
	{
		Click(button);
		Assert.True(Scene.Find("ConfirmDialogPanel").activeSelf);
		// The dialog shows the price and the balance before charging; both are captured before
		// accepting.
		int shown = int.Parse(Text("ConfirmCost")), before = game.mangoCount;
		Assert.Equal(before.ToString(), Text("ConfirmMango"));
		Click("ConfirmAccept");
		// For example a balance of 1000 and a shown price of 100 must leave 900.
		Assert.Equal(before - shown, game.mangoCount);
		Assert.False(Scene.Find("ConfirmDialogPanel").activeSelf);
		return shown;
	}

	void OpenPropPanel()
	{
		Click("StartButton");
		Click("HeroNextButton");
		Assert.True(Scene.Find("PropSelectPanel").activeInHierarchy);
	}

	[Fact]
	public void HeroShop_UnlocksBlackcoatAndUpgradesEachHero()
	{
		StartWith(5000);
		game.mangoHeroPrefer.SetHeroAvailable("rabbi", true);
		Click("StartButton");
		// The gray sprite marks a locked hero.
		Assert.Equal("level_btn_msl1_1_gray", Sprite("BlackcoatStoreSlot"));

		Click("BlackcoatStoreSlot");
		Assert.Equal("解锁", Text("HeroInfoButtonLabel"));
		Assert.Equal("1000", Text("HeroCostLabel"));
		Assert.Equal(1000, Buy("HeroInfoRunButton"));
		Assert.True(Scene.Find("HeroUnlockCircle").activeSelf);
		// The 1.1-second advance lets the unlock circle finish before the slot sprite changes.
		Scene.Advance(1.1f);
		Assert.Equal("level_btn_msl1_1", Sprite("BlackcoatStoreSlot"));
		Assert.Equal(1, PlayerPrefs.GetInt("hero_blackcoat_available"));

		// Each upgrade raises the hero's max level from 1 to 2 and doubles the next price, for
		// example 100 to 200.
		var upgrades = new[] { ("Fighter", "fighter", "战士", "zs", 100), ("Rabbi", "rabbi", "法师", "fs", 120), ("Blackcoat", "blackcoat", "牧师", "ms", 150) };
		foreach (var (slot, hero, shownName, sprite, cost) in upgrades)
		{
			Click(slot + "StoreSlot");
			Assert.Equal("升级", Text("HeroInfoButtonLabel"));
			Assert.Equal(shownName + " (最高1级)", Text("HeroInfoLabel"));
			Assert.Equal(cost.ToString(), Text("HeroCostLabel"));
			Assert.Equal(cost, Buy("HeroInfoRunButton"));
			Scene.Advance(1.1f);
			Assert.Equal(shownName + " (最高2级)", Text("HeroInfoLabel"));
			Assert.Equal("level_btn_" + sprite + "l2_1", Sprite("HeroInfoSprite"));
			Assert.Equal((cost * 2).ToString(), Text("HeroCostLabel"));
			Assert.Equal(2, PlayerPrefs.GetInt("hero_" + hero + "_maxLevel"));
		}
		// 5000 minus the 1000 unlock minus 100 + 120 + 150 in upgrades leaves 3630, saved under
		// "mango".
		Assert.Equal(5000 - 1000 - 370, PlayerPrefs.GetInt("mango"));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void HeroShop_UnlockPriceShowsAfterAMaxLevelHero()
	{
		StartWith(0);
		// A fighter at max level 8 hides its cost label; selecting the locked blackcoat must show
		// the cost and mango icon again.
		game.mangoHeroPrefer.SetHeroMaxLevel("fighter", 8);
		Click("StartButton");
		Click("FighterStoreSlot");
		Assert.False(Get<UILabel>("HeroCostLabel").enabled);
		Click("BlackcoatStoreSlot");
		Assert.True(Get<UILabel>("HeroCostLabel").enabled && Get<UISprite>("HeroInfoMango").enabled);
	}

	[Fact]
	public void NotEnoughMango_ChargesNothingAndClosesTheDialog_EqualBalancePasses()
	{
		// 99 is below the 100 price, so accepting charges nothing, closes the dialog and shows the
		// info board; later a balance of exactly 100 passes and leaves 0.
		StartWith(99);
		Click("StartButton");
		Click("FighterStoreSlot");
		Click("HeroInfoRunButton");
		Click("ConfirmAccept");
		Assert.Equal(99, game.mangoCount);
		Assert.Equal(1, game.mangoHeroPrefer.GetHeroMaxLevel("fighter"));
		Assert.False(Scene.Find("ConfirmDialogPanel").activeSelf);
		Assert.True(Scene.Find("ScreenInfoBoard").activeSelf);
		Assert.Equal("芒果不够，请到商店中购买芒果。", Text("ScreenInfoLabel"));

		game.mangoCount = 100;
		Assert.Equal(100, Buy("HeroInfoRunButton"));
		Assert.Equal(0, game.mangoCount);
		Assert.Equal(2, game.mangoHeroPrefer.GetHeroMaxLevel("fighter"));
	}

	[Fact]
	public void Dialog_CancelChargesNothing_TheNextChargesThePriceItShows()
	{
		StartWith(1000);
		Click("StartButton");
		Click("BlackcoatStoreSlot");
		Click("HeroInfoRunButton");
		Assert.Equal("1000", Text("ConfirmCost"));
		Click("ConfirmCancel");
		Assert.False(Scene.Find("ConfirmDialogPanel").activeSelf);
		// Cancelling also unpauses the game.
		Assert.False(game._isPause);
		Assert.Equal(1000, game.mangoCount);

		Click("FighterStoreSlot");
		Assert.Equal(100, Buy("HeroInfoRunButton"));
		// The cancelled unlock stays locked and only the fighter upgrade is charged: 1000 - 100 =
		// 900.
		Assert.False(game.mangoHeroPrefer.GetHeroAvailable("blackcoat"));
		Assert.Equal(900, PlayerPrefs.GetInt("mango"));
	}

	[Theory]
	[InlineData("lighting", 50)]
	[InlineData("shovel", 50)]
	[InlineData("snow", 80)]
	[InlineData("mangoFall", 60)]
	[InlineData("quake", 80)]
	[InlineData("level2", 100)]
	[InlineData("secret", 120)]
	[InlineData("level3", 150)]
	[InlineData("bellow", 100)]
	public void PropShop_UnlocksAndBuysTheProp(string prop, int cost)
	{
		// Capitalises the prop key to build object names, for example "mangoFall" becomes
		// "MangoFall".
		string name = char.ToUpper(prop[0]) + prop.Substring(1);
		StartWith(2000);
		OpenPropPanel();
		Assert.Equal(prop + "_gray", Sprite(name + "StoreSlot"));

		Click(name + "StoreSlot");
		Assert.Equal("解锁", Text("PropInfoButtonLabel"));
		Assert.Equal("200", Text("PropCostLabel"));
		// Every prop unlock costs 200, after which the prop's own price applies.
		Assert.Equal(200, Buy("PropInfoRunButton"));
		Scene.Advance(1.1f);
		Assert.Equal(prop, Sprite(name + "StoreSlot"));
		Assert.Equal("购买", Text("PropInfoButtonLabel"));
		Assert.Equal(cost.ToString(), Text("PropCostLabel"));

		Assert.Equal(cost, Buy("PropInfoRunButton"));
		Assert.Equal("1", Text(name + "StoreCount"));
		Click(name + "StoreSlot");
		// Clicking an owned prop in the store places it in the first prop slot, and buying there
		// raises that slot's count.
		Assert.Equal(prop, Sprite("PropSlot0"));
		Assert.Equal("1", Text("PropSlot0Count"));
		Assert.Equal(cost, Buy("PropInfoRunButton"));
		Assert.Equal("2", Text("PropSlot0Count"));
		Assert.Equal(2, PlayerPrefs.GetInt("prop_" + prop + "_counts"));

		Click("FightButton");
		Scene.Advance(1.5f);
		Assert.True(Scene.Find("PlayPanel").activeInHierarchy);
		// A lost round's summary lists the prop count and sells the prop at the same price, taking
		// the count from 2 to 3.
		Get<SummaryDisplayPanel>("SummaryPanel").ShowSummary(false, 30, 0, 3);
		Assert.Equal("2", Text("Summary" + name + "Count"));
		Assert.Equal(cost, Buy("SummaryBuy" + name));
		Assert.Equal("3", Text("Summary" + name + "Count"));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void Slots_OpenAHeroSlotAndAPropSlot()
	{
		StartWith(1000);
		Click("StartButton");
		Assert.Equal("level_bg_lock_hero", Sprite("HeroSlot1"));
		// Each slot costs 300, so opening one hero slot and one prop slot from 1000 leaves 400,
		// and each slot count is saved as 2.
		Assert.Equal(300, Buy("HeroSlot1"));
		Scene.Advance(1.1f);
		Assert.Equal(HeroSelect_HeroSlot.heroSlotState.BLANK, Get<HeroSelect_HeroSlot>("HeroSlot1").thisSlot);
		Assert.False(Get<UISprite>("HeroSlot1").enabled);
		Assert.Equal("level_bg_lock_hero", Sprite("HeroSlot2"));
		Assert.Equal(2, PlayerPrefs.GetInt("heroSlot"));

		Click("HeroNextButton");
		Assert.Equal("level_bg_lock_prop", Sprite("PropSlot1"));
		Assert.Equal(300, Buy("PropSlot1"));
		Scene.Advance(1.1f);
		Assert.Equal(PropSelect_Slot.PropSlotState.BLANK, Get<PropSelect_Slot>("PropSlot1")._thisSlotState);
		Assert.False(Get<UISprite>("PropSlot1").enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("propSlot"));
		Assert.Equal(400, PlayerPrefs.GetInt("mango"));
	}

	static List<IAPProduct> Packs()
	{
		var list = new List<IAPProduct>();
		// Prices grow by 8 per pack, so product2 shows "HK$16.00".
		for (int i = 1; i <= 4; i++) list.Add(new IAPProduct { productId = "product" + i, price = "HK$" + (8 * i) + ".00" });
		return list;
	}

	void OpenStore(List<IAPProduct> products)
	{
		IAP.Products = products;
		// Products is emptied in finally after startup, so the store keeps the list read at
		// startup and other tests start with none.
		try { StartWith(0); } finally { IAP.Products = new List<IAPProduct>(); }
		Click("ShopButton");
		Assert.True(Scene.Find("StorePanel").activeInHierarchy);
	}

	[Fact]
	public void MangoStore_ShowsPricesAndAPaidPackAddsItsMango()
	{
		OpenStore(Packs());
		Assert.Equal("HK$16.00", Text("Price2Label"));
		Assert.True(Scene.Find("Price2").collider.enabled);
		// Only a purchase marked as paid is credited; product2 adds 1200 mango.
		IAP.MarkNextPurchasePaid("product2");
		Click("Price2");
		Scene.Step();
		Assert.Equal(1200, game.mangoCount);
		Assert.Equal(1200, PlayerPrefs.GetInt("mango"));
		Assert.True(Scene.Find("SuccedBuyInfoBoard").activeSelf);
		Assert.Equal("购买成功啦～", Text("SuccedBuyInfoLabel"));
	}

	[Fact]
	public void MangoStore_UnpaidPurchaseAddsNothing()
	{
		OpenStore(Packs());
		// An unmarked purchase adds nothing even after a full second.
		Click("Price1");
		Scene.Advance(1);
		Assert.Equal(0, game.mangoCount);
		Assert.False(Scene.Find("SuccedBuyInfoBoard").activeSelf);
	}

	[Fact]
	public void MangoStore_WithoutProducts_ShowsDashesAndTurnsButtonsOff()
	{
		// With no products, every price reads "--", its button collider is off and the info board
		// explains the lack.
		OpenStore(new List<IAPProduct>());
		for (int i = 1; i <= 4; i++)
		{
			Assert.Equal("--", Text("Price" + i + "Label"));
			Assert.False(Scene.Find("Price" + i).collider.enabled);
		}
		Assert.Equal("暂未获得商品信息，请稍后重试！", Text("ScreenInfoLabel"));
		Assert.True(Scene.Find("ScreenInfoBoard").activeSelf);
	}

	[Fact]
	public void Alipay_PendingUntilTheOrderIsPaidOrTheDayIsOver()
	{
		StartWith(0);
		// Starting a payment sets B to "Y" and stores today's date in D.
		Scene.Find("ZFB").SendMessage("Alipay", "1");
		Assert.Equal("Y", PlayerPrefs.GetString("B"));
		Assert.Equal(DateTime.Today.ToString(), PlayerPrefs.GetString("D"));

		// Closing the browser on the same day keeps the payment pending and adds no mango.
		ZFB.WP8CloseWebBrowser();
		Scene.Advance(0.5f);
		Assert.Equal("Y", PlayerPrefs.GetString("B"));
		Assert.Equal(0, game.mangoCount);

		// Backdating D by a day makes the next close clear the pending flag to "N", still without
		// adding mango.
		PlayerPrefs.SetString("D", DateTime.Today.AddDays(-1).ToString());
		ZFB.WP8CloseWebBrowser();
		Scene.Advance(0.5f);
		Assert.Equal("N", PlayerPrefs.GetString("B"));
		Assert.Equal(0, game.mangoCount);
	}
}
