/// <summary>
/// How good a time band is; it matches the feedback sound the band plays.
/// </summary>
public enum PerformanceMinigames
{
	Poor,
	Good,
	Perfect
}
