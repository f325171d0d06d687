/*
 * Plays the pit-stop car's four Animation clips and turns the ends of those clips into Messenger
 * events. Init places the car's parent at a stop point worked out from a horizontal screen offset.
 * The StartToMove and Exit methods start clips. The FinishAnimation methods broadcast
 * OnCarArrived, OnFinishOneWheel and OnTyreStartChange, or chain the ExitWheel clip into
 * EnterWheel.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

	private const float INIT_DISTANCE_CAR = -0.024f;
	private const float DISTANCE_CAR_ANGLE = 0.000666667f;
	
	[SerializeField] private Camera _camera;
	[SerializeField] private GameObject _tyre;
	[SerializeField] private float _timeToArriveCar;
	[SerializeField] private float _timeToArriveTyre;
	[SerializeField] private Transform _initialTransformCar;

	/// <summary>
	/// Clip indices used below: 0 drives the car in, 1 drives it out, 2 fits the wheel and 3
	/// removes it.
	/// </summary>
	private string[] _nameAnimations = {"EnterCar","ExitCar","EnterWheel","ExitWheel"};
	private Animation _animation;
	private float _actual2DPosToStop;
	private Vector3 _actual3DPosToStop;
	private bool _startAnimationCar;
	private bool _startAnimationExitCar;
	private bool _startEnterAnimationTyre;
	private bool _startExitAnimationTyre;
	private float _speedCar;
	private float _speedTyre;
	private float _frustumWidth;
	private Vector3 _initPositionTyre;

	private void Awake()
	{
		_animation = GetComponent<Animation>();
	}

	public void Init(float posX, float posY)
	{
		_actual2DPosToStop = Screen.width/2 + posX;
		// Maps the offset linearly to a local x, so posX = 30 gives -0.024 + 30 * 0.000666667,
		// about -0.004.
		_actual3DPosToStop = new Vector3(INIT_DISTANCE_CAR + posX * DISTANCE_CAR_ANGLE ,0,0);
		
		transform.parent.transform.localPosition = _actual3DPosToStop;

		transform.localPosition = _initialTransformCar.localPosition;
		_speedCar = (_actual3DPosToStop.x - transform.localPosition.x)/_timeToArriveCar;
		// Frustum height at the car's local z distance is 2 * z * tan(fov / 2), and multiplying by
		// the aspect gives its width.
		float frustumHeight = 2.0f * transform.localPosition.z * Mathf.Tan(_camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
		_frustumWidth = frustumHeight * _camera.aspect;

		_initPositionTyre = _tyre.transform.localPosition;
	}

	public void StartToMoveCar()
	{
		_animation.Play(_nameAnimations[0]);
	}

	public void StartToMoveExitCar()
	{
		_animation.Play(_nameAnimations[1]);
	}

	public void ExitAnimationTyre()
	{
		_animation.Play(_nameAnimations[3]);
	}

	public void FinishAnimationEnterCar()
	{
		Messenger.Invoke("OnCarArrived");
	}

	public void FinishAnimationExitCar()
	{
		Messenger.Invoke("OnFinishOneWheel");
	}

	public void FinishAnimationEnterWheel()
	{
		Messenger.Invoke("OnTyreStartChange");
	}

	public void FinishAnimationExitWheel()
	{
		// When the removal clip ends, the fitting clip starts at once, and that clip's end raises
		// OnTyreStartChange.
		_animation.Play(_nameAnimations[2]);
	}







}
