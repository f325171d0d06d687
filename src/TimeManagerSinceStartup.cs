using UnityEngine;

/// <summary>   Time manager since startup. </summary>
public abstract class TimeManagerSinceStartup : TimeManager
{       
    /// <summary>
    /// Measures wall-clock time from Time.realtimeSinceStartup, so it ignores Time.timeScale and
    /// runs on through frame pauses.
    /// </summary>
    protected float _initialTime;

    /// <summary>   This method gets called before the Start, but after the Awake function. </summary>
    ///
    /// <param name="parameters">   Variable element that is based on any parameter we want pass. </param>
    public override void Init(params object[] parameters) { }
    public override void InitTimes(ref Times times)
    {
        _times = times;
    }
    /// <summary>   Starts the timer. </summary>
    public override void StartTimer()
    {
        _startTimer = true;
        RestoreVariablesNewGame();                
    }

    /// <summary>   Stops the timer. </summary>
    ///
    /// <returns>   The difference time. </returns>
    public override float StopTimer()
    {               
        _startTimer = false;
        _actualTime = Time.realtimeSinceStartup;
        // _actualTime holds an absolute timestamp here, not an elapsed count. The elapsed value is
        // this difference.
        _differenceTime = _actualTime - _initialTime;
        return _differenceTime;
    }

    /// <summary>   Updates this object. </summary>
    public override void Update()
    {
        if (_startTimer)
        {
            _actualTime = Time.realtimeSinceStartup;
            _differenceTime = _actualTime - _initialTime;
        }
    }

    /// <summary>   Restore variables new game. </summary>
    public override void RestoreVariablesNewGame()
    {
        // Restarting rebases the clock to now, so elapsed time is measured from the StartTimer
        // call.
        _initialTime = Time.realtimeSinceStartup;
        _actualTime = 0;
        _differenceTime = 0;
    }

    /// <summary>   Query if this object is timer started. </summary>
    ///
    /// <returns>   true if timer started, false if not. </returns>
    public override bool IsTimerStarted()
    {
        return _startTimer;
    }

    /// <summary>   Gets the time. </summary>
    ///
    /// <returns>   The time. </returns>
    public float GetTime()
    {
        return _differenceTime;
    }
}

/// <summary>   Time manager starting grid. </summary>
public class TimeManagerStartingGrid : TimeManager
{   
    /// <summary>
    /// Each light changes after the normal interval. After the last one, a random delay between min
    /// and max follows before the race starts.
    /// </summary>
    [SerializeField]
    private float _normalTimeChangeSemaphor;
    [SerializeField]
    private float _minTimeChangeSemaphor;
    [SerializeField]
    private float _maxTimeChangeSemaphor;
    
    private float _totalSeconds;
    private float _maxSeconds;
    private int _numSemaphores;
    private System.Collections.Generic.List<float> _timesSemaphore;
    private int _numOfSemaphore;
    private bool _startedRace;

    /// <summary>   This method gets called before the Start, but after the Awake function. </summary>
    ///
    /// <param name="parameters">   Variable element that is based on any parameter we want pass. </param>
    public override void Init(params object[] parameters)
    {
        _maxSeconds = (float)parameters[0];
        _numSemaphores = (int)parameters[1];
        _timesSemaphore = new System.Collections.Generic.List<float>();
    }

    /// <summary>   Starts the timer. </summary>
    public override void StartTimer()
    {
        base.StartTimer();
        // Builds cumulative change times. Example: 3 lights at 1 s give 1, 2, 3, then the start at
        // 3 plus a random extra.
        for (int i = 0; i < _numSemaphores; ++i)
        {
            _totalSeconds += _normalTimeChangeSemaphor;
            _timesSemaphore.Add(_totalSeconds);
        }
        _totalSeconds += Random.Range(_minTimeChangeSemaphor, _maxTimeChangeSemaphor);
    }

    /// <summary>   Stops the timer. </summary>
    ///
    /// <returns>   The difference time. </returns>
    public override float StopTimer()
    {
        // Reaction time: negative is a jump start, positive is late.
        _differenceTime = _actualTime - _totalSeconds;
        _times.AddTime(_differenceTime);

        return base.StopTimer();
    }

    /// <summary>   Restore variables new game. </summary>
    public override void RestoreVariablesNewGame()
    {
        base.RestoreVariablesNewGame();
        _timesSemaphore.Clear();        
        _totalSeconds = 0;
        _numOfSemaphore = 0;
        _startedRace = false;
    }

    /// <summary>   Updates this object. </summary>
    public override void Update()
    {
        if (_startTimer)
        {
            if (_actualTime < (_totalSeconds + _maxSeconds))
            {
                _actualTime += Time.deltaTime;

                if (_numOfSemaphore < _numSemaphores)
                {
                    if (_actualTime >= _timesSemaphore[_numOfSemaphore])
                    {
                        Messenger<int>.Invoke("OnChangeColor", _numOfSemaphore);
                        _numOfSemaphore++;
                    }
                }
                else
				if (_actualTime >= _totalSeconds && !_startedRace)
				{                    
                    // Moves the target to the frame where the start fired, so a reaction is
                    // measured from the frame the signal was shown.
                    _totalSeconds = _actualTime;
                    _startedRace = true;
					Messenger.Invoke("OnStartRace");
				}

            }
			else
			{
                // The flag stops this branch repeating next frame; the time is recorded once, by
                // the press that OnFinishRace stands for.
                _startTimer = false;
                
                Messenger.Invoke("OnFinishRace");
			}
        }
    }
}
