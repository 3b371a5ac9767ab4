using UnityEngine;

/// <summary>
/// A selection slot's unlock effect, played as HeroSelect_HeroSlot plays it: a mango flies in from
/// the circle, then the particle bursts on the slot's sprite and hides after 2 s.
/// </summary>
public class UnlockEffectSlot : MonoBehaviour 
{
	public UISprite        uiSprite;
	
	public GameData        usedGameData;

	public ParticleSystem unlockEffectParticle;
	public RandomInCricle randInCircle;

	public AudioClip unlockSound;

	public float moveTime
	{
		get
		{
			return randInCircle.durun;
		}
	}

	public void ShowUnlockEffect()
	{
		randInCircle.StartMove();
		Invoke ("ShowParticle", randInCircle.durun - 0.1f);
		if(usedGameData._soundState)
			NGUITools.PlaySound(unlockSound);
	}
	
	private void ShowParticle()
	{
		unlockEffectParticle.transform.position = uiSprite.transform.position;
		unlockEffectParticle.gameObject.SetActive(true);
		unlockEffectParticle.Play();
		Invoke("HideParticle", 2);
	}
	
	private void HideParticle()
	{
		unlockEffectParticle.gameObject.SetActive(false);
	}
}
