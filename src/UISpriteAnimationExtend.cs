using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays a named sprite sequence on the attached UISprite, one frame per 1/mFPS seconds.
/// </summary>
[AddComponentMenu("NGUI/UI/Sprite Animation Extend")]
[RequireComponent((typeof(UISprite)))]
public class UISpriteAnimationExtend : MonoBehaviour{

    /// <summary>
    /// Animation framerate.
    /// </summary>
	
    public int mFPS = 30;
	public OnPlayData usedOnPlayData;
	public AnimationSpriteList usedList;
	public string defaultNamePrefix;

    /// <summary>
    /// Whether the animation will loop when it reaches the end of the sprite list.
    /// </summary>
	
    public bool mLoop = true;
	public int frames{
		get{
			return mSpriteNames.Count;
		}
	}
	
	private AniSpriteSeq _usedUISpriteSequence;
	
	public string namePrefix {
		get{
			return _namePrefix;
		}
		
		set {
			// The stored prefix comes from the sequence found; with none found, from the value passed in.
			_usedUISpriteSequence = usedList.GetSequence(value);
			_namePrefix = _usedUISpriteSequence != null ? _usedUISpriteSequence.sequencePrefix : value;
			RebuildSpriteList();
		}
	}
	
	
	private string _namePrefix;

    private bool mActive = true;
    private List<string> mSpriteNames = new List<string>();
    private UISprite mSprite;
    private float mDelta = 0f;
    private int mIndex = 0;

    /// <summary>
    /// Whether the animation will loop when it reaches the end of the sprite list.
    /// </summary>

    public bool loop { get { return mLoop; } set { mLoop = value; } }

    /// <summary>
    /// Whether the animation is currently playing.
    /// </summary>

    public bool isPlaying { get { return mActive; } }

    /// <summary>
    /// Game initialization.
    /// </summary>

    void Start ()
	{
		mSprite = GetComponent<UISprite>();
		// A refresh reloads the default sequence, discarding any prefix set since.
		usedOnPlayData.AniSeqRefresh += GetSeq;
		namePrefix = defaultNamePrefix;
	}


    void GetSeq() {
        namePrefix = defaultNamePrefix;
    }

    /// <summary>
    /// Update the animation.
    /// </summary>

    void Update()
	{
		// A list of one frame never advances, and mFPS 0 would make the frame period infinite.
		if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0)
		{
			mDelta += Time.deltaTime;
			float rate = 1f / mFPS;

			if (rate < mDelta)
			{
				// Keeping the remainder carries leftover time into the next frame; at most one
				// frame advances per Update.
				mDelta = (rate > 0f) ? mDelta - rate : 0f;

				if (++mIndex >= mSpriteNames.Count)
				{
					mIndex = 0;
					// Without looping it stops at index 0 without drawing it, so the last frame
					// stays visible.
					mActive = loop;
				}

				if (mActive)
				{
					mSprite.spriteName = mSpriteNames[mIndex];

                    mSprite.MakePixelPerfect();
				}
			}
		}
	}

    /// <summary>
    /// Rebuild the sprite list first.
    /// </summary>
	
	void RebuildSpriteList()
	{
		if(_usedUISpriteSequence!=null){
			mSpriteNames = _usedUISpriteSequence.sequence;
		}else{
			Debug.Log("Error sequence " + _namePrefix+" is empty!");
		}
    }

    /// <summary>
    /// Reset the animation to the beginning.
    /// </summary>

    public void Reset ()
	{
        // Update increments before drawing, so the first frame after Reset is index 1.
        mActive = true;
        mIndex  = 0;
    }
}
