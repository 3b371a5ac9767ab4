/*
 * Edits one prop's availability and count: one second after Start, ReadData maps the selected enum
 * to its key, GetData loads both values into public fields, and the checkbox and label show them.
 * SetIsAvailable and SetCount each change one field from the UI and then call SetData, which
 * writes both fields back.
 */
using UnityEngine;

public class SetPropData : MonoBehaviour {

    public enum SelectedPropName
    {
        lighting,
        shovel,
        snow,
        mangoFall,
        quake
    }
    public GameData usedGameData;
    public SelectedPropName _thisProp;
    public string _thisPropName;
    public UILabel showNameLabel;
    public UICheckbox PropCheck;
    public GameObject smallGroup;
    public bool _isPropAvailable;
    public int _thisPropCount;

    public UIInput propCountInput;
    public UILabel propCountShowLabel;


    // Use this for initialization
    void Start()
    {
        Invoke("ReadData", 1f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void ReadData()
    { 
        switch (_thisProp)
        {
            case SelectedPropName.lighting:
                _thisPropName = "lighting";
                break;
            case SelectedPropName.mangoFall:
                _thisPropName = "mangoFall";
                break;
            case SelectedPropName.quake:
                _thisPropName = "quake";
                break;
            case SelectedPropName.shovel:
                _thisPropName = "shovel";
                break;
            case SelectedPropName.snow:
                _thisPropName = "snow";
                break;
        }

        GetData();

        PropCheck.isChecked = _isPropAvailable;
        propCountShowLabel.text = _thisPropCount.ToString();
    }


    private void GetData()
    {
        _isPropAvailable = usedGameData.mangoHeroPrefer.GetPropsIsAvailable(_thisPropName);
        _thisPropCount = usedGameData.mangoHeroPrefer.GetPropsCounts(_thisPropName);
    }

    private void SetData()
    {

        // Because both fields are written, the one not being edited is stored as last cached;
        // after SetCount, for example, availability is rewritten from _isPropAvailable.
        usedGameData.mangoHeroPrefer.SetPropsIsAvailable(_thisPropName,_isPropAvailable);
        usedGameData.mangoHeroPrefer.SetPropsCounts(_thisPropName, _thisPropCount);
    }

    private void SetIsAvailable()
    {
        _isPropAvailable = PropCheck.isChecked;

        SetData();
    }

    private void SetCount()
    {
        // int.Parse throws on non-numeric input, so neither the label nor the stored count
        // changes.
        _thisPropCount = int.Parse(propCountInput.text);
        propCountShowLabel.text = _thisPropCount.ToString();

        SetData();
    }
}
