// Level 1's services and helpers (social, operations platform, analytics, texture memory, cameras,
// screen helpers, the inventory example), and level 0, the debug panel.
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// BuildGame calls this after its other builders. It reads the ui root and the confirm dialog
	/// that BuildGame made earlier. The share button's parent is looked up by the name
	/// SummaryPanel, which only exists once BuildPlay has built the summary, so this call has to
	/// stay after BuildPlay.
	/// </summary>
	static void BuildExtras()
	{
		// Facebook keeps itself across level loads (SocialScript), so it is a root of its own.
		GameObject facebook = Root("FacebookButton");
		facebook.AddComponent<Collider>();
		facebook.AddComponent<SocialScript>();
		FacebookShare share = facebook.AddComponent<FacebookShare>();
		// confirm is already set here because BuildGame creates the dialog before it calls
		// BuildExtras.
		share.infoControl = confirm;
		// The share button sends ShareToFacebook to the Facebook root, the object that carries
		// SocialScript and FacebookShare.
		share.fbButton = Button("FacebookShareButton", Find("SummaryPanel"), facebook, "ShareToFacebook");

		MilatoDATA platform = Obj("MilatoDATA", ui).AddComponent<MilatoDATA>();
		platform.registerPanel = Obj("RegisterPanel", ui, false);
		platform.nameInput = Obj("RegisterName", platform.registerPanel).AddComponent<UIInput>();
		platform.passInput = Obj("RegisterPassword", platform.registerPanel).AddComponent<UIInput>();
		platform.infoLabel = Label("RegisterInfo", platform.registerPanel);
		// The register button sends Doregister to the MilatoDATA object, whose panel, inputs and
		// info label are set just above.
		Sprite(Button("RegisterButton", platform.registerPanel, platform.gameObject, "Doregister"), "btn_register");

		Obj("TalkingData", ui).AddComponent<TalkingDataAnylizse>();
		Obj("BackEvent", ui).AddComponent<BackEvent>();
		ParticleTest particles = Obj("ParticleTest", ui).AddComponent<ParticleTest>();
		particles.ps = particles.gameObject.AddComponent<ParticleSystem>();
		ui.AddComponent<EnglishFont>().enFont = Obj("EnglishFont", ui).AddComponent<UIFont>();

		// BuildGame later fetches this component by the object name "ManagerMem", so renaming this
		// object breaks gameData.mem.
		ManagerMem mem = Obj("ManagerMem", ui).AddComponent<ManagerMem>();
		PicLoad pic = mem.gameObject.AddComponent<PicLoad>();
		// Both picture sets share the one PicLoad on the ManagerMem object. The menu picture gets
		// one material and the play picture gets two.
		mem.MenuPics = new[] { Picture("MenuPicture", mem.gameObject, pic, "menu_bg", 1) };
		mem.playPics = new[] { Picture("PlayPicture", mem.gameObject, pic, "play_bg", 2) };

		GameObject camera = Root("Main Camera");
		// The MainCamera tag is what Unity's Camera.main looks up.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		UIViewport viewport = Root("ViewportCamera").AddComponent<UIViewport>();
		viewport.sourceCamera = camera.GetComponent<Camera>();
		// The viewport corners sit at x ±1.2 and y ±0.8 under the UI root, a rectangle 2.4 wide
		// and 1.6 high.
		viewport.topLeft = Obj("ViewportTopLeft", ui, new Vector3(-1.2f, 0.8f, 0)).transform;
		viewport.bottomRight = Obj("ViewportBottomRight", ui, new Vector3(1.2f, -0.8f, 0)).transform;

		// NGUI's inventory example: a database, an equipment that wears two items, a random item
		// button and a weapon slot.
		GameObject inventory = Root("Inventory");
		InvDatabase items = Obj("ItemDatabase", inventory).AddComponent<InvDatabase>();
		// Ids 1 to 3 are the keys EquipItems refers to below. The helmet (id 3) is in the database
		// but is not in the starting list, and its level range is 2 to 8 rather than 1 to 5.
		items.items.Add(new InvBaseItem { id = 1, name = "Sword", iconName = "icon_sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 5 });
		items.items.Add(new InvBaseItem { id = 2, name = "Shield", iconName = "icon_shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 1, maxItemLevel = 5 });
		items.items.Add(new InvBaseItem { id = 3, name = "Helmet", iconName = "icon_helmet", slot = InvBaseItem.Slot.Head, minItemLevel = 2, maxItemLevel = 8 });
		GameObject equipment = Obj("Equipment", inventory);
		InvEquipment worn = equipment.AddComponent<InvEquipment>();
		// itemIDs {1, 2} names the sword and the shield, whose slots are weapon and shield.
		equipment.AddComponent<EquipItems>().itemIDs = new[] { 1, 2 };
		Button("EquipRandomButton", inventory).AddComponent<EquipRandomItem>().equipment = worn;
		UIEquipmentSlot slot = Button("WeaponSlot", inventory).AddComponent<UIEquipmentSlot>();
		slot.equipment = worn;
		slot.slot = InvBaseItem.Slot.Weapon;
		// The empty sprite name keeps the icon out of Program's show listing until a sprite name
		// is given to it.
		slot.icon = Sprite("WeaponIcon", slot.gameObject, "");
		slot.label = Label("WeaponName", slot.gameObject);
	}

	/// <summary>
	/// Makes one MatUse whose materials are named from picName. For example, picName "play_bg" with
	/// materials 2 gives play_bg_mat0 and play_bg_mat1, the names Program's show prints once a
	/// material has a texture. A count of 0 gives an empty array.
	/// </summary>
	static MatUse Picture(string name, GameObject parent, PicLoad pic, string picName, int materials)
	{
		MatUse use = Obj(name, parent).AddComponent<MatUse>();
		use.pic = pic;
		use.picName = picName;
		use.mats = new Material[materials];
		for (int i = 0; i < materials; i++) use.mats[i] = new Material { name = picName + "_mat" + i };
		return use;
	}

	// Level 0: editors of the saved progress on a preset GameData, and Run, which loads level 1.
	static void BuildDebug()
	{
		GameObject preset = Root("PresetGameData");
		preset.tag = "PresetGameData";
		// The scene keeps the preset across the level load, for level 1's TransmissionGameData.
		Object.DontDestroyOnLoad(preset);
		// gameData has to be set before ConfirmDialog below, which copies it into the dialog's
		// usedGameData.
		gameData = preset.AddComponent<GameData>();
		AudioSource music = preset.AddComponent<AudioSource>();
		music.clip = Clip("inMenu");
		gameData.backgroundMusic = music;
		gameData.mem = preset.AddComponent<ManagerMem>();
		// The empty arrays keep both picture fields non-null while giving this level no pictures.
		gameData.mem.MenuPics = new MatUse[0];
		gameData.mem.playPics = new MatUse[0];
		Root("InfoManager").AddComponent<InfoManager>();

		GameObject panel = Root("DebugPanel");
		confirm = ConfirmDialog(panel);
		gameData.buyInfoControlForQuit = confirm;
		gameData.startPanelTrans = panel.transform;
		// The dialog's sliding panel serves as the info panel. Escape is routed to RunCancel on
		// the dialog object, the same method its Cancel button sends.
		gameData.infoPanelObj = confirm.tweenIn.gameObject;
		gameData.escapeObject = confirm.gameObject;
		gameData.escapeMethod = "RunCancel";

		// There is one editor per entry of levelNames. Since i is cast straight to
		// SelectedLevelName, enum value i is paired with levelNames[i]: 0 with grassland, 1 with
		// glacier, 2 with forest.
		for (int i = 0; i < 3; i++)
		{
			string level = Cap(levelNames[i]);
			SetGameData set = Obj("Set" + level, panel).AddComponent<SetGameData>();
			set.usedGameData = gameData;
			set._selectLevelName = (SetGameData.SelectedLevelName)i;
			set.levelCheck = Checkbox(level + "Check", set.gameObject, "SetAvailableLevel");
			set.smallGroup = Obj(level + "Group", set.gameObject);
			set.smallLevelSlider = Slider(level + "Slider", set.smallGroup, set.gameObject, "SetSmallLevel");
			set.smallLevelShowLabel = Label(level + "Levels", set.smallGroup);
		}
		for (int i = 0; i < 3; i++)
		{
			string hero = Cap(heroNames[i]);
			SetHeroData set = Obj("Set" + hero, panel).AddComponent<SetHeroData>();
			set.usedGameData = gameData;
			set._thisHero = (SetHeroData.SelectedHeroName)i;
			set.heroCheck = Checkbox(hero + "Check", set.gameObject, "SetAvailableLevel");
			set.smallGroup = Obj(hero + "Group", set.gameObject);
			set.heroLevelSlider = Slider(hero + "Slider", set.smallGroup, set.gameObject, "SetHeroLevel");
			set.heroLevelShowLabel = Label(hero + "Level", set.smallGroup);
		}
		// The five prop editors take their object names from the enum values 0 to 4, so renaming a
		// SelectedPropName member renames its objects too.
		for (int i = 0; i < 5; i++)
		{
			string prop = Cap(((SetPropData.SelectedPropName)i).ToString());
			SetPropData set = Obj("Set" + prop, panel).AddComponent<SetPropData>();
			set.usedGameData = gameData;
			set._thisProp = (SetPropData.SelectedPropName)i;
			set.showNameLabel = Label(prop + "Name", set.gameObject, prop);
			set.PropCheck = Checkbox(prop + "Check", set.gameObject, "SetIsAvailable");
			set.smallGroup = Obj(prop + "Group", set.gameObject);
			set.propCountInput = Obj(prop + "Input", set.smallGroup).AddComponent<UIInput>();
			set.propCountShowLabel = Label(prop + "Count", set.smallGroup);
			Button(prop + "CountButton", set.smallGroup, set.gameObject, "SetCount");
		}
		SetMangoData mango = Obj("SetMango", panel).AddComponent<SetMangoData>();
		mango.usedGameData = gameData;
		mango.mangoCountShow = Label("MangoCount", mango.gameObject);
		mango.mangoInput = Obj("MangoInput", mango.gameObject).AddComponent<UIInput>();
		Button("MangoSetButton", mango.gameObject, mango.gameObject, "SetData");

		Root("Read").AddComponent<Read>();

		GameObject run = Button("RunButton", panel);
		// On this level the one Run button stands in for both the start button and the shop button
		// that GameData holds.
		run.AddComponent<RunProgram>().usedGameData = gameData;
		Msg(run, run, "GoToRun");
		gameData.startButton = run;
		gameData.shopButton = run;
	}

	// NGUI's checkbox and slider send their function to the receiver after the change.
	static UICheckbox Checkbox(string name, GameObject receiver, string function)
	{
		UICheckbox check = Button(name, receiver).AddComponent<UICheckbox>();
		check.eventReceiver = receiver;
		check.functionName = function;
		return check;
	}

	static UISlider Slider(string name, GameObject parent, GameObject receiver, string function)
	{
		UISlider slider = Button(name, parent).AddComponent<UISlider>();
		slider.eventReceiver = receiver;
		slider.functionName = function;
		return slider;
	}
}
