using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The saved game: named collections of variables, each in its own file in the persistent data
/// folder. A collection is read from its file the first time it is asked for, and written when
/// it was changed and the game saves.
/// </summary>
public class GameData
{
	#region DATA
	private static GameData _instance;

	/// <summary>
	/// Kept by file path, so a collection asked for from another data folder is read from there.
	/// </summary>
	private readonly Dictionary<string, GameDataCollection> _collections = new Dictionary<string, GameDataCollection>();
	#endregion

	#region PUBLIC_METHODS
	public static GameData Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameData();
			}
			return _instance;
		}
	}

	public GameDataCollection GetCollection(string name)
	{
		string path = Path.Combine(Application.persistentDataPath, name + ".json");
		GameDataCollection collection;
		if (!_collections.TryGetValue(path, out collection))
		{
			collection = new GameDataCollection(path);
			_collections[path] = collection;
		}
		return collection;
	}

	public void DeleteAll()
	{
		foreach (GameDataCollection collection in _collections.Values)
		{
			collection.Delete();
		}
	}

	public void SaveMarkedCollections()
	{
		foreach (GameDataCollection collection in _collections.Values)
		{
			collection.SaveIfMarked();
		}
	}
	#endregion
}
