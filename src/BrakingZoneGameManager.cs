/*
 * Runs the braking-zone minigame over a sequence of road levels. Start picks the first level
 * (level 1 in practice, a random one on race day), builds that road through the RoadsController
 * and starts the engine sound. Messenger events then drive the flow. Starting a road plays it, and
 * entering or exiting the zone drives the time manager's enter and exit timers and records the
 * elapsed ticks. Finishing a road shows the times, advances _actualLevel, and either builds the
 * next road or runs the finish coroutine. The brake button counts once per road, guarded by
 * _playedThisRoad, and stays faded out until the fade-out event brings it back.
 */
using UnityEngine;
using System.Collections;

public class BrakingZoneGameManager : GamesManagerBase 
{
    [SerializeField, Header("INITIAL STARTING VARIABLES")]
    protected float _timeBetweenCurves;
    
    [SerializeField, Header("ROAD CONTROLLER")]
    protected RoadsController _roadController;
    
    [Header("TEXT TIMES")]
    [SerializeField]
    protected GameObject _enterTime, _exitTime;
    
    [Header("CONTEXTUAL TEXT CONTROLLER")]
    [SerializeField]
    protected ContextualTextController _contextualTextController1;
	
	[SerializeField,Header("BRAKE BUTTON")]
	protected GameObject _brakeButton;

    private string[] _contextualTextsPractice = new string[2] { "Attempt {0} / {1}", "Wait for the car"};
    private string[] _contextualTextsRace = new string[2] { "Challenge  {0} / {1}", "Ready" };

    /// <summary>
    /// One-based number of the next attempt label. It is incremented right after each label is
    /// shown, so during a road it is one ahead. For example, the first fade-out shows "Attempt 1"
    /// and sets it to 2, so the exit handler stores that road's ticks at index 0.
    /// </summary>
    private int _numTries = 1;
    private GameObject _introManagerGameObject;
    private IntroBrakingZoneGameManager _introManager;
    private TimeManagerBrakingZone _timeManager;
    private BrakingZoneLevels _actualLevel;
    private bool _playedThisRoad;
    private float _speedZoom;
    private bool _startZoom;
    private float _initialOrthoSize, _finalOrthoSize, _actualTime;
    private int _lastTickCount,_finalTickCount;
    /// <summary>
    /// Milliseconds between entering and exiting the zone, one slot per level. It is created in
    /// Start and handed to the intro manager in FinishRace.
    /// </summary>
    private int[] _tickCountsCurves;
    
    private void Awake()
    {
        base.Awake();        
        // The cast requires the base class to have created a TimeManagerBrakingZone; any other
        // type throws here.
        _timeManager = (TimeManagerBrakingZone)_timeManagerBase;
        // Only practice mode looks up the intro manager. On race day _introManagerGameObject stays
        // null, so FinishRace skips the intro manager.
        if (Global.RaceDay == false)
        {
            _introManagerGameObject = GameObject.Find("IntroBrakingZoneGameManager");
            if (_introManagerGameObject)
            {
                _introManager = _introManagerGameObject.GetComponent<IntroBrakingZoneGameManager>();
                _introManager.InitGame(this);
            }
        }
    }

    public override void SubscriveEvents()
    {
        Messenger.AddListener("OnStartCurrentRoad", StartPlayingNextLevelRoad);
        Messenger.AddListener("OnFinishFadeOutLastRoad", OnFinishFadeOutLastRoad);
        Messenger.AddListener("OnFinishCurrentRoad", StartNextLevelRoad);
        Messenger.AddListener("OnEnterBrakingZone", OnEnterBrakingZone);
        Messenger.AddListener("OnExitBrakingZone", OnExitBrakingZone);
    }

    public override void UnsubscriveEvents()
    {
        Messenger.RemoveListener("OnStartCurrentRoad", StartPlayingNextLevelRoad);
        Messenger.RemoveListener("OnFinishFadeOutLastRoad", OnFinishFadeOutLastRoad);
        Messenger.RemoveListener("OnFinishCurrentRoad", StartNextLevelRoad);
        Messenger.RemoveListener("OnEnterBrakingZone", OnEnterBrakingZone);
        Messenger.RemoveListener("OnExitBrakingZone", OnExitBrakingZone);
    }

    // Use this for initialization
    void Start() 
    {
        base.Start();
		if (Global.RaceDay == false)
		{
			FlurryStatsManager.Instance.LogEvent("ENTER_BRAKING_CHALLENGE", null, null);
		}
        _timeManager.InitTimes(ref _times);
        if (Global.RaceDay == false)
        {
            _actualLevel = BrakingZoneLevels.RoadLevel1;
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so the level is always a real
            // road from 0 to numMaxLevels - 1.
            int random = Random.Range(0, (int)BrakingZoneLevels.numMaxLevels);
            _actualLevel = (BrakingZoneLevels)random;
        }

        // The sound is not playing yet here. The CarNumber value set inside StartLevelRoad is then
        // overwritten with 0 just below.
        StartLevelRoad(_actualLevel);

        if (SingletonGameObject<SoundManager>.instance)
        {
            SingletonGameObject<SoundManager>.instance.PlaySound(Sounds.BrakingZone);
            SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.BrakingZone, ParametersEnum.CarNumber, 0);
        }
        // The tick array is created after the first road is built. The exit handler writes into
        // it, so it must exist before the car reaches the first zone's exit.
        _tickCountsCurves = new int[(int)BrakingZoneLevels.numMaxLevels];
    }

    private void ShowAttempts()
    {
        if (Global.RaceDay == false)
        {
            int numLevels = (int)BrakingZoneLevels.numMaxLevels;
            _contextualTextController.PlayEnterAndExitAnimation(0.6f, string.Format(_contextualTextsPractice[0], _numTries.ToString(), numLevels.ToString()), false);
            _contextualTextController.PlayEnterAndExitAnimation(0.6f, _contextualTextsPractice[1], false);
        }
        else
        {
            // Race day numbers the challenge by games already played plus one, out of a fixed
            // total of 8.
            _contextualTextController.PlayEnterAndExitAnimation(0.6f, string.Format(_contextualTextsRace[0], (IntroRaceDayGameManager.Instance.NumberGameRacePlayed + 1).ToString(), 8.ToString()), false);
            _contextualTextController.PlayEnterAndExitAnimation(0.6f, _contextualTextsRace[1], false);
        }
    }

    public void StartLevelRoad(BrakingZoneLevels level)
    {
        InitRoad();
        if (SingletonGameObject<SoundManager>.instance)
        {
            // Only the sound uses the argument. The road itself is built from _actualLevel in
            // InitRoad.
            SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.BrakingZone,ParametersEnum.CarNumber, (int)level + 1);                       
        }
    }

    private void OnFinishFadeOutLastRoad()
    {
        ShowAttempts();
        _numTries++;
		// volvemos a dejar el boton de freno
		StartCoroutine(FadeInOut.FadeIn(_brakeButton.GetComponent<CanvasGroup>(), 1.0f, delegate()
        {
			// Raycasts are re-enabled only once the fade-in completes, so the button cannot be
			// pressed halfway through the fade.
			_brakeButton.GetComponent<CanvasGroup>().blocksRaycasts = true;

        }));
    }

    public void StartNextLevelRoad()
    {
        // If the player never released the brake on this road, a press and release are forced.
        // This stops both timers and shows their values before the road changes.
        if (_playedThisRoad == false)
        {
            _timeManager.PressBrake();
            _enterTime.GetComponent<ShowTimesAndFeedback>().StartTimerFadeOut(_timeManager.GetEnterTime(), GetPerformanceFromTime(_timeManager.GetEnterTime()));
            _timeManager.ReleaseBrake();
            _exitTime.GetComponent<ShowTimesAndFeedback>().StartTimerFadeOut(_timeManager.GetExitTime(), GetPerformanceFromTime(_timeManager.GetExitTime()));
        }
        _playedThisRoad = false;
        _timeManager.RestartTimers();
        // The enum is advanced as an integer. When it reaches numMaxLevels, the else branch
        // finishes the game instead of reporting another road.
        _actualLevel = _actualLevel + 1;
        if (_actualLevel < BrakingZoneLevels.numMaxLevels)
        {
            // Times are reported after every road except the last. The last road's times go out
            // through FinishRace, or through the coroutine's own report on race day.
            Messenger<Times>.Invoke("OnFinishGameOneTime", _times);
            StartLevelRoad(_actualLevel);
        }
        else
        {
            StartLevelRoad(BrakingZoneLevels.numMaxLevels);
            StartCoroutine(FinishGameCoroutine());
        }
    }

    public void InitRoad()
    {
        _roadController.InitRoad(_actualLevel);
    }

    public void PlayRoad()
    {        
        _roadController.PlayRoad();
    }

    private void StartPlayingNextLevelRoad()
    {
        PlayRoad();
    }
        
    public void RestartGame()
    {
        // Reloads the currently loaded scene, which resets every field in this manager.
        Application.LoadLevel(Application.loadedLevel);
    }

    #region INTERACTION

    private void OnEnterBrakingZone()
    {
        // If the enter timer is already running, its value is shown before EnterBrakingZone
        // changes the time manager's state.
        if (_timeManager.StartEnterTime)
        {
            _enterTime.GetComponent<ShowTimesAndFeedback>().StartTimerFadeOut(_timeManager.GetEnterTime(), GetPerformanceFromTime(_timeManager.GetEnterTime()));         
        }
        _timeManager.EnterBrakingZone();
        // System.Environment.TickCount is in milliseconds, and this start mark is read back on
        // exit.
        _lastTickCount = System.Environment.TickCount;
    }

    private void OnExitBrakingZone()
    {
        if (_timeManager.StartExitTime)
        {
            _exitTime.GetComponent<ShowTimesAndFeedback>().StartTimerFadeOut(_timeManager.GetExitTime(), GetPerformanceFromTime(_timeManager.GetExitTime()));
        }
        _timeManager.ExitBrakingZone();

        _finalTickCount = System.Environment.TickCount - _lastTickCount;
        // The index relies on the fade-out event having run once before the first exit (see
        // _numTries).
        _tickCountsCurves[_numTries - 2] = _finalTickCount;
    }

    #endregion

    #region PRESS AND RELEASE

    public override void PressedRaceButton()
    {
        base.PressedRaceButton();
        // Only the first press on each road counts. Later presses still reach the base class but
        // change nothing here.
        if (_playedThisRoad == false)
        {
            _timeManager.PressBrake();
            _roadController.PressedBraking();
            // If the enter timer is not running after the press, its value is shown at once.
            if (_timeManager.StartEnterTime == false)
            {
                _enterTime.GetComponent<ShowTimesAndFeedback>().StartTimerFadeOut(_timeManager.GetEnterTime(), GetPerformanceFromTime(_timeManager.GetEnterTime()));
            }
        }
    }

    public void ReleasedRaceButton()
    {
        if (SingletonGameObject<SoundManager>.instance)
        {
            SingletonGameObject<SoundManager>.instance.PlaySound(Sounds.UI_IngameUp);
        }
        if (_playedThisRoad == false)
        {
            _timeManager.ReleaseBrake();
            // Setting this flag makes further presses and releases on this road do nothing until
            // StartNextLevelRoad clears it.
            _playedThisRoad = true;
            _roadController.ReleasedBraking();
            if (_timeManager.StartExitTime == false)
            {
                _exitTime.GetComponent<ShowTimesAndFeedback>().StartTimerFadeOut(_timeManager.GetExitTime(), GetPerformanceFromTime(_timeManager.GetExitTime()));
            }
			//desactivamos el boton de freno
            StartCoroutine(FadeInOut.FadeOut(_brakeButton.GetComponent<CanvasGroup>(), 1.0f, null));
			// Raycasts are disabled immediately, while the fade-out runs over one second, so the
			// button stops responding at once.
			_brakeButton.GetComponent<CanvasGroup>().blocksRaycasts = false;          

        }
    }
    #endregion

    // Update is called once per frame
    void Update () 
    {
        // Each frame, every timer that is running redraws its current value as text.
        if (_timeManager.StartEnterTime)
        {
            _enterTime.GetComponent<ShowTimesAndFeedback>().SetNumberText(Global.GetPrintedTime(_timeManager.GetEnterTime()));
        }
        if (_timeManager.StartExitTime)
        {
            _exitTime.GetComponent<ShowTimesAndFeedback>().SetNumberText(Global.GetPrintedTime(_timeManager.GetExitTime()));
        }
    }

    private IEnumerator FinishGameCoroutine()
    {
        if (SingletonGameObject<SoundManager>.instance)
        {
            SingletonGameObject<SoundManager>.instance.StopSound(Sounds.BrakingZone);
        }
        // After the engine sound stops, the game waits one second before finishing.
        yield return new WaitForSeconds(1f);        
        FinishRace();
        // Race day also reports the final times; in practice the intro manager reads them in
        // FinishRace.
        if (Global.RaceDay)
        {
            Messenger<Times>.Invoke("OnFinishGameOneTime", _times);
        }
    }

    public void FinishRace()
    {
        FinishGame();
        if (_introManagerGameObject)
        {
            // The tick counts must be handed over before the intro manager's FinishGame, because
            // that method passes them on to the results controller.
            _introManager.TickCountsCurves(_tickCountsCurves);
            _introManager.FinishGame();
        }
    }

    void OnDisable()
    {
        if (SingletonGameObject<SoundManager>.instance)
        {
            SingletonGameObject<SoundManager>.instance.StopSound(Sounds.BrakingZone);
        }
    }
    
}
