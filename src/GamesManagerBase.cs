/*
 * Base behaviour for the mini-game managers. Awake and OnDestroy call the virtual SubscriveEvents
 * and UnsubscriveEvents hooks, which subclasses override to attach and detach their messages.
 * Start sizes the Times store from the practice or race-day count, schedules StartRace by name
 * after a delay and sets the background track parameter. GetPerformanceFromTime maps a result time
 * to a feedback text and a sound using seven serialized bands, and FinishGame hides the game
 * object.
 */
using UnityEngine;

public class GamesManagerBase : MonoBehaviour, IGamesManager
{
	#region DATA
	[SerializeField][Header("NUM TIMES PLAY MINI GAME PRACTICE")]
	protected int _numTimes;
	[SerializeField][Header("NUM TIMES PLAY MINI GAME RACE DAY")]
	protected int _numTimesRaceDay;
	[SerializeField][Header("TIME TO START GAME")]
	protected float _timeToStartGame;
	[SerializeField][Header("TIME MANAGER")]
	protected TimeManager _timeManagerBase;
	[SerializeField][Header("DESTROY GAME")]
	protected GameObject _objectToDestroyGame;
	[Header("CONTEXTUAL TEXT CONTROLLER")][SerializeField]
	protected ContextualTextController _contextualTextController;
	[SerializeField]
	protected PerformanceResultsMinigames[] _contextualText;
	
	/// <summary>
	/// Built in Start with the practice or race-day count, so it is null before Start runs.
	/// </summary>
	protected Times _times;
	protected int _numAtempt = 1;
	#endregion
	
	#region PUBLIC_METHODS
	public virtual void Awake()
	{
		SubscriveEvents ();
	}
	public virtual void SubscriveEvents()
	{}
	
	public virtual void OnDestroy()
	{
		UnsubscriveEvents ();
	}
	public virtual void UnsubscriveEvents()
	{}
	
	public virtual void Start () 
	{
		if (!Global.RaceDay)
		{
			_times = new Times(_numTimes);
		}
		else
		{
			_times = new Times(_numTimesRaceDay);
		}
		// Invoke looks up StartRace by name after _timeToStartGame seconds, so renaming the method
		// breaks the call without a compile error.
		Invoke("StartRace", _timeToStartGame);
		
		
		// Sets the background track parameter to 0, where FullGameManager set it to 1 at launch.
		SoundManager.instance.SetParameter(Sounds.Background, ParametersEnum.Track, 0f);
	}

	public virtual Times FinishGameAndGetTime()
	{
		// FinishGame only deactivates an object, so _times is returned as filled so far.
		FinishGame();
		return _times;
	}
	
	public virtual string GetPerformanceFromTime(float time)
	{
		// _contextualText needs at least seven entries, and they are checked in order. Entry 0
		// catches times below its max, entries 1 to 5 catch [min, max), and entry 6 catches times
		// at or above its min. For example, with entry 3 set to [0, 0.05), a time of 0.02 returns
		// entry 3's text and plays both perfect sounds.
		if (time < _contextualText[0]._maxTime)
		{
			if (SoundManager.instance)
			{
				SoundManager.instance.PlaySound(Sounds.FeedbackPoor);
			}
			return _contextualText[0]._textToShow;
		}
		else if (time >= _contextualText[1]._minTime && time < _contextualText[1]._maxTime)
		{
			if (SoundManager.instance)
			{
				SoundManager.instance.PlaySound(Sounds.FeedbackGood);
			}
			return _contextualText[1]._textToShow;
		}
		else if (time >= _contextualText[2]._minTime && time < _contextualText[2]._maxTime)
		{
			if (SoundManager.instance)
			{
				SoundManager.instance.PlaySound(Sounds.FeedbackGood);
			}
			return _contextualText[2]._textToShow;
		}
		else if (time >= _contextualText[3]._minTime && time < _contextualText[3]._maxTime)
		{
			if (SoundManager.instance)
			{
				SoundManager.instance.PlaySound(Sounds.FeedBackPerfect);
				SoundManager.instance.PlaySound(Sounds.PerfectCrowd);
			}
			return _contextualText[3]._textToShow;
		}
		else if (time >= _contextualText[4]._minTime && time < _contextualText[4]._maxTime)
		{
			if (SoundManager.instance)
			{
				SoundManager.instance.PlaySound(Sounds.FeedbackGood);
			}
			return _contextualText[4]._textToShow;
		}
		else if (time >= _contextualText[5]._minTime && time < _contextualText[5]._maxTime)
		{
			if (SoundManager.instance)
			{
				SoundManager.instance.PlaySound(Sounds.FeedbackGood);
			}
			return _contextualText[5]._textToShow;
		}
		else if (time >= _contextualText[6]._minTime)
		{
			if (SoundManager.instance)
			{
				SoundManager.instance.PlaySound(Sounds.FeedbackPoor);
			}
			return _contextualText[6]._textToShow;
		}
		// Reached only when a time falls in a gap between bands, for example when entry 1's max is
		// 0.3 and entry 2's min is 0.35.
		return string.Empty;
	}
	
	public void StartRace()
	{
	}
	
	public void FinishRace()
	{
	}
	
	public virtual void PressedRaceButton()
	{
		if (SoundManager.instance)
		{
			SoundManager.instance.PlaySound(Sounds.UI_IngameDown);
		}
	}
	
	public void FinishGame()
	{
		// The object is deactivated, not destroyed, so it and its components stay in the scene.
		_objectToDestroyGame.SetActive(false);
	}
	#endregion
}
