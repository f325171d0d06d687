/// <summary>
/// One camera move per menu screen, named as the screen. The value indexes the menu's spline
/// animations.
/// </summary>
public enum MainMenuAnimations
{
	MainMenu,
	Practice,
	Stats,
	Settings,
	HighScores
}
