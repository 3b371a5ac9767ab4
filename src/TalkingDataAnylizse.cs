/*
 * Starts a TalkingDataGA session with a channel ID, registers an anonymous account keyed by device
 * ID, and ends the session on destroy.
 */
using UnityEngine;

public class TalkingDataAnylizse : MonoBehaviour {

	// Use this for initialization
	void Start () {

		string channelID = "NewVersionTest";

		TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", channelID);
		TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
		account.SetAccountType(AccountType.ANONYMOUS);
	}

	void OnDestroy(){
		TalkingDataGA.OnEnd();
	}
}
