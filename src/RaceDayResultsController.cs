/*
 * Totals a full race day. InitTimes takes one Times per stage, in RaceDayStates order, and sums
 * the size of each stage's times into one of five game buckets. Both gear change stages share a
 * bucket, as do the two braking stages and the two tyre stages. Each bucket is printed, and their
 * sum goes to InitFinalTime. That method keeps the sum in _finalTime and updates the race day
 * stats, achievements and leaderboard, skipping the base class's play-count logic.
 * EnterCompetition later reuses the stored total.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RaceDayResultsController : ResultsControllerBase
{
    [SerializeField]
    [Header("TIMES")]
	private Text[] _time;

    [Header("ENTER COMPETITION BUTTON")]
    [SerializeField]
    private GameObject _enterCompetitionButton;
	
	/// <summary>
	/// The bucket chosen for the current stage. A stage with no matching case keeps the previous
	/// stage's bucket.
	/// </summary>
	private int posTimes;
    
	private float[] timeTotalGames;
	/// <summary>
	/// The end member gives the bucket count, which sizes timeTotalGames.
	/// </summary>
	private enum TimeGames
	{
		StartingGrid,
		GearChange,
		BrakingZone,
		TyreChange,
		PhotoFinish,
		end
	};
	
    public override void InitTimes(Times[] times)
	{
		// Created fresh on each call, so every bucket starts at zero.
		timeTotalGames = new float[(int)TimeGames.end];
		
		for(int i = 0; i < times.Length; i++)
		{
			// The array index is read as a stage, so the times must be ordered like RaceDayStates.
			switch((RaceDayStates) i)
			{
			case RaceDayStates.StartingGrid:
			{
				posTimes = (int)TimeGames.StartingGrid;
				break;
			}
			case RaceDayStates.GearChange3rdTo8th:
			{
				posTimes = (int)TimeGames.GearChange;
				break;
			}
			case RaceDayStates.TyreChange1:
			{
				posTimes = (int)TimeGames.TyreChange;
				break;
			}
			case RaceDayStates.BrakeChallange1:
			{
				posTimes = (int)TimeGames.BrakingZone;
				break;
			}
			case RaceDayStates.GearChange5thTo8th:
			{
				posTimes = (int)TimeGames.GearChange;
				break;
			}
			case RaceDayStates.BrakeChallange2:
			{
				posTimes = (int)TimeGames.BrakingZone;
				break;
			}
			case RaceDayStates.TyreChange2:
			{
				posTimes = (int)TimeGames.TyreChange;
				break;
			}
			case RaceDayStates.PhotoFinish:
			{
				posTimes = (int)TimeGames.PhotoFinish;
				break;
			}
			}
			
			for(int j = 0; j < times[i].Length; j++)
			{
				float time = times[i].GetTime(j);
				// _finalTime is scratch here. For example, gear stage times of 0.1 and -0.2 add
				// 0.3.
				_finalTime += Mathf.Abs(time);
			}
			
			timeTotalGames[posTimes] += _finalTime;
			// Cleared so the next stage starts its own sum.
			_finalTime = 0;
		}
		
		float totalTime = 0;
		for(int i = 0; i < timeTotalGames.Length; i++)
		{
			InitGameOjects(i, timeTotalGames[i]);
			totalTime += timeTotalGames[i];
		}

        InitFinalTime(totalTime);
        if (SingletonGameObject<FullGameManager>.instance.IsCompetitionAvailable)
        {
            _enterCompetitionButton.SetActive(true);
        }
        FlurryStatsManager.Instance.LogEvent("FINISHED_RACE_DAY", "SCORE", totalTime.ToString());
	}
	
	public override void InitGameOjects(int pos, float time)
	{
		InitTimeNumber(pos, time);
	}
	
	private void InitTimeNumber(int pos, float time)
	{
		string printedTime = Global.GetPrintedTime(Mathf.Abs(time));
		_time[pos].text = printedTime;
	}

    public override void InitFinalTime(float time) 
	{
        // Stored so that EnterCompetition sends the race day total.
        _finalTime = time;
		_finaltext.text = Global.GetPrintedTime(time);
		
		_saveData = (StatsSaveData) GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).GetObjectVariable(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_DATA);
		
		_saveData.SumTotalTimesRaceDay += time;
		_saveData.NumTimesPlayedRaceDay++;
		
		if(time < _saveData.BestTimeRaceDay)
		{
			_saveData.BestTimeRaceDay = time;
		}
		
		if(_saveData.Last5TimeRaceDay.Count < 5)
		{
			_saveData.Last5TimeRaceDay.Enqueue(time);
		}
		else
		{
			_saveData.Last5TimeRaceDay.Dequeue();
			_saveData.Last5TimeRaceDay.Enqueue(time);
		}
		
		GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).SetVariable(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_DATA, _saveData);
		
		// Both achievements are logged on every finished race day, with no condition.
		SocialManager.instance.LogEvent(AchievementsNames.RaceDriver);
		
		SocialManager.instance.LogEvent(AchievementsNames.ProDriver);
		
		SocialManager.instance.SubmitScoreToLeaderBoard(time, LeaderBoardEvents.RaceDay);
        SaveTimes();
	}

	public void EnterCompetition()
	{
		SocialManager.instance.OpenCompetition(_finalTime);
		FlurryStatsManager.Instance.LogEvent("COMPETITION_WEB", Global.GetPrintedTime(_finalTime), null);
	}
}
