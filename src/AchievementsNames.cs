/// <summary>
/// The events achievements count. The names are part of the save ("eventLog_" + name), so they stay
/// as they are.
/// </summary>
public enum AchievementsNames
{
	ZoneRanger,
	MaxTorque,
	EagleEyes,
	TestDriver,
	Perfectionist,
	RaceDriver,
	ProDriver,
	GridMaster,
	TriggerHappy,
	PaddockPower
}
