/*
 * Draws the latest run times as a small line chart inside a box, with a marker for the best time
 * and one for the average. Awake caches the box's top and bottom edges. Each ShowTimes call hides
 * every slot and line, fills one label per queued time, then calls MoveTimes. MoveTimes finds the
 * lowest and highest of all plotted values, maps each value onto the box height with the lowest
 * time at the top, and stretches and turns a line between each pair of neighbouring points. Init
 * must run before ShowTimes, because the y bounds come from it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LastFiveTimesController : MonoBehaviour {
	#region FIELDS
	#region BOX TO SHOW TIMES
	[SerializeField, Header("BOX TO SHOW TIMES")]
	RectTransform _boxToShowTimes = null;
	#endregion

	#region TIMES
	[SerializeField, Header("TIMES")]
	GameObject[] _timesGameObject = null;
	[SerializeField]
	Text[] _timesText = null;
	#endregion

	#region RED LINES
	[SerializeField, Header("RED LINES")]
	GameObject[] _redLines = null;
	#endregion

	#region PERSONAL TIMES
	[SerializeField, Header("PERSONAL TIMES")]
	GameObject _personalBest = null;
	[SerializeField]
	GameObject _personalAverage = null;
	#endregion

	int _numTimes;
	float _scale;
	float _yMax;
	float _yMin;
	float _timeMax;
	float _timeMin;
	Queue<float> _lastTimes;
	float _bestTime;
	double _averageTime;
	float _lenghtRedLine;
	#endregion
	#region MAIN METHODS
	// Use this for initialization
	void Awake () {
		Init ();
	}

	/// <summary>
	/// The bounds come from the box's local centre plus or minus half its height. For example, a
	/// box at y 0 with height 200 gives _yMax 100 and _yMin -100.
	/// </summary>
	void Init() {
		_yMax = _boxToShowTimes.transform.localPosition.y + _boxToShowTimes.sizeDelta.y / 2;
		_yMin = _boxToShowTimes.transform.localPosition.y - _boxToShowTimes.sizeDelta.y / 2;
		_lenghtRedLine = _redLines [0].GetComponent<RectTransform> ().sizeDelta.x;
	}

	public void ShowTimes (Queue<float> lastTimes, float bestTime, double averageTime) {
		// Clearing first hides slots and lines left over from a longer earlier call, and resets
		// the min and max search.
		CleanTimesGameObjects ();
		this._lastTimes = lastTimes;
		this._bestTime = bestTime;
		this._averageTime = averageTime;
		_numTimes = lastTimes.Count;
		for (int i = 0; i < _numTimes; i++) {
			_timesGameObject [i].SetActive (true);
			// The queue is read from its tail, so slot 0 shows the most recently queued time. A
			// queue of [a, b, c] gives slot 0 = c, slot 1 = b and slot 2 = a.
			_timesText [i].text = Global.GetPrintedTime (lastTimes.ToArray () [_numTimes - 1 - i]);
		}
		MoveTimes (); 
	}

	void CleanTimesGameObjects() {
		for (int i = 0; i < _timesGameObject.Length; i++) {
			_timesGameObject [i].SetActive (false);
			_redLines [i].SetActive (false);
		}
		// These are starting values for the search, so any real time replaces them on the first
		// comparison.
		_timeMax = -10000;
		_timeMin = 10000;
	}

	void MoveTimes() {
		if (_numTimes > 0) {
			// The best and average markers are included in the range, so they always land inside
			// the box.
			if (_bestTime > _timeMax) {
				_timeMax = _bestTime;
			}
			if (_bestTime < _timeMin) {
				_timeMin = _bestTime;
			}
			if ((float) _averageTime > _timeMax) {
				_timeMax = (float) _averageTime;
			}
			if ((float) _averageTime < _timeMin) {
				_timeMin = (float) _averageTime;
			}
			for (int i = 0; i < _numTimes; i++) {
				if (_lastTimes.ToArray () [_numTimes - 1 - i] > _timeMax) {
					_timeMax = _lastTimes.ToArray () [_numTimes - 1 - i];
				}
				if (_lastTimes.ToArray () [_numTimes - 1 - i] < _timeMin) {
					_timeMin = _lastTimes.ToArray () [_numTimes - 1 - i];
				}
			}
			if (_numTimes > 1) {
				// Values map linearly onto the box. With _yMax 100, _yMin -100, min 2 and max 4,
				// the scale is 100, so a time of 3 lands at 100 - (3 - 2) * 100 = 0, the middle.
				_scale = (_yMax - _yMin) / (_timeMax - _timeMin);
				for (int i = 0; i < _numTimes; i++) {
					float time = _lastTimes.ToArray () [_numTimes - 1 - i];
					_timesGameObject [i].transform.localPosition = new Vector3 (_timesGameObject [i].transform.localPosition.x, _yMax - ((time - _timeMin) * _scale), _timesGameObject [i].transform.localPosition.z);
					if (i > 0 && _timesGameObject [i - 1] != null) {
						// Line i-1 joins point i-1 to point i. It sits at the earlier point, its
						// width is the distance between the points, and it is rotated by the Atan2
						// angle in degrees so it points at the later point.
						_redLines [i - 1].SetActive (true);
						float distanceBetweenPoints = Vector3.Distance (_timesGameObject [i].transform.localPosition, _timesGameObject [i - 1].transform.localPosition);
						_redLines[i-1].GetComponent<RectTransform> ().sizeDelta = new Vector2 (distanceBetweenPoints, _redLines[i-1].GetComponent<RectTransform> ().sizeDelta.y);
						_redLines [i - 1].transform.localPosition = _timesGameObject [i - 1].transform.localPosition;
						float diffY = _timesGameObject [i].transform.localPosition.y - _timesGameObject [i - 1].transform.localPosition.y;
						float diffX = _timesGameObject [i].transform.localPosition.x - _timesGameObject [i - 1].transform.localPosition.x;
						float angle = Mathf.Atan2 (diffY, diffX) * 180 / Mathf.PI;
						_redLines [i - 1].transform.eulerAngles = new Vector3 (0, 0, angle);
					}
				}
				_personalBest.SetActive (true);
				_personalBest.transform.localPosition = new Vector3 (_personalBest.transform.localPosition.x, _yMax - ((_bestTime - _timeMin) * _scale), _personalBest.transform.localPosition.z);
				_personalAverage.SetActive (true);
				_personalAverage.transform.localPosition = new Vector3 (_personalAverage.transform.localPosition.x, _yMax - (((float)_averageTime - _timeMin) * _scale), _personalAverage.transform.localPosition.z);
			} else {
				// With a single time there is no range to scale by. The point and both markers are
				// placed at the vertical middle of the box.
				_timesGameObject [0].transform.localPosition = new Vector3 (_timesGameObject [0].transform.localPosition.x, _yMax - ((_yMax - _yMin) / 2), _timesGameObject [0].transform.localPosition.z);
				_personalBest.SetActive (true);
				_personalBest.transform.localPosition = new Vector3 (_personalBest.transform.localPosition.x, _yMax - ((_yMax - _yMin) / 2), _personalBest.transform.localPosition.z);
				_personalAverage.SetActive (true);
				_personalAverage.transform.localPosition = new Vector3 (_personalAverage.transform.localPosition.x, _yMax - ((_yMax - _yMin) / 2), _personalAverage.transform.localPosition.z);
			}
		} else {
			// With an empty queue nothing is plotted, so the best and average markers are hidden.
			_personalBest.SetActive (false);
			_personalAverage.SetActive (false);
		}
	}
	#endregion
}
