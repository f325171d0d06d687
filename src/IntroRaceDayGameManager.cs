using UnityEngine;

/// <summary>
/// Runs a race day: the eight challenges in RaceDayStates order, each loaded into the race-day
/// scene by its preloader and started by the player, their times kept in order, and the results of
/// all of them after the last. The race-day scene is loaded again for each challenge, so the
/// progress is kept across those loads until ExitRaceDay.
/// </summary>
public class IntroRaceDayGameManager : IntroGameManagerBase
{
	#region DATA
	private const int NUM_CHALLENGES = 8;

	[Header("CHALLENGE SCENES IN RACE ORDER")][SerializeField]
	private GameScenes[] _challengeScenes;

	private static int _numberGameRacePlayed;
	private static Times[] _raceTimes;
	#endregion

	#region PROPERTIES
	public static IntroRaceDayGameManager Instance { get; private set; }

	public int NumberGameRacePlayed
	{
		get { return _numberGameRacePlayed; }
	}

	public RaceDayStates ActualGameRaceState
	{
		get { return (RaceDayStates)_numberGameRacePlayed; }
	}
	#endregion

	#region PUBLIC_METHODS
	public override void Awake()
	{
		base.Awake();
		Instance = this;
		// Entering from the menu starts a race day; loading this scene for the next challenge carries
		// on with it.
		if (!Global.RaceDay)
		{
			Global.RaceDay = true;
			_numberGameRacePlayed = 0;
			_raceTimes = new Times[NUM_CHALLENGES];
		}
		// The preloader reads it in its Start and loads the challenge into this scene.
		Global.NextLevelToLoad = _challengeScenes[_numberGameRacePlayed];
		Messenger<Times>.AddListener("OnFinishGameOneTime", FinishChallenge);
	}

	private void OnDestroy()
	{
		Messenger<Times>.RemoveListener("OnFinishGameOneTime", FinishChallenge);
	}

	public void SaveTimes(Times times)
	{
		_raceTimes[_numberGameRacePlayed] = times;
		_numberGameRacePlayed++;
	}

	public override void FinishGame()
	{
		base.FinishGame();
		_resultsController.InitTimes(_raceTimes);
	}

	/// <summary>
	/// Ends the race day; the caller then loads where it goes.
	/// </summary>
	public void ExitRaceDay()
	{
		Global.RaceDay = false;
	}
	#endregion

	#region PRIVATE_METHODS
	private void FinishChallenge(Times times)
	{
		SaveTimes(times);
		if (_numberGameRacePlayed < NUM_CHALLENGES)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		else
		{
			FinishGame();
		}
	}
	#endregion
}
