using UnityEngine;

/// <summary>
/// Unlock effect: StartMove flies this object, with the TweenPosition on its own object, from a
/// random point on a circle of radius around the tween's to (its place) to that place in durun
/// seconds, then hides it. Callers time their particles and refreshes by durun.
/// </summary>
public class RandomInCricle : MonoBehaviour
{
	public float durun = 1f;
	public float radius = 200f;

	public void StartMove()
	{
		gameObject.SetActive(true);
		float angle = Random.Range(0f, Mathf.PI * 2f);
		TweenPosition tween = GetComponent<TweenPosition>();
		tween.from = tween.to + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * radius;
		tween.duration = durun;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "MoveEnd";
		tween.Reset();
		tween.Play(true);
	}

	void MoveEnd()
	{
		gameObject.SetActive(false);
	}
}
