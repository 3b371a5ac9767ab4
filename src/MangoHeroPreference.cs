using UnityEngine;
using System;

/// <summary>
/// The player's saved progress: the mango balance, the slot counts and one record per level, hero
/// and prop, kept in PlayerPrefs. Building it reads nothing (GameData makes it in a field
/// initializer); CreatNewPreference or RefreshAll fills it, the Store methods write it back.
/// </summary>
public class MangoHeroPreference
{
	public int mango;
	public int availableHeroSlot;
	public int availablePropSlot;

	private LevelAuthority[] _levels =
	{
		new LevelAuthority { levelName = "grassland" },
		new LevelAuthority { levelName = "glacier" },
		new LevelAuthority { levelName = "forest" }
	};

	private Heros[] _heros =
	{
		new Heros { heroName = "fighter" },
		new Heros { heroName = "rabbi" },
		new Heros { heroName = "blackcoat" }
	};

	// Same order as GameCostList.propCost.
	private Props[] _props =
	{
		new Props { propName = "lighting" },
		new Props { propName = "shovel" },
		new Props { propName = "snow" },
		new Props { propName = "mangoFall" },
		new Props { propName = "quake" },
		new Props { propName = "level2" },
		new Props { propName = "secret" },
		new Props { propName = "level3" },
		new Props { propName = "bellow" }
	};

	#region new player, load, save
	// A run that made a new preference stays the first run, though the preference is stored at once.
	private bool _createdThisRun;

	public bool isFirstRun()
	{
		return _createdThisRun || !PlayerPrefs.HasKey("mango");
	}

	/// <summary>
	/// A new player: no mango, one hero slot and one prop slot, the fighter at level 1 (every hero's
	/// level is at least 1), grassland open at its first stage, every level at the first
	/// difficulty, the trees ripe at once, no props. Then stores it all.
	/// </summary>
	public void CreatNewPreference()
	{
		_createdThisRun = true;
		mango = 0;
		availableHeroSlot = 1;
		availablePropSlot = 1;
		foreach(LevelAuthority level in _levels)
		{
			level.isAvailable = level.levelName == "grassland";
			level.availableLevels = 1;
			level.levelStars = 1;
			level.giftTime = new DateTime();
		}
		foreach(Heros hero in _heros)
		{
			hero.isAvailable = hero.heroName == "fighter";
			hero.maxLevel = 1;
		}
		foreach(Props prop in _props)
		{
			prop.isAvailable = false;
			prop.propCounts = 0;
		}
		StoreAll();
	}

	public void RefreshAll()
	{
		mango = PlayerPrefs.GetInt("mango");
		availableHeroSlot = PlayerPrefs.GetInt("heroSlot");
		availablePropSlot = PlayerPrefs.GetInt("propSlot");
		foreach(LevelAuthority level in _levels)
		{
			level.isAvailable = PlayerPrefs.GetInt("level_" + level.levelName + "_available") == 1;
			level.availableLevels = PlayerPrefs.GetInt("level_" + level.levelName + "_levels");
			level.levelStars = PlayerPrefs.GetInt("level_" + level.levelName + "_stars");
			level.giftTime = DateTime.Parse(PlayerPrefs.GetString("level_" + level.levelName + "_giftTime"));
		}
		foreach(Heros hero in _heros)
		{
			hero.isAvailable = PlayerPrefs.GetInt("hero_" + hero.heroName + "_available") == 1;
			hero.maxLevel = PlayerPrefs.GetInt("hero_" + hero.heroName + "_maxLevel");
		}
		RefreshProps();
	}

	public void RefreshProps()
	{
		foreach(Props prop in _props)
		{
			prop.isAvailable = PlayerPrefs.GetInt("prop_" + prop.propName + "_available") == 1;
			prop.propCounts = PlayerPrefs.GetInt("prop_" + prop.propName + "_counts");
		}
	}

	public void StoreAll()
	{
		StoreMangos();
		StoreHeroSlot();
		StorePropSlot();
		StoreLevels();
		StoreHeros();
		foreach(Props prop in _props)
		{
			StoreSingleProp(prop.propName);
		}
	}

	/// <summary>
	/// Also sends the balance to the cloud bucket "mango", which GameData.ShowStartButton reads
	/// back after login; the cloud needs a signed-in user, so before login only the local copy is
	/// written.
	/// </summary>
	public void StoreMangos()
	{
		PlayerPrefs.SetInt("mango", mango);
		if(InfoManager.instance != null && InfoManager.instance.Logined)
		{
			InfoManager.instance.SetBucket("mango", mango);
		}
	}

	public void StoreHeroSlot()
	{
		PlayerPrefs.SetInt("heroSlot", availableHeroSlot);
	}

	public void StorePropSlot()
	{
		PlayerPrefs.SetInt("propSlot", availablePropSlot);
	}

	public void StoreLevels()
	{
		foreach(LevelAuthority level in _levels)
		{
			PlayerPrefs.SetInt("level_" + level.levelName + "_available", level.isAvailable ? 1 : 0);
			PlayerPrefs.SetInt("level_" + level.levelName + "_levels", level.availableLevels);
			PlayerPrefs.SetInt("level_" + level.levelName + "_stars", level.levelStars);
			PlayerPrefs.SetString("level_" + level.levelName + "_giftTime", level.giftTime.ToString());
		}
	}

	public void StoreHeros()
	{
		foreach(Heros hero in _heros)
		{
			PlayerPrefs.SetInt("hero_" + hero.heroName + "_available", hero.isAvailable ? 1 : 0);
			PlayerPrefs.SetInt("hero_" + hero.heroName + "_maxLevel", hero.maxLevel);
		}
	}

	public void StoreSingleProp(string propName)
	{
		Props prop = FindProp(propName);
		PlayerPrefs.SetInt("prop_" + propName + "_available", prop.isAvailable ? 1 : 0);
		PlayerPrefs.SetInt("prop_" + propName + "_counts", prop.propCounts);
	}
	#endregion

	#region levels
	public int GetAvailableLevels(string levelName)
	{
		return FindLevel(levelName).availableLevels;
	}

	public void SetAvailableLevels(string levelName, int count)
	{
		FindLevel(levelName).availableLevels = count;
	}

	public bool GetLevelIsAvailable(string levelName)
	{
		return FindLevel(levelName).isAvailable;
	}

	public void SetLevelIsAvailable(string levelName, bool isAvailable)
	{
		FindLevel(levelName).isAvailable = isAvailable;
	}

	public int GetLevelStars(string levelName)
	{
		return FindLevel(levelName).levelStars;
	}

	/// <summary>
	/// The moment this level's mango tree is ripe again.
	/// </summary>
	public DateTime GetNextLevelGiftTime(string levelName)
	{
		return FindLevel(levelName).giftTime;
	}

	/// <summary>
	/// time is a DateTime written with ToString().
	/// </summary>
	public void SetLevelGiftTime(string levelName, string time)
	{
		FindLevel(levelName).giftTime = DateTime.Parse(time);
	}
	#endregion

	#region heroes
	public bool GetHeroAvailable(string heroName)
	{
		return FindHero(heroName).isAvailable;
	}

	public void SetHeroAvailable(string heroName, bool isAvailable)
	{
		FindHero(heroName).isAvailable = isAvailable;
	}

	public int GetHeroMaxLevel(string heroName)
	{
		return FindHero(heroName).maxLevel;
	}

	public void SetHeroMaxLevel(string heroName, int level)
	{
		FindHero(heroName).maxLevel = level;
	}
	#endregion

	#region props
	public bool GetPropsIsAvailable(string propName)
	{
		return FindProp(propName).isAvailable;
	}

	public void SetPropsIsAvailable(string propName, bool isAvailable)
	{
		FindProp(propName).isAvailable = isAvailable;
	}

	public int GetPropsCounts(string propName)
	{
		return FindProp(propName).propCounts;
	}

	public void SetPropsCounts(string propName, int count)
	{
		FindProp(propName).propCounts = count;
	}
	#endregion

	private LevelAuthority FindLevel(string levelName)
	{
		return Array.Find(_levels, l => l.levelName == levelName);
	}

	private Heros FindHero(string heroName)
	{
		return Array.Find(_heros, h => h.heroName == heroName);
	}

	private Props FindProp(string propName)
	{
		return Array.Find(_props, p => p.propName == propName);
	}
}
