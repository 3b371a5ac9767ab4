/*
 * Plays stages on the touch board and checks placement, merging, hero effects, animations, the
 * end-of-stage summary, story talks, the data assets and the boss body pools. EnterPlay reaches
 * play by the clicks a player uses but overrides level and stage before the fight button. It keeps
 * the PlayPanel's OnPlayData, whose grids and pools most checks read. Touches are screen points
 * from Cell, and each press, release or drag is followed by one frame. Heroes are found again by
 * asking the active pooled fighters which one covers a cell.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	/// <summary>
	/// Set by EnterPlay, so every test that reads it enters play first.
	/// </summary>
	OnPlayData play;
	GameData Game { get { return Get<GameData>("GameData"); } }
	GameObject Board { get { return Scene.Find("Touchboard"); } }

	// Into play by the start button's first-run shortcut (the fighter chosen). The level and stage
	// are set as the level map and a stage button set them. A first run has the story on, where
	// only the tutorial cell (3, 2) takes a touch; on a second run every cell does.
	void EnterPlay(bool secondRun = false, string level = "grassland", int stage = 1, string prop = null)
	{
		Scene.Start(Data);
		Scene.Advance(1);
		// Saving and starting again makes the second run, in which the story is off.
		if (secondRun) { PlayerPrefs.Save(); Scene.Start(Data); Scene.Advance(1); }
		Click("StartButton");
		// Set after Start and before next, so the fight button starts this level and stage.
		Game._currentLevel = level;
		Game._currentUsedSmallGame = stage;
		if (prop != null) Game.mangoHeroPrefer.SetPropsIsAvailable(prop, true);
		Click("HeroNextButton");
		// The prop's store icon is named after it: "level2" becomes "Level2StoreSlot".
		if (prop != null) Click(char.ToUpper(prop[0]) + prop.Substring(1) + "StoreSlot");
		Click("FightButton");
		// 1.5 seconds covers the power panel's tween before the play panel opens.
		Scene.Advance(1.5f);
		play = Get<OnPlayData>("PlayPanel");
	}

	// The screen point in the middle of a grid cell (1024x600: 132 + 100x, 26 + 90y).
	static Vector2 Cell(int x, int y) { return new Vector2(182 + 100 * x, 71 + 90 * y); }

	void Touch(GameObject go, Vector2 at, bool down) { UICamera.Press(go, at, down); Scene.Step(); }
	void Drag(GameObject go, Vector2 at) { UICamera.Drag(go, at, Vector2.zero); Scene.Step(); }

	void Place(int x, int y)
	{
		// Pressing and releasing on the same point places a hero. Cell(3, 2) is (182 + 300, 71 +
		// 180) = (482, 251), the tutorial cell.
		Touch(Board, Cell(x, y), true);
		Touch(Board, Cell(x, y), false);
	}

	Hero HeroAt(int x, int y)
	{
		// Null when no active fighter's rect covers the cell's middle.
		return play.fighterPool.objectPool.Where(g => g.activeSelf).Select(g => g.GetComponent<Hero>()).FirstOrDefault(h => h.IsInHeroRect(Cell(x, y)));
	}

	int Fighters() { return play.fighterPool.objectPool.Count(g => g.activeSelf); }
	/// <summary>
	/// activeSelf ignores parents, unlike the other test classes' activeInHierarchy checks.
	/// </summary>
	bool Shown(string name) { return Scene.Find(name).activeSelf; }
	static void NoErrors() { Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error: ")); }

	[Theory]
	[InlineData("grassland", 1, null, 1, 82, "Boss1Grassland", 1)]
	[InlineData("glacier", 2, "level2", 3, 258, "Boss1Glacier", 2)]
	[InlineData("forest", 3, "level3", 5, 440, "Boss1Forest", 3)]
	public void StageStartLoadsTheChosenStage(string level, int stage, string prop, int paths, float height, string body, int heroLevel)
	{
		EnterPlay(false, level, stage, prop);
		Assert.Equal(stage, play.currentStageData.number);
		Assert.Equal(height, Board.transform.localScale.y);
		int barriers = 0;
		// Rows that aren't paths are filled with STONEMAN barriers, 7 cells each. One path leaves
		// 4 rows, so 28 barriers; five paths leave none.
		foreach (PosArray.PosType t in play.OnPlayBarrierArray.posData) if (t == PosArray.PosType.STONEMAN) barriers++;
		Assert.Equal(7 * (5 - paths), barriers);
		// The first boss pool is built from this level's body and holds two clones of it.
		SwitchBodyPool pool = Get<SwitchBodyPool>("BossPool1");
		Assert.Same(Scene.Find(body), pool.backupObje);
		Assert.Equal(new[] { body + "(Clone)", body + "(Clone)" }, pool.objectPool.Select(g => g.name));

		// The hero enters at the props' level, animated.
		Touch(Board, Cell(3, 2), true);
		// The cursor sprite already shows the hero at the level the props give. Placing makes a
		// hero of that level with a four-frame standing animation.
		Assert.Equal("level_btn_zsl" + heroLevel + "_3", Sprite("WillPlaceHero"));
		Touch(Board, Cell(3, 2), false);
		Hero hero = HeroAt(3, 2);
		Assert.Equal(heroLevel, hero.level);
		Assert.Equal("level_fighter" + heroLevel + "_standing_", hero.aniPlay.aniExtend.namePrefix);
		Assert.Equal(4, hero.aniPlay.aniExtend.frames);
		NoErrors();
	}

	[Fact]
	public void BossPoolIsRebuiltOnlyForAnotherLevelsBody()
	{
		EnterPlay();
		SwitchBodyPool pool = Get<SwitchBodyPool>("BossPool1");
		List<GameObject> first = pool.objectPool.ToList();
		// Playing again on the same level keeps the same pooled objects.
		play.summaryDisplay.ShowSummary(false, 0, 0, 0);
		Click("SummarySecondButton");
		Assert.Equal(first, pool.objectPool);
		// On another level the pool switches to glacier's body. The old clones are destroyed,
		// which Unity's == null reports, and two new ones are made.
		Game._currentLevel = "glacier";
		play.summaryDisplay.ShowSummary(false, 0, 0, 0);
		Click("SummarySecondButton");
		Assert.Same(Scene.Find("Boss1Glacier"), pool.backupObje);
		Assert.All(first, g => Assert.True(g == null));
		Assert.Equal(2, pool.objectPool.Count(g => g.name == "Boss1Glacier(Clone)"));
	}

	[Fact]
	public void PressShowsTheHeroAndReleaseOnTheSameCellPlacesIt()
	{
		EnterPlay(true);
		Assert.False(Shown("StoryBoardPanel"));
		// A second run has no story, so any path cell takes the press.
		Touch(Board, Cell(1, 2), true);
		// The press shows the hero to be placed, its range and the locater. For Cell(1, 2) = (282,
		// 251), the locater is drawn at (-231, -58).
		Assert.True(Shown("WillPlaceHero"));
		Assert.Equal("level_btn_zsl1_3", Sprite("WillPlaceHero"));
		Assert.True(Shown("StatusRangePanel"));
		Assert.True(Shown("Locater"));
		Assert.Equal(new Vector3(-231, -58, 0), Scene.Find("Locater").transform.localPosition);
		// The release places a level 1 hero with 100 blood and marks the grid. Half a second later
		// the hero has moved to its standing spot.
		Touch(Board, Cell(1, 2), false);
		Assert.False(Shown("WillPlaceHero"));
		Assert.False(Shown("StatusRangePanel"));
		Assert.Equal(PosArray.PosType.FIGHTER, play.OnPlayPosArray.posData[1, 2]);
		Hero hero = HeroAt(1, 2);
		Assert.Equal(1, hero.level);
		Assert.Equal(100f, hero.blood);
		Scene.Advance(0.5f);
		Assert.Equal(new Vector3(-213, -47, -4), hero.transform.localPosition);
		Assert.Equal(1, Fighters());
	}

	[Fact]
	public void PlacingRefusesAnotherCellBarriersOccupiedCellsOffGridAndNoMoney()
	{
		EnterPlay(true);
		// A release on a different cell from the press places nothing.
		Touch(Board, Cell(2, 2), true);
		Touch(Board, Cell(3, 2), false);
		Assert.Equal(0, Fighters());
		Assert.Equal(PosArray.PosType.BLANK, play.OnPlayPosArray.posData[2, 2]);

		// A boss on a path cell: the press there shows the unavailable cursor, even after a blank press.
		play.OnPlayPosArray.posData[4, 2] = PosArray.PosType.STONEMAN;
		Touch(Board, Cell(4, 2), true);
		Assert.True(Shown("UnavailableCursor"));
		Assert.Equal(new Vector3(69, -58, 0), Scene.Find("UnavailableCursor").transform.localPosition);
		Touch(Board, Cell(4, 2), false);
		// The cell is cleared again so later placements on row 2 aren't blocked.
		play.OnPlayPosArray.posData[4, 2] = PosArray.PosType.BLANK;

		// Stage 1 has one path, row 2: row 0 and, above the grid, row 4 are barriers.
		Touch(Board, Cell(1, 0), true);
		Assert.False(Shown("WillPlaceHero"));
		Touch(Board, Cell(1, 0), false);
		// A point above the grid places nothing.
		Touch(Board, new Vector2(480, 590), true);
		Touch(Board, new Vector2(480, 590), false);
		Assert.Equal(0, Fighters());

		Place(1, 2);
		// On an occupied cell the press shows no hero.
		Touch(Board, Cell(1, 2), true);
		Assert.False(Shown("WillPlaceHero"));
		Touch(Board, Cell(1, 2), false);
		Assert.Equal(1, Fighters());

		// 500 of money pays for five heroes of 100.
		for (int x = 2; x <= 6; x++) Place(x, 2);
		Assert.Equal(5, Fighters());
		// The sixth is refused, and its cell stays blank.
		Assert.Equal(PosArray.PosType.BLANK, play.OnPlayPosArray.posData[6, 2]);
		NoErrors();
	}

	[Fact]
	public void DuringTheStoryOnlyTheTutorialCellTakesATouch()
	{
		EnterPlay();
		// During the story, a touch on any other cell is ignored.
		Place(1, 2);
		Assert.Equal(0, Fighters());
		// Pressed on the tutorial cell, released off it: cancelled.
		Touch(Board, Cell(3, 2), true);
		Touch(Board, Cell(1, 2), false);
		Assert.False(Shown("WillPlaceHero"));
		Assert.False(Shown("StatusRangePanel"));
		Assert.Equal(0, Fighters());
		// Only a press and a release both on the tutorial cell place the hero.
		Place(3, 2);
		Assert.Equal(1, Fighters());
	}

	[Fact]
	public void DraggingOntoASameLevelPartnerMergesThem()
	{
		EnterPlay(true);
		// Max level 3 lets a level 1 pair merge into level 2.
		Game.mangoHeroPrefer.SetHeroMaxLevel("fighter", 3);
		Place(1, 2);
		Place(3, 2);
		Hero dragged = HeroAt(1, 2), partner = HeroAt(3, 2);
		HeroInstead instead = Get<HeroInstead>("HeroInstead");
		// Pressing a hero lights up a partner it can merge with.
		Touch(dragged.gameObject, Cell(1, 2), true);
		Assert.True(partner.heroUpLightSprite.activeSelf);
		// Over the partner, the partner hides and HeroInstead previews the merged hero at level 2.
		Drag(dragged.gameObject, Cell(3, 2));
		Assert.False(partner.gameObject.activeSelf);
		Assert.True(instead.gameObject.activeSelf);
		Assert.Equal("level_fighter2_standing_", instead.spriteAniPlay.aniExtend.namePrefix);
		// On release over the partner, the dragged hero leaves and frees its cell. The partner
		// comes back as level 2 with 200 max blood and 20 strength.
		Touch(dragged.gameObject, Cell(3, 2), false);
		Assert.False(dragged.gameObject.activeSelf);
		Assert.False(instead.gameObject.activeSelf);
		Assert.True(partner.gameObject.activeSelf);
		Assert.Equal(2, partner.level);
		Assert.Equal(200f, partner.maxBlood);
		Assert.Equal(20f, partner.strength);
		Assert.Equal("level_fighter2_standing_", partner.aniPlay.aniExtend.namePrefix);
		Assert.Equal(PosArray.PosType.BLANK, play.OnPlayPosArray.posData[1, 2]);
		Assert.Equal(PosArray.PosType.FIGHTER, play.OnPlayPosArray.posData[3, 2]);
		NoErrors();
	}

	[Fact]
	public void MergeIsRefusedAtMaxLevelOrAnotherLevelAndUndoneByDraggingAway()
	{
		EnterPlay(true);
		Place(1, 2);
		Place(3, 2);
		// Half a second lets both heroes reach their standing spots, so home is the settled
		// position.
		Scene.Advance(0.5f);
		Hero a = HeroAt(1, 2), b = HeroAt(3, 2);
		Vector3 home = a.transform.localPosition;

		// The fighter's max level is 1: no partner lights up, the cursor says unavailable.
		Touch(a.gameObject, Cell(1, 2), true);
		Assert.True(Shown("UnavailableCursor"));
		Assert.False(b.heroUpLightSprite.activeSelf);
		// With no merge possible, dropping on the partner changes no level and leaves the partner
		// shown.
		Drag(a.gameObject, Cell(3, 2));
		Touch(a.gameObject, Cell(3, 2), false);
		Assert.False(Shown("UnavailableCursor"));
		Assert.Equal(new[] { 1, 1 }, new[] { a.level, b.level });
		Assert.True(b.gameObject.activeSelf);

		Game.mangoHeroPrefer.SetHeroMaxLevel("fighter", 3);
		// Dragging over the partner and then away undoes the preview: the partner shows again and
		// the dragged hero returns home.
		Touch(a.gameObject, Cell(1, 2), true);
		Drag(a.gameObject, Cell(3, 2));
		Drag(a.gameObject, Cell(5, 2));
		Assert.True(b.gameObject.activeSelf);
		Assert.Equal(home, a.transform.localPosition);
		Touch(a.gameObject, Cell(5, 2), false);
		Assert.Equal(new[] { 1, 1 }, new[] { a.level, b.level });
		Assert.False(Get<HeroInstead>("HeroInstead").gameObject.activeSelf);

		// Merging a into b makes b level 2; a level 1 hero is then placed in the freed cell.
		Touch(a.gameObject, Cell(1, 2), true);
		Drag(a.gameObject, Cell(3, 2));
		Touch(a.gameObject, Cell(3, 2), false);
		Place(1, 2);
		Hero c = HeroAt(1, 2);
		// The levels differ, so the merge is refused and c stays in its own cell.
		Touch(c.gameObject, Cell(1, 2), true);
		Assert.True(Shown("UnavailableCursor"));
		Drag(c.gameObject, Cell(3, 2));
		Assert.True(b.gameObject.activeSelf);
		Touch(c.gameObject, Cell(3, 2), false);
		Assert.Equal(new[] { 1, 2 }, new[] { c.level, b.level });
		Assert.Same(c, HeroAt(1, 2));
		NoErrors();
	}

	[Fact]
	public void HeroEffectsShowAndClear()
	{
		EnterPlay();
		Place(3, 2);
		Hero hero = HeroAt(3, 2);
		// 10 off 100 blood shows the hit sprite and sets the bar to 0.9.
		hero.SubBlood(10);
		Assert.True(hero.heroBeHitSprite.enabled);
		Assert.Equal(0.9f, hero.bloodSlider.sliderValue, 3);
		hero.HeroBeCured(10);
		Assert.True(hero.heroCureEffect.effectSprite.enabled);
		Assert.Equal("+10", hero.heroLevelUpWordLabel.text);
		hero.HeroBeEffectDamage(-20);
		Assert.Equal("-20", hero.heroEffectDamageLabel.text);
		Assert.Equal(70f, hero.blood);
		hero.ShowMissLabel();
		Assert.True(hero.showMissLabel.activeSelf);
		// Within 1.1 seconds every one of these effects clears itself.
		Scene.Advance(1.1f);
		Assert.False(hero.heroBeHitSprite.enabled);
		Assert.False(hero.heroCureEffect.effectSprite.enabled);
		Assert.False(hero.heroLevelUpWordLabel.enabled);
		Assert.False(hero.heroEffectDamageLabel.enabled);
		Assert.False(hero.showMissLabel.activeSelf);
		// The level-up word shows the hero's level as "LV.1".
		hero.ShwoHeroLevelUpWord();
		Assert.Equal("LV.1", hero.heroLevelUpWordLabel.text);
		Assert.True(hero.heroLevelUpWordLabel.enabled);

		// The bellow is placed at the hero's x and y with z -150 and goes back to its pool within
		// 10 seconds.
		Click("BellowButton");
		GameObject bellow = play.bellowPool.objectPool.Single(g => g.activeSelf);
		Assert.Equal(new Vector3(hero.transform.localPosition.x, hero.transform.localPosition.y, -150), bellow.transform.localPosition);
		Scene.Advance(10);
		Assert.False(bellow.activeSelf);

		// The ice shows whole, cracks after about 2.1 seconds and is returned 0.3 seconds later.
		hero.BeIced();
		GameObject ice = play.icePool.objectPool.Single(g => g.activeSelf);
		Assert.Equal("ice", ice.GetComponent<UISprite>().spriteName);
		Scene.Advance(2.1f);
		Assert.Equal("ice_broken", ice.GetComponent<UISprite>().spriteName);
		Scene.Advance(0.3f);
		Assert.False(ice.activeSelf);
		// Frozen again before the ice breaks: one ice out, given back in the end.
		hero.BeIced();
		Scene.Advance(1);
		hero.BeIced();
		Assert.Single(play.icePool.objectPool, g => g.activeSelf);
		// 2.4 seconds after the second freeze the ice is gone; the refreeze reused the same ice
		// instead of taking another.
		Scene.Advance(2.4f);
		Assert.DoesNotContain(play.icePool.objectPool, g => g.activeSelf);
		NoErrors();
	}

	[Fact]
	public void AKilledHeroLeavesTheGridAndGivesBackItsBellowAndIce()
	{
		EnterPlay(true);
		Place(3, 2);
		Hero hero = HeroAt(3, 2);
		// The hero holds a bellow and ice from their pools when it dies.
		Click("BellowButton");
		hero.BeIced();
		Place(1, 2);
		// 1000 damage kills it: the hero leaves, its cell is freed, and its bellow and ice go
		// back.
		hero.SubBlood(1000);
		Assert.False(hero.gameObject.activeSelf);
		Assert.Equal(PosArray.PosType.BLANK, play.OnPlayPosArray.posData[3, 2]);
		Assert.DoesNotContain(play.bellowPool.objectPool, g => g.activeSelf);
		Assert.DoesNotContain(play.icePool.objectPool, g => g.activeSelf);
		// Its ice timers went with it: another hero's ice is not broken or taken back by them.
		Scene.Advance(1);
		// This ice is frozen 1 second after the first and checked 1.5 seconds later. The dead
		// hero's break at 2.1 seconds and its return at 2.4 would fall in that window, yet this
		// ice is still whole.
		HeroAt(1, 2).BeIced();
		Scene.Advance(1.5f);
		Assert.Equal(new[] { "ice" }, play.icePool.objectPool.Where(g => g.activeSelf).Select(g => g.GetComponent<UISprite>().spriteName));
		NoErrors();
	}

	[Fact]
	public void StandingLoopsWhileAttackAndSkillPlayOnceAndStandAgain()
	{
		EnterPlay();
		Place(3, 2);
		SpriteAniPlay body = HeroAt(3, 2).aniPlay;
		UISprite sprite = body.GetComponent<UISprite>();
		var seen = new HashSet<string>();
		// Twenty frames see all four standing frames, 00 to 03, and the loop keeps playing.
		for (int i = 0; i < 20; i++) { Scene.Step(); seen.Add(sprite.spriteName); }
		Assert.Equal(Enumerable.Range(0, 4).Select(i => "level_fighter1_standing_0" + i), seen.OrderBy(s => s));
		Assert.True(body.aniExtend.isPlaying);

		foreach (string action in new[] { "attack", "skill" })
		{
			// Attack and skill switch the sprite on the next frame and fall back to standing
			// within half a second.
			if (action == "attack") body.SetToAttack(); else body.SetToSkill();
			Scene.Step();
			Assert.StartsWith("level_fighter1_" + action + "_", sprite.spriteName);
			Assert.Equal(action.ToUpper(), body.QueryAction());
			Scene.Advance(0.5f);
			Assert.Equal("STANDING", body.QueryAction());
			Assert.Equal("level_fighter1_standing_", body.aniExtend.namePrefix);
		}
	}

	[Fact]
	public void WinShowsTheAwardAndGoesOnToTheNextStage()
	{
		EnterPlay();
		int mango = Game.mangoCount, power = PowerLimit.playerPower.power;
		// A win after 125.7 seconds shows "2:5": whole minutes and seconds, with the fraction
		// dropped and no leading zero.
		play.summaryDisplay.ShowSummary(true, 125.7f, 12, 1);
		Assert.Equal(0f, Scene.Find("SummaryPanel").transform.localPosition.y);
		Assert.Equal("summary_banner_win", Sprite("SummaryBanner"));
		Assert.Equal("2:5", Text("SummaryTime"));
		Assert.True(Scene.Find("MangoBox").activeInHierarchy);
		// The win adds 50 mango and reports the reward to TalkingDataGA.
		Assert.Equal("50", Text("MangoBoxCount"));
		Assert.Equal(mango + 50, Game.mangoCount);
		Assert.Contains("OnReward 50 GameWin", TalkingDataGA.Records);
		Assert.False(Shown("SummaryHelpPanel"));

		// Next stage spends one stamina, loads stage 2 with its board height of 258 and moves the
		// summary off to -3000.
		Click("SummarySecondButton");
		Scene.Advance(1.5f);
		Assert.Equal(power - 1, PowerLimit.playerPower.power);
		Assert.Equal(2, play.currentStageData.number);
		Assert.Equal(258f, Board.transform.localScale.y);
		Assert.Equal(-3000f, Scene.Find("SummaryPanel").transform.localPosition.y);
		Assert.False(Shown("MangoBox"));
		NoErrors();
	}

	[Fact]
	public void LoseShowsTheHelpThenPlayAgainAndMenuClearTheField()
	{
		EnterPlay();
		Place(3, 2);
		int mango = Game.mangoCount;
		// A loss shows the help panel instead of the award and pays no mango.
		play.summaryDisplay.ShowSummary(false, 30, 0, 2);
		Assert.Equal("summary_banner_lose", Sprite("SummaryBanner"));
		Assert.True(Shown("SummaryHelpPanel"));
		Assert.False(Shown("SummaryAwardsPanel"));
		Assert.Equal(mango, Game.mangoCount);

		// Play again keeps stage 1 but clears the placed hero from the pool and the grid.
		Click("SummarySecondButton");
		Assert.Equal(-3000f, Scene.Find("SummaryPanel").transform.localPosition.y);
		Assert.False(Shown("SummaryHelpPanel"));
		Assert.Equal(1, play.currentStageData.number);
		Assert.Equal(0, Fighters());
		Assert.Equal(PosArray.PosType.BLANK, play.OnPlayPosArray.posData[3, 2]);

		Place(3, 2);
		play.summaryDisplay.ShowSummary(false, 30, 0, 2);
		// Menu returns to the start panel at y 0 with the story hidden and the field cleared.
		Click("SummaryMenuButton");
		Assert.True(Shown("StartPanel"));
		Assert.False(Shown("StoryBoardPanel"));
		Assert.Equal(0f, Scene.Find("StartPanel").transform.localPosition.y);
		Assert.False(Shown("PlayPanel"));
		Assert.Equal(0, Fighters());
		Assert.Equal(-3000f, Scene.Find("SummaryPanel").transform.localPosition.y);
		NoErrors();
	}

	[Fact]
	public void AFirstRunsStageStartTellsItsTalksInTurn()
	{
		EnterPlay();
		TalkContent talk = Get<TalkContent>("TalkContent");
		// Each talk's content is "lt" followed by its level and index; for example, the third line
		// of level 0 is "lt02".
		var lines = new[] { talk.level_0, talk.level_1, talk.level_2, talk.level_3, talk.level_4, talk.level_5, talk.level_6 };
		for (int level = 0; level < lines.Length; level++)
			for (int i = 0; i < lines[level].Length; i++)
			{
				Assert.StartsWith("level_session_", lines[level][i].talker);
				Assert.Equal("lt" + level + i, lines[level][i].content);
			}

		// A first run tells level 0's three talks in order, each close showing the next.
		for (int i = 0; i < 3; i++)
		{
			Assert.True(Shown("StoryBoardPanel"));
			Assert.Equal("level_session_emirate", Sprite("StoryTalker"));
			Assert.Equal("lt0" + i, Text("StoryText"));
			Click("StoryCloseButton");
		}
		Assert.False(Shown("StoryBoardPanel"));

		// Cleared, not closed: nothing is sent.
		bool sound = Game.GetSoundState();
		StoryBoard story = Get<StoryBoard>("StoryBoard");
		// ShowStory names a target and a method to call on close. After ClearCloseStory, closing
		// leaves the sound state unchanged.
		story.ShowStory("level_session_emirate", "lt00", Scene.Find("GameData"), "SwitchSoundState");
		story.ClearCloseStory();
		Click("StoryCloseButton");
		Assert.Equal(sound, Game.GetSoundState());
		NoErrors();
	}

	[Fact]
	public void GameDataAssetsLoadAndSort()
	{
		Scene.Start(Data);
		// Read logs as it loads the assets; the last character and wave names appear in the log.
		new GameObject("Read").AddComponent<Read>();
		Scene.Step();
		Assert.Contains("tank8", Host.Log);
		Assert.Contains("wave60", Host.Log);
		NoErrors();

		var read = new WPReadCharacterData();
		foreach (string hero in new[] { "tank", "fs", "ms" })
			Assert.Equal(8, read.ReadCharacterAsset(hero).Count);
		// There are eight character entries per hero, and the tank's eighth has 800 blood.
		Assert.Equal(800f, read.ReadCharacterAsset("tank")[7].element.blood);
		var normal = new List<CharacterData>();
		var big = new List<CharacterData>();
		// Boss entries are split into the normal bosses and the big one.
		read.SetNormalBossAndBigBoss(ref normal, ref big, "boss");
		Assert.Equal(new[] { "boss1", "boss2", "boss3" }, normal.Select(c => c.characterName));
		Assert.Equal(new[] { "boss99" }, big.Select(c => c.characterName));

		List<WaveData> waves = read.ReadWaveAsset();
		Assert.Equal(Enumerable.Range(1, 60).Select(i => "wave" + i), waves.Select(w => w.waveName));
		List<StageData> stages = read.ReadStageAsset();
		Assert.Equal(Enumerable.Range(1, 100), stages.Select(s => s.number));
		// stages[21] is stage 22, which has three paths.
		Assert.Equal(3, stages[21].pathNum);

		// Reversed lists come back sorted by wave name and by stage number.
		waves.Reverse();
		Assert.Equal("wave1", read.SortWaveData(waves)[0].waveName);
		stages.Reverse();
		Assert.Equal(Enumerable.Range(1, 100), read.SortStageData(stages).Select(s => s.number));
	}

	[Fact]
	public void BossBodiesAreTakenAndReturnedByLevel()
	{
		EnterPlay();
		BodyPoolManager bodies = Get<BodyPoolManager>("BodyPoolManager");
		// Bodies are fetched by boss number from that boss's pool and named after the current
		// level.
		GameObject one = bodies.GetOjbect(1), two = bodies.GetOjbect(2);
		Assert.Equal("Boss1Grassland(Clone)", one.name);
		Assert.Equal("Boss2Grassland(Clone)", two.name);
		Assert.True(one.activeSelf && two.activeSelf);
		// A returned body is hidden and is the next one handed out.
		bodies.DelObject(one, 1);
		Assert.False(one.activeSelf);
		Assert.Same(one, bodies.GetOjbect(1));

		// A spawner gives each body its level; all taken, the pool grows by one.
		one.GetComponent<StoneMan>().level = 1;
		two.GetComponent<StoneMan>().level = 2;
		// BossPool2 starts with two bodies. "two" and "more" take them, so "extra" grows the pool
		// to three.
		GameObject more = bodies.GetOjbect(2);
		more.GetComponent<StoneMan>().level = 2;
		GameObject extra = bodies.GetOjbect(2);
		extra.GetComponent<StoneMan>().level = 2;
		Assert.Equal(3, Get<SwitchBodyPool>("BossPool2").objectPool.Count);
		// DelAllObject hides every body handed out.
		bodies.DelAllObject();
		Assert.False(one.activeSelf || two.activeSelf || more.activeSelf || extra.activeSelf);
		NoErrors();
	}
}
