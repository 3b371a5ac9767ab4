using UnityEngine;

/// <summary>
/// The props offered on the summary panel; each label shows the owned count of the prop of the
/// same index.
/// </summary>
public class SummaryPropPanel : MonoBehaviour 
{
	public GameData  usedGameData;
	
	// Names from PropSelect_Slot.propNames, e.g. "lighting".
	public string[]  propNames;
	public UILabel[] countLabels;
	
	void OnEnable()
	{
		RefreshPropCount();
	}
	
	public void RefreshPropCount()
	{
		for(int i=0;i<propNames.Length;i++)
		{
			countLabels[i].text = usedGameData.mangoHeroPrefer.GetPropsCounts(propNames[i]).ToString();
		}
	}
}
