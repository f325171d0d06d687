/// <summary>
/// The menu screen to open when coming back from a game.
/// </summary>
public enum GameMainMenuState
{
	mainMenu,
	practice
}
