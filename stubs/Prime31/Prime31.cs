// Stand-ins for the Prime31 plug-ins (Play Games Services, Twitter, Facebook, Etcetera) and the
// Flurry analytics plug-in: sign-in, social and analytics services. The Prime31 ones keep what they
// are given; each call writes one line through Debug.Log. They start signed out; authenticate and
// showLoginDialog sign in (Twitter then raises loginSucceededEvent on the next frame). Their state
// is public, so that each test starts signed out with nothing kept.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		public static bool signedIn;
		public static int leaderboardsShown;

		public static readonly List<string> scores = new List<string>();
		public static readonly List<string> achievements = new List<string>();

		public static bool isSignedIn()
		{
			return signedIn;
		}

		/// <summary>Silent sign-in needs an account signed in before; this player has none.</summary>
		public static void attemptSilentAuthentication()
		{
			Debug.Log("PlayGameServices: silent sign-in " + (signedIn ? "succeeded" : "failed: signed out"));
		}

		public static void authenticate()
		{
			// Signs in at once, with no dialog and no result event, where the real plug-in starts
			// a sign-in flow whose outcome comes later.
			signedIn = true;
			Debug.Log("PlayGameServices: signed in");
		}

		public static void showLeaderboards()
		{
			leaderboardsShown++;
			Debug.Log("PlayGameServices: leaderboards shown " + (scores.Count == 0 ? "(no scores)" : string.Join(", ", scores)));
		}

		/// <summary>
		/// The tag is ignored and nothing is sent; the score is only kept in scores as id=score.
		/// </summary>
		public static void submitScore(string leaderboardId, long score, string tag)
		{
			scores.Add(leaderboardId + "=" + score);
			Debug.Log("PlayGameServices: score " + score + " submitted to " + leaderboardId);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			achievements.Add(achievementId);
			Debug.Log("PlayGameServices: achievement " + achievementId + " unlocked");
		}
	}

	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;

		internal static void LoginSucceeded(string username)
		{
			if (loginSucceededEvent != null)
			{
				loginSucceededEvent(username);
			}
		}
	}

	public static class TwitterCombo
	{
		public static bool loggedIn;

		public static readonly List<string> posts = new List<string>();

		public static void init(string consumerKey, string consumerSecret)
		{
			Debug.Log("Twitter: initialised");
		}

		public static bool isLoggedIn()
		{
			return loggedIn;
		}

		public static void showLoginDialog()
		{
			Debug.Log("Twitter: login dialog shown, player signs in");
			loggedIn = true;
			Engine.NextFrame(() => TwitterManager.LoginSucceeded("player"));
		}

		public static void postStatusUpdate(string status)
		{
			posts.Add(status);
			Debug.Log("Twitter: posted \"" + status + "\"");
		}
	}

	public enum FacebookSessionDefaultAudience
	{
		Friends
	}

	public static class FacebookCombo
	{
		private static readonly List<object> _permissions = new List<object>();
		private static bool _session;

		public static readonly List<Dictionary<string, object>> shares = new List<Dictionary<string, object>>();

		public static void init()
		{
			Debug.Log("Facebook: initialised");
		}

		public static bool isSessionValid()
		{
			return _session;
		}

		public static List<object> getSessionPermissions()
		{
			return _permissions;
		}

		public static void loginWithReadPermissions(string[] permissions)
		{
			_session = true;
			_permissions.AddRange(permissions);
			Debug.Log("Facebook: signed in with " + string.Join(", ", permissions));
		}

		/// <summary>
		/// The audience is ignored and no dialog shows; the permissions are simply appended, so
		/// repeats stay in getSessionPermissions.
		/// </summary>
		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
		{
			_permissions.AddRange(permissions);
			Debug.Log("Facebook: reauthorised with " + string.Join(", ", permissions));
		}

		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			shares.Add(parameters);
			Debug.Log("Facebook: share dialog \"" + parameters["caption"] + "\"");
		}
	}

	public static class EtceteraAndroid
	{
		public static readonly List<string> webViews = new List<string>();

		public static void showWebView(string url)
		{
			webViews.Add(url);
			Debug.Log("Web view: " + url);
		}
	}
}

public static class FlurryAndroid
{
	/// <summary>
	/// The key and both flags are ignored; no session reaches Flurry.
	/// </summary>
	public static void onStartSession(string apiKey, bool initializeInAppPurchase, bool enableAppCircle)
	{
		Debug.Log("Flurry: session started");
	}

	public static void onEndSession()
	{
		Debug.Log("Flurry: session ended");
	}

	public static void logEvent(string eventName)
	{
		Debug.Log("Flurry: " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Debug.Log("Flurry: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
