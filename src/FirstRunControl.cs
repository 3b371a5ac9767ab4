/*
 * While fewer than seven grassland levels are open, a click sets up a quick start and picks
 * panelB: grassland, difficulty 1, a stage index equal to the open-level count, fighter, and rabbi
 * if owned. Otherwise it picks panelA. The panel is assigned before SwitchPanel shows it.
 */
using UnityEngine;

public class FirstRunControl : MonoBehaviour 
{
	public GameData usedGameData;
	
	public UIPanelBotton buttonControl;
	
	public UIPanelControl panelA;
	public UIPanelControl panelB;

	void OnClick()
	{
		if(usedGameData.mangoHeroPrefer.GetAvailableLevels("grassland")<7)
		{
			buttonControl.uipb_ShowPanel = panelB;
			
			usedGameData._currentDifficult = 1;
			usedGameData._currentUsedDifficult = 1;
			usedGameData._currentLevel = "grassland";
			usedGameData._currentSmallGame = usedGameData.mangoHeroPrefer.GetAvailableLevels("grassland");
			usedGameData._currentUsedSmallGame = usedGameData._currentSmallGame;
			
			usedGameData._inGameHeros[0] = "fighter";
			if(usedGameData.mangoHeroPrefer.GetHeroAvailable("rabbi"))
			{
				usedGameData._inGameHeros[1] = "rabbi";
			}
		}
		else
		{
			buttonControl.uipb_ShowPanel = panelA;
		}
		
		buttonControl.SwitchPanel();
	}
}
