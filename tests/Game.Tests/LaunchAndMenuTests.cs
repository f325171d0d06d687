/*
 * Checks start-up and the main menu, with each test on the fresh data folder that GameTest
 * creates. Launching must reach the menu with every logo gone and write a default save. A play
 * made by one example process must be visible to the next. Each menu screen must switch in alone,
 * with its camera spline and look-at target. An open competition's popup must block the menu until
 * it is entered, a tutorial page button must centre its page, and practice must come back to the
 * practice screen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LaunchAndMenuTests : GameTest
{
	[Fact]
	public void Launch_opens_the_menu_after_the_logos_and_saves_the_defaults()
	{
		Play.Launch();
		Assert.Equal((int)GameScenes.MainMenu, Application.loadedLevel);
		Assert.All(Scenes.Logos, logo => Assert.False(logo));
		// The save is read only after Engine.Quit, through a separate GameDataCollection, so the
		// check covers what reached GameData.json rather than the running game's copy.
		Engine.Quit();
		GameDataCollection saved = new GameDataCollection(Path.Combine(DataFolder, "GameData.json"));
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, saved.GetStringVariable("UniqueID"));
		Assert.Equal(0, ((StatsSaveData)saved.GetObjectVariable("TimesData")).NumTimesPlayedStartingGrid);
		Assert.All(((Dictionary<GameScenes, int>)saved.GetObjectVariable("NumPlayedGames")).Values, count => Assert.Equal(0, count));
	}

	[Fact]
	public void A_play_and_its_achievement_are_still_there_in_the_next_process()
	{
		// Both example processes use this test's data folder, so the second can report the play
		// and the achievement only from what the first saved.
		string played = Example("photofinish", "0.02", "0.02", "0.02", "0.02", "0.02");
		string next = Example("launch");
		Assert.Contains("achievement achievement_eagleeyes unlocked", played);
		Assert.Contains("saved id " + SystemInfo.deviceUniqueIdentifier, next);
		Assert.Contains("PhotoFinish 1, RaceDay 0", next);
		Assert.Contains("achievements unlocked: achievement_eagleeyes", next);
	}

	[Fact]
	public void Screens_switch_by_name_each_with_its_camera_spline_and_no_popup_while_the_competition_is_closed()
	{
		Play.Launch();
		// No Competition answer is set up, so the competition must read as closed and no popup may
		// exist.
		Assert.False(SingletonGameObject<FullGameManager>.instance.IsCompetitionAvailable);
		Assert.False(Object.FindObjectOfType(typeof(EnterCompetitionPopup)));
		foreach (string screen in new[] { "Practice", "Stats", "Settings", "HighScores", "MainMenu" })
		{
			Play.Menu(screen);
			// Exactly one screen may be active after each switch. MainMenu comes last, so the loop
			// also covers returning to it.
			Assert.Equal(new[] { screen }, Scenes.MenuScreens.Where(s => s.gameObject.activeSelf).Select(s => s.name));
			Assert.Equal(screen + "Spline", Scenes.MenuCamera.Spline.name);
			Assert.Equal(screen + "Target", Scenes.MenuCamera.LookAtTarget.name);
		}
	}

	[Fact]
	public void An_open_competition_blocks_the_menu_with_its_popup_until_Enter()
	{
		Competition("{\"competition\": true}");
		Play.OpenMenu();
		GraphicRaycaster menu = Scenes.MenuHandler.transform.parent.GetComponent<GraphicRaycaster>();
		EnterCompetitionPopup popup = (EnterCompetitionPopup)Object.FindObjectOfType(typeof(EnterCompetitionPopup));
		Assert.True(popup);
		// A disabled raycaster is what keeps taps from reaching the menu while the popup is up.
		Assert.False(menu.enabled);
		popup.Enter();
		// Entering takes effect over later frames, so a tenth of a second is run before checking
		// that the raycaster is back and the popup object is gone.
		Play.Run(Play.Wait(0.1f));
		Assert.True(menu.enabled);
		Assert.False(popup);
		Assert.True(SingletonGameObject<FullGameManager>.instance.ShowedCompetitionPopup);
	}

	[Fact]
	public void A_tutorial_page_button_centres_its_page()
	{
		Engine.LoadScene((int)GameScenes.StartingGrid_Intro);
		Play.Run(Play.Wait(0.5f));
		// The third button must make Tutorial2 current, move the first pages object to local x
		// 1000, and leave only the third dot on.
		Scenes.PageButtons[2].CentreTutorial();
		Assert.Equal("Tutorial2", Scenes.TutorialPages[0].current);
		Assert.Equal(1000, Scenes.TutorialPages[0].transform.localPosition.x);
		Assert.Equal(new[] { "DotOff", "DotOff", "DotOn" }, Scenes.TutorialDots.Select(dot => dot.sprite.name));
	}

	[Fact]
	public void Practice_goes_through_loading_and_the_intro_into_the_game_again_from_its_results_and_back_to_the_practice_screen()
	{
		Play.Launch();
		// With PlayAgain set, the practice plays the game a second time from its results, which is
		// why two plays are counted at the end.
		Play.PlayAgain = true;
		Play.Practice("startinggrid", new[] { "0.2", "0.2", "0.2", "0.2", "0.2" });
		Assert.Equal((int)GameScenes.MainMenu, Application.loadedLevel);
		Assert.Equal(new[] { "Practice" }, Scenes.MenuScreens.Where(s => s.gameObject.activeSelf).Select(s => s.name));
		Assert.Equal("PracticeSpline", Scenes.MenuCamera.Spline.name);
		Assert.False(Scenes.WhiteFade.gameObject.activeSelf);
		Assert.Equal(2, Stats.NumTimesPlayedStartingGrid);
		// An exception logged anywhere along the route fails the test even when every screen ended
		// up right.
		Assert.Empty(Engine.Errors);
	}
}
