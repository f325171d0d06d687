/// <summary>
/// The scale the art is drawn at. This build ships its art at one scale, so nothing is converted.
/// </summary>
public static class ResolutionManager
{
	public static int resolution
	{
		get { return 1; }
	}
}
