/// <summary>
/// The sound parameters the games set; each sound asset names its own FMOD parameter for them.
/// </summary>
public enum ParametersEnum
{
	CarNumber,
	Track,
	Volume,
	Change,
	AirgunPressure,
	Start,
	CarArrive,
	Gun
}
