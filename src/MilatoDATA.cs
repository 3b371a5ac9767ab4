/*
 * Registers and logs a player in against a remote API using HTTP form posts. Start initialises the
 * SDK, restores a saved gdi_id from PlayerPrefs and schedules Init half a second later. Init posts
 * device data; on success, an empty gdi_id opens the register panel, and otherwise Login runs.
 * Register stores the returned id and the credentials, then calls Login, which sets the static
 * isLogin flag. Every request goes through WWW_Post, which passes the response text to a callback
 * that decodes it with MiniJSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class MilatoDATA : MonoBehaviour {
	public GameObject registerPanel;
	public UIInput nameInput;
	public UIInput passInput;
	public UILabel infoLabel;

	//是否成功初始化标示
	private bool isInited
	{
		get{
			return !string.IsNullOrEmpty(gdi_id);
		}
	}

	//所有http请求都必须的字符串
	[HideInInspector]
	public static bool isLogin = false;
	/// <summary>
	/// Empty until restored in Start or filled from the init or reg response; Init checks whether
	/// it is empty to choose between registering and logging in.
	/// </summary>
	private string gdi_id = string.Empty;
	// 为了防止数据被轻易篡改采用md5(imei+gid+phoneModel+gameToken)
	private string gameToken = "YOUR_GAME_TOKEN";

	#region Unity生命周期函数
	// Use this for initialization
	void Start () {
		//初始化ＳＤＫ，暴露出玩家的设备ＩＤ
		WapsUnitySDK.init();

		// Restoring a saved id here is what makes Init log in silently instead of showing the
		// register panel.
		if(PlayerPrefs.HasKey("gdi_id"))
		{
			//如果用户之前已经登陆过了则读取其上次的用户信息
			gdi_id = PlayerPrefs.GetString("gdi_id");
		}

		//调整初始化时机
		Invoke("Init",0.5f);
	}
	#endregion

	//初始化策略及运营平台
	private void Init()
	{
		
		string URL = "http://api.game.example/index.php?m=api&t=init";
		string imei = string.Empty; //设备唯一标示符
		string phonemodel = string.Empty; //设备型号
		string token = string.Empty;   //预防数据被篡改的字符串

		imei = WapsUnitySDK.getUserID();
		phonemodel = SystemInfo.deviceModel; //获取设备型号
        
		Dictionary<string,string> args = new Dictionary<string, string>();

		args.Add("imei",imei);
		args.Add("gid","1");
		args.Add("phoneModel",phonemodel);
		args.Add("source","none");

		// The token is the MD5 of imei, the gid string 1 sent above, the device model and
		// gameToken, joined in that order with no separators.
		token = imei+"1"+phonemodel+gameToken;
		token = Utils.GetStringMD5(token);

		args.Add("token",token);

		                 
		StartCoroutine(WWW_Post(URL,args,
		                (string s)=>{

			
			Hashtable ijo = MiniJSON.jsonDecode(s) as Hashtable;
			if(ijo["type"].ToString() == "success")//请求成功
			{
				Hashtable info = (Hashtable)ijo["info"];
				Debug.Log ("g:" + info["gdi_id"].ToString());

				// On a first run the server-issued id is held only in memory; it reaches
				// PlayerPrefs only after Register succeeds.
				if(string.IsNullOrEmpty(gdi_id)) //如果用户之前没有用过本服务，则显示注册信息框
				{
					gdi_id = info["gdi_id"].ToString();
					ShowRegister();
				}else{ //静默的进行远程注册用户
					Login();
				}
				
			}

		}
		));
	}
	//第一次运行时用户应该注册他的身份信息
	private void ShowRegister()
	{
		registerPanel.SetActive(true);

	}

	//用户注册流程
	private void Doregister()
	{
		// The callback receives null on success, which hides the panel, or the server's info text,
		// which is shown in infoLabel.
		Register(nameInput.text,passInput.text,
		         (string result)=>{
			if(result == null)
			{//如果返回为null表示用户成功注册
				registerPanel.SetActive(false);
			}else{//打印出服务器反馈回来的错误信息
				infoLabel.text = result;
			}
		});
	}
	//注册身份
	private void Register(string username,string password, Action<string> callback)
	{
		string URL = "https://api.game.example/index.php?m=api&t=reg";

		Dictionary<string,string> args = new Dictionary<string, string> ();
		args.Add("username",username);
		args.Add("password",password);
		args.Add ("gdi_id", gdi_id);
		args.Add ("resource", "{abc:abc}");

		//计算token
		string token = username + password + gdi_id + gameToken;
		token = Utils.GetStringMD5(token);
		args.Add("token",token);


		StartCoroutine(WWW_Post(URL, args,
		                       (string s) => {
			Hashtable ijo = MiniJSON.jsonDecode(s) as Hashtable;
	
			if(ijo["type"].ToString() == "success")//请求成功
			{
				Hashtable info = (Hashtable)ijo["info"];

				// The id returned by reg replaces the one from init and is saved with the
				// credentials, so later runs take the Login path in Init.
				gdi_id = info["gdi_id"].ToString();
				PlayerPrefs.SetString("gdi_id",gdi_id);
				PlayerPrefs.SetString("username",username);
				PlayerPrefs.SetString("password",password);

				// The callback runs before Login is posted, so the panel closes without waiting
				// for the login reply.
				if(callback != null)
				callback(null);

				Login();
				
			}else{
				if(callback != null)
					//将错误信息发送回去
					callback(ijo["info"].ToString());
			}

		}));
	}

	//登陆
	private void Login()
	{
		string URL = "https://api.game.example/index.php?m=api&t=login";
		Dictionary<string,string> args = new Dictionary<string, string> ();
		// Credentials come from the PlayerPrefs keys that Register writes; if a key is missing,
		// GetString returns an empty string.
		args.Add("username",PlayerPrefs.GetString("username"));
		args.Add("password",PlayerPrefs.GetString("password"));
		args.Add("gid","1");
		args.Add("imei",WapsUnitySDK.getUserID());
		args.Add("resource","{abc:abc}");

	
		StartCoroutine(WWW_Post(URL, args,
		                       (string s)=>{
		
		
			Hashtable ijo = MiniJSON.jsonDecode(s) as Hashtable;
			// isLogin is static, so every instance shares it, and any reply other than success
			// sets it to false.
			isLogin = ijo["type"].ToString() == "success";
		}));
	}

	//维持在线统计
	private void Online()
	{
		string URL = "http://api.game.example/index.php?m=api&t=online";
		Dictionary<string,string> args = new Dictionary<string, string> ();
		args.Add("gdi_id",gdi_id);
		args.Add ("resource", "{abc:abc}");
		

		StartCoroutine(WWW_Post(URL, args,
		                       (string s)=>{
			NGUIDebug.Log (s);
			Hashtable ijo = MiniJSON.jsonDecode(s) as Hashtable;
			
			NGUIDebug.Log ((string)ijo["info"]);
		}));
	}

	//购买指定金额的虚拟币　
	private void OnPurse(string goods,string money)
	{
		string URL = "http://api.game.example/index.php?m=api&t=pay";
		Dictionary<string,string> args = new Dictionary<string, string> ();
		args.Add("gdi_id",gdi_id);
		args.Add("money",money);
		// For goods g and money 6 the resource field is {g:6}; the token covers only gdi_id and
		// money.
		args.Add("resource","{" + goods+":"+money +"}");
		
		//计算token
		string token = gdi_id + money + gameToken;
		token = Utils.GetStringMD5(token);
		args.Add("token",token);
		
		
		StartCoroutine(WWW_Post(URL, args,
		                       (string s) => {
			NGUIDebug.Log (s);
			Hashtable ijo = MiniJSON.jsonDecode(s) as Hashtable;
			
			NGUIDebug.Log ((string)ijo["info"]);
		}));
	}
	//WWW请求get数据方式
	private IEnumerator WWW_Get(string url, Action<string> callback)
	{
		WWW www = new WWW(url);
		yield return www;
		if(www.error != null)
		{
			NGUIDebug.Log (www.error);
			// Throwing after the yield ends the coroutine, so the callback never runs when the
			// request fails.
			throw new UnityException("Get data error:" + www.error);
			
		}
		if(callback != null)
			callback(www.text);
	}
	//WWW请求post数据方式
	private IEnumerator WWW_Post(string url, Dictionary<string, string> args, Action<string> callback)
	{
		WWWForm form = new WWWForm ();
		foreach (KeyValuePair<string,string> arg in args) {
			// Each dictionary entry becomes one form field, and creating WWW with a form sends a
			// POST.
			form.AddField(arg.Key, arg.Value);
		}
		
		WWW www = new WWW(url, form);
		yield return www;
		
		if(www.error != null)
		{
			throw new UnityException("Post data error:" + www.error);
		}
		if(callback != null)
			callback(www.text);
	}

}
