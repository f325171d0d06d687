/// <summary>
/// The race day's challenges in the order they are run; the value is the index of the challenge's
/// times.
/// </summary>
public enum RaceDayStates
{
	StartingGrid,
	GearChange3rdTo8th,
	TyreChange1,
	BrakeChallange1,
	GearChange5thTo8th,
	BrakeChallange2,
	TyreChange2,
	PhotoFinish
}
