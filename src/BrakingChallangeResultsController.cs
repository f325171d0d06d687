/*
 * Shows a braking challenge's results. Each time is printed. Times come in pairs: the even entry
 * waits in _firstTime until the next odd entry arrives, and then the pair draws one error bar.
 * TickCountCurves must be called before any odd entry is processed, because the bar scale uses
 * that curve's tick count. InitFinalTime bumps the braking play count, lets the base class load
 * the save data, and then updates the braking stats, the leaderboard and the saved file.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BrakingChallangeResultsController : ResultsControllerBase
{
    [SerializeField]
    [Header("TIMES")]
	private Text[] _time;
	
	[SerializeField]
	[Header("ERROR BAR")]
	private RectTransform _breakingBar;
	[SerializeField]
	private Image[] _errorBars;
	
	/// <summary>
	/// Tick count for each curve, indexed by pair number (pos / 2).
	/// </summary>
	private int[] _tickCountsCurves;
	private float _firstTime;

	public override void InitGameOjects(int pos, float time)
	{
		InitTimeNumber(pos, time);
        // Example: times at pos 2 and 3 draw bar 1, using the _firstTime kept from pos 2.
        if (pos % 2 == 1)
        {
		    InitTimeBar(pos / 2, _firstTime, time);
        }
        else
        {
            _firstTime = time;
        }
	}

	private void InitTimeNumber(int pos, float time)
	{
		_time[pos].text = Global.GetPrintedTime(Mathf.Abs(time));
		// Checked for each time, so any single time at or under the threshold logs the
		// achievement.
		if (Mathf.Abs(time) <= _minTimeAchievement)
		{
			SocialManager.instance.LogEvent(AchievementsNames.ZoneRanger);
		}
	}
	
	private void InitTimeBar(int pos, float firstTime, float time)
	{
        // Half of 250 is the pixel limit on each side, so positions are clamped to -125..125 and
        // the fill is the span divided by 250.
        const int middle = 250;
        int barWith = (int)_breakingBar.sizeDelta.x;
        // Worked: a width of 250 and 2000 ticks give 250 / 2 = 125. A firstTime of 0.2 then gives
        // -125 + 25 = -100, and a time of -0.2 gives 125 - 25 = 100, so the fill is 200 / 250 =
        // 0.8.
        float tickPerPixel = barWith / (_tickCountsCurves[pos] / 1000f);
        int firstPixelPosition = (int) (- _breakingBar.sizeDelta.x / 2 + firstTime * tickPerPixel);
        int lastPixelPosition = (int) (_breakingBar.sizeDelta.x / 2 + time * tickPerPixel);

        // A time above one second pins its end to the bar's edge, whatever was computed above.
        firstPixelPosition = (firstTime > 1) ? -middle / 2 : firstPixelPosition;
        lastPixelPosition = (time > 1) ? middle / 2 : lastPixelPosition;
        firstPixelPosition = (firstPixelPosition < (-middle / 2)) ? (- middle / 2) : firstPixelPosition;
        lastPixelPosition = (lastPixelPosition > (middle / 2)) ? (middle / 2) : lastPixelPosition;

        float barSize = (lastPixelPosition - firstPixelPosition) / (float)middle;
        _errorBars[pos].GetComponent<RectTransform>().anchoredPosition = new Vector2(firstPixelPosition, _errorBars[pos].GetComponent<RectTransform>().anchoredPosition.y);
        _errorBars[pos].fillAmount = barSize;
	}

    public override void InitFinalTime(float time)
    {
        _playedGames = (Dictionary<GameScenes, int>)GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).GetObjectVariable(SingletonGameObject<FullGameManager>.instance.NUM_PLAYED_GAMES);
        // Counted before the base call so that the play-count achievement check includes this
        // play.
        _playedGames[GameScenes.BrakingChallenge_Game] = _playedGames[GameScenes.BrakingChallenge_Game] + 1;
        
		base.InitFinalTime(time);
		
		_saveData.SumTotalTimesBrakingChallenge += time;
		_saveData.NumTimesPlayedBrakingChallenge++;
		
		if(time < _saveData.BestTimeBrakingChallenge)
		{
			_saveData.BestTimeBrakingChallenge = time;
		}
		
		if(_saveData.Last5TimeBrakingChallenge.Count < 5)
		{
			_saveData.Last5TimeBrakingChallenge.Enqueue(time);
		}
		else
		{
			// The oldest time is dropped first, so the queue keeps the five latest.
			_saveData.Last5TimeBrakingChallenge.Dequeue();
			_saveData.Last5TimeBrakingChallenge.Enqueue(time);
		}
		
		GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).SetVariable(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_DATA, _saveData);
		SingletonGameObject<SocialManager>.instance.SubmitScoreToLeaderBoard(time, LeaderBoardEvents.Brake);
        SaveTimes();
	}

    public void TickCountCurves(int[] tickCountsCurves)
	{
		_tickCountsCurves = tickCountsCurves;
	}
	
}
