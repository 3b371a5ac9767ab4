/*
 * GoToRun sets two hero slots and two prop slots, persists them with StoreAll, then loads the next
 * scene by build index.
 */
using UnityEngine;

public class RunProgram : MonoBehaviour {

    public GameData usedGameData;
    private void GoToRun()
    {
        usedGameData.mangoHeroPrefer.availableHeroSlot = 2;
        usedGameData.mangoHeroPrefer.availablePropSlot = 2;
        usedGameData.mangoHeroPrefer.StoreAll();

        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
