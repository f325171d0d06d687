/*
 * Holds play statistics for six game modes in one serializable object: for each mode a play count,
 * a running sum of times, a cached average, a best time and a queue of recent times. The
 * constructor calls one Init method per mode, which zeroes the counters, sets the best time to
 * 100000f and creates an empty queue, so a fresh instance holds no null queues. Callers write the
 * count and sum through setters, and each average getter recomputes its value from those two on
 * every read. Every setter changes a single field, so keeping count, sum, best time and queue
 * consistent after a play is up to the code that writes them.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>   The class to save game values. </summary>
[System.Serializable]
public class StatsSaveData  {

	/// <summary>
	/// Starting-grid group; the other five groups repeat this same five-field layout, with an int
	/// count, a double sum and average, and float best and recent times.
	/// </summary>
	private int _numTimesPlayedStartingGrid;
	private double _sumTotalTimesStartingGrid;	
    /// <summary>
    /// Only a cache: set to 0 by InitStartingGrid and overwritten on each read of
    /// AverageTimeStartingGrid, with no setter.
    /// </summary>
    private double _averageTimeStartingGrid;
    private float _bestTimeStartingGrid;
    /// <summary>
    /// Despite the name, nothing in this class limits how many entries the queue holds.
    /// </summary>
    private Queue<float> _last5TimeStartingGrid;

    private int _numTimesPlayedGearChange;
    private double _sumTotalTimesGearChange;
    private double _averageTimeGearChange;
    private float _bestTimeGearChange;
    private Queue<float> _last5TimeGearChange;

    private int _numTimesPlayedBrakingChallenge;
    private double _sumTotalTimesBrakingChallenge;
    private double _averageTimeBrakingChallenge;
    private float _bestTimeBrakingChallenge;
    private Queue<float> _last5TimeBrakingChallenge;

    private int _numTimesPlayedPitstop;
    private double _sumTotalTimesPitstop;
    private double _averageTimePitstop;
    private float _bestTimePitstop;
    private Queue<float> _last5TimePitstop;

    private int _numTimesPlayedPhotoFinish;
    private double _sumTotalTimesPhotoFinish;
    private double _averageTimePhotoFinish;
    private float _bestTimePhotoFinish;
    private Queue<float> _last5TimePhotoFinish;

    private int _numTimesPlayedRaceDay;
    private double _sumTotalTimesRaceDay;
    private double _averageTimeRaceDay;    
    private float _bestTimeRaceDay;
    private Queue<float> _last5TimeRaceDay;       

    /// <summary>
    /// Each Init call touches only its own mode's fields, so their order does not matter; without
    /// one, that mode's queue would stay null and its best time 0.
    /// </summary>
    public StatsSaveData()
    {
        InitStartingGrid();
        InitGearChange();
        InitBrakingChallenge();
        InitPitstop();
        InitPhotoFinish();
        InitRaceDay();
    }               
    /// <summary>
    /// Puts the starting-grid stats in their empty state: no plays, zero sum and average, no recent
    /// times.
    /// </summary>
    private void InitStartingGrid()
    {        
        _numTimesPlayedStartingGrid = 0;
		_sumTotalTimesStartingGrid = 0;		           
		_averageTimeStartingGrid = 0;
        // Reading BestTimeStartingGrid before any time is stored gives 100000, not 0; this class
        // never compares times itself.
        _bestTimeStartingGrid = 100000f;
        _last5TimeStartingGrid = new Queue<float>();        
    }
    public int NumTimesPlayedStartingGrid
    {
        get
        {
            return _numTimesPlayedStartingGrid;
        }
        set
        {
            _numTimesPlayedStartingGrid = value;
        }
    }
    public double SumTotalTimesStartingGrid
    {
        get
        {
            return _sumTotalTimesStartingGrid;
        }
        set
        {
            _sumTotalTimesStartingGrid = value;
        }
    }
    public double AverageTimeStartingGrid
    {
        get
        {
            // Divides the double sum by the int count in double arithmetic, so a zero count throws
            // nothing: 0/0 gives NaN and 12.5/0 gives positive infinity. With 3 plays summing 12.6
            // the result is 4.2, and that value also overwrites the cached field.
            _averageTimeStartingGrid = _sumTotalTimesStartingGrid / _numTimesPlayedStartingGrid;
            return _averageTimeStartingGrid;
        }        
    }
    public float BestTimeStartingGrid
    {
        get
        {
            return _bestTimeStartingGrid;
        }
        set
        {
            _bestTimeStartingGrid = value;
        }
    }
    /// <summary>
    /// The getter returns the stored Queue instance itself, so Enqueue or Dequeue by a caller
    /// changes the saved data in place; the setter replaces it and accepts null.
    /// </summary>
    public Queue<float> Last5TimeStartingGrid
    {
        get
        {
            return _last5TimeStartingGrid;
        }
        set
        {
            _last5TimeStartingGrid = value;
        }
    }

    /// <summary>
    /// Same empty state as InitStartingGrid, for the gear-change fields.
    /// </summary>
    private void InitGearChange()
    {
        _numTimesPlayedGearChange = 0;
        _sumTotalTimesGearChange = 0;
        _averageTimeGearChange = 0;
        _bestTimeGearChange = 100000f;
        _last5TimeGearChange = new Queue<float>();
    }
    public int NumTimesPlayedGearChange
    {
        get
        {
            return _numTimesPlayedGearChange;
        }
        set
        {
            _numTimesPlayedGearChange = value;
        }
    }

    public double SumTotalTimesGearChange
    {
        get
        {
            return _sumTotalTimesGearChange;
        }
        set
        {
            _sumTotalTimesGearChange = value;
        }
    }

    public double AverageTimeGearChange
    {
        get
        {
            // Recomputed on every read like the starting-grid average; NaN or infinity while the
            // count is zero.
            _averageTimeGearChange = _sumTotalTimesGearChange / _numTimesPlayedGearChange;
            return _averageTimeGearChange;
        }
        
    }
    public float BestTimeGearChange
    {
        get
        {
            return _bestTimeGearChange;
        }
        set
        {
            _bestTimeGearChange = value;
        }
    }
    public Queue<float> Last5TimeGearChange
    {
        get
        {
            return _last5TimeGearChange;
        }
        set
        {
            _last5TimeGearChange = value;
        }
    }

    /// <summary>
    /// Resets the braking-challenge group; its best time starts at the same 100000f as the other
    /// modes.
    /// </summary>
    private void InitBrakingChallenge()
    {
        _numTimesPlayedBrakingChallenge = 0;
        _sumTotalTimesBrakingChallenge = 0;
        _averageTimeBrakingChallenge = 0;
        _bestTimeBrakingChallenge = 100000f;
        _last5TimeBrakingChallenge = new Queue<float>();
    }
    public int NumTimesPlayedBrakingChallenge
    {
        get
        {
            return _numTimesPlayedBrakingChallenge;
        }
        set
        {
            _numTimesPlayedBrakingChallenge = value;
        }
    }
    public double SumTotalTimesBrakingChallenge
    {
        get
        {
            return _sumTotalTimesBrakingChallenge;
        }
        set
        {
            _sumTotalTimesBrakingChallenge = value;
        }
    }
    public double AverageTimeBrakingChallenge
    {
        get
        {
            // Updating the count without the sum, or the reverse, makes this average mix old and
            // new plays; both setters need to be called for each play.
            _averageTimeBrakingChallenge = _sumTotalTimesBrakingChallenge / _numTimesPlayedBrakingChallenge;
            return _averageTimeBrakingChallenge;
        }
        
    }
    public float BestTimeBrakingChallenge
    {
        get
        {
            return _bestTimeBrakingChallenge;
        }
        set
        {
            _bestTimeBrakingChallenge = value;
        }
    }
    public Queue<float> Last5TimeBrakingChallenge
    {
        get
        {
            return _last5TimeBrakingChallenge;
        }
        set
        {
            _last5TimeBrakingChallenge = value;
        }
    }

    /// <summary>
    /// Resets the pitstop group to no plays and an empty queue.
    /// </summary>
    private void InitPitstop()
    {
        _numTimesPlayedPitstop = 0;
        _sumTotalTimesPitstop = 0;
        _averageTimePitstop = 0;
        _bestTimePitstop = 100000f;
        _last5TimePitstop = new Queue<float>();
    }
    public int NumTimesPlayedPitstop
    {
        get
        {
            return _numTimesPlayedPitstop;
        }
        set
        {
            _numTimesPlayedPitstop = value;
        }
    }

    public double SumTotalTimesPitstop
    {
        get
        {
            return _sumTotalTimesPitstop;
        }
        set
        {
            _sumTotalTimesPitstop = value;
        }
    }
    public double AverageTimePitstop
    {
        get
        {
            // Averages over every play counted in the sum, not over the queued recent times, so
            // the two can differ.
            _averageTimePitstop = _sumTotalTimesPitstop / _numTimesPlayedPitstop;
            return _averageTimePitstop;
        }
        
    }
    public float BestTimePitstop
    {
        get
        {
            return _bestTimePitstop;
        }
        set
        {
            _bestTimePitstop = value;
        }
    }
    public Queue<float> Last5TimePitstop
    {
        get
        {
            return _last5TimePitstop;
        }
        set
        {
            _last5TimePitstop = value;
        }
    }

    private void InitPhotoFinish()
    {
        _numTimesPlayedPhotoFinish = 0;
        _sumTotalTimesPhotoFinish = 0;
        _averageTimePhotoFinish = 0;
        _bestTimePhotoFinish = 100000f;
        _last5TimePhotoFinish = new Queue<float>();
    }
    public int NumTimesPlayedPhotoFinish
    {
        get
        {
            return _numTimesPlayedPhotoFinish;
        }
        set
        {
            _numTimesPlayedPhotoFinish = value;
        }
    }

    public double SumTotalTimesPhotoFinish
    {
        get
        {
            return _sumTotalTimesPhotoFinish;
        }
        set
        {
            _sumTotalTimesPhotoFinish = value;
        }
    }
    public double AverageTimePhotoFinish
    {
        get
        {
            // Recomputed and cached on each read, as for the other modes.
            _averageTimePhotoFinish = _sumTotalTimesPhotoFinish / _numTimesPlayedPhotoFinish;
            return _averageTimePhotoFinish;
        }
        
    }
    public float BestTimePhotoFinish
    {
        get
        {
            return _bestTimePhotoFinish;
        }
        set
        {
            _bestTimePhotoFinish = value;
        }
    }
    public Queue<float> Last5TimePhotoFinish
    {
        get
        {
            return _last5TimePhotoFinish;
        }
        set
        {
            _last5TimePhotoFinish = value;
        }
    }
    
    /// <summary>
    /// The race-day group starts from the same empty state as the other five.
    /// </summary>
    private void InitRaceDay()
    {
        _numTimesPlayedRaceDay = 0;
        _sumTotalTimesRaceDay = 0;
        _averageTimeRaceDay = 0;
        _bestTimeRaceDay = 100000f;
        _last5TimeRaceDay = new Queue<float>();
    }
    public int NumTimesPlayedRaceDay
    {
        get
        {
            return _numTimesPlayedRaceDay;
        }
        set
        {
            _numTimesPlayedRaceDay = value;
        }
    }

    public double SumTotalTimesRaceDay
    {
        get
        {
            return _sumTotalTimesRaceDay;
        }
        set
        {
            _sumTotalTimesRaceDay = value;
        }
    }
    public double AverageTimeRaceDay
    {
        get
        {
            // A zero count gives NaN or infinity here as well, so a caller showing this value
            // needs NumTimesPlayedRaceDay above zero first.
            _averageTimeRaceDay = _sumTotalTimesRaceDay / _numTimesPlayedRaceDay;
            return _averageTimeRaceDay;
        }
        
    }
    public float BestTimeRaceDay
    {
        get
        {
            return _bestTimeRaceDay;
        }
        set
        {
            _bestTimeRaceDay = value;
        }
    }
    /// <summary>
    /// Like the other queue properties, this hands out the stored queue, so callers edit it in
    /// place.
    /// </summary>
    public Queue<float> Last5TimeRaceDay
    {
        get
        {
            return _last5TimeRaceDay;
        }
        set
        {
            _last5TimeRaceDay = value;
        }
    }

    
}
