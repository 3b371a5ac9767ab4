using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The heroes fighter, rabbi and blackCoat, told apart by the GameObject tag. Stats per level come
/// from the hero's data asset: tank (fighter), fs (rabbi), ms (blackCoat), one entry a level.
/// </summary>
public class Hero : GameHero
{
	private List<CharacterData> levelData;

	/// <summary>
	/// Places the hero at grid cell _pos with the stats of _inLevel; it drops in from above.
	/// </summary>
	public override void CreatHero (int _inLevel, Vector2 _pos) {
		InitializeHero (_pos);
		level = _inLevel;
		SetAttribute (GetCharacterDataFromPlayData (level));
		InitHeroBody (level);
		Vector2 _localPos = usedOnPlayData.OnPlayPosArray.ConvertArrayPosToLoacalPos (_pos);
		transform.localPosition = new Vector3 (_localPos.x, _localPos.y, -4);
		SetCreateDownPos (_localPos);
	}

	public override CharacterData GetCharacterDataFromPlayData (int _level) {
		if (levelData == null) {
			levelData = new WPReadCharacterData ().ReadCharacterAsset (DataAssetName ());
		}
		return levelData [_level - 1];
	}

	public override void CharacterDead () {
		usedOnPlayData.RemoveHero (heroInArryPos, true);
	}

	private string DataAssetName () {
		switch (gameObject.tag) {
		case "fighter":
			return "tank";
		case "rabbi":
			return "fs";
		default:
			return "ms";
		}
	}
}
