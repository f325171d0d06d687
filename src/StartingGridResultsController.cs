/*
 * Shows starting grid results. Each reaction time gets a label, a printed value and a bar. A
 * positive time is a valid start, numbered by its position; a non-positive time is shown as a
 * jump. InitFinalTime raises the starting grid play count before the base class checks play-count
 * achievements and loads _saveData. It then records the grid stats, submits the leaderboard score
 * and saves.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StartingGridResultsController : ResultsControllerBase
{
	private const string TEXT_OK = "START ";
	private const string TEXT_KO = "JUMPED";
	
    [SerializeField]
    [Header("START TEXT")]
	private Text[] _text;

    [SerializeField]
    [Header("TIMES")]
    private Text[] _time;
	
	[SerializeField]
	[Header("ERROR BAR")]
	private Image[] _timeBar;

    public override void InitGameOjects(int pos, float time)
    {
        InitText(pos, time);
        InitTimeNumber(pos, time);
        InitTimeBar(pos, time);
    }

    private void InitText(int pos, float time)
    {
        if (time > 0)
        {
            // The label is one-based: pos 0 reads "START 1".
            _text[pos].text = TEXT_OK + (pos + 1).ToString();
        }
        else
        {
            // A time of zero also counts as a jump.
            _text[pos].text = TEXT_KO;
        }
    }

    private void InitTimeNumber(int pos, float time)
    {
        // A jumped time is shown as its size inside parentheses, so -0.25 appears as the printed
        // 0.25 in brackets.
        string printedTime = time > 0 ? Global.GetPrintedTime(time) : "(" + Global.GetPrintedTime(Mathf.Abs(time)) + ")";
        _time[pos].text = printedTime;
        // Uses the size, so a small jump can also earn the achievement.
        if (Mathf.Abs(time) <= _minTimeAchievement)
        {
            SocialManager.instance.LogEvent(AchievementsNames.GridMaster);
        }
    }

    private void InitTimeBar(int pos, float time)
    {
        if (time > 0)
        {
            if (time < _numMaxSeconds)
            {
                // With a limit of 0.4, a time of 0.1 fills a quarter of the bar.
                _timeBar[pos].fillAmount = time / _numMaxSeconds;
            }
            else
            {
                _timeBar[pos].fillAmount = 1;
            }
        }
        else
        {
            if (time > (-_numMaxSeconds))
            {
                // A negative divided by a negative gives a positive fill.
                _timeBar[pos].fillAmount = time / (-_numMaxSeconds);
            }
            else
            {
                _timeBar[pos].fillAmount = 1;
            }
            
            // Flipped so that jump bars grow the other way.
            _timeBar[pos].rectTransform.localPosition = new Vector3(_timeBar[pos].rectTransform.localPosition.x, 1, _timeBar[pos].rectTransform.localPosition.z);
            _timeBar[pos].rectTransform.localEulerAngles = new Vector3(0, 0, 180);
        }
    }


    public override void InitFinalTime(float time)
    {
        _playedGames = (Dictionary<GameScenes, int>)GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).GetObjectVariable(SingletonGameObject<FullGameManager>.instance.NUM_PLAYED_GAMES);
        // Raised before the base call so this play counts toward the achievements.
        _playedGames[GameScenes.StartingGrid_Game] = _playedGames[GameScenes.StartingGrid_Game] +1;
        
		base.InitFinalTime(time);
		
		_saveData.SumTotalTimesStartingGrid += time;
		_saveData.NumTimesPlayedStartingGrid++;
		
		if(time < _saveData.BestTimeStartingGrid)
		{
			_saveData.BestTimeStartingGrid = time;
		}
		
		if(_saveData.Last5TimeStartingGrid.Count < 5)
		{
			_saveData.Last5TimeStartingGrid.Enqueue(time);
		}
		else
		{
			_saveData.Last5TimeStartingGrid.Dequeue();
			_saveData.Last5TimeStartingGrid.Enqueue(time);
		}
		
		GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).SetVariable(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_DATA, _saveData);
        SingletonGameObject<SocialManager>.instance.SubmitScoreToLeaderBoard(time, LeaderBoardEvents.Start);
        SaveTimes();
	}

}
