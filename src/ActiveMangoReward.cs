/*
 * Runs a timed reward tree for one level. Awake reads the level's gift interval and count from
 * usedGameData. OnEnable loads the next gift time and whether the level is available. Each frame,
 * Update shows either the harvest prompt with the mango objects, a countdown, or an offline
 * message. OnGetMangos moves the next gift time to now plus the interval, then starts
 * ShowAddMango, which adds the gift over 30 ticks and stores the total.
 */
using UnityEngine;
using System;

public class ActiveMangoReward : MonoBehaviour 
{
	public enum SelectedLevelName
	{
		grassland,
		glacier,
		forest
	}
	public SelectedLevelName _selectLevelName;
	public GameObject controlGetTreeObj;
	public AudioClip addMangoSound;
	public ParticleSystem addMangoOverEffect;
	public UILabel treeInfoLabel;
	public UILabel mangoCountLabel;
	public bool isRunMango = false;
	public GameData usedGameData;

	/// <summary>
	/// Cached next gift time, used only for the countdown. OnEnable and OnGetMangos refresh it
	/// after the stored time changes.
	/// </summary>
	private DateTime gettingNeedsTime = new DateTime();
	private TimeSpan _timeSpan = new TimeSpan();
	private bool isNetConnected = false;
	private bool isTreeCanGetting = false;
	private bool isLevelAvailable = false;
	private string _thisLevelName;
	private double levelGiftLag;
	private int levelGiftCounts;
	private int addMangoTimes = 0;
	public MangoMoveToCounter[] mangos;

	void Awake()
	{
		isRunMango = false;
		isTreeCanGetting = false;
		DateTime.SpecifyKind(gettingNeedsTime, DateTimeKind.Utc);

		// The interval is in hours, as AddHours uses it. The default case leaves _thisLevelName
		// null, so later lookups get no level name.
		switch (_selectLevelName) {
		case SelectedLevelName.grassland:
			levelGiftLag = usedGameData._grasslandGiftLag;
			levelGiftCounts = usedGameData._grasslandGiftCounts;
			_thisLevelName = "grassland";
			break;
		case SelectedLevelName.glacier:
			levelGiftLag = usedGameData._glacierGiftLag;
			levelGiftCounts = usedGameData._glacierGiftCounts;
			_thisLevelName = "glacier";
			break;
		case SelectedLevelName.forest:
			levelGiftLag = usedGameData._forestGiftLag;
			levelGiftCounts = usedGameData._forestGiftCounts;
			_thisLevelName = "forest";
			break;
		default:
			Debug.Log("Error please setup Level Name!!!!");
			break;
		}
	}
					
	void Update()
	{
		if (isLevelAvailable) {
			if (GameData.isNetConnected) {
				// The tree is ready only when the current time is strictly later than the stored
				// time. An equal time still counts down.
				if (DateTime.Compare(GameData.currentTime(), usedGameData.mangoHeroPrefer.GetNextLevelGiftTime(_thisLevelName)) > 0) { //帐号时间大于芒果需求时间
					isTreeCanGetting = true;
					treeInfoLabel.text = Localization.instance.Get("你可以收获%d芒果啦！").Replace("%d", levelGiftCounts.ToString());
					controlGetTreeObj.SetActive(true);
					
					foreach (MangoMoveToCounter m in mangos) {
						m.gameObject.SetActive(true);
					}
				
				} else { //此时帐号时间小芒果需求时间+
					// The countdown ignores whole days and does not zero-pad. For example, 1h 5m
					// 7s gives "1:5:7", 2h 0m 3s gives "2:0:3", and 0h 0m 9s gives "9".
					_timeSpan = gettingNeedsTime.Subtract(GameData.currentTime());

					string hour = _timeSpan.Hours > 0 ? _timeSpan.Hours.ToString() + ":" : string.Empty;
					string min  = _timeSpan.Minutes > 0 || _timeSpan.Hours > 0 ? _timeSpan.Minutes.ToString() + ":" : string.Empty;
					string sec = _timeSpan.Seconds.ToString();
		
					treeInfoLabel.text = Localization.instance.Get("距离芒果成熟 %s").Replace("%s", hour + min + sec);
					controlGetTreeObj.SetActive(false);
				}
			} else {  //无网络无法采摘芒果
				treeInfoLabel.text = Localization.instance.Get("断网状态无法采摘芒果！");
			}
		}
	}

	public void OnEnable()
	{	
		ShowMangoCountLabel();
		gettingNeedsTime = usedGameData.mangoHeroPrefer.GetNextLevelGiftTime(_thisLevelName);
		// Only this check sets the flag to true. The last tick of ShowAddMango sets it back to
		// false.
		if (DateTime.Compare(GameData.currentTime(), usedGameData.mangoHeroPrefer.GetNextLevelGiftTime(_thisLevelName)) > 0) { //帐号时间大于芒果需求时间
			isTreeCanGetting = true;
		}

		isLevelAvailable = usedGameData.mangoHeroPrefer.GetLevelIsAvailable(_thisLevelName);
		if (isLevelAvailable && isTreeCanGetting) {
			
			controlGetTreeObj.SetActive(true);
			foreach (MangoMoveToCounter m in mangos) {
				m.gameObject.SetActive(true);
			}
		} else {
			controlGetTreeObj.SetActive(false);
		}
	}

	void RunMango()
	{
		isRunMango = true;
	}

	void OnGetMangos()
	{
		//本地芒果变多显示增加效果
		//重置领取时间
		
		DateTime t = GameData.currentTime();
		t = t.AddHours(levelGiftLag);
		// The new time is stored as a string. StoreLevels then persists it.
		usedGameData.mangoHeroPrefer.SetLevelGiftTime(_thisLevelName, t.ToString());
		usedGameData.mangoHeroPrefer.StoreLevels();
		gettingNeedsTime = usedGameData.mangoHeroPrefer.GetNextLevelGiftTime(_thisLevelName);
		addMangoTimes = 0;
		// The label stays hidden while the mangos are added. The final tick of ShowAddMango shows
		// it again.
		treeInfoLabel.enabled = false;

	
		
		if( usedGameData._soundState){
			NGUITools.PlaySound(addMangoSound);
		}
			
		// The first tick runs at once, then one every 0.07 s, so the 30 ticks take about two
		// seconds.
		InvokeRepeating("ShowAddMango", 0, 0.07f);

		TDGAVirtualCurrency.OnReward (levelGiftCounts, "MangoTree");
	}

	private void ShowAddMango()
	{
		// One of 30 steps. For example, 100 gift mangos add 3 or 4 per tick, 100 in all. The total
		// is stored only once, after the last tick.
		usedGameData.mangoHeroPrefer.mango += levelGiftCounts * (addMangoTimes + 1) / 30 - levelGiftCounts * addMangoTimes / 30;
		ShowMangoCountLabel();
		addMangoTimes ++;
		if (addMangoTimes % 2 == 0) {
			// On tick 30 the finishing particle effect plays.
			if (addMangoTimes == 30 ) {
				ShowParticle();
			}
			// Ticks 4, 8, … 28 launch mangos[0] through mangos[6], so the array needs at least
			// seven entries.
			if (addMangoTimes % 4 ==0 && addMangoTimes < 29) {
				mangos[addMangoTimes / 4 -1].StartMove();
			}
		}
		
		if (addMangoTimes >= 30) {
			controlGetTreeObj.SetActive(false);
			isTreeCanGetting = false;
			usedGameData.mangoHeroPrefer.StoreMangos();
			treeInfoLabel.enabled = true;
			CancelInvoke("ShowAddMango");
		}
	}

	private void ShowParticle()
	{
		addMangoOverEffect.gameObject.SetActive(true);
		addMangoOverEffect.Play();
		// The effect object is switched off again after 1.5 seconds.
		Invoke("HideParticle", 1.5f);
	}
	private void HideParticle()
	{
		addMangoOverEffect.gameObject.SetActive(false);
	}

	private void ShowMangoCountLabel()
	{
		mangoCountLabel.text = usedGameData.mangoHeroPrefer.mango.ToString();
	}
}
