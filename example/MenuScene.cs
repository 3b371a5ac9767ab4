// Level 1, the menu: GameData with its services, the confirm dialog, the info board, the start
// panel with its switches, the daily award, the level map with its mango trees, and stage choice.
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// These fields are shared by every builder of the partial class. BuildGame and BuildDebug each
	/// assign gameData and confirm, and helpers such as ConfirmDialog, Lock and BuildTree read
	/// whatever value is current, so the fields must be set before those helpers run.
	/// </summary>
	static GameData gameData;
	static BuyInfoControl confirm;
	static ScreenInfoBoard infoBoard;
	static GameObject ui;
	static UIPanelBotton storeBack;
	/// <summary>
	/// All of these are set once in BuildGame. startPanel is the only one created with true; the
	/// rest are created with false.
	/// </summary>
	static UIPanelControl startPanel, levelMapPanel, stageLoadingPanel, stagePanel, heroPanel, propPanel, storePanel, playPanel;

	/// <summary>
	/// This index order is shared by the SelectedLevelName casts, the 1023-unit pages of the level
	/// map, the lock levels, the trees and the per-map boss bodies.
	/// </summary>
	static readonly string[] levelNames = { "grassland", "glacier", "forest" };

	static void BuildGame()
	{
		// GameData's object: the saved progress, the cloud login, stamina and the menu music.
		GameObject data = Root("GameData");
		data.AddComponent<InfoManager>();
		gameData = data.AddComponent<GameData>();
		data.AddComponent<TransmissionGameData>();
		PowerLimit power = data.AddComponent<PowerLimit>();
		AudioSource music = data.AddComponent<AudioSource>();
		music.clip = Clip("inMenu");

		ui = Root("UI Root");
		// ConfirmDialog reads gameData, so it comes after the GameData component is added.
		confirm = ConfirmDialog(ui);
		infoBoard = Obj("ScreenInfoBoard", ui, false).AddComponent<ScreenInfoBoard>();
		infoBoard.infoLabel = Label("ScreenInfoLabel", infoBoard.gameObject);

		startPanel = Panel("StartPanel", ui, true);
		levelMapPanel = Panel("LevelMapPanel", ui, false);
		stageLoadingPanel = Panel("StageLoadingPanel", ui, false);
		stagePanel = Panel("StagePanel", ui, false);
		heroPanel = Panel("HeroSelectPanel", ui, false);
		propPanel = Panel("PropSelectPanel", ui, false);
		storePanel = Panel("StorePanel", ui, false);
		playPanel = Panel("PlayPanel", ui, false);
		// storeBack has to exist before BuildStartPanel runs, because StoreEntry stores it as each
		// store's way back.
		storeBack = Switch(Button("StoreBackButton", storePanel.gameObject), storePanel, startPanel);

		// The builder order is needed. BuildAward comes first because its result goes to
		// BuildStartPanel. BuildLevelMap comes before BuildStagePanel, which looks up the map's
		// display control. BuildPlay comes before BuildExtras, which finds the summary panel.
		LoginAward award = BuildAward();
		BuildStartPanel(award);
		BuildLevelMap();
		BuildStagePanel();
		BuildPlay();
		BuildShop();
		BuildExtras();

		// These lookups depend on objects the builders made by name: ManagerMem from BuildExtras,
		// the link, start and shop buttons from BuildStartPanel, and OnPlayData on the play panel
		// from BuildPlay.
		gameData.mem = Get<ManagerMem>("ManagerMem");
		gameData.escapeObject = award.gameObject;
		gameData.escapeMethod = "CloseAwardPanel";
		gameData.startPanelTrans = startPanel.transform;
		gameData.infoPanelObj = award.awardPanel;
		gameData.buyInfoControlForQuit = confirm;
		gameData.reviewObject = Find("ReviewLink");
		gameData.infoBar = infoBoard;
		gameData.startButton = Find("StartButton");
		gameData.shopButton = Find("ShopButton");
		gameData.usedOnPlayData = playPanel.GetComponent<OnPlayData>();
		gameData.backgroundMusic = music;

		power.infoControl = confirm;
		GameObject powerInfo = Obj("PowerInfoPanel", ui, false);
		// The power info panel fades in over one second while it moves up from y -100 to its
		// place.
		Tween<TweenAlpha>(powerInfo, 1f);
		Move(powerInfo, new Vector3(0, -100, 0), Vector3.zero, 1f);
		power.powerInfoPanel = powerInfo;
		power.runGameButton = Find("FightButton");
		power.screenInfoBorad = infoBoard;
		// PowerLabel is made in BuildStartPanel, so both label lookups happen only after all the
		// builders above have run.
		power.powerLabel = new[] { Get<UILabel>("PowerLabel"), Get<UILabel>("PropPowerLabel") };
	}

	// The shared yes/no dialog (BuyInfoControl): its panel slides in when asked.
	static BuyInfoControl ConfirmDialog(GameObject parent)
	{
		// Builds the dialog under parent. Its Accept and Cancel buttons send RunAccept and
		// RunCancel to the object that carries BuyInfoControl.
		GameObject go = Obj("ConfirmDialog", parent);
		BuyInfoControl c = go.AddComponent<BuyInfoControl>();
		c.usedGameData = gameData;
		GameObject panel = Obj("ConfirmDialogPanel", go, false);
		// The panel moves from 600 units below into place in 0.3 s. This tween is the one stored
		// as tweenIn.
		c.tweenIn = Move(panel, new Vector3(0, -600, 0), Vector3.zero, 0.3f);
		c.infoText = Label("ConfirmText", panel);
		GameObject costRow = Obj("ConfirmCostRow", panel);
		c.costText = Label("ConfirmCost", costRow);
		GameObject mangoRow = Obj("ConfirmMangoRow", panel);
		c.mangoText = Label("ConfirmMango", mangoRow);
		// countObjs keeps the cost row and the mango row together as one group of rows.
		c.countObjs = new[] { costRow, mangoRow };
		Button("ConfirmAccept", panel, go, "RunAccept");
		Button("ConfirmCancel", panel, go, "RunCancel");
		return c;
	}

	static LoginAward BuildAward()
	{
		LoginAward award = Obj("LoginAward", ui).AddComponent<LoginAward>();
		award.usedGameData = gameData;
		// There are seven daily amounts. buttonList takes its length from this array, so adding an
		// amount adds a day button; an eighth would be AwardDay8 with sprite award_day8.
		award.awardList = new[] { 20, 30, 50, 80, 100, 150, 200 };
		award.awardPanel = Obj("AwardPanel", ui, false);
		award.buttonList = new GameObject[award.awardList.Length];
		for (int i = 0; i < award.buttonList.Length; i++)
		{
			award.buttonList[i] = Sprite("AwardDay" + (i + 1), award.awardPanel, "award_day" + (i + 1)).gameObject;
			// Each day's sprite scales between 126×91 and 140×101, about 11 percent larger.
			Scale(award.buttonList[i], new Vector3(126, 91, 1), new Vector3(140, 101, 1));
		}
		Button("AwardGetButton", award.awardPanel, award.gameObject, "GetAward");
		Button("AwardCloseButton", award.awardPanel, award.gameObject, "CloseAwardPanel");
		return award;
	}

	static void BuildStartPanel(LoginAward award)
	{
		GameObject start = startPanel.gameObject;
		start.AddComponent<Animation>();
		// StartPanelIn is handed the Animation component added on the line before.
		start.AddComponent<StartPanelIn>()._usedAnim = start.GetComponent<Animation>();
		// Escape on the start panel goes to the award's CloseAwardPanel, the same pair that
		// BuildGame sets as gameData's escape object and method.
		Escape(start, award.gameObject, "CloseAwardPanel");
		start.AddComponent<UITiledSprite>().spriteName = "menu_tile";

		// Start: the first-run shortcut goes straight to hero choice, later runs to the level map.
		GameObject startButton = Button("StartButton", start);
		Sprite(startButton, "btn_start");
		FirstRunControl first = startButton.AddComponent<FirstRunControl>();
		first.usedGameData = gameData;
		// FirstRunControl holds the start-to-map switch, with the level map and hero choice as its
		// two targets.
		first.buttonControl = Switch(startButton, startPanel, levelMapPanel);
		first.panelA = levelMapPanel;
		first.panelB = heroPanel;
		Msg(startButton, levelMapPanel.gameObject, "ShowListObj");
		// The click also notifies both possible targets: ShowListObj goes to the level map and
		// SetMethod goes to hero choice.
		Msg(startButton, heroPanel.gameObject, "SetMethod");

		StoreEntry(Sprite(Button("ShopButton", start), "btn_shop").gameObject, startPanel);

		foreach (SwitchState.SwitchButtonName kind in new[] { SwitchState.SwitchButtonName.sound, SwitchState.SwitchButtonName.music })
		{
			GameObject button = Button(Cap(kind.ToString()) + "Switch", start);
			// An enum value concatenates by its name, so sound gives btn_sound_on and
			// btn_sound_off. Each switch starts on its on sprite.
			Sprite(button, "btn_" + kind + "_on");
			SwitchState s = button.AddComponent<SwitchState>();
			s.buttonNmae = kind;
			s.OnSprName = "btn_" + kind + "_on";
			s.OffSprName = "btn_" + kind + "_off";
			s.usedGameData = gameData;
			Msg(button, button, "switchState");
		}
		Label("PowerLabel", start);
		Button("ReviewButton", start, gameData.gameObject, "ReviewMarket");
		Button("ReviewLink", start, gameData.gameObject, "CallReview");
	}

	// A button that opens the mango store and comes back to the panel it is on.
	static void StoreEntry(GameObject button, UIPanelControl from)
	{
		StroePanelControl store = button.AddComponent<StroePanelControl>();
		store.backUipanel = from;
		// Every store entry shares the one store back switch built in BuildGame.
		store.targetUipanelButton = storeBack;
		store.switchButton = Switch(button, from, storePanel);
		Msg(button, button, "Run");
		// Each opening also sends ResetTween to the store panel.
		Msg(button, storePanel.gameObject, "ResetTween");
	}

	static void BuildLevelMap()
	{
		GameObject map = levelMapPanel.gameObject;
		SelectLevelDisplayControl display = map.AddComponent<SelectLevelDisplayControl>();
		display.usedGameData = gameData;
		display.unlockSound = Clip("unlock");
		GameObject back = Button("LevelMapBackButton", map);
		Switch(back, levelMapPanel, startPanel);
		Msg(back, back, "SwitchPanel");
		Msg(back, startPanel.gameObject, "StartPanelInProg");
		Escape(map, back, "OnClick");

		display.dragPanel = Obj("LevelMapDrag", map).AddComponent<UIDraggablePanel>();
		GameObject pages = display.dragPanel.gameObject;
		display.levelBackground = Obj("LevelBackground", pages).AddComponent<SelectLevelBackground>();
		display.levelBackground.usedGameData = gameData;
		display.levelBackground.dragPanel = display.dragPanel;
		UILabel mangoLabel = Label("MangoCountLabel", map);

		// Each of the three pages sits 1023 units right of the one before: grassland at x 0,
		// glacier at 1023 and forest at 2046.
		display.objectList = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			string level = Cap(levelNames[i]);
			Vector3 page = new Vector3(1023 * i, 0, 0);
			// Entering a level shows the stage loading panel, which opens the stage choice.
			GameObject enter = Button(level + "Button", pages, map, "HideListObj");
			enter.transform.localPosition = page;
			Switch(enter, levelMapPanel, stageLoadingPanel);
			Msg(enter, enter, "SwitchPanel");
			display.objectList[i] = BuildTree(pages, i, page, mangoLabel);
		}
		// Only glacier and forest get locks. Lock places them on pages 1 and 2, the same x offsets
		// as their level buttons.
		display.level2Lock = Lock("GlacierLock", pages, 1);
		display.level3Lock = Lock("ForestLock", pages, 2);

		// The loading panel carries its own switch to the stage panel, and WaitOpenStage holds
		// both that switch and the stage panel.
		UIPanelBotton loaded = Switch(stageLoadingPanel.gameObject, stageLoadingPanel, stagePanel);
		WaitOpenStage wait = stageLoadingPanel.gameObject.AddComponent<WaitOpenStage>();
		wait.StagePanelObject = stagePanel;
		wait.myButton = loaded;
	}

	static IsLocked Lock(string name, GameObject parent, int level)
	{
		UISprite sprite = Sprite(name, parent, "level_lock");
		sprite.transform.localPosition = new Vector3(1023 * level, 0, 0);
		// The lock's scale tween runs from full size down to zero.
		Scale(sprite.gameObject, Vector3.one, Vector3.zero);
		IsLocked locked = sprite.gameObject.AddComponent<IsLocked>();
		locked.usedGameData = gameData;
		locked.levelName = levelNames[level];
		return locked;
	}

	// A level's mango tree: the harvest button, its label and seven mangos flying to the counter.
	static GameObject BuildTree(GameObject parent, int index, Vector3 page, UILabel mangoLabel)
	{
		string level = Cap(levelNames[index]);
		// The tree stands 300 right and 100 up from its page's origin; for forest that is (2346,
		// 100, 0).
		GameObject go = Obj(level + "Tree", parent, page + new Vector3(300, 100, 0));
		ActiveMangoReward tree = go.AddComponent<ActiveMangoReward>();
		tree._selectLevelName = (ActiveMangoReward.SelectedLevelName)index;
		tree.usedGameData = gameData;
		tree.addMangoSound = Clip("addMango");
		tree.controlGetTreeObj = Button(level + "TreeHarvest", go, go, "OnGetMangos");
		// The harvest button starts hidden.
		tree.controlGetTreeObj.SetActive(false);
		tree.addMangoOverEffect = Particle(level + "TreeEffect", go);
		tree.treeInfoLabel = Label(level + "TreeInfo", go);
		// All three trees write to the one mango label on the map.
		tree.mangoCountLabel = mangoLabel;
		tree.mangos = new MangoMoveToCounter[7];
		for (int i = 0; i < 7; i++)
		{
			// The mangos sit 20 apart at y 40, from x -60 for i 0 to x 60 for i 6. Each one moves
			// from its place to (-400, 250).
			Vector3 place = new Vector3(-60 + 20 * i, 40, 0);
			GameObject mango = Obj(level + "Mango" + (i + 1), go, place, false);
			Sprite(mango, "mango");
			Move(mango, place, new Vector3(-400, 250, 0));
			tree.mangos[i] = mango.AddComponent<MangoMoveToCounter>();
		}
		return go;
	}

	static void BuildStagePanel()
	{
		GameObject stage = stagePanel.gameObject;
		SmallGamePrepare prepare = stage.AddComponent<SmallGamePrepare>();
		prepare.usedGameData = gameData;
		prepare.thisTweenPosition = Move(stage, new Vector3(0, -50, 0), Vector3.zero);
		prepare.levelNameShow = Label("StageTitle", stage);
		GameObject back = Button("StageBackButton", stage);
		Switch(back, stagePanel, levelMapPanel);
		Msg(back, back, "SwitchPanel");
		Msg(back, levelMapPanel.gameObject, "ShowListObj");
		// The Escape setting for the back button is handed to the level map's display control,
		// which is found by the panel's object name.
		Get<SelectLevelDisplayControl>("LevelMapPanel").selectSmallLevelEscapeSet = Escape(stage, back, "OnClick");

		var stars = new SmallGameSelect_starSet[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject button = Button("Star" + (i + 1), stage);
			Sprite(button, "star_locked");
			stars[i] = button.AddComponent<SmallGameSelect_starSet>();
			stars[i].usedGameData = gameData;
			stars[i].starSprite = Sprite("Star" + (i + 1) + "Sprite", button, "star");
			stars[i].lockedSprite = "star_locked";
			stars[i].availableSprite = "star_available";
			stars[i].availableSetlectedSprite = "star_selected";
			stars[i].thisButtonLevel = i + 1;
			stars[i].infoBoard = infoBoard;
			stars[i].smallGamePreparePanel = prepare;
			Msg(button, button, "OnThisClick");
		}
		for (int i = 0; i < 3; i++)
		{
			// Each star links to the other two: star 1 gets stars 2 and 3, star 2 gets 3 and 1,
			// and star 3 gets 1 and 2.
			stars[i].other1 = stars[(i + 1) % 3];
			stars[i].other2 = stars[(i + 2) % 3];
		}

		// There are twenty stage buttons numbered 1 to 20, all tagged SmallGameSelect. Each click
		// also sends SetMethod to hero choice, as the Start shortcut does.
		for (int n = 1; n <= 20; n++)
		{
			GameObject button = Button("Stage" + n, stage);
			button.tag = "SmallGameSelect";
			Sprite(button, "stage_locked");
			SmallGameSelect select = button.AddComponent<SmallGameSelect>();
			select.usedGameData = gameData;
			select.screenInfoBoard = infoBoard;
			select.numberLabel = Label("Stage" + n + "Number", button, n.ToString());
			select.buttonNumber = n;
			select.state1Sprite = "stage_easy";
			select.state2Sprite = "stage_expert";
			select.state3Sprite = "stage_master";
			select.stateLocked = "stage_locked";
			select.uibutton = Switch(button, stagePanel, heroPanel);
			Msg(button, button, "OnThisClick");
			Msg(button, heroPanel.gameObject, "SetMethod");
		}
	}
}
