using UnityEngine;

/// <summary>
/// The scene's fog, on while the gear change is driven.
/// </summary>
public static class Fog
{
	public static void SetFogForStartingGrid()
	{
		RenderSettings.fog = true;
	}

	public static void DisableFog()
	{
		RenderSettings.fog = false;
	}
}
