/*
 * Prints, with a timestamp, what a player would see: texts as the game sets them, values polled
 * each frame, the results screen, the stats tab and the saved progress. Hook subscribes once to
 * Text.TextSet. Watch registers getters that Frame polls, printing each only when its value
 * changes, and Unwatch drops both the getters and their remembered values. Save and Stats read the
 * save collection, Stat pulls one figure by property name, and Saved and Progress print those
 * figures.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prints what the player would see: the texts the game sets (contextual texts, times with their
/// feedback, button labels), the things watched each frame, the results, the stats and the save.
/// </summary>
public static class Show
{
	/// <summary>
	/// Getters that Frame polls, in the order they were registered.
	/// </summary>
	private static readonly List<Func<string>> _watched = new List<Func<string>>();
	/// <summary>
	/// Last value seen per getter, keyed by delegate reference; a getter with no entry counts as
	/// having last shown null.
	/// </summary>
	private static readonly Dictionary<Func<string>, string> _last = new Dictionary<Func<string>, string>();

	public static void Hook()
	{
		Text.TextSet += text =>
		{
			switch (text.name)
			{
				case "ContextualText":
					Line("» " + text.text);
					break;
				case "Feedback":
					// Feedback texts must sit under a parent whose first child holds a Text, which
					// is printed between the parent's name and the feedback.
					Line(text.transform.parent.name + ": " + text.transform.parent.GetChild(0).GetComponent<Text>().text + " " + text.text);
					break;
				case "ButtonText":
				case "SoundText":
					Line(text.name + ": " + text.text);
					break;
			}
		};
	}

	public static void Line(string line)
	{
		// Seconds since startup to two decimals, padded to seven characters, e.g. 12.3456 becomes
		// "  12.35".
		Console.WriteLine(Time.realtimeSinceStartup.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(7) + "  " + line);
	}

	/// <summary>
	/// Prints the value whenever it changes (null: nothing to show).
	/// </summary>
	public static void Watch(Func<string> value)
	{
		_watched.Add(value);
	}

	public static void Unwatch()
	{
		_watched.Clear();
		_last.Clear();
	}

	public static void Frame()
	{
		// Looping over a copy lets the list change during the loop.
		foreach (Func<string> watched in _watched.ToArray())
		{
			string value = watched(), last;
			// A non-null value prints when it differs from the last one, so a first value prints
			// unless null; a change to null prints nothing but is remembered, so the next non-null
			// value prints even if it equals the one before.
			if (value != (_last.TryGetValue(watched, out last) ? last : null) && value != null)
			{
				Line(value);
			}
			_last[watched] = value;
		}
	}

	public static void Menu()
	{
		Line("screen: " + string.Join(", ", Scenes.MenuScreens.Where(s => s.gameObject.activeSelf).Select(s => s.name))
			+ "; camera on " + Scenes.MenuCamera.Spline.name + " looking at " + Scenes.MenuCamera.LookAtTarget.name);
	}

	public static void Results()
	{
		Line("results:");
		for (int i = 0; i < Scenes.RowTimes.Length; i++)
		{
			// When RowLabels is set it needs at least as many entries as RowTimes; otherwise rows
			// are labelled "#1", "#2" and so on.
			string label = Scenes.RowLabels != null ? Scenes.RowLabels[i].text : "#" + (i + 1);
			// A per-row bar is shown only with exactly one bar per row; a z rotation of 180 marks
			// it reversed.
			string bar = Scenes.Bars != null && Scenes.Bars.Length == Scenes.RowTimes.Length ? "  bar " + Scenes.Bars[i].fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
				+ (Scenes.Bars[i].transform.localEulerAngles.z == 180 ? " (reversed)" : "") : "";
			Line("  " + label.PadRight(18) + Scenes.RowTimes[i].text.PadLeft(8) + bar);
		}
		if (Scenes.Subtotals != null)
		{
			// Bars is indexed by subtotal, so it must exist and be at least as long as Subtotals.
			for (int i = 0; i < Scenes.Subtotals.Length; i++)
			{
				Line("  wheel " + (i + 1) + " subtotal".PadRight(11) + Scenes.Subtotals[i].text.PadLeft(8) + "  bar " + Scenes.Bars[i].fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
			}
		}
		else if (Scenes.Bars != null && Scenes.Bars.Length != Scenes.RowTimes.Length)
		{
			// Bars whose count differs from the rows are printed as separate curve bars with their
			// x position.
			for (int i = 0; i < Scenes.Bars.Length; i++)
			{
				RectTransform bar = Scenes.Bars[i].rectTransform;
				Line("  curve " + (i + 1) + " bar from " + bar.anchoredPosition.x + " filling " + Scenes.Bars[i].fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + " of 250");
			}
		}
		Line("  total".PadRight(20) + Scenes.Total.text.PadLeft(8));
	}

	public static GameDataCollection Save()
	{
		return GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE);
	}

	public static StatsSaveData Stats()
	{
		return (StatsSaveData)Save().GetObjectVariable(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_DATA);
	}

	/// <summary>
	/// A game's saved stats (plays, best, average, last five), the played-games counts, the
	/// leaderboard scores and the achievement events.
	/// </summary>
	public static void Saved(string game)
	{
		StatsSaveData stats = Stats();
		int plays = (int)Stat(stats, "NumTimesPlayed", game);
		// With no plays, best and average print "-.---" instead of the stored values.
		Line("saved " + game + ": plays " + plays + ", best " + (plays == 0 ? "-.---" : Global.GetPrintedTime((float)Stat(stats, "BestTime", game)))
			+ ", average " + (plays == 0 ? "-.---" : Global.GetPrintedTime((double)Stat(stats, "AverageTime", game)))
			+ ", last five [" + string.Join(", ", ((Queue<float>)Stat(stats, "Last5Time", game)).Select(t => Global.GetPrintedTime(t))) + "]");
		Progress();
	}

	/// <summary>
	/// One of a game's saved figures, e.g. "BestTime" of "Pitstop".
	/// </summary>
	public static object Stat(StatsSaveData stats, string figure, string game)
	{
		// The property is figure plus game, e.g. "BestTime" and "Pitstop" read BestTimePitstop; a
		// missing property makes GetProperty return null and GetValue throws.
		return typeof(StatsSaveData).GetProperty(figure + game).GetValue(stats);
	}

	public static void Progress()
	{
		GameDataCollection save = Save();
		// Stats() is read again for each game inside the lambda.
		Line("stats plays: " + string.Join(", ", new[] { "StartingGrid", "GearChange", "BrakingChallenge", "Pitstop", "PhotoFinish", "RaceDay" }
			.Select(game => game + " " + Stat(Stats(), "NumTimesPlayed", game))));
		Dictionary<GameScenes, int> played = (Dictionary<GameScenes, int>)save.GetObjectVariable(SingletonGameObject<FullGameManager>.instance.NUM_PLAYED_GAMES);
		Line("played games: " + (played == null ? "none" : string.Join(", ", played.Select(p => p.Key + " " + p.Value))));
		// Only events whose count is above zero are listed.
		Line("achievement events: " + string.Join(", ", Enum.GetValues<AchievementsNames>().Where(a => save.GetIntVariable("eventLog_" + a) > 0).Select(a => a + " " + save.GetIntVariable("eventLog_" + a))));
		List<string> unlocked = (List<string>)save.GetObjectVariable("Achievements");
		Line("achievements unlocked: " + (unlocked == null || unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));
		Line("leaderboard scores submitted: " + (PlayGameServices.scores.Count == 0 ? "none" : string.Join(", ", PlayGameServices.scores)));
	}

	public static void StatsTab()
	{
		Text[] texts = Scenes.StatsTexts;
		// Texts 0 to 2 hold the game, best and average; the rest are last-five labels, listed only
		// when active.
		Line("stats " + texts[0].text + ": best " + texts[1].text + ", average " + texts[2].text);
		string markers = string.Join(", ", texts.Skip(3).Where(t => t.gameObject.activeSelf).Select(t => t.text + " at y " + t.transform.localPosition.y.ToString("0", CultureInfo.InvariantCulture)));
		// Best and average marker heights are added only while the first marker is active.
		Line("  last five: " + (markers.Length == 0 ? "none" : markers)
			+ (Scenes.StatsMarkers[0].activeSelf ? "; best at y " + Scenes.StatsMarkers[0].transform.localPosition.y.ToString("0", CultureInfo.InvariantCulture)
				+ ", average at y " + Scenes.StatsMarkers[1].transform.localPosition.y.ToString("0", CultureInfo.InvariantCulture) : ""));
	}
}
