using UnityEngine;

/// <summary>
/// An in-play prop button; its label shows the owned count of its prop.
/// </summary>
public class PropButton : MonoBehaviour 
{
	public GameData usedGameData;
	
	// A name from PropSelect_Slot.propNames, e.g. "lighting".
	public string   propName;
	public UILabel  countLabel;
	
	void OnEnable()
	{
		RefreshPropCount();
	}
	
	public void RefreshPropCount()
	{
		countLabel.text = usedGameData.mangoHeroPrefer.GetPropsCounts(propName).ToString();
	}
}
