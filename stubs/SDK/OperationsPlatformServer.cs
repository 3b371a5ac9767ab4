// Stand-in for the operations platform server at api.game.example (index.php?m=api&t=init|reg|login|online|pay),
// in process: it keeps its devices and users in "platform-users.json" in the data folder, checks each
// request's token, refuses an empty or taken username, and answers pay as unpaid.
// Answers are JSON {"type": "success"|"error", "info": ...}.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Web;
using UnityEngine;

internal static class OperationsPlatformServer
{
	// The token the game and the platform share.
	const string GameToken = "YOUR_GAME_TOKEN";
	const string File = "platform-users.json";

	internal class Data
	{
		public Dictionary<string, string> devices = new Dictionary<string, string>(); // imei -> gdi_id
		public Dictionary<string, User> users = new Dictionary<string, User>(); // username -> user
	}

	internal class User
	{
		public string password;
		public string gdi_id;
	}

	internal static string Answer(Uri uri, WWWForm form)
	{
		Dictionary<string, string> f = form.Fields;
		Data data = StandInStore.Load<Data>(File);
		switch (HttpUtility.ParseQueryString(uri.Query)["t"])
		{
			case "init":
				if (f["token"] != Md5(f["imei"] + f["gid"] + f["phoneModel"] + GameToken))
					return Reply("error", "token error");
				string gdiId;
				if (!data.devices.TryGetValue(f["imei"], out gdiId))
				{
					gdiId = (data.devices.Count + 1).ToString();
					data.devices[f["imei"]] = gdiId;
					StandInStore.Save(File, data);
				}
				return Reply("success", new { gdi_id = gdiId });
			case "reg":
				if (f["token"] != Md5(f["username"] + f["password"] + f["gdi_id"] + GameToken))
					return Reply("error", "token error");
				if (string.IsNullOrEmpty(f["username"]))
					return Reply("error", "username is empty");
				if (data.users.ContainsKey(f["username"]))
					return Reply("error", "username is taken");
				data.users[f["username"]] = new User { password = f["password"], gdi_id = f["gdi_id"] };
				StandInStore.Save(File, data);
				return Reply("success", new { gdi_id = f["gdi_id"] });
			case "login":
				User user;
				if (!data.users.TryGetValue(f["username"], out user) || user.password != f["password"])
					return Reply("error", "wrong username or password");
				return Reply("success", new { gdi_id = user.gdi_id });
			case "online":
				return Reply("success", "online");
			case "pay":
				if (f["token"] != Md5(f["gdi_id"] + f["money"] + GameToken))
					return Reply("error", "token error");
				return Reply("error", "unpaid");
			default:
				return null;
		}
	}

	static string Reply(string type, object info)
	{
		return JsonSerializer.Serialize(new { type = type, info = info });
	}

	static string Md5(string s)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
	}
}
