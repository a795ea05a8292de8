// Plain stand-in for Easy Save 2: "file?tag=name" keeps each tag in a JSON object in that file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	public static void Save<T>(T value, string identifier)
	{
		string path, tag;
		Split(identifier, out path, out tag);
		Dictionary<string, JsonElement> tags = Read(path);
		tags[tag] = JsonSerializer.SerializeToElement(value);
		File.WriteAllText(path, JsonSerializer.Serialize(tags));
	}

	// A tag never saved loads as "" for a string and default(T) otherwise.
	public static T Load<T>(string identifier)
	{
		string path, tag;
		Split(identifier, out path, out tag);
		JsonElement element;
		if (Read(path).TryGetValue(tag, out element))
			return element.Deserialize<T>();
		return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
	}

	static void Split(string identifier, out string path, out string tag)
	{
		int q = identifier.IndexOf("?tag=");
		path = Path.Combine(Application.persistentDataPath, identifier.Substring(0, q));
		tag = identifier.Substring(q + 5);
	}

	static Dictionary<string, JsonElement> Read(string path)
	{
		if (!File.Exists(path))
			return new Dictionary<string, JsonElement>();
		return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path));
	}
}
