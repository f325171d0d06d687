/*
 * Holds the camera, player and rival animators and the two StartingGridCar components. It lets the
 * game manager play named states on each animator, speed up the player, toggle both trails and
 * reset the cars' fading.
 */
using UnityEngine;

public class StartingGridCarsController : MonoBehaviour {

	[SerializeField]
	private GameObject _player;

	[SerializeField]
	private GameObject _rival;
	
	[SerializeField]
	private Animator _cameraAnimator;

	private Animator _playerAnimator;
	private Animator _rivalAnimator;

	private StartingGridCar _carPlayer, _carRival;

	private float _speed;

	/// <summary>
	/// The serialized camera animator is overwritten with the Animator on this object, so the
	/// Inspector value is ignored.
	/// </summary>
	private void Awake()
	{
		//Animators
		_cameraAnimator = GetComponent<Animator>();
		_playerAnimator = _player.GetComponent<Animator>();
		_rivalAnimator = _rival.GetComponent<Animator>();

		//Cars
		_carPlayer = _player.GetComponent<StartingGridCar>();
		_carRival = _rival.GetComponent<StartingGridCar>();
	}

	/// <summary>
	/// Both cars get the same fade duration, used by their fade-out in Update.
	/// </summary>
	public void Init(float speed, float time)
	{
		_speed = speed;
		_carPlayer.Init(time);
		_carRival.Init(time);
	}

	public enum AnimationsType
	{
		camera,
		player,
		rival
	};

	public void PlayAnimation(AnimationsType anim, string animation)
	{
		// Enum values outside the three cases play nothing.
		switch (anim)
		{
			case AnimationsType.camera:
				_cameraAnimator.Play(animation);
				break;
			case AnimationsType.player:
				_playerAnimator.Play(animation);
				break;
			case AnimationsType.rival:
				_rivalAnimator.Play(animation);
				break;
		}
	}

	public void IncreaseSpeedToWin()
	{
		// Sets the player animator's playback multiplier to the speed given in Init.
		_playerAnimator.speed = _speed;
	}

	public void InitMaterialsCars()
	{
		_carPlayer.RestoreMaterials();
		_carRival.RestoreMaterials();
	}

	public void StartRace()
	{
		_carPlayer.EnableTrail();
		_carRival.EnableTrail();
	}

	/// <summary>
	/// Turns off both trails before replaying the given reset states.
	/// </summary>
	public void RestartPosCars(string animPlayer, string animRival)
	{
		//Particles
		_carPlayer.DisableTrail();
		_carRival.DisableTrail();
		PlayAnimation(AnimationsType.player, animPlayer);
		PlayAnimation(AnimationsType.rival, animRival);
	}



}
