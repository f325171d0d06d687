using UnityEngine;

/// <summary>   Time manager interface for all the challenges. </summary>
public abstract class TimeManager : MonoBehaviour {

	/// <summary>
	/// Shared state for all challenge timers. Subclasses decide whether _actualTime counts frame
	/// time or holds a realtime timestamp.
	/// </summary>
	protected float _actualTime;
	protected float _differenceTime;
	protected bool _startTimer;
    protected Times _times;

    /// <summary>   This method gets called before the Start, but after the Awake function. </summary>
    ///
    /// <param name="parameters">   Variable element that is based on any parameter we want pass. </param>
    public virtual void Init( params object[] parameters )
    {

    }

    /// <summary>   Inits the times. </summary>
    ///
    /// <param name="times">    [in,out] The times. </param>
    public virtual void InitTimes( ref Times times)
    {
        // Keeps the caller's Times object itself, so every AddTime from a subclass lands in the
        // caller's array.
        _times = times;
    }

    /// <summary>   Starts the timer. </summary>
    public virtual void StartTimer()
	{		
		_startTimer = true;
        // Runs after the flag is set, so a subclass override of RestoreVariablesNewGame sees the
        // timer already running.
        RestoreVariablesNewGame();
    }

    /// <summary>   Stops the timer. </summary>
    ///
    /// <returns>   The difference time. </returns>
    public virtual float StopTimer()
	{		
		_startTimer = false;
		return _differenceTime;
	}

    /// <summary>   Updates this object. </summary>
    public virtual void Update()
	{

	}

    /// <summary>   Restore variables new game. </summary>
    public virtual void RestoreVariablesNewGame()
	{
		_actualTime = 0;
	}

    /// <summary>   Query if this object is timer started. </summary>
	///
    /// <returns>   true if timer started, false if not. </returns>
    public virtual bool IsTimerStarted()
	{
		return _startTimer;
	}

    /// <summary>   Adds a random time. </summary>
    ///
    /// <param name="time"> [in,out] The time. </param>
    protected void AddRandomTime(ref float time)
    {
        // Adds up to plus or minus 5 ms of jitter to a recorded result. Example: 0.250 can be
        // stored as anything from 0.245 to 0.255.
        time += Random.Range(-0.005f, 0.005f);
    }
}
