/*
 * Runs the photo-finish mini-game, in which the player snaps a photo as a car crosses the line and
 * is scored on the time offset. Start prepares the cars, UI, timer and intro camera. The messages
 * then drive each run: OnCarStart sends a car and enables the button. PressedRaceButton and
 * OnCarCrossFinishLine use two flags to tell an early press from a late one, and OnCarDeleteLine
 * closes the run. On race day, cars are chosen at random and the times go to
 * IntroRaceDayGameManager once the car limit is passed. In practice, an intro manager found by
 * name is told when the game ends.
 */
using UnityEngine;

public class PhotoFinishGameManager  : GamesManagerBase, IGamesManager
{
	#region DATA
	[SerializeField][Header("INFO CARS")]
	private CarPhotoFinish[] _carsPlaying;
	[SerializeField][Header("CAR CONTROLLER")]
	private PhotoFinishCarController _car;
	[Header("CAMERA CONTROLLER")][SerializeField]
	private CameraController _camera;
	[SerializeField][Header("UI CONTROLLER")]
	private PhotoFinishUIController _photFinishUI;
	[Header("DESTROY GAME")][SerializeField]
	private int _numOfCarsInRaceMode;
	[SerializeField][Header("FLASH")]
	private GameObject _flash;

	private GameObject _introManagerGameObject;
	private IntroPhotoFinishGameManager _introManager;
	private TimeManagerPhotoFinish _timeManager;

	private int _numTries = 1;
	/// <summary>
	/// _crossedLine marks a car that crossed before the press, and _beforeCrossedLine marks a press
	/// made before the car crossed.
	/// </summary>
	private bool _crossedLine;
	private bool _beforeCrossedLine;

	/// <summary>
	/// On race day, this is raised both in StartRace and in each OnCarStart.
	/// </summary>
	private int _numCarsRaceMode;

	private string[] _contextualTextsPractice = new string[]
	{
		"Attempt {0} / {1}", "Wait for the car"
	};
	private string[] _contextualTextsRace = new string[]
	{
		"Challenge  {0} / {1}", "Ready"
	};
	private int[] _timesSoundsCars = new int[]
	{
		9855,
		26761,
		440002,
		58024
	};
	#endregion
	
	#region PUBLIC_METHODS
	public override void Awake()
	{
		base.Awake();
		// This cast throws if the assigned time manager is not a TimeManagerPhotoFinish.
		_timeManager = (TimeManagerPhotoFinish) _timeManagerBase;
		if (!Global.RaceDay)
		{
			// The lookup happens only in practice. If the object is absent, the field stays null
			// and FinishRace skips notifying the intro manager.
			_introManagerGameObject = GameObject.Find("IntroGameManagerPhotoFinish");
			if (_introManagerGameObject)
			{
				_introManager = _introManagerGameObject.GetComponent<IntroPhotoFinishGameManager>();
				_introManager.InitGame(this);
			}
		}
	}
	
	public override void SubscriveEvents()
	{
		Messenger<int>.AddListener("OnCarStart", OnCarStart);
		Messenger.AddListener("OnCarCrossFinishLine", OnCarCrossFinishLine);
		Messenger.AddListener("OnCarDeleteLine", OnCarDeleteLine);
		Messenger.AddListener("OnFinishGame", FinishRace);
	}

	public override void UnsubscriveEvents()
	{
		Messenger<int>.RemoveListener("OnCarStart", OnCarStart);
		Messenger.RemoveListener("OnCarCrossFinishLine", OnCarCrossFinishLine);
		Messenger.RemoveListener("OnCarDeleteLine", OnCarDeleteLine);
		Messenger.RemoveListener("OnFinishGame", FinishRace);
	}
	
	public override void Start () 
	{
		base.Start();
		
		if (!Global.RaceDay)
		{
			FlurryStatsManager.Instance.LogEvent("ENTER_PHOTO_FINISH", null, null);
		}
		
		InitCarsInfo();
		_photFinishUI.Init(_carsPlaying);
		_timeManager.Init(_carsPlaying);
		
		// InitTimes takes _times by ref, so it may replace the Times object that base.Start built.
		_timeManager.InitTimes(ref _times);
		
		_car.Init(_carsPlaying);
		
		StartIntroAnimation();
	}

	private void StartIntroAnimation()
	{
		_camera.InitialAnimationCamera();
		if (SoundManager.instance)
		{
			SoundManager.instance.PlaySound(Sounds.PhotoFinish);
			SoundManager.instance.SetParameter(Sounds.PhotoFinish, ParametersEnum.CarNumber, 0.5f);
		}
	}

	private void InitCarsInfo()
	{
		foreach (CarPhotoFinish car in _carsPlaying)
		{
			car.InitTimes();
		}
	}
	
	private void Update()
	{
		if (_beforeCrossedLine)
		{
			// After an early press, the text shows the running time every frame until the car
			// reaches the line.
			_photFinishUI.SetTimesText(_timeManager.GetTimeAfterCrossing());
		}
	}

	public void StartRace()
	{
		if (Global.RaceDay)
		{
			_numCarsRaceMode++;
		}

		_timeManager.StartTimer();
		_car.StartGame();
		_camera.StartGamePosCamera();
		_photFinishUI.StartGame();
	}
	
	private void ShowAttempts()
	{
		if (!Global.RaceDay)
		{
			int numTries = 5;
			// Practice always shows a total of 5. Race day shows played games plus one out of 8,
			// so after two games it shows "Challenge 3 / 8".
			_contextualTextController.PlayEnterAndExitAnimation(0.25f, string.Format(_contextualTextsPractice[0], _numTries.ToString(), numTries.ToString()), false);
			_contextualTextController.PlayEnterAndExitAnimation(0.25f, _contextualTextsPractice[1], false);
		}
		else
		{
			_contextualTextController.PlayEnterAndExitAnimation(0.25f, string.Format(_contextualTextsRace[0], (IntroRaceDayGameManager.Instance.NumberGameRacePlayed + 1).ToString(), 8.ToString()), false);
			_contextualTextController.PlayEnterAndExitAnimation(0.25f, _contextualTextsRace[1], false);
		}
	}

	public void RestartGame()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	public override void PressedRaceButton()
	{
		// A late press means the car has already crossed, so the time since crossing is shown and
		// closed off. An early press sets _beforeCrossedLine so that Update keeps the text running
		// and OnCarCrossFinishLine shows the result.
		if (_crossedLine)
		{
			_photFinishUI.ShowTime(_timeManager.GetTimeAfterCrossing(), GetPerformanceFromTime(_timeManager.GetTimeAfterCrossing()));
			_crossedLine = false;
			_timeManager.FinishCrossFinishLine();
			_photFinishUI.SetTimesText(Mathf.Abs(_timeManager.GetTimeAfterCrossing()));
		}
		else
		{
			_beforeCrossedLine = true;
			_timeManager.PressedBeforeCrossFinishLine();
		}
		
		// Both cases take the photo in the same way: the camera moves, a ghost car is added, the
		// button is disabled and the flash plays.
		_camera.ChangePositionCamera();
		_car.AddGhostShadowCar();
		_photFinishUI.DisableButton();
		if (SoundManager.instance)
		{
			SoundManager.instance.PlaySound(Sounds.FlashCamera);
		}
		_flash.GetComponent<Animation>().Play();
	}
	#endregion
	
	#region PRIVATE_METHODS
	private void OnCarStart(int car)
	{
		if (Global.RaceDay)
		{
			// The integer overload excludes the upper bound, so the car index is 0 to 4.
			car = Random.Range(0, 5);
			
			// Once more cars have started than _numOfCarsInRaceMode, the times are handed to the
			// race-day manager and no further car starts.
			if (_numCarsRaceMode > _numOfCarsInRaceMode)
			{
				FinishRace();
				IntroRaceDayGameManager.Instance.SaveTimes(_times);
				IntroRaceDayGameManager.Instance.FinishGame();
				return;
			}
			
			_numCarsRaceMode++;
		}
		
		_photFinishUI.MoveCar(car);
		_car.MoveCar(car);
		ShowAttempts();
		_timeManager.StartCar();
		if (SoundManager.instance)
		{
			// The try count is passed as the car parameter, so it is 1 for the first car and 2 for
			// the second.
			SoundManager.instance.SetParameter(Sounds.PhotoFinish, ParametersEnum.CarNumber, _numTries);
		}
		_photFinishUI.EnableButton();
		_numTries++;
	}

	private void OnCarCrossFinishLine()
	{
		// With no early press, timing starts at the crossing. After an early press, the result is
		// shown now that the car has reached the line.
		if (!_beforeCrossedLine)
		{
			_timeManager.CrossFinishLine();
			_crossedLine = true;
		}
		else
		{
			_photFinishUI.ShowTime(_timeManager.GetTimeAfterCrossing(), GetPerformanceFromTime(_timeManager.GetTimeAfterCrossing()));
			_timeManager.FinishPressedBeforeCrossFinishLine();
			_photFinishUI.SetTimesText(_timeManager.GetTimeAfterCrossing());
			_beforeCrossedLine = false;
		}
	}

	private void OnCarDeleteLine()
	{
		_timeManager.FinishCrossFinishLine();
		// Absolute values are used so the feedback band and the text both get a non-negative time.
		_photFinishUI.ShowTime(Mathf.Abs(_timeManager.GetTimeAfterCrossing()), GetPerformanceFromTime(Mathf.Abs(_timeManager.GetTimeAfterCrossing())));
		_photFinishUI.SetTimesText(Mathf.Abs(_timeManager.GetTimeAfterCrossing()));
		_photFinishUI.DisableButton();
		_beforeCrossedLine = false;
		_crossedLine = false;
	}

	public void FinishRace()
	{
		FinishGame();
		if (_introManagerGameObject)
		{
			// Guarded on the GameObject, which is only looked up outside race day.
			_introManager.FinishGame();
		}
		if (SoundManager.instance)
		{
			SoundManager.instance.StopSound(Sounds.PhotoFinish);
		}
	}

	void OnDisable()
	{
		if (SoundManager.instance)
		{
			// Stops the engine sound whenever this component is disabled, such as on a scene
			// reload.
			SoundManager.instance.StopSound(Sounds.PhotoFinish);
		}
	}
	#endregion
}
