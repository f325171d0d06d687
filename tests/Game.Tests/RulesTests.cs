/*
 * Checks two game rules: achievement unlocking from the event counts, and the mapping of a time to
 * one of the seven feedback texts.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	[Fact]
	public void An_achievement_unlocks_once_when_its_event_count_reaches_the_threshold()
	{
		Play.Launch();
		SocialManager social = SingletonGameObject<SocialManager>.instance;
		social.LogEvent(AchievementsNames.GridMaster);
		social.LogEvent(AchievementsNames.GridMaster);
		// Two GridMaster events are not enough, and four are. The achievement is sent to the
		// service only once, while the event count keeps rising to 4.
		Assert.False(social.ContainAchievement(AchievementsNames.GridMaster));
		social.LogEvent(AchievementsNames.GridMaster);
		social.LogEvent(AchievementsNames.GridMaster);
		Assert.True(social.ContainAchievement(AchievementsNames.GridMaster));
		Assert.Single(PlayGameServices.achievements, "achievement_gridmaster");
		Assert.Equal(4, Show.Save().GetIntVariable("eventLog_GridMaster"));
		// A single call with a count of 4 is enough to unlock ZoneRanger.
		social.LogEvent(AchievementsNames.ZoneRanger, 4);
		Assert.True(social.ContainAchievement(AchievementsNames.ZoneRanger));
	}

	[Fact]
	public void Each_of_the_seven_feedback_bands_gives_its_own_text()
	{
		Engine.LoadScene((int)GameScenes.PhotoFinish_Game);
		// Six edges split the time line into seven bands. Bands 0 and 6 are open-ended, through
		// float.MinValue and float.MaxValue.
		float[] edges = { -0.3f, -0.1f, -0.03f, 0.03f, 0.1f, 0.3f };
		Scenes.Set(Scenes.Manager, "_contextualText", Enumerable.Range(0, 7).Select(i => new PerformanceResultsMinigames
		{
			_textToShow = "band " + i, _minTime = i == 0 ? float.MinValue : edges[i - 1], _maxTime = i == 6 ? float.MaxValue : edges[i]
		}).ToArray());
		// One time inside each band, so each band must give its own text in order.
		float[] times = { -0.5f, -0.2f, -0.05f, 0f, 0.05f, 0.2f, 0.5f };
		Assert.Equal(Enumerable.Range(0, 7).Select(i => "band " + i), times.Select(Scenes.Manager.GetPerformanceFromTime));
	}
}
