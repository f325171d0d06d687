/*
 * Drives the photo-finish interface. Init stores the car array, StartGame shows and starts the
 * minimap with it, the time methods write through the ShowTimesAndFeedback component on the text
 * object, and the snap button is faded in and out.
 */
using UnityEngine;

public class PhotoFinishUIController : MonoBehaviour
{
	#region DATA
	[SerializeField]
	private MiniMapController _miniMap;
	[SerializeField]
	private GameObject _textTime;
	[SerializeField]
	private GameObject _snapButton;
	private CarPhotoFinish[] _carsPlaying;
	#endregion
	
	#region PUBLIC_METHODS
	public void Init(CarPhotoFinish[] carsPlaying)
	{
		// Has to be called before StartGame, which passes this array to the minimap.
		_carsPlaying = carsPlaying;
	}
	
	public void StartGame()
	{
		_miniMap.gameObject.SetActive(true);
		_miniMap.Init(_carsPlaying);
		_miniMap.StartGame();
	}

	public void SetTimesText(float time)
	{
		_textTime.GetComponent<ShowTimesAndFeedback>().SetNumberText(Global.GetPrintedTime(time));
	}
	
	public void MoveCar(int car)
	{
		_miniMap.MoveCar(car);
	}

	public void ShowTime(float time, string feedback)
	{
		_textTime.GetComponent<ShowTimesAndFeedback>().StartTimerFadeOut(time, feedback);
		_textTime.GetComponent<ShowTimesAndFeedback>().SetNumberText(Global.GetPrintedTime(time));
	}
	
	public void EnableButton()
	{
		// Raycasts are enabled only after the fade-in completes, so the button can't be pressed
		// while it is appearing.
		StartCoroutine(FadeInOut.FadeIn(_snapButton.GetComponent<CanvasGroup>(), 1f, delegate()
		{
			_snapButton.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}) );
	}
	
	public void DisableButton()
	{
		// Raycasts are blocked immediately, before the fade starts, so no second press lands
		// during the fade-out.
		_snapButton.GetComponent<CanvasGroup>().blocksRaycasts = false;
		StartCoroutine(FadeInOut.FadeOut(_snapButton.GetComponent<CanvasGroup>(), 1f, null));
	}
	#endregion
}
