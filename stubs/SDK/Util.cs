// Stand-in for the Facebook sample's helper Util, written from its callers: picture queries and reading the
// Graph's JSON answers (through MiniJSON).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Util
{
	public static string GetPictureURL(string facebookID, int width, int height)
	{
		return "/" + facebookID + "/picture?type=square&width=" + width + "&height=" + height + "&redirect=false";
	}

	// The answer's top-level strings (id, name).
	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		Dictionary<string, string> profile = new Dictionary<string, string>();
		foreach (DictionaryEntry entry in (Hashtable)MiniJSON.jsonDecode(response))
		{
			if (entry.Value is string)
				profile[(string)entry.Key] = (string)entry.Value;
		}
		return profile;
	}

	public static List<object> DeserializeJSONFriends(string response)
	{
		Hashtable friends = (Hashtable)((Hashtable)MiniJSON.jsonDecode(response))["friends"];
		return new List<object>(((ArrayList)friends["data"]).ToArray());
	}

	public static Dictionary<string, string> GetFriend(List<object> friends, int index)
	{
		Dictionary<string, string> friend = new Dictionary<string, string>();
		foreach (DictionaryEntry entry in (Hashtable)friends[index])
			friend[(string)entry.Key] = entry.Value.ToString();
		return friend;
	}

	public static string DeserializePictureURLString(string response)
	{
		return (string)((Hashtable)((Hashtable)MiniJSON.jsonDecode(response))["data"])["url"];
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}
}
