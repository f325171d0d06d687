/*
 * Runs the starting-grid reaction minigame. OnChangeColor events light the semaphores one by one;
 * OnStartRace switches them off and starts the rival. A press in state startGame stops the timer,
 * chooses win speed or not and moves to carStartRace, and a timeout event reuses the same press
 * path. When the player car's fade ends, it raises OnFinishGameStartingGrid, which broadcasts the
 * times. FinishRace resets the cars and lights and reschedules StartRace for another attempt.
 */
using UnityEngine;
using System.Collections;

public class StartingGridGameManager : GamesManagerBase {

	[SerializeField][Header("TIMES GAME")]
	private float _maxSecondsToGoRace;

	[SerializeField]
	private float _timeToWinOrLose;

	[SerializeField]
	private float _timeToRestartGameAfterCrossingLine;

	[SerializeField]
	private float _timeToRestartCarAndPlayAgain;

	[SerializeField][Header("LIGHTS CONTROLLER")]
	private LightsController _lightsController;

	[SerializeField][Header("CARS CONTROLLER")]
	private StartingGridCarsController _carsController;

	[SerializeField]
	private float _speedOverpassRival;

	/// <summary>
	/// Must hold at least 8 state names, since indices 1 to 7 are played here.
	/// </summary>
	[SerializeField]
	private string[] _nameAnimations;

	[SerializeField][Header("UI CONTROLLER")]
	private UIStartingGrid _uiController;
	
	private const int NUM_SEMAPHORES = 5;

	private GameObject _introManagerGameObject;
	private IntroStartingGridGameManager _introManager;

	/// <summary>
	/// Holds startGame while the timer runs and a press is accepted, and carStartRace from the
	/// press until FinishRace resets it.
	/// </summary>
	private StartingGridGameStates _actualState;
	private TimeManagerStartingGrid _timeManager;

	private int _numTries = 1;

	/// <summary>
	/// The attempt text reads 'Attempt 2 / 3' on the second try when _numTimes is 3.
	/// </summary>
	private string[] _contextualTextsPractice = { "Attempt {0} / {1}", "Watch the lights", "GO!" };
	private string[] _contextualTextsRace = { "Challenge  {0} / {1}", "Ready" };

	public override void Awake()
	{
		base.Awake();

		_timeManager = (TimeManagerStartingGrid)_timeManagerBase;

		// The intro manager is looked up only in practice mode; it calls FinishRace and FinishGame
		// back on this class.
		if (!Global.RaceDay)
		{
			_introManagerGameObject = GameObject.Find("IntroGameManagerStartingGrid");
			if (_introManagerGameObject)
			{
				_introManager = _introManagerGameObject.GetComponent<IntroStartingGridGameManager>();
				_introManager.InitGame(this);
			}
		}
	}

	public override void SubscriveEvents()
	{
		Messenger<int>.AddListener("OnChangeColor", OnChangeColor);
		Messenger.AddListener("OnStartRace", OnStartRace);
		Messenger.AddListener("OnFinishRace", OnNotPressedButton);
		Messenger.AddListener("OnFinishGameStartingGrid", OnFinishRace);
	}

	public override void UnsubscriveEvents()
	{
		Messenger<int>.RemoveListener("OnChangeColor", OnChangeColor);
		Messenger.RemoveListener("OnStartRace", OnStartRace);
		Messenger.RemoveListener("OnFinishRace", OnNotPressedButton);
		Messenger.RemoveListener("OnFinishGameStartingGrid", OnFinishRace);
	}

	public override void Start()
	{
		base.Start();

		//Analitycs
		//------------------------------------------------
		if (!Global.RaceDay)
			FlurryStatsManager.Instance.LogEvent("ENTER_STARTING_GRID", null, null);
		//------------------------------------------------

		_timeManager.Init(new object[] { _maxSecondsToGoRace, NUM_SEMAPHORES });
		_timeManager.InitTimes(ref _times);
		// The light count must match NUM_SEMAPHORES, so that index 4, the last, is the one that
		// enables pressing in OnChangeColor.
		_lightsController.Init(NUM_SEMAPHORES);

		_carsController.Init(_speedOverpassRival, _timeToRestartGameAfterCrossingLine);
		_carsController.PlayAnimation(StartingGridCarsController.AnimationsType.camera, _nameAnimations[4]);

		if (SingletonGameObject<SoundManager>.instance)
		{
			SingletonGameObject<SoundManager>.instance.PlaySound(Sounds.StartingGrid);
			// Both engine sounds start with their Start parameter at 0.
			SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.StartingGrid, ParametersEnum.Start, 0.0f);

			SingletonGameObject<SoundManager>.instance.PlaySound(Sounds.StartingGridOpponent);
			SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.StartingGridOpponent, ParametersEnum.Start, 0.0f);	
		}
	}

	/// <summary>
	/// Invoked by name from FinishRace, so renaming it stops replays; setting startGame makes the
	/// next press count.
	/// </summary>
	public void StartRace()
	{
		_timeManager.StartTimer();
		_actualState = StartingGridGameStates.startGame;
		_carsController.StartRace();

		if (!Global.RaceDay)
			_contextualTextController.PlayEnterAndExitAnimation(1.0f, string.Format(_contextualTextsPractice[0], _numTries.ToString(), _numTimes.ToString()));
		else
			_contextualTextController.PlayEnterAndExitAnimation(1.0f, string.Format(_contextualTextsRace[0], (IntroRaceDayGameManager.Instance.NumberGameRacePlayed + 1).ToString(), 8.ToString()));
	}

	/// <summary>
	/// Resets cars and lights and counts a new attempt only if the player car had started;
	/// StartRace is rescheduled after _timeToRestartCarAndPlayAgain in every case.
	/// </summary>
	public void FinishRace()
	{
		if (_actualState == StartingGridGameStates.carStartRace)
		{
			_lightsController.RestoreVariablesNewGame();
			_carsController.PlayAnimation(StartingGridCarsController.AnimationsType.camera, _nameAnimations[1]);
			_carsController.RestartPosCars(_nameAnimations[6], _nameAnimations[7]);
			_carsController.InitMaterialsCars();

			_numTries++;
		}

		//Delay & New Times
		Invoke("StartRace", _timeToRestartCarAndPlayAgain);
	}

	public override void PressedRaceButton()
	{
		base.PressedRaceButton();

		// The state guard makes repeated presses do nothing, including the timeout press after a
		// real one.
		if (_actualState == StartingGridGameStates.startGame)
		{
			float time = _timeManager.StopTimer();

			// A reaction faster than _timeToWinOrLose speeds up the player animator; e.g. with a
			// 0.3 s threshold, a 0.25 s press wins.
			if (time < _timeToWinOrLose)
				_carsController.IncreaseSpeedToWin();

			_carsController.PlayAnimation(StartingGridCarsController.AnimationsType.player, _nameAnimations[2]);
			_carsController.PlayAnimation(StartingGridCarsController.AnimationsType.camera, _nameAnimations[5]);
			_uiController.EnableArrows(false);
			_uiController.StartTextTime(time, GetPerformanceFromTime(time));
			_actualState = StartingGridGameStates.carStartRace;

			//Disable UIButton
			_uiController.DisableGoButton();

			//Sound
			if (SingletonGameObject<SoundManager>.instance)
			{
				// The Start parameter pulses to 2 for one frame and is reset to 0 by
				// PlaySoundNextFrame.
				SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.StartingGrid, ParametersEnum.Start, 2.0f);
				StartCoroutine(PlaySoundNextFrame());
			}		
		}
	}

	private IEnumerator PlaySoundNextFrame()
	{
		yield return null;
		SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.StartingGrid, ParametersEnum.Start, 0.0f);
	}

	/// <summary>
	/// num is a light index from 0 to 4. Index 0 shows the watch-lights prompt and fades in the GO
	/// button; index 4 enables pressing and sets the grid sound parameter to 1.1.
	/// </summary>
	private void OnChangeColor(int num)
	{
		_lightsController.OnChangeColorRed(num);

		//Msg when is the second to go, because there is not yellow lights now.
		if (num == 0)
		{
			if (!Global.RaceDay)
				_contextualTextController.PlayEnterAndExitAnimation(3.0f, _contextualTextsPractice[1]);
			else
				_contextualTextController.PlayEnterAndExitAnimation(3.0f, _contextualTextsRace[1]);

			_uiController.EnableFadeGoButton();
		}

		//Give touch permission
		if (num == NUM_SEMAPHORES - 1)
		{
			_uiController.EnablePressGoButton();

			if (SingletonGameObject<SoundManager>.instance)
			{
				SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.StartingGrid, ParametersEnum.Start, 1.1f);
			}
		}

		//Sound
		SingletonGameObject<SoundManager>.instance.PlaySound(Sounds.UI_gridLights);
	}

	/// <summary>
	/// The rival starts moving when the lights go out, while the opponent sound parameter pulses to
	/// 1 for one frame.
	/// </summary>
	private void OnStartRace()
	{
		_lightsController.OnStartRace();
		_uiController.EnableArrows(true);
		_carsController.PlayAnimation(StartingGridCarsController.AnimationsType.rival, _nameAnimations[3]);

		//Sound
		if (SingletonGameObject<SoundManager>.instance)
		{
			SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.StartingGridOpponent, ParametersEnum.Start, 1.0f);
			StartCoroutine(PlayOpponentSoundNextFrame());
		}
	}

	private IEnumerator PlayOpponentSoundNextFrame()
	{
		yield return null;
		SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.StartingGridOpponent, ParametersEnum.Start, 0.0f);
	}

	/// <summary>
	/// Timeout path: reuses the press handling, which acts only if the player has not pressed yet.
	/// </summary>
	private void OnNotPressedButton()
	{
		PressedRaceButton();
	}

	/// <summary>
	/// Raised by StartingGridPlayer when its fade ends; passes _times to listeners of
	/// OnFinishGameOneTime.
	/// </summary>
	private void OnFinishRace()
	{
		Messenger<Times>.Invoke("OnFinishGameOneTime", _times);
	}

	/// <summary>
	/// Stops both engine sounds whenever this object is disabled.
	/// </summary>
	private void OnDisable()
	{
		FinishGame();
	}

	public void FinishGame()
	{
		//Sound
		if (SingletonGameObject<SoundManager>.instance)
		{
			SingletonGameObject<SoundManager>.instance.StopSound(Sounds.StartingGrid);
			SingletonGameObject<SoundManager>.instance.StopSound(Sounds.StartingGridOpponent);
		}
	}

}
