// Level 1, the shop: the prices (GameCostList) and BuyControl, hero choice with its info bar,
// prop choice with the fight button, and the mango store (Google Play and Alipay).
using UnityEngine;

public static partial class Scene
{
	static readonly string[] heroNames = { "fighter", "rabbi", "blackcoat" };

	/// <summary>
	/// Find and Get look objects up by name, so the summary buttons and the "LightingPropButton"
	/// and "SummaryHelpPanel" objects must be built before this runs; Get returns null when no
	/// object has that name. Nothing built here is active until Build activates every pending root
	/// after the whole level is built.
	/// </summary>
	static void BuildShop()
	{
		GameObject buyObject = Obj("BuyControl", ui);
		GameCostList costs = buyObject.AddComponent<GameCostList>();
		// Upgrade prices are indexed by the hero's max level, 0 to 8.
		costs.tankUpdateCost = new[] { 0, 100, 200, 400, 800, 1600, 3200, 6400, 12800 };
		// The rows belong to the three heroes: tank to the fighter, fs to the rabbi and ms to the
		// blackcoat, the same pairing Hero uses for its data assets. After index 0, each row
		// doubles at every step: a rabbi at max level 3 upgrades for fsUpdateCost[3] = 480.
		costs.fsUpdateCost = new[] { 0, 120, 240, 480, 960, 1920, 3840, 7680, 15360 };
		costs.msUpdateCost = new[] { 0, 150, 300, 600, 1200, 2400, 4800, 9600, 19200 };
		// There are three entries, as many as heroNames. The first is 0, and a new player already
		// has the fighter unlocked (CreatNewPreference).
		costs.heroUnlockCost = new[] { 0, 500, 1000 };
		// There are nine prices in MangoHeroPreference's prop order: lighting 50, shovel 50, snow
		// 80, mangoFall 60, quake 80, level2 100, secret 120, level3 150, bellow 100.
		costs.propCost = new[] { 50, 50, 80, 60, 80, 100, 120, 150, 100 };
		costs.heroSlotCost = 300;
		costs.propSlotCost = 300;
		costs.propUnlockCost = 200;
		BuyControl buy = buyObject.AddComponent<BuyControl>();
		buy.buyInfoControl = confirm;
		buy.gameCostList = costs;
		buy.usedGameData = gameData;
		buy.screenInfoBorad = infoBoard;
		buy.propButton = Get<PropButton>("LightingPropButton");
		buy.summaryPropPanel = Get<SummaryPropPanel>("SummaryHelpPanel");
		// Each summary buy button is wired to the matching BuyControl method by name: a prop
		// "lighting" gives button "SummaryBuyLighting" sending "BuyLighting".
		foreach (string prop in PropSelect_Slot.propNames)
			Msg(Find("SummaryBuy" + Cap(prop)), buyObject, "Buy" + Cap(prop));

		BuildHeroPanel(buy, costs);
		BuildPropPanel(buy, costs);
		BuildStore();
	}

	static void BuildHeroPanel(BuyControl buy, GameCostList costs)
	{
		GameObject panel = heroPanel.gameObject;
		ParticleSystem particle = Particle("HeroUnlockParticle", panel);
		RandomInCricle circle = Circle("HeroUnlockCircle", panel);
		AudioClip sound = Clip("unlock");

		// The back button does two things: it swaps heroPanel for stagePanel, and it sends
		// SetMethod to stagePanel so that panel can claim the back key.
		GameObject back = Button("HeroBackButton", panel);
		Switch(back, heroPanel, stagePanel);
		Msg(back, back, "SwitchPanel");
		Msg(back, stagePanel.gameObject, "SetMethod");
		// The back key reaches this panel's EscapeSet only once some button sends SetMethod to the
		// panel. The Next button does the same for the prop panel.
		Escape(panel, back, "OnClick");

		// The info bar: the hero's level and the upgrade or unlock button, which sends to BuyControl.
		GameObject barObject = Obj("HeroInfoBar", panel);
		HeroInfoBar bar = barObject.AddComponent<HeroInfoBar>();
		// The info bar carries its own EscapeSet, which points at the same back button.
		Escape(barObject, back, "OnClick");
		bar.usedGameData = gameData;
		bar.costList = costs;
		bar.heroInfoLabel = Label("HeroInfoLabel", barObject);
		bar.heroTypeLabel = Label("HeroTypeLabel", barObject);
		bar.heroUpdateInfoLabel = Label("HeroUpdateInfoLabel", barObject);
		bar.heroCostLabel = Label("HeroCostLabel", barObject);
		bar.heroSprite = Sprite("HeroInfoSprite", barObject, "");
		bar.runButton = Button("HeroInfoRunButton", barObject, buy.gameObject, "");
		bar.buttonLabel = Label("HeroInfoButtonLabel", bar.runButton);
		bar.mangoSprite = Sprite("HeroInfoMango", barObject, "mango");
		// Each list has eight names, one per hero level: HeroSprites("zs") runs from
		// "level_btn_zsl1_1" to "level_btn_zsl8_1".
		bar.tankSpriteName = HeroSprites("zs");
		bar.fsSpriteName = HeroSprites("fs");
		bar.msSpriteName = HeroSprites("ms");
		// One particle, circle and sound are shared by the bar, the three hero slots and the three
		// store slots.
		bar.unlockEffectParticle = new[] { particle };
		bar.randInCircle = circle;
		bar.unlockSound = sound;
		buy.heroInfoBar = bar;

		var slots = new HeroSelect_HeroSlot[3];
		var stores = new HeroSelect_HeroStoreSlot[3];
		// The Next button is made before the slots because each slot keeps a reference to it.
		GameObject next = Button("HeroNextButton", panel);
		for (int i = 0; i < 3; i++)
		{
			GameObject button = Button("HeroSlot" + i, panel);
			slots[i] = button.AddComponent<HeroSelect_HeroSlot>();
			slots[i].slotNumber = i;
			slots[i].buyControl = buy;
			slots[i]._nextPanelButton = next;
			slots[i]._infoBoard = infoBoard;
			slots[i].uiSprite = Sprite(button, "");
			// Every slot starts BLANK. When a store slot's OnEnable finds a preset hero that has
			// no slot yet, it places that hero in the first blank one.
			slots[i].thisSlot = HeroSelect_HeroSlot.heroSlotState.BLANK;
			slots[i].usedGameData = gameData;
			slots[i].unlockEffectParticle = particle;
			slots[i].randInCircle = circle;
			slots[i].unlockSound = sound;
			Msg(button, button, "OnThisClick");
		}
		for (int i = 0; i < 3; i++)
		{
			// Naming follows heroNames, so i = 1 makes "RabbiStoreSlot".
			GameObject button = Button(Cap(heroNames[i]) + "StoreSlot", panel);
			stores[i] = button.AddComponent<HeroSelect_HeroStoreSlot>();
			// Store slots follow heroNames order, and HeroSelect_HeroStoreSlot reads its hero's
			// index back as thisHero - 2.
			stores[i].thisHero = HeroSelect_HeroSlot.heroSlotState.FIGHTER + i;
			stores[i].uiSprite = Sprite(button, "");
			stores[i].usedGameData = gameData;
			stores[i].heroInfoBar = bar;
			stores[i].heroSlots = slots;
			stores[i].unlockEffectParticle = particle;
			stores[i].randInCircle = circle;
			stores[i].unlockSound = sound;
			Msg(button, button, "OnThisClick");
		}
		// The hero slots are built before the store slots, so the links back to the store slots
		// can only be set in this third loop.
		foreach (HeroSelect_HeroSlot slot in slots)
		{
			slot.fighterStoreSlot = stores[0];
			slot.rabbiStoreSlot = stores[1];
			slot.blackcoatStoreSlot = stores[2];
		}
		buy.unlockMsStoreSlot = stores[2];

		// Next: only with a hero chosen (HeroSelect_HeroSlot.RunNextPanel), on to prop choice.
		Switch(next, heroPanel, propPanel);
		// RunNextPanel is sent to the first slot only.
		Msg(next, slots[0].gameObject, "RunNextPanel");
		Msg(next, propPanel.gameObject, "SetMethod");
	}

	static string[] HeroSprites(string hero)
	{
		var names = new string[8];
		for (int i = 0; i < 8; i++) names[i] = "level_btn_" + hero + "l" + (i + 1) + "_1";
		return names;
	}

	static void BuildPropPanel(BuyControl buy, GameCostList costs)
	{
		GameObject panel = propPanel.gameObject;
		ParticleSystem particle = Particle("PropUnlockParticle", panel);
		RandomInCricle circle = Circle("PropUnlockCircle", panel);
		AudioClip sound = Clip("unlock");

		GameObject back = Button("PropBackButton", panel);
		Switch(back, propPanel, heroPanel);
		back.AddComponent<PrepareFight>();
		Msg(back, back, "swichPanel");
		Msg(back, heroPanel.gameObject, "SetMethod");
		Escape(panel, back, "OnClick");

		// All nine store slots share this single info label, cost label and run button.
		UILabel infoLabel = Label("PropInfoLabel", panel);
		UILabel costLabel = Label("PropCostLabel", panel);
		GameObject run = Button("PropInfoRunButton", panel, buy.gameObject, "");
		UILabel runLabel = Label("PropInfoButtonLabel", run);

		var slots = new PropSelect_Slot[3];
		// The slots keep this array while it is still empty. It is filled by the loop below, and
		// the slots see those entries because they hold the same array.
		var stores = new PropSelect_Store[9];
		for (int i = 0; i < 3; i++)
		{
			GameObject button = Button("PropSlot" + i, panel);
			slots[i] = button.AddComponent<PropSelect_Slot>();
			slots[i].slotNumber = i;
			slots[i].buyControl = buy;
			slots[i].uiSprite = Sprite(button, "");
			slots[i].countLabel = Label("PropSlot" + i + "Count", button);
			slots[i]._thisSlotState = PropSelect_Slot.PropSlotState.BLANK;
			slots[i].usedGameData = gameData;
			slots[i].propStoreSlots = stores;
			slots[i].unlockEffectParticle = particle;
			slots[i].randInCircle = circle;
			slots[i].unlockSound = sound;
			Msg(button, button, "OnThisClick");
		}
		for (int i = 0; i < 9; i++)
		{
			string prop = Cap(PropSelect_Slot.propNames[i]);
			GameObject button = Button(prop + "StoreSlot", panel);
			PropSelect_Store store = stores[i] = button.AddComponent<PropSelect_Store>();
			// The prop is LIGHTING + i, so index i matches propNames[i].
			store.thisProp = PropSelect_Slot.PropSlotState.LIGHTING + i;
			store.uiSprite = Sprite(button, "");
			store.countLabel = Label(prop + "StoreCount", button);
			store.usedGameData = gameData;
			store.costList = costs;
			store.propSlots = slots;
			store.propInfoLabel = infoLabel;
			store.propCostLabel = costLabel;
			store.buttonLabel = runLabel;
			store.runButton = run;
			store.unlockEffectParticle = particle;
			store.randInCircle = circle;
			store.unlockSound = sound;
			Msg(button, button, "OnThisClick");
		}
		buy.usedPropSlot = slots;
		// Indices 0 to 8 follow the same prop order as the price list: lighting first, bellow
		// last.
		buy.lightingStoreSlot = stores[0];
		buy.shovelStoreSlot = stores[1];
		buy.snowStoreSlot = stores[2];
		buy.mangoFallStoreSlot = stores[3];
		buy.quakeStoreSlot = stores[4];
		buy.level2StoreSlot = stores[5];
		buy.secretStoreSlot = stores[6];
		buy.level3StoreSlot = stores[7];
		buy.bellowStoreSlot = stores[8];

		// Fight: PowerLimit spends one stamina, then switches this button's panels to the play field.
		GameObject fight = Button("FightButton", panel, gameData.gameObject, "RunGame");
		Switch(fight, propPanel, playPanel);
		// Fight gets its own EscapeSet, and the SetMethod it sends to itself on the next line
		// points the back key at the "PlayMenuButton" object's OnClick.
		Escape(fight, Find("PlayMenuButton"), "OnClick");
		Msg(fight, fight, "SetMethod");
		Label("PropPowerLabel", panel);
		StoreEntry(Button("PropBuyMangoButton", panel), propPanel);
	}

	static void BuildStore()
	{
		GameObject panel = storePanel.gameObject;
		StoreFunction store = panel.AddComponent<StoreFunction>();
		store.usedGameData = gameData;
		store.sib = infoBoard;
		// The success board starts inactive, and its close button sends CloseSuccedBuyInfo to the
		// store panel.
		store.succedBuyInfoBoard = Obj("SuccedBuyInfoBoard", panel, false);
		store.succedBuyInfoLabel = Label("SuccedBuyInfoLabel", store.succedBuyInfoBoard);
		Button("SuccedBuyCloseButton", store.succedBuyInfoBoard, panel, "CloseSuccedBuyInfo");

		// Back: to the panel the store was opened from (StroePanelControl sets it).
		GameObject back = storeBack.gameObject;
		Msg(back, back, "SwitchPanel");
		Msg(back, startPanel.gameObject, "StartPanelInProg");
		Msg(back, propPanel.gameObject, "SetMethod");
		Escape(panel, back, "OnClick");

		sample_pay_mm pay = Obj("PayMM", ui).AddComponent<sample_pay_mm>();
		pay.storeFunction = store;
		pay.productLabels = new UILabel[4];
		store.PayMM = pay;
		var prices = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Buttons and messages pair by index: i = 2 makes "Price3", which sends "BuyC" ('A' +
			// 2) to the panel.
			prices[i] = Button("Price" + (i + 1), panel, panel, "Buy" + (char)('A' + i));
			pay.productLabels[i] = Label("Price" + (i + 1) + "Label", prices[i]);
		}
		store.price1 = prices[0];
		store.price2 = prices[1];
		store.price3 = prices[2];
		store.price4 = prices[3];

		ZFB alipay = Obj("ZFB", ui).AddComponent<ZFB>();
		alipay.blackBoard = Sprite("ZFBBlackBoard", alipay.gameObject, "black");
		// The black board's sprite starts disabled.
		alipay.blackBoard.enabled = false;
		alipay.sf = store;

		// The store's parts slide in one after another.
		StoreTweenControl tweens = panel.AddComponent<StoreTweenControl>();
		// Eight parts slide in, in this order: title, icon, four prices, board, back button.
		GameObject[] parts = { Label("StoreTitle", panel, "Mango Store").gameObject, Sprite("StoreMangoIcon", panel, "mango").gameObject,
			prices[0], prices[1], prices[2], prices[3], Sprite("StoreBoard", panel, "store_board").gameObject, back };
		tweens.tweenList = new TweenPosition[parts.Length];
		tweens.delayTime = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			// The parts stack 50 units apart, from y 200 for the title down to y -150 for the back
			// button.
			Vector3 place = new Vector3(0, 200 - 50 * i, 0);
			parts[i].transform.localPosition = place;
			// Each part starts 1024 units to the right of its place and slides home in 0.3 s. The
			// delays grow by 0.05 s a part, so the back button starts 0.35 s after the title.
			tweens.tweenList[i] = Move(parts[i], place + new Vector3(1024, 0, 0), place, 0.3f);
			tweens.delayTime[i] = 0.05f * i;
		}
	}
}
