/*
 * Shows the on or off sprite of a sound or music toggle and flips the stored state when
 * switchState runs.
 */
using UnityEngine;

public class SwitchState : MonoBehaviour {
    public enum SwitchButtonName
    {
        sound,
        music,
    }

	//sound 开关状态
	public string OnSprName;
	public string OffSprName;
	public SwitchButtonName buttonNmae;

    public GameData usedGameData;

    private UISprite Spr;

    private void refreshState() {
		// Stays true for any other button, which then shows the on sprite.
		bool check = true;
		if(buttonNmae == SwitchButtonName.sound)
			check = usedGameData.GetSoundState();
		if(buttonNmae == SwitchButtonName.music)
			check = usedGameData.GetMusicState();
		if(check)
			Spr.spriteName = OnSprName;
		else
			Spr.spriteName = OffSprName;
	}
	// Use this for initialization
	void Start () {
		Spr = GetComponent<UISprite>();
		refreshState();
	}
	
	void switchState() {
		bool check = true;
		if(buttonNmae == SwitchButtonName.sound){
			check = usedGameData.GetSoundState();
			usedGameData.SwitchSoundState();
		}
		if(buttonNmae == SwitchButtonName.music){
			check = usedGameData.GetMusicState();
			usedGameData.SwitchMusicState();
		}
			
		// check holds the state from before the toggle, so a switch that was on now shows
		// OffSprName.
		if(check)
			Spr.spriteName = OffSprName;
		else
			Spr.spriteName = OnSprName;
	}
}
