// Stand-in for NGUI's NGUITools (replaces NGUI): the few helpers the scripts call.
using UnityEngine;

public static class NGUITools
{
	static AudioSource mSource;

	// Plays the clip once through one shared AudioSource of the engine stand-in.
	public static AudioSource PlaySound (AudioClip clip)
	{
		if (mSource == null) mSource = new GameObject("NGUITools Sound").AddComponent<AudioSource>();
		mSource.PlayOneShot(clip);
		return mSource;
	}

	// Both ends included.
	public static int RandomRange (int min, int max)
	{
		return Random.Range(min, max + 1);
	}

	public static T[] FindActive<T> () where T : Component
	{
		return Object.FindObjectsOfType<T>();
	}
}
