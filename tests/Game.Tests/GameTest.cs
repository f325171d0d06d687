using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the game in this process, on the example's scenes and player, with a fresh data
/// folder, as a new player would start it.
/// </summary>
public abstract class GameTest : IDisposable
{
	private static bool _registered;
	private CompetitionServer _server;

	protected readonly string DataFolder = Directory.CreateTempSubdirectory("reaction-race").FullName;

	protected GameTest()
	{
		if (!_registered)
		{
			Scenes.Register();
			_registered = true;
		}
		Engine.Reset();
		Engine.PersistentDataPath = DataFolder;
		Global.RaceDay = Global.SplashScreen = false;
		Play.ShareResults = Play.EnterCompetition = Play.PlayAgain = false;
		PlayGameServices.signedIn = TwitterCombo.loggedIn = false;
		PlayGameServices.leaderboardsShown = 0;
		PlayGameServices.scores.Clear();
		PlayGameServices.achievements.Clear();
		TwitterCombo.posts.Clear();
		HttpClient.DefaultProxy = new WebProxy();
	}

	public void Dispose()
	{
		Engine.Reset();
		if (_server != null)
		{
			_server.Dispose();
		}
		Directory.Delete(DataFolder, true);
	}

	/// <summary>
	/// The competition server stand-in answering this, reached through the proxy setting.
	/// </summary>
	protected void Competition(string answer)
	{
		File.WriteAllText(Path.Combine(DataFolder, "competition.json"), answer);
		_server = new CompetitionServer(Path.Combine(DataFolder, "competition.json"));
		HttpClient.DefaultProxy = new WebProxy("http://localhost:" + _server.Port);
	}

	protected static StatsSaveData Stats
	{
		get { return Show.Stats(); }
	}

	/// <summary>
	/// The save as after five earlier plays of a game (as StatsSaveData names it), each 9 s, set
	/// through the game's own save before the game reads it.
	/// </summary>
	protected static void FiveEarlierPlays(string game)
	{
		StatsSaveData stats = new StatsSaveData();
		foreach (KeyValuePair<string, object> figure in new Dictionary<string, object>
		{
			{ "NumTimesPlayed", 5 }, { "SumTotalTimes", 45.0 }, { "BestTime", 9f }, { "Last5Time", new Queue<float>(new[] { 9f, 9f, 9f, 9f, 9f }) }
		})
		{
			typeof(StatsSaveData).GetProperty(figure.Key + game).SetValue(stats, figure.Value);
		}
		GameData.Instance.GetCollection("GameData").SetVariable("TimesData", stats);
	}

	/// <summary>
	/// One play after FiveEarlierPlays: six plays, its total the new best, the oldest of the last
	/// five dropped.
	/// </summary>
	protected static void SavedAfterFiveEarlierPlays(string game)
	{
		float total = Number(Scenes.Total.text);
		StatsSaveData stats = Stats;
		Assert.Equal(6, Show.Stat(stats, "NumTimesPlayed", game));
		Assert.Equal(total, (float)Show.Stat(stats, "BestTime", game), 0.001);
		Queue<float> lastFive = (Queue<float>)Show.Stat(stats, "Last5Time", game);
		Assert.Equal(new[] { 9f, 9f, 9f, 9f }, lastFive.Take(4));
		Assert.Equal(total, lastFive.ElementAt(4), 0.001);
		Assert.Equal(5, lastFive.Count);
	}

	protected static string[] Rows
	{
		get { return Scenes.RowTimes.Select(t => t.text).ToArray(); }
	}

	protected static float Number(string printed)
	{
		return float.Parse(printed.Trim('(', ')'), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A time as the game measures it: the tap lands on a frame and gets up to 5 ms of jitter.
	/// </summary>
	protected static void Near(float expected, string printed, float tolerance = 0.025f)
	{
		Assert.InRange(Number(printed), expected - tolerance, expected + tolerance);
	}

	protected static void TotalIsTheSumOfTheRows()
	{
		Assert.Equal(Rows.Sum(Number), Number(Scenes.Total.text), 0.005);
	}

	/// <summary>
	/// The example run as its own process on this test's data folder; what it printed.
	/// </summary>
	protected string Example(params string[] args)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		foreach (string arg in args)
		{
			start.ArgumentList.Add(arg);
		}
		start.Environment["PERSISTENT_DATA_PATH"] = DataFolder;
		start.Environment.Remove("HTTP_PROXY");
		using (Process process = Process.Start(start))
		{
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.True(process.ExitCode == 0, output);
			return output;
		}
	}
}
