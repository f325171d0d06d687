/*
 * Widens a camera's field of view as a gear runs: Init stores each gear's duration,
 * StartMovingCamera sets the start and target angles, and Update lerps between them until
 * RestartFieldOfView restores the initial angle.
 */
using UnityEngine;

public class GearChangeFieldOfView : MonoBehaviour
{
	private const float EXPONENTIAL_CONSTANT = 1.6278609f;

	private int _numGears;
	private bool _startAnimation;
	private float[] _gearTimes;
	private float _actualTime;
	private float _actualTimeGear;
	private float _minFieldOfView, _maxFieldOfView;

	#region Inspector Variables
	[SerializeField]
	private int _initFieldOfView = 60;
	#endregion

	private void Awake()
	{
		GetComponent<Camera>().fieldOfView = _initFieldOfView;
	}

	public void Init(float[] gearTimes)
	{
		_gearTimes = gearTimes;
		_numGears = _gearTimes.Length;
	}

	public void StartMovingCamera(Gears gear)
	{
		_startAnimation = true;

		_actualTime = 0.0f;
		// Indexes by gear value minus one, so the gear's int value must lie between 1 and the
		// length passed to Init.
		_actualTimeGear = _gearTimes[(int)gear - 1];

		_minFieldOfView = GetComponent<Camera>().fieldOfView;
		// Gear value 1 gives a target of 59 + 1 = 60 and value 2 about 60.63; the start is the
		// camera's current angle.
		_maxFieldOfView = 59 + Mathf.Pow(EXPONENTIAL_CONSTANT, (int)(gear - 1));
	}

	public void RestartFieldOfView()
	{
		GetComponent<Camera>().fieldOfView = _initFieldOfView;
		_startAnimation = false;
	}

	private void Update()
	{
		if (_startAnimation)
		{
			_actualTime += Time.deltaTime;
			GetComponent<Camera>().fieldOfView = Mathf.Lerp(_minFieldOfView, _maxFieldOfView, (_actualTime / _actualTimeGear));
		}
	}

}
