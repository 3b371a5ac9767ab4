using UnityEngine;

/// <summary>
/// The lock over a closed level on the map. ShowUnlockEffect shrinks it away with the TweenScale
/// on its own object, then hides it.
/// </summary>
public class IsLocked : MonoBehaviour
{
	public void ShowUnlockEffect()
	{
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
