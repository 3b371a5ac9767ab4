/*
 * Edits one level's settings through UI widgets: one second after Start, ReadData loads
 * availability and the count of available sub-levels into a checkbox, label and slider, and the
 * two setters write widget changes back to mangoHeroPrefer. Both setters rely on _thisLevelName,
 * which stays null until ReadData has run.
 */
using UnityEngine;

public class SetGameData : MonoBehaviour {
    public enum SelectedLevelName
    {
        grassland,
        glacier,
        forest
    }
    public GameData usedGameData;


    public SelectedLevelName _selectLevelName;

    public UICheckbox levelCheck;
    public UISlider smallLevelSlider;
    public UILabel smallLevelShowLabel;
    public GameObject smallGroup;

    private string _thisLevelName;
	// Use this for initialization
	void Start () {
        Invoke("ReadData", 1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void ReadData()
    {
        switch (_selectLevelName)
        { 
            case SelectedLevelName.grassland:
                _thisLevelName = "grassland";
                break;
            case SelectedLevelName.glacier:
                _thisLevelName = "glacier";
                break;
            case SelectedLevelName.forest:
                _thisLevelName = "forest";
                break;
            default:
                break;
        }
        smallLevelShowLabel.text = usedGameData.mangoHeroPrefer.GetAvailableLevels(_thisLevelName).ToString();
        levelCheck.isChecked = usedGameData.mangoHeroPrefer.GetLevelIsAvailable(_thisLevelName);
        // The slider spans 0 to 60 levels, so 30 available levels show as 0.5.
        smallLevelSlider.sliderValue = usedGameData.mangoHeroPrefer.GetAvailableLevels(_thisLevelName) / 60f;
    }

    private void SetAvailableLevel()
    {
        usedGameData.mangoHeroPrefer.SetLevelIsAvailable(_thisLevelName, levelCheck.isChecked);
        // The sub-level controls are shown only while the level is enabled.
        if (levelCheck.isChecked)
            smallGroup.SetActive(true);
        else
            smallGroup.SetActive(false);
    }

    private void SetSmallLevel()
    {
        // Rounds back to a whole level: a slider value of 0.25 gives 15.
        int _showlevel = Mathf.RoundToInt(smallLevelSlider.sliderValue * 60);
        smallLevelShowLabel.text = _showlevel.ToString();
        usedGameData.mangoHeroPrefer.SetAvailableLevels(_thisLevelName, _showlevel);
    }

}
