/*
 * In Awake, adopts the mangoHeroPrefer of an object tagged PresetGameData and destroys that
 * object, or sets default values with InitValue when no such object exists.
 */
using UnityEngine;

public class TransmissionGameData : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {

        GameData _mangoHeroPrefer = GetComponent<GameData>();
	   GameObject gb = GameObject.FindGameObjectWithTag("PresetGameData");
	   if(gb != null)
		{ 
            _mangoHeroPrefer.mangoHeroPrefer = gb.GetComponent<GameData>().mangoHeroPrefer;
            Destroy(gb);
            Debug.Log(gb + " is find!!");
	    }
	else
		{
            _mangoHeroPrefer.InitValue();
	    }
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
