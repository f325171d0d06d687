using UnityEngine;

public class TimeManagerTyresChange : TimeManagerSinceStartup
{
    /// <summary>   Stops the timer. </summary>
    ///
    /// <returns>   The difference time. </returns>
    public override float StopTimer()
    {
        // The base call already stops the timer. This adds jitter and records the one result.
        _differenceTime = base.StopTimer();
        AddRandomTime(ref _differenceTime);
        _times.AddTime(_differenceTime);
        _startTimer = false;
        return _differenceTime;
    }
}
