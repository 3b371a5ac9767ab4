/*
 * Shows a daily login reward panel and keeps a login streak in PlayerPrefs. Half a second after
 * Start, the date of LastDate is compared with today's date from GameData. On the same day nothing
 * is shown, on the next day the stored ContinueLogin count is kept, and on a first run or any
 * other gap the count restarts at 1. GetAward adds that day's awardList entry to the mango count,
 * then advances or wraps the count and stamps LastDate.
 */
using UnityEngine;

public class LoginAward : MonoBehaviour 
{
	public int[] awardList;

	public GameObject[] buttonList;

	public GameObject awardPanel;

	public GameData usedGameData;

	// Use this for initialization
	void Start () 
	{
		awardPanel.SetActive(false);
		Invoke("IsSetData", 0.5f);
	}


	void IsSetData()
	{
		SetData();
	}
	void SetData()
	{
		if (PlayerPrefs.HasKey("ContinueLogin"))
		{
			System.DateTime saveDate = System.DateTime.Parse(PlayerPrefs.GetString("LastDate")).Date;
			System.DateTime currentTime = GameData.currentTime().Date;
			
			System.TimeSpan ShowTime = currentTime.Subtract(saveDate);
			if (ShowTime.Days == 0)
			{
				return;//不出現大提示
			}
			else if(ShowTime.Days == 1)
			{
				ShowAwardPanel(PlayerPrefs.GetInt("ContinueLogin"));//有存紀錄，繼續累積天數。
			}
			else
			{
				PlayerPrefs.SetInt("ContinueLogin", 1);
				// LastDate is set to yesterday, so a reward not yet claimed shows again on a later
				// launch the same day.
				System.DateTime tempDate = GameData.currentTime().AddDays(-1);
				PlayerPrefs.SetString("LastDate", tempDate.ToString());
				ShowAwardPanel(1);
			}
		}
		else
		{
			PlayerPrefs.SetInt("ContinueLogin", 1);
			System.DateTime tempDate = GameData.currentTime().AddDays(-1);
			PlayerPrefs.SetString("LastDate", tempDate.ToString());
			ShowAwardPanel(1);
		}
	}

	void ShowAwardPanel(int loginTimes)
	{
		int thisLevel = PlayerPrefs.GetInt("ContinueLogin");

		awardPanel.SetActive(true);
		// The slot whose number equals the saved count plays its scale tween; the rest stop and
		// return to 126 by 91.
		for(int i =0 ; i < buttonList.Length; i++)
		{
			if(thisLevel == (i+1))
				buttonList[i].GetComponent<TweenScale>().enabled = true;
			else
			{
				buttonList[i].GetComponent<TweenScale>().enabled = false;
				buttonList[i].transform.localScale = new Vector3(126, 91, 1);
			}
		}
	}


	void CloseAwardPanel()
	{
		awardPanel.SetActive(false);
	}


	void GetAward()
	{
		usedGameData.mangoCount += awardList[PlayerPrefs.GetInt("ContinueLogin")-1];

		if(PlayerPrefs.GetInt("ContinueLogin") >= awardList.Length)
			PlayerPrefs.SetInt("ContinueLogin", 1);
		else
			PlayerPrefs.SetInt("ContinueLogin", PlayerPrefs.GetInt("ContinueLogin") +1);

		PlayerPrefs.SetString("LastDate", GameData.currentTime().ToString());

		CloseAwardPanel();
	}

}
