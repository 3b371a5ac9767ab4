/*
 * Points the target panel button back at backUipanel, then triggers the switch button.
 */
using UnityEngine;

public class StroePanelControl : MonoBehaviour {
    public UIPanelControl backUipanel;

    public UIPanelBotton targetUipanelButton;

    public UIPanelBotton switchButton;

    void Run() {
        targetUipanelButton.uipb_ShowPanel = backUipanel;
        switchButton.SwitchPanel();
    }

}
