/*
 * Runs one of three difficulty buttons, levels 1 to 3, linked through other1 and other2 so that
 * one stays selected. A button unlocks when the level's stored star count reaches its level.
 * Clicking an unlocked button writes the difficulty into GameData, then refreshes the prepare
 * panel's label and every stage button tagged SmallGameSelect. Clicking a locked button says which
 * lower difficulty to finish first.
 */
using UnityEngine;

public class SmallGameSelect_starSet : MonoBehaviour {

    // 星级设置 1 => 新手 2 => 专家 3 => 大师

    public GameData usedGameData;

    public UISprite starSprite;

    public string lockedSprite;
    public string availableSprite;
    public string availableSetlectedSprite;

    public int thisButtonLevel;
    public bool isSelected;

    public SmallGameSelect_starSet other1;

    public SmallGameSelect_starSet other2;

    public ScreenInfoBoard infoBoard;

    public SmallGamePrepare smallGamePreparePanel;

    void OnEnable()
    {
        // The locked state is kept in starSprite.enabled, which RefreshSprite and OnThisClick read
        // later.
        if (usedGameData.mangoHeroPrefer.GetLevelStars(usedGameData._currentLevel) >= thisButtonLevel)
        {
            starSprite.enabled = true;
            if (usedGameData._currentUsedDifficult == thisButtonLevel)
            {
                isSelected = true;
                RefreshSprite();
                DeselectOthers();
            }
        }
        else
        {
            starSprite.enabled = false;
        }
        // This second refresh covers buttons that are unlocked but not the current difficulty, as
        // well as locked ones.
        RefreshSprite();
    }

    void OnThisClick()
    {
        if (starSprite.enabled)
        {
            isSelected = true;
            RefreshSprite();
            DeselectOthers();

            // Both fields get the same value, so the min taken in SmallGameSelect.RefreshSprite
            // picks this tier.
            usedGameData._currentDifficult = thisButtonLevel;
            usedGameData._currentUsedDifficult = thisButtonLevel;

            GameObject[] obj = GameObject.FindGameObjectsWithTag("SmallGameSelect");
            smallGamePreparePanel.LevelPrepareInfo();
            foreach (GameObject s in obj)
            {
                s.GetComponent<SmallGameSelect>().RefreshSprite();
            }
        }
        else {
            // Only levels 2 and 3 show a message; clicking a locked level 1 does nothing.
            if (thisButtonLevel == 2) {
                infoBoard.gameObject.SetActive(true);
                infoBoard.ShowLabel(Localization.instance.Get("请先完成%s难度").Replace("%s",Localization.instance.Get("新手")));
            }
            if (thisButtonLevel == 3)
            {
                infoBoard.gameObject.SetActive(true);
                infoBoard.ShowLabel(Localization.instance.Get("请先完成%s难度").Replace("%s", Localization.instance.Get("专家")));
            }
        }
    }

    public void RefreshSprite()
    {

        if (starSprite.enabled)
        {
            if (isSelected)
            {
                GetComponent<UISprite>().spriteName = availableSetlectedSprite;
            }
            else
            {
                GetComponent<UISprite>().spriteName = availableSprite;
            }
        }
        else
        {
            GetComponent<UISprite>().spriteName = lockedSprite;
        }
    }

    void DeselectOthers() {
        other1.isSelected = false;
        other1.RefreshSprite();
        other2.isSelected = false;
        other2.RefreshSprite();
    }
}
