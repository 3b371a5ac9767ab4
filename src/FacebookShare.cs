/*
 * Drives a Facebook button. A click logs in when no one is logged in; otherwise the shared confirm
 * dialog asks whether to switch account, and accepting runs SwitchUser, which hides the dialog,
 * logs out and logs in again. ShareToFacebook captures the screen and posts it as a PNG to the
 * user's photos.
 */
using UnityEngine;
using System.Collections;

public class FacebookShare : MonoBehaviour 
{
	public BuyInfoControl infoControl;
	public GameObject fbButton;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick()
	{
		if(!FB.IsLoggedIn)
		{
			GetComponent<SocialScript>().Login(LoginCallback);
		}
		else
		{
			infoControl.ShowBuyInfo(gameObject, "SwitchUser", "当前已有帐号登陆，是否使用新的帐号登录？");
		}
	}

	void LoginCallback(bool result)
	{
	}

	void SwitchUser()
	{
		infoControl.HideBuyInfo();
		GetComponent<SocialScript>().Logout();
		GetComponent<SocialScript>().Login(LoginCallback);
	}

	void ShareToFacebook()
	{
		StartCoroutine(CaptrueScreen());
		fbButton.SetActive(false);
	}
	
	IEnumerator CaptrueScreen()
	{
		// ReadPixels needs the finished frame, so the capture waits for the end of the frame.
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();
        Destroy(tex);
		
		WWWForm wwwForm = new WWWForm();
        wwwForm.AddBinaryData("芒果英雄！太好玩啦！", screenshot, "InteractiveConsole.png");

		FB.API("me/photos", Facebook.HttpMethod.POST, Callback, wwwForm);
    }

	void Callback(FBResult result)
	{
	}
}
