// Stand-in for the disks of the stand-in servers: each keeps its state as one JSON file in the data folder.
using System.IO;
using System.Text.Json;
using UnityEngine;

internal static class StandInStore
{
	static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

	// Read at each use: the data folder may change between uses.
	internal static T Load<T>(string file) where T : new()
	{
		string path = Host.DataFile(file);
		return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), Options) : new T();
	}

	internal static void Save<T>(string file, T data)
	{
		File.WriteAllText(Host.DataFile(file), JsonSerializer.Serialize(data, Options));
	}
}
