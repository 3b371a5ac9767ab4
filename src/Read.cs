/*
 * Test behaviour that, on start, reads character, wave and stage assets through
 * WPReadCharacterData and logs a few fields of each entry, with divider lines between the three
 * groups.
 */
using UnityEngine;
using System.Collections.Generic;

//for test

public class Read : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		WPReadCharacterData _read_character = new WPReadCharacterData();
		// Loads the character holder asset named tank from Resources.
		List<CharacterData> _data = _read_character.ReadCharacterAsset("tank");
		foreach(CharacterData _tmp in _data)
		{
			Debug.Log(_tmp.characterName);
			Debug.Log(_tmp.element.missrate);
		}
		Debug.Log("///////////////////////////////////////////////////////////");
		List<WaveData> _wave = _read_character.ReadWaveAsset();
		foreach(WaveData _tmp in _wave)
		{
			Debug.Log(_tmp.waveName);
			Debug.Log(_tmp.bossSequence.Count);
		}
		Debug.Log("///////////////////////////////////////////////////////////");
		List<StageData> _stage = _read_character.ReadStageAsset();
		foreach(StageData _tmp in _stage)
		{
			Debug.Log(_tmp.number);
			Debug.Log(_tmp.pathNum);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
