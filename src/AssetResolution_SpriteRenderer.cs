/// <summary>
/// Swaps the sprites of every SpriteRenderer for those at ResolutionManager.resolution. The art comes at one
/// scale, so there is nothing to swap.
/// </summary>
public static class AssetResolution_SpriteRenderer
{
	public static void ConvertToResolution()
	{
	}
}
