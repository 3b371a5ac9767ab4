using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The frame sequences of one atlas, each built once by its name prefix and kept.
/// </summary>
public class AnimationSpriteList : MonoBehaviour
{
	public UIAtlas atlas;

	private Dictionary<string, AniSpriteSeq> sequences = new Dictionary<string, AniSpriteSeq> ();

	public AniSpriteSeq GetSequence (string _prefix)
	{
		AniSpriteSeq _seq;
		if (!sequences.TryGetValue (_prefix, out _seq))
		{
			_seq = new AniSpriteSeq ();
			_seq.BuildSequence (atlas, _prefix, false);
			sequences.Add (_prefix, _seq);
		}
		return _seq;
	}
}
