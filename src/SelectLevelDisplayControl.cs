/*
 * Opens the level-select list. It sets the escape handling, scrolls the panel according to which
 * areas are unlocked and the current background level, activates the list objects, and plays any
 * pending unlock effect once.
 */
using UnityEngine;

public class SelectLevelDisplayControl : MonoBehaviour 
{
	public UIDraggablePanel dragPanel;
	public SelectLevelBackground levelBackground;
	public GameData usedGameData;
	public int showUnlockNumber;
	public IsLocked level2Lock;
	public IsLocked level3Lock;
	public AudioClip unlockSound;
	
	public GameObject[] objectList;
	
	public EscapeSet selectSmallLevelEscapeSet;
	public void ShowListObj()
	{
		base.GetComponent<EscapeSet>().SetMethod();
		Debug.Log ("back:" + levelBackground.currentLevel);
		Debug.Log ("showUnlockNumber:" + showUnlockNumber);
		Debug.Log ("TimeScale:" + Time.timeScale);

		// With the third area open, or its unlock pending, the panel scrolls in steps of 1023
		// units toward the third position: two steps from level 1, one step from level 2, none
		// from level 3.
		if (usedGameData.mangoHeroPrefer.GetLevelIsAvailable ("forest") || showUnlockNumber == 2) {
			switch (levelBackground.currentLevel) {
			case 1:
				dragPanel.SpringPanelMove (Vector3.left * 1023 * 2);
					break;
			case 2:
				dragPanel.SpringPanelMove (Vector3.left * 1023 );
					break;
			case 3:
					break;
			}

		}else if (usedGameData.mangoHeroPrefer.GetLevelIsAvailable ("glacier") || showUnlockNumber == 1) {
			switch (levelBackground.currentLevel) {
			case 1:
				dragPanel.SpringPanelMove (Vector3.left * 1023 );
					break;
			case 2:
					break;
			case 3:
				dragPanel.SpringPanelMove (Vector3.right * 1023 );
					break;
			}
		}
      
        
		foreach (GameObject t in objectList)
		{
			t.SetActive(true);
		}
		if (showUnlockNumber == 1) {
			level2Lock.ShowUnlockEffect();
			if(usedGameData._soundState)
			{
				NGUITools.PlaySound(unlockSound);
			}
			// Cleared after the effect so that the unlock plays only once for each time the number
			// is set.
			showUnlockNumber = 0;
		}
		
		if (showUnlockNumber == 2) {
			level3Lock.ShowUnlockEffect();
			if(usedGameData._soundState)
			{
				NGUITools.PlaySound(unlockSound);
			}
			showUnlockNumber = 0;
		}
        
		

		
	}
	private void MoveLeftOne()
	{
		dragPanel.MoveRelative(Vector3.left * 1023 * 1);
	}
	private void MoveLeftTwo()
	{
		dragPanel.MoveRelative(Vector3.left * 1023 * 2);
	}
	
	private void MoveRightOne()
	{
		dragPanel.MoveRelative(Vector3.right * 1023 * 1);
	}
	
	public void HideListObj()
	{
		selectSmallLevelEscapeSet.SetMethod();
		foreach (GameObject t in objectList)
		{
			t.SetActive(false);
		}
		
	}
}
