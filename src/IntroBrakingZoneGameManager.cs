/*
 * Practice-mode companion to the braking game. It keeps the game manager given in InitGame, and on
 * finish collects the times and per-level tick counts, loads them into the results controller, and
 * logs the score outside race day.
 */
using UnityEngine;

public class IntroBrakingZoneGameManager : IntroGameManagerBase
{
    private BrakingZoneGameManager _gameManager;
    private int[] _tickCountsCurves;

    public void InitGame(BrakingZoneGameManager gameManager)
    {
        _gameManager = gameManager;
        _resultsController.Init(_maxTimeInResults);
    }

    public override void FinishGame()
    {
        base.FinishGame();
        _times = _gameManager.FinishGameAndGetTime();
        ((BrakingChallangeResultsController)_resultsController).TickCountCurves(_tickCountsCurves);
        float global = _resultsController.InitTimes(_times);

        if(Global.RaceDay == false)
        {
            FlurryStatsManager.Instance.LogEvent("FINISHED_BRAKING_CHALLENGE", "SCORE", global.ToString());
        }
    }

    public void TickCountsCurves(int[] tickCountsCurves)
    {
        _tickCountsCurves = tickCountsCurves;
    }
}
