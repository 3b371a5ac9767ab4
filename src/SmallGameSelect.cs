/*
 * Drives one numbered stage button in the stage grid. Its locked or unlocked look is recomputed on
 * enable and whenever SmallGameSelect_starSet changes difficulty. A click either shows a locked
 * notice or stores the chosen stage number and asks the panel button to switch panels.
 */
using UnityEngine;

public class SmallGameSelect : MonoBehaviour {

    public GameData usedGameData;
    
    public ScreenInfoBoard screenInfoBoard;

    public UILabel numberLabel;
    public int buttonNumber;

    public string state1Sprite;
    public string state2Sprite;
    public string state3Sprite;
    public string stateLocked;

    public UIPanelBotton uibutton;

    UISprite buttonSprite;

    void OnEnable() {
        buttonSprite = GetComponent<UISprite>();
        RefreshSprite();
    }

    /// <summary>
    /// Stages come in blocks of 20 per difficulty, and the global index is (difficulty - 1) * 20 +
    /// buttonNumber. So button 5 at difficulty 2 is stage 25, and it unlocks when at least 25
    /// levels are available. The sprite tier is the smaller of the used difficulty and the reached
    /// difficulty.
    /// </summary>
    public void RefreshSprite() {
        if (usedGameData.mangoHeroPrefer.GetAvailableLevels(usedGameData._currentLevel) >= ((usedGameData._currentUsedDifficult - 1) * 20 + buttonNumber))
        {
            numberLabel.enabled = true;
            switch (usedGameData._currentUsedDifficult > usedGameData._currentDifficult ? usedGameData._currentDifficult : usedGameData._currentUsedDifficult)
            {
                case 1:
                    buttonSprite.spriteName = state1Sprite;
                    break;
                case 2:
                    buttonSprite.spriteName = state2Sprite;
                    break;
                case 3:
                    buttonSprite.spriteName = state3Sprite;
                    break;
            }
        }
        else
        {
            buttonSprite.spriteName = stateLocked;
            numberLabel.enabled = false;
        }
    }

    /// <summary>
    /// The label's enabled state works as the lock flag set by RefreshSprite, so RefreshSprite must
    /// have run before a click is handled.
    /// </summary>
    void OnThisClick() {
        if (!numberLabel.enabled)
        {
            screenInfoBoard.gameObject.SetActive(true);
            screenInfoBoard.ShowLabel(Localization.instance.Get("此关卡尚未开启"));
        }
        else
        {
            // Uses the same block-of-20 index as RefreshSprite, so the stored stage matches the
            // one that was checked as unlocked.
            usedGameData._currentUsedSmallGame = ((usedGameData._currentUsedDifficult - 1) * 20 + buttonNumber);
            uibutton.SendMessage("SwitchPanel");
        }
    }
}
