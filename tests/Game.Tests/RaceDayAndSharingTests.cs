/*
 * Covers the race day and sharing. The race day must stay locked until every mini-game has been
 * played. It must run its eight challenges into five result rows and enter an open competition
 * with a score that prints with a dot in any culture. A closed answer must offer no entry. Sharing
 * must post the printed total, signing in to Twitter before posting once.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RaceDayAndSharingTests : GameTest
{
	[Fact]
	public void Race_day_stays_locked_behind_its_popup_until_every_game_was_played_and_a_quick_gear_change_earns_MaxTorque()
	{
		// Gear change alone has no plays, so the race day must stay locked.
		GameData.Instance.GetCollection("GameData").SetVariable("NumPlayedGames", new Dictionary<GameScenes, int>
		{
			{ GameScenes.StartingGrid_Game, 1 }, { GameScenes.GearChange_Game, 0 }, { GameScenes.BrakingChallenge_Game, 1 }, { GameScenes.TyresChange_Game, 1 }, { GameScenes.PhotoFinish_Game, 1 }
		});
		Play.Launch();
		Play.RaceDay(new string[0]);
		Assert.True(Scenes.RaceDayPopup.activeSelf);
		Assert.Equal(0.5f, Scenes.RaceDayButton.GetComponent<CanvasGroup>().alpha);
		// The popup closes by itself; two seconds later the game must be back on the main menu.
		Play.Run(Play.Wait(2f));
		Assert.Equal((int)GameScenes.MainMenu, Application.loadedLevel);
		// Seven 0 shifts complete the set of played games, and the save must then count MaxTorque
		// and list achievement_testdriver.
		Play.Game("gearchange", new[] { "0", "0", "0", "0", "0", "0", "0" });
		Assert.Equal(1, Show.Save().GetIntVariable("eventLog_MaxTorque"));
		Assert.Contains("achievement_testdriver", PlayGameServices.achievements);
		Play.Launch();
		Assert.Equal(1f, Scenes.RaceDayButton.GetComponent<CanvasGroup>().alpha);
		Engine.Press(Scenes.RaceDayButton.onClick.Invoke);
		Play.Run(Play.Until(() => Application.loadedLevel == (int)GameScenes.RaceDay, "the race day"));
	}

	[Fact]
	public void Race_day_plays_the_eight_challenges_and_enters_the_open_competition_with_its_result()
	{
		Competition("{\"competition\": true}");
		FiveEarlierPlays("RaceDay");
		Play.Launch();
		// Logging TestDriver, then quitting, resetting and relaunching, starts the race day from a
		// save that already holds that event.
		SingletonGameObject<SocialManager>.instance.LogEvent(AchievementsNames.TestDriver);
		Engine.Quit();
		Engine.Reset();
		Play.Launch();
		Play.EnterCompetition = true;
		// Twenty inputs in eight groups, one group per challenge. Rows[0] is the single first
		// group. The Gear Change row is expected to be the absolute values of the second and fifth
		// groups added up: 0.05+0.02+0.05+0.03+0 + 0.02+0.01+0.02 = 0.20 s, within 0.08.
		Play.RaceDay(("0.1  0.05 0.02 -0.05 0.03 0  0.05 -0.05  0.05 0.03  0.02 0.01 -0.02  0.02 0.02  0.02 0.02  0.05 0.02 0.03").Split(' ', System.StringSplitOptions.RemoveEmptyEntries));
		Assert.Equal(new[] { "Starting Grid", "Gear Change", "Braking Challenge", "Pit Stop", "Photo Finish" }, Scenes.RowLabels.Select(t => t.text));
		Assert.Equal("0.100", Rows[0]);
		Near(0.05f + 0.02f + 0.05f + 0.03f + 0f + 0.02f + 0.01f + 0.02f, Rows[1], 0.08f);
		TotalIsTheSumOfTheRows();
		SavedAfterFiveEarlierPlays("RaceDay");
		Assert.Equal(1, Show.Save().GetIntVariable("eventLog_RaceDriver"));
		Assert.Equal(1, Show.Save().GetIntVariable("eventLog_ProDriver"));
		Assert.Contains(PlayGameServices.scores, score => score.StartsWith("leaderboard_raceday="));
		string page = EtceteraAndroid.webViews.Last();
		// The entry URL carries the device id and the best race day time with its dot escaped as
		// %2E.
		Assert.StartsWith("http://competition.example/enter.php?id=" + SystemInfo.deviceUniqueIdentifier + "&score=" + Stats.BestTimeRaceDay.ToString(CultureInfo.InvariantCulture).Replace(".", "%2E") + "&code=", page);
		// Under a decimal-comma culture the score must still print as 3.5, escaped as 3%2E5. The
		// culture is put back before asserting, so a failure cannot leave it changed.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		SingletonGameObject<SocialManager>.instance.OpenCompetition(3.5f);
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Contains("&score=3%2E5&", EtceteraAndroid.webViews.Last());
		Assert.False(Global.RaceDay);
		Assert.Equal((int)GameScenes.MainMenu, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void An_answer_of_no_competition_reads_as_closed_and_the_race_day_results_offer_no_entry()
	{
		Competition("{\"competition\": false}");
		Play.Launch();
		Assert.False(SingletonGameObject<FullGameManager>.instance.IsCompetitionAvailable);
		Engine.LoadScene((int)GameScenes.RaceDay);
		// Eight challenges of 0.1 s each must total "0.800".
		Scenes.Total.transform.parent.GetComponent<RaceDayResultsController>().InitTimes(Enumerable.Range(0, 8).Select(i => new Times(new[] { 0.1f })).ToArray());
		Assert.Equal("0.800", Scenes.Total.text);
		Assert.False(Scenes.CompetitionButton.activeSelf);
	}

	[Fact]
	public void Sharing_a_result_posts_its_printed_score_signs_in_to_Twitter_first_and_shows_the_popup()
	{
		Play.Game("photofinish", new[] { "0.05", "0.02", "0.1", "0.03", "0.04" });
		UIResultsScreenBase screen = (UIResultsScreenBase)Object.FindObjectOfType(typeof(UIResultsScreenBase));
		string text = "I have scored " + Scenes.Total.text + " in Photo Finish in Dorvotro Reaction Race, can you beat me? https://game.example/android";
		// Facebook gets the caption at once. Twitter first signs in and posts only after later
		// frames.
		screen.GoToFacebook();
		Assert.Equal(text, FacebookCombo.shares.Last()["caption"]);
		screen.GoToTwitter();
		Assert.True(TwitterCombo.isLoggedIn());
		Assert.Empty(TwitterCombo.posts);
		Play.Run(Play.Wait(0.1f));
		Assert.Equal(new[] { text }, TwitterCombo.posts);
		Assert.True(Scenes.TwitterPopup.activeSelf);
		// PaddockPower counts both shares, one for Facebook and one for Twitter.
		Assert.Equal(2, Show.Save().GetIntVariable("eventLog_PaddockPower"));
		// Opening the login dialog again must not post the result a second time.
		TwitterCombo.showLoginDialog();
		Play.Run(Play.Wait(0.1f));
		Assert.Single(TwitterCombo.posts);
	}
}
