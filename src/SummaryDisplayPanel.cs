/*
 * End-of-game panel that waits off screen at y -3000. ShowSummary fills in sprites, localized
 * texts and stats for a win or a loss; on a win it also grants and saves the mango reward. It then
 * moves the panel on screen and replays its tweens. CloseSummary moves it back and closes the
 * reward box.
 */
using UnityEngine;

public class SummaryDisplayPanel : MonoBehaviour 
{
	public OnPlayData usedOnPlayData;

	public UISprite bannerSprite;
	public string vectoryBanner;
	public string loseBanner;
	public UISprite emiratesSprite;
	public string vectoryEmirates;
	public string loseEmirates;
	public TweenPosition emiratesTweenPos;

	public UISprite groundSprite;
	public string vectoryGround;
	public string loseGround;
	public TweenPosition groundTweenPos;

	public UILabel passedTimeLabel;
	public UILabel killedBossLabel;
	public UILabel deadHeroLabel;
	public UILabel titleLabel;
	public UILabel summaryText;

	public UILabel secondButtonLabel;
	public UIButtonMessage secondButtonMethod;
	
	public GameObject vectoryAwardsPanel;
	public GameObject loseHelpPanel;
	public LightMangoBox mangoBox;

	public AudioClip soundClipVictory;
	public AudioClip soundClipLose;
	public TweenScale buttonScale1;
	public TweenScale buttonScale2;

	void Start () {
		transform.localPosition = new Vector3 (0,-3000,-55);
		emiratesTweenPos.Reset ();
		groundTweenPos.Reset ();
	}
	
	public void ShowSummary (bool isSuccessed,float passedTime,int killedBoss,int deadHero) {
		if (isSuccessed) {

			bannerSprite.spriteName = vectoryBanner;

			emiratesSprite.spriteName = vectoryEmirates;
			emiratesSprite.gameObject.transform.localEulerAngles = Vector3.zero;
			groundSprite.spriteName = vectoryGround;
			secondButtonLabel.text = Localization.instance.Get ("继续");
			titleLabel.text = Localization.instance.Get ("胜利");
			summaryText.text = Localization.instance.Get ("勇士，这些都是你的奖励!");
			// The button invokes its handler by this name, so the name must match a method on the
			// button's target.
			secondButtonMethod.functionName = "SubPowerGoNext";
			vectoryAwardsPanel.SetActive (true);
			loseHelpPanel.SetActive (false);
			mangoBox.OpenBox (0,-150,usedOnPlayData.awardsMangoCount);
			
			// The reward is added to the saved count and reported under "GameWin" before
			// PlayerPrefs is flushed.
			usedOnPlayData.usedGameData.mangoCount += usedOnPlayData.awardsMangoCount;
			TDGAVirtualCurrency.OnReward (usedOnPlayData.awardsMangoCount, "GameWin");
			PlayerPrefs.Save ();
			
			if (usedOnPlayData.usedGameData._soundState)
			{
				SoundPlay.Play (soundClipVictory);
			}
			
		}else {

			bannerSprite.spriteName = loseBanner;
			emiratesSprite.spriteName = loseEmirates;
			// On a loss the emblem is flipped 180 degrees around y.
			emiratesSprite.gameObject.transform.localEulerAngles = new Vector3 (0,180,0);
			groundSprite.spriteName = loseGround;
			secondButtonLabel.text = Localization.instance.Get ("重新开始");
			titleLabel.text = Localization.instance.Get ("失败");
			summaryText.text = Localization.instance.Get ("勇士，记得用这个狠狠招待石头人！");
			secondButtonMethod.functionName = "PlayAgain";
			vectoryAwardsPanel.SetActive (false);
			loseHelpPanel.SetActive (true);

			
			if (usedOnPlayData.usedGameData._soundState)
			{
				SoundPlay.Play (soundClipLose);
			}
		}
		// The cast happens before the division. For example, 125.9 s becomes 125, giving "2:5",
		// with no zero padding on the seconds.
		passedTimeLabel.text = ((int) passedTime / 60).ToString () + ":" + ((int) passedTime % 60).ToString ();
		killedBossLabel.text = killedBoss.ToString ();
		deadHeroLabel.text = deadHero.ToString ();
		transform.localPosition = new Vector3 (0,0,-155);
		emiratesTweenPos.Reset ();
		emiratesTweenPos.Play (true);
		groundTweenPos.Reset ();
		groundTweenPos.Play (true);
		
		buttonScale1.enabled = true;
		buttonScale2.enabled = true;
		buttonScale1.Reset ();
		buttonScale2.Reset ();
		buttonScale1.Play (true);
		buttonScale2.Play (true);

	}
	
	public void CloseSummary () {
		transform.localPosition = new Vector3 (0,-3000,-155);
		emiratesTweenPos.Reset ();
		groundTweenPos.Reset ();
		// The box is closed only if it was opened, which happens only on a win.
		if (mangoBox.isOpened) {
			mangoBox.closeBox ();
		}
		loseHelpPanel.SetActive (false);
	}
}
