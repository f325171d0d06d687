/*
 * Starts the exit and reload, then queues the practice menu screen as the destination.
 */
using wellevio.ui;
using UnityEngine;

public class UIResultsScreenPractice : UIResultsScreenBase
{
    public override void GoToMainMenu()
    {
        base.GoToMainMenu();
        UIScreenHandlerMainMenu.ChangeScreen(GameMainMenuState.practice);
    }
}
