/*
 * Inspector-serializable settings tying a menu animation to speed, spline and target.
 */
using UnityEngine;

[System.Serializable]
public class SplineAnimation {
	public MainMenuAnimations Animation;
	public float Speed;
	public CurvySpline Spline;
	public Transform Target;
}
