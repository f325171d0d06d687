/// <summary>
/// One leaderboard per mini-game and one for the race day.
/// </summary>
public enum LeaderBoardEvents
{
	Start,
	Gear,
	Brake,
	Pitstop,
	Photo,
	RaceDay
}
