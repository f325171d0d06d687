/*
 * Holds one car's random race timing. InitTimes draws a finish time and a gap between cars from
 * the inspector ranges. InitSpeed depends on that finish time, so it must be called after
 * InitTimes.
 */
using UnityEngine;

[System.Serializable]
public class CarPhotoFinish
{
	public float _maxTimeCars;
	public float _minTimeCars;
	public float _maxTimeBetweenCars;
	public float _minTimeBetweenCars;
	
	private float _timeBetweenCars;
	private float _timeToFinish;
	private float _velocity;
	private float _timeWaiting;
	
	public float TimeToFinish
	{
		get { return _timeToFinish; }
		set { _timeToFinish = value; }
	}
	
	public float Velocity
	{
		get { return _velocity; }
		set { _velocity = value; }
	}
	
	public float TimeWaiting
	{
		// Reads and writes the between-cars gap drawn in InitTimes.
		get { return _timeBetweenCars; }
		set { _timeBetweenCars = value; }
	}
	
	public void InitTimes()
	{
		_timeToFinish = Random.Range(_minTimeCars,_maxTimeCars);
		_timeBetweenCars = Random.Range(_minTimeBetweenCars,_maxTimeBetweenCars);
		
	}
	
	public void InitSpeed(float distance)
	{
		// Distance 100 over a finish time of 4 gives 25; a zero finish time gives a non-finite
		// value.
		_velocity = distance/_timeToFinish;
	}
}
