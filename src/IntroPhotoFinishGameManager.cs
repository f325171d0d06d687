/*
 * Links the photo-finish game to its results screen. InitGame must run first, because FinishGame
 * reads the times from the stored manager, fills the results and logs the score when it is not a
 * race day.
 */
using UnityEngine;

public class IntroPhotoFinishGameManager : IntroGameManagerBase {

	private PhotoFinishGameManager _gameManager;

	public void InitGame(PhotoFinishGameManager gameManager)
	{
		_gameManager = gameManager;

		_resultsController.Init(_maxTimeInResults);
	}

	public override void FinishGame()
	{
		base.FinishGame();
		_times = _gameManager.FinishGameAndGetTime();
		float nPointsLogEvent = _resultsController.InitTimes(_times);

		if(!Global.RaceDay)
			FlurryStatsManager.Instance.LogEvent("FINISHED_PHOTO_FINISH", "SCORE", nPointsLogEvent.ToString());
	}
}
