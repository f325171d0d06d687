/*
 * Switches road levels by fading through a full-screen background and drives the car along the
 * active level's spline. When a road is already shown, InitRoad fades the background to opaque in
 * Update and hides the old road. The new road is then shown under a fully opaque background, which
 * fades back to clear before OnStartCurrentRoad is raised. Showing a road also starts an
 * orthographic zoom, whose range depends on the device and the level. PlayRoad and both braking
 * methods act on the level stored by the latest InitRoad.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

public class RoadsController : MonoBehaviour {

	/// <summary>
	/// Indexed by BrakingZoneLevels, and it needs at least numMaxLevels entries because Start
	/// initialises that many.
	/// </summary>
	[SerializeField] private RoadLevel[] _roadsLevels;
	[SerializeField] private FollowSpline _zalranoCar;
	[SerializeField] protected Camera _camera;
	[SerializeField] private float _timeFadeInTransition;
	[SerializeField] private float _timeFadeOutTransition;

	[SerializeField] private float _maxOrthoIpad;
	[SerializeField] private float _minOrthoIpad;
	[SerializeField] private float _maxOrthoNormal;
	[SerializeField] private float _minOrthoNormal;

	[SerializeField] private float _maxOrthoRoad2Ipad;
	[SerializeField] private float _minOrthoRoad2Ipad;
	[SerializeField] private float _maxOrthoRoad2Normal;
	[SerializeField] private float _minOrthoRoad2Normal;

	[SerializeField] private GameObject _fadeInOutBackground;

	private RoadLevel _lastCurve;
	private BrakingZoneLevels _actualLevel;
	private bool _fadOut;
	private float _speedFadeOut;
	private bool _fadeIn;
	private float _speedFadeIn;
	private float _minOrtho;
	private float _maxOrtho;

	public TriggersRoad TriggersRoad {
		get { return _zalranoCar.GetComponent<TriggersRoad>(); }
	}
	

	void Start () 
	{
		for(int i = 0; i < (int)BrakingZoneLevels.numMaxLevels; ++i)
		{
			_roadsLevels[i].InitBrakingZoneSpline();
		}

		// Speeds are in alpha per second: a 0.5 s transition gives 2, so alpha crosses from 0 to 1
		// in half a second at any frame rate.
		_speedFadeIn = 1.0f / _timeFadeInTransition;
		_speedFadeOut = 1.0f / _timeFadeOutTransition;
	}
	

	void Update () {
		if(_fadOut)
		{
			// Changes sharedMaterial, so every renderer that uses that material sees the new
			// alpha, and the value outlasts this object until OnDestroy clears it.
			if(_fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color.a < 1.0f)
			{
				Color c = _fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color;
				c.a += Time.deltaTime * _speedFadeOut;

				_fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color = c;
			}
			else
			{
				_fadOut = false;

				// The old road is hidden only after the screen is fully covered, and then the new
				// one is brought in.
				_lastCurve.gameObject.SetActive(false);

				PlayFadeInActualTrack();
			}
		}
		if(_fadeIn)
		{
			if(_fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color.a > 0.0f)
			{
				Color c = _fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color;
				c.a -= Time.deltaTime * _speedFadeIn;

				_fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color = c;
			}
			else
			{
				_fadeIn = false;
				// The race starts only once the background has faded completely clear.
				StartRace();
			}
		}


	}

	private void StartRace()
	{
		Messenger.Invoke("OnStartCurrentRoad");
	}

	public void InitRoad(BrakingZoneLevels level)
	{
		_actualLevel = level;
		PlayFadeOutLastTrack();
	}

	private void PlayFadeOutLastTrack()
	{
		if(_lastCurve)
		{
			_fadOut = true;
		}
		else
		{
			PlayFadeInActualTrack();
		}
	}

	private void PlayFadeInActualTrack()
	{
		// A level at or beyond numMaxLevels shows nothing and never sets _fadeIn, so
		// OnStartCurrentRoad is not raised for it.
		if(_actualLevel < BrakingZoneLevels.numMaxLevels)
		{
			_fadeIn = true;

			_roadsLevels[(int)_actualLevel].gameObject.SetActive(true);
			_lastCurve = _roadsLevels[(int)_actualLevel];
			// Alpha is forced to 1, so every fade-in starts from a covered screen, including the
			// first road, which skips the fade-out.
			_fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color = new Color(_fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color.r, 
			                                                                               _fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color.g,
			                                                                               _fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color.b,
			                                                                        1.0f);

			PlayAnimationCameraZoom();

			// Raised as soon as the new road is shown, before the fade-in has finished.
			Messenger.Invoke("OnFinishFadeOutLastRoad");
		}
	}
	public void PlayRoad()
	{
		float speed = _roadsLevels[(int)_actualLevel].Speed;

		_zalranoCar.Speed = speed;
		_zalranoCar.Spline = _roadsLevels[(int)_actualLevel].SplineCar;
	}
	public void PressedBraking()
	{
		_roadsLevels[(int)_actualLevel].PressedBraking(_zalranoCar);
	}

	public void ReleasedBraking()
	{
		_roadsLevels[(int)_actualLevel].ReleasedBraking();
	}

	private void PlayAnimationCameraZoom()
	{
		// iPad and other devices use separate zoom ranges, and RoadLevel2 replaces both with its
		// own pair.
		_minOrtho = (Global.GetDevice() == Devices.ipad) ? _minOrthoIpad : _minOrthoNormal;
		_maxOrtho = (Global.GetDevice() == Devices.ipad) ? _maxOrthoIpad : _maxOrthoNormal;

		if(_actualLevel == BrakingZoneLevels.RoadLevel2)
		{
			_minOrtho = (Global.GetDevice() == Devices.ipad) ? _minOrthoRoad2Ipad : _minOrthoRoad2Normal;
			_maxOrtho = (Global.GetDevice() == Devices.ipad) ? _maxOrthoRoad2Ipad : _maxOrthoRoad2Normal;
		}

		// Zooms from _maxOrtho to _minOrtho over two seconds, and iTween calls ChangeOrtho by name
		// on each step.
		var _hashZoom = iTween.Hash(
			"from", _maxOrtho,
			"to", _minOrtho,
			"time", 2.0f,
			"easetype", "easeInOutSine",
			"onupdate", "ChangeOrtho");
		iTween.ValueTo(gameObject, _hashZoom);
	}

	private void ChangeOrtho(float orthoSize)
	{
		_camera.orthographicSize = orthoSize;
	}

	private void RestartZoomAnimation()
	{
	}

	void OnDestroy()
	{
		// Resets the shared material to transparent, so its next user starts from a clear
		// background.
		_fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color = new Color(_fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color.r, 
		                                                                               _fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color.g,
		                                                                               _fadeInOutBackground.GetComponent<Renderer>().sharedMaterial.color.b,
		                                                                               0.0f);
	}


}
