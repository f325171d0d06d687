/// <summary>
/// The scenes by build index; each scene is named as its member. The practice screen and the race
/// day button pass these indices as ints.
/// </summary>
public enum GameScenes
{
	LogoSplash,
	MainMenu,
	Loading,
	StartingGrid_Intro,
	StartingGrid_Game,
	GearChange_Intro,
	GearChange_Game,
	BrakingChallenge_Intro,
	BrakingChallenge_Game,
	TyresChange_Intro,
	TyresChange_Game,
	PhotoFinish_Intro,
	PhotoFinish_Game,
	RaceDay
}
