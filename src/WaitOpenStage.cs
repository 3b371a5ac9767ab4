/*
 * After being enabled it counts down 20 frames: at the 15th frame it shows the stage panel, at the
 * 20th it switches the button's panel and stops.
 */
using UnityEngine;

public class WaitOpenStage : MonoBehaviour {
	public UIPanelControl StagePanelObject;
	public UIPanelBotton myButton;
	public bool isStageActive;
	private int frameCount ;


	void OnEnable()
	{
		isStageActive = true;
		frameCount = 20;
	}
	// Update is called once per frame
	void Update ()
	{
		if(isStageActive)
		{
			frameCount -- ;
			if (frameCount == 5)
				StagePanelObject.ShowPanel();
			if (frameCount == 0)
			{
				isStageActive = false;
				myButton.SwitchPanel ();
			}

		}
	}
}
