/*
 * Keeps the player's stamina, power out of maxPower, in one instance reachable through
 * playerPower. On login it loads both from cloud buckets and the last regeneration time from
 * PlayerPrefs, or starts a new player at 10 of 10, then regains points every 600 seconds. Every
 * change goes through SavePower, which also refreshes the labels. Starting a game costs one point;
 * without it, one point is offered for 100 mangoes.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;
using System;

public class PowerLimit : MonoBehaviour
{

	public static PowerLimit playerPower;

	public BuyInfoControl infoControl;

	public GameObject powerInfoPanel;

	public GameObject runGameButton;

	public ScreenInfoBoard screenInfoBorad;

	public UILabel[] powerLabel;

	[HideInInspector]
	public int power;
	
	[HideInInspector]
	public int maxPower;

	[HideInInspector]
	public DateTime lastAddPowerTime;

	void Start ()
	{
		if (playerPower == null) {
			playerPower = this;
		} else if (playerPower != this) {
			// A second copy removes only this component and skips the login subscription, so its
			// OnDestroy returns without saving.
			Destroy (this);
			return;
		}
		InfoManager.instance.OnLogin += this.SetData;
	}

	void SetData ()
	{
		if (PlayerPrefs.HasKey ("PowerTime")) { //如果有存紀錄
			LoadPower ();
		} else { //如果沒有存紀錄
			power = 10;
			maxPower = 10;
			lastAddPowerTime = GameData.currentTime ();
			SavePower ();
		}
		InvokeRepeating ("HuifuPower", 600f, 600f);
	}
	private void HuifuPower ()//玩家一離開遊戲時 僅還原體力恢復10倍數的時間 10*3
	{
		System.TimeSpan currentTime = new System.TimeSpan (GameData.currentTime ().Ticks);
		System.TimeSpan gameTime = new System.TimeSpan (lastAddPowerTime.Ticks);
		
		System.TimeSpan cuTime = currentTime.Subtract (gameTime).Duration ();
		
		// Counts whole 10-minute steps since lastAddPowerTime; e.g. 25 minutes gives 2 points and
		// moves the time on 20 minutes.
		int minTime = (int)(cuTime.TotalMinutes / 10);
		
		// The time is moved on by the whole steps only, so the part of a step that has passed
		// counts toward the next one.
		if (minTime > 0) {
			lastAddPowerTime = lastAddPowerTime.AddMinutes ((currentTime < gameTime ? -10 : 10) * minTime);
			AddPower (minTime);
		}
	}

	private void RefreshPowerLabel(){
		for (int i=0; i<powerLabel.Length; i++) {
			powerLabel[i].text = power.ToString() + "/" + maxPower.ToString();
		}
	}

	public void SavePower ()//儲存於手機和金錢場景時
	{
		Debug.Log ("Run save power.");
		InfoManager.instance.SetBucket("power", power);
		InfoManager.instance.SetBucket("maxPower", maxPower);
		PlayerPrefs.SetString ("PowerTime", lastAddPowerTime.ToString ());
		PlayerPrefs.Save ();
		RefreshPowerLabel ();
	}
	private void LoadPower ()//讀取於loading 之後 10分鐘一次
	{
		Debug.Log ("Run load power.");
		// Power and maxPower arrive asynchronously from the cloud buckets, maxPower first, while the
		// time is set right away; the stamina regained while away is added once both have arrived.
		InfoManager.instance.GetBucket("maxPower", m=>{maxPower = m;
			InfoManager.instance.GetBucket("power", p=>{power= p; HuifuPower (); RefreshPowerLabel();});});
		maxPower = 10;
		lastAddPowerTime = DateTime.Parse (PlayerPrefs.GetString ("PowerTime"));
	}
	void OnDestroy ()
	{
		if (playerPower != this) return;
		InfoManager.instance.OnLogin -= this.SetData;
		SavePower ();
	}
	public void AddMaxPower (int added)//增加體力最大值
	{
		maxPower += added;
		SavePower ();
	}
	public bool SubPower (int subed)
	{
		// A cost larger than the power fails with no change; a cost equal to it succeeds and
		// leaves 0.
		if ((power - subed) < 0) {//扣除後體力大於0
			return false;
		} else {
			power -= subed;
			SavePower ();
			return true;
		}
	}
	public void AddPower (int added)
	{
		power += added;
		// Regained or bought points never lift power above maxPower; e.g. 9 of 10 plus 2 gives 10.
		if (power > maxPower) {
			power = maxPower;
		}
		SavePower ();
	}
	private void RunGame ()
	{
		RunGameValue (runGameButton, "SwitchPanel");
	}
	public void RunGameValue (GameObject r, string m)
	{
		if (this.SubPower (1)) {
			powerInfoPanel.gameObject.SetActive (true);
			TweenAlpha TA_p = powerInfoPanel.GetComponent<TweenAlpha> ();
			TA_p.eventReceiver = this.gameObject;
			TA_p.callWhenFinished = "ClosePanelAndRunGame";
			TA_p.Reset ();
			TA_p.Play (true);
			powerInfoPanel.GetComponent<TweenPosition> ().Reset ();
			powerInfoPanel.GetComponent<TweenPosition> ().Play (true);
		} else {
			// The %d in the localized text is filled with 100, the mango price that BuyPower
			// charges for one point.
			infoControl.ShowBuyInfo (this.gameObject, "BuyPower", Localization.instance.Get ("是否花费%d芒果补充体力？").Replace ("%d", "100"));//购买体力
		}
		// The target and method are kept on both paths; only ClosePanelAndRunGame, set as the
		// fade's finish callback, uses them.
		recieveObj = r;
		objMethod = m;
	}
	
	GameObject recieveObj;
	string objMethod;
	
	private void ClosePanelAndRunGame ()
	{
			powerInfoPanel.SetActive (false);
			recieveObj.SendMessage (objMethod);	
	}
	private void BuyPower ()
	{
		infoControl.HideBuyInfo ();
		// GameData must sit on the same GameObject as this component.
		GameData gameD = this.GetComponent<GameData> ();
		if (gameD.mangoCount >= 100) {
			gameD.mangoCount -= 100;
			AddPower (1);
		} else {
			screenInfoBorad.ShowLabel (Localization.instance.Get ("芒果不够，请到商店中购买芒果。"));
		}
	}

}
