using UnityEngine;

/// <summary>
/// The lock over a closed level on the map. A level already open when the map is first shown has
/// no lock; ShowUnlockEffect shrinks it away with the TweenScale on its own object, then hides it.
/// </summary>
public class IsLocked : MonoBehaviour
{
	public GameData usedGameData;
	public string levelName;

	bool unlocking;

	// Start runs after the map's first ShowListObj, so a pending unlock still plays its effect.
	void Start()
	{
		if (!unlocking && usedGameData.mangoHeroPrefer.GetLevelIsAvailable(levelName))
			gameObject.SetActive(false);
	}

	public void ShowUnlockEffect()
	{
		unlocking = true;
		TweenScale tween = GetComponent<TweenScale>();
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "Unlocked";
		tween.Reset();
		tween.Play(true);
	}

	void Unlocked()
	{
		gameObject.SetActive(false);
	}
}
