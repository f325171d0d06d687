/*
 * Checks the stats tabs, built from saved starting grid plays, and the settings: the sound toggle,
 * deleting progress, and opening the high scores.
 */
using System.Linq;
using Prime31;
using UnityEngine.UI;
using Xunit;

public class StatsAndSettingsTests : GameTest
{
	/// <summary>
	/// The first three texts are always shown. Any later ones count only while active, so a tab
	/// with no plays shows just its title and two placeholders.
	/// </summary>
	private static string[] Tab()
	{
		return Scenes.StatsTexts.Take(3).Select(t => t.text).Concat(Scenes.StatsTexts.Skip(3).Where(t => t.gameObject.activeSelf).Select(t => t.text)).ToArray();
	}

	[Fact]
	public void Each_stats_tab_shows_its_saved_times_and_a_tab_with_no_plays_the_placeholder()
	{
		Play.Game("startinggrid", new[] { "0.1", "0.1", "0.1", "0.1", "0.1" });
		Play.Game("startinggrid", new[] { "0.2", "0.2", "0.2", "0.2", "0.2" });
		Play.Launch();
		Play.Menu("Stats");
		UIStatsScreen stats = (UIStatsScreen)Scenes.MenuScreens[2];
		// Totals 0.500 and 1.000 from the two plays of five equal taps, and 0.750 their mean.
		Assert.Equal(new[] { "STARTING GRID", "0.500", "0.750", "1.000", "0.500" }, Tab());
		Assert.True(Scenes.StatsMarkers[0].transform.localPosition.y > Scenes.StatsMarkers[1].transform.localPosition.y);
		stats.NextState();
		Assert.Equal(new[] { "GEAR CHANGE", "-.---", "-.---" }, Tab());
		// From gear change, going back twice wraps past starting grid to race day, and going on
		// from there wraps back to starting grid.
		stats.LastState();
		stats.LastState();
		Assert.Equal("RACE DAY", Tab()[0]);
		stats.NextState();
		Assert.Equal("STARTING GRID", Tab()[0]);
	}

	[Fact]
	public void Settings_toggle_every_sound_delete_the_progress_and_open_the_high_scores()
	{
		Play.Game("startinggrid", new[] { "0.1", "0.1", "0.1", "0.1", "0.1" });
		Play.Launch();
		Play.Menu("Settings");
		UISettingsScreen settings = (UISettingsScreen)Scenes.MenuScreens[3];
		settings.PauseSound();
		Assert.Equal("OFF", Scenes.SoundText.text);
		// Only events that are not released must be paused. Turning the sound back on must leave
		// no event paused at all.
		Assert.All(FMOD_StudioSystem.instance.events.Where(e => !e.released), e => Assert.True(e.paused));
		settings.PauseSound();
		Assert.Equal("ON", Scenes.SoundText.text);
		Assert.All(FMOD_StudioSystem.instance.events, e => Assert.False(e.paused));
		SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.FeedbackPoor, ParametersEnum.Volume, 1f);
		settings.DeleteData();
		Assert.True(Scenes.DeletePopup.gameObject.activeSelf);
		// After deletion the stats tab must show placeholders only, and a new practice must count
		// as the first play.
		Scenes.DeletePopup.Enter();
		Play.Menu("Stats");
		Assert.Equal(new[] { "STARTING GRID", "-.---", "-.---" }, Tab());
		Scenes.MenuHandler.OpenHighScores();
		Assert.True(PlayGameServices.isSignedIn());
		// Opening high scores must sign in first and show the leaderboards exactly once.
		Assert.Equal(1, PlayGameServices.leaderboardsShown);
		Play.Practice("startinggrid", new[] { "0.1", "0.1", "0.1", "0.1", "0.1" });
		Assert.Equal(1, Stats.NumTimesPlayedStartingGrid);
	}
}
