/*
 * Handles a game scene's screens. On each enable it sets the tutorial text's vertical anchored
 * position and font size for the detected device class. ShowResults plays the game-end sound, if a
 * sound manager exists, and then switches to the results screen.
 */
using UnityEngine;
using UnityEngine.UI;
using wellevio.ui;

public class UIScreenHandlerInitGames : UIScreenHandler {
	
	[Header("RESULTS SCREEN")]
	[SerializeField]
	private UIBaseScreen _resultsScreen;
	
	[Header("TEXT TUTORIAL")]
	[SerializeField]
	private RectTransform _textTutorial;
	
	private void OnEnable() {
		//Adjust text position depend of screen resolution
		InitTextPosition();
		
		//Adjust fonts size depend of screen resolution
		InitFont();
	}
	
	public void ShowResults(){
		// Guarded so that a scene without a sound manager still reaches results.
		if(SingletonGameObject<SoundManager>.instance) {
			SingletonGameObject<SoundManager>.instance.PlaySound(Sounds.UI_MenuGameEnd);
		}
		
		SwitchToScreen(_resultsScreen);
	}
	
	/// <summary>
	/// Only the three listed device kinds move the text, and the x coordinate is always kept; any
	/// other device value leaves the position unchanged.
	/// </summary>
	private void InitTextPosition(){
		if(_textTutorial){
			if(Global.GetDevice() == Devices.iphon5){
				_textTutorial.anchoredPosition = new Vector2(_textTutorial.anchoredPosition.x, 288);
			}else if(Global.GetDevice() == Devices.iphon4){
				_textTutorial.anchoredPosition = new Vector2(_textTutorial.anchoredPosition.x, 315);
			}else if(Global.GetDevice() == Devices.normal){
				_textTutorial.anchoredPosition = new Vector2(_textTutorial.anchoredPosition.x, 368);
			}
		}
	}
	
	private void InitFont(){
		if(_textTutorial){
			Text textTutorial = _textTutorial.GetComponent<Text>();
			if(Global.GetDevice() == Devices.iphon5){
				textTutorial.fontSize = 40;
			}else if(Global.GetDevice() == Devices.iphon4){
				textTutorial.fontSize = 42;
			}else if(Global.GetDevice() == Devices.normal){
				textTutorial.fontSize = 42;
			}
		}
	}
}
