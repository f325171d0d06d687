// Stand-in for the Unity engine's static services: Application (scene loads through Engine, the
// data folder), Time (advanced by Engine's frames), Screen, SystemInfo, Debug (to the console),
// Random (System.Random), Resources (the host's prefabs and sprites) and RenderSettings.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate { get; set; }

		public static int loadedLevel
		{
			get { return Engine.LoadedLevel; }
		}

		/// <summary>The PERSISTENT_DATA_PATH setting, else a folder in the user's local data.</summary>
		public static string persistentDataPath
		{
			get { return Engine.PersistentDataPath; }
		}

		public static void LoadLevel(int index)
		{
			Engine.LoadLevelAtEndOfFrame(index);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Engine.LoadAsync(levelName, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return Engine.LoadAsync(levelName, true);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public static class SystemInfo
	{
		/// <summary>A hash of the machine's id, so it stays the same on one machine.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string machine = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : System.Environment.MachineName;
				return System.Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(machine))).ToLowerInvariant();
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine("[log] " + message);
		}

		public static void LogWarning(object message)
		{
			System.Console.WriteLine("[warning] " + message);
		}
	}

	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		/// <summary>Both limits included.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}

		/// <summary>The upper limit excluded.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, Sprite[]> Sprites = new Dictionary<string, Sprite[]>();

		public static Object Load(string path)
		{
			GameObject prefab;
			return Prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			Sprite[] sprites;
			return Sprites.TryGetValue(path, out sprites) ? sprites.OfType<T>().ToArray() : new T[0];
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { isDone = true, progress = 1f };
		}
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}
}
