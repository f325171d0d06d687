using UnityEngine;

/// <summary>   Time manager gear change. </summary>
public class TimeManagerGearChange : TimeManager
{
    [SerializeField]
    private Gear[] _gearsTimes;

    
    private float _totalSeconds;
    private float _maxSeconds;
    private int _numLights;
    private int _numPreLights;
    private int _numOfSemaphore;

    private bool _changedGear;
    private Gears _actualGear;

    private float _timeBetweenLightsOn;
    private float _timeBetweenPreLightsOn;
    private float[] _timesToChangeLights;
    private float[] _timesToChangePreLights;

    private LightsGear _actualLight;
    private int _actualPreLight;   

    /// <summary>   This method gets called before the Start, but after the Awake function. </summary>
    ///
    /// <param name="parameters">   Variable element that is based on any parameter we want pass. </param>
    public override void Init(params object[] parameters)
    {
        // Parameter order is fixed: max overrun seconds, number of lights, starting gear as an
        // int, number of pre-lights.
        _maxSeconds = (float)parameters[0];
        _numLights = (int)parameters[1];
        _actualGear = (Gears)(int)parameters[2];        
        _numPreLights = (int)parameters[3];
    }

    /// <summary>   Starts the timer. </summary>
    public override void StartTimer()
    {
        base.StartTimer();
        InitLightstimes();                
    }

    /// <summary>   Initializes the lightstimes. </summary>
    private void InitLightstimes()
    {
        // Gear values above 7 leave the previous schedule untouched. Indices up to 7 require
        // _gearsTimes to hold at least 8 entries.
        if (_actualGear <= Gears.Gear8)
        {

            _totalSeconds = _gearsTimes[(int)_actualGear]._totalTime;

            // The last _percentageTimeChangingGear percent of the gear's time is split among the
            // main lights, and the rest among the pre-lights. Example: total 2 s at 40% with 5
            // lights gives 0.8 s / 4 = 0.2 s between lights. _numLights of 1 divides by zero.
            _timeBetweenLightsOn = _gearsTimes[(int)_actualGear]._percentageTimeChangingGear * _gearsTimes[(int)_actualGear]._totalTime / 100f;
            _timeBetweenLightsOn /= (_numLights - 1);

            _timeBetweenPreLightsOn = (100 - _gearsTimes[(int)_actualGear]._percentageTimeChangingGear) * _gearsTimes[(int)_actualGear]._totalTime / 100f;
            _timeBetweenPreLightsOn /= _numPreLights;


            _timesToChangeLights = new float[_numLights];
            for (int i = 0; i < _numLights; ++i)
            {
                // Lights count back from the total, so the final light lands exactly at
                // _totalSeconds. Example: total 2, step 0.2, 5 lights gives 1.2, 1.4, 1.6, 1.8,
                // 2.0.
                _timesToChangeLights[i] = _totalSeconds - ((_numLights - 1 - i) * _timeBetweenLightsOn);
            }
                        
            _timesToChangePreLights = new float[_numPreLights];
            for (int i = 0; i < _numPreLights; ++i)
            {
                // Pre-lights start at 0 and are spaced evenly. Example: 1.2 s over 3 gives 0, 0.4,
                // 0.8.
                _timesToChangePreLights[i] = (i * _timeBetweenPreLightsOn);
            }
        }        
    }

    /// <summary>   Stops the timer. </summary>
    ///
    /// <returns>   <b>0</b> because this method is not valid on do this game, it's available with <b>ChangeTime</b> method. </returns>
    public override float StopTimer()
    {           
        // Results are recorded by ChangeGear, not here.
        return 0;
    }

    /// <summary>   Restore variables new game. </summary>
    public override void RestoreVariablesNewGame()
    {
        base.RestoreVariablesNewGame();
        _changedGear = false;        
        _actualLight = LightsGear.LightGreen;
        
    }

    /// <summary>   Restore variables ghange gear. </summary>
    public void RestoreVariablesGhangeGear()
    {
        _actualTime = 0;
        InitLightstimes();
        _changedGear = false;
        _actualLight = LightsGear.LightGreen;
        _actualPreLight = 0;
    }

    /// <summary>   Change gear. </summary>
    ///
    /// <param name="gear"> The gear. </param>
    ///
    /// <returns>   Time added. </returns>
    public float ChangeGear( Gears gear )
    {        
        _actualGear = gear;
        // Positive means the shift came after the target time, negative means before. If the shift
        // comes after the final light, _totalSeconds has already been moved to that frame's time.
        _differenceTime = _actualTime - _totalSeconds;
        AddRandomTime(ref _differenceTime);
        _times.AddTime(_differenceTime);

        // The new gear is set before this, so the light schedule is rebuilt for the next gear.
        RestoreVariablesGhangeGear();
        

        return _differenceTime;
    }

    /// <summary>   Gets the gears times. </summary>
    ///
    /// <returns>   The gears times. </returns>
    public float[] GetGearsTimes()
    {
        float[] times = new float[_gearsTimes.Length];
        for (int i = 0; i < _gearsTimes.Length; ++i)
        {
            times[i] = _gearsTimes[i]._totalTime;
        }


        return times;
    }

    /// <summary>   Updates this object. </summary>
    public override void Update()
    {        
        if (_startTimer)
        {
            // Eighth gear ends the game. Note that InitLightstimes still accepts it.
            if (_actualGear < Gears.Gear8)
            {
                if (_actualTime < (_totalSeconds + _maxSeconds))
                {
                    _actualTime += Time.deltaTime;

                    if (!_changedGear)
                    {
                       if (_actualPreLight<_numPreLights && _actualTime > _timesToChangePreLights[_actualPreLight])
                       {                            
                           Messenger<int>.Invoke("OnPreLightChangeColor", _actualPreLight);
                           _actualPreLight++;
                       }

                        // Needs _numLights to be at least LightsGear.LightGreen plus the count of
                        // lights, or the index overruns. Once _totalSeconds is reached,
                        // _changedGear stops this check from running again.
                        if (_actualTime >= _timesToChangeLights[(int)_actualLight])
                        {                            
                            Messenger<LightsGear>.Invoke("OnChangeColor", _actualLight);
                            _actualLight = _actualLight+1;
                        }

                        if (_actualTime >= _totalSeconds)
                        {                                                        
                            _changedGear = true;
                            Messenger.Invoke("OnStartChangeGear");

                            // Pins the target to the first frame at or past it, so the shift
                            // difference is measured from when the final light actually fired.
                            _totalSeconds = _actualTime;
                        }
                    }
                }
                else
                {
                    // Fires every frame after the limit passes, because the timer is not stopped
                    // here.
                    Messenger.Invoke("OnNotChangedGearOnTime");
                }
            }
            else
            {
                _startTimer = false;
                Messenger.Invoke("OnFinishGame");
            }
        }
    }

    /// <summary>   Gets the sound position. </summary>
    ///
    /// <param name="gear"> The gear. </param>
    ///
    /// <returns>   The sound position. </returns>
    public int GetSoundPosition(Gears gear)
    {           
        // For gears above 7, returns the array length instead. Otherwise it is the perfect point
        // in milliseconds minus the gear's total time in milliseconds. Example: 3500 and 2.0 s
        // gives 1500.
        int position = _gearsTimes.Length;
        if (gear <= Gears.Gear8)
        {           
            position = _gearsTimes[(int)gear]._perfectTimeInSound - (int)(_gearsTimes[(int)gear]._totalTime*1000);            
        }

        return position;
    }
}
