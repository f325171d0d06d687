using System.Globalization;
using UnityEngine;

/// <summary>
/// Game-wide state that outlives scene loads (the race-day mode, the level the loading scene goes
/// to, whether the menu's first fade has played) and the shared helpers for times, scenes and the
/// device.
/// </summary>
public static class Global
{
	#region DATA
	public static bool RaceDay { get; set; }
	public static bool SplashScreen { get; set; }
	public static string NameNextLevelToLoad { get; set; }
	public static GameScenes NextLevelToLoad { get; set; }
	#endregion

	#region PUBLIC_METHODS
	/// <summary>
	/// Seconds with three decimals, e.g. 0.253.
	/// </summary>
	public static string GetPrintedTime(double time)
	{
		return time.ToString("0.000", CultureInfo.InvariantCulture);
	}

	public static string GetNameScene(int scene)
	{
		return GetNameScene((GameScenes)scene);
	}

	public static string GetNameScene(GameScenes scene)
	{
		return scene.ToString();
	}

	/// <summary>
	/// The device family from the screen's shape, its long side over its short side: 4:3 is an
	/// iPad, 3:2 an iPhone 4, 16:9 an iPhone 5, anything longer a normal phone.
	/// </summary>
	public static Devices GetDevice()
	{
		float ratio = (float)System.Math.Max(Screen.width, Screen.height) / System.Math.Min(Screen.width, Screen.height);
		if (ratio < 1.4f)
		{
			return Devices.ipad;
		}
		if (ratio < 1.6f)
		{
			return Devices.iphon4;
		}
		if (ratio < 1.8f)
		{
			return Devices.iphon5;
		}
		return Devices.normal;
	}
	#endregion
}
