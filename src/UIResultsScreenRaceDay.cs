/// <summary>
/// Ends race day, starts the exit and reload, then queues the main menu.
/// </summary>
public class UIResultsScreenRaceDay : UIResultsScreenBase
{
    public override void GoToMainMenu()
    {
        IntroRaceDayGameManager.Instance.ExitRaceDay();
        base.GoToMainMenu();
        UIScreenHandlerMainMenu.ChangeScreen(GameMainMenuState.mainMenu);
    }
}
