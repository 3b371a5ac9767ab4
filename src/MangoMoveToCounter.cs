using UnityEngine;

/// <summary>
/// One mango on the tree: StartMove flies it to the mango counter with the TweenPosition on its
/// own object (from: its place on the tree, to: the counter); there it hides and goes back to the
/// tree for the next harvest.
/// </summary>
public class MangoMoveToCounter : MonoBehaviour
{
	public void StartMove()
	{
		TweenPosition tween = GetComponent<TweenPosition>();
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "MoveEnd";
		tween.Reset();
		tween.Play(true);
	}

	void MoveEnd()
	{
		gameObject.SetActive(false);
		transform.localPosition = GetComponent<TweenPosition>().from;
	}
}
