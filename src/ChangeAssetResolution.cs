/*
 * Rescales sprite, image and button assets to the current resolution factor, then frees unused
 * assets and runs garbage collection.
 */
using UnityEngine;
using System;

public static class ChangeAssetResolution {

	public static void ConvertAssets()
	{
		// A factor of 1 needs no conversion, so nothing is unloaded or collected.
		if (ResolutionManager.resolution == 1)
		{
			return;
		}

		Debug.Log("Changing resolution to: " + ResolutionManager.resolution + "x");

		AssetResolution_SpriteRenderer.ConvertToResolution();
		AssetResolution_Image.ConvertToResolution();
		AssetResolution_Button.ConvertToResolution();

		Resources.UnloadUnusedAssets();
		
		GC.Collect();
	}
	
}
