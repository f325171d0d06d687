using UnityEngine;

/// <summary>
/// Photo Finish car controller, all speed calculation for the car is made here to match each one with its time.
/// It is controlled to stop in the line
/// </summary>
public class PhotoFinishCarController : MonoBehaviour {

    [SerializeField]
    private Transform _finishLine;

    [SerializeField]
    private float _speedCar;

    [SerializeField]
    private Transform _startPos;

    [SerializeField]
    private Transform _finishPos;

    [SerializeField]
    private Transform _deletePos;

    [SerializeField]
    private Transform _initDepthCar;

    [SerializeField]
    private Transform _finalDepthCar;

    private CarPhotoFinish[] _carsPlaying;
    private int _numCar;
    private bool _startGame;
    private float _velocityCar;
    private float _actualTime;
    private float _timeToStartMoving;
    private float _depthEachTime;

    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// Initialize all the runners
    /// </summary>
    /// <param name="carsPlaying"></param>
    public void Init(CarPhotoFinish[] carsPlaying)
    {
        _carsPlaying = carsPlaying;
        InitDepthCar();
    }

    private void InitDepthCar()
    {
        //Give a little effect to cars width each other
        _depthEachTime = (_finalDepthCar.localPosition.x - _initDepthCar.localPosition.x) / (_carsPlaying.Length - 1);
    }

    /// <summary>
    /// Start the movement of the car
    /// </summary>
    /// <param name="car">The number of car we have to move</param>
    public void MoveCar(int car)
    {
        _numCar = car;
        _startGame = true;

        // TimeToFinish must be non-zero, since the speed below divides by it.
        _timeToStartMoving = _carsPlaying[car].TimeToFinish;

        //Calculate the distance with this formula to match speed and time
        //t = s/v;
        float distance = (_finishPos.localPosition.z - _startPos.localPosition.z) * _speedCar;
        // Speed is chosen so the car covers this distance in exactly its recorded time; 6 units
        // over 3 seconds gives 2 units per second.
        _velocityCar = distance / _timeToStartMoving;

        //Set before then line to start the movement towards the end line
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, _finishPos.localPosition.z - distance);

        //Set the cars rotated
        Quaternion quaternion = Quaternion.identity;
        // Turned 180 degrees around y so the car faces along the direction it moves.
        quaternion.eulerAngles = new Vector3(0f, 180f, 0f);
        transform.localRotation = quaternion;

        MoveCarInDepth();
    }

    /// <summary>
    /// Move cars on the x axis to give a little deph effect
    /// </summary>
    private void MoveCarInDepth()
    {
        // Each car index gets its own sideways lane, starting at the first depth marker.
        transform.localPosition = new Vector3(_initDepthCar.localPosition.x + _numCar * _depthEachTime, transform.localPosition.y, transform.localPosition.z);
    }

    // Update is called once per frame
    void Update () {
        if (_startGame)
        {
            _actualTime += Time.deltaTime;
            //Make the car advance ahead
            MovingCar();
            CheckIfCarFinished();
        }
    }
    private void MovingCar()
    {
        // Moves by frame time, so the arrival time holds at any frame rate.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + _velocityCar * Time.deltaTime);
    }

    private void CheckIfCarFinished()
    {
        // Movement stops once past the delete position; the car stays where it halted.
        if(transform.localPosition.z > _deletePos.localPosition.z)
        {
            _startGame = false;
        }
    }

    /// <summary>
    /// Fires on any trigger this car enters, not only the finish line, and each entry sends one
    /// message.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        //Send message of every car crossing the finish line to update the minimap
        Messenger.Invoke("OnCarCrossFinishLine");
    }

    /// <summary>
    /// Remove unneeded component from train controller as we are in loop
    /// </summary>
    public void StartGame()
    {
        // The spline follower would otherwise keep driving the transform and override the replay
        // movement.
        Destroy(GetComponent<FluffyUnderware.Curvy.FollowSpline>());
    }

    public void MoveFinishLineToMatchMiniMap(Vector3 pos)
    {
        _finishLine.localPosition = pos;
    }

    public void AddGhostShadowCar()
    {
        //Spawn the ghost car which has the same placement than the real car
        var car = Instantiate((GameObject)Resources.Load("GhostCar"));
        car.transform.position = Vector3.zero;
        // Slightly above the ground and a little ahead of the car so the shadow does not flicker
        // against the surface.
        car.transform.position = new Vector3(transform.position.x, 0.01f, transform.position.z + 0.17f);
        Quaternion quaternion = Quaternion.identity;
        // Rotated 90 degrees on x to lie flat on the ground.
        quaternion.eulerAngles = new Vector3(90f, 0f, 0f);
        car.transform.rotation = quaternion;
    }
}
