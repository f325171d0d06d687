using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MiniMap controller, the minimap shows graphically the cars and the motorcyle.
/// Speed is calculated to match the motorcyle and the cars with the finish line where they were captured.
/// </summary>
public class MiniMapController : MonoBehaviour{

    [SerializeField]
    private float _stepMovement;

    [SerializeField]
    private GameObject _car1;

    [SerializeField]
    private GameObject _car2;

    [SerializeField]
    private Transform _startPos;

    [SerializeField]
    private Transform _finishPos;

    [SerializeField]
    private Transform _deletePos;

    [SerializeField]
    private Transform _finishLine;


    private CarPhotoFinish[] _carsPlaying;
    private float _distance;
    private bool _startGame;
    private float _velocityCar1;
    private float _velocityCar2;
    private int _numCar;
    private GameObject _nextCarToMove;
    private float _nextVelocity;
    private float _actualTime1;
    private float _actualTime2;

    /// <summary>
    /// Do all necessary initializations, speed calculations and position setting
    /// </summary>
    /// <param name="carsPlaying"> List of cars playing</param>
    public void Init(CarPhotoFinish[] carsPlaying)
    {
        _carsPlaying = carsPlaying;
        // Distance the minimap icons travel along x from start to finish, passed to every car so
        // each can derive its own speed from it.
        _distance = _finishPos.localPosition.x - _startPos.localPosition.x;

        //First initialize all cars so their speeds are set to match the time when they finished
        foreach (CarPhotoFinish car in _carsPlaying)
        {
            car.InitSpeed(_distance);
        }
    }

    /// <summary>
    /// Gets the replica of the finish line so we have a visual representation in the minimap
    /// </summary>
    /// <returns> The minimap position of the finish line.</returns>
    public Vector3 GetFinishLinePos()
    {
        return new Vector3(_finishLine.localPosition.x, _finishLine.localPosition.y, 0);
    }

    /// <summary>
    /// Begin the movement of cars when the photo finish begins
    /// </summary>
    public void StartGame()
    {
        _startGame = true;
    }

    //Initialize the visual representation of each car and assign speed
    private void StartMovingCar()
    {
        // Only two icons exist, so a third car arriving while both are active is not shown; the
        // first free icon is reused.
        if (!_car1.activeSelf)
        {
            _car1.SetActive(true);
            // _numCar must be a valid index into the array given to Init, so Init has to run
            // before MoveCar.
            _velocityCar1 = _carsPlaying[_numCar].Velocity;
            _car1.transform.localPosition = _startPos.localPosition;
        }
        else if (!_car2.activeSelf)
        {
            _car2.SetActive(true);
            _velocityCar2 = _carsPlaying[_numCar].Velocity;
            _car2.transform.localPosition = _startPos.localPosition;
        }
    }

    /// <summary>
    /// Is launched on actual time when a new car finishes the race and we have to put it on the minimap
    /// </summary>
    public void MoveCar(int car)
    {
        _numCar = car;
        StartMovingCar();
    }

    private void MovingCar()
    {
        if (_car1.activeSelf)
        {
            // Time accumulates per icon so each one steps on its own rhythm.
            _actualTime1 += Time.deltaTime;
            //Make the movement stepped to give the effect similar to the minimap of KartRider
            if (_actualTime1 > _stepMovement)
            {
                // The step covers all elapsed time since the last jump, so average speed still
                // equals the velocity; with _stepMovement 0.5 and velocity 10 the icon jumps about
                // 5 units every half second.
                _car1.transform.localPosition += new Vector3(_velocityCar1 * _actualTime1, 0, 0);
                _actualTime1 = 0;
            }
        }
        
        if (_car2.activeSelf)
        {
            _actualTime2 += Time.deltaTime;
            if (_actualTime2 > _stepMovement)
            {
                _car2.transform.localPosition += new Vector3(_velocityCar2 * _actualTime2, 0, 0);
                _actualTime2 = 0;
            }
        }
    }

    private void CheckIfCarFinished()
    {
        // Passing the delete position frees the icon slot for the next car to cross the line.
        if (_car1.transform.localPosition.x > _deletePos.localPosition.x)
        {
            _car1.SetActive(false);
        }
        if (_car2.transform.localPosition.x > _deletePos.localPosition.x)
        {
            _car2.SetActive(false);
        }
    }

    /// <summary>
    /// Nothing moves until StartGame is called, even if cars were already placed.
    /// </summary>
    private void Update()
    {
        if (_startGame)
        {
            MovingCar();
            CheckIfCarFinished();
        }
    }

}
