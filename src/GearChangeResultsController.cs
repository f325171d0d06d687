/*
 * Shows gear change results. Each time is printed and drawn as a bar whose fill is its size
 * relative to _numMaxSeconds and whose direction follows its sign. InitFinalTime logs the
 * achievement on the whole total and bumps the gear play count before the base class checks the
 * play-count achievements. It then updates the gear stats and leaderboard and saves.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GearChangeResultsController : ResultsControllerBase
{
    [SerializeField]
    [Header("TIMES")]
	private Text[] _time;

    [SerializeField]
    [Header("ERROR BAR")]
    private Image[] _timeBar;
	
	
	public override void InitGameOjects(int pos, float time)
	{
		InitTimeNumber(pos, time);
		InitTimeBar(pos, time);
	}
	
	private void InitTimeNumber(int pos, float time)
	{
		_time[pos].text = Global.GetPrintedTime(Mathf.Abs(time));
	}
	
	private void InitTimeBar(int pos, float time)
	{
		// A time of zero falls into the flipped branch with an empty fill.
		if (time > 0)
		{
			if (time < _numMaxSeconds)
			{
				// With a limit of 0.5, a time of 0.2 fills 0.4 of the bar.
				_timeBar[pos].fillAmount = time / _numMaxSeconds;
			}
			else
			{
				_timeBar[pos].fillAmount = 1;
			}
		}
		else
		{
			if (time > (- _numMaxSeconds))
			{
				// Dividing by the negated limit makes the fill positive: -0.3 against a limit of
				// 0.5 gives 0.6.
				_timeBar[pos].fillAmount = time / (- _numMaxSeconds);
			}
			else
			{
				_timeBar[pos].fillAmount = 1;
			}

            // The bar is raised and turned half a turn, so negative times grow from the opposite
            // side.
            _timeBar[pos].rectTransform.localPosition = new Vector3(_timeBar[pos].rectTransform.localPosition.x, 1, _timeBar[pos].rectTransform.localPosition.z);
            _timeBar[pos].rectTransform.localEulerAngles = new Vector3(0, 0, 180);
		}
	}

    public override void InitFinalTime(float time)
    {
        _playedGames = (Dictionary<GameScenes, int>)GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).GetObjectVariable(SingletonGameObject<FullGameManager>.instance.NUM_PLAYED_GAMES);
        _playedGames[GameScenes.GearChange_Game] = _playedGames[GameScenes.GearChange_Game] + 1;
		
		// Checked against the total of all times, not against each single time.
		if(time <= _minTimeAchievement)
		{
			SocialManager.instance.LogEvent(AchievementsNames.MaxTorque);
		}
		
		base.InitFinalTime(time);
		
		_saveData.SumTotalTimesGearChange += time;
		_saveData.NumTimesPlayedGearChange++;
		
		if(time < _saveData.BestTimeGearChange)
		{
			_saveData.BestTimeGearChange = time;
		}
		
		if(_saveData.Last5TimeGearChange.Count < 5)
		{
			_saveData.Last5TimeGearChange.Enqueue(time);
		}
		else
		{
			_saveData.Last5TimeGearChange.Dequeue();
			_saveData.Last5TimeGearChange.Enqueue(time);
		}
		
		GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).SetVariable(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_DATA, _saveData);
		SingletonGameObject<SocialManager>.instance.SubmitScoreToLeaderBoard(time, LeaderBoardEvents.Gear);
        SaveTimes();
	}

}
