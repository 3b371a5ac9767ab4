using UnityEngine;

/// <summary>
/// An in-play prop button; its label shows the owned count of its prop, refreshed when shown and at
/// each stage start.
/// </summary>
public class PropButton : MonoBehaviour 
{
	public GameData usedGameData;
	public OnPlayData usedOnPlayData;
	
	// A name from PropSelect_Slot.propNames, e.g. "lighting".
	public string   propName;
	public UILabel  countLabel;
	
	void Start()
	{
		usedOnPlayData.NewStage += new NewStageEventHandler(RefreshPropCount);
	}

	void OnEnable()
	{
		RefreshPropCount();
	}
	
	public void RefreshPropCount()
	{
		countLabel.text = usedGameData.mangoHeroPrefer.GetPropsCounts(propName).ToString();
	}
}
