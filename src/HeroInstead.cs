using UnityEngine;

/// <summary>
/// Placeholder drawn in place of a hidden merge target, showing the level it would reach.
/// </summary>
public class HeroInstead : MonoBehaviour {
	
	public GameObject heroUpLightSprite;
	public TweenScale heroScale;
	public SpriteAniPlay spriteAniPlay;

	int _showLevel;
	[HideInInspector()]
	public int showLevel {
		get {
			return _showLevel;
		}set {
			_showLevel = value;
			spriteAniPlay.SetDisplayLevel (_showLevel);
		}
	}
	
	[HideInInspector()]
	public GameObject beHidedHero;
	
	public void ShowScale () {
		heroScale.enabled = true;
	}
	
	public void HideScale () {
		heroScale.enabled = false;
		heroScale.transform.localScale = Vector3.one;
	}
}
