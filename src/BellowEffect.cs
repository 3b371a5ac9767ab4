using UnityEngine;

/// <summary>
/// The bellow shown over a hero, taken from OnPlayData.bellowPool: it opens with a scale tween and
/// stays until the bellow ends and the pool takes it back.
/// </summary>
public class BellowEffect : MonoBehaviour
{
	public TweenScale openScale;

	public void OpenEffect ()
	{
		openScale.enabled = true;
		openScale.Reset ();
		openScale.Play (true);
	}
}
