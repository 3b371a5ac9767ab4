/*
 * Edits one hero's availability and maximum level: one second after Start, ReadData maps the
 * chosen enum to its key, caches both values in public fields and shows them in a checkbox, label
 * and slider. The setters update those fields from the widgets and store them through
 * mangoHeroPrefer, so they need ReadData to have set _thisHeroName first.
 */
using UnityEngine;

public class SetHeroData : MonoBehaviour {
    public enum SelectedHeroName
    {
        fighter,
        rabbi,
        blackcoat
    }
    public GameData usedGameData;
    public SelectedHeroName _thisHero;
    public string _thisHeroName;
    public bool _isHeroAvailable;
    public int _thisHeroLevel;
    public UICheckbox heroCheck;
    public UISlider heroLevelSlider;
    public UILabel heroLevelShowLabel;
    public GameObject smallGroup;
    // Use this for initialization
    void Start()
    {
        Invoke("ReadData", 1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetData()
    {
        // Writes both cached fields together, so each must hold a current value before this runs.
        usedGameData.mangoHeroPrefer.SetHeroAvailable(_thisHeroName, _isHeroAvailable);
        usedGameData.mangoHeroPrefer.SetHeroMaxLevel(_thisHeroName, _thisHeroLevel);
    }

    private void ReadData()
    {
        switch (_thisHero)
        {
            case SelectedHeroName.fighter:
                _thisHeroName = "fighter";
                break;
            case SelectedHeroName.rabbi:
                _thisHeroName = "rabbi";
                break;
            case SelectedHeroName.blackcoat:
                _thisHeroName = "blackcoat";
                break;
            default:
                break;
        }

        _isHeroAvailable = usedGameData.mangoHeroPrefer.GetHeroAvailable(_thisHeroName);
        _thisHeroLevel = usedGameData.mangoHeroPrefer.GetHeroMaxLevel(_thisHeroName);

        heroCheck.isChecked = _isHeroAvailable;
        heroLevelShowLabel.text = _thisHeroLevel.ToString();
        // Slider range 0 to 1 covers levels 0 to 8: level 4 shows as 0.5.
        heroLevelSlider.sliderValue = _thisHeroLevel/8f;
    }

    private void SetAvailableLevel()
    {
        _isHeroAvailable = heroCheck.isChecked;

        usedGameData.mangoHeroPrefer.SetHeroAvailable(_thisHeroName, _isHeroAvailable);

        if (_isHeroAvailable)
            smallGroup.SetActive(true);
        else
            smallGroup.SetActive(false);
    }

    private void SetHeroLevel()
    {

        // A slider value of 0.3 gives round(2.4) = 2.
        _thisHeroLevel = Mathf.RoundToInt(heroLevelSlider.sliderValue * 8);
        heroLevelShowLabel.text = _thisHeroLevel.ToString();
            
        usedGameData.mangoHeroPrefer.SetHeroMaxLevel(_thisHeroName,_thisHeroLevel);
    }

}
