/*
 * Drives the starting grid UI: fading feedback text, arrow hints, and a Go button whose
 * CanvasGroup fades in, becomes clickable, or becomes unclickable and fades out.
 */
using UnityEngine;
using wellevio.ui;

public class UIStartingGrid : UIScreenHandler {
	
	[SerializeField]
	private GameObject _arrowsToPress;

	[SerializeField]
	private GameObject _textTime;
	
	[SerializeField]
	private GameObject _buttonGo;
	
	private float _actualTime;
	
	public void StartTextTime(float time = 0, string feedback = ""){
		_textTime.GetComponent<ShowTimesAndFeedback>().StartTimerFadeOut(time, feedback);
	}
	
	public void EnableArrows(bool enable){
		_arrowsToPress.SetActive(enable);
	}
	
	public void EnableFadeGoButton(){
		StartCoroutine(FadeInOut.FadeIn(_buttonGo.GetComponent<CanvasGroup>(), 0.25f));
	}
	
	public void EnablePressGoButton(){
		_buttonGo.GetComponent<CanvasGroup>().blocksRaycasts = true;
	}
	
	/// <summary>
	/// Input is blocked at once, so the button ignores presses during its one-second fade.
	/// </summary>
	public void DisableGoButton(){
		_buttonGo.GetComponent<CanvasGroup>().blocksRaycasts = false;
		StartCoroutine(FadeInOut.FadeOut(_buttonGo.GetComponent<CanvasGroup>(), 1.0f));
	}
}
