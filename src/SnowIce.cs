using UnityEngine;

/// <summary>
/// The ice over a frozen hero, taken from OnPlayData.icePool: whole while frozen, then broken
/// until the pool takes it back.
/// </summary>
public class SnowIce : MonoBehaviour
{
	public UISprite iceSprite;
	public string iceSpriteName;
	public string brokenSpriteName;

	public void ShowIce ()
	{
		iceSprite.spriteName = iceSpriteName;
	}

	public void IceBroken ()
	{
		iceSprite.spriteName = brokenSpriteName;
	}
}
