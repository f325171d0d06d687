/*
 * Animates a circular gauge whose fill speeds up over time, drives the air-gun sound parameter
 * from it and reports timing events. Init places and rotates the gauge, then starts an iTween
 * value tween that feeds ChangeFillAmount. Passing three quarters raises OnPerfectProgressBar
 * once, and reaching the end raises OnFinishProgressBar. OnPress pauses the tween,
 * OnPressLeaveMark marks where the press landed, and RestartProgressBar rewinds and hides the
 * gauge until StartRemoveTyre shows it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarController : MonoBehaviour {

	/// <summary>
	/// A fill of 1 turns a marker through one full turn in the negative z direction.
	/// </summary>
	private const float FINAL_ROTATION = -360;

	[SerializeField] private GameObject _progressBar;
	[SerializeField] private GameObject _progressBarBackground;
	[SerializeField] private GameObject _positionImage;
	[SerializeField] private GameObject _positionPressImage;

	private float _actual2DPosToStop;
	private float _timeProgressBar;
	private float _xPosCarsStop;
	private Image _imageProgressBar;
	private bool _perfectTime = false;
	private float _rotationAngle;
	private float _actualAmountFilled;

	public void Init(float pos, float rotationAngle, float time)
	{

		_rotationAngle = rotationAngle;
		_actual2DPosToStop = pos;
		_timeProgressBar = time;
		
		transform.localPosition = new Vector3(_actual2DPosToStop,transform.localPosition.y,transform.localPosition.z);

		_progressBar.transform.localEulerAngles = new Vector3(0,0,rotationAngle);
		_progressBarBackground.transform.localEulerAngles = new Vector3(0, 0, rotationAngle);
		_positionImage.transform.localEulerAngles = new Vector3(0, 0, rotationAngle);
		
		_imageProgressBar = _progressBar.GetComponent<Image>();
		
		StartItweenAcceleration();
	}

	private void StartItweenAcceleration()
	{
		// During the tween the fill stays between 0.03 and 0.97. easeInQuint keeps it slow at
		// first and very fast near the end, and iTween calls the update and complete methods by
		// name.
		var _hashAnimacionCaida = iTween.Hash(
			"from", .03f,
			"to", .97f ,
			"time", _timeProgressBar,
			"easetype", "easeInQuint",
			"onupdate", "ChangeFillAmount",
			"oncomplete", "OnFinishProgressBar");
		iTween.ValueTo(gameObject, _hashAnimacionCaida);
	}

	public void StartRemoveTyre()
	{
		gameObject.SetActive(true);
	}

	public void OnPress()
	{
		iTween.Pause(gameObject);
		// The air pressure sound drops to zero when the gauge freezes.
		SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.AirgunPressure, 0);	
	}

	public void OnPressLeaveMark()
	{
		_positionPressImage.SetActive(true);
		// The press mark follows the current fill: with a rotation of 20 and a fill of 0.5, the
		// angle is 20 + 0.5 * -360 = -160 degrees.
		_positionPressImage.transform.localEulerAngles = new Vector3(0, 0,_rotationAngle + _actualAmountFilled * FINAL_ROTATION);
	}

	private void ChangeFillAmount(float amount)
	{
		_actualAmountFilled = amount;
		_imageProgressBar.fillAmount = amount;
		// Scales the fill to the 0 to 100 range of the sound parameter, so a fill of 0.5 sends 50.
		SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Pitstop, ParametersEnum.AirgunPressure, amount*100);
		// _perfectTime latches, so the event fires only once per run; RestartProgressBar clears
		// it.
		if(!_perfectTime && amount >= .75f)
		{
			_perfectTime = true;
			Messenger.Invoke("OnPerfectProgressBar");
		}
		_positionImage.transform.localEulerAngles = new Vector3(0, 0, _rotationAngle + amount * FINAL_ROTATION);		
	}

	private void OnFinishProgressBar()
	{
		Messenger.Invoke("OnFinishProgressBar");
	}

	public void RestartProgressBar(float rotationAngle)
	{
		_rotationAngle = rotationAngle;
		_progressBar.transform.localEulerAngles = new Vector3(0, 0, rotationAngle);
		_progressBarBackground.transform.localEulerAngles = new Vector3(0, 0, rotationAngle);
		_positionImage.transform.localEulerAngles = new Vector3(0, 0, rotationAngle);
		_imageProgressBar.fillAmount = 0.0f;
		_actualAmountFilled = 0;
		_positionPressImage.SetActive(false);
		gameObject.SetActive(false);
		StartItweenAcceleration();
		_perfectTime = false;
	}

	public float GetYPos()
	{
		return transform.position.y;
	}
	

}
