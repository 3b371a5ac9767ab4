// Stand-in for the Facebook SDK (FB, FBResult, Facebook.HttpMethod): a local sign-in with one account whose
// profile and friends the host or a test may set, and a Graph answering /me, pictures and me/photos
// (each photo it is given is also written to the log).
// Every answer comes on a later frame through Host.Later.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
	}
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB
{
	// Host side: the one local account, its friends (id, name) and the photos shared to it.
	public static string AccountId = "100001";
	public static string AccountName = "Player";
	public static List<KeyValuePair<string, string>> AccountFriends = new List<KeyValuePair<string, string>>();
	public static List<byte[]> AccountPhotos = new List<byte[]>();

	// The host whose pictures WWW answers with a blank texture.
	public const string PictureHost = "pictures.facebook.example";

	public static bool IsLoggedIn { get; private set; }

	public static string UserId
	{
		get { return IsLoggedIn ? AccountId : ""; }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		Host.Later(() => onInitComplete());
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		Host.Later(() =>
		{
			IsLoggedIn = true;
			callback(new FBResult(JsonSerializer.Serialize(new { is_logged_in = true, user_id = AccountId }), null));
		});
	}

	public static void Logout()
	{
		IsLoggedIn = false;
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, WWWForm formData = null)
	{
		Host.Later(() =>
		{
			if (!IsLoggedIn)
			{
				callback(new FBResult("", "not logged in"));
				return;
			}
			string path = query.TrimStart('/').Split('?')[0];
			string[] parts = path.Split('/');
			if (method == Facebook.HttpMethod.GET && path == "me")
			{
				List<object> friends = new List<object>();
				foreach (KeyValuePair<string, string> friend in AccountFriends)
					friends.Add(new { name = friend.Value, id = friend.Key });
				callback(new FBResult(JsonSerializer.Serialize(new { id = AccountId, name = AccountName, friends = new { data = friends } }), null));
			}
			else if (method == Facebook.HttpMethod.GET && parts.Length == 2 && parts[1] == "picture")
			{
				string id = parts[0] == "me" ? AccountId : parts[0];
				callback(new FBResult(JsonSerializer.Serialize(new { data = new { url = "http://" + PictureHost + "/" + id + ".png", is_silhouette = false } }), null));
			}
			else if (method == Facebook.HttpMethod.POST && path == "me/photos")
			{
				foreach (KeyValuePair<string, byte[]> photo in formData.BinaryFields)
				{
					AccountPhotos.Add(photo.Value);
					Debug.Log("Facebook: photo " + photo.Key + ", " + photo.Value.Length + " bytes");
				}
				callback(new FBResult(JsonSerializer.Serialize(new { id = AccountPhotos.Count.ToString() }), null));
			}
			else
			{
				callback(new FBResult("", "unknown path: " + query));
			}
		});
	}
}
