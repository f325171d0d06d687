/*
 * Turns each wheel about its local x axis by _speed degrees every frame, and sets the speed from
 * the current gear.
 */
using UnityEngine;

public class SpinWheels : MonoBehaviour {
	#region FIELDS
	[SerializeField]
	float _speedAddEachGear;
	[SerializeField]
	GameObject[] _wheels;
	float _speed;
	[SerializeField]
	float _scrollSpeed = 1;
	#endregion

	// Update is called once per frame
	void Update () {
		for (int i = 0; i < _wheels.Length; i++) {
			_wheels [i].transform.Rotate (Vector3.left * _speed, Space.Self);
		}
	}

	public void IncreaseSpeed(int numGear = 1) {
		_speed += _speedAddEachGear * numGear;
	}

	public void RestartRoad() {
		_speed = _scrollSpeed;
	}

	/// <summary>
	/// The speed is the base scroll speed plus a step for each gear. For example, gear 3 with a
	/// step of 2 and a scroll speed of 1 gives 7.
	/// </summary>
	public void InitSpeed(int numGear) {
		_speed = _speedAddEachGear * numGear + _scrollSpeed;
	}
}
