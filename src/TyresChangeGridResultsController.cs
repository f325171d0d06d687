/*
 * Shows tyre change results. InitSpecialCase, which the base class runs before the per-time loop,
 * splits the times into NUM_WHEELS equal groups. It prints each group's summed size and fills that
 * group's bar against _numMaxSeconds. Each single time is then printed, with an achievement for
 * any time close enough. InitFinalTime bumps the tyre play count before the base checks, then
 * updates the pitstop stats, leaderboard and save.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TyresChangeGridResultsController : ResultsControllerBase
{
	private const int NUM_WHEELS = 3;
	
    [SerializeField]
    [Header("TIMES")]
	private Text[] _time;

    [SerializeField]
    [Header("PRE FINAL TIME")]
	private Text[] _preFinalTime;

	[SerializeField]
	[Header("ERROR 360 BAR")]
	private Image[] _timeBar;
	
	public override void InitGameOjects(int pos, float time)
	{
		InitTimeNumber(pos, time);
	}
	
	private void InitTimeNumber(int pos, float time)
	{
		string printedTime = Global.GetPrintedTime(Mathf.Abs(time));
		_time[pos].text = printedTime;
		if (Mathf.Abs(time) <= _minTimeAchievement)
		{
			SocialManager.instance.LogEvent(AchievementsNames.TriggerHappy);
		}
	}

    public override void InitSpecialCase()
    {
		// Needs at least three times; with fewer, this is zero and the modulo below throws. If the
		// count is not divisible by three, the leftover times appear in no group.
		int numTimesWheel = _times.Length / NUM_WHEELS;
		float preTime = 0;
		int posWheel = 0;
		float preFinalTime = 0;
        for(int i = 0; i < _times.Length; i++)
		{
			preTime += Mathf.Abs(_times.GetTime(i));
			
			// With nine times, groups close at i = 2, 5 and 8, giving groups 0, 1 and 2.
			if((i+1) % numTimesWheel == 0)
			{
				preFinalTime = preTime;
				posWheel = i / numTimesWheel;
				_preFinalTime[posWheel].text = Global.GetPrintedTime(preFinalTime);
                InitTimeBar(posWheel, preFinalTime);
				// Reset so the next group sums on its own.
				preTime = 0;
			}
		}
	}
	
	private void InitTimeBar(int pos, float time)
	{
		// Group sums are never negative, so no flipped case is needed.
		if(time < _numMaxSeconds)
		{
			_timeBar[pos].fillAmount = time / _numMaxSeconds;
		}
		else
		{
			_timeBar[pos].fillAmount = 1;
		}
	}

    public override void InitFinalTime(float time)
    {
        _playedGames = (Dictionary<GameScenes, int>)GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).GetObjectVariable(SingletonGameObject<FullGameManager>.instance.NUM_PLAYED_GAMES);
        _playedGames[GameScenes.TyresChange_Game] = _playedGames[GameScenes.TyresChange_Game] + 1;
        
		base.InitFinalTime(time);

		_saveData.SumTotalTimesPitstop += time;
		_saveData.NumTimesPlayedPitstop++;
		
		if(time < _saveData.BestTimePitstop)
		{
			_saveData.BestTimePitstop = time;
		}
		
		if(_saveData.Last5TimePitstop.Count < 5)
		{
			_saveData.Last5TimePitstop.Enqueue(time);
		}
		else
		{
			_saveData.Last5TimePitstop.Dequeue();
			_saveData.Last5TimePitstop.Enqueue(time);
		}
		
		GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).SetVariable(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_DATA, _saveData);
		SingletonGameObject<SocialManager>.instance.SubmitScoreToLeaderBoard(time, LeaderBoardEvents.Pitstop);
        SaveTimes();
    }
}
