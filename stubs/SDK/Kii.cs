// Stand-in for the Kii cloud SDK (KiiCorp.Cloud.Storage) and its server: the game's two server scripts
// (login, getCurrentTime) and per-user buckets of objects, kept in "kii-cloud.json" in the data folder.
// Every answer comes on a later frame through Host.Later; while the host is offline, a lost connection's error.
using System;
using System.Collections.Generic;
using System.Text.Json;
using JsonOrg;
using UnityEngine;

namespace KiiCorp.Cloud.Storage
{
	public delegate void KiiServerCodeEntryCallback(KiiServerCodeEntry entry, KiiServerCodeEntryArgument args, KiiServerCodeExecResult result, Exception e);
	public delegate void KiiUserCallback(KiiUser user, Exception e);
	public delegate void KiiQueryCallback<T>(KiiQueryResult<T> result, Exception e);
	public delegate void KiiObjectCallback(KiiObject obj, Exception e);

	// The server's state: users by deviceId, each with its token and buckets of objects.
	internal class KiiCloudData
	{
		public Dictionary<string, KiiCloudUser> users = new Dictionary<string, KiiCloudUser>();

		internal const string File = "kii-cloud.json";

		internal static KiiCloudData Load() { return StandInStore.Load<KiiCloudData>(File); }
		internal void Save() { StandInStore.Save(File, this); }
	}

	internal class KiiCloudUser
	{
		public string token;
		public Dictionary<string, List<KiiCloudObject>> buckets = new Dictionary<string, List<KiiCloudObject>>();
	}

	internal class KiiCloudObject
	{
		public string id;
		public Dictionary<string, JsonElement> fields = new Dictionary<string, JsonElement>();
	}

	public static class Kii
	{
		public static KiiServerCodeEntry ServerCodeEntry(string name)
		{
			return new KiiServerCodeEntry(name);
		}

		// Answers on a later frame, or fails as a lost connection would while the host is offline.
		internal static void Later(Action answer, Action<Exception> lost)
		{
			Host.Later(() =>
			{
				if (Host.Offline) lost(new Exception("network unreachable"));
				else answer();
			});
		}
	}

	public class KiiServerCodeEntry
	{
		readonly string _name;

		internal KiiServerCodeEntry(string name)
		{
			_name = name;
		}

		public void Execute(KiiServerCodeEntryArgument args, KiiServerCodeEntryCallback callback)
		{
			Kii.Later(() =>
			{
				JsonObject returned = new JsonObject();
				switch (_name)
				{
					case "login":
						returned.Put("returnedValue", LoginScript(args.Parameters.GetString("deviceId")));
						break;
					case "getCurrentTime":
						returned.Put("returnedValue", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
						break;
					default:
						callback(this, args, null, new Exception("server code not found: " + _name));
						return;
				}
				callback(this, args, new KiiServerCodeExecResult(returned), null);
			}, e => callback(this, args, null, e));
		}

		// login: finds or makes the user of this device and returns its token; a new user gets one
		// object in each bucket the game reads.
		static string LoginScript(string deviceId)
		{
			KiiCloudData data = KiiCloudData.Load();
			KiiCloudUser user;
			if (!data.users.TryGetValue(deviceId, out user))
			{
				user = new KiiCloudUser { token = Guid.NewGuid().ToString("N") };
				user.buckets["mango"] = NewBucket(0);
				user.buckets["power"] = NewBucket(10);
				user.buckets["maxPower"] = NewBucket(10);
				data.users[deviceId] = user;
				data.Save();
			}
			return user.token;
		}

		static List<KiiCloudObject> NewBucket(int value)
		{
			KiiCloudObject obj = new KiiCloudObject { id = Guid.NewGuid().ToString("N") };
			obj.fields["value"] = JsonSerializer.SerializeToElement(value);
			return new List<KiiCloudObject> { obj };
		}
	}

	public class KiiServerCodeEntryArgument
	{
		internal JsonObject Parameters;

		public static KiiServerCodeEntryArgument NewArgument(JsonObject parameters)
		{
			return new KiiServerCodeEntryArgument { Parameters = parameters };
		}
	}

	public class KiiServerCodeExecResult
	{
		internal KiiServerCodeExecResult(JsonObject returnedValue)
		{
			ReturnedValue = returnedValue;
		}

		public JsonObject ReturnedValue { get; private set; }
	}

	public class KiiUser
	{
		internal string DeviceId;

		public static KiiUser CurrentUser { get; private set; }

		public static void LoginWithToken(string token, KiiUserCallback callback)
		{
			Kii.Later(() =>
			{
				foreach (KeyValuePair<string, KiiCloudUser> user in KiiCloudData.Load().users)
				{
					if (user.Value.token == token)
					{
						CurrentUser = new KiiUser { DeviceId = user.Key };
						callback(CurrentUser, null);
						return;
					}
				}
				callback(null, new Exception("invalid token"));
			}, e => callback(null, e));
		}

		public KiiBucket Bucket(string name)
		{
			return new KiiBucket(DeviceId, name);
		}
	}

	public class KiiQuery
	{
	}

	public class KiiQueryResult<T> : List<T>
	{
	}

	public class KiiBucket
	{
		readonly string _deviceId;
		readonly string _name;

		internal KiiBucket(string deviceId, string name)
		{
			_deviceId = deviceId;
			_name = name;
		}

		// A new object of this bucket; Save stores it.
		public KiiObject NewKiiObject()
		{
			return new KiiObject(_deviceId, _name, Guid.NewGuid().ToString("N"), new Dictionary<string, JsonElement>());
		}

		// Every query matches all objects of the bucket.
		public void Query(KiiQuery query, KiiQueryCallback<KiiObject> callback)
		{
			Kii.Later(() =>
			{
				KiiCloudUser user;
				if (!KiiCloudData.Load().users.TryGetValue(_deviceId, out user))
				{
					callback(null, new Exception("user not found"));
					return;
				}
				KiiQueryResult<KiiObject> result = new KiiQueryResult<KiiObject>();
				List<KiiCloudObject> objects;
				if (user.buckets.TryGetValue(_name, out objects))
				{
					foreach (KiiCloudObject obj in objects)
						result.Add(new KiiObject(_deviceId, _name, obj.id, new Dictionary<string, JsonElement>(obj.fields)));
				}
				callback(result, null);
			}, e => callback(null, e));
		}
	}

	public class KiiObject
	{
		readonly string _deviceId;
		readonly string _bucket;
		readonly string _id;
		readonly Dictionary<string, JsonElement> _fields;

		internal KiiObject(string deviceId, string bucket, string id, Dictionary<string, JsonElement> fields)
		{
			_deviceId = deviceId;
			_bucket = bucket;
			_id = id;
			_fields = fields;
		}

		public object this[string key]
		{
			set { _fields[key] = JsonSerializer.SerializeToElement(value); }
		}

		public int GetInt(string key)
		{
			return _fields[key].GetInt32();
		}

		// Writes this object's fields over the stored object of the same id, or adds it as new.
		public void Save(bool overwrite, KiiObjectCallback callback)
		{
			Kii.Later(() =>
			{
				KiiCloudData data = KiiCloudData.Load();
				KiiCloudUser user;
				if (!data.users.TryGetValue(_deviceId, out user))
				{
					callback(null, new Exception("user not found"));
					return;
				}
				List<KiiCloudObject> objects;
				if (!user.buckets.TryGetValue(_bucket, out objects)) user.buckets[_bucket] = objects = new List<KiiCloudObject>();
				KiiCloudObject stored = objects.Find(o => o.id == _id);
				if (stored == null) objects.Add(stored = new KiiCloudObject { id = _id });
				stored.fields = new Dictionary<string, JsonElement>(_fields);
				data.Save();
				callback(this, null);
			}, e => callback(null, e));
		}
	}
}
