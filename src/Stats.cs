/// <summary>
/// Lists stat categories per race challenge, with Total as the last member.
/// </summary>
public enum Stats {
	StartingGrid,
	GearChange,
	BrakingChallenge,
	Pitstop,
	PhotoFinish,
	RaceDay,
	Total
}
