/*
 * Shows a time and then a feedback message as two pop-ups in turn. Each is held at full opacity
 * for _timeToShow seconds, then fades out while rising over _timeToFadeOut seconds.
 * StartTimerFadeOut starts the number phase, and Update moves from Text to Feedback and then
 * stops. SetNumberText and SetFeedbackText change a label directly and bring it back to full
 * opacity if it was hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTimesAndFeedback : MonoBehaviour {
	#region STATE

	private enum State {
		Text,
		Feedback
	}

	#endregion
	#region FIELDS

	#region TEXTS

	[Header("TEXTS")]
	[SerializeField]
	protected Text _numberText = null;
	[SerializeField]
	protected Text _feedbackText = null;

	#endregion

	#region TIMES

	[Header("TIMES")]
	[SerializeField]
	protected float _timeToShow;
	[SerializeField]
	protected float _timeToFadeOut;

	#endregion

	#region POSITION
	[SerializeField, Header("POSITION")]
	protected RectTransform _targetFinalPosition = null;

	#endregion
	float _actualTime;
	float _speedAlpha;
	float _speedUp;
	bool _startAnim;
	Vector3 _intialTextPos;
	private Text _actualText;
	State _actualState;
	#endregion
	float _time;
	string _feedback;

	#region MAIN METHODS

	// Use this for initialization
	void Awake () {
		// Rates are per second and timed so the fade ends exactly at the target. For example, with
		// _timeToFadeOut 0.5 and a target y of 100, alpha drops by 2 per second and the text rises
		// 200 units per second, ending at alpha 0 and y 100.
		_speedAlpha = 1 / _timeToFadeOut;
		_intialTextPos = Vector3.zero;
		_speedUp = ((_targetFinalPosition.localPosition.y - _intialTextPos.y) / _timeToFadeOut);
	}

	public void StartTimerFadeOut(float time, string feedback) {
		this._time = time;
		this._feedback = feedback;
		_actualState = State.Text;
		_numberText.gameObject.SetActive(true);
		_feedbackText.gameObject.SetActive (false);
		_actualText = _numberText;
		_actualText.text = Global.GetPrintedTime (time);
		Init ();
		_startAnim = true;
	}

	/// <summary>
	/// Restarts the clock for the current phase, makes the active text fully opaque again, and puts
	/// both texts back at the start position.
	/// </summary>
	void Init() {
		_actualTime = 0;
		_actualText.color = new Color (_actualText.color.r,_actualText.color.g,_actualText.color.b,1);
		_numberText.GetComponent<RectTransform> ().localPosition = _intialTextPos;
		_feedbackText.GetComponent<RectTransform> ().localPosition = _intialTextPos;
	}
	
	// Update is called once per frame
	void Update () {
		if (_startAnim) {
			_actualTime += Time.deltaTime;
			if (_actualTime < _timeToShow + _timeToFadeOut) {
				// Until _timeToShow has passed, the text stays still and fully visible. After
				// that, alpha and height change with the time spent in the fade.
				if (_actualTime >= _timeToShow) {
					_actualText.color = new Color (_actualText.color.r,_actualText.color.g,_actualText.color.b,1 - ((_actualTime - _timeToShow) * _speedAlpha));
					_actualText.GetComponent<RectTransform> ().localPosition = new Vector3 (_actualText.GetComponent<RectTransform> ().localPosition.x, _intialTextPos.y + ((_actualTime - _timeToShow) * _speedUp), _actualText.GetComponent<RectTransform> ().localPosition.z);
				}
			} else if(_actualState == State.Text){
				_actualState = State.Feedback;
				_numberText.gameObject.SetActive (false);
				_feedbackText.gameObject.SetActive (true);
				_actualText = _feedbackText;
				_actualText.text = _feedback;
				Init ();
			} else if (_actualState == State.Feedback) {
				// When the feedback phase ends, the animation stops and the text is left fully
				// transparent.
				_startAnim = false;
				_actualText.color = new Color (_actualText.color.r,_actualText.color.g,_actualText.color.b,0);
			}
		}
	}

	public void SetNumberText(string text) {
		if (!_numberText.gameObject.activeSelf) {
			_numberText.gameObject.SetActive (true);
			_numberText.color = new Color (_numberText.color.r, _numberText.color.g, _numberText.color.b, 1);
		}
		_numberText.text = text;
	}

	public void SetFeedbackText(string text) {
		if (!_feedbackText.gameObject.activeSelf) {
			_feedbackText.gameObject.SetActive (true);
			_feedbackText.color = new Color (_feedbackText.color.r, _feedbackText.color.g, _feedbackText.color.b, 1);
		}
		_feedbackText.text = text;
	}

	#endregion
}
