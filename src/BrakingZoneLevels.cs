/// <summary>
/// The curves of the braking challenge in order; numMaxLevels is one past the last.
/// </summary>
public enum BrakingZoneLevels
{
	RoadLevel1,
	RoadLevel2,
	RoadLevel3,
	RoadLevel4,
	RoadLevel5,
	numMaxLevels
}
