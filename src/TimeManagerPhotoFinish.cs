using UnityEngine;

/// <summary>   Time manager photo finish. </summary>
public class TimeManagerPhotoFinish : TimeManager
{
    [SerializeField]
    private float _maxSeconds;

    [SerializeField]
    private float _timeMaxToPress;

    private float _totalSeconds;
    private CarPhotoFinish[] _carsPlaying;
    private float[] _timesCars;
    private int _maxNumCars;
    private float _timeCrossingLine;

    private bool _crossingLine;
    private bool _crossingLineBefore;

    private int _numOfCar;
    private bool _startedRace;

    /// <summary>   This method gets called before the Start, but after the Awake function. </summary>
    ///
    /// <param name="parameters">   Variable element that is based on any parameter we want pass. </param>
    public override void Init(params object[] parameters)
    {
        // All parameters must be CarPhotoFinish. The cast fails unless the params array itself was
        // created as a CarPhotoFinish array.
        _carsPlaying = (CarPhotoFinish[])parameters;
        _maxNumCars = _carsPlaying.Length;
    }

    /// <summary>   Inits the times. </summary>
    private void InitTimes()
    {
        _timesCars = new float[_maxNumCars];

        _timesCars[0] = 0;

        // Needs at least one car.
        float timeFirstCar = _carsPlaying[0].TimeToFinish;

        for (int i = 1; i < _maxNumCars; ++i)
        {

            // Each car's start offset is the gap between its finish time and the previous car's,
            // plus its own wait time, added to the previous start. Example: finish times 5 and 4
            // with wait 1 give a start at 0 + |4 - 5| + 1 = 2.
            timeFirstCar = Mathf.Abs(_carsPlaying[i].TimeToFinish - timeFirstCar) + _carsPlaying[i].TimeWaiting;

            _timesCars[i] = _timesCars[i - 1] + timeFirstCar;

            timeFirstCar = _carsPlaying[i].TimeToFinish;
            // The target ends up as the last car's start plus its finish time. With a single car
            // the loop never runs and this stays 0.
            _totalSeconds = timeFirstCar + _timesCars[i];
        }

        _timeCrossingLine = 0;
    }

    /// <summary>   Starts the timer. </summary>
    public override void StartTimer()
    {
        base.StartTimer();
        InitTimes();
    }

    /// <summary>   Stops the timer. </summary>
    ///
    ///
    /// <returns>   The difference time. </returns>
    public override float StopTimer()
    {
        _differenceTime = _actualTime - _totalSeconds;

        return base.StopTimer();
    }

    /// <summary>   Restore variables new game. </summary>
    public override void RestoreVariablesNewGame()
    {
        base.RestoreVariablesNewGame();        
        _timesCars = null;
        _totalSeconds = 0;
        _timeCrossingLine = 0;
        _startedRace = false;
        _numOfCar = 0;
    }

    /// <summary>   Cross finish line. </summary>
    public void CrossFinishLine()
    {
        _crossingLine = true;
    }

    /// <summary>   Starts a car. </summary>
    public void StartCar()
    {
        _timeCrossingLine = 0;
    }

    /// <summary>   Finish pressed before cross finish line. </summary>
    public void FinishPressedBeforeCrossFinishLine()
    {
        AddRandomTime(ref _timeCrossingLine);
        _times.AddTime(GetTimeAfterCrossing());
        _crossingLineBefore = false;
        
    }

    /// <summary>   Pressed before cross finish line. </summary>
    public void PressedBeforeCrossFinishLine()
    {
        _crossingLineBefore = true;
    }

    /// <summary>   Finish cross finish line. </summary>
    public void FinishCrossFinishLine()
    {
        AddRandomTime(ref _timeCrossingLine);
        _times.AddTime(GetTimeAfterCrossing());
        _crossingLine = false;
    }

    /// <summary>   Gets the time after crossing. </summary>
    ///
    /// <returns>   The time after crossing. </returns>
    public float GetTimeAfterCrossing()
    {
        // Positive while the car is still over the line, negative once the press came before the
        // crossing.
        return (_crossingLine ? _timeCrossingLine : -_timeCrossingLine);
    }

    /// <summary>   Updates this object. </summary>
    public override void Update()
    {
        if (_startTimer)
        {
            if (_actualTime < (_totalSeconds + _maxSeconds))
            {
                _actualTime += Time.deltaTime;

                if (_numOfCar < _maxNumCars)
                {
                    if (_actualTime >= _timesCars[_numOfCar])
                    {
                        Messenger<int>.Invoke("OnCarStart", _numOfCar);
                        _numOfCar++;
                    }
                }                
            }
            else
            {				
				Messenger.Invoke("OnFinishGame");
                _startTimer = false;
            }

            // Keeps counting after the game finishes, as long as a crossing is pending, because
            // this sits outside the time check.
            if (_crossingLine||_crossingLineBefore)
            {
                _timeCrossingLine += Time.deltaTime;

                // Pressing too late cancels the crossing. Only the after-crossing case has this
                // limit.
                if (_crossingLine && _timeCrossingLine > _timeMaxToPress)
                {
                    _crossingLine = false;
                    Messenger.Invoke("OnCarDeleteLine");
                }
            }
        }
    }
}
