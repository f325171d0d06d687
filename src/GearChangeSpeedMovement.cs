/*
 * Widens the camera's field of view during each gear with an easing curve, then narrows it
 * linearly during a release phase. Init must run before StartMovingCamera so the per-gear times
 * and the field-of-view step exist.
 */
using UnityEngine;

public class GearChangeSpeedMovement : MonoBehaviour
{
    private int _numGears;
    private float[] _gearTimes;
    private float _fieldOfViewPerGear;
    private bool _startAnimation;
    private float _actualTime, _actualTimeGear, _actualFieldOfView;
    [SerializeField]
    private float _initFieldOfView = 60.0f, _finalFieldOfView = 90.0f, _timeAnimationReleaseGear=1.0f;
    private float _speedReleaseGear;

    private float _a, _b;

    public void Init(float[] gearTimes)
    {
        _gearTimes = gearTimes;
        _numGears = _gearTimes.Length;
        // The total widening is shared equally among gears; with the defaults and eight gears that
        // is 30 / 8 = 3.75 degrees per gear.
        _fieldOfViewPerGear = (_finalFieldOfView-_initFieldOfView)/_numGears;
        _actualFieldOfView = _initFieldOfView;
        _speedReleaseGear = _fieldOfViewPerGear / _timeAnimationReleaseGear;
        
    }

    public void StartMovingCamera(Gears gear)
    {
        // Gears above Gear8 are ignored. For the others, the gear's time is read from _gearTimes,
        // so the array needs an entry for each gear up to that one.
        if (gear <= Gears.Gear8)
        {
            _actualTimeGear = _gearTimes[(int)gear];

            CreateFunction();
            _startAnimation = true;
            _actualTime = 0;
            _actualFieldOfView = GetComponent<Camera>().fieldOfView;
        }
    }

    private void CreateFunction()
    {
        // The curve f(t) = a·t² + b·t with b = 2d/T and a = -d/T² reaches exactly d at time T with
        // zero slope, so the widening slows to a stop. For example, with T = 2 and d = 3.75: b =
        // 3.75, a = -0.9375, and f(2) = -3.75 + 7.5 = 3.75.
        _b = 2.0f * _fieldOfViewPerGear / _actualTimeGear;
        _a = -(_fieldOfViewPerGear / (_actualTimeGear * _actualTimeGear));
    }

    private float GetDistanceFromTime(float time)
    {
        float distance = _a * time * time + _b * time;
        return distance;
    }

    // Update is called once per frame
    void Update()
    {
        if (_startAnimation)
        {
            _actualTime += Time.deltaTime;
            if (_actualTime < _actualTimeGear)
            {
                // The offset is added to the field of view captured when the gear started, so each
                // gear builds on the previous one.
                GetComponent<Camera>().fieldOfView = _actualFieldOfView + GetDistanceFromTime(_actualTime);                
            }
            else if(_actualTime > _actualTimeGear && _actualTime<_actualTimeGear+_timeAnimationReleaseGear)
            {
                // After the gear's time, the field of view falls at _speedReleaseGear per second.
                // Over _timeAnimationReleaseGear seconds this removes about one gear's worth of
                // widening.
                GetComponent<Camera>().fieldOfView -= _speedReleaseGear * Time.deltaTime;   
            }           
        }
    }


}
