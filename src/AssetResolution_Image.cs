/// <summary>
/// Swaps the sprites of every Image for those at ResolutionManager.resolution. The art comes at one
/// scale, so there is nothing to swap.
/// </summary>
public static class AssetResolution_Image
{
	public static void ConvertToResolution()
	{
	}
}
