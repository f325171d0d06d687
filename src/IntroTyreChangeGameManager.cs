/*
 * Connects the tyre-change game to the practice intro flow. InitGame stores the game manager, and
 * the overrides forward to it. FinishGame resets the game's sound, collects the times, shows the
 * results and logs the score when it is not a race day.
 */
using UnityEngine;

public class IntroTyreChangeGameManager : IntroPracticeGameManager {

	private TyreChangeGameManager _gameManager;

	public void InitGame(TyreChangeGameManager gameManager)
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
		base.FinishGame();
		_gameManager.FinishGame();
		_times = _gameManager.FinishGameAndGetTime();
		float nPointsLogEvent = _resultsController.InitTimes(_times);

		if(!Global.RaceDay)
			FlurryStatsManager.Instance.LogEvent("FINISHED_PITSTOP", "SCORE", nPointsLogEvent.ToString());
	}

	public void StopSound()
	{
		// Does nothing when no sound manager instance is present.
		if(SingletonGameObject<SoundManager>.instance)
			SingletonGameObject<SoundManager>.instance.StopSound(Sounds.Pitstop);
	}
}
