/*
 * Shows photo finish results. Each time is printed, earns the achievement when its size is within
 * _minTimeAchievement, and is drawn as a bar scaled by _numMaxSeconds that flips for negative
 * times. InitFinalTime bumps the photo finish play count before the base class runs its play-count
 * checks and loads _saveData. It then updates the photo finish stats, the leaderboard and the
 * saved file.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PhotoFinishGridResultsController : ResultsControllerBase
{
	private const string TEXT_OK = "START ";
	private const string TEXT_KO = "JUMPED";
	
    [SerializeField]
    [Header("TIMES")]
	private Text[] _time;
	
	[Header("ERROR BAR")]
	[SerializeField]
	private Image[] _timeBar;

    public override void InitGameOjects(int pos, float time)
	{
		InitTimeNumber(pos, time);
		InitTimeBar(pos, time);
	}
	
	private void InitTimeNumber(int pos, float time)
	{
		string printedTime = Global.GetPrintedTime(Mathf.Abs(time));
		_time[pos].text = printedTime;
		// Checked for each time, so a single close time earns it.
		if (Mathf.Abs(time) <= _minTimeAchievement)
		{
			SocialManager.instance.LogEvent(AchievementsNames.EagleEyes);
		}
	}
	
	private void InitTimeBar(int pos, float time)
	{
		if (time > 0)
		{
			if (time < _numMaxSeconds)
			{
				_timeBar[pos].fillAmount = time / _numMaxSeconds;
			}
			else
			{
				// Times at or past the limit fill the whole bar.
				_timeBar[pos].fillAmount = 1;
			}
		}
		else
		{
			if (time > (- _numMaxSeconds))
			{
				// The fill is positive because both values are negative: -0.1 against a limit of
				// 0.5 gives 0.2.
				_timeBar[pos].fillAmount = time / (- _numMaxSeconds);
			}
			else
			{
				_timeBar[pos].fillAmount = 1;
			}
			
			// Flipping the bar lets negative times extend the other way from the same origin.
			_timeBar[pos].rectTransform.localPosition = new Vector3(_timeBar[pos].rectTransform.localPosition.x, 1, _timeBar[pos].rectTransform.localPosition.z);
			_timeBar[pos].rectTransform.localEulerAngles = new Vector3(0, 0, 180);
		}
	}


    public override void InitFinalTime(float time)
    {
        _playedGames = (Dictionary<GameScenes, int>)GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).GetObjectVariable(SingletonGameObject<FullGameManager>.instance.NUM_PLAYED_GAMES);
        _playedGames[GameScenes.PhotoFinish_Game] = _playedGames[GameScenes.PhotoFinish_Game] + 1;
        
		base.InitFinalTime(time);
		
		_saveData.SumTotalTimesPhotoFinish += time;
		_saveData.NumTimesPlayedPhotoFinish++;
		
		// Lower totals are better, so only a smaller time replaces the best.
		if(time < _saveData.BestTimePhotoFinish)
		{
			_saveData.BestTimePhotoFinish = time;
		}
		
		if(_saveData.Last5TimePhotoFinish.Count < 5)
		{
			_saveData.Last5TimePhotoFinish.Enqueue(time);
		}
		else
		{
			// Dropping the oldest entry first keeps the queue at five entries.
			_saveData.Last5TimePhotoFinish.Dequeue();
			_saveData.Last5TimePhotoFinish.Enqueue(time);
		}
		
		GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).SetVariable(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_DATA, _saveData);
		SingletonGameObject<SocialManager>.instance.SubmitScoreToLeaderBoard(time, LeaderBoardEvents.Photo);
        SaveTimes();
	}
	
}
