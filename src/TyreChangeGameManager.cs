/*
 * Runs the pit-stop mini-game. The car drives in, the player times a press on a filling gauge to
 * remove the wheel, then times a second press to fit the new one, and the car leaves. The state
 * moves through time1, takeOutTyre, time2 and addNewTyre, driven by Messenger events from
 * CarController and ProgressBarController. Those events and the presses all go through
 * FinishStartTimers: its first call starts the timer, and its second stops it, shows the result
 * and advances the state. Each attempt draws new random stop positions and gauge angles.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class TyreChangeGameManager : GamesManagerBase {

	public enum StateGame
	{
		time1, takeOutTyre, time2, addNewTyre
	}

	[Header("INITIAL STARTING VARIABLES")]
	[SerializeField] private Transform _startToStop;
	[SerializeField] private Transform _finishToStop;
	[SerializeField] private float _timeToRestartAndPlayAgain;

	[SerializeField, Header("TIMER")] private TimeManagerTyresChange _timerManager;

	[Header("PROGRESS BAR")]
	[SerializeField] private float _timeProgressBar;
	[SerializeField] private float _startRotation;
	[SerializeField] private float _finishRotation;
	[SerializeField] private ProgressBarController _progressBareController;

	[SerializeField, Header("CAR CLASS")] private CarController _carController;

	[SerializeField, Header("TIMER TEXT")] private GameObject _textTime;
	
	[SerializeField, Header("REMOVE BUTTON")] private GameObject _removeButton;

	private GameObject _introManagerGameObject;
	private IntroTyreChangeGameManager _introManager;
	/// <summary>
	/// Practice attempt number shown as "Attempt n / 3"; FinishRace increments it.
	/// </summary>
	private int _numTries = 1;
	private TimeManagerTyresChange _timeManager;
	private bool _startedCounter = false;
	private float _actual2DPosToStop;
	private float _rotationProgressBar;
	private StateGame _actualState;
	private bool _canPressButton;
	private bool _pressedButton;
	private bool _earlyPressed;
	private bool _finishedProgressBar;
	/// <summary>
	/// Value sent to the CarArrive sound parameter; it starts at 1 and grows by one each time the
	/// car leaves.
	/// </summary>
	private int _carExit = 1;
	/// <summary>
	/// Each counter text takes the current number as {0} and the maximum as {1}.
	/// </summary>
	private string[] _contextualTextsPractice = {"Attempt {0} / {1}","Wait for the wheel","GO!"};
	private string[] _contextualTextsRace = {"Challenge  {0} / {1}", "Ready"};

	void Awake()
	{
		base.Awake();
		// _timeManager, the base timer cast to this type, holds the best times, while
		// _timerManager measures each press.
		_timeManager = (TimeManagerTyresChange) _timeManagerBase;

		if(!Global.RaceDay)
		{
			// Outside race days, the intro manager is found by object name and given this
			// instance; if it is missing, _introManager stays null.
			_introManagerGameObject = GameObject.Find("IntroTyreChangeGameManager");
			if(_introManagerGameObject)
			{
				_introManager = _introManagerGameObject.GetComponent<IntroTyreChangeGameManager>();
				_introManager.InitGame(this);
			}
		}

		if(SingletonGameObject<SoundManager>.instance)
		{
			SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.CarArrive, 0);	
			SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.Gun, 0);	
			SingletonGameObject<SoundManager>.instance.PlaySound(Sounds.Pitstop);	
		}
	}

	public override void SubscriveEvents()
	{
		// These listener pairs must match UnsubscriveEvents, so that the same delegates are
		// removed.
		Messenger.AddListener("OnCarArrived", OnCarArrivedToStart);
		Messenger.AddListener("OnTyreStartChange", OnTyreStartChange);
		Messenger.AddListener("OnFinishProgressBar", FinishedProgressBar);
		Messenger.AddListener("OnPerfectProgressBar", PerfectProgressBar);
		Messenger.AddListener("OnFinishOneWheel", Finish);
	}

	public override void UnsubscriveEvents()
	{
		Messenger.RemoveListener("OnCarArrived", OnCarArrivedToStart);
		Messenger.RemoveListener("OnTyreStartChange", OnTyreStartChange);
		Messenger.RemoveListener("OnFinishProgressBar", FinishedProgressBar);
		Messenger.RemoveListener("OnPerfectProgressBar", PerfectProgressBar);
		Messenger.RemoveListener("OnFinishOneWheel", Finish);
	}

	void Start()
	{
		base.Start();

		if(!Global.RaceDay)
			FlurryStatsManager.Instance.LogEvent("ENTER_PITSTOP", null, null);

		// INICIALIZAMOS TIEMPOS MEJORES
		_timeManager.InitTimes(ref _times);

		// INICIAMOS STOP POSITIONS
		InitStopWheelsAndCircles();
	}
	
	void Update()
	{
		if(_startedCounter)
		{
			// After an early press the running time is shown negated, so the display moves below
			// zero.
			float time = (_earlyPressed) ? -_timerManager.GetTime() : _timerManager.GetTime();
			_textTime.GetComponent<ShowTimesAndFeedback>().SetNumberText(Global.GetPrintedTime(time));
		}
	}

	void InitStopWheelsAndCircles()
	{
		// The car and the gauge receive the same random x, taken between the two marker positions.
		_actual2DPosToStop = Random.Range(_startToStop.localPosition.x,_finishToStop.transform.localPosition.x);
		_rotationProgressBar = Random.Range(_startRotation, _finishRotation);

		_progressBareController.Init(_actual2DPosToStop, _rotationProgressBar, _timeProgressBar);
		_carController.Init(_actual2DPosToStop, _progressBareController.GetYPos());

		// The attempt texts appear one second after the positions are set.
		Invoke("ShowAttempts", 1);
	}

	private void ShowAttempts()
	{
		if(!Global.RaceDay)
		{
			int maxAttempts = 3;
			// Practice shows attempt n of 3 and then the waiting prompt; race day shows challenge
			// n of 8, where n is the race-day count plus one.
			_contextualTextController.PlayEnterAndExitAnimation(.5f,string.Format(_contextualTextsPractice[0],_numTries.ToString(), maxAttempts.ToString()), false);
			_contextualTextController.PlayEnterAndExitAnimation(.5f, _contextualTextsPractice[1], false);
		}
		else
		{
			_contextualTextController.PlayEnterAndExitAnimation(.6f,string.Format(_contextualTextsRace[0],(IntroRaceDayGameManager.Instance.NumberGameRacePlayed + 1).ToString(), 8.ToString()),false);
			_contextualTextController.PlayEnterAndExitAnimation(.6f, _contextualTextsRace[1], false);
		}

	}
	
	
	public void StartRace()
	{
		// PLAY CAR MOVEMENT
		_carController.StartToMoveCar();
		// Only the first arrival sets CarArrive here; later values come from StartChangeNewTyre.
		if(_carExit == 1 && SingletonGameObject<SoundManager>.instance)
			SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.CarArrive, _carExit);
	}
	
	
	public void RestartGame()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	private void OnCarArrivedToStart()
	{
		// Reached when the car first stops and, through OnTyreStartChange, when the new wheel is
		// ready; the state sets the label to REMOVE in time1 and ATTACH in time2.
		_progressBareController.StartRemoveTyre();
		_canPressButton = true;

		// The button fades in over 4 s and accepts clicks only after the fade callback turns
		// raycasts on.
		StartCoroutine(FadeInOut.FadeIn(_removeButton.GetComponent<CanvasGroup>(), 4 , 
                                        ()=>{_removeButton.GetComponent<CanvasGroup>().blocksRaycasts = true;}));

		switch (_actualState)
		{
			case StateGame.time1:
				_removeButton.GetComponentInChildren<Text>().text = "REMOVE";
				break;
			case StateGame.takeOutTyre:
				break;
			case StateGame.time2:
				_removeButton.GetComponentInChildren<Text>().text = "ATTACH";
				break;
			case StateGame.addNewTyre:
				break;
		}
	}

	private void FinishedProgressBar()
	{
		// The flag makes the next state change play the failed-press sound and silence the gun.
		_finishedProgressBar = true;
		FinishStartTimers();
	}

	public override void PressedRaceButton()
	{
		base.PressedRaceButton();

		// A press before the gauge has started the timer marks the result as early, so the
		// reported time becomes negative.
		if(!_timerManager.IsTimerStarted())
			_earlyPressed = true;

		// _pressedButton blocks repeated presses until FinishStartTimers clears it, and
		// _canPressButton stays false until the car has arrived.
		if(!_pressedButton && _canPressButton)
		{
			_pressedButton = true;
			FinishStartTimers();
			_progressBareController.OnPressLeaveMark();

			// FinishStartTimers may already have advanced the state, so each pair covers the phase
			// before and after that step: gun value 1 goes with removal and 2 with attaching.
			if(SingletonGameObject<SoundManager>.instance)
			{
				// TEMPS 1 O TEMPS 3
				if(_actualState == StateGame.time1 || _actualState == StateGame.takeOutTyre)
				{
					SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.Gun, 1);	
				}
				// TEMPS 2 O TEMPS 4
				else if(_actualState == StateGame.time2 || _actualState == StateGame.addNewTyre)
				{
					SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.Gun, 2);	
				}
			}
		}


	}

	private void StartChangeNewTyre()
	{
		// Runs one second after the timer stops, with the state already advanced: takeOutTyre
		// swaps the wheel, and addNewTyre sends the car away.
		if(_actualState == StateGame.takeOutTyre)
		{
			// HI HA CANVI DE TUB
			_carController.ExitAnimationTyre();
		}
		else if(_actualState == StateGame.addNewTyre)
		{
			_carController.StartToMoveExitCar();

			if(SingletonGameObject<SoundManager>.instance)
			{
				// Practice sends the growing exit count, while race day always sends 2.
				_carExit++;
				if(!Global.RaceDay)
					SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.CarArrive, _carExit);
				else
					SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.CarArrive, 2);	
			}
		}

		// Each phase gets a new random gauge angle, and the restart hides the gauge until the next
		// arrival shows it.
		_rotationProgressBar = Random.Range(_startRotation, _finishRotation);
		_progressBareController.RestartProgressBar(_rotationProgressBar);
	}

	private void OnTyreStartChange()
	{
		// Moves takeOutTyre to time2 before the arrival logic relabels the button.
		GoToNextState();
		OnCarArrivedToStart();
	}

	private void Finish()
	{
		StartCoroutine(InvokeOnFinishGameOneTime());
	}
	IEnumerator InvokeOnFinishGameOneTime()
	{
		// Waits one second before reporting the times to listeners.
		yield return new WaitForSeconds(1);
		Messenger<Times>.Invoke("OnFinishGameOneTime", _times);
	}



	public void FinishRace()
	{
		_startedCounter = false;
		// Returns to the first phase with new stop positions, and the car drives in again after
		// the configured delay.
		_actualState = StateGame.time1;
		_canPressButton = false;
		++_numTries;
		InitStopWheelsAndCircles();
		Invoke("StartRace",_timeToRestartAndPlayAgain);
	}

	public void FinishGame()
	{
		if(SingletonGameObject<SoundManager>.instance)
			SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.CarArrive, 0);
	}

	private void PerfectProgressBar()
	{
		FinishStartTimers();
	}

	private void FinishStartTimers()
	{
		// The timer runs between the press and the gauge passing three quarters, whichever happens
		// first: pressing 0.2 s before that point gives -0.2, and pressing 0.1 s after gives 0.1.
		// If nobody presses, the end of the gauge stops the timer.
		if(!_timerManager.IsTimerStarted())
		{
			_timerManager.StartTimer();
			_startedCounter = true;
		}
		else
		{
			_progressBareController.OnPress();
			_timerManager.StopTimer();
			float time = (_earlyPressed)? -_timerManager.GetTime() : _timerManager.GetTime();
			_textTime.GetComponent<ShowTimesAndFeedback>().StartTimerFadeOut(time, GetPerformanceFromTime(time));
			_textTime.GetComponent<ShowTimesAndFeedback>().SetNumberText(Global.GetPrintedTime(time));
			_startedCounter = false;
			_earlyPressed = false;
			// The state must advance here, because StartChangeNewTyre reads it a second later.
			GoToNextState();
			Invoke("StartChangeNewTyre",1);
			// Cleared only after GoToNextState has used it to choose the failure sound.
			_finishedProgressBar = false;

			StartCoroutine(FadeInOut.FadeOut(_removeButton.GetComponent<CanvasGroup>(),1, null));
			_removeButton.GetComponent<CanvasGroup>().blocksRaycasts = false;

			_pressedButton = false;
		}
	}

	private void GoToNextState()
	{
		// Steps to the next declared member in the order time1, takeOutTyre, time2, addNewTyre.
		_actualState = _actualState + 1;

		if(SingletonGameObject<SoundManager>.instance && _finishedProgressBar)
		{
			SingletonGameObject<SoundManager>.instance.PlaySound(Sounds.PressFailed);
			SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.Gun, 0);	
		}
	}

	void OnDisable()
	{
		if(SingletonGameObject<SoundManager>.instance)
		{
			// The pit-stop loop is stopped here only on race days, while the failure sound is
			// stopped in both modes.
			if(Global.RaceDay)
				SingletonGameObject<SoundManager>.instance.StopSound(Sounds.Pitstop);	
			SingletonGameObject<SoundManager>.instance.StopSound(Sounds.PressFailed);
		}
	}

}
