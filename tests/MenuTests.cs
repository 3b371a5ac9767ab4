/*
 * Checks the start menu across whole runs: login and reloading of progress, the back key, the
 * sound and music switches, mango kept on the device and sent to the cloud, stamina spending and
 * regaining, the daily award streak and the mango tree. Run starts the game and waits out the
 * login. Rerun ends a run, backdates one saved time key and starts again, so time away can be
 * tested. Cloud reads a value back from the in-process server after giving the game's queued sends
 * time to arrive.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	GameData Game => Get<GameData>("GameData");
	bool Shown(string name) => Scene.Find(name).activeInHierarchy;
	void Run() { Scene.Start(Data); Scene.Advance(1); }
	/// <summary>
	/// Escape acts on its release, so releasing it and stepping a frame makes one back press.
	/// </summary>
	void Back() { Host.ReleaseKey(KeyCode.Escape); Scene.Step(); }
	void Clean() => Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error: "));
	/// <summary>
	/// On a first run Start goes straight to hero choice with the fighter in place, so these four
	/// clicks reach the fight.
	/// </summary>
	void ToFight() { Click("AwardCloseButton"); Click("StartButton"); Click("HeroNextButton"); Click("FightButton"); }

	void Rerun(string key, TimeSpan earlier)
	{
		// Lets pending sends finish before the engine's state is reset.
		Scene.Advance(0.2f);
		// The key holds a time written as text. Setting it earlier by the gap makes the next run
		// see that much time away.
		DateTime time = GameData.currentTime() - earlier;
		// Reset clears the engine's state but keeps the data folder. The key is written and saved
		// after the reset so the next Run reads it.
		Host.Reset(Data);
		PlayerPrefs.SetString(key, time.ToString());
		PlayerPrefs.Save();
		Run();
	}

	int Cloud(string bucket)
	{
		// Stays -1 if no answer comes back.
		int value = -1;
		// Server answers come on a later frame, so time passes before the read, and one step then
		// delivers the reply.
		Scene.Advance(0.2f);
		InfoManager.instance.GetBucket(bucket, v => value = v);
		Scene.Step();
		return value;
	}

	[Fact]
	public void FirstRunLogsInAndSecondRunReloads()
	{
		Scene.Start(Data);
		// The first start shows the story and writes a mango key at once; the start button waits
		// for login.
		Assert.True(Game.isShowStory);
		Assert.True(PlayerPrefs.HasKey("mango"));
		Assert.False(Shown("StartButton"));
		Scene.Advance(1);
		Assert.True(InfoManager.instance.Logined && Shown("StartButton") && Shown("ShopButton"));
		Assert.Equal("10/10", Text("PowerLabel"));
		Assert.True(Shown("AwardPanel"));
		Click("AwardGetButton");
		Assert.Equal(20, Cloud("mango"));
		PlayerPrefs.SetInt("mango", 5); // the device's copy now differs from the cloud's
		PlayerPrefs.Save();

		// The second start shows the device's 5 until login, then the cloud's 20 replaces it. The
		// award was already claimed today, so it stays hidden.
		Scene.Start(Data);
		Assert.False(Game.isShowStory);
		Assert.Equal(5, Game.mangoCount);
		Scene.Advance(1);
		Assert.Equal(20, Game.mangoCount);
		Assert.Equal("10/10", Text("PowerLabel"));
		Assert.False(Shown("AwardPanel"));
		Clean();
	}

	[Fact]
	public void BackKeyRunsTheEscapeActionThenAsksToQuit()
	{
		Run();
		// The first back press runs the open panel's escape action, closing the award panel
		// without asking to quit.
		Back();
		Assert.False(Shown("AwardPanel"));
		Assert.False(Shown("ConfirmDialogPanel"));
		Click("SoundSwitch");
		// With nothing left to close, back asks to quit. Accepting requests quit, and the
		// switched-off sound has been saved to the preferences file.
		Back();
		Assert.True(Shown("ConfirmDialogPanel"));
		Assert.Equal("确认退出游戏？", Text("ConfirmText"));
		Click("ConfirmAccept");
		Assert.True(Host.QuitRequested);
		Assert.Contains("\"Sound\":0", File.ReadAllText(Path.Combine(Data, "playerprefs.json")));
	}

	[Fact]
	public void BackOffTheStartPanelGoesBackAndLeavesPlayWithTheSummaryUp()
	{
		Run();
		Click("AwardCloseButton");
		Click("StartButton");
		// Back from hero choice returns to the stage panel, even though this first run's Start
		// skipped it.
		Back();
		Assert.True(Shown("StagePanel"));
		Assert.False(Shown("HeroSelectPanel"));
		Click("Stage1");
		Click("HeroNextButton");
		Click("FightButton");
		Scene.Advance(1.1f);
		Assert.True(Shown("PlayPanel"));
		// With the summary up, back leaves play for the start panel, and the summary panel stays
		// moved off its shown position.
		Get<SummaryDisplayPanel>("SummaryPanel").ShowSummary(false, 10, 0, 0);
		Back();
		Assert.True(Shown("StartPanel"));
		Assert.False(Shown("PlayPanel"));
		Assert.NotEqual(0, Scene.Find("SummaryPanel").transform.localPosition.y);
		Clean();
	}

	[Fact]
	public void SwitchesFollowTheSavedStateAndFlip()
	{
		Scene.Start(Data);
		// Both switches start on. Each click flips its sprite, and turning music off mutes
		// GameData's audio source.
		Assert.Equal("btn_sound_on", Sprite("SoundSwitch"));
		Assert.Equal("btn_music_on", Sprite("MusicSwitch"));
		Click("SoundSwitch");
		Click("MusicSwitch");
		Assert.Equal("btn_sound_off", Sprite("SoundSwitch"));
		Assert.Equal("btn_music_off", Sprite("MusicSwitch"));
		Assert.True(Get<AudioSource>("GameData").mute);
		// After saving and restarting, both switches come back off, and turning music on unmutes
		// it and plays.
		PlayerPrefs.Save();

		Scene.Start(Data);
		Assert.Equal("btn_sound_off", Sprite("SoundSwitch"));
		Assert.Equal("btn_music_off", Sprite("MusicSwitch"));
		Click("MusicSwitch");
		Assert.Equal("btn_music_on", Sprite("MusicSwitch"));
		AudioSource music = Get<AudioSource>("GameData");
		Assert.True(!music.mute && music.isPlaying);
	}

	[Fact]
	public void MangoEarnedLoggedInIsStoredAndSent()
	{
		Run();
		Click("AwardGetButton");
		// A claim while logged in shows the 20 in the confirm panel and lands in both PlayerPrefs
		// and the cloud bucket.
		Assert.Equal("20", Text("ConfirmMango"));
		Assert.Equal(20, PlayerPrefs.GetInt("mango"));
		Assert.Equal(20, Cloud("mango"));
	}

	[Fact]
	public void MangoEarnedLoggedOutIsHeldAndMergedOnceAtLogin()
	{
		Scene.Start(Data);
		Host.Offline = true; // the login's answer fails; it retries
		Click("ReviewLink");
		Host.Pause(false); // back from the review: 500 mango
		// Offline, the game holds the 500 but doesn't write it to PlayerPrefs.
		Assert.False(InfoManager.instance.Logined);
		Assert.Equal(500, Game.mangoCount);
		Assert.Equal(0, PlayerPrefs.GetInt("mango"));
		Host.Offline = false;
		// Once login succeeds, the held mango is merged once: 500 rather than 1000, both in game
		// and in the cloud.
		Scene.Advance(1);
		Assert.True(InfoManager.instance.Logined);
		Assert.Equal(500, Game.mangoCount);
		Assert.Equal(500, Cloud("mango"));
		// Setting mangoCount writes through: 500 - 200 = 300, both on the device and in the cloud.
		Game.mangoCount -= 200;
		Assert.Equal(300, PlayerPrefs.GetInt("mango"));
		Assert.Equal(300, Cloud("mango"));
	}

	[Fact]
	public void StartingAGameSpendsStaminaRunsOnAfterTheTweenAndRegains()
	{
		Run();
		ToFight();
		// The fight button spends one stamina; play opens only after the power panel's tween, 1.1
		// seconds later.
		Assert.Equal("9/10", Text("PropPowerLabel"));
		Assert.True(Shown("PowerInfoPanel"));
		Assert.False(Shown("PlayPanel"));
		Scene.Advance(1.1f);
		Assert.False(Shown("PowerInfoPanel"));
		Assert.True(Shown("PlayPanel"));
		Assert.Equal(9, Cloud("power"));
		// Spending 2 from 9 leaves 7. 1800 seconds are three periods of 600 seconds, which brings
		// it back to 10.
		PowerLimit.playerPower.SubPower(2);
		Scene.Advance(1800); // three periods, each one regained
		Assert.Equal("10/10", Text("PropPowerLabel"));
		Clean();
	}

	[Fact]
	public void NoStaminaAsksToBuyItForMango()
	{
		Run();
		// With all 10 spent, the fight button asks to buy stamina for 100 mango instead of showing
		// the power panel.
		PowerLimit.playerPower.SubPower(10);
		ToFight();
		Assert.False(Shown("PowerInfoPanel"));
		Assert.True(Shown("ConfirmDialogPanel"));
		Assert.Equal("是否花费100芒果补充体力？", Text("ConfirmText"));
		Click("ConfirmAccept");
		// With 0 mango the purchase is refused with a message, and stamina stays 0.
		Assert.Equal("芒果不够，请到商店中购买芒果。", Text("ScreenInfoLabel"));
		Assert.Equal("0/10", Text("PropPowerLabel"));

		// 130 is enough: the purchase adds one stamina and leaves 130 - 100 = 30, in the cloud as
		// well.
		Game.mangoCount = 130;
		Click("FightButton");
		Click("ConfirmAccept");
		Assert.False(Shown("ConfirmDialogPanel"));
		Assert.Equal("1/10", Text("PropPowerLabel"));
		Assert.Equal(30, Game.mangoCount);
		Assert.Equal(30, Cloud("mango"));
	}

	[Fact]
	public void StaminaIsKeptAcrossRunsAndRegainedForTheTimeAway()
	{
		Run();
		PowerLimit.playerPower.SubPower(5);
		PowerLimit.playerPower.AddMaxPower(2);
		// 10 - 5 = 5 of a raised 12. A time 25 minutes back regains 2 whole 10-minute periods,
		// giving 7/12, in the cloud as well.
		Rerun("PowerTime", TimeSpan.FromMinutes(25));
		Assert.Equal("7/12", Text("PowerLabel"));
		Assert.Equal(7, Cloud("power"));
	}

	[Fact]
	public void ASecondStaminaComponentLeavesTheStoredStamina()
	{
		Run();
		// A second stamina component added at runtime doesn't reset the stored value: cloud and
		// label stay at 10.
		Scene.Find("GameData").AddComponent<PowerLimit>();
		Scene.Step();
		Assert.Equal(10, Cloud("power"));
		Assert.Equal("10/10", Text("PowerLabel"));
	}

	[Fact]
	public void AwardPanelShowsDayOneAndTheClaimMovesTheStreak()
	{
		Run();
		Assert.True(Shown("AwardPanel"));
		// Today's day is drawn bigger than the next one: scale 140 against 126.
		Assert.Equal(140, Scene.Find("AwardDay1").transform.localScale.x);
		Assert.Equal(126, Scene.Find("AwardDay2").transform.localScale.x);
		Click("AwardGetButton");
		Assert.False(Shown("AwardPanel"));
		Assert.Equal(20, Game.mangoCount);
		// Claiming gives 20 mango and moves the saved streak to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("ContinueLogin"));
	}

	/// <summary>
	/// The last date is moved back by the gap. 0 days shows nothing; 1 day keeps the streak at 2
	/// and pays 30; 3 days reset it to 1 and pay 20 again.
	/// </summary>
	[Theory]
	[InlineData(0, false, 2, 0)]
	[InlineData(1, true, 2, 30)]
	[InlineData(3, true, 1, 20)]
	public void AwardFollowsTheDayGap(int days, bool shown, int streak, int award)
	{
		Run();
		Click("AwardGetButton");
		Rerun("LastDate", TimeSpan.FromDays(days));
		Assert.Equal(shown, Shown("AwardPanel"));
		Assert.Equal(streak, PlayerPrefs.GetInt("ContinueLogin"));
		if (shown) Click("AwardGetButton");
		Assert.Equal(20 + award, Game.mangoCount);
	}

	[Fact]
	public void MangoTreeHarvestsCountsDownRipensAndSaysWhenOffline()
	{
		Run();
		Click("AwardCloseButton");
		Click("StartButton");
		// Backing out of the hero and stage panels reaches the start panel, where the trees are.
		Click("HeroBackButton");
		Click("StageBackButton");
		Assert.True(Shown("GrasslandTreeHarvest"));
		// Only grassland's tree offers a harvest; glacier's does not.
		Assert.False(Shown("GlacierTreeHarvest"));
		Assert.Equal("你可以收获100芒果啦！", Text("GrasslandTreeInfo"));
		Click("GrasslandTreeHarvest");
		// Within 3 seconds the harvest's 100 reaches the preferences, the label and the cloud. The
		// tree is emptied, and its countdown starts just under four hours.
		Scene.Advance(3);
		Assert.Equal(100, PlayerPrefs.GetInt("mango"));
		Assert.Equal("100", Text("MangoCountLabel"));
		Assert.Equal(100, Cloud("mango"));
		Assert.False(Shown("GrasslandTreeHarvest"));
		Assert.False(Shown("GrasslandMango7"));
		Assert.StartsWith("距离芒果成熟 3:59:", Text("GrasslandTreeInfo"));
		// A 61-second frame runs the four hours in few frames. The finally block restores the
		// usual 1/30 so later tests aren't affected.
		try { Host.FrameTime = 61; Scene.Advance(4 * 3600); }
		finally { Host.FrameTime = 1f / 30f; }
		Assert.True(Shown("GrasslandTreeHarvest"));
		Assert.Equal("你可以收获100芒果啦！", Text("GrasslandTreeInfo"));
		// Marking the network as down changes the ripe tree's text on the next frame.
		GameData.isNetConnected = false;
		Scene.Step();
		Assert.Equal("断网状态无法采摘芒果！", Text("GrasslandTreeInfo"));
		Clean();
	}
}
