// Stand-in for the Kii SDK's JsonOrg.JsonObject: a plain name-to-value map.
using System;
using System.Collections.Generic;

namespace JsonOrg
{
	public class JsonObject
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public void Put(string key, object value)
		{
			_values[key] = value;
		}

		public string GetString(string key)
		{
			return (string)_values[key];
		}

		public long GetLong(string key)
		{
			return Convert.ToInt64(_values[key]);
		}
	}
}
