using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using wellevio.ui;
using System.Collections.Generic;

public class UIResultsScreenBase : UIBaseScreen {
	private const string _textSocial = "I have scored {0} in {1} in Dorvotro Reaction Race, can you beat me? {2}";
 	private const string _urlIOS = "https://game.example/ios";
 	private const string _urlAndroid = "https://game.example/android";
	[Header("GAME SCENE TO LOAD")]
	[SerializeField]
	protected GameScenes _gameScene;
	
	[SerializeField]
	[Header("TEXT SOCIAL NETWORKS")]
	private string _gameName;
	
	[Header("TWITTER POPUP")]
	[SerializeField]
	private GameObject _twitterPopup;
	
	protected override IEnumerator ExitScreenCoroutine()
	{
		yield return StartCoroutine(base.ExitScreenCoroutine());
				
		//Load game
		Application.LoadLevel((int)_gameScene);
	}
	
	public virtual void GoToMainMenu(){
		StartCoroutine(ExitScreenCoroutine());
	}
	
	public void GoToFacebook(){
		string bundle = string.Empty;
		#if UNITY_ANDROID
		bundle = _urlAndroid;
		#elif UNITY_IPHONE
		bundle = _urlIOS;
		#endif
		
		SingletonGameObject<SocialManager>.instance.SubmitToFacebook(
			string.Format(_textSocial, Global.GetPrintedTime(GetComponent<ResultsControllerBase>().FinalTime), _gameName, bundle));
	}
	
	public void GoToTwitter() {
		string bundle = string.Empty;
		#if UNITY_ANDROID
		bundle = _urlAndroid;
		#elif UNITY_IPHONE
		bundle = _urlIOS;
		#endif
		
		SingletonGameObject<SocialManager>.instance.SubmitToTwitter(
			string.Format(_textSocial, Global.GetPrintedTime(GetComponent<ResultsControllerBase>().FinalTime), 
			_gameName, bundle), () => {
			ShowPopup();
		});
	}
	
	private void ShowPopup(){
		_twitterPopup.SetActive(true);
	}
}
