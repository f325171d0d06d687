using System;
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
		Play.ShareResults = Play.EnterCompetition = false;
		PlayGameServices.scores.Clear();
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

	protected static string[] Rows
	{
		get { return Scenes.RowTimes.Select(t => t.text).ToArray(); }
	}

	protected static float Number(string printed)
	{
		return float.Parse(printed.Trim('(', ')'), System.Globalization.CultureInfo.InvariantCulture);
	}

	protected static void Near(float expected, string printed, float tolerance = 0.012f)
	{
		Assert.InRange(Number(printed), expected - tolerance, expected + tolerance);
	}
}
