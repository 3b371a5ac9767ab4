/*
 * Shows the stored mango count after a one-second delay; SetData replaces it with the number typed
 * into the input and persists it with StoreMangos.
 */
using UnityEngine;

public class SetMangoData : MonoBehaviour {

    public GameData usedGameData;
    public UILabel mangoCountShow;
    public UIInput mangoInput;

    public int _mangoCounts;
    // Use this for initialization
    void Start ()
    {
        Invoke("GetData", 1f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void SetData()
    {
        // int.Parse throws on text that isn't a whole number, before anything is changed.
        _mangoCounts = int.Parse(mangoInput.text);
        mangoCountShow.text = _mangoCounts.ToString();
        usedGameData.mangoHeroPrefer.mango = _mangoCounts;
        usedGameData.mangoHeroPrefer.StoreMangos();
    }

    void GetData()
    {
        _mangoCounts = usedGameData.mangoHeroPrefer.mango;
        mangoCountShow.text = _mangoCounts.ToString();
    }
}
