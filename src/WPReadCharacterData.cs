/*
 * Builds runtime data lists from ScriptableObject assets loaded through Resources.
 * ReadCharacterAsset copies each WPCharacterData into a CharacterData. ReadWaveAsset loads wave1
 * to wave60 and ReadStageAsset loads 1_1 to 5_20; each list is then reordered by a sort method
 * that places entries by the number parsed from their names. GetStringUp and GetStringLow split a
 * stage number at its underscore, and SetNormalBossAndBigBoss splits characters into two lists by
 * the number in their names.
 */
using UnityEngine;
using System.Collections.Generic;

public class WPReadCharacterData 
{
	public List<CharacterData> ReadCharacterAsset(string _name)
	{
		string _path = _name;
		// If nothing loads at this path, the cast yields null and the foreach throws a
		// NullReferenceException.
		WPCharacterDataHolder _wp_data_holder = (WPCharacterDataHolder)Resources.Load(_path);
		List<CharacterData> character_data_list = new List<CharacterData>();
		CharacterData _data;
		foreach(WPCharacterData _wp_data in _wp_data_holder.wpDataList)
		{
			_data = null;
			_data = new CharacterData();
			_data.characterName = _wp_data.characterName;

			_data.element.attackInternal = _wp_data.attackInternal;
			_data.element.attackRange = _wp_data.attackRange;
			_data.element.blood = _wp_data.blood;
			_data.element.critate = _wp_data.critate;
			_data.element.isSingleAttack = _wp_data.isSingleAttack;
			_data.element.missrate = _wp_data.missrate;
			_data.element.skillCDtime = _wp_data.skillCDtime;
			_data.element.skillDamage = _wp_data.skillDamage;
			_data.element.skillRange = _wp_data.skillRange;
			_data.element.strength = _wp_data.strength;

			character_data_list.Add(_data);
		}
		return character_data_list;
	}

	public List<WaveData> ReadWaveAsset()
	{
		List<WaveData> _wave_data = new List<WaveData>();
		
		{
			WaveData _tmp_wave_data;
			// i runs from 1 to 60, so assets named wave1 to wave60 must all exist.
			for(int i = 1; i < 61; ++i)
			{
				string _name = "wave" + i.ToString();
				_tmp_wave_data = null;
				_tmp_wave_data = new WaveData();
				WPWaveDataHolder _holder = (WPWaveDataHolder)Resources.Load(_name);
				
				_tmp_wave_data.bossNum = _holder.bossNum;
				_tmp_wave_data.bossSequence = _holder.bossSequence;
				_tmp_wave_data.defaultBossLevel = _holder.defaultBossLevel;
				_tmp_wave_data.money = _holder.money;
				_tmp_wave_data.time = _holder.time;
				_tmp_wave_data.waveName = _holder.waveName;
				_wave_data.Add(_tmp_wave_data);
				
			}
		}
		return SortWaveData(_wave_data);
	}

	public List<StageData> ReadStageAsset()
	{
		List<StageData> _stage_data = new List<StageData>();

		{
			StageData _tmp_wave_data;
			// Five groups of 20: names run 1_1 to 1_20, then 2_1 and onward up to 5_20, 100 assets
			// in all.
			for(int j = 1; j < 6; ++j)
			{
				for(int i = 1; i < 21; ++i)
				{
					_tmp_wave_data = null;
					_tmp_wave_data = new StageData();
					string _name = j.ToString() + "_" + i.ToString();
					WPStageDataHolder _holder = (WPStageDataHolder)Resources.Load(_name);
					
					// Text such as 2_5 becomes the flat index (2 - 1) * 20 + 5 = 25; the factor 20
					// matches the inner loop count.
					_tmp_wave_data.number = (int.Parse(GetStringUp(_holder.number)) - 1) * 20 + int.Parse(GetStringLow(_holder.number));
					_tmp_wave_data.pathNum = _holder.pathNum;
					_tmp_wave_data.userMoney = _holder.userMoney;
					_tmp_wave_data.wave = _holder.wave;
					_stage_data.Add(_tmp_wave_data);
				}
			}
		}
		
		return SortStageData(_stage_data);
	}

	private string GetStringUp(string str)
	{
		string _string = string.Empty;
		// Collects the characters before the first underscore, or the whole string if it has none.
		foreach(char c in str)
		{
			if(c == '_')
				break;
			_string += c.ToString();
		}
		return _string;
	}

	private string  GetStringLow(string str)
	{
		string _string = string.Empty;
		bool _is_len = false;
		// Keeps everything after the first underscore and skips any later underscore, so a_b_c
		// gives bc.
		foreach(char c in str)
		{
			if(c == '_')
			{
				_is_len = true;
				continue;
			}else if(_is_len)
			{
				_string += c.ToString();
			}
		}
		return _string;
	}

	public void SetNormalBossAndBigBoss(ref List<CharacterData> _normalBoss,ref List<CharacterData> _bigBoss,string _file)
	{
		List<CharacterData> _character_data = ReadCharacterAsset(_file);
		_normalBoss.Clear();
		_bigBoss.Clear();
		foreach(CharacterData _tmp in _character_data)
		{
			string _name1 = _tmp.characterName.Replace("boss",string.Empty);
			int _num1;
			// boss12 gives 12 and goes to the normal list, while boss100 goes to the big list; a
			// name that fails to parse leaves _num1 at 0, so it counts as normal.
			int.TryParse(_name1,out _num1);
			if(_num1 < 99)
			{
				_normalBoss.Add(_tmp);
			}else{
				_bigBoss.Add(_tmp);
			}
		}
	}
	public List<WaveData> SortWaveData(List<WaveData> _wave_data)
	{
		List<WaveData> _wave_data_list = new List<WaveData>(_wave_data.Count);

		// The list is filled with one existing entry so that every index can be assigned below;
		// this needs at least four input waves.
		for(int i = 0; i < _wave_data.Count; ++i)
		{
			_wave_data_list.Add(_wave_data[3]);
		}

		for(int i = 0; i < _wave_data.Count; ++i)
		{
			// A waveName such as wave12 yields 12 and lands at index 11; a duplicate number
			// overwrites the earlier entry, and any slot that is not assigned keeps the filler.
			_wave_data_list[int.Parse(_wave_data[i].waveName.Substring(4)) - 1] = _wave_data[i];
		}

		return _wave_data_list;
	}

	public List<StageData>  SortStageData(List<StageData> _stage_data)
	{
		List<StageData> _stage_data_list = new List<StageData>(_stage_data.Count);
		
		for(int i = 0; i < _stage_data.Count; ++i)
		{
			_stage_data_list.Add(_stage_data[0]);
		}
		
		for(int i = 0; i < _stage_data.Count; ++i)
		{
			// Stage 25 from the example above goes to index 24; a number above Count throws
			// ArgumentOutOfRangeException.
			_stage_data_list[_stage_data[i].number - 1] = _stage_data[i];
		}
		return _stage_data_list;
	}

}
