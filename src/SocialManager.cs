using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

[Serializable]
public class AchievementInfo {
	#region FIELDS
	public string identifier;
	public string identifierAndroid;
	public string shownTitle;
	public AchievementsNames eventName;
	public int requiredOccurancesOfEvent;
	public string flurryEvent;
	#endregion
	public AchievementInfo(string identifier,  string shownTitle, AchievementsNames eventName, int requiredOccurancesOfEvent, string flurryevent) {
		this.identifier = identifier;
		this.shownTitle = shownTitle;
		this.eventName = eventName;
		this.requiredOccurancesOfEvent = requiredOccurancesOfEvent;
		flurryEvent = flurryevent;
	}
}

[Serializable]
public class LeaderBoardIDS {
	#region FIELDS
	public LeaderBoardEvents name;
	public string iosID;
	public string androidID;
	#endregion
}
/// <summary>
/// Wrapper class for the social plugins (achievements, leaderboards, Facebook and Twitter sharing) to fit nicely into our game
/// </summary>

public class SocialManager : SingletonGameObject<SocialManager> {
	#region DELEGATES
	public delegate void AchievementRewarded(string displayString);
	public event AchievementRewarded OnAchievementRewarded;
	#endregion

	#region FIELDS
	public AchievementInfo[] achievements;
	public LeaderBoardIDS[] leaderBoardsIDS;
	const string COMPETITION_WEBSITE = "http://competition.example/";
	#region CONSTANTS
	const string LEADERBOARD_ID = "Achievements";
	const string eventLogPrefix = "eventLog_";
	const string NAME_ACHIEVEMENTS = "Achievements";
	#endregion

	List<string> localAchievements;
	System.Action _showPopupLost;
	string _twitterTextLost = string.Empty;
	string _facebookTextLost = string.Empty;
	#endregion
	#region MAIN METHODS

	/// <summary>
	///   Initializes Social Manager
	/// </summary>
	public void Init() {
		PlayGameServices.attemptSilentAuthentication();
		localAchievements = (List<string>)GameData.Instance.GetCollection (FullGameManager.instance.NAME_SAVE_FILE).GetObjectVariable(NAME_ACHIEVEMENTS);
		if (localAchievements == null) {
			localAchievements = new List<string>();
		}
		foreach(AchievementInfo v in achievements) {
			v.identifier = v.identifierAndroid;
		}
		InitTwitter ();
	}

	void OnEnable() {
		TwitterManager.loginSucceededEvent += SubmitLastLostTwitter;
	}

	void OnDisable() {
		TwitterManager.loginSucceededEvent -= SubmitLastLostTwitter;
	}

	public void GameCenterInitialized() {
	}

	public void reportScoreToLeaderboard(float seconds, int trackID) {
	}

	public void LogEvent(AchievementsNames eventName, int numberOfNewOccurances = 1) {
		int eventCount = GameData.Instance.GetCollection (FullGameManager.instance.NAME_SAVE_FILE).GetIntVariable (eventLogPrefix + eventName) + numberOfNewOccurances;
		GameData.Instance.GetCollection (FullGameManager.instance.NAME_SAVE_FILE).SetVariable (eventLogPrefix + eventName, eventCount);
		foreach(AchievementInfo v in achievements) {
			if(v.eventName == eventName && !localAchievements .Contains(v.identifier) ) {
				Debug.Log("Achievement!!!! " + eventName);
				Achievement( v.identifier , (float)eventCount / (float)v.requiredOccurancesOfEvent *100f, v.flurryEvent);
			}
		}
	}

	public void ResetEventCount(AchievementsNames eventName) {
		GameData.Instance.GetCollection (FullGameManager.instance.NAME_SAVE_FILE).SetVariable (eventLogPrefix + eventName, 0);
		foreach(AchievementInfo v in achievements) {
			if(v.eventName == eventName && !localAchievements .Contains(v.identifier) ) {
				Achievement( v.identifier , 0f, v.flurryEvent);
			}
		}
	}

	public void Achievement(string id, string flurryEvent) {
		Achievement (id, 100f,flurryEvent);
	}

	private void Achievement(string id, float percentComplete, string flurryEvent) {
		if(localAchievements.Contains(id)) {
			return;
		}

		AchievementInfo info = null;
		foreach(AchievementInfo v in achievements) {
			if(v.identifier == id) {
				info = v;
				break;
			}
		}
		if(info == null) {
			Debug.LogWarning("Achievement with ID: "+id+" Not Found!");
			return;
		}
		if(percentComplete >= 100f) {
			PlayGameServices.unlockAchievement (id, true);
			localAchievements.Add (id);
			SaveAchievements ();
			FlurryStatsManager.Instance.LogEvent (flurryEvent,null, null);
			if (OnAchievementRewarded != null) {
				OnAchievementRewarded.Invoke (info.shownTitle);
			}
		}
	}

	public void ClearAchievements() {
		localAchievements.Clear();
		SaveAchievements();
	}

	void SaveAchievements() {
		GameData.Instance.GetCollection (FullGameManager.instance.NAME_SAVE_FILE).SetVariable (NAME_ACHIEVEMENTS, localAchievements);
	}

	public bool ContainAchievement(AchievementsNames eventName) {
		foreach (AchievementInfo v in achievements) {
			if (v.eventName == eventName && localAchievements.Contains (v.identifier)) {
				return true;
			}
		}
		return false;
	}

	public void SubmitScoreToLeaderBoard(float time, LeaderBoardEvents nameEvent) {
		foreach (LeaderBoardIDS id in leaderBoardsIDS) {
			if (id.name == nameEvent) {
				long value = (long)(time * 1000);
				PlayGameServices.submitScore(id.androidID, value, string.Empty);
			}
		}
	}

	void InitFacebook() {
		#if UNITY_ANDROID
		FacebookCombo.init();
		#endif
	}

	void CheckSesion() {
		// try to login
		if (!FacebookCombo.isSessionValid()) {
			string[] requestedPermissions = new string[] { "email" };
			FacebookCombo.loginWithReadPermissions(requestedPermissions);
		}
	}

	private bool HasPublishPermission() {
		bool hasPublishPermission = false;
		var permissions = FacebookCombo.getSessionPermissions();
		if (permissions.Contains ("publish_actions")) {
			hasPublishPermission = true;
		} else {
			string[] requestedPermissions = new string[] { "publish_actions" };
			FacebookCombo.reauthorizeWithPublishPermissions (requestedPermissions, FacebookSessionDefaultAudience.Friends);
		}
		return hasPublishPermission;
	}

	public void SubmitToFacebook(string text) {
		_facebookTextLost = text;
		InitFacebook ();
	
		#if UNITY_ANDROID
		PostFacebook(text);
		#endif
	}

	public void SessionOpened()
	{
		if (HasPublishPermission ()) {
			PostFacebook(_facebookTextLost);
		}
	}
		
	void ReauthorizationSucceededEvent() {
		PostFacebook(_facebookTextLost);
	}

	void PostFacebook(string text) {
		LogEvent (AchievementsNames.PaddockPower, 1);
		Dictionary<string, object> data = new Dictionary<string, object> (){
			{ "link", "http://competition.example" },
			{ "name", "Reaction Race" },
			{ "picture", "http://competition.example/fbicon.png" },
			{ "caption", text },
			{ "description", text },
		};
		FacebookCombo.showFacebookShareDialog (data);
	}
	void InitTwitter() {
		TwitterCombo.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
	}

	public void SubmitToTwitter(string text, System.Action showPopup = null) {

		if (!TwitterCombo.isLoggedIn()) {
			TwitterCombo.showLoginDialog();
			_twitterTextLost = text;
			_showPopupLost = showPopup;
		} else {
			LogEvent(AchievementsNames.PaddockPower,1);
			TwitterCombo.postStatusUpdate(text);
			if (showPopup != null) {
				showPopup();
			}
		}
	}

	public void SubmitLastLostTwitter(string nameAccount) {
		if (TwitterCombo.isLoggedIn() && _twitterTextLost != string.Empty) {
			LogEvent(AchievementsNames.PaddockPower,1);
			TwitterCombo.postStatusUpdate(_twitterTextLost);
			_twitterTextLost = string.Empty;
			if (_showPopupLost != null) {
				_showPopupLost();
			}
		}
	}

	public void OpenCompetition(float time) {
		string id = GameData.Instance.GetCollection(FullGameManager.instance.NAME_SAVE_FILE).GetStringVariable(FullGameManager.instance.NAME_UNIQUE_ID);
		string floatDotReplace =  time.ToString(System.Globalization.CultureInfo.InvariantCulture);
		floatDotReplace = floatDotReplace.Replace(".","%2E");
		string url = COMPETITION_WEBSITE + "enter.php?id=" + id + "&score=" + floatDotReplace;

		string scoreStr =  time.ToString(System.Globalization.CultureInfo.InvariantCulture);
		int val1 = Convert.ToInt32(id [0])* Convert.ToInt32(id[id.Length-1]);
		int val2 = Convert.ToInt32(scoreStr [0])* Convert.ToInt32(id[3]);
		int val3 =Convert.ToInt32(id[2])* Convert.ToInt32(scoreStr[scoreStr.Length-1]);

		string resultado = val1.ToString() + val2.ToString() +val3.ToString();

		url = url + "&code=" + resultado;
		EtceteraAndroid.showWebView (url);
	}

	#endregion
}
