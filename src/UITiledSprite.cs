using UnityEngine;

/// <summary>
/// Sprite that tiles its image to fill its area.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite{
	
	/// <summary>
	/// Keeps the sliced sprite's behaviour but reports Tiled so the image repeats.
	/// </summary>
	public override UISprite.Type type
	{
		get {
			return UISprite.Type.Tiled;
		}
	}
}
