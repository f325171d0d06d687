/*
 * Practice-mode companion to the gear game. On finish it takes the game's times, loads them into
 * the results controller, and logs the returned score outside race day.
 */
using UnityEngine;

public class IntroGearChangeGameManager : IntroGameManagerBase
{
    private GearChangeGameManager _gameManager;

    public void InitGame(GearChangeGameManager gameManager)
    {
        _gameManager = gameManager;
        _resultsController.Init(_maxTimeInResults);
    }

    public override void FinishGame()
    {
        base.FinishGame();
        // InitGame must have run first, or _gameManager is null here.
        _times = _gameManager.FinishGameAndGetTime();
        float global = _resultsController.InitTimes(_times);

        if (Global.RaceDay == false)
        {
            FlurryStatsManager.Instance.LogEvent("FINISHED_GEAR_CHALLENGE", "SCORE", global.ToString());
        }
    } 
}
