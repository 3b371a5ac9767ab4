using UnityEngine;

/// <summary>
/// A message on screen for a while: the board comes up with the text and goes inactive after the
/// time. A new message replaces the one showing and restarts the time.
/// </summary>
public class ScreenInfoBoard : MonoBehaviour
{
	public UILabel infoLabel;
	public float showTime = 1.5f;

	public void ShowLabel(string text)
	{
		ShowLabel(text, showTime);
	}

	public void ShowLabel(string text, float seconds)
	{
		gameObject.SetActive(true);
		infoLabel.text = text;
		CancelInvoke("HideLabel");
		Invoke("HideLabel", seconds);
	}

	void HideLabel()
	{
		gameObject.SetActive(false);
	}
}
