/*
 * Moves the menu camera to another path by looking up a configured animation by name and copying
 * its speed, spline and look-at target to the follower.
 */
using UnityEngine;
using FluffyUnderware.Curvy.Examples;

public class MainMenuController : MonoBehaviour {
	[Header("INFO SPLINE ANIMATIONS")]
	[SerializeField]
	private SplineAnimation[] _animations;

	[Header("CAMERA FOLLOW SPLINE")]
	[SerializeField]
	private FollowSplineAndLookAt _followSpline;

	void Awake ()
	{
	}

	public void GoToMenu(string name)
	{
		// The enum's integer value indexes _animations, so the array order must match the enum
		// values; a member with value 2 reads element 2.
		int index = GetIntFromAnimation(GetAnimationFromString(name));
		_followSpline.Speed = _animations[index].Speed;
		_followSpline.Spline = _animations[index].Spline;
		_followSpline.LookAtTarget = _animations[index].Target;
	}

	private MainMenuAnimations GetAnimationFromString(string animation)
	{
		return EnumUtil.ParseEnum<MainMenuAnimations>(animation);
	}

	private int GetIntFromAnimation(MainMenuAnimations animation)
	{
		return (int)animation;
	}
}
