/*
 * Runs a modal confirm dialog shared by several screens. A ShowBuyInfo overload stores a receiver
 * object and a method name, fills the text, slides the panel in from its tween start and pauses
 * the game through GameData. Accept sends the stored method name to the receiver; cancel hides the
 * panel and unpauses.
 */
using UnityEngine;

public class BuyInfoControl : MonoBehaviour 
{
	public GameData usedGameData;
	public TweenPosition tweenIn;
	public UILabel infoText;
	public UILabel costText;
	public UILabel mangoText;

	public GameObject[] countObjs;

	private GameObject receiveObject;
	private string acceptMethod;

	// Use this for initialization
	void Start () 
	{
		usedGameData.MangoChanged += RefreshMangoCount;
	}
	
	public void ShowBuyInfo(GameObject _receiveObj, string _acceptMethod, string _infoText, int _buyCost)
	{
		receiveObject = _receiveObj;
		acceptMethod = _acceptMethod;
		infoText.text = _infoText;
		costText.text = _buyCost.ToString();
		RefreshMangoCount();

		foreach(var obj in countObjs)
		{
			obj.SetActive(true);
		}

		tweenIn.gameObject.SetActive(true);
		tweenIn.enabled = true;
		tweenIn.transform.localPosition = tweenIn.from;
		tweenIn.Reset();

		usedGameData._isPause = true;
	}

	/// <summary>
	/// This overload, with no price, hides the price and balance widgets and leaves costText as it
	/// was.
	/// </summary>
	public void ShowBuyInfo(GameObject _receiveObj, string _acceptMethod, string _infoText)
	{
		foreach(var obj in countObjs)
		{
			obj.SetActive(false);
		}

		receiveObject = _receiveObj;
		acceptMethod = _acceptMethod;
		infoText.text = _infoText;
		
		tweenIn.gameObject.SetActive(true);
		tweenIn.enabled = true;
		tweenIn.transform.localPosition = tweenIn.from;
		tweenIn.Reset();

		usedGameData._isPause = true;
	}

	public void HideBuyInfo()
	{
		if(tweenIn.gameObject.activeSelf == true)
			tweenIn.gameObject.SetActive(false);
		
		usedGameData._isPause = false;
	}

	/// <summary>
	/// Neither hides the dialog nor unpauses, so the receiver's method must do that, as SwitchUser
	/// and CallReview do.
	/// </summary>
	private void RunAccept()
	{
		receiveObject.SendMessage(acceptMethod);
	}

	private void RunCancel()
	{
		HideBuyInfo();
	}

	private void RefreshMangoCount()
	{
		mangoText.text = usedGameData.mangoCount.ToString();
	}
}
