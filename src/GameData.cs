/*
 * Holds the game's shared state: the chosen heroes and props, the current level and difficulty,
 * the mango balance, and sound and music switches kept in PlayerPrefs. At startup it loads or
 * creates the saved preferences and hides the start and shop buttons until InfoManager reports a
 * login. After login it shows them and merges the cloud mango value. Update routes the Escape key
 * to the in-game summary, the registered escape receiver or a quit prompt. A review prompt and the
 * resume handler together grant a one-time 500-mango reward.
 */
using UnityEngine;
using System.Collections;
using System;
using KiiCorp.Cloud.Storage;

public class GameData : MonoBehaviour 
{
	public event Action MangoChanged;
		
	public bool isShowStory;

	/// <summary>
	/// Fixed three-entry arrays where "None" marks an empty entry; a hero's index is set by its
	/// type (fighter 0, rabbi 1, blackcoat 2).
	/// </summary>
	public string[] _inGameHeros = {"None", "None", "None"};
    public string[] _inGameProps = {"None", "None", "None"};
	
    public bool _isPause = false;
	
	//游戏难度
    public int _currentSmallGame = 0;
    public int _currentDifficult = 1;
	public string _currentLevel = "grassland";
	
	public int _currentUsedSmallGame = 0;
	public int _currentUsedDifficult = 1;
	
	public MangoHeroPreference mangoHeroPrefer = new MangoHeroPreference();

	//param
	public ManagerMem mem;
	
	/// <summary>
	/// Receiver and method name that Update sends an Escape press to when neither the summary nor
	/// the quit prompt takes it.
	/// </summary>
	public GameObject escapeObject;
	public string escapeMethod;

	public Transform startPanelTrans;
	public GameObject infoPanelObj;
	
	public BuyInfoControl buyInfoControlForQuit;
	public GameObject reviewObject;
	
	public ScreenInfoBoard infoBar;
	
	public GameObject startButton;
    public GameObject shopButton;
	
	public OnPlayData usedOnPlayData;

	public double _grasslandGiftLag = 4;
	public int _grasslandGiftCounts = 100;
	public double _glacierGiftLag = 8;
	public int _glacierGiftCounts = 200;
	public double _forestGiftLag = 12;
	public int _forestGiftCounts = 300;
	
	/// <summary>
	/// Mango earned or spent while logged out is held here, outside the stored total, until it is
	/// merged into the cloud value at login.
	/// </summary>
	private int mangoCountCache;
    /// <summary>
    /// Example: stored 100, logged out, add 50: the cache becomes 50 and the getter returns 150. At
    /// login with a cloud value of 120, ShowStartButton sets 170, which, once logged in, is stored
    /// and clears the cache.
    /// </summary>
    public int mangoCount
    {
        get
        {
            return mangoHeroPrefer.mango + mangoCountCache;
        }

        // The setter does nothing when the value equals the stored count and nothing is cached,
        // and then no MangoChanged event is raised.
        set
        {
            if(value != mangoHeroPrefer.mango || mangoCountCache != 0)
            {
                if(InfoManager.instance.Logined)
                {
                    // The value already holds the cache, which the getter adds: it is stored and
                    // the cache cleared.
                    mangoHeroPrefer.mango = value;
                    mangoCountCache = 0;
                    mangoHeroPrefer.StoreMangos();
                }
                else
                {
                    // When logged out, only the change from the stored count is held.
                    mangoCountCache = value - mangoHeroPrefer.mango;
                }

                if(MangoChanged != null)
                    MangoChanged();
            }
        }
    }

    [HideInInspector]
    public static DateTime startTime;
    [HideInInspector]
    public static bool isNetConnected;

    public AudioSource backgroundMusic;

    private string timeURL = "http://www.time.ac.cn/stime.asp";
	

	/// <summary>
	/// Awake runs before the Start of objects loaded with the scene, so preferences are loaded and
	/// EnglishFont already sees English.
	/// </summary>
	void Awake()
	{
		InitValue();
        Localization.instance.currentLanguage = "English";
	}

	// Use this for initialization
	void Start () 
	{
		//若没有登录，则藏起选择按钮
        Debug.Log("Login state:" + InfoManager.instance.Logined);
        if (InfoManager.instance.Logined == false)
		{
            startButton.SetActive(false);
            shopButton.SetActive(false);
		}
        SetBackgroundMusicByMenu();
		
		// -1 is Unity's never-sleep setting, keeping the screen on.
		Screen.sleepTimeout = -1;
		
		Invoke("MenuLoad", 0.3f);

        // Subscribing before Login lets a login that completes during that call still reach
        // ShowStartButton.
        InfoManager.instance.OnLogin += ShowStartButton;
        InfoManager.instance.Login();
    }

    public void ShowStartButton()
    {
        startButton.SetActive(true);
        shopButton.SetActive(true);

        mangoHeroPrefer.RefreshProps();

        // Overwrites the balance with the cloud bucket value, with what was earned or spent while
        // logged out merged into it once.
        InfoManager.instance.GetBucket("mango", (cout) => { mangoCount = cout + mangoCountCache; });
    }

    /// <summary>
    /// The result is a real clock only if startTime holds the time at app start, since seconds
    /// since startup are added to it.
    /// </summary>
    public static DateTime currentTime()
    {
        if(isNetConnected == false)
        {
            Debug.Log("now used system time");
            return System.DateTime.Now;
        }

        return startTime.AddSeconds(Time.realtimeSinceStartup);
    }

    void SwitchToZq()
    {
        if (SwitchToUri != null)
            SwitchToUri("wfk:main");
    }
	
	void MenuLoad()
	{
		mem.MenuPicsLoad();
	}
	
	void QuitGame()
	{
		PlayerPrefs.Save();
		Application.Quit();
	}

	public void ReviewMarket()
	{
		buyInfoControlForQuit.ShowBuyInfo(reviewObject, "OnClick", "喜欢我们的游戏吗？给好评会有500芒果奖励哦！");
	}

	void Update () 
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
        {
        	// A start panel above 2000 in y means play is on. Then a summary at y 0 returns to the
        	// menu, and anything else goes to the escape receiver. In the menu, an open info panel
        	// takes the press; otherwise a quit prompt appears whose accept sends QuitGame here.
        	if(startPanelTrans.localPosition.y > 2000)
            {
				if(usedOnPlayData.summaryDisplay.transform.localPosition.y == 0)
				{
					usedOnPlayData.ReturnMenu();
				}
				else
				{	
					escapeObject.SendMessage(escapeMethod);
				}
            }
            else
            {
				if(infoPanelObj.activeSelf)
				{
					escapeObject.SendMessage(escapeMethod);
				}
				else
				{
					buyInfoControlForQuit.ShowBuyInfo(gameObject, "QuitGame", "确认退出游戏？");
				}
            }
        }
	}
	
	public UILabel[] allUilabel;
	
	/// <summary>
	/// Moves each active label one unit left and back 0.1 s later; runs on resume, and labels
	/// destroyed during the wait are skipped.
	/// </summary>
	public IEnumerator RefreshAll()
	{
		allUilabel = NGUITools.FindActive<UILabel>();
		for(int i=0;i<allUilabel.Length;i++)
		{
			allUilabel[i].transform.localPosition += Vector3.left;
		}
		
		yield return new WaitForSeconds(0.1f);
		
		for(int i=0;i<allUilabel.Length;i++)
		{
			if(allUilabel[i] != null)
			{
				allUilabel[i].transform.localPosition -= Vector3.left;
			}
		}
	}	
	
	public void RefreshUILabel()
	{
		StartCoroutine(RefreshAll());	
	}

	public void InitValue()
	{
		_isPause = false;
		if(mangoHeroPrefer.isFirstRun())
		{
			mangoHeroPrefer.CreatNewPreference();
			isShowStory = true;
		}
		else
		{
			mangoHeroPrefer.RefreshAll();
			isShowStory = false;
		}
	}
	
	private void SetSoundState(bool _state)
	{
		_soundState = _state;
	}
	
	public bool GetSoundState()
	{
		return _soundState;
	}
	
	public void SwitchSoundState()
	{
		_soundState = !_soundState;
	}

    /// <summary>
    /// Stored as 1 or 0 and on when unset; any other stored number reads as off.
    /// </summary>
    public bool _soundState
    {
        get
        {
            if(PlayerPrefs.GetInt("Sound", 1) == 1)
                return true;
            else
                return false;
        }

        set
        {
            PlayerPrefs.SetInt("Sound", value ? 1 : 0);
        }
    }

    private bool _musicState
    {
        get
        {
            if(PlayerPrefs.GetInt("Music", 1) == 1)
                return true;
            else
                return false;
        }

        set
        {
            PlayerPrefs.SetInt("Music", value ? 1 : 0);

            // Reads back the value just saved, so the mute flag follows the stored setting.
            backgroundMusic.mute = !_musicState;
        }
    }

    private void SetMusicState(bool _state)
    {
        _musicState = _state;
    }

    public bool GetMusicState()
    {
        return _musicState;
    }

    public void SwitchMusicState()
    {
        _musicState = !_musicState;

        // Turning music on always starts the menu track through SetBackgroundMusicByMenu.
        if(_musicState)
            SetBackgroundMusicByMenu();
    }

	public void RestInGamePropHero()
	{
		for(int ii=0;ii<3;ii++)
		{
			_inGameHeros[ii] = "None";
			_inGameProps[ii] = "None";
		}
	}

    /// <summary>
    /// Only the clip's name is changed here; playback restarts just when music is on.
    /// </summary>
    public void SetBackgroundMusicByFight()
    {
        backgroundMusic.Stop();
		backgroundMusic.clip.name = "inFight";
        if(_musicState == true)
            backgroundMusic.Play();
    }

	public void SetBackgroundMusicByMenu()
    {
        backgroundMusic.Stop();
		backgroundMusic.clip.name = "inMenu";
        if(_musicState == true)
            backgroundMusic.Play();
    }

	void ClearProp()
	{
		for(int i=0;i<3;i++)
		{
			_inGameProps[i] = "None";
		}
	}

    public event Action<string> SwitchToUri;

    /// <summary>
    /// Arms the review reward: while no review is recorded (RD unset or N), AWD is set to N so the
    /// next resume pays; an AWD of Y is left alone.
    /// </summary>
    void CallReview()
    {
		if(buyInfoControlForQuit.gameObject.activeSelf == true)
			buyInfoControlForQuit.HideBuyInfo();
		if(PlayerPrefs.GetString("RD","N")=="N")
        {
			if(!PlayerPrefs.HasKey("AWD") || PlayerPrefs.GetString("AWD")=="N")
				PlayerPrefs.SetString("AWD","N");
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if(!pauseStatus)
		{
			this.RefreshUILabel();
		}
		else
		{
			PlayerPrefs.Save();
		}
		
		// GetString defaults to empty, so only an armed N pays. qureyTime starts at -1, so the
		// first resume always clears the 0.5 s check; a resume within 0.5 s of the last checked
		// one only records its time. Paying sets AWD and RD to Y, so the 500 is granted once.
		if(pauseStatus == false && PlayerPrefs.GetString("AWD")=="N")
		{
			if(Time.time - qureyTime < 0.5f)
			{
				qureyTime = Time.time;
				return;
			}
			qureyTime = Time.time;
			
			infoBar.ShowLabel("500芒果奖励已送出，请查收！");
			mangoCount += 500;
			PlayerPrefs.SetString("AWD","Y");
			
			PlayerPrefs.SetString("RD","Y");
		}
    }
	private float qureyTime = -1;

	void OnDestroy()
	{
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Moves the grassland open-level count up by exactly one, then stores, saves and logs it;
	/// SubLevel does the same downward.
	/// </summary>
	public void AddLevel()
	{
		mangoHeroPrefer.SetAvailableLevels("grassland",mangoHeroPrefer.GetAvailableLevels("grassland")+1);
		mangoHeroPrefer.StoreLevels();
		PlayerPrefs.Save();
		NGUIDebug.Log("l:"+mangoHeroPrefer.GetAvailableLevels("grassland"));
	}
	
	public void SubLevel()
	{
		mangoHeroPrefer.SetAvailableLevels("grassland",mangoHeroPrefer.GetAvailableLevels("grassland")-1);
		mangoHeroPrefer.StoreLevels();
		PlayerPrefs.Save();
		NGUIDebug.Log("l:"+mangoHeroPrefer.GetAvailableLevels("grassland"));
	}
}
