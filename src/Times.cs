/// <summary>   Times array. </summary>
public class Times
{
    /// <summary>
    /// A fixed-size array filled in order. Adds beyond capacity are dropped without error.
    /// </summary>
    private float[] _times;
    private int _numMax;
    private int _numAdded;

    /// <summary>   Constructor. </summary>
    ///
    /// <param name="numTimes"> Number of times. </param>
    public Times(int numTimes)
    {
        _numMax = numTimes;
        _numAdded = 0;
        _times = new float[numTimes];
    }

    /// <summary>   Constructor. </summary>
    ///
    /// <param name="times">    The times. </param>
    public Times(float[] times)
    {
        // Keeps the given array itself, so later adds write into the caller's array. A null array
        // gives zero capacity.
        _times = times;
        _numMax = times != null ? times.Length : 0;
        _numAdded = 0;
    }

    /// <summary>   Gets the length. </summary>
    ///
    /// <value> The length. </value>
    public int Length
    {
        get
        {
            return _numMax;
        }
    }

    /// <summary>   Gets the times. </summary>
    ///
    /// <returns>   The times. </returns>
    public float[] GetTimes()
    {
        return _times;
    }

    /// <summary>   Gets the time. </summary>
    ///
    /// <param name="pos">  The position. </param>
    ///
    /// <returns>   The time. </returns>
    public float GetTime(int pos)
    {
        return _times[pos];
    }

    /// <summary>   Adds a time. </summary>
    ///
    /// <param name="time"> The time. </param>
    public void AddTime(float time)
    {
        // Extra times after the array fills are ignored, so the first results win.
        if (_numAdded < _numMax)
        {
            _times[_numAdded] = time;
            _numAdded++;
        }
    }
}
