using UnityEngine;

/// <summary>
/// The award box on the summary: opens at a point with the mango count, popping in with the
/// TweenScale on its own object.
/// </summary>
public class LightMangoBox : MonoBehaviour
{
	public UILabel countLabel;
	public bool isOpened;

	public void OpenBox(float x, float y, int count)
	{
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(x, y, transform.localPosition.z);
		countLabel.text = count.ToString();
		TweenScale tween = GetComponent<TweenScale>();
		tween.Reset();
		tween.Play(true);
		isOpened = true;
	}

	public void closeBox()
	{
		isOpened = false;
		gameObject.SetActive(false);
	}
}
