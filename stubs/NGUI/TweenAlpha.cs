// Stand-in for NGUI's TweenAlpha (replaces NGUI): animates an alpha value, which it also sets on
// the colour of the widget on its object, if there is one.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	public float alpha = 1f;

	protected override void Sample (float factor)
	{
		alpha = Mathf.Lerp(from, to, factor);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			Color c = w.color;
			c.a = alpha;
			w.color = c;
		}
	}
}
