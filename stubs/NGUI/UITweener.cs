// Stand-in for NGUI's UITweener (replaces NGUI): the base of the tweens. While enabled it moves a
// factor from 0 to 1 (or back) over duration seconds of game time, then disables itself and sends
// callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;
	float mDirection = 1f;

	// Puts the tween back at the start of the way it plays.
	public void Reset ()
	{
		mFactor = mDirection > 0f ? 0f : 1f;
		Sample(mFactor);
	}

	// Plays forward (from → to) or backward (to → from) from where it stands.
	public void Play (bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	void Update ()
	{
		mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;
		mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor);

		if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Sets the animated value for a factor from 0 (from) to 1 (to).
	protected abstract void Sample (float factor);
}
