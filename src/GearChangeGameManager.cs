/*
 * Runs the gear-shift minigame in practice or race-day mode. Awake and Start pick the starting
 * gear and prepare the time manager, camera movement, road, wheels, text and sound, and StartRace
 * starts the clock. Each shift, whether from the button or from the OnNotChangedGearOnTime event,
 * goes through PressedRaceButton. That method gets a score from the time manager and updates gear
 * UI, lights, particles, speed and sound up to gear 8. FinishRace waits, then ends the game and
 * broadcasts the stored times. Listeners added in SubscriveEvents are removed in
 * UnsubscriveEvents, which also clears the fog that Start sets.
 */
using System.Collections;
using UnityEngine;

public class GearChangeGameManager : GamesManagerBase, IGamesManager {

	private const int NUM_LIGHTS = 3;

	[SerializeField][Header("TIMES GAME")]
	private float _maxSeconds;

	[SerializeField]
	private float _finishTimeSeconds;

	[SerializeField][Header("LIGHTS CONTROLLER GAME")]
	private GearChangeLightsController _lightsController;

	[SerializeField][Header("ROAD MOVEMENT CONTROLLER")]
	private MoveRoad _moveRoad;

	[SerializeField][Header("WHEELS MOVEMENT CONTROLLER")]
	private SpinWheels _moveWheels;

	[SerializeField][Header("GEARS CONTROLLER GAME")]
	private GearsChangeUIController _gearsController;

	[SerializeField][Header("CHANGE GEAR SPEED MOVEMENT")]
	private GearChangeSpeedMovement _gearChangeSpeedMovement;

	[SerializeField][Header("GEAR PARTICLES")]
	private GearChangeParticlesEffect _particles;

	[SerializeField][Header("UI")]
	private GameObject _buttonToShiftUp;

	[SerializeField]
	private GameObject _arrowsToPress;

	[SerializeField]
	private GameObject _textTime;

	private GameObject _introManagerGameObject;
	private IntroGearChangeGameManager _introManager;
	private TimeManagerGearChange _timeManager;
	private Gears _actualGear;

	private string[] _contextualTextsPractice = { "Change on blue lights", "Change" };
	/// <summary>
	/// The race header is filled with the current race number and a fixed total of 8, e.g.
	/// 'Challenge  3 / 8' after two races.
	/// </summary>
	private string[] _contextualTextsRace = { "Challenge  {0} / {1}", "Ready" };
	private int _numTries = 1;

	public override void Awake()
	{
		base.Awake();

		_timeManager = (TimeManagerGearChange)_timeManagerBase;

		// Practice mode looks up an optional intro manager by scene object name. Race day starts
		// from gear 3 or gear 5, depending on the race state, and sets _numTimesRaceDay to 5 or 3.
		if (!Global.RaceDay)
		{
			_introManagerGameObject = GameObject.Find("IntroGameManagerGearChange");
			if (_introManagerGameObject)
			{
				_introManager = _introManagerGameObject.GetComponent<IntroGearChangeGameManager>();
				_introManager.InitGame(this);
			}

			_moveWheels.InitSpeed((int)Gears.Gear1);
			_moveRoad.InitSpeed((int)Gears.Gear1);
		}
		else
		{
			// All gear indicators are cleared first, so only the starting gear shows as enabled.
			_gearsController.DesactivateAll();
			if (IntroRaceDayGameManager.Instance.ActualGameRaceState == RaceDayStates.GearChange3rdTo8th)
			{
				_numTimesRaceDay = 5;
				_gearsController.EnableGear(Gears.Gear3);
				_moveWheels.InitSpeed((int)Gears.Gear3);
				_moveRoad.InitSpeed((int)Gears.Gear3);
			}
			else if (IntroRaceDayGameManager.Instance.ActualGameRaceState == RaceDayStates.GearChange5thTo8th)
			{
				_numTimesRaceDay = 3;
				_gearsController.EnableGear(Gears.Gear5);
				_moveWheels.InitSpeed((int)Gears.Gear5);
				_moveRoad.InitSpeed((int)Gears.Gear5);
			}
		}
	}

	public override void SubscriveEvents()
	{
		Messenger<LightsGear>.AddListener("OnChangeColor", OnChangeColor);
		Messenger.AddListener("OnStartChangeGear", OnStartChangeGear);
		Messenger.AddListener("OnFinishGame", FinishRace);
		Messenger.AddListener("OnNotChangedGearOnTime", NotChangedGearOnTime);
	}

	public override void UnsubscriveEvents()
	{
		Messenger<LightsGear>.RemoveListener("OnChangeColor", OnChangeColor);
		Messenger.RemoveListener("OnStartChangeGear", OnStartChangeGear);
		Messenger.RemoveListener("OnFinishGame", FinishRace);
		Messenger.RemoveListener("OnNotChangedGearOnTime", NotChangedGearOnTime);

		Fog.DisableFog();
	}

	public override void Start()
	{
		base.Start();

		if (!Global.RaceDay)
		{
			_actualGear = Gears.Gear1;

			//Analitycs
			//------------------------------------------------
			FlurryStatsManager.Instance.LogEvent("ENTER_GEAR_CHALLENGE", null, null);
			//------------------------------------------------
		}
		else if (IntroRaceDayGameManager.Instance.ActualGameRaceState == RaceDayStates.GearChange3rdTo8th)
		{
			_actualGear = Gears.Gear3;
		}
		else if (IntroRaceDayGameManager.Instance.ActualGameRaceState == RaceDayStates.GearChange5thTo8th)
		{
			_actualGear = Gears.Gear5;
		}

		// The time manager receives max seconds, light count, starting gear and pre-light count
		// positionally, in that order, before its gear times are read for the camera movement.
		_timeManager.InitTimes(ref _times);
		_timeManager.Init(new object[] { _maxSeconds, NUM_LIGHTS, _actualGear, _lightsController.GetNumPreLights() });
		_gearChangeSpeedMovement.Init(_timeManager.GetGearsTimes());

		if (!Global.RaceDay)
			_contextualTextController.PlayEnterAndExitAnimation(2.0f, string.Format(_contextualTextsPractice[0]));
		else
			_contextualTextController.PlayEnterAndExitAnimation(1.0f, string.Format(_contextualTextsRace[0], (IntroRaceDayGameManager.Instance.NumberGameRacePlayed + 1).ToString(), 8.ToString()));

		Fog.SetFogForStartingGrid();

		//Sound
		if (SingletonGameObject<SoundManager>.instance)
		{
			SingletonGameObject<SoundManager>.instance.PlaySound(Sounds.GearChange);
		}

		// The shift button fades in using the reciprocal of _timeToStartGame; StartRace later
		// turns on its raycast blocking.
		StartCoroutine(FadeInOut.FadeIn(_buttonToShiftUp.GetComponent<CanvasGroup>(), 1 / _timeToStartGame));
	}

	/// <summary>
	/// Called by name through Invoke in RestartGame, so renaming it stops restarts from working.
	/// </summary>
	public void StartRace()
	{
		_timeManager.StartTimer();
		_gearChangeSpeedMovement.StartMovingCamera(_actualGear);

		//Sound
		if (SingletonGameObject<SoundManager>.instance)
		{
			// Moves the engine sound to the timeline position the time manager gives for the
			// current gear.
			SingletonGameObject<SoundManager>.instance.SetTimeLinePosition(Sounds.GearChange, _timeManager.GetSoundPosition(_actualGear));
		}

		if (Global.RaceDay)
			_contextualTextController.PlayEnterAndExitAnimation(1.0f, _contextualTextsRace[1]);

		_buttonToShiftUp.GetComponent<CanvasGroup>().blocksRaycasts = true;
	}

	/// <summary>
	/// Missing the shift window is treated as a press, so the gear still advances and is scored.
	/// </summary>
	private void NotChangedGearOnTime()
	{
		PressedRaceButton();
	}

	public override void PressedRaceButton()
	{
		base.PressedRaceButton();

		// Gear 8 is the cap; presses at gear 8 run only the base handling.
		if (_actualGear < Gears.Gear8)
		{
			_actualGear += 1;
			// The gear is advanced before scoring, so the time manager scores the change into the
			// new gear.
			float score = _timeManager.ChangeGear(_actualGear);

			_gearChangeSpeedMovement.StartMovingCamera(_actualGear);
			_gearsController.EnableGear(_actualGear);
			_lightsController.RestartLights();
			_particles.ChangeGear(_actualGear);
			_arrowsToPress.SetActive(false);

			//Road & Wheels
			_moveRoad.IncreaseSpeed();
			_moveWheels.IncreaseSpeed(1);

			//Times text and Performance
			_textTime.GetComponent<ShowTimesAndFeedback>().StartTimerFadeOut(score, GetPerformanceFromTime(score));

			//Sound
			if (SingletonGameObject<SoundManager>.instance)
			{
				SingletonGameObject<SoundManager>.instance.SetTimeLinePosition(Sounds.GearChange, _timeManager.GetSoundPosition(_actualGear));
				// The Change parameter is pulsed: it is set to 1 here and returned to 0 one frame
				// later by PlaySoundNextFrame.
				SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.GearChange, ParametersEnum.Change, 1.0f);
				StartCoroutine(PlaySoundNextFrame());
			}

			// On reaching gear 8, the shift button stops taking input and fades out.
			if (_actualGear == Gears.Gear8)
			{
				_buttonToShiftUp.GetComponent<CanvasGroup>().blocksRaycasts = false;
				StartCoroutine(FadeInOut.FadeOut(_buttonToShiftUp.GetComponent<CanvasGroup>()));
			}
		}
	}

	private IEnumerator PlaySoundNextFrame()
	{
		yield return null;
		SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.GearChange, ParametersEnum.Change, 0.0f);
	}

	private void OnChangeColor(LightsGear lightGear)
	{
		_lightsController.OnChangeColor(lightGear);
	}

	private void OnStartChangeGear()
	{
		_arrowsToPress.SetActive(true);
	}

	/// <summary>
	/// Resets to gear 1 whatever the mode, then schedules StartRace after _timeToStartGame seconds.
	/// </summary>
	public void RestartGame()
	{
		//Reinit Game
		_arrowsToPress.SetActive(false);
		_actualGear = Gears.Gear1;
		Global.GetPrintedTime(0.0f);
		_timeManager.RestoreVariablesNewGame();
		_lightsController.RestartLights();
		_moveRoad.RestartRoad();
		_moveWheels.RestartRoad();
		_gearsController.Restart();

		//Delay & New Times
		Invoke("StartRace", _timeToStartGame);
	}

	/// <summary>
	/// Defers the end by _finishTimeSeconds through Invoke with the method name, so
	/// FinishRaceAfterTime must keep that name.
	/// </summary>
	public void FinishRace()
	{
		Invoke("FinishRaceAfterTime", _finishTimeSeconds);
		_numTries++;
	}

	private void FinishRaceAfterTime()
	{
		FinishGame();

		// The intro manager is looked up only in practice mode, so on race day this step is
		// skipped and only the times are broadcast.
		if (_introManagerGameObject)
		{
			_introManager.FinishGame();
		}

		Messenger<Times>.Invoke("OnFinishGameOneTime", _times);
	}

	/// <summary>
	/// Stops the engine loop whenever this object is disabled, which includes when it is destroyed.
	/// </summary>
	private void OnDisable()
	{
		//Sound
		if (SingletonGameObject<SoundManager>.instance)
		{
			SingletonGameObject<SoundManager>.instance.StopSound(Sounds.GearChange);
		}
	}

}
