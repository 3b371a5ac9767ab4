using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The play field: the stage being played, the hero grid (OnPlayPosArray) and the cells off the
/// stage's paths (OnPlayBarrierArray). Sits on the play panel; a stage starts each time the panel
/// is shown (y 0). No combat here: nothing moves or fights the bosses.
/// </summary>
public class OnPlayData : MonoBehaviour {

	public event NewStageEventHandler NewStage;
	public event NewStageEventHandler AniSeqRefresh;
	public event NewStageEventHandler defaultHeroLevelChange;
	public event NewStageEventHandler BellowHero;
	public event NewStageEventHandler BellowEnd;

	public GameData usedGameData;
	public SummaryDisplayPanel summaryDisplay;
	//从游戏面板回到主菜单的按钮
	public UIPanelBotton menuButton;

	//局内英雄按钮，顺序同 _inGameHeros: fighter, rabbi, blackcoat
	public GameObject[] heroButtons;
	public GameObjectPool fighterPool;
	public GameObjectPool rabbiPool;
	public GameObjectPool blackCoatPool;
	public GameObjectPool bellowPool;
	public GameObjectPool icePool;

	public AudioClip levelUp;
	public StoryBoard storyBoard;
	public TalkContent talkContent;

	public int awardsMangoCount;
	//放置一个英雄的花费
	public int heroCost = 100;
	//怒吼持续时间
	public float bellowTime = 10f;

	public PosArray OnPlayPosArray = new PosArray ();
	public PosArray OnPlayBarrierArray = new PosArray ();

	[HideInInspector]
	public int currentLevelNumber;
	[HideInInspector]
	public StageData currentStageData;
	[HideInInspector]
	public int defaultHeroLevel = 1;
	[HideInInspector]
	public HeroSelect_HeroSlot.heroSlotState selectHero;

	public bool isNewUserState {
		get {
			return usedGameData.isShowStory;
		}
	}

	/// <summary>
	/// The stage's money less what the placed heroes cost still pays for one more.
	/// </summary>
	public bool isCoastHero {
		get {
			return _money >= heroCost;
		}
	}

	private int _money;
	private GameObject[,] _heroInArray = new GameObject[7, 5];
	private bool _isPanelShown = false;
	private TalkContent.LevelTalk[] _talks;
	private int _talkIndex;

	void Update () {
		// Panels are shown at y 0 and parked above y 2000; the stage starts on the first frame this
		// one is shown, after the Start of everything that listens to NewStage.
		bool _isShown = transform.localPosition.y == 0;
		if (_isShown && !_isPanelShown) {
			StartStage ();
		}
		_isPanelShown = _isShown;
	}

	void OnDisable () {
		// A hidden panel is also inactive, so it comes back as not shown.
		_isPanelShown = false;
	}

	private void StartStage () {
		ClearField ();

		switch (usedGameData._currentLevel) {
		case "grassland":
			currentLevelNumber = 1;
			break;
		case "glacier":
			currentLevelNumber = 2;
			break;
		case "forest":
			currentLevelNumber = 3;
			break;
		}
		currentStageData = new WPReadCharacterData ().ReadStageAsset () [usedGameData._currentUsedSmallGame - 1];
		_money = currentStageData.userMoney;

		OnPlayPosArray.Prepare ();
		OnPlayPosArray.ClearArray ();
		OnPlayBarrierArray.Prepare ();
		OnPlayBarrierArray.ClearArray ();
		// The paths are the middle rows of the five; the rows off them are barriers.
		int _firstPath = (5 - currentStageData.pathNum) / 2;
		for (int x = 0; x < 7; x++) {
			for (int y = 0; y < 5; y++) {
				if (y < _firstPath || y >= _firstPath + currentStageData.pathNum) {
					OnPlayBarrierArray.SetAreaType (new Vector2 (x, y), PosArray.PosType.STONEMAN);
				}
			}
		}

		// Only the chosen heroes get a button; the first of them starts selected.
		for (int i = 2; i >= 0; i--) {
			heroButtons [i].SetActive (usedGameData._inGameHeros [i] != "None");
			if (usedGameData._inGameHeros [i] != "None") {
				selectHero = HeroSelect_HeroSlot.heroSlotState.FIGHTER + i;
			}
		}

		// level2 / level3 props make heroes enter at that level.
		if (System.Array.IndexOf (usedGameData._inGameProps, "level3") >= 0) {
			defaultHeroLevel = 3;
		} else if (System.Array.IndexOf (usedGameData._inGameProps, "level2") >= 0) {
			defaultHeroLevel = 2;
		} else {
			defaultHeroLevel = 1;
		}

		usedGameData.SetBackgroundMusicByFight ();
		usedGameData.mem.MenuPicsUnload ();
		usedGameData.mem.PlayPicsLoad ();

		if (NewStage != null)
			NewStage ();
		if (AniSeqRefresh != null)
			AniSeqRefresh ();
		if (defaultHeroLevelChange != null)
			defaultHeroLevelChange ();

		// A new user is told the stage's talks, level_N for stage N+1, one line after another.
		if (isNewUserState) {
			System.Reflection.FieldInfo _field = typeof (TalkContent).GetField ("level_" + (usedGameData._currentUsedSmallGame - 1));
			_talks = _field == null ? new TalkContent.LevelTalk[0] : (TalkContent.LevelTalk[]) _field.GetValue (talkContent);
			_talkIndex = 0;
			ShowNextTalk ();
		}
	}

	void ShowNextTalk () {
		if (_talkIndex < _talks.Length) {
			TalkContent.LevelTalk _talk = _talks [_talkIndex++];
			storyBoard.ShowStory (_talk.talker, _talk.content, gameObject, "ShowNextTalk");
		}
	}

	/// <summary>
	/// Clears the field, closes a story still open and shows the menu.
	/// </summary>
	public void ReturnMenu () {
		ClearField ();
		summaryDisplay.CloseSummary ();
		usedGameData.SetBackgroundMusicByMenu ();
		usedGameData.mem.PlayPicsUnload ();
		usedGameData.mem.MenuPicsLoad ();
		storyBoard.ClearCloseStory ();
		menuButton.SwitchPanel ();
	}

	//总结面板按钮(失败)
	void PlayAgain () {
		summaryDisplay.CloseSummary ();
		StartStage ();
	}

	//总结面板按钮(胜利): 扣一点体力后进入下一关
	void SubPowerGoNext () {
		PowerLimit.playerPower.RunGameValue (gameObject, "GoNext");
	}

	void GoNext () {
		summaryDisplay.CloseSummary ();
		usedGameData._currentUsedSmallGame ++;
		StartStage ();
	}

	//局内英雄按钮
	void SelectFighter () {
		selectHero = HeroSelect_HeroSlot.heroSlotState.FIGHTER;
	}

	void SelectRabbi () {
		selectHero = HeroSelect_HeroSlot.heroSlotState.RABBI;
	}

	void SelectBlackCoat () {
		selectHero = HeroSelect_HeroSlot.heroSlotState.BLACKCOAT;
	}

	//怒吼按钮: 场上英雄怒吼 bellowTime 秒
	void Bellow () {
		// A press while a bellow runs does nothing.
		if (IsInvoking ("EndBellow"))
			return;
		if (BellowHero != null)
			BellowHero ();
		Invoke ("EndBellow", bellowTime);
	}

	void EndBellow () {
		if (BellowEnd != null)
			BellowEnd ();
	}

	/// <summary>
	/// Takes the selected hero out of its pool while the finger is down; it is placed by
	/// AcceptCreatHeroInArry or given back by AbolishHero.
	/// </summary>
	public GameObject PreCreatHeroInArry (Vector2 _pos) {
		return HeroPool (SelectedHeroType ()).GetObject ();
	}

	public void AcceptCreatHeroInArry (GameObject _hero, Vector2 _pos) {
		_hero.GetComponent<GameHero> ().CreatHero (defaultHeroLevel, _pos);
		_heroInArray [(int) _pos.x, (int) _pos.y] = _hero;
		OnPlayPosArray.SetAreaType (_pos, SelectedHeroType ());
		_money -= heroCost;
	}

	public void AbolishHero (GameObject _hero) {
		HeroPool (SelectedHeroType ()).DelObject (_hero);
	}

	/// <summary>
	/// The heroes on the grid with this tag and level.
	/// </summary>
	public List<GameObject> GetHerosInArryByType (string _tag, int _level) {
		List<GameObject> _heros = new List<GameObject> ();
		foreach (GameObject _hero in _heroInArray) {
			if (_hero != null && _hero.tag == _tag && _hero.GetComponent<GameHero> ().level == _level) {
				_heros.Add (_hero);
			}
		}
		return _heros;
	}

	/// <summary>
	/// Takes the hero at _pos off the grid and back to its pool. _isDead: it died (true) or left
	/// by merging into a partner (false); the bookkeeping of deaths belongs to combat, which is
	/// not here.
	/// </summary>
	public void RemoveHero (Vector2 _pos, bool _isDead) {
		GameObject _hero = _heroInArray [(int) _pos.x, (int) _pos.y];
		_hero.GetComponent<GameHero> ().ReleaseHeroBody ();
		HeroPool (OnPlayPosArray.posData [(int) _pos.x, (int) _pos.y]).DelObject (_hero);
		_heroInArray [(int) _pos.x, (int) _pos.y] = null;
		OnPlayPosArray.SetAreaType (_pos, PosArray.PosType.BLANK);
	}

	public void PlaySound (AudioClip _clip) {
		if (usedGameData._soundState) {
			SoundPlay.Play (_clip);
		}
	}

	private void ClearField () {
		for (int x = 0; x < 7; x++) {
			for (int y = 0; y < 5; y++) {
				if (_heroInArray [x, y] != null) {
					RemoveHero (new Vector2 (x, y), false);
				}
			}
		}
	}

	private PosArray.PosType SelectedHeroType () {
		switch (selectHero) {
		case HeroSelect_HeroSlot.heroSlotState.RABBI:
			return PosArray.PosType.RABBI;
		case HeroSelect_HeroSlot.heroSlotState.BLACKCOAT:
			return PosArray.PosType.BLACKCOAT;
		default:
			return PosArray.PosType.FIGHTER;
		}
	}

	private GameObjectPool HeroPool (PosArray.PosType _type) {
		switch (_type) {
		case PosArray.PosType.RABBI:
			return rabbiPool;
		case PosArray.PosType.BLACKCOAT:
			return blackCoatPool;
		default:
			return fighterPool;
		}
	}
}
