using UnityEngine;

/// <summary>
/// A button that switches from its own panel (uipb_HidePanel) to uipb_ShowPanel.
/// </summary>
public class UIPanelBotton : MonoBehaviour
{
	public UIPanelControl uipb_HidePanel;
	public UIPanelControl uipb_ShowPanel;

	public void SwitchPanel()
	{
		uipb_HidePanel.HidePanel();
		uipb_ShowPanel.ShowPanel();
	}

	/// <summary>
	/// Switches and sends method to this button's object once uipb_ShowPanel is up. It is sent
	/// before this button's own panel goes inactive, since an inactive object gets no messages.
	/// </summary>
	public void SwithcPanelLaterShowPanel(string method)
	{
		uipb_ShowPanel.ShowPanel();
		gameObject.SendMessage(method);
		uipb_HidePanel.HidePanel();
	}
}
