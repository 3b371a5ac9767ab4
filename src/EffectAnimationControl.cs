using UnityEngine;

/// <summary>
/// A one-shot sprite animation on its own object: PlayEffect shows the sprite and plays the
/// frames once, then the sprite hides.
/// </summary>
public class EffectAnimationControl : MonoBehaviour
{
	public UISprite effectSprite;
	public UISpriteAnimationExtend effectAnimation;

	public void PlayEffect ()
	{
		effectSprite.enabled = true;
		effectAnimation.Reset ();
		effectAnimation.mLoop = false;
	}

	void Update ()
	{
		if (effectSprite.enabled && !effectAnimation.isPlaying)
		{
			effectSprite.enabled = false;
		}
	}
}
