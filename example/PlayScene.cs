// Level 1, the play field: OnPlayData on the play panel, the touch board, the hero templates and
// their pools, the boss bodies, the bellow and ice pools, the summary and the story board.
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// play is set at the top of BuildPlay and read by Animated, HeroTemplate, BuildTouchboard,
	/// BuildSummary and BuildStory, so all of them must run after it.
	/// </summary>
	static OnPlayData play;
	/// <summary>
	/// animations has to be set before Animated runs, which it does through Body and Effect in the
	/// hero templates and the instead hero.
	/// </summary>
	static AnimationSpriteList animations;

	/// <summary>
	/// Index 0 to 2 picks a hero's tag, template, atlas frame prefix, button name and Select
	/// method. BuildInstead uses index 0.
	/// </summary>
	static readonly string[] heroTags = { "fighter", "rabbi", "blackCoat" };

	static void BuildPlay()
	{
		GameObject panel = playPanel.gameObject;
		play = panel.AddComponent<OnPlayData>();
		play.usedGameData = gameData;
		play.levelUp = Clip("levelUp");
		play.awardsMangoCount = 50;
		// FitToScreen goes on the background sprite itself.
		Sprite("PlayBackground", panel, "play_bg").gameObject.AddComponent<FitToScreen>();

		// Every frame name the play animations use, in one atlas.
		GameObject anim = Obj("HeroAnimations", panel);
		UIAtlas atlas = anim.AddComponent<UIAtlas>();
		// 3 heroes × 8 levels × 3 actions × 4 frames give 288 entries, plus 8 for the two effects,
		// so 296 in all. One example is level_rabbi5_skill_02.
		foreach (string hero in heroTags)
			for (int level = 1; level <= 8; level++)
				foreach (string action in new[] { "standing", "attack", "skill" })
					AddFrames(atlas, "level_" + hero + level + "_" + action + "_");
		AddFrames(atlas, "effect_levelup_");
		AddFrames(atlas, "effect_cure_");
		animations = anim.AddComponent<AnimationSpriteList>();
		animations.atlas = atlas;

		// The menu button is given two targets: ReturnMenu on the play panel and StartPanelInProg
		// on the start panel. The summary's menu button uses the same pair.
		GameObject menu = Button("PlayMenuButton", panel, panel, "ReturnMenu", startPanel.gameObject, "StartPanelInProg");
		play.menuButton = Switch(menu, playPanel, startPanel);
		play.heroButtons = new GameObject[3];
		for (int i = 0; i < 3; i++)
			play.heroButtons[i] = Button(Cap(heroTags[i]) + "Button", panel, panel, "Select" + Cap(heroTags[i]));
		Button("BellowButton", panel, panel, "Bellow");
		GameObject propButton = Button("LightingPropButton", panel);
		PropButton prop = propButton.AddComponent<PropButton>();
		prop.usedGameData = gameData;
		prop.usedOnPlayData = play;
		prop.propName = "lighting";
		prop.countLabel = Label("LightingPropCount", propButton);

		GameObject field = Obj("Field", panel);
		// The touchboard and the instead hero are built before the templates, which keep
		// references to both.
		TouchboardScript board = BuildTouchboard(panel, field);
		HeroInstead instead = BuildInstead(field);
		// Each hero gets four clones. The templates sit under field, which Pool takes as the
		// clones' parent.
		play.fighterPool = Pool("FighterPool", panel, HeroTemplate("FighterTemplate", field, 0, board, instead), 4);
		play.rabbiPool = Pool("RabbiPool", panel, HeroTemplate("RabbiTemplate", field, 1, board, instead), 4);
		play.blackCoatPool = Pool("BlackCoatPool", panel, HeroTemplate("BlackCoatTemplate", field, 2, board, instead), 4);

		GameObject bellow = Obj("BellowTemplate", field, false);
		// The bellow opens by scaling from zero to full size in 0.3 s.
		bellow.AddComponent<BellowEffect>().openScale = Scale(bellow, Vector3.zero, Vector3.one, 0.3f);
		Sprite(bellow, "bellow");
		play.bellowPool = Pool("BellowPool", panel, bellow, 3);
		GameObject ice = Obj("IceTemplate", field, false);
		SnowIce snowIce = ice.AddComponent<SnowIce>();
		// snowIce changes this one sprite between the names ice and ice_broken.
		snowIce.iceSprite = Sprite(ice, "ice");
		snowIce.iceSpriteName = "ice";
		snowIce.brokenSpriteName = "ice_broken";
		play.icePool = Pool("IcePool", panel, ice, 3);

		// Boss bodies: one pool per boss level, each switching its body with the map level.
		GameObject bosses = Obj("BossField", panel);
		BodyPoolManager bodies = Obj("BodyPoolManager", panel).AddComponent<BodyPoolManager>();
		// bossTransform is indexed by boss level minus one, and each pool's bodyObjList by map in
		// levelNames order. For example, bossTransform[1].bodyObjList[2] is Boss2 on forest, with
		// sprite boss2_forest.
		bodies.bossTransform = new GameObjectPool[3];
		for (int level = 1; level <= 3; level++)
		{
			SwitchBodyPool pool = Obj("BossPool" + level, panel).AddComponent<SwitchBodyPool>();
			pool.usedOnPlayData = play;
			// Each pool holds two bodies, and three levels times three maps make nine bodies, all
			// tagged StoneMan.
			pool.ObjectCount = 2;
			pool.bodyObjList = new GameObject[3];
			for (int map = 0; map < 3; map++)
			{
				GameObject body = Obj("Boss" + level + Cap(levelNames[map]), bosses, false);
				body.tag = "StoneMan";
				Sprite(body, "boss" + level + "_" + levelNames[map]);
				StoneMan man = body.AddComponent<StoneMan>();
				man.bloodSlider = Obj("Blood", body).AddComponent<UISlider>();
				man.level = level;
				pool.bodyObjList[map] = body;
			}
			bodies.bossTransform[level - 1] = pool;
		}

		play.summaryDisplay = BuildSummary(panel);
		BuildStory();
	}

	static void AddFrames(UIAtlas atlas, string prefix)
	{
		// Adds the frames prefix00 to prefix03. Body's level_…1_standing_ prefix and Effect's
		// prefix00 sprite both rely on these exact names.
		for (int i = 0; i < 4; i++) atlas.spriteList.Add(new UIAtlas.Sprite { name = prefix + i.ToString("00") });
	}

	/// <summary>
	/// The pool's parent is the template's own parent, so a template must already sit under its
	/// parent when it is pooled.
	/// </summary>
	static GameObjectPool Pool(string name, GameObject parent, GameObject template, int count)
	{
		GameObjectPool pool = Obj(name, parent).AddComponent<GameObjectPool>();
		pool.backupObje = template;
		pool.poolParent = template.transform.parent;
		pool.ObjectCount = count;
		return pool;
	}

	// A sprite animation: the first frames of prefix, looping or once.
	static UISpriteAnimationExtend Animated(GameObject go, string prefix, bool loop)
	{
		UISpriteAnimationExtend a = go.AddComponent<UISpriteAnimationExtend>();
		a.usedOnPlayData = play;
		a.usedList = animations;
		a.defaultNamePrefix = prefix;
		a.mLoop = loop;
		return a;
	}

	static SpriteAniPlay Body(GameObject parent, string name, string heroTag)
	{
		GameObject body = Obj(name, parent);
		// Every body starts on its hero's level 1 standing loop.
		SpriteAniPlay ani = body.AddComponent<SpriteAniPlay>();
		ani.heroName = heroTag;
		ani.aniExtend = Animated(body, "level_" + heroTag + "1_standing_", true);
		return ani;
	}

	static EffectAnimationControl Effect(GameObject parent, string name, string prefix)
	{
		GameObject go = Obj(name, parent);
		EffectAnimationControl effect = go.AddComponent<EffectAnimationControl>();
		effect.effectSprite = Sprite(go, prefix + "00");
		// The effect sprite starts disabled on its first frame, and its animation plays once.
		effect.effectSprite.enabled = false;
		effect.effectAnimation = Animated(go, prefix, false);
		return effect;
	}

	// One hero as the pools clone it (tag fighter, rabbi or blackCoat) with its effects.
	static GameObject HeroTemplate(string name, GameObject field, int index, TouchboardScript board, HeroInstead instead)
	{
		// The template is created with false and tagged from heroTags, so the pools clone a tagged
		// hero.
		GameObject go = Obj(name, field, false);
		go.tag = heroTags[index];
		go.AddComponent<Collider>();
		Hero hero = go.AddComponent<Hero>();
		hero.usedOnPlayData = play;
		hero.touchBoard = board;
		hero.insteadHero = instead;
		hero.creatDownPos = Tween<TweenPosition>(go, 0.3f);
		hero.bloodSlider = Obj("Blood", go).AddComponent<UISlider>();
		hero.heroUpLightSprite = Sprite("UpLight", go, "hero_uplight").gameObject;
		hero.heroUpLightSprite.SetActive(false);
		hero.heroBeHitSprite = Sprite("BeHit", go, "hero_behit");
		hero.heroBeHittedAlpha = Tween<TweenAlpha>(hero.heroBeHitSprite.gameObject, 0.2f);
		hero.heroBeHittedScale = Tween<TweenScale>(hero.heroBeHitSprite.gameObject, 0.2f);
		hero.heroMaxInfoSprite = Sprite("MaxInfo", go, "hero_max");
		hero.heroLevelUpEffectSprite = Effect(go, "LevelUpEffect", "effect_levelup_");
		hero.aniPlay = Body(go, "Body", heroTags[index]);
		// The body's scale tween runs from 1 to 1.2 in x and y.
		hero.heroScale = Scale(hero.aniPlay.gameObject, Vector3.one, new Vector3(1.2f, 1.2f, 1));
		hero.heroLevelUpWordSprite = Sprite("LevelUpWord", go, "hero_levelup");
		hero.heroLevelUpWordAlpha = Tween<TweenAlpha>(hero.heroLevelUpWordSprite.gameObject, 0.7f);
		// The level-up word rises 40 units and fades over 0.7 s. The damage label below rises the
		// same distance in the same time.
		hero.heroLevelUpWordPosition = Move(hero.heroLevelUpWordSprite.gameObject, Vector3.zero, new Vector3(0, 40, 0), 0.7f);
		hero.heroLevelUpWordLabel = Label("LevelUpWordLabel", go);
		hero.heroCureEffect = Effect(go, "CureEffect", "effect_cure_");
		hero.heroEffectDamageLabel = Label("Damage", go);
		hero.heroEffectDamagePosition = Move(hero.heroEffectDamageLabel.gameObject, Vector3.zero, new Vector3(0, 40, 0), 0.7f);
		hero.showMissLabel = Label("Miss", go, "Miss").gameObject;
		// A prefab keeps the hit, max, level-up word and miss marks hidden until they are used.
		hero.heroBeHitSprite.enabled = hero.heroMaxInfoSprite.enabled = hero.heroLevelUpWordSprite.enabled = false;
		hero.showMissLabel.SetActive(false);
		return go;
	}

	static HeroInstead BuildInstead(GameObject field)
	{
		GameObject go = Obj("HeroInstead", field, false);
		HeroInstead instead = go.AddComponent<HeroInstead>();
		instead.heroUpLightSprite = Sprite("InsteadUpLight", go, "hero_uplight").gameObject;
		// The instead body starts on the fighter's frames.
		instead.spriteAniPlay = Body(go, "InsteadBody", heroTags[0]);
		instead.heroScale = Scale(instead.spriteAniPlay.gameObject, Vector3.one, new Vector3(1.2f, 1.2f, 1));
		return instead;
	}

	static TouchboardScript BuildTouchboard(GameObject panel, GameObject field)
	{
		GameObject go = Obj("Touchboard", panel);
		go.AddComponent<Collider>();
		TouchboardScript board = go.AddComponent<TouchboardScript>();
		board.usedOnPlayData = play;
		// While the story is on (a new user), only the tutorial's cell (3, 2) takes a touch.
		board.enableTouch = new Rect(432, 206, 100, 90);
		GameObject range = Obj("StatusRangePanel", field, false);
		board.StatusRangePanelObj = range;
		board.StatusRangePanelAlpha = Tween<TweenAlpha>(range, 0.3f);
		// Twenty cover markers and twenty attack markers are made in matching order.
		board.StatusCover = new Transform[20];
		board.StatusAttack = new Transform[20];
		for (int i = 0; i < 20; i++)
		{
			board.StatusCover[i] = Sprite("StatusCover" + i, range, "status_cover").transform;
			board.StatusAttack[i] = Sprite("StatusAttack" + i, range, "status_attack").transform;
		}
		board.UnvaliableCursor = Sprite("UnavailableCursor", field, "status_unavailable").transform;
		board.WillPlaceHero = Sprite("WillPlaceHero", field, "");
		board.locater = Sprite("Locater", field, "locater").gameObject;
		return board;
	}

	static SummaryDisplayPanel BuildSummary(GameObject panel)
	{
		// The summary starts 3000 units below the view, at z -55.
		GameObject go = Obj("SummaryPanel", panel, new Vector3(0, -3000, -55));
		SummaryDisplayPanel s = go.AddComponent<SummaryDisplayPanel>();
		s.usedOnPlayData = play;
		s.bannerSprite = Sprite("SummaryBanner", go, "");
		s.vectoryBanner = "summary_banner_win";
		s.loseBanner = "summary_banner_lose";
		s.emiratesSprite = Sprite("SummaryEmirates", go, "");
		s.vectoryEmirates = "summary_emirate_win";
		s.loseEmirates = "summary_emirate_lose";
		// The emblem slides in from x -600, and the ground rises from y -400 to -200.
		s.emiratesTweenPos = Move(s.emiratesSprite.gameObject, new Vector3(-600, 0, 0), Vector3.zero);
		s.groundSprite = Sprite("SummaryGround", go, "");
		s.vectoryGround = "summary_ground_win";
		s.loseGround = "summary_ground_lose";
		s.groundTweenPos = Move(s.groundSprite.gameObject, new Vector3(0, -400, 0), new Vector3(0, -200, 0));
		s.passedTimeLabel = Label("SummaryTime", go);
		s.killedBossLabel = Label("SummaryKilled", go);
		s.deadHeroLabel = Label("SummaryDead", go);
		s.titleLabel = Label("SummaryTitle", go);
		s.summaryText = Label("SummaryText", go);
		GameObject first = Button("SummaryMenuButton", go, panel, "ReturnMenu", startPanel.gameObject, "StartPanelInProg");
		s.buttonScale1 = Scale(first, Vector3.zero, Vector3.one, 0.3f);
		GameObject second = Button("SummarySecondButton", go);
		s.secondButtonMethod = Msg(second, panel, "");
		s.secondButtonLabel = Label("SummarySecondLabel", second);
		s.buttonScale2 = Scale(second, Vector3.zero, Vector3.one, 0.3f);
		s.vectoryAwardsPanel = Obj("SummaryAwardsPanel", go, false);
		GameObject box = Obj("MangoBox", s.vectoryAwardsPanel, false);
		Scale(box, Vector3.zero, Vector3.one, 0.3f);
		s.mangoBox = box.AddComponent<LightMangoBox>();
		s.mangoBox.countLabel = Label("MangoBoxCount", box);
		s.soundClipVictory = Clip("victory");
		s.soundClipLose = Clip("lose");

		// After a loss the help panel offers the props, with their owned counts.
		s.loseHelpPanel = Obj("SummaryHelpPanel", go, false);
		SummaryPropPanel props = s.loseHelpPanel.AddComponent<SummaryPropPanel>();
		props.usedGameData = gameData;
		props.propNames = PropSelect_Slot.propNames;
		// There is one count label per prop name, so the labels follow PropSelect_Slot.propNames
		// in length and order.
		props.countLabels = new UILabel[props.propNames.Length];
		for (int i = 0; i < props.propNames.Length; i++)
		{
			string prop = Cap(props.propNames[i]);
			GameObject buy = Button("SummaryBuy" + prop, s.loseHelpPanel);
			props.countLabels[i] = Label("Summary" + prop + "Count", buy);
		}
		return s;
	}

	static void BuildStory()
	{
		// The story board hangs under the UI root, not under the play panel.
		GameObject go = Obj("StoryBoard", ui);
		StoryBoard story = go.AddComponent<StoryBoard>();
		story.boardObj = Obj("StoryBoardPanel", go, false);
		story.talkerSprite = Sprite("StoryTalker", story.boardObj, "");
		story.talkLabel = Label("StoryText", story.boardObj);
		Button("StoryCloseButton", story.boardObj, go, "CloseStory");
		// BuildStory has to run after play is set, which is why BuildPlay calls it last.
		play.storyBoard = story;
		play.talkContent = Obj("TalkContent", ui).AddComponent<TalkContent>();
	}
}
