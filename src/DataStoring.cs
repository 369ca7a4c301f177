using System.IO;
using UnityEngine;

/// <summary>
/// Keeps a JSON document in a file of the app's data folder.
/// </summary>
public class DataStoring
{
	private static string PathOf(string fileName)
	{
		return Path.Combine(Application.persistentDataPath, fileName + ".json");
	}

	public void SaveData(object data, string fileName)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(PathOf(fileName), MiniJSON.Json.Serialize(data));
	}

	public object LoadData(string fileName, object defaultValue)
	{
		string file = PathOf(fileName);
		return File.Exists(file) ? MiniJSON.Json.Deserialize(File.ReadAllText(file)) : defaultValue;
	}
}
