/*
 * Drives the game scene with clicks and timed advances to check its service hooks: account login
 * and switching through FB, screenshot sharing, platform registration kept in platform-users.json,
 * analytics records, texture loading and unloading, screen layout helpers, equipment slots and
 * small utility classes. Each test starts the scene from Data and reads results back from scene
 * objects, PlayerPrefs, static classes and Host.Log. The Facebook helper is called before
 * Scene.Start in every test that uses it, so the scene starts with the prepared account.
 * ToPlayField expects the menu to be ready, which the callers ensure with a one-second advance
 * first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	/// <summary>
	/// Logs FB out and installs one account with no photos, so a test can count uploads with
	/// Assert.Single. Each friend's id is the account id with its index appended, so "100001" with
	/// two friends yields "1000010" and "1000011", as the login test checks.
	/// </summary>
	static void Facebook(string id, string name, params string[] friends)
	{
		FB.Logout();
		FB.AccountId = id;
		FB.AccountName = name;
		FB.AccountFriends = friends.Select((f, i) => new KeyValuePair<string, string>(id + i, f)).ToList();
		FB.AccountPhotos.Clear();
	}

	// From the menu to the play field as a player: start, a hero, fight.
	void ToPlayField()
	{
		Click("StartButton");
		Click("FighterStoreSlot");
		Click("HeroNextButton");
		Click("FightButton");
		Scene.Advance(1.2f);
		// The play panel reaches y 0 only once the 1.2-second advance has finished the transition,
		// so a failed navigation is caught here rather than later.
		Assert.Equal(0, Scene.Find("PlayPanel").transform.localPosition.y);
	}

	[Fact]
	public void Facebook_LogsInWithProfileAndFriendPictures_SwitchesUserAfterQuestion()
	{
		Facebook("100001", "Player", "Ann", "Bob");
		Scene.Start(Data);
		Scene.Advance(1);
		Click("FacebookButton");
		Scene.Advance(0.5f);
		LoginUserInfo info = SocialScript.instance.userInfo;
		// Tuples let one assertion compare id, name and platform together and report all three on
		// failure.
		Assert.Equal(("100001", "Player", Constant.Platform.FACEBOOK), (info.ThisUser.Id, info.ThisUser.Name, info.ThisUser.Platform));
		Assert.NotNull(info.ThisUser.Photo);
		Assert.Equal(new[] { "Ann", "Bob" }, info.FriendUser.Select(f => f.Name));
		Assert.Equal(new[] { "1000010", "1000011" }, info.FriendUser.Select(f => f.Id));
		Assert.All(info.FriendUser, f => Assert.NotNull(f.Photo));

		// Changing the account while logged in makes the next FacebookButton click ask first, and
		// the previous user stays in place until ConfirmAccept.
		FB.AccountId = "200002";
		FB.AccountName = "Zoe";
		FB.AccountFriends.Clear();
		Click("FacebookButton");
		Assert.True(Scene.Find("ConfirmDialogPanel").activeInHierarchy);
		// The shared confirm dialog is used here without a price, so its cost row stays hidden.
		Assert.False(Scene.Find("ConfirmCostRow").activeSelf);
		Assert.Equal("100001", SocialScript.instance.userInfo.ThisUser.Id);
		Click("ConfirmAccept");
		Scene.Advance(0.5f);
		info = SocialScript.instance.userInfo;
		Assert.Equal(("200002", "Zoe"), (info.ThisUser.Id, info.ThisUser.Name));
		Assert.Empty(info.FriendUser);
		Assert.NotNull(info.ThisUser.Photo);
	}

	[Fact]
	public void Facebook_SharesScreenshotFromSummary()
	{
		Facebook("100001", "Player");
		Scene.Start(Data);
		Scene.Advance(1);
		Click("FacebookButton");
		Scene.Advance(0.5f);
		ToPlayField();
		// ShowSummary(true, 60, 3, 0) opens the summary directly, without playing a round.
		Get<SummaryDisplayPanel>("SummaryPanel").ShowSummary(true, 60, 3, 0);
		Click("FacebookShareButton");
		// The share button hides as soon as it is clicked, before the upload lands half a second
		// later.
		Assert.False(Scene.Find("FacebookShareButton").activeSelf);
		Scene.Advance(0.5f);
		byte[] photo = Assert.Single(FB.AccountPhotos);
		// Only the leading four bytes are compared, so the test checks the uploaded data's format
		// header and not the picture.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, photo.Take(4));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void Facebook_CancelledQuestionKeepsUser()
	{
		Facebook("100001", "Player");
		Scene.Start(Data);
		Scene.Advance(1);
		Click("FacebookButton");
		Scene.Advance(0.5f);
		FB.AccountId = "200002";
		Click("FacebookButton");
		Click("ConfirmCancel");
		Scene.Advance(0.5f);
		Assert.False(Scene.Find("ConfirmDialogPanel").activeSelf);
		// Cancelling keeps both the FB session and the stored user.
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("100001", SocialScript.instance.userInfo.ThisUser.Id);
	}

	/// <summary>
	/// Read from disk on every access, so reads after the file is rewritten see the new content.
	/// </summary>
	string PlatformUsers => File.ReadAllText(Path.Combine(Data, "platform-users.json"));

	[Fact]
	public void Platform_FirstRunRegisters_LaterRunLogsIn()
	{
		// isLogin is static and outlives Scene.Start, so it is cleared by hand before each fresh
		// run.
		MilatoDATA.isLogin = false;
		Scene.Start(Data);
		// The register panel appears only after the first second of play, not at Scene.Start.
		Assert.False(Scene.Find("RegisterPanel").activeSelf);
		Scene.Advance(1);
		Assert.True(Scene.Find("RegisterPanel").activeSelf);
		Get<UIInput>("RegisterName").text = "ann";
		Get<UIInput>("RegisterPassword").text = "secret";
		Click("RegisterButton");
		Scene.Advance(0.5f);
		Assert.False(Scene.Find("RegisterPanel").activeSelf);
		Assert.True(MilatoDATA.isLogin);
		Assert.Equal(("ann", "secret", "1"), (PlayerPrefs.GetString("username"), PlayerPrefs.GetString("password"), PlayerPrefs.GetString("gdi_id")));
		Assert.Contains("\"ann\"", PlatformUsers);

		// The second run finds the saved credentials and logs in without showing the panel.
		MilatoDATA.isLogin = false;
		Scene.Start(Data);
		Scene.Advance(1);
		Assert.False(Scene.Find("RegisterPanel").activeSelf);
		Assert.True(MilatoDATA.isLogin);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error: "));

		// Replacing the stored password in the user file makes the password saved in PlayerPrefs
		// wrong, so the third run must not end logged in.
		File.WriteAllText(Path.Combine(Data, "platform-users.json"), PlatformUsers.Replace("\"secret\"", "\"changed\""));
		Scene.Start(Data);
		Scene.Advance(1);
		Assert.False(MilatoDATA.isLogin);
	}

	[Theory]
	[InlineData("", "username is empty")]
	[InlineData("ann", "username is taken")]
	public void Platform_RefusedRegistrationShowsServerAnswer_StoresNothing(string name, string refusal)
	{
		Directory.CreateDirectory(Data);
		// Seeds the store with an existing "ann", so the taken-name case is refused; the empty
		// name is refused regardless.
		string users = "{\"devices\":{},\"users\":{\"ann\":{\"password\":\"x\",\"gdi_id\":\"9\"}}}";
		File.WriteAllText(Path.Combine(Data, "platform-users.json"), users);
		MilatoDATA.isLogin = false;
		Scene.Start(Data);
		Scene.Advance(1);
		Get<UIInput>("RegisterName").text = name;
		Get<UIInput>("RegisterPassword").text = "pw";
		Click("RegisterButton");
		Scene.Advance(0.5f);
		Assert.Equal(refusal, Text("RegisterInfo"));
		Assert.True(Scene.Find("RegisterPanel").activeSelf);
		// A refused registration writes neither PlayerPrefs key, and the typed password never
		// reaches the user file.
		Assert.False(PlayerPrefs.HasKey("username") || PlayerPrefs.HasKey("gdi_id"));
		Assert.False(MilatoDATA.isLogin);
		Assert.DoesNotContain("\"pw\"", PlatformUsers);
	}

	[Fact]
	public void Analytics_SessionWithObject_RewardAndPurchaseReported()
	{
		// Records is static and would otherwise carry entries from earlier tests.
		TalkingDataGA.Records.Clear();
		Scene.Start(Data);
		Scene.Advance(1);
		string id = SystemInfo.deviceUniqueIdentifier;
		// Startup writes exactly three records in this order: the start record, then the account
		// and its anonymous type, both keyed by the device id.
		Assert.Equal(new[] { "OnStart YOUR_TALKINGDATA_APP_ID NewVersionTest", "SetAccount " + id, "SetAccountType " + id + " ANONYMOUS" }, TalkingDataGA.Records);

		ToPlayField();
		SummaryDisplayPanel summary = Get<SummaryDisplayPanel>("SummaryPanel");
		summary.ShowSummary(true, 60, 3, 0);
		// A win summary reports a reward record; the record reads "OnReward 50 GameWin".
		Assert.Equal("OnReward 50 GameWin", TalkingDataGA.Records.Last());
		summary.ShowSummary(false, 60, 0, 1);
		Click("SummaryBuyLighting");
		Click("ConfirmAccept");
		// Buying from a lost round's summary reports the item, count and price.
		Assert.Equal("OnPurchase BuyLighting 1 50", TalkingDataGA.Records.Last());
		Assert.Equal(0, Get<GameData>("GameData").mangoCount);

		// Resetting the host writes OnEnd, and because only one OnStart exists afterwards, the
		// reset does not open a second session.
		Host.Reset(Data);
		Assert.Equal("OnEnd", TalkingDataGA.Records.Last());
		Assert.Single(TalkingDataGA.Records, r => r.StartsWith("OnStart"));
	}

	[Fact]
	public void TextureMemory_MenuAndPlayPicturesLoadIntoMaterialsAndUnload()
	{
		Scene.Start(Data);
		Material[] menu = Get<MatUse>("MenuPicture").mats, play = Get<MatUse>("PlayPicture").mats;
		// Materials start empty; the menu texture is loaded half a second in.
		Assert.Null(menu[0].mainTexture);
		Scene.Advance(0.5f);
		Assert.Equal("menu_bg", menu[0].mainTexture.name);

		Scene.Advance(0.5f);
		Click("AwardCloseButton");
		Click("StartButton");
		Click("HeroNextButton");
		Click("FightButton");
		Scene.Advance(1.5f);
		// Entering play unloads the menu texture and gives both play materials the same texture
		// instance.
		Assert.Null(menu[0].mainTexture);
		Assert.Equal("play_bg", play[0].mainTexture.name);
		Assert.Same(play[0].mainTexture, play[1].mainTexture);
		// Leaving play reverses this: play materials are cleared and the menu texture returns.
		Click("PlayMenuButton");
		Assert.All(play, m => Assert.Null(m.mainTexture));
		Assert.Equal("menu_bg", menu[0].mainTexture.name);
	}

	[Fact]
	public void ScreenHelpers_Menu_FontViewportTiledParticlesBackEvent_StoreTweensStartPanel()
	{
		int backs = 0;
		// The back hook is replaced to count calls and restored in finally so other tests don't
		// inherit it.
		BackEvent.Back = () => backs++;
		try
		{
			Scene.Start(Data);
			UILabel label = Get<UILabel>("RegisterInfo");
			Assert.Same(Get<UIFont>("EnglishFont"), label.font);
			Assert.Equal(0.25f, label.transform.localPosition.y, 3);
			Assert.Equal(UISprite.Type.Tiled, Get<UISprite>("StartPanel").type);

			Camera view = Get<Camera>("ViewportCamera");
			Rect r = view.rect;
			// Values are rounded to three places so float noise does not fail the comparison.
			Assert.Equal(new[] { 0.148, 0.1, 0.703, 0.8, 0.8 }, new[] { r.x, r.y, r.width, r.height, view.orthographicSize }.Select(v => Math.Round(v, 3)));

			// Releasing A sets timeScale to 0.01 and particle playback to 100, its inverse;
			// timeScale is global, so it is put back right away.
			Host.ReleaseKey(KeyCode.A);
			Scene.Step();
			Assert.Equal(0.01f, Time.timeScale);
			Assert.Equal(100f, Get<ParticleSystem>("ParticleTest").playbackSpeed);
			Time.timeScale = 1;

			Host.ReleaseKey(KeyCode.Escape);
			Scene.Step();
			Assert.Equal(1, backs);

			Click("ConfirmCancel");
			Scene.Advance(1);
			Click("ShopButton");
			Transform back = Scene.Find("StoreBackButton").transform;
			// The store back button starts off screen at x 1024 and slides to 0 within a second,
			// while becoming the escape target.
			Assert.Equal(1024f + 0, back.localPosition.x);
			Assert.Equal("StoreBackButton", Get<GameData>("GameData").escapeObject.name);
			Scene.Advance(1);
			Assert.Equal(0f, back.localPosition.x);
			Assert.Equal(0f, Scene.Find("StoreTitle").transform.localPosition.x);

			Assert.False(Get<Animation>("StartPanel").isPlaying);
			// Going back replays the StartPanel animation and hands the escape target back to the
			// login award's close method.
			Click("StoreBackButton");
			Assert.True(Get<Animation>("StartPanel").isPlaying);
			Assert.Equal(("LoginAward", "CloseAwardPanel"), (Get<GameData>("GameData").escapeObject.name, Get<GameData>("GameData").escapeMethod));
		}
		finally { BackEvent.Back = null; }
	}

	[Fact]
	public void ScreenHelpers_PlayField_BackgroundFitsScreen_SummarySoundFollowsSwitch()
	{
		// 2048 by 1200 is twice the default 1024 by 600, so the background scales to (2, 2, 1);
		// the static screen size is restored in finally.
		Screen.width = 2048;
		Screen.height = 1200;
		try
		{
			Scene.Start(Data);
			Scene.Advance(1);
			ToPlayField();
			Assert.Equal(new Vector3(2, 2, 1), Scene.Find("PlayBackground").transform.localScale);
		}
		finally { Screen.width = 1024; Screen.height = 600; }

		SummaryDisplayPanel summary = Get<SummaryDisplayPanel>("SummaryPanel");
		summary.ShowSummary(false, 10, 0, 1);
		AudioSource sound = GameObject.Find("NGUITools Sound").GetComponent<AudioSource>();
		Assert.Equal("lose", sound.lastPlayed.name);
		// With sound turned off, the winning summary plays nothing, so the last clip is still the
		// losing one.
		Get<GameData>("GameData")._soundState = false;
		summary.ShowSummary(true, 10, 1, 0);
		Assert.Equal("lose", sound.lastPlayed.name);
	}

	/// <summary>
	/// Reads the slot's non-public observedItem property by reflection; if the property were
	/// missing, GetProperty returns null and the call throws.
	/// </summary>
	static InvGameItem Shown(UIEquipmentSlot slot)
	{
		return (InvGameItem)typeof(UIEquipmentSlot).GetProperty("observedItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(slot);
	}

	[Fact]
	public void Equipment_EquipsByIdAndRandomly_SlotShowsAndSwaps()
	{
		Scene.Start(Data);
		GameObject go = Scene.Find("Equipment");
		InvEquipment worn = go.GetComponent<InvEquipment>();
		Assert.Null(go.GetComponent<EquipItems>());
		InvGameItem weapon = worn.GetItem(InvBaseItem.Slot.Weapon), shield = worn.GetItem(InvBaseItem.Slot.Shield);
		// Weapon and shield are worn from the start with base ids 1 and 2, while the head slot
		// begins empty.
		Assert.Equal((1, 2), (weapon.baseItem.id, shield.baseItem.id));
		Assert.InRange(weapon.itemLevel, 1, 5);
		Assert.Null(worn.GetItem(InvBaseItem.Slot.Head));
		UIEquipmentSlot slot = Get<UIEquipmentSlot>("WeaponSlot");
		Assert.Same(weapon, Shown(slot));

		// Random equipping is retried up to 200 times until the head slot fills; if it never does,
		// head stays null and the next assertion throws.
		for (int i = 0; i < 200 && worn.GetItem(InvBaseItem.Slot.Head) == null; i++) Click("EquipRandomButton");
		InvGameItem head = worn.GetItem(InvBaseItem.Slot.Head);
		Assert.Equal(3, head.baseItem.id);
		Assert.InRange(head.itemLevel, 2, 8);

		var sword = new InvGameItem(1, weapon.baseItem) { itemLevel = 4 };
		slot.SendMessage("Replace", sword);
		Assert.Same(sword, Shown(slot));
		// Sending the slot a shield item leaves the weapon slot showing the sword.
		slot.SendMessage("Replace", new InvGameItem(2, shield.baseItem));
		Assert.Same(sword, Shown(slot));
	}

	[Fact]
	public void Helpers_Md5TimeStackAndUserLists()
	{
		// GetStringMD5 returns lowercase hex, and hashing a file holding the same bytes gives the
		// same digest.
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Utils.GetStringMD5("abc"));
		Directory.CreateDirectory(Data);
		string file = Path.Combine(Data, "abc.txt");
		File.WriteAllText(file, "abc");
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Utils.GetFileMD5(file));

		// ToMilliseconds reads its fields as local time and returns Unix milliseconds; ToDateTime
		// converts back to the same local time.
		var time = new DateTime(2014, 1, 20, 8, 0, 0, DateTimeKind.Local);
		long ms = Utils.ToMilliseconds(2014, 1, 20, 8);
		Assert.Equal(new DateTimeOffset(time).ToUnixTimeMilliseconds(), ms);
		Assert.Equal(time, Utils.ToDateTime(ms));
		Assert.Equal(new DateTime(2016, 3, 1, 12, 0, 0), Utils.ToDateTime(Utils.ToMilliseconds(2016, 3, 1, 12)));

		// Pop returns the last item pushed first; popping an empty stack throws and leaves count
		// at zero.
		var stack = new Stack();
		stack.Push(1);
		stack.Push("two");
		Assert.Equal(("two", 1), (stack.Pop(), stack.Pop()));
		Assert.Throws<InvalidOperationException>(() => stack.Pop());
		Assert.Equal(0, stack.count);

		// Removing an unknown id logs "Not found user by id:" followed by the id and changes
		// neither the friend list nor ThisUser.
		var info = new LoginUserInfo("me", Constant.Platform.TOURIST, "Me", null);
		info.AddScoialUser("a", Constant.Platform.FACEBOOK, "Ann", null);
		info.AddScoialUser("b", Constant.Platform.FACEBOOK, "Bob", null);
		info.RemoveScoialUser("a");
		info.RemoveScoialUser("zz");
		Assert.Equal(new[] { "Bob" }, info.FriendUser.Select(f => f.Name));
		Assert.Contains("Not found user by id:zz", Host.Log);
		Assert.Equal("Me", info.ThisUser.Name);
	}
}
