/*
 * Practice-mode link to the starting-grid game manager. It forwards race finishes to that manager.
 * When the game ends, it stops the manager's sounds, collects its times, shows the results and
 * logs the score.
 */
using UnityEngine;

public class IntroStartingGridGameManager : IntroPracticeGameManager
{
	private StartingGridGameManager _gameManager;

	public void InitGame(StartingGridGameManager gameManager)
	{
		_gameManager = gameManager;
		_resultsController.Init(_maxTimeInResults);
	}

	public override void FinishRace()
	{
		_gameManager.FinishRace();
	}

	public override void FinishGame()
	{
		_gameManager.FinishGame();
		base.FinishGame();

		_times = _gameManager.FinishGameAndGetTime();
		float score = _resultsController.InitTimes(_times);

		//Analitycs
		//------------------------------------------------ 
		if (!Global.RaceDay)
			FlurryStatsManager.Instance.LogEvent("FINISHED_STARTING_GRID", "SCORE", score.ToString());
		//------------------------------------------------
	}
}
