using UnityEngine;

/// <summary>   Time manager braking zone. </summary>
public class TimeManagerBrakingZone : TimeManager
{
    /// <summary>
    /// The enter and exit timers each start on whichever of their two events comes first and stop
    /// on the other.
    /// </summary>
    private float _actualEnterTime;
    private float _actualExitTime;
    private bool _startEnterTimer;
    private bool _startExitTimer;
    /// <summary>
    /// Set when the brake event came before the zone event. The stored time is then negated, so
    /// early presses are negative and late ones positive.
    /// </summary>
    private bool _negativeTimesEnter;
    private bool _negativeTimesExit;

    /// <summary>   Gets a value indicating whether the start enter time. </summary>
    ///
    /// <value> true if start enter time, false if not. </value>
    public bool StartEnterTime
    {
        get
        {
            return _startEnterTimer;
        }
    }

    /// <summary>   Gets a value indicating whether the start exit time. </summary>
    ///
    /// <value> true if start exit time, false if not. </value>
    public bool StartExitTime
    {
        get
        {
            return _startExitTimer;
        }
    }

    /// <summary>   Enter braking zone. </summary>
    public void EnterBrakingZone()
    {
        // Zone entered first starts the timer; if the brake was already pressed, this stops it.
        if (_startEnterTimer)
        {
            StopEnterTimer();
        }
        else
        {
            StartEnterTimer();
        }
    }

    /// <summary>   Pressed the brake. </summary>
    public void PressBrake()
    {
        if (_startEnterTimer)
        {
            StopEnterTimer();
        }
        else
        {
            // Brake before zone: timer starts and its result will be recorded as negative.
            StartEnterTimer();
            _negativeTimesEnter = true;
        }
    }

    /// <summary>   Exit braking zone. </summary>
    public void ExitBrakingZone()
    {
        if (_startExitTimer)
        {
            StopExitTimer();
        }
        else
        {
            StartExitTimer();
        }
    }

    /// <summary>   Releases the brake. </summary>
    public void ReleaseBrake()
    {
        if (_startExitTimer)
        {
            StopExitTimer();
        }
        else
        {
            StartExitTimer();
            _negativeTimesExit = true;
        }
    }

    /// <summary>   Starts an enter timer. </summary>
    private void StartEnterTimer()
    {
        _startEnterTimer = true;
    }

    /// <summary>   Stops an enter timer. </summary>
    private void StopEnterTimer()
    {
        AddRandomTime(ref _actualEnterTime);
        // The sign is applied only when recording. _actualEnterTime itself stays positive while
        // counting.
        _times.AddTime(_negativeTimesEnter ? -_actualEnterTime : _actualEnterTime);
        _startEnterTimer = false;
    }
    /// <summary>   Starts an exit timer. </summary>
    private void StartExitTimer()
    {
        _startExitTimer = true;
    }

    /// <summary>   Stops an exit timer. </summary>
    private void StopExitTimer()
    {
        AddRandomTime(ref _actualExitTime);
        _times.AddTime(_negativeTimesExit ? -_actualExitTime : _actualExitTime);
        _startExitTimer = false;
    }

    /// <summary>   Gets the enter time. </summary>
    ///
    /// <returns>   The enter time. </returns>
    public float GetEnterTime()
    {
        return _negativeTimesEnter ? -_actualEnterTime : _actualEnterTime;
    }

    /// <summary>   Gets the exit time. </summary>
    ///
    /// <returns>   The exit time. </returns>
    public float GetExitTime()
    {
        return _negativeTimesExit ? -_actualExitTime : _actualExitTime;
    }

    /// <summary>   Restart timers. </summary>
    public void RestartTimers()
    {
        // Must run between rounds; otherwise the timers and the negative flags carry over into the
        // next attempt.
        _startEnterTimer = false;
        _actualEnterTime = 0;
        _startExitTimer = false;
        _actualExitTime = 0;
        _negativeTimesEnter = false;
        _negativeTimesExit = false;
    }

    /// <summary>   Updates this object. </summary>
    public void Update()
    {
	    if( _startEnterTimer )
	    {
		    _actualEnterTime += Time.deltaTime;
	    }

	    if( _startExitTimer )
	    {
		    _actualExitTime += Time.deltaTime;
	    }
    }


}
