using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// One saved collection: variables by name. A read gives the stored object itself, so changes to
/// it are saved with the collection; a missing string reads as empty and a missing int as 0. Each
/// variable is written with its type, so it reads back as the same type.
/// </summary>
public class GameDataCollection
{
	#region DATA
	private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IgnoreReadOnlyProperties = true, WriteIndented = true };

	private readonly string _path;
	private readonly Dictionary<string, object> _variables = new Dictionary<string, object>();
	private bool _marked;
	#endregion

	#region PUBLIC_METHODS
	public GameDataCollection(string path)
	{
		_path = path;
		if (File.Exists(path))
		{
			foreach (KeyValuePair<string, JsonNode> variable in JsonNode.Parse(File.ReadAllText(path)).AsObject())
			{
				Type type = Type.GetType((string)variable.Value["type"]);
				_variables[variable.Key] = variable.Value["value"].Deserialize(type, _options);
			}
		}
	}

	public object GetObjectVariable(string name)
	{
		object value;
		return _variables.TryGetValue(name, out value) ? value : null;
	}

	public string GetStringVariable(string name)
	{
		return GetObjectVariable(name) as string ?? string.Empty;
	}

	public int GetIntVariable(string name)
	{
		object value = GetObjectVariable(name);
		return value is int ? (int)value : 0;
	}

	public void SetVariable(string name, object value)
	{
		_variables[name] = value;
		_marked = true;
	}

	public void SaveIfMarked()
	{
		if (!_marked)
		{
			return;
		}
		JsonObject file = new JsonObject();
		foreach (KeyValuePair<string, object> variable in _variables)
		{
			file[variable.Key] = new JsonObject
			{
				["type"] = variable.Value.GetType().AssemblyQualifiedName,
				["value"] = JsonSerializer.SerializeToNode(variable.Value, variable.Value.GetType(), _options)
			};
		}
		Directory.CreateDirectory(Path.GetDirectoryName(_path));
		File.WriteAllText(_path, file.ToJsonString(_options));
		_marked = false;
	}

	public void Delete()
	{
		_variables.Clear();
		_marked = false;
		if (File.Exists(_path))
		{
			File.Delete(_path);
		}
	}
	#endregion
}
