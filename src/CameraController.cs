/*
 * Moves the camera for the intro and for play. InitialAnimationCamera glides it up to y = 1 over
 * three seconds with iTween. StartGamePosCamera snaps it to the local pose of _posStartingGame and
 * sets a 45 degree field of view.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	[SerializeField] private Transform _posStartingGame;
	[SerializeField] private Transform target;
	[SerializeField] private float _maxYCamera;
	[SerializeField] private float _minYCamera;
	[SerializeField] private float _maxYCameraInitAnim;
	[SerializeField] private float _minYCameraInitAnim;

	public void InitialAnimationCamera()
	{
		iTween.MoveTo(gameObject,iTween.Hash("y",1,"easeType","easeOutQuad","time",3));
	}

	public void StartGamePosCamera()
	{
		transform.localPosition = _posStartingGame.localPosition;
		transform.localRotation = _posStartingGame.localRotation;
		
		GetComponent<Camera>().fieldOfView = 45;
	}

	public void ChangePositionCamera()
	{
	}

	private void StartLookAt()
	{
		transform.LookAt(target);
	}

}
