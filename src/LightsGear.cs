/// <summary>
/// The lights of a gear in the order they come on; the shift is due on blue.
/// </summary>
public enum LightsGear
{
	LightGreen,
	LightRed,
	LightBlue
}
