/*
 * Drives the game's choice screens by clicks and frame steps, then checks what they show and save:
 * the level map, the stage panel with its difficulty stars, the hero and prop pickers, and the
 * debug panel whose settings a run carries into the game. Most tests call Begin to start logged in
 * with some grassland stages open, then walk the panels in order with ToStages or ToProps. Each
 * click steps one frame. State is read back through the GameData component and its saved
 * preference object, both looked up by name on every access.
 */
using UnityEngine;
using Xunit;

public class ChoiceTests : GameTest
{
	GameData Game { get { return Get<GameData>("GameData"); } }
	MangoHeroPreference Saved { get { return Game.mangoHeroPrefer; } }
	/// <summary>
	/// activeInHierarchy is true only when the object and every parent are active, so a panel under
	/// a hidden parent counts as not shown.
	/// </summary>
	bool Active(string name) { return Scene.Find(name).activeInHierarchy; }
	/// <summary>
	/// The drag layer's local x is the map's scroll position.
	/// </summary>
	float MapX { get { return Scene.Find("LevelMapDrag").transform.localPosition.x; } }

	// A logged-in run whose grassland has 'stages' open stages, so Start leads to the level map.
	void Begin(int stages = 7)
	{
		// One second lets the login answer arrive, as in the menu tests, before progress is
		// edited.
		Scene.Start(Data);
		Scene.Advance(1);
		Saved.SetAvailableLevels("grassland", stages);
	}

	// Start, grassland, and the 20 frames of the stage loading panel.
	void ToStages()
	{
		Click("StartButton");
		Click("GrasslandButton");
		for (int i = 0; i < 20; i++) Scene.Step();
	}

	void ToProps()
	{
		ToStages();
		// Stage1 opens the hero picker, and taking the fighter from the store fills a slot. That
		// keeps HeroNextButton from being refused, so it opens the prop picker.
		Click("Stage1");
		Click("FighterStoreSlot");
		Click("HeroNextButton");
	}

	[Fact]
	public void LevelMapScrollsToNewestOpenLevelAndPlaysPendingUnlockOnce()
	{
		Begin();
		Saved.SetLevelIsAvailable("glacier", true);
		// One unlock is waiting to be played; the map should play it and reset the count to 0.
		Get<SelectLevelDisplayControl>("LevelMapPanel").showUnlockNumber = 1;
		Click("StartButton");
		Assert.True(Active("LevelMapPanel"));
		// The map opens scrolled to glacier, the newest open level, which also becomes the current
		// level.
		Assert.Equal(-1023f, MapX);
		Assert.Equal("glacier", Game._currentLevel);
		// After a second the unlock has played: only the glacier's lock is gone, and the forest
		// stays locked.
		Scene.Advance(1);
		Assert.False(Scene.Find("GlacierLock").activeSelf);
		Assert.True(Scene.Find("ForestLock").activeSelf);
		Assert.Equal(0, Get<SelectLevelDisplayControl>("LevelMapPanel").showUnlockNumber);

		// Reopening the map keeps the scroll. With the count now 0, the lock's scale tween is not
		// started again.
		Click("LevelMapBackButton");
		Click("StartButton");
		Assert.Equal(-1023f, MapX);
		Assert.False(Get<TweenScale>("GlacierLock").enabled);
	}

	[Fact]
	public void StagePanelOpensAfterLoadingWithTitleStarsAndStagesByProgress()
	{
		Begin();
		Click("StartButton");
		Click("GrasslandButton");
		// The loading panel shows first. The stage panel opens behind it after 14 frames, and the
		// loader closes within 5 more, inside the 20 that ToStages steps.
		Assert.True(Active("StageLoadingPanel"));
		Assert.False(Active("StagePanel"));
		for (int i = 0; i < 14; i++) Scene.Step();
		Assert.True(Active("StagePanel") && Active("StageLoadingPanel"));
		for (int i = 0; i < 5; i++) Scene.Step();
		Assert.False(Active("StageLoadingPanel"));

		// With 7 grassland stages open and no stars saved, only the first star is selected and
		// every stage past the seventh is locked.
		Assert.Equal("呼伦贝尔(新手)", Text("StageTitle"));
		Assert.Equal(new[] { "star_selected", "star_locked", "star_locked" }, new[] { Sprite("Star1"), Sprite("Star2"), Sprite("Star3") });
		Assert.Equal("stage_easy", Sprite("Stage7"));
		Assert.Equal("stage_locked", Sprite("Stage8"));

		// Picking an open stage records its number for the run and swaps to the hero picker.
		Click("Stage3");
		Assert.True(Active("HeroSelectPanel"));
		Assert.False(Active("StagePanel"));
		Assert.Equal(3, Game._currentUsedSmallGame);
	}

	[Fact]
	public void LockedStageOrDifficultyStaysOnStagePanel()
	{
		// The progress keys are written between two starts, so the second start reads 25 open
		// stages and 2 stars from them.
		Scene.Start(Data);
		PlayerPrefs.SetInt("level_grassland_levels", 25);
		PlayerPrefs.SetInt("level_grassland_stars", 2);
		Scene.Start(Data);
		Scene.Advance(1);
		ToStages();
		// With 2 stars saved, the panel already opens on the second difficulty's title.
		Assert.Equal("呼伦贝尔(专家)", Text("StageTitle"));
		Assert.Equal("star_available", Sprite("Star2"));
		Assert.Equal("stage_easy", Sprite("Stage20"));

		// Selecting the second star keeps that title. Of the 25 open stages, five show as open at
		// this difficulty and the sixth is locked.
		Click("Star2");
		Assert.Equal("呼伦贝尔(专家)", Text("StageTitle"));
		Assert.Equal("star_selected", Sprite("Star2"));
		Assert.Equal("stage_expert", Sprite("Stage5"));
		Assert.Equal("stage_locked", Sprite("Stage6"));
		// A locked stage only shows a message; the stage panel stays and no hero choice opens.
		Click("Stage6");
		Assert.Equal("此关卡尚未开启", Text("ScreenInfoLabel"));
		Assert.True(Active("StagePanel"));
		Assert.False(Active("HeroSelectPanel"));

		// The third star is refused with a message, and the chosen difficulty stays 2.
		Click("Star3");
		Assert.Equal("请先完成专家难度", Text("ScreenInfoLabel"));
		Assert.Equal(2, Game._currentUsedDifficult);
	}

	[Fact]
	public void FirstRunStartGoesStraightToHeroChoice()
	{
		// With no progress edited, Start skips the level map and stage panel, sets stage 1 and
		// puts the fighter in the first slot.
		Scene.Start(Data);
		Scene.Advance(1);
		Click("StartButton");
		Assert.True(Active("HeroSelectPanel"));
		Assert.False(Active("LevelMapPanel"));
		Assert.Equal(1, Game._currentUsedSmallGame);
		Assert.Equal("fighter", Game._inGameHeros[0]);
		Assert.Equal("level_btn_zsl1_1", Sprite("HeroSlot0"));
	}

	[Fact]
	public void HeroChoicePicksTakesBackAndNeedsAHero()
	{
		Begin();
		// Two slots are open, so the third hero slot shows the lock sprite.
		Saved.SetHeroAvailable("rabbi", true);
		Saved.availableHeroSlot = 2;
		ToStages();
		Click("Stage1");
		Assert.Equal("level_bg_lock_hero", Sprite("HeroSlot2"));

		// With no hero chosen, next is refused with a message and the prop picker stays closed.
		Click("HeroNextButton");
		Assert.Equal("请选择至少1位英雄出场", Text("ScreenInfoLabel"));
		Assert.False(Active("PropSelectPanel"));

		// Store picks fill slots from the left. A picked hero's store icon is disabled so it can't
		// be taken twice, and empty entries read "None".
		Click("FighterStoreSlot");
		Click("RabbiStoreSlot");
		Assert.Equal("level_btn_zsl1_1", Sprite("HeroSlot0"));
		Assert.Equal("level_btn_fsl1_1", Sprite("HeroSlot1"));
		Assert.False(Get<UISprite>("FighterStoreSlot").enabled);
		Assert.Equal(new[] { "fighter", "rabbi", "None" }, Game._inGameHeros);

		// Clicking a filled slot gives the hero back: the slot is hidden, the store icon is
		// enabled and the entry becomes "None".
		Click("HeroSlot0");
		Assert.False(Get<UISprite>("HeroSlot0").enabled);
		Assert.True(Get<UISprite>("FighterStoreSlot").enabled);
		Assert.Equal("None", Game._inGameHeros[0]);

		// A hero not yet available shows the unlock label and its cost instead of filling a slot.
		Click("BlackcoatStoreSlot");
		Assert.Equal("解锁", Text("HeroInfoButtonLabel"));
		Assert.Equal("1000", Text("HeroCostLabel"));

		// A locked slot asks to open one more slot.
		Click("HeroSlot2");
		Assert.True(Active("ConfirmDialogPanel"));
		Assert.Equal("确认开启1个英雄栏位吗？", Text("ConfirmText"));
		Click("ConfirmCancel");

		// The rabbi still fills a slot, so next now opens the prop picker.
		Click("HeroNextButton");
		Assert.True(Active("PropSelectPanel"));
	}

	[Fact]
	public void PropChoicePicksAndTakesBackAndLockedSlotAsksToBuy()
	{
		Begin();
		// Lighting is available with 3 in stock and two prop slots open, so the third slot is
		// locked.
		Saved.SetPropsIsAvailable("lighting", true);
		Saved.SetPropsCounts("lighting", 3);
		Saved.availablePropSlot = 2;
		ToProps();
		Assert.Equal("level_bg_lock_prop", Sprite("PropSlot2"));

		// A picked prop shows its count in the slot and is disabled in the store.
		Click("LightingStoreSlot");
		Assert.Equal("lighting", Sprite("PropSlot0"));
		Assert.Equal("3", Text("PropSlot0Count"));
		Assert.False(Get<UISprite>("LightingStoreSlot").enabled);
		Assert.Equal("lighting", Game._inGameProps[0]);

		// Shovel isn't available: it shows the unlock label, and the second slot stays empty.
		Click("ShovelStoreSlot");
		Assert.Equal("解锁", Text("PropInfoButtonLabel"));
		Assert.False(Get<UISprite>("PropSlot1").enabled);

		// Taking the prop back re-enables and redraws its store icon and writes "None".
		Click("PropSlot0");
		Assert.False(Get<UISprite>("PropSlot0").enabled);
		Assert.Equal("lighting", Sprite("LightingStoreSlot"));
		Assert.True(Get<UISprite>("LightingStoreSlot").enabled);
		Assert.Equal("None", Game._inGameProps[0]);

		Click("PropSlot2");
		Assert.True(Active("ConfirmDialogPanel"));
		Assert.Equal("确认开启1个道具栏位吗？", Text("ConfirmText"));
	}

	[Fact]
	public void PropPanelOpensStoreReturnsToItAndGoesBackToHeroes()
	{
		Begin();
		ToProps();
		// The store opened from here returns to the prop picker, not to the start panel.
		Click("PropBuyMangoButton");
		Assert.True(Active("StorePanel"));
		Assert.False(Active("PropSelectPanel"));
		Click("StoreBackButton");
		Assert.True(Active("PropSelectPanel"));
		Assert.False(Active("StartPanel"));
		// Going back keeps the hero already picked in the first slot.
		Click("PropBackButton");
		Assert.True(Active("HeroSelectPanel"));
		Assert.False(Active("PropSelectPanel"));
		Assert.Equal("level_btn_zsl1_1", Sprite("HeroSlot0"));
	}

	void DebugPanel()
	{
		// Starting with 0 opens the debug panel's scene; RunButton later loads scene 1.
		Scene.Start(Data, 0);
		Scene.Advance(1.1f);
	}

	/// <summary>
	/// The preference object of the debug scene's own GameData, which holds the edits before any
	/// run.
	/// </summary>
	MangoHeroPreference Preset { get { return Get<GameData>("PresetGameData").mangoHeroPrefer; } }

	[Fact]
	public void DebugPanelEditsProgressAndRunCarriesItToTheGame()
	{
		DebugPanel();
		Assert.Equal("1", Text("GrasslandLevels"));
		Assert.True(Get<UICheckbox>("GrasslandCheck").isChecked);
		Assert.Equal("1", Text("FighterLevel"));
		Assert.Equal("0", Text("MangoCount"));

		Click("GlacierCheck");
		UICamera.Press(Scene.Find("GrasslandSlider"), new Vector2(25, 0), true); // a quarter along the bar
		Click("RabbiCheck");
		UICamera.Press(Scene.Find("RabbiSlider"), new Vector2(50, 0), true);
		Get<UIInput>("LightingInput").text = "5";
		Click("LightingCountButton");
		Get<UIInput>("MangoInput").text = "300";
		Click("MangoSetButton");
		// The quarter press gives 15 grassland stages, and the half press on the rabbi's slider
		// gives max level 4.
		Assert.Equal("15", Text("GrasslandLevels"));
		Assert.Equal("5", Text("LightingCount"));
		Assert.Equal("300", Text("MangoCount"));

		// Kept so the test can check that the run adopts this very object rather than building a
		// new one.
		MangoHeroPreference preset = Preset;
		Click("RunButton");
		// Run loads scene 1. A second later the preset GameData object is gone, and the game's
		// GameData holds the same preference object.
		Assert.Equal(1, Application.loadedLevel);
		Scene.Advance(1);
		Assert.Null(Scene.Find("PresetGameData"));
		Assert.Same(preset, Saved);
		// The edits are also written through to PlayerPrefs, not only kept in memory.
		Assert.Equal(2, PlayerPrefs.GetInt("heroSlot"));
		Assert.Equal(15, PlayerPrefs.GetInt("level_grassland_levels"));
		Assert.True(Saved.GetLevelIsAvailable("glacier"));
		Assert.Equal(15, Saved.GetAvailableLevels("grassland"));
		Assert.True(Saved.GetHeroAvailable("rabbi"));
		Assert.Equal(4, Saved.GetHeroMaxLevel("rabbi"));
		Assert.Equal(5, Saved.GetPropsCounts("lighting"));
		Assert.Equal(300, Game.mangoCount);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error: "));
	}

	[Theory]
	[InlineData("MangoInput", "MangoSetButton", "MangoCount", "")]
	[InlineData("LightingInput", "LightingCountButton", "LightingCount", "x1")]
	public void DebugFieldEmptyOrNotNumberChangesNothing(string input, string button, string label, string text)
	{
		DebugPanel();
		// A valid 7 goes in first, so the bad text's effect shows as nothing changing.
		Get<UIInput>(input).text = "7";
		Click(button);
		Get<UIInput>(input).text = text;
		Click(button);
		// The parse failure is logged as an error instead of escaping the click, and both label
		// and preset keep 7.
		Assert.Contains(Host.Log, l => l.StartsWith("Error: ") && l.Contains("FormatException"));
		Assert.Equal("7", Text(label));
		// The sum checks whichever field was edited; it is 7 only while the untouched one is still
		// 0.
		Assert.Equal(7, Preset.mango + Preset.GetPropsCounts("lighting"));
	}
}
