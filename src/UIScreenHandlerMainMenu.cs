/*
 * Main menu handler that other scenes steer through a static screen name: ChangeScreen stores it
 * before the menu scene loads, and Start consumes and clears it. When a name is stored, Start
 * shows that screen instead of the default. Start also sets up music and ambient sound, frees
 * listed textures and converts assets. It plays a white fade-out once per Global.SplashScreen
 * flag. Until the competition popup has been shown, Start spawns it and disables menu raycasts;
 * EnableEvents turns them back on.
 */
using UnityEngine;
using UnityEngine.UI;
using wellevio.ui;
using Prime31;

public class UIScreenHandlerMainMenu : UIScreenHandler {
    [SerializeField]
    private string[] textureMaintanance;
	/// <summary>
	/// Static so it survives the scene load between ChangeScreen and Start; an empty value means
	/// the default menu.
	/// </summary>
	private static string _nextScreen = string.Empty;
	
	[SerializeField]
	private float _timeFadeOut;
	
	[SerializeField]
	private GameObject _FadeInOutWhite;
	
	[SerializeField]
	[Header("MainMenu Screen")]
	private GameObject _maninMenuScreen;
	
	/// <summary>
	/// States other than practice and mainMenu leave the stored name unchanged.
	/// </summary>
	public static void ChangeScreen(GameMainMenuState state){
		switch(state){
			case GameMainMenuState.practice:
				_nextScreen = "Practice";
				break;
			case GameMainMenuState.mainMenu:
				_nextScreen = "MainMenu";
				break;
		}
	}
	
	public new void Start() {
		SingletonGameObject<SoundManager>.instance.SetParameter(
						Sounds.Background, 
						ParametersEnum.Track,
						2f);

        SingletonGameObject<SoundManager>.instance.PlaySound(Sounds.Ambient);

        AssetResolution_SpriteDictionaryHolder.DestroyTextures(textureMaintanance);
        ChangeAssetResolution.ConvertAssets();
        if(string.IsNullOrEmpty(_nextScreen)){
			//Normal MainMenu
			base.Start();
		}else{
			MainMenuController mainMenuController = (MainMenuController)FindObjectOfType(typeof(MainMenuController));
			if(mainMenuController){
				mainMenuController.GoToMenu(_nextScreen);
			}
			
			//MainMenu from other game
			SwitchToScreen(_nextScreen);
		}
		//Reset nextScreen
		_nextScreen = string.Empty;
		
		//Fade out
		if(!Global.SplashScreen){
			Global.SplashScreen = true;
			
			if(_FadeInOutWhite){
				_FadeInOutWhite.SetActive(true);
				// The fade rate is the reciprocal of the configured time, so 0.5 seconds gives 2,
				// and a zero time gives infinity.
				StartCoroutine(FadeInOut.FadeOut(_FadeInOutWhite.GetComponent<CanvasGroup>(), 1.0f/_timeFadeOut));
			}
		}
		
		//Enter competition popup
		if(!SingletonGameObject<FullGameManager>.instance.ShowedCompetitionPopup){
			GameObject popup = (GameObject) Instantiate(Resources.Load("EnterCompetitionPopup"));
			_maninMenuScreen.GetComponent<GraphicRaycaster>().enabled = false;
			popup.GetComponent<EnterCompetitionPopup>().SetScreenHandler(this);
		}
	}
	
	public void EnableEvents(){
		_maninMenuScreen.GetComponent<GraphicRaycaster>().enabled = true;
	}
	
	public void OpenHighScores(){
		FlurryStatsManager.Instance.LogEvent("OPEN_CHARTS", null, null);
		
		if (!PlayGameServices.isSignedIn()) {
			PlayGameServices.authenticate();
		}
		PlayGameServices.showLeaderboards();
	}
}
