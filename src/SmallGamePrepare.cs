/*
 * Shows the chosen level's name and difficulty on the prepare panel. On enable it reads the
 * level's stored star count into _currentDifficult and then builds the label.
 * SmallGameSelect_starSet also calls LevelPrepareInfo directly after a difficulty change.
 */
using UnityEngine;

public class SmallGamePrepare : MonoBehaviour {

    public GameData usedGameData;

    public TweenPosition thisTweenPosition;
    
    public UILabel levelNameShow;

    public string selectedDifficult;

    void ActiveTween() {
        thisTweenPosition.enabled = true;
        thisTweenPosition.Reset();
    }

    void OnEnable()
    {
        usedGameData._currentDifficult = usedGameData.mangoHeroPrefer.GetLevelStars(usedGameData._currentLevel);
        LevelPrepareInfo();
    }

    /// <summary>
    /// Difficulty 1, 2 or 3 picks a localized word, and any other value leaves selectedDifficult as
    /// it was. Only the three level keys below set the label, so any other key keeps the old text.
    /// For example, "forest" at difficulty 3 gives the localized forest name followed by the
    /// localized master word in brackets.
    /// </summary>
    public void LevelPrepareInfo() {
        switch (usedGameData._currentDifficult)
        {
            case 1:
                selectedDifficult = Localization.instance.Get("新手");
                break;
            case 2:
                selectedDifficult = Localization.instance.Get("专家");
                break;
            case 3:
                selectedDifficult = Localization.instance.Get("大师");
                break;
        }

        if (usedGameData._currentLevel == "grassland")
        {
            levelNameShow.text = Localization.instance.Get("呼伦贝尔") + "(" + selectedDifficult + ")";
        }
        if (usedGameData._currentLevel == "glacier")
        {
            levelNameShow.text = Localization.instance.Get("帕米尔") + "(" + selectedDifficult + ")";
        }
        if (usedGameData._currentLevel == "forest")
        {
            levelNameShow.text = Localization.instance.Get("亚马逊") + "(" + selectedDifficult + ")";
        }
    }
}
