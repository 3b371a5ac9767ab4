using UnityEngine;

/// <summary>
/// One menu panel. Shown: active at localPosition y 0. Hidden: parked off screen above y 2000
/// (GameData.Update reads the start panel's y) and inactive, so its scripts' OnEnable run again
/// each time it is shown.
/// </summary>
public class UIPanelControl : MonoBehaviour
{
	public void ShowPanel()
	{
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
	}

	public void HidePanel()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, 3000f, transform.localPosition.z);
		gameObject.SetActive(false);
	}
}
