// Stand-in for NGUI's UISprite (replaces NGUI): keeps the sprite's name; no rendering.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
	}

	public string spriteName;

	public virtual UISprite.Type type { get { return UISprite.Type.Simple; } }

	// Nothing is drawn, so there is no size to fit.
	public void MakePixelPerfect () { }
}
