/*
 * Holds one road's car and road splines and its speed. It places a braking zone of random extent
 * on the road, moves the enter and exit trigger colliders to the zone's two ends, and while the
 * brake is held stretches a braking line from where braking began to just ahead of the car.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

public class RoadLevel : MonoBehaviour
{
    private const float DIFFERENCE_CAR=0.006f;
	
    [SerializeField]
    private CurvySpline _splineCar;
    [SerializeField]
    private CurvySpline _splineRoad;

    public CurvySpline SplineCar
    {
        get { return _splineCar; }
    }
    public CurvySpline SplineRoad
    {
        get { return _splineRoad; }
    }

    [SerializeField]
    private float _speedThisTrack;
    [SerializeField]
    private SplinePathMeshBuilder _brakingZoneSpline;
    [SerializeField]
    private SplinePathMeshBuilder _brakingLine;


    [SerializeField]
    private float _minStartingPointBrakingZone;
    [SerializeField]
    private float _maxStartingPointBrakingZone;
    [SerializeField]
    private float _minFinishPointBrakingZone;
    [SerializeField]
    private float _maxFinishPointBrakingZone;

    [SerializeField]
    private BoxCollider _colliderEnter, _colliderExit;

    public float Speed
    {
        get { return _speedThisTrack; }
    }

    private FollowSpline _zalranoCar;
    private bool _startBraking;

    public void InitBrakingZoneSpline()
    {
        // Both ends of the zone are drawn from their serialized ranges as spline positions, so
        // each call gives a different zone.
        _brakingZoneSpline.FromTF = Random.Range(_minStartingPointBrakingZone, _maxStartingPointBrakingZone);
        _brakingZoneSpline.ToTF = Random.Range(_minFinishPointBrakingZone, _maxFinishPointBrakingZone);

        _brakingZoneSpline.Refresh();
        // The road spline is refreshed immediately so the Interpolate and GetOrientationFast calls
        // below read current geometry.
        _splineRoad.RefreshImmediately();

        //POSICIONAMOS COLLIDER DE INICIO
        Vector3 pos = _splineRoad.Interpolate(_brakingZoneSpline.FromTF, _splineRoad.Interpolation);
        Quaternion rot = _splineRoad.GetOrientationFast(_brakingZoneSpline.FromTF);

        _colliderEnter.transform.position = pos;
        _colliderEnter.transform.rotation = rot;

        //MODIFICO EL CENTRO PARA QUE ESTE DELANTE
        float length = _colliderEnter.size.z;
        // The box centre is pushed forward by half its depth, so the collider begins at the zone
        // boundary and extends ahead along the road. The shift adds to the existing centre on each
        // call.
        _colliderEnter.center = new Vector3(_colliderEnter.center.x, _colliderEnter.center.y, _colliderEnter.center.z + length / 2);

        //POSICIONAMOS COLLIDER DE FIN
        pos = _splineRoad.Interpolate(_brakingZoneSpline.ToTF, _splineRoad.Interpolation);
        rot = _splineRoad.GetOrientationFast(_brakingZoneSpline.ToTF);

        _colliderExit.transform.position = pos;
        _colliderExit.transform.rotation = rot;

        //MODIFICO EL CENTRO PARA QUE ESTE DELANTE
        length = _colliderExit.size.z;
        // The exit collider gets the same forward shift, measured from its own depth.
        _colliderExit.center = new Vector3(_colliderExit.center.x, _colliderExit.center.y, _colliderExit.center.z + length / 2);
    }

    public void PressedBraking(FollowSpline zalranoCar)
    {
        _zalranoCar = zalranoCar;
        _startBraking = true;
        // The braking line starts at the car's spline position at the moment the brake is pressed.
        _brakingLine.FromTF = _zalranoCar.CurrentTF;

    }

    public void ReleasedBraking()
    {
        // With the flag cleared, Update stops moving the line, so it stays where the release
        // happened.
        _startBraking = false;
    }
    

    void Update()
    {
        if (_startBraking)
        {
            // The line ends DIFFERENCE_CAR ahead of the car's current position, and it is rebuilt
            // every frame while the brake is held.
            _brakingLine.ToTF = _zalranoCar.CurrentTF + DIFFERENCE_CAR;
            _brakingLine.Refresh();            
        }
    }
}
