// Stand-in for NGUI's UISlicedSprite (replaces NGUI): a UISprite that reports Sliced; no rendering.
public class UISlicedSprite : UISprite
{
	public override UISprite.Type type { get { return UISprite.Type.Sliced; } }
}
