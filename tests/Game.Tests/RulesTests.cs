using System.Collections.Generic;
using System.IO;
using Prime31;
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
		Assert.False(social.ContainAchievement(AchievementsNames.GridMaster));
		social.LogEvent(AchievementsNames.GridMaster);
		social.LogEvent(AchievementsNames.GridMaster);
		Assert.True(social.ContainAchievement(AchievementsNames.GridMaster));
		Assert.Single(PlayGameServices.achievements, "achievement_gridmaster");
		Assert.Equal(4, Show.Save().GetIntVariable("eventLog_GridMaster"));
	}

	[Fact]
	public void The_save_reads_back_what_it_wrote_and_missing_values_read_as_empty()
	{
		string path = Path.Combine(DataFolder, "Collection.json");
		GameDataCollection collection = new GameDataCollection(path);
		Assert.Equal(string.Empty, collection.GetStringVariable("missing"));
		Assert.Equal(0, collection.GetIntVariable("missing"));
		Assert.Null(collection.GetObjectVariable("missing"));
		StatsSaveData stats = new StatsSaveData { NumTimesPlayedPitstop = 2, SumTotalTimesPitstop = 1.5, BestTimePitstop = 0.5f };
		stats.Last5TimePitstop.Enqueue(0.5f);
		collection.SetVariable("stats", stats);
		collection.SetVariable("played", new Dictionary<GameScenes, int> { { GameScenes.PhotoFinish_Game, 3 } });
		collection.SetVariable("achievements", new List<string> { "achievement_testdriver" });
		collection.SetVariable("count", 7);
		Assert.Same(stats, collection.GetObjectVariable("stats"));
		collection.SaveIfMarked();
		GameDataCollection read = new GameDataCollection(path);
		StatsSaveData readStats = (StatsSaveData)read.GetObjectVariable("stats");
		Assert.Equal(0.75, readStats.AverageTimePitstop);
		Assert.Equal(new[] { 0.5f }, readStats.Last5TimePitstop);
		Assert.Equal(3, ((Dictionary<GameScenes, int>)read.GetObjectVariable("played"))[GameScenes.PhotoFinish_Game]);
		Assert.Equal(new[] { "achievement_testdriver" }, (List<string>)read.GetObjectVariable("achievements"));
		Assert.Equal(7, read.GetIntVariable("count"));
		read.Delete();
		Assert.False(File.Exists(path));
	}
}
